// Stand-in for DOTween's DOTween class and settings enums (DOTween is not available here): global
// defaults and the tween and sequence factories the scripts call.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public enum LogBehaviour { Default, Verbose, ErrorsOnly }
	public enum AutoPlay { None, AutoPlaySequences, AutoPlayTweeners, All }

	public static class DOTween
	{
		public static bool defaultAutoKill = true;
		public static AutoPlay defaultAutoPlay = AutoPlay.All;
		public static bool useSafeMode = true;
		public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;

		public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly)
		{
			DOTween.useSafeMode = useSafeMode;
			DOTween.logBehaviour = logBehaviour;
			DOTweenComponent.Ensure();
		}

		// Tweens only the alpha of a colour; the other channels are read back each time.
		public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
		{
			var t = new TweenerCore<float>(() => getter().a, a => { Color c = getter(); c.a = a; setter(c); }, endValue, duration,
				(a, b, f) => a + (b - a) * f, (a, b) => a + b, null);
			return DOTweenComponent.Register(t);
		}

		public static Sequence Sequence() { return DOTweenComponent.Register(new Sequence()); }
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}
