// Stand-in for the Unity engine: Mathf.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Float versions of System.Math functions under Unity's Mathf names; Sign gives 1 for zero, as
	/// Unity's does.
	/// </summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Abs(float f) { return Math.Abs(f); }

		public static int Abs(int value) { return Math.Abs(value); }

		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }

		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

		public static float Sin(float f) { return (float)Math.Sin(f); }

		public static float Cos(float f) { return (float)Math.Cos(f); }

		public static float Tan(float f) { return (float)Math.Tan(f); }

		public static float Atan(float f) { return (float)Math.Atan(f); }

		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }

		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static float Floor(float f) { return (float)Math.Floor(f); }

		public static float Ceil(float f) { return (float)Math.Ceiling(f); }

		public static float Round(float f) { return (float)Math.Round(f); }

		public static int FloorToInt(float f) { return (int)Math.Floor(f); }

		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		public static int Min(int a, int b) { return Math.Min(a, b); }

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		public static bool Approximately(float a, float b) { return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f); }
	}
}
