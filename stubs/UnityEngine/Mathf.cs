// Stand-in for the Unity engine: Mathf and Random.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Float math helpers computed with System.Math in double and cast to float, plus random
	/// numbers from one shared System.Random; Sin, Cos, Acos and Atan2 work in radians, while
	/// LerpAngle works in degrees.
	/// </summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		public static float LerpAngle(float a, float b, float t)
		{
			float d = (b - a) - 360f * Floor((b - a) / 360f);
			if (d > 180f)
				d -= 360f;
			return a + d * Clamp01(t);
		}

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}

	public static class Random
	{
		static readonly System.Random _random = new System.Random();

		/// A float in [0, 1], both ends included.
		public static float value { get { return (float)_random.Next(0, (1 << 24) + 1) / (1 << 24); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		/// An int in [min, max); min when the range is empty.
		public static int Range(int min, int max) { return max > min ? _random.Next(min, max) : min; }
	}
}
