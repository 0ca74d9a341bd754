// Stand-in for UnityEngine's value types and maths: Vector2, Vector3, Quaternion, Color, Mathf, Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 one { get { return new Vector2 (1, 1); } }
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 down { get { return new Vector2 (0, -1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override string ToString () { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		/// <summary>
		/// Only an exact zero length gives zero here; Unity also returns zero for a length below a
		/// small epsilon.
		/// </summary>
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this * (1 / m) : zero; } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static float Angle (Vector3 from, Vector3 to)
		{
			float d = from.magnitude * to.magnitude;
			return d == 0 ? 0 : (float)(Math.Acos (Math.Clamp (Dot (from, to) / d, -1, 1)) * 180 / Math.PI);
		}

		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		/// <summary>
		/// Only stores the three angles, unlike Unity's Quaternion, which holds a real rotation in
		/// x, y, z and w.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3 (x, y, z) }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color clear { get { return new Color (0, 0, 0, 0); } }
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Log (float f, float p) { return (float)Math.Log (f, p); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static int Min (int a, int b) { return Math.Min (a, b); }
		public static int Clamp (int v, int min, int max) { return Math.Clamp (v, min, max); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static void InitState (int seed) { random = new System.Random (seed); }
		// The int form leaves out max, as Unity's does.
		public static int Range (int min, int max) { return max > min ? random.Next (min, max) : min; }
	}
}
