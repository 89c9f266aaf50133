// Stand-in for UnityEngine (Unity engine): GameObject, the holder of components in the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		/// <summary>Not in the scene: no callbacks, not found by FindObjectOfType (see Host.CreatePrefab).</summary>
		internal bool isPrefab;
		internal bool dontDestroy, dying;
		private bool active = true;

		public GameObject(string name = "New Game Object") : this(name, false) { }

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			isPrefab = prefab;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject => this;
		public int layer { get; set; }

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Refresh();
		}

		internal void SetActiveQuiet(bool value) => active = value;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>A Transform subclass (RectTransform) takes the place of the object's Transform.</summary>
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			if (type.Assembly != typeof(Object).Assembly) Object.FillSaved(c, 0);
			if (c is Transform t)
			{
				t.TakeOver(transform);
				components[0] = transform = t;
			}
			else components.Add(c);
			if (c is Behaviour b) b.Refresh();
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => InChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => InChildren<T>(includeInactive).ToArray();

		/// <summary>
		/// This stub searches inactive objects too, whereas Unity's GetComponentInParent without
		/// includeInactive returns only components on active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				foreach (T c in t.gameObject.components.OfType<T>()) return c;
			return default;
		}

		private IEnumerable<T> InChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			foreach (T c in components.OfType<T>()) yield return c;
			foreach (Transform child in transform.children.ToArray())
				foreach (T c in child.gameObject.InChildren<T>(includeInactive)) yield return c;
		}

		public static GameObject Find(string name) =>
			Host.objects.FirstOrDefault(g => !g.isDestroyed && !g.isPrefab && g.activeInHierarchy && g.name == name);

		/// <summary>Runs the lifecycle of this object and its children after a change of state.</summary>
		internal void Refresh()
		{
			foreach (Component c in components.ToArray())
				if (c is Behaviour b) b.Refresh();
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Refresh();
		}

		/// <summary>Destroys the object with its children: OnDisable/OnDestroy for all, then gone.</summary>
		internal void Kill()
		{
			if (dying) return;
			var tree = new List<GameObject>();
			Collect(tree);
			foreach (GameObject go in tree)
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b) b.Shutdown();
			foreach (GameObject go in tree)
			{
				go.isDestroyed = true;
				foreach (Component c in go.components) c.isDestroyed = true;
			}
			transform.Detach();
		}

		private void Collect(List<GameObject> tree)
		{
			dying = true;
			tree.Add(this);
			foreach (Transform child in transform.children) child.gameObject.Collect(tree);
		}
	}
}
