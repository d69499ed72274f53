// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Bounds, Mathf, Random):
// only what the game's scripts call. A Quaternion here holds just its Euler angles.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		/// <summary>
		/// Prints only x and y to two decimals and leaves out z; Unity's Vector3.ToString shows all
		/// three components.
		/// </summary>
		public override string ToString () { return $"({x:0.00}, {y:0.00})"; }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion ();

		public static Quaternion Euler (Vector3 euler) {
			// The % operator keeps the sign, so negative angles stay negative here; Unity's
			// eulerAngles always reports angles from 0 up to 360.
			return new Quaternion { eulerAngles = new Vector3 (euler.x % 360, euler.y % 360, euler.z % 360) };
		}
	}

	public struct Bounds {
		public Vector3 size;
	}

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180;
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Pow (float f, float p) { return MathF.Pow (f, p); }
		public static float Sin (float f) { return MathF.Sin (f); }
		public static float Cos (float f) { return MathF.Cos (f); }
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static float Clamp01 (float f) { return Math.Clamp (f, 0, 1); }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static void InitState (int seed) {
			random = new System.Random (seed);
		}

		public static int Range (int minInclusive, int maxExclusive) {
			return random.Next (minInclusive, maxExclusive);
		}
	}
}
