// Stand-in for Unity's value types and maths (Vector2, Vector3, Color, Mathf, Random): Unity can't run here.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString() {
			return $"({x:F2}, {y:F2})";
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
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

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float distance = Distance(current, target);
			if (distance <= maxDistanceDelta || distance == 0) {
				return target;
			}
			return current + (target - current) * (maxDistanceDelta / distance);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp01(t);
		}

		public override string ToString() {
			return $"({x:F2}, {y:F2}, {z:F2})";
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
	}

	public static class Mathf {
		public static float Clamp01(float value) {
			return value < 0 ? 0 : value > 1 ? 1 : value;
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp01(t);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		/// <summary>
		/// This can never return max, while Unity's float Range can.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}

		// The int range leaves max out.
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}
}
