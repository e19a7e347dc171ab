// Stand-in for the Unity engine's math and time types (UnityEngine): Vector3, Quaternion, Color,
// Mathf, Random and Time, with only the members that src/ and the other stand-ins use.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float sqrMagnitude => Dot (this, this);
		public float magnitude => (float)Math.Sqrt (sqrMagnitude);
		/// <summary>
		/// A zero vector gives NaN components in this stub. Unity instead returns Vector3.zero for
		/// a vector too short to normalize.
		/// </summary>
		public Vector3 normalized => this / magnitude;

		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public static Vector3 operator / (Vector3 a, float f) => new Vector3 (a.x / f, a.y / f, a.z / f);
		public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		const float Deg = (float)(180 / Math.PI);
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion p = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (p.x, p.y, p.z);
		}

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		static Quaternion Axis (float degrees, float ax, float ay, float az) {
			double h = degrees / Deg / 2, s = Math.Sin (h);
			return new Quaternion ((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos (h));
		}

		// Turns about z, then x, then y, as the engine does.
		public static Quaternion Euler (float x, float y, float z) => Axis (y, 0, 1, 0) * Axis (x, 1, 0, 0) * Axis (z, 0, 0, 1);
		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);

		public static Quaternion LookRotation (Vector3 forward) {
			// A zero forward gives NaN angles in this stub. Unity instead logs that the look
			// rotation viewing vector is zero.
			Vector3 f = forward.normalized;
			return Euler (-(float)Math.Asin (f.y) * Deg, (float)Math.Atan2 (f.x, f.z) * Deg, 0);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp (t, 0, 1);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (d < 0) {
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
				d = -d;
			}
			double angle = Math.Acos (Math.Min (d, 1)), s = Math.Sin (angle);
			float ka = s < 1e-5 ? 1 - t : (float)(Math.Sin ((1 - t) * angle) / s), kb = s < 1e-5 ? t : (float)(Math.Sin (t * angle) / s);
			return new Quaternion (ka * a.x + kb * b.x, ka * a.y + kb * b.y, ka * a.z + kb * b.z, ka * a.w + kb * b.w);
		}

		/// <summary>Angles in degrees, 0 to 360, that Euler turns back into this rotation.</summary>
		public Vector3 eulerAngles {
			get {
				float ex = (float)Math.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1));
				float ey = (float)Math.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				float ez = (float)Math.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3 (Wrap (ex * Deg), Wrap (ey * Deg), Wrap (ez * Deg));
			}
		}

		static float Wrap (float a) => (a % 360 + 360) % 360;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black => new Color (0, 0, 0, 1);
		public static Color red => new Color (1, 0, 0, 1);
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		/// <summary>The maximum is excluded.</summary>
		public static int Range (int min, int max) => random.Next (min, max);
	}

	/// <summary>The host sets these each frame: deltaTime is the frame's length times timeScale.</summary>
	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, timeScale = 1;
	}
}
