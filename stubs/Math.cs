// Stand-in for Unity's maths (UnityEngine): vectors and rotations, left-handed with +y up and +z
// forward; System.Numerics does the quaternion work.
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);

		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		internal N.Vector3 numerics => new N.Vector3(x, y, z);
	}

	public struct Quaternion {
		N.Quaternion q;

		Quaternion(N.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		public static Quaternion LookRotation(Vector3 forward) {
			// A zero forward normalises to NaN here, where Unity returns the identity rotation.
			var f = N.Vector3.Normalize(forward.numerics);
			var r = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
			var u = N.Vector3.Cross(f, r);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			var v = N.Vector3.Transform(point.numerics, rotation.q);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(System.Math.PI / 180);

		public static float Abs(float f) => System.Math.Abs(f);

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

		public static float Clamp01(float value) => Clamp(value, 0, 1);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		public static float Sin(float f) => (float)System.Math.Sin(f);

		public static float Tan(float f) => (float)System.Math.Tan(f);

		public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
	}

	public static class Random {
		static System.Random random = new System.Random();

		/// <summary>
		/// NextDouble never reaches 1, so max is never returned; Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}
