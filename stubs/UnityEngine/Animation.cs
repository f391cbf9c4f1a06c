// Stand-in for Unity's Animation, AnimationClip, AudioSource and ParticleSystem (Unity is not available here):
// nothing is drawn or heard. An Animation plays each clip for its length at its state's speed, one clip a layer, and
// calls each clip event's function on the scripts of its object when the clip's time passes it; the others remember
// what they were asked to play.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum WrapMode { Once = 1, Loop = 2 }

	[System.Serializable]
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	// A clip's length, wrap mode and events are fields here, so that clip files and the boot scene can set them.
	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode = WrapMode.Once;
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public int layer;
	}

	public class Animation : Behaviour
	{
		[SerializeField] List<AnimationClip> m_Animations = new List<AnimationClip>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		// Stand-in-only: the state that plays now on each layer, and the name of layer 0's.
		readonly Dictionary<int, AnimationState> layers = new Dictionary<int, AnimationState>();
		public string playing { get { return layers.TryGetValue(0, out AnimationState s) ? s.name : null; } }

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s))
					states[name] = s = new AnimationState { name = name, clip = m_Animations.Find(c => c != null && c.name == name) };
				return s;
			}
		}
		public void AddClip(AnimationClip clip, string newName)
		{
			m_Animations.Add(clip);
			this[newName].clip = clip;
		}
		public bool IsPlaying(string name) { return layers.Values.Any(s => s.name == name); }
		// A clip already playing on its layer goes on from where it is; another starts from its beginning.
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			if (animation == null) return false;
			AnimationState state = this[animation];
			if (!Playing(state)) state.time = 0f;
			if (mode == PlayMode.StopAll) layers.Clear();
			layers[state.layer] = state;
			return true;
		}
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }
		public void Sample() { }
		public void Stop() { layers.Clear(); }

		bool Playing(AnimationState state) { return layers.TryGetValue(state.layer, out AnimationState s) && s == state; }

		// Stand-in-only: the engine runs the playing clips once a frame. Each event whose time (in each pass of a looping
		// clip) the clip's time passed is called in order, while its clip still plays; a clip that does not loop ends at
		// its length.
		internal void Advance(float deltaTime)
		{
			foreach (AnimationState state in layers.Values.ToArray())
			{
				AnimationClip clip = state.clip;
				float from = state.time, to = state.time += deltaTime * state.speed;
				if (clip == null) continue;
				bool loops = clip.wrapMode == WrapMode.Loop && clip.length > 0f, ends = !loops && to >= clip.length;
				for (float pass = loops ? System.MathF.Floor(from / clip.length) * clip.length : 0f; pass <= to; pass += clip.length)
				{
					foreach (AnimationEvent e in clip.events.OrderBy(e => e.time))
						if (pass + e.time >= from && (pass + e.time < to || ends) && Playing(state))
							gameObject.SendMessage(e.functionName);
					if (!loops) break;
				}
				if (ends && Playing(state)) layers.Remove(state.layer);
			}
		}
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
