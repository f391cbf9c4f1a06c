// Stand-in for Daikon Forge's dfTweenGroup (Daikon Forge is not available here): plays its tweens
// together or one after another, and is playing until the last of them ends.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class dfTweenGroup : dfTweenPlayableBase
{
	public enum TweenGroupMode { Concurrent, Sequence }

	public List<dfTweenPlayableBase> Tweens = new List<dfTweenPlayableBase>();
	public TweenGroupMode Mode = TweenGroupMode.Concurrent;
	bool playing;
	int current;

	public override bool IsPlaying { get { Pump(); return playing; } }

	public override void Play()
	{
		Stop();
		if (!isActiveAndEnabled) return;
		playing = true;
		current = 0;
		if (Mode == TweenGroupMode.Concurrent) foreach (dfTweenPlayableBase t in Tweens.ToArray()) { if (t != null) t.Play(); }
		else if (Tweens.Count > 0 && Tweens[0] != null) Tweens[0].Play();
		Pump();
	}

	public override void Stop()
	{
		playing = false;
		foreach (dfTweenPlayableBase t in Tweens) if (t != null) t.Stop();
	}

	public override void Reset()
	{
		playing = false;
		for (int i = Tweens.Count - 1; i >= 0; i--) if (Tweens[i] != null) Tweens[i].Reset();
	}

	void OnDisable() { Stop(); }

	void Update() { Pump(); }

	// Ends the group once its tweens are done; in sequence mode starts the next one.
	void Pump()
	{
		if (!playing) return;
		if (Mode == TweenGroupMode.Concurrent)
		{
			playing = Tweens.Any(t => t != null && t.IsPlaying);
			return;
		}
		while (current < Tweens.Count && (Tweens[current] == null || !Tweens[current].IsPlaying))
			if (++current < Tweens.Count && Tweens[current] != null) Tweens[current].Play();
		playing = current < Tweens.Count;
	}
}
