// Stand-in for UnityEngine (Unity engine): UnityEngine.Events - UnityAction delegates and UnityEvent with
// listeners added in code (no persistent listeners: there is no editor).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		readonly List<Delegate> calls = new List<Delegate>();

		protected void AddCall(Delegate call) { calls.Add(call); }

		protected void RemoveCall(Delegate call) { calls.RemoveAll(c => c.Equals(call)); }

		// A copy, so listeners added or removed while invoking take effect from the next Invoke.
		protected Delegate[] Calls => calls.ToArray();

		public void RemoveAllListeners() { calls.Clear(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddCall(call); }

		public void RemoveListener(UnityAction call) { RemoveCall(call); }

		public void Invoke()
		{
			foreach (UnityAction call in Calls) call();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }

		public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in Calls) call(arg0);
		}
	}
}
