// Stand-in for UnityEngine (Unity engine): Transform, position/rotation/scale in a parent-child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Not sealed: RectTransform derives from it and replaces an object's Transform when added.</summary>
	public class Transform : Component, IEnumerable
	{
		private Vector3 localPos, scale = Vector3.one;
		private Quaternion localRot = Quaternion.identity;
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		protected internal Transform() { }

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localScale { get => scale; set => scale = value; }
		public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => parent == null ? localPos : parent.TransformPoint(localPos);
			set => localPos = parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRot : parent.rotation * localRot;
			set => localRot = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parent == null ? scale : Vector3.Scale(parent.lossyScale, scale);

		public Vector3 TransformPoint(Vector3 p)
		{
			p = localPos + localRot * Vector3.Scale(scale, p);
			return parent == null ? p : parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parent != null) p = parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRot) * (p - localPos);
			return new Vector3(p.x / scale.x, p.y / scale.y, p.z / scale.z);
		}

		public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
		{
			this.position = position;
			this.rotation = rotation;
		}

		/// <summary>Moves along the transform's own axes.</summary>
		public void Translate(Vector3 translation) => position += rotation * translation;

		public Transform parent { get => parentTransform; set => SetParent(value); }

		/// <summary>
		/// This stub does not check whether p is this transform or one of its descendants, so such
		/// a call would build a parent loop. Unity refuses that kind of parenting and keeps the old
		/// parent.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, lossy = lossyScale;
			Quaternion rot = rotation;
			Detach();
			Attach(p);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 s = p == null ? Vector3.one : p.lossyScale;
				scale = new Vector3(lossy.x / s.x, lossy.y / s.y, lossy.z / s.z);
			}
			gameObject.Refresh();
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		internal void Attach(Transform p)
		{
			parentTransform = p;
			p?.children.Add(this);
		}

		internal void Detach()
		{
			parentTransform?.children.Remove(this);
			parentTransform = null;
		}

		internal void CopyLocal(Transform t)
		{
			localPos = t.localPos;
			localRot = t.localRot;
			scale = t.scale;
		}

		/// <summary>Takes the old Transform's place: parent, children and local values.</summary>
		internal void TakeOver(Transform old)
		{
			CopyLocal(old);
			parentTransform = old.parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			children.AddRange(old.children);
			foreach (Transform c in children) c.parentTransform = this;
			old.isDestroyed = true;
		}
	}
}
