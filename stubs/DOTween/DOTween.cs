// Stand-in for DOTween (DG.Tweening, Demigiant's tween engine): the tween core. Tweens run on the engine
// stand-in's frame loop through a hidden updater object ([DOTween], DontDestroyOnLoad, made on first use) whose
// Update advances every live tween by Time.deltaTime, or by Time.unscaledDeltaTime when time-scale independent.
// A Tweener captures its start value when it starts (after its delay); a tween whose Unity target is destroyed
// is killed (safe mode). Host.Reset kills every tween.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	// Unset (0, also what an unset serialized field holds) means the library's default ease, OutQuad.
	public enum Ease { Unset, Linear, InOutExpo, InOutBack, OutBounce }

	public enum LoopType { Restart, Yoyo }

	public enum LogBehaviour { Default, ErrorsOnly }

	public static class DOTween
	{
		public static bool defaultTimeScaleIndependent;
		public static bool useSafeMode = true;

		internal static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent updater;

		static DOTween()
		{
			Host.Resetting += () =>
			{
				foreach (var t in tweens.ToArray()) t.Kill();
				defaultTimeScaleIndependent = false;
				updater = null;
			};
		}

		public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
		{
			DOTween.useSafeMode = useSafeMode ?? DOTween.useSafeMode;
		}

		internal static void Add(Tween t)
		{
			if (updater == null)
			{
				updater = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
				UnityEngine.Object.DontDestroyOnLoad(updater.gameObject);
			}
			t.independent = defaultTimeScaleIndependent;
			tweens.Add(t);
		}

		/// <summary>Kills (or completes, then kills) every running tween on the given target; returns how many.</summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			var hit = tweens.FindAll(t => t.target == targetOrId);
			foreach (var t in hit)
			{
				if (complete) t.Complete();
				t.Kill();
			}
			return hit.Count;
		}

		public static Sequence Sequence() => new Sequence();

		public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
			=> new TweenerCore<float>(null, getter, setter, endValue, duration, TweenerCore.Float);

		public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
			=> new TweenerCore<Vector3>(null, getter, setter, endValue, duration, Vector3.LerpUnclamped);
	}

	public static class DOVirtual
	{
		/// <summary>An empty tween lasting the delay, whose completion runs the callback.</summary>
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			var s = new Sequence { duration = delay, independent = ignoreTimeScale };
			return s.OnComplete(callback);
		}
	}

	public abstract class Tween
	{
		internal object target;
		internal float duration;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease;
		internal bool relative, independent, started, active = true;
		internal TweenCallback onComplete;
		internal float elapsed;                 // time played, negative while in its delay
		float position = float.NaN;             // last position applied
		int lastLoop = -1;

		protected Tween() { DOTween.Add(this); }

		internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

		public float Duration(bool includeLoops = true) => includeLoops ? FullDuration : duration;

		internal void Startup()
		{
			if (started) return;
			started = true;
			OnStartup();
		}

		internal virtual void OnStartup() { }

		/// <summary>Shows the tween at time t within one loop (0 to duration).</summary>
		internal abstract void Apply(float t);

		/// <summary>Shows the tween at position p over all its loops.</summary>
		internal void Goto(float p)
		{
			if (p == position) return;
			position = p;
			bool inside = duration > 0 && p < FullDuration;
			int loop = inside ? (int)(p / duration) : Math.Max(loops, 1) - 1;
			// A new loop first finishes the previous one, so its end values and callbacks are not skipped.
			if (loop != lastLoop && lastLoop >= 0) Apply(Mirror(lastLoop, duration));
			lastLoop = loop;
			Apply(Mirror(loop, inside ? p - loop * duration : duration));
		}

		float Mirror(int loop, float t) => loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - t : t;

		/// <summary>One frame of a top-level tween.</summary>
		internal void Update(float deltaTime)
		{
			if ((elapsed += deltaTime) < 0) return;
			// Safe mode: a tween whose target is missing when it starts is killed, as DOTween does.
			try { Startup(); } catch (NullReferenceException) when (DOTween.useSafeMode) { Kill(); return; }
			Goto(Math.Min(elapsed, FullDuration));
			if (elapsed >= FullDuration) Finish();
		}

		void Finish()
		{
			Kill();
			onComplete?.Invoke();
		}

		/// <summary>Jumps to the end and completes; does nothing on infinite loops.</summary>
		public void Complete()
		{
			if (!active || loops < 0) return;
			Startup();
			Goto(elapsed = FullDuration);
			Finish();
		}

		public void Kill()
		{
			active = false;
			DOTween.tweens.Remove(this);
		}
	}

	public abstract class Tweener : Tween
	{
	}

	/// <summary>A timeline of tweens and callbacks, played linearly; its tweens start when it reaches them.</summary>
	public sealed class Sequence : Tween
	{
		readonly List<(float at, Tween tween, TweenCallback call)> items = new List<(float, Tween, TweenCallback)>();
		float lastStart, last = -1;

		public Sequence Append(Tween t) => Insert(duration, t);

		public Sequence Join(Tween t) => Insert(lastStart, t);

		public Sequence Insert(float atPosition, Tween t)
		{
			DOTween.tweens.Remove(t);
			items.Add((lastStart = atPosition, t, null));
			duration = Math.Max(duration, atPosition + t.FullDuration);
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			items.Add((lastStart = duration, null, callback));
			return this;
		}

		internal override void Apply(float t)
		{
			// Forwards, items play in order; backwards (yoyo, restart) the started ones rewind in reverse order.
			bool forward = t >= last;
			for (int i = 0; i < items.Count; i++)
			{
				var (at, tween, call) = items[forward ? i : items.Count - 1 - i];
				if (call != null)
				{
					if (forward && at > last && at <= t) call();
				}
				else if (forward ? t >= at : tween.started)
				{
					tween.Startup();
					tween.Goto(Math.Min(Math.Max(t - at, 0), tween.FullDuration));
				}
			}
			last = t;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.elapsed = -delay; return t; }

		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class TweenExtensions
	{
		public static bool IsActive(this Tween t) => t != null && t.active;
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>
	/// The one tweener every shortcut builds: at start it reads `from` through the getter (adding it to the end
	/// value when relative), then writes lerp(from, to, eased fraction) through the setter.
	/// </summary>
	public class TweenerCore<T> : Tweener
	{
		readonly DOGetter<T> getter;
		readonly DOSetter<T> setter;
		readonly Func<T, T, float, T> lerp;
		T from, to;

		public TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			this.target = target;
			this.getter = getter;
			this.setter = setter;
			this.to = endValue;
			this.duration = duration;
			this.lerp = lerp;
		}

		internal override void OnStartup()
		{
			from = getter();
			// Relative tweens exist here for floats and vectors only.
			if (relative) to = (T)(from is float f ? f + (float)(object)to : (object)((Vector3)(object)from + (Vector3)(object)to));
		}

		internal override void Apply(float t) => setter(lerp(from, to, TweenerCore.Evaluate(ease, duration > 0 ? t / duration : 1)));
	}

	internal static class TweenerCore
	{
		internal static readonly Func<float, float, float, float> Float = (a, b, t) => a + (b - a) * t;

		/// <summary>The standard (Penner) easing curves on a 0..1 fraction.</summary>
		internal static float Evaluate(Ease ease, float t)
		{
			const float s = 1.70158f * 1.525f;
			switch (ease)
			{
				case Ease.Linear:
					return t;
				case Ease.InOutExpo:
					return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1 - 0.5f * (float)Math.Pow(2, 10 - 20 * t);
				case Ease.InOutBack:
					t *= 2;
					if (t < 1) return 0.5f * t * t * ((s + 1) * t - s);
					t -= 2;
					return 0.5f * (t * t * ((s + 1) * t + s) + 2);
				case Ease.OutBounce:
					if (t < 1 / 2.75f) return 7.5625f * t * t;
					if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
					if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
					return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
				default:
					return -t * (t - 2);   // OutQuad
			}
		}
	}

	/// <summary>The hidden updater object's behaviour: advances every live tween each frame.</summary>
	public class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			// A copy, because callbacks start and kill tweens; tweens made now first play next frame.
			foreach (var t in DOTween.tweens.ToArray())
			{
				if (!t.active) continue;
				if (DOTween.useSafeMode && t.target is UnityEngine.Object o && o == null)
					t.Kill();
				else
					t.Update(t.independent ? Time.unscaledDeltaTime : Time.deltaTime);
			}
		}
	}
}
