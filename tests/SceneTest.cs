using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts on an empty scene with its own persistent data folder, and wires
/// serialized fields the way the scene file would.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		Host.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory("game-tests").FullName;
	}

	public void Dispose() => Host.Reset();

	/// <summary>Sets a (serialized) field, declared on the object's type or a base type.</summary>
	protected static T Set<T>(T target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f == null) continue;
			f.SetValue(target, value);
			return target;
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>A live object with the given components, added in order.</summary>
	protected static GameObject Make(string name, params Type[] components)
	{
		var go = new GameObject(name);
		foreach (Type c in components) go.AddComponent(c);
		return go;
	}
}
