// Stand-in for DOTween's hidden manager object (DOTween is not available here): a kept-on-load
// GameObject whose Update advances every running tween on the engine clock.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent instance;
		static readonly List<Tween> tweens = new List<Tween>();

		// Creates the manager if there is none; when the old one was destroyed with its world
		// (Engine.Reset), the tweens of that world are dropped with it.
		internal static void Ensure()
		{
			if (!Tween.Gone(instance)) return;
			if (!ReferenceEquals(instance, null)) tweens.Clear();
			var go = new GameObject("[DOTween]");
			go.hideFlags = HideFlags.HideAndDontSave;
			DontDestroyOnLoad(go);
			instance = go.AddComponent<DOTweenComponent>();
		}

		internal static T Register<T>(T t) where T : Tween
		{
			Ensure();
			t.autoKill = DOTween.defaultAutoKill;
			AutoPlay a = DOTween.defaultAutoPlay;
			t.isPlaying = a == AutoPlay.All || (t is Sequence ? a == AutoPlay.AutoPlaySequences : a == AutoPlay.AutoPlayTweeners);
			tweens.Add(t);
			return t;
		}

		internal static void Unregister(Tween t) { tweens.Remove(t); }

		void Update()
		{
			if (instance != this) return;
			foreach (Tween t in tweens.ToArray())
			{
				if (t.active && t.TargetLost()) t.Kill();
				t.Advance();
			}
			tweens.RemoveAll(t => !t.active);
		}
	}
}
