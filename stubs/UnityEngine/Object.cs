// Stand-in for UnityEngine (Unity engine): Object (null when isDestroyed, Destroy, Instantiate, Find),
// Component, Behaviour (enabled and the lifecycle state), MonoBehaviour (coroutines) and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int lastId;
		internal readonly int instanceId = ++lastId;
		internal bool isDestroyed;
		private string objectName;

		public string name
		{
			get => this is Component c ? c.gameObject.name : objectName;
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		private static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.isDestroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) =>
			ReferenceEquals(a, b) || (ReferenceEquals(a, null) && !Alive(b)) || (ReferenceEquals(b, null) && !Alive(a));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && isDestroyed;
		public override int GetHashCode() => instanceId;
		public override string ToString() => $"{name} ({GetType().Name})";

		/// <summary>Destroys at the end of this frame, or once t seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t = 0f) => Host.ScheduleDestroy(obj, t);
		public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

		/// <summary>Keeps the object's whole hierarchy through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = (target as GameObject)?.transform ?? (target as Component)?.transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object => Live<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Live<T>().ToArray();

		/// <summary>Components of active scene objects (enabled ones for behaviours).</summary>
		private static IEnumerable<T> Live<T>() where T : Object
		{
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (go.isDestroyed || go.isPrefab || !go.activeInHierarchy) continue;
				if (go is T g) yield return g;
				foreach (Component c in go.components)
					if (c is T t && (c is not Behaviour b || b.enabled)) yield return t;
			}
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)Clone(original, null, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Clone(original, null, position, rotation);

		private static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>();
			if (original is ScriptableObject)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				copy.name = original.name + "(Clone)";
				map[original] = copy;
				CopyFields(original, copy, map);
				return copy;
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject root = CloneTree(source, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			root.name = source.name + "(Clone)";
			if (parent != null) root.transform.SetParent(parent, false);
			else if (position == null)
				root.transform.SetPositionAndRotation(source.transform.position, source.transform.rotation);
			if (position != null) root.transform.SetPositionAndRotation(position.Value, rotation.Value);
			bool prefab = parent != null && parent.gameObject.isPrefab;
			foreach (Object o in map.Values)
				if (o is GameObject g) g.isPrefab = prefab;
			root.Refresh();
			return map[original];
		}

		/// <summary>Copies the object and its children without callbacks (as a prefab until the caller is done).</summary>
		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, true) { layer = source.layer };
			go.SetActiveQuiet(source.activeSelf);
			map[source] = go;
			foreach (Component c in source.components)
			{
				Component copy = c is Transform && c.GetType() == typeof(Transform) ? go.transform : go.AddComponent(c.GetType());
				if (c is Transform t) go.transform.CopyLocal(t);
				if (c is Behaviour b) ((Behaviour)copy).behaviourEnabled = b.behaviourEnabled;
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map).transform.Attach(go.transform);
			return go;
		}

		internal static readonly Assembly engine = typeof(Object).Assembly;
		private static readonly Dictionary<Type, FieldInfo[]> savedFields = new Dictionary<Type, FieldInfo[]>();

		/// <summary>
		/// The fields Unity saves with an object: public or [SerializeField], not readonly, static or
		/// [NonSerialized], of a type it can save. The stand-ins' own components keep all their state
		/// (the engine saves its native components whole); the core bookkeeping of this file is not copied.
		/// </summary>
		private static FieldInfo[] SavedFields(Type type)
		{
			if (savedFields.TryGetValue(type, out var fields)) return fields;
			var list = new List<FieldInfo>();
			for (Type t = type; t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
				&& t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (t.Assembly == engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Saved(f.FieldType)))
						list.Add(f);
			return savedFields[type] = list.ToArray();
		}

		private static bool Saved(Type t) =>
			t.IsArray ? Saved(t.GetElementType())
			: t.IsGenericType ? (t.GetGenericTypeDefinition() == typeof(List<>) ? Saved(t.GetGenericArguments()[0]) : t.Assembly == engine)
			: t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == engine
			  || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);

		/// <summary>As the serializer does for a new component: saved fields left null get an empty
		/// string, array, list or [Serializable] object (e.g. a UnityEvent).</summary>
		internal static void FillSaved(object o, int depth)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in SavedFields(o.GetType()))
			{
				Type t = f.FieldType;
				if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(t) || t.IsValueType || t.IsAbstract) continue;
				object v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
					: t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : null;
				if (v == null) continue;
				f.SetValue(o, v);
				if (!t.IsArray && !t.IsGenericType && t.Assembly != engine && t != typeof(string)) FillSaved(v, depth + 1);
			}
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SavedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		/// <summary>Objects inside the cloned hierarchy are swapped for their clones; saved containers and
		/// plain [Serializable] classes are copied, so the clone does not share them with the original.</summary>
		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var clone) ? clone : o;
				case Array a:
					var array = (Array)a.Clone();
					for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
					return array;
				case IList l when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var list = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in l) list.Add(CopyValue(item, map));
					return list;
			}
			Type type = value.GetType();
			if (type.IsValueType || !Saved(type) || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null)
				return value;
			object copy = Activator.CreateInstance(type, true);
			CopyFields(value, copy, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	/// <summary>A component that can be enabled; the frame loop sends its messages (Awake, Update, ...).</summary>
	public class Behaviour : Component
	{
		internal bool behaviourEnabled = true, awoken, isLive, hasStarted;

		public bool enabled
		{
			get => behaviourEnabled;
			set { if (behaviourEnabled == value) return; behaviourEnabled = value; if (awoken) Refresh(); }
		}

		/// <summary>Brings the lifecycle in line with the object's state: Awake once its object is active
		/// in the scene, then OnEnable/OnDisable as it goes live or not; coroutines stop when inactive.</summary>
		internal void Refresh()
		{
			if (isDestroyed) return;
			if (!awoken && !gameObject.isPrefab && gameObject.activeInHierarchy)
			{
				awoken = true;
				Host.behaviours.Add(this);
				Host.Send(this, "Awake");
			}
			bool shouldLive = awoken && behaviourEnabled && !isDestroyed && gameObject.activeInHierarchy;
			if (shouldLive != isLive)
			{
				isLive = shouldLive;
				Host.Send(this, isLive ? "OnEnable" : "OnDisable");
			}
			if (!gameObject.activeInHierarchy && this is MonoBehaviour m) m.StopAllCoroutines();
		}

		/// <summary>OnDisable and OnDestroy before the behaviour goes.</summary>
		internal void Shutdown()
		{
			if (isLive) { isLive = false; Host.Send(this, "OnDisable"); }
			if (this is MonoBehaviour m) m.StopAllCoroutines();
			if (awoken) Host.Send(this, "OnDestroy");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine up to its first yield now; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (isDestroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			Host.routines.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.done = true;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in Host.routines)
				if (co.owner == this && co.routine == routine) co.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Host.routines)
				if (co.owner == this) co.done = true;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			if (type.Assembly != engine) FillSaved(so, 0);
			return so;
		}
	}
}
