// Stand-in for BitStrap (Unity utility library): Singleton<T>, Create.Prefab and List<T>.Any(Predicate<T>).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BitStrap
{
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		/// <summary>The scene's T, else a new GameObject with one.</summary>
		public static T Instance
		{
			get
			{
				if (instance == null) instance = FindObjectOfType<T>();
				if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return instance;
			}
		}
	}

	public static class Create
	{
		/// <summary>A copy of the prefab under the parent.</summary>
		public static GameObject Prefab(GameObject prefab, Transform parent) => UnityEngine.Object.Instantiate(prefab, parent);
	}

	public static class ListExtensions
	{
		public static bool Any<T>(this List<T> list, Predicate<T> predicate) => list.Exists(predicate);
	}
}
