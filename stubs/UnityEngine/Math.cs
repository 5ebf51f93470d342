// Stand-in for the Unity engine: vectors, rotations about z, random numbers, the frame time, the wait
// of a coroutine and the inspector attribute.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Quaternion {
		internal float m_z;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion { m_z = euler.z };
		}
	}

	public static class Random {
		private static readonly System.Random s_random = new System.Random();

		// between min and max, either of them the greater
		public static float Range(float min, float max) {
			return min + (float)s_random.NextDouble() * (max - min);
		}

		// max left out
		public static int Range(int min, int max) {
			return s_random.Next(min, max);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds {
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) {
			m_seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
