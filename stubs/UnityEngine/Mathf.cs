// Stand-in for Unity's Mathf and Random.
namespace UnityEngine
{
	public static class Mathf
	{
		public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static int RoundToInt(float f) { return (int)System.Math.Round(f, System.MidpointRounding.ToEven); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// Max exclusive, as Unity's int Range.
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		// Both ends inclusive, as Unity's float Range.
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static float value { get { return random.Next(0, 16777217) / 16777216f; } }
	}
}
