// Stand-in for the Unity engine: its math types, left-handed, in degrees, Euler order Z, X, Y.
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) {}
		internal N.Vector3 n { get { return new N.Vector3(x, y, z); } }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return n.Length(); } }
		public Vector3 normalized { get { return magnitude > 1e-6f ? new Vector3(N.Vector3.Normalize(n)) : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.n + b.n); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.n - b.n); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.n); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.n * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.n / d); }
		public static float Dot(Vector3 a, Vector3 b) { return N.Vector3.Dot(a.n, b.n); }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(N.Vector3.Cross(a.n, b.n)); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(N.Vector3.Lerp(a.n, b.n, Mathf.Clamp01(t))); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		internal N.Quaternion q;
		internal Quaternion(N.Quaternion q) { this.q = q; }

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
				float x = Mathf.Asin(Mathf.Clamp(-f.y, -1, 1)), y, z;
				if (Mathf.Abs(f.y) < 0.9999f) {
					y = Mathf.Atan2(f.x, f.z);
					z = Mathf.Atan2(r.y, u.y);
				} else {
					y = Mathf.Atan2(-r.z, r.x);
					z = 0;
				}
				return new Vector3(Wrap(x * Mathf.Rad2Deg), Wrap(y * Mathf.Rad2Deg), Wrap(z * Mathf.Rad2Deg));
			}
		}
		static float Wrap(float a) { return a < 0 ? a + 360 : a; }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
		public static Vector3 operator *(Quaternion a, Vector3 v) { return new Vector3(N.Vector3.Transform(v.n, a.q)); }

		public static Quaternion LookRotation(Vector3 forward, Vector3 up) {
			Vector3 f = forward.normalized;
			if (f.magnitude == 0)
				return identity;
			Vector3 r = Vector3.Cross(up, f).normalized;
			if (r.magnitude == 0)
				return FromToRotation(Vector3.forward, f);
			Vector3 u = Vector3.Cross(f, r);
			return new Quaternion(N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
				r.x, r.y, r.z, 0, u.x, u.y, u.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1))));
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to) {
			Vector3 a = from.normalized, b = to.normalized;
			float d = Vector3.Dot(a, b);
			if (d < -0.99999f) {
				Vector3 axis = Vector3.Cross(Vector3.right, a);
				if (axis.magnitude < 1e-4f)
					axis = Vector3.Cross(Vector3.up, a);
				return new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized.n, Mathf.PI));
			}
			Vector3 c = Vector3.Cross(a, b);
			return new Quaternion(N.Quaternion.Normalize(new N.Quaternion(c.x, c.y, c.z, 1 + d)));
		}

		internal static Quaternion Inverse(Quaternion r) { return new Quaternion(N.Quaternion.Inverse(r.q)); }

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) {}

		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
		public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
		public static Color Lerp(Color a, Color b, float t) {
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public static class Mathf {
		public const float PI = System.MathF.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Asin(float f) { return System.MathF.Asin(f); }
		public static float Atan2(float y, float x) { return System.MathF.Atan2(y, x); }
		public static float Sqrt(float f) { return System.MathF.Sqrt(f); }
	}

	/// <summary>
	/// One generator for the whole game; the host seeds it so that a run can be repeated.
	/// </summary>
	public static class Random {
		static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }

		// As in the engine, the int max is left out, and a max not above min gives min.
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
		internal static float value { get { return (float)rng.NextDouble(); } }

		public static Vector3 insideUnitSphere {
			get {
				Vector3 p;
				do {
					p = new Vector3(value * 2 - 1, value * 2 - 1, value * 2 - 1);
				} while (p.magnitude > 1);
				return p;
			}
		}
	}
}
