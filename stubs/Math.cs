// Stand-in for Unity's math types (not the engine): vectors, rotations, colours, Mathf and Random.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static float Distance (Vector2 a, Vector2 b) { return Vector3.Distance (new Vector3 (a.x, a.y, 0), new Vector3 (b.x, b.y, 0)); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		internal float magnitude { get { return (float) Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static bool operator == (Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
	}

	public struct Quaternion {
		N.Quaternion q;

		Quaternion (N.Quaternion q) { this.q = q; }

		public static Quaternion identity { get { return new Quaternion (N.Quaternion.Identity); } }
		internal Quaternion inverse { get { return new Quaternion (N.Quaternion.Inverse (q)); } }

		// Unity's order: about z, then x, then y
		public static Quaternion Euler (Vector3 euler) {
			float r = (float) (Math.PI / 180);
			return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (euler.y * r, euler.x * r, euler.z * r));
		}

		internal Vector3 eulerAngles { get {
			Vector3 f = this * new Vector3 (0, 0, 1), r = this * new Vector3 (1, 0, 0), u = this * new Vector3 (0, 1, 0);
			return new Vector3 (degrees (Math.Asin (Math.Clamp (-f.y, -1, 1))), degrees (Math.Atan2 (f.x, f.z)), degrees (Math.Atan2 (r.y, u.y)));
		} }

		static float degrees (double radians) { return (float) ((radians * 180 / Math.PI + 360) % 360); }

		public static Quaternion LookRotation (Vector3 forward) {
			// Returns identity for a zero forward vector without logging anything, unlike Unity,
			// which also writes a "Look rotation viewing vector is zero" message to the console.
			if (forward == Vector3.zero) {
				return identity;
			}
			Vector3 f = forward.normalized;
			return Euler (new Vector3 (-degrees (Math.Asin (f.y)), degrees (Math.Atan2 (f.x, f.z)), 0));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) { return new Quaternion (N.Quaternion.Slerp (a.q, b.q, Mathf.Clamp (t, 0, 1))); }
		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion (a.q * b.q); }
		public static Vector3 operator * (Quaternion a, Vector3 v) {
			N.Vector3 r = N.Vector3.Transform (new N.Vector3 (v.x, v.y, v.z), a.q);
			return new Vector3 (r.X, r.Y, r.Z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }

		public static Color Lerp (Color x, Color y, float t) {
			t = Mathf.Clamp (t, 0, 1);
			return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t) { a = x.a + (y.a - x.a) * t };
		}

		public static bool operator == (Color x, Color y) { return Vector3.Distance (new Vector3 (x.r, x.g, x.b), new Vector3 (y.r, y.g, y.b)) < 1e-5f && Math.Abs (x.a - y.a) < 1e-5f; }
		public static bool operator != (Color x, Color y) { return !(x == y); }
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) { return Math.Max (min, Math.Min (max, value)); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp (t, 0, 1); }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static float Range (float min, float max) { return min + (max - min) * (random.Next (16777217) / 16777216f); }
		public static int Range (int min, int max) { return random.Next (min, max); }
	}
}
