// Stand-in for DOTween's extension methods (DOTween is not available here): tween control,
// settings chained on creation, Transform shortcuts and WaitForCompletion for coroutines.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween
		{
			if (t == null || !t.active || t.sequenceParent != null) return t;
			DOTweenComponent.Ensure();
			if (!t.isComplete) t.isPlaying = true;
			return t;
		}

		/// <summary>
		/// includeDelay is ignored in this stub, which has no delays; in DOTween it decides whether
		/// the tween's delay is played again on restart.
		/// </summary>
		public static void Restart(this Tween t, bool includeDelay = true)
		{
			if (t == null || !t.active || t.sequenceParent != null) return;
			DOTweenComponent.Ensure();
			t.Rewind();
			if (t.active) t.isPlaying = true;
		}

		public static bool IsPlaying(this Tween t) { return t != null && t.active && t.isPlaying; }

		public static CustomYieldInstruction WaitForCompletion(this Tween t) { return new WaitForTweenCompletion(t); }
	}

	// Keeps a coroutine waiting until the tween completes or is killed.
	public sealed class WaitForTweenCompletion : CustomYieldInstruction
	{
		readonly Tween tween;
		internal WaitForTweenCompletion(Tween tween) { this.tween = tween; }
		public override bool keepWaiting { get { return tween != null && tween.active && !tween.isComplete; } }
	}

	public static class TweenSettingsExtensions
	{
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			if (t != null) t.isIndependentUpdate = isIndependentUpdate;
			return t;
		}

		public static T SetRelative<T>(this T t) where T : Tween
		{
			if (t != null && !t.startupDone) t.isRelative = true;
			return t;
		}

		/// <summary>
		/// In this stub an ease set on a Sequence has no effect, because sequences always run
		/// linear; DOTween applies a sequence's ease to its whole timeline.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null) t.easeType = ease;
			return t;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Vector(() => target.position, v => target.position = Snap(v, snapping), endValue, duration, target);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Vector(() => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration, target);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			var t = new TweenerCore<float>(() => target.localPosition.y,
				y => { Vector3 p = target.localPosition; p.y = snapping ? Mathf.Round(y) : y; target.localPosition = p; },
				endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b, target);
			return DOTweenComponent.Register(t);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Vector(() => target.localScale, v => target.localScale = v, endValue, duration, target);
		}

		static Tweener Vector(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, Transform target)
		{
			var t = new TweenerCore<Vector3>(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b, target);
			return DOTweenComponent.Register(t);
		}

		static Vector3 Snap(Vector3 v, bool snapping) { return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v; }
	}
}
