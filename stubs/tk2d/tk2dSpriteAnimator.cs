// Stand-in for 2D Toolkit's sprite animation (tk2d is not available here): the animator plays a named clip of its library on the engine clock and calls AnimationCompleted when a Once clip ends.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame { }

[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name = "";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public tk2dSpriteAnimationClip GetClipByName(string name) { return Array.Find(clips, c => c.name == name); }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation library;
	public int defaultClipId;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	tk2dSpriteAnimationClip currentClip;
	float clipTime;
	bool playing;

	public tk2dSpriteAnimationClip DefaultClip { get { return library != null && defaultClipId >= 0 && defaultClipId < library.clips.Length ? library.clips[defaultClipId] : null; } }
	// Read by the host: the clip playing (or last played) and whether it still plays.
	public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }
	public bool Playing { get { return playing; } }

	public void Play(string name)
	{
		tk2dSpriteAnimationClip clip = library != null ? library.GetClipByName(name) : null;
		if (clip == null) { Debug.LogError("Unable to find clip named '" + name + "' in library"); return; }
		currentClip = clip;
		clipTime = 0f;
		playing = true;
	}

	public void Stop() { playing = false; }

	void Update()
	{
		if (!playing) return;
		clipTime += Time.deltaTime * currentClip.fps;
		if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && clipTime >= currentClip.frames.Length)
		{
			playing = false;
			if (AnimationCompleted != null) AnimationCompleted(this, currentClip);
		}
	}
}
