// Stand-in for Unity's Animation, AudioSource and ParticleSystem (Unity is not available here):
// nothing is animated, heard or drawn; each remembers what it was asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public int layer;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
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
		public bool IsPlaying(string name) { return layers.ContainsValue(name); }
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
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public Color startColor = Color.white;
		public float startSize = 1f;
		public float gravityModifier;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}
}
