// Stand-in for the Unity engine (headless, no rendering or sound): seeded random numbers.
namespace UnityEngine
{
	public static class Random
	{
		private static int s_Seed;
		private static System.Random s_Random = new System.Random(0);

		public static int seed
		{
			get { return s_Seed; }
			set
			{
				s_Seed = value;
				s_Random = new System.Random(value);
			}
		}

		// max excluded
		public static int Range(int min, int max)
		{
			return min >= max ? min : s_Random.Next(min, max);
		}

		// max included
		public static float Range(float min, float max)
		{
			float f = min + (float)s_Random.NextDouble() * (max - min);
			return max >= min ? Mathf.Clamp(f, min, max) : f;
		}
	}
}
