// Stands in for the engine (UnityEngine): the value types and the math the scripts use.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this (x, y, 0f) {}

		public static Vector3 left { get { return new Vector3 (-1f, 0f, 0f); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	// Euler angles in degrees, applied as the engine does: z first, then x, then y.
	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		public static Quaternion Euler (float x, float y, float z) {
			return Turn (0f, 1f, 0f, y) * Turn (1f, 0f, 0f, x) * Turn (0f, 0f, 1f, z);
		}

		public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }

		static Quaternion Turn (float ax, float ay, float az, float degrees) {
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		internal static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		// Each angle in [0, 360), read from the rotation matrix.
		public Vector3 eulerAngles {
			get {
				double X = x, Y = y, Z = z, W = w, n = X * X + Y * Y + Z * Z + W * W, s = n > 0 ? 2.0 / n : 0;
				double m12 = s * (Y * Z - W * X), ax, ay, az;
				if (Math.Abs (m12) < 0.999999) {
					ax = Math.Asin (-m12);
					ay = Math.Atan2 (s * (X * Z + W * Y), 1 - s * (X * X + Y * Y));
					az = Math.Atan2 (s * (X * Y + W * Z), 1 - s * (X * X + Z * Z));
				} else {
					ax = -Math.Sign (m12) * Math.PI / 2;
					ay = Math.Atan2 (-s * (X * Z - W * Y), 1 - s * (Y * Y + Z * Z));
					az = 0;
				}
				return new Vector3 (Degrees (ax), Degrees (ay), Degrees (az));
			}
		}

		static float Degrees (double radians) {
			float a = (float)(radians * 180.0 / Math.PI % 360.0);
			if (a < 0f) {
				a += 360f;
			}
			return a >= 360f ? 0f : a;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			// v + 2w(q x v) + 2q x (q x v)
			float tx = 2f * (q.y * v.z - q.z * v.y), ty = 2f * (q.z * v.x - q.x * v.z), tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3 (
				v.x + q.w * tx + q.y * tz - q.z * ty,
				v.y + q.w * ty + q.z * tx - q.x * tz,
				v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color (float r, float g, float b) : this (r, g, b, 1f) {}
	}

	/// <summary>
	/// Bounds has only size here; Unity's Bounds also has center, extents, min and max.
	/// </summary>
	public struct Bounds {
		public Vector3 size;
	}

	public static class Mathf {
		// Halves go to the even neighbour: 2.5 gives 2, 3.5 gives 4.
		public static int RoundToInt (float f) { return (int)Math.Round (f); }

		public static float Abs (float f) { return Math.Abs (f); }
	}

	public static class Random {
		static int currentSeed = Environment.TickCount;
		/// <summary>
		/// Values come from System.Random, so a given seed gives a different sequence than Unity's
		/// own generator gives for that seed.
		/// </summary>
		static System.Random generator = new System.Random (currentSeed);

		public static int seed {
			get { return currentSeed; }
			set {
				currentSeed = value;
				generator = new System.Random (value);
			}
		}

		// max is excluded.
		public static int Range (int min, int max) {
			return min < max ? min + generator.Next (max - min) : min;
		}

		// Both bounds included; min may be above max.
		public static float Range (float min, float max) {
			return min + (max - min) * (generator.Next (0x1000001) / 16777216f);
		}
	}
}
