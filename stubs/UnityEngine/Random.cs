// Stand-in for the Unity engine: Random.
namespace UnityEngine
{
	public sealed class Random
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

		// A number from 0 to 1, both ends included.
		public static float value
		{
			get { return (float)(s_Random.Next(0x1000001) / (double)0x1000000); }
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// From min (included) to max (left out); if max is below min, from max (left out) to min (included).
		public static int Range(int min, int max)
		{
			if (min < max)
				return s_Random.Next(min, max);
			if (min > max)
				return (int)(min - s_Random.NextInt64((long)min - max));
			return min;
		}
	}
}
