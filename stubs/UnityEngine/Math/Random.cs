// Stand-in for UnityEngine.Random (Unity is not available here): only the members the game's scripts use.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		// Stand-in-only convenience matching Unity's Random.InitState, so a host can make runs repeatable.
		public static void InitState(int seed) { rng = new System.Random(seed); }

		// 0..1 inclusive at both ends, as in Unity.
		public static float value => rng.Next(0, 0x1000001) / (float)0x1000000;

		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

		// Max is exclusive; if max < min the range is (max, min], and min == max gives min, as in Unity.
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive < maxExclusive) return rng.Next(minInclusive, maxExclusive);
			if (minInclusive > maxExclusive) return rng.Next(maxExclusive + 1, minInclusive + 1);
			return minInclusive;
		}
	}
}
