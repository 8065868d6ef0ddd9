// Stands in for the Unity engine: vectors, rotations, colours and the maths the scripts call.
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

	/// <summary>
	/// There is no == operator here, unlike Unity, whose == counts vectors within about 1e-5 as
	/// equal.
	/// </summary>
	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() {
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {

		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		//Turns about z, then x, then y, in degrees.
		internal static Quaternion Euler(Vector3 angles) {
			Vector3 half = angles * (Mathf.Deg2Rad / 2);
			Quaternion turnX = new Quaternion(MathF.Sin(half.x), 0, 0, MathF.Cos(half.x));
			Quaternion turnY = new Quaternion(0, MathF.Sin(half.y), 0, MathF.Cos(half.y));
			Quaternion turnZ = new Quaternion(0, 0, MathF.Sin(half.z), MathF.Cos(half.z));
			return Multiply(turnY, Multiply(turnX, turnZ));
		}

		//Faces forward with y kept up; a zero vector gives identity.
		public static Quaternion LookRotation(Vector3 forward) {
			if (forward.x == 0 && forward.y == 0 && forward.z == 0) {
				return identity;
			}
			float pitch = MathF.Atan2(-forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z));
			float yaw = MathF.Atan2(forward.x, forward.z);
			return Euler(new Vector3(pitch, yaw, 0) * (1 / Mathf.Deg2Rad));
		}

		//Turns from toward to by at most maxDegreesDelta degrees.
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
			float dot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
			if (dot < 0) {
				to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
				dot = -dot;
			}
			float angle = 2 * MathF.Acos(Math.Min(dot, 1.0f)) / Mathf.Deg2Rad;
			if (angle <= maxDegreesDelta) {
				return to;
			}
			float half = angle * Mathf.Deg2Rad / 2;
			float t = maxDegreesDelta / angle;
			float a = MathF.Sin((1 - t) * half) / MathF.Sin(half);
			float b = MathF.Sin(t * half) / MathF.Sin(half);
			return new Quaternion(a * from.x + b * to.x, a * from.y + b * to.y, a * from.z + b * to.z, a * from.w + b * to.w);
		}

		private static Quaternion Multiply(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			                      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			                      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			                      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		//Turns a vector.
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2;
			return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
		}
	}

	public struct Color {

		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf {

		public const float Deg2Rad = MathF.PI / 180.0f;

		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random {

		private static System.Random generator = new System.Random();

		//A uniformly random rotation.
		public static Quaternion rotation {
			get {
				float u1 = generator.NextSingle(), u2 = 2 * MathF.PI * generator.NextSingle(), u3 = 2 * MathF.PI * generator.NextSingle();
				float a = MathF.Sqrt(1 - u1), b = MathF.Sqrt(u1);
				return new Quaternion(a * MathF.Sin(u2), a * MathF.Cos(u2), b * MathF.Sin(u3), b * MathF.Cos(u3));
			}
		}
	}
}
