// Stand-in for the Unity engine: Random (float ranges include the maximum, int ranges exclude it, as in Unity).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static float value { get { return (float)s_Random.NextDouble(); } }

		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }

		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
	}
}
