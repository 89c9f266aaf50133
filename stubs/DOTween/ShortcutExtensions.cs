// Stand-in for DOTween (DG.Tweening, Demigiant's tween engine): the DO* shortcuts on engine objects, each one
// TweenerCore over a getter and setter of the property, targeting the object (so DOKill/DOTween.Kill find it).
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum ScrambleMode { None, Numerals }

	public static class ShortcutExtensions
	{
		static readonly Func<float, float, float, float> F = TweenerCore.Float;
		static readonly Func<Vector3, Vector3, float, Vector3> V = Vector3.LerpUnclamped;
		static readonly System.Random scramble = new System.Random();

		public static TweenerCore<Vector3> DOScale(this Transform target, Vector3 endValue, float duration)
			=> new TweenerCore<Vector3>(target, () => target.localScale, x => target.localScale = x, endValue, duration, V);

		public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration)
			=> target.DOScale(new Vector3(endValue, endValue, endValue), duration);

		public static TweenerCore<float> DOScaleY(this Transform target, float endValue, float duration)
			=> new TweenerCore<float>(target, () => target.localScale.y, x => target.localScale = new Vector3(target.localScale.x, x, target.localScale.z), endValue, duration, F);

		/// <summary>
		/// The snapping argument is ignored here and in DOMoveX, DOMoveY and DOLocalMove. DOTween
		/// instead rounds the tweened values to whole numbers when snapping is true.
		/// </summary>
		public static TweenerCore<Vector3> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
			=> new TweenerCore<Vector3>(target, () => target.position, x => target.position = x, endValue, duration, V);

		public static TweenerCore<float> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
			=> new TweenerCore<float>(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration, F);

		public static TweenerCore<float> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
			=> new TweenerCore<float>(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration, F);

		public static TweenerCore<Vector3> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
			=> new TweenerCore<Vector3>(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, V);

		/// <summary>Euler angles, each axis the short way round.</summary>
		public static TweenerCore<Vector3> DORotate(this Transform target, Vector3 endValue, float duration)
			=> new TweenerCore<Vector3>(target, () => target.eulerAngles, x => target.rotation = Quaternion.Euler(x), endValue, duration,
				(a, b, t) => a + new Vector3(Shortest(b.x - a.x), Shortest(b.y - a.y), Shortest(b.z - a.z)) * t);

		static float Shortest(float degrees) => ((degrees % 360 + 540) % 360) - 180;

		/// <summary>The scale swings vibrato times around its start, fading out, and ends where it began.</summary>
		public static TweenerCore<Vector3> DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10)
			=> new TweenerCore<Vector3>(target, () => target.localScale, x => target.localScale = x, Vector3.zero, duration,
				(a, _, t) => a + Vector3.one * (strength * (1 - t) * (float)Math.Sin(t * vibrato * 2 * Math.PI))).SetEase(Ease.Linear);

		public static TweenerCore<Color> DOColor(this Graphic target, Color endValue, float duration)
			=> new TweenerCore<Color>(target, () => target.color, x => target.color = x, endValue, duration, Color.Lerp);

		// Blendable: the tween adds its own change (from the colour at its start to endValue) to the colour, so
		// blendable tweens on one graphic add up.
		public static TweenerCore<Color> DOBlendableColor(this Graphic target, Color endValue, float duration)
		{
			Color change = default, applied = default;
			return new TweenerCore<Color>(target, () => { change = endValue - target.color; return default; },
				x => { target.color += x - applied; applied = x; }, endValue, duration, (from, to, t) => Color.Lerp(from, change, t));
		}

		public static TweenerCore<float> DOFade(this SpriteRenderer target, float endValue, float duration)
			=> new TweenerCore<float>(target, () => target.color.a, x => target.color = new Color(target.color.r, target.color.g, target.color.b, x), endValue, duration, F);

		public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration)
			=> new TweenerCore<float>(target, () => target.alpha, x => target.alpha = x, endValue, duration, F);

		public static TweenerCore<float> DOOrthoSize(this Camera target, float endValue, float duration)
			=> new TweenerCore<float>(target, () => target.orthographicSize, x => target.orthographicSize = x, endValue, duration, F);

		/// <summary>
		/// Types endValue out over the start text; with ScrambleMode.Numerals the not yet typed part shows random digits.
		/// </summary>
		public static TweenerCore<string> DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None)
			=> new TweenerCore<string>(target, () => target.text, x => target.text = x, endValue, duration, (a, b, t) =>
			{
				// richTextEnabled is ignored here, so tags in endValue are typed out character by
				// character. DOTween, when richTextEnabled is true, treats rich text tags as tags
				// rather than typing them out.
				int n = Math.Clamp((int)Math.Round(b.Length * t), 0, b.Length);
				if (scrambleMode == ScrambleMode.None) return b.Substring(0, n) + (a.Length > n ? a.Substring(n) : "");
				var rest = new char[b.Length - n];
				for (int i = 0; i < rest.Length; i++) rest[i] = (char)('0' + scramble.Next(10));
				return b.Substring(0, n) + new string(rest);
			});

		public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
	}
}
