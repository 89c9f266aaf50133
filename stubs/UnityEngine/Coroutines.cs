// Stand-in for UnityEngine (Unity engine): coroutines and what they can wait for.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	/// <summary>Waits the given seconds of game (scaled) time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Waits the given seconds of real time, ignoring Time.timeScale.</summary>
	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	/// <summary>A coroutine waiting on it resumes once keepWaiting is false.</summary>
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	/// <summary>A running routine; yielding it waits until it is finished.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		private object wait;
		private int frame;
		private float until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		/// <summary>Never in the frame it yielded; then as soon as what it waits for is over.</summary>
		internal bool Ready => Time.frameCount > frame && wait switch
		{
			WaitForSeconds _ => Time.time >= until,
			WaitForSecondsRealtime _ => Time.realtimeSinceStartup >= until,
			CustomYieldInstruction c => !c.keepWaiting,
			Coroutine c => c.done,
			_ => true,
		};

		internal void Step()
		{
			if (!routine.MoveNext())
			{
				done = true;
				return;
			}
			wait = routine.Current;
			frame = Time.frameCount;
			if (wait is IEnumerator nested) wait = owner.StartCoroutine(nested);
			else if (wait is WaitForSeconds s) until = Time.time + s.seconds;
			else if (wait is WaitForSecondsRealtime r) until = Time.realtimeSinceStartup + r.seconds;
		}
	}
}
