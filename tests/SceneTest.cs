using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using ZENRIVAN.SaveX;

// The engine stand-in keeps its scene in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts as a fresh install on an empty scene with its own persistent data
/// folder, and wires serialized fields the way the scene file would.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		Host.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory("game-tests").FullName;
		NewRun();
	}

	public virtual void Dispose()
	{
		Host.Reset();
		NewRun();
	}

	/// <summary>A new start of the game: the save files, balances and session stats, cached for the process, are made again.</summary>
	protected static void NewRun()
	{
		foreach (var (type, field) in new[] { (typeof(SaveFactory), "_saveFile"), (typeof(SaveFactory), "_cryptedSaveFile"), (typeof(GameBalance), "_instance"), (typeof(GameSessionStatsFactory), "_instance") })
			type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	protected static T Set<T>(T target, string field, object value) => Wiring.Set(target, field, value);

	protected static T With<T>(T target, params object[] fields) => Wiring.With(target, fields);

	/// <summary>A live object with the given components, added in order.</summary>
	protected static GameObject Make(string name, params Type[] components) => Build(name, true, components);

	/// <summary>An inactive object with the components, so fields can be wired before its Awake/OnEnable.</summary>
	protected static GameObject Off(string name, params Type[] components) => Build(name, false, components);

	private static GameObject Build(string name, bool active, Type[] components)
	{
		var go = new GameObject(name);
		go.SetActive(active);
		foreach (Type c in components) go.AddComponent(c);
		return go;
	}
}
