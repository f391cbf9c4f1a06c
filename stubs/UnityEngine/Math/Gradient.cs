// Stand-in for UnityEngine.Gradient, GradientColorKey and GradientAlphaKey (Unity is not available here): only the members the game's scripts use.
using System;

namespace UnityEngine
{
	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	[Serializable]
	public class Gradient
	{
		[SerializeField] GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		[SerializeField] GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		// Blend mode: linear between neighbouring keys, clamped to the first and last key.
		public Color Evaluate(float time)
		{
			Color c = Color.white;
			GradientColorKey[] ck = m_ColorKeys;
			if (ck.Length > 0)
			{
				if (time <= ck[0].time) c = ck[0].color;
				else if (time >= ck[ck.Length - 1].time) c = ck[ck.Length - 1].color;
				else
				{
					int i = 1;
					while (ck[i].time < time) i++;
					float dt = ck[i].time - ck[i - 1].time;
					c = Color.Lerp(ck[i - 1].color, ck[i].color, dt > 0f ? (time - ck[i - 1].time) / dt : 1f);
				}
			}
			float alpha = 1f;
			GradientAlphaKey[] ak = m_AlphaKeys;
			if (ak.Length > 0)
			{
				if (time <= ak[0].time) alpha = ak[0].alpha;
				else if (time >= ak[ak.Length - 1].time) alpha = ak[ak.Length - 1].alpha;
				else
				{
					int i = 1;
					while (ak[i].time < time) i++;
					float dt = ak[i].time - ak[i - 1].time;
					alpha = Mathf.Lerp(ak[i - 1].alpha, ak[i].alpha, dt > 0f ? (time - ak[i - 1].time) / dt : 1f);
				}
			}
			c.a = alpha;
			return c;
		}
	}
}
