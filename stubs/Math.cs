// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Color, Bounds, Mathf, Random):
// plain structs and helpers written from the game's calls, not Unity's code.
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude {
			get { return (float) Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public static bool operator ==(Vector3 a, Vector3 b) {
			return (a - b).magnitude < 1e-5f;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Vector3 v && this == v;
		}

		public override int GetHashCode() {
			return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion(0, 0, 0, 1); }
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 n = axis / axis.magnitude;
			double half = angle * Math.PI / 360.0;
			float s = (float) Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float) Math.Cos(half));
		}

		/// <summary>
		/// Rotates the vector: q v q*.
		/// </summary>
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2f;
			return v + t * q.w + Cross(u, t);
		}

		private static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color(1, 1, 1, 1); }
		}
	}

	public struct Bounds {
		public Vector3 size;

		/// <summary>
		/// Only the size is kept here, unlike Unity's Bounds, which also holds a center and takes
		/// it as the first argument of its constructor.
		/// </summary>
		public Bounds(Vector3 size) {
			this.size = size;
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Round(float f) {
			return (float) Math.Round(f);
		}

		public static float Sqrt(float f) {
			return (float) Math.Sqrt(f);
		}

		public static float Min(float a, float b) {
			return Math.Min(a, b);
		}

		public static float Max(float a, float b) {
			return Math.Max(a, b);
		}

		public static float Clamp(float value, float min, float max) {
			return Math.Clamp(value, min, max);
		}

		public static int Clamp(int value, int min, int max) {
			return Math.Clamp(value, min, max);
		}
	}

	public static class Random {
		internal static System.Random rng = new System.Random();

		/// <summary>
		/// An int from min up to, not including, max.
		/// </summary>
		public static int Range(int min, int max) {
			return max <= min ? min : rng.Next(min, max);
		}

		/// <summary>
		/// A float from min to max, both included.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float) rng.NextDouble() * (max - min);
		}
	}
}
