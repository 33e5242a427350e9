// Stand-in for the Unity engine's value types and math helpers (Vector3, Quaternion, Color, Mathf,
// Random), with the engine's axes: forward +Z, up +Y, right +X.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt (sqrMagnitude);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : new Vector3 ();

		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		internal static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public static Vector3 operator * (float f, Vector3 a) => a * f;
		public static Vector3 operator / (Vector3 a, float f) => new Vector3 (a.x / f, a.y / f, a.z / f);
		public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";
		internal N.Vector3 N => new N.Vector3 (x, y, z);
		internal Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z) { }
	}

	public struct Quaternion {
		const float Deg = MathF.PI / 180;
		internal N.Quaternion q;
		internal static readonly Quaternion identity = new Quaternion (N.Quaternion.Identity);

		internal Quaternion (N.Quaternion q) {
			this.q = N.Quaternion.Normalize (q);
		}

		// Turns z about Z, then x about X, then y about Y.
		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * Deg, x * Deg, z * Deg));
		}

		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);

		public static Quaternion LookRotation (Vector3 forward) {
			Vector3 z = forward.normalized;
			if (z.sqrMagnitude == 0)
				return identity;
			Vector3 x = Vector3.Cross (new Vector3 (0, 1, 0), z).normalized;
			if (x.sqrMagnitude == 0)
				x = new Vector3 (1, 0, 0);
			Vector3 y = Vector3.Cross (z, x);
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (
				x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			return new Quaternion (N.Quaternion.Slerp (a.q, b.q, Mathf.Clamp (t, 0, 1)));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (a.q * b.q);
		public static Vector3 operator * (Quaternion r, Vector3 v) => new Vector3 (N.Vector3.Transform (v.N, r.q));
		internal Quaternion inverse => new Quaternion (N.Quaternion.Inverse (q));

		// x in -90..90 (as 0..360), y and z in 0..360.
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * new Vector3 (0, 0, 1), u = this * new Vector3 (0, 1, 0), r = this * new Vector3 (1, 0, 0);
				float x = MathF.Asin (Mathf.Clamp (-f.y, -1, 1));
				bool straight = MathF.Abs (f.y) > 0.9999f;
				float y = straight ? MathF.Atan2 (-r.z, r.x) : MathF.Atan2 (f.x, f.z);
				float z = straight ? 0 : MathF.Atan2 (r.y, u.y);
				return new Vector3 (Wrap (x), Wrap (y), Wrap (z));
			}
		}

		static float Wrap (float radians) {
			float a = MathF.Round (radians / Deg, 3) % 360;
			return a < 0 ? a + 360 : a;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color (1, 1, 1);
		public static Color red => new Color (1, 0, 0);
		public static Color yellow => new Color (1, 1, 0);
		public static Color cyan => new Color (0, 1, 1);
		public static Color operator * (Color c, float f) => new Color (c.r * f, c.g * f, c.b * f, c.a * f);

		public static bool operator == (Color p, Color q) {
			float dr = p.r - q.r, dg = p.g - q.g, db = p.b - q.b, da = p.a - q.a;
			return dr * dr + dg * dg + db * db + da * da < 1e-9f;
		}

		public static bool operator != (Color p, Color q) => !(p == q);

		public static Color Lerp (Color p, Color q, float t) {
			t = Mathf.Clamp (t, 0, 1);
			return new Color (p.r + (q.r - p.r) * t, p.g + (q.g - p.g) * t, p.b + (q.b - p.b) * t, p.a + (q.a - p.a) * t);
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp (t, 0, 1);
	}

	public static class Random {
		/// <summary>
		/// Seeded with a fixed 1, so every run draws the same numbers, unlike Unity, which seeds
		/// its generator differently on each launch.
		/// </summary>
		internal static System.Random source = new System.Random (1);
		public static int Range (int min, int max) => min < max ? source.Next (min, max) : min;
		// Both ends included, as the engine does.
		public static float Range (float min, float max) => min + (max - min) * (source.Next (16777217) / 16777216f);
		public static float value => Range (0f, 1f);
	}
}
