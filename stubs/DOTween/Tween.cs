// Stand-in for DOTween's Tween, Tweener, Sequence and Ease (DOTween is not available here): tweens
// that advance on the engine clock, apply eased values and end exactly on their end value.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, OutQuad, InOutQuad, InCubic, OutCubic }

	public abstract class Tween
	{
		internal float duration;
		internal float position;
		internal Ease easeType;
		internal bool isRelative, isIndependentUpdate, autoKill, isPlaying, isComplete, startupDone;
		internal bool active = true;
		internal Sequence sequenceParent;

		// Sets the tween at the given time (0..duration); false if it could not (target gone).
		internal abstract bool Goto(float to);
		internal abstract bool TargetLost();

		// True for a destroyed object, or a component whose GameObject is gone (as after Engine.Reset).
		internal static bool Gone(UnityEngine.Object o) { return o == null || (o is Component c && c.gameObject == null); }

		internal void Kill()
		{
			active = false;
			isPlaying = false;
		}

		// Called by the manager once a frame for tweens not owned by a sequence.
		internal void Advance()
		{
			if (!active || !isPlaying) return;
			float dt = isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
			float to = Math.Min(position + dt, duration);
			if (!Goto(to)) { Kill(); return; }
			if (position >= duration)
			{
				isComplete = true;
				isPlaying = false;
				if (autoKill) Kill();
			}
		}

		internal void Rewind()
		{
			if (startupDone && !Goto(0f)) Kill();
			position = 0f;
			isComplete = false;
		}

		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.OutQuad: return -t * (t - 2f);
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
				default: return t;
			}
		}
	}

	public abstract class Tweener : Tween { }

	public sealed class TweenerCore<T> : Tweener
	{
		readonly DOGetter<T> getter;
		readonly DOSetter<T> setter;
		readonly Func<T, T, float, T> lerp;
		readonly Func<T, T, T> add;
		readonly UnityEngine.Object target;
		T startValue, endValue;

		internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add, UnityEngine.Object target)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = Math.Max(duration, 0f);
			this.lerp = lerp;
			this.add = add;
			this.target = target;
			easeType = Ease.OutQuad;
		}

		internal override bool TargetLost() { return !ReferenceEquals(target, null) && Gone(target); }

		internal override bool Goto(float to)
		{
			if (TargetLost()) return false;
			try
			{
				if (!startupDone)
				{
					startupDone = true;
					startValue = getter();
					if (isRelative) endValue = add(startValue, endValue);
				}
				position = Math.Clamp(to, 0f, duration);
				if (position >= duration) setter(endValue);
				else if (position <= 0f) setter(startValue);
				else setter(lerp(startValue, endValue, Evaluate(easeType, position / duration)));
				return true;
			}
			catch (Exception e)
			{
				if (!DOTween.useSafeMode) throw;
				if (DOTween.logBehaviour == LogBehaviour.Verbose) Debug.LogWarning("DOTween: tween killed: " + e.Message);
				return false;
			}
		}
	}

	public sealed class Sequence : Tween
	{
		struct Item { public float at; public Tween tween; }
		readonly List<Item> items = new List<Item>();

		public Sequence Insert(float atPosition, Tween t)
		{
			if (t == null || !t.active || t.sequenceParent != null) return this;
			DOTweenComponent.Unregister(t);
			t.sequenceParent = this;
			t.isPlaying = false;
			items.Add(new Item { at = atPosition, tween = t });
			duration = Math.Max(duration, atPosition + t.duration);
			return this;
		}

		internal override bool TargetLost() { return false; }

		// Moves every nested tween whose span lies between the old and the new time: in order
		// going forward, in reverse order going back, as the real library does. Sequences run linear.
		internal override bool Goto(float to)
		{
			startupDone = true;
			float from = position;
			to = Math.Clamp(to, 0f, duration);
			bool back = to < from;
			for (int n = 0; n < items.Count; n++)
			{
				Item item = items[back ? items.Count - 1 - n : n];
				Tween t = item.tween;
				if (!t.active) continue;
				float end = item.at + t.duration;
				if (back ? (from < item.at || to > end || !t.startupDone) : (to < item.at || from > end)) continue;
				if (!t.Goto(to - item.at)) t.Kill();
			}
			position = to;
			return true;
		}
	}
}
