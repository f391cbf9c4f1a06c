// Stand-in for Unity's Animation, AudioSource and ParticleSystem (Unity is not available here):
// nothing is animated, heard or drawn; each remembers what it was asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public float normalizedTime;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		// Stand-in-only: the clip that plays now, or null.
		public string playing { get; private set; }

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		public bool Play() { return Play(clip != null ? clip.name : null); }
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer) { playing = animation; return animation != null; }
		public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public Color startColor = Color.white;
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		public float playbackSpeed = 1f;
		public float gravityModifier;
		public bool loop = true;
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) { isPlaying = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}
}
