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
		public int layer;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		// Stand-in-only: the clip that plays now on each layer.
		readonly Dictionary<int, string> layers = new Dictionary<int, string>();
		public string playing { get { return layers.TryGetValue(0, out string s) ? s : null; } }

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying { get { return layers.Count > 0; } }
		public bool IsPlaying(string name) { return layers.ContainsValue(name); }
		public bool Play() { return Play(clip != null ? clip.name : null); }
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			if (animation == null) return false;
			if (mode == PlayMode.StopAll) layers.Clear();
			layers[this[animation].layer] = animation;
			return true;
		}
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }
		public void Sample() { }
		public void Stop() { layers.Clear(); }
		public void Stop(string name) { foreach (var pair in new List<KeyValuePair<int, string>>(layers)) if (pair.Value == name) layers.Remove(pair.Key); }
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
