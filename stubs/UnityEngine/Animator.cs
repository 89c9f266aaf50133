// Stand-in for UnityEngine (Unity engine): Animator as a parameter store. There are no controllers or clips:
// parameters keep what they are set to (a trigger reads as a set bool, as GetBool does in Unity) until
// Rebind, or until the animator is enabled again (Unity resets them on disable).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorClipInfo
	{
	}

	public class Animator : Behaviour
	{
		Dictionary<int, float> parameters = new Dictionary<int, float>();

		public float speed { get; set; } = 1f;

		// FNV-1a: the same name always gives the same id.
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name) hash = (hash ^ c) * 16777619;
			return (int)hash;
		}

		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { parameters[id] = value ? 1f : 0f; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { return GetFloat(id) != 0f; }

		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(int id, float value) { parameters[id] = value; }
		public float GetFloat(int id) { return parameters.TryGetValue(id, out float value) ? value : 0f; }

		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void SetTrigger(int id) { SetBool(id, true); }

		public void Rebind() { parameters = new Dictionary<int, float>(); }

		// A clone starts from fresh parameters too.
		void OnEnable() { Rebind(); }

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return Array.Empty<AnimatorClipInfo>(); }
	}
}
