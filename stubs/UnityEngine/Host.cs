// Stand-in for UnityEngine (Unity engine): the host's frame loop (Host), and Time, Input, Application,
// Debug and Gizmos. Unity itself is the host and is not rebuilt; the example and the tests drive Host.
//
// Prefabs: Host.CreatePrefab(name) makes a GameObject that is not in the scene. Components added to it get
// no callbacks and FindObjectOfType/GameObject.Find do not see it; give it children by making them with
// CreatePrefab too and SetParent-ing them under it. Instantiate(prefab) makes a live copy in the scene.
//
// A frame (Frame) runs in Unity's order: Start for behaviours that went live before this frame, fixed steps
// (FixedUpdate, then physics contacts and OnCollisionEnter2D), Update, coroutines, LateUpdate, then the
// destroys that are due; a behaviour whose object is already due to go (destroyed in its Awake) gets no Start.
// Scenes: Host.SetScene(name, build) stands for that scene file; a load of the scene builds its objects with
// it. The state is static: tests that drive Host must not run in parallel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		private static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
		private static readonly Dictionary<(Type, string), (MethodInfo method, int args)> messages =
			new Dictionary<(Type, string), (MethodInfo, int)>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static float fixedTime;

		/// <summary>Raised by Reset after every object is gone, so other stand-ins clear their static state.</summary>
		public static event Action Resetting;

		public static GameObject CreatePrefab(string name) => new GameObject(name, true);

		/// <summary>Stands for the scene file of that name: SceneManager's load of it calls build to make its objects.</summary>
		public static void SetScene(string sceneName, Action build) => scenes[sceneName] = build;

		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.frameCount++;
			Input.BeginFrame();
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += deltaTime;

			foreach (Behaviour b in behaviours.ToArray())
			{
				if (!b.isLive || b.hasStarted || DestroyDue(b)) continue;
				b.hasStarted = true;
				if (Send(b, "Start") is IEnumerator routine) ((MonoBehaviour)b).StartCoroutine(routine);
			}

			float frameDelta = Time.deltaTime;
			Time.deltaTime = Time.fixedDeltaTime;
			while (fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				fixedTime += Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics2D.Step();
			}
			Time.deltaTime = frameDelta;

			Broadcast("Update");
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && co.Ready) co.Step();
			routines.RemoveAll(co => co.done);
			Broadcast("LateUpdate");

			var due = destroys.Where(d => d.time <= Time.time).ToList();
			destroys.RemoveAll(d => d.time <= Time.time);
			foreach (var d in due) DestroyNow(d.obj);
			behaviours.RemoveAll(b => b.isDestroyed);
			objects.RemoveAll(g => g.isDestroyed);
			Input.EndFrame();
		}

		/// <summary>Frames of deltaTime until that much real time has passed.</summary>
		public static void RunFor(float seconds, float deltaTime = 1f / 60f)
		{
			for (int i = (int)Math.Ceiling(seconds / deltaTime - 1e-4); i > 0; i--) Frame(deltaTime);
		}

		/// <summary>Destroys every object (prefabs and DontDestroyOnLoad ones too), resets Time, Input and
		/// physics, then raises Resetting. Random keeps its seed.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			destroys.Clear();
			scenes.Clear();
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = fixedTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Application.platform = RuntimePlatform.Android;
			Input.Clear();
			Physics2D.Clear();
			Resetting?.Invoke();
		}

		public static void SetMousePosition(Vector3 screenPos) => Input.mousePosition = screenPos;
		/// <summary>The button (and so any key) is down during the next frame.</summary>
		public static void PressMouseButton(int button) => Input.Press(button);
		public static void PressAnyKey() => Input.Press(-1);

		public static void SetApplicationPaused(bool paused)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b.isLive) Send(b, "OnApplicationPause", paused);
		}

		/// <summary>For scene loads: destroys every scene object but the DontDestroyOnLoad ones.</summary>
		internal static void DestroySceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.isDestroyed && !go.isPrefab && !go.dontDestroy && go.transform.parent == null) DestroyNow(go);
		}

		/// <summary>For scene loads: builds the scene's objects, if the host gave the scene.</summary>
		internal static void BuildScene(string sceneName)
		{
			if (scenes.TryGetValue(sceneName, out Action build)) build();
		}

		/// <summary>The behaviour or an object above it is to be destroyed at the end of this frame.</summary>
		private static bool DestroyDue(Behaviour b)
		{
			for (Transform t = b.transform; t != null; t = t.parent)
				if (destroys.Any(d => float.IsNegativeInfinity(d.time) && (ReferenceEquals(d.obj, b) || ReferenceEquals(d.obj, t.gameObject))))
					return true;
			return false;
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj) destroys.Add((obj, t > 0f ? Time.time + t : float.NegativeInfinity));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) go.Kill();
			else if (obj is Component c)
			{
				if (c is Behaviour b) b.Shutdown();
				c.isDestroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.isDestroyed = true;
		}

		private static void Broadcast(string message)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b.isLive && b.hasStarted) Send(b, message);
		}

		/// <summary>Calls the behaviour's method of that name (any access, any class of its hierarchy), if any.</summary>
		internal static object Send(Component c, string message, object arg = null)
		{
			Type type = c.GetType();
			if (!messages.TryGetValue((type, message), out var m))
			{
				for (Type t = type; t != null && m.method == null; t = t.BaseType)
					m.method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
				m.args = m.method?.GetParameters().Length ?? 0;
				messages[(type, message)] = m;
			}
			return m.method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.args == 0 ? null : new[] { arg }, null);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		private static bool anyPending, anyDown;
		private static readonly bool[] pending = new bool[3], down = new bool[3];

		public static bool anyKeyDown => anyDown;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) => down[button];

		internal static void Press(int button)
		{
			if (button >= 0) pending[button] = true;
			anyPending = true;
		}

		internal static void BeginFrame()
		{
			anyDown = anyPending;
			anyPending = false;
			pending.CopyTo(down, 0);
			Array.Clear(pending);
		}

		internal static void EndFrame()
		{
			anyDown = false;
			Array.Clear(down);
		}

		internal static void Clear()
		{
			EndFrame();
			anyPending = false;
			Array.Clear(pending);
			mousePosition = Vector3.zero;
		}
	}

	/// <summary>The devices the game tells apart.</summary>
	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>The device the game runs on: Android unless the host says otherwise.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		private static string dataPath = Path.Combine(Path.GetTempPath(), "game-persistent-data");

		/// <summary>A folder on this machine (created when asked for); the host may point it elsewhere.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set => dataPath = value;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	/// <summary>Editor drawing; nothing is drawn here.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
