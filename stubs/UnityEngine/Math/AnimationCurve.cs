// Stand-in for UnityEngine.AnimationCurve and UnityEngine.Keyframe (Unity is not available here): only the members the game's scripts use.
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public AnimationCurve() { m_Keys = new Keyframe[0]; }

		public Keyframe[] keys
		{
			get => (Keyframe[])m_Keys.Clone();
			set
			{
				m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		// Cubic Hermite between neighbouring keys using their tangents; clamped outside the key range.
		public float Evaluate(float time)
		{
			Keyframe[] k = m_Keys;
			if (k.Length == 0) return 0f;
			if (time <= k[0].time) return k[0].value;
			if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
			int i = 1;
			while (k[i].time < time) i++;
			Keyframe k0 = k[i - 1], k1 = k[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * k0.value
				+ (s3 - 2f * s2 + s) * dt * k0.outTangent
				+ (-2f * s3 + 3f * s2) * k1.value
				+ (s3 - s2) * dt * k1.inTangent;
		}
	}
}
