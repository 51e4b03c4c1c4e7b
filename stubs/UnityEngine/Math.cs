// Stand-in for the Unity engine: vectors, rotations and colours, on System.Numerics underneath.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float aX, float aY, float aZ) { x = aX; y = aY; z = aZ; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static float Distance(Vector3 aA, Vector3 aB) { return (aA - aB).magnitude; }
		public static float Dot(Vector3 aA, Vector3 aB) { return aA.x * aB.x + aA.y * aB.y + aA.z * aB.z; }
		internal static Vector3 Scale(Vector3 aA, Vector3 aB) { return new Vector3(aA.x * aB.x, aA.y * aB.y, aA.z * aB.z); }
		public static Vector3 Lerp(Vector3 aA, Vector3 aB, float aT) { return aA + (aB - aA) * Mathf.Clamp(aT, 0, 1); }

		public static Vector3 operator +(Vector3 aA, Vector3 aB) { return new Vector3(aA.x + aB.x, aA.y + aB.y, aA.z + aB.z); }
		public static Vector3 operator -(Vector3 aA, Vector3 aB) { return new Vector3(aA.x - aB.x, aA.y - aB.y, aA.z - aB.z); }
		public static Vector3 operator *(Vector3 aV, float aF) { return new Vector3(aV.x * aF, aV.y * aF, aV.z * aF); }
		public static Vector3 operator *(float aF, Vector3 aV) { return aV * aF; }
		public static Vector3 operator /(Vector3 aV, float aF) { return new Vector3(aV.x / aF, aV.y / aF, aV.z / aF); }

		public static implicit operator N.Vector3(Vector3 aV) { return new N.Vector3(aV.x, aV.y, aV.z); }
		public static implicit operator Vector3(N.Vector3 aV) { return new Vector3(aV.X, aV.Y, aV.Z); }
	}

	public struct Quaternion {
		N.Quaternion q;

		Quaternion(N.Quaternion aQ) { q = aQ; }

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		// Turns z degrees about z, then x about x, then y about y.
		internal static Quaternion Euler(Vector3 aAngles) {
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(aAngles.y * Mathf.Deg2Rad, aAngles.x * Mathf.Deg2Rad, aAngles.z * Mathf.Deg2Rad));
		}

		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward;
				Vector3 right = this * new Vector3(1, 0, 0);
				Vector3 up = this * new Vector3(0, 1, 0);
				return new Vector3(Degrees(MathF.Asin(Mathf.Clamp(-f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(right.y, up.y)));
			}
		}

		static float Degrees(float aRadians) { return (aRadians * Mathf.Rad2Deg + 360.0f) % 360.0f; }

		public static Quaternion LookRotation(Vector3 aForward) {
			Vector3 f = aForward.normalized;
			return Euler(new Vector3(-MathF.Asin(f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0));
		}

		public static Quaternion Lerp(Quaternion aA, Quaternion aB, float aT) { return new Quaternion(N.Quaternion.Lerp(aA.q, aB.q, Mathf.Clamp(aT, 0, 1))); }
		internal static Quaternion Inverse(Quaternion aQ) { return new Quaternion(N.Quaternion.Inverse(aQ.q)); }

		public static Quaternion operator *(Quaternion aA, Quaternion aB) { return new Quaternion(aA.q * aB.q); }
		public static Vector3 operator *(Quaternion aQ, Vector3 aV) { return N.Vector3.Transform(aV, aQ.q); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float aR, float aG, float aB, float aA) { r = aR; g = aG; b = aB; a = aA; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }

		/// <summary>
		/// Compares the channels exactly, unlike Unity, whose Color equality allows a tiny
		/// difference.
		/// </summary>
		public static bool operator ==(Color aA, Color aB) { return aA.Equals(aB); }
		public static bool operator !=(Color aA, Color aB) { return !aA.Equals(aB); }
		public override bool Equals(object aOther) { return aOther is Color c && r == c.r && g == c.g && b == c.b && a == c.a; }
		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
	}

	public static class Mathf {
		internal const float Deg2Rad = MathF.PI / 180.0f;
		public const float Rad2Deg = 180.0f / MathF.PI;

		/// <summary>
		/// Math.Clamp throws when aMin exceeds aMax, unlike Unity's Mathf.Clamp, which does not
		/// throw.
		/// </summary>
		public static float Clamp(float aValue, float aMin, float aMax) { return Math.Clamp(aValue, aMin, aMax); }
		public static float Asin(float aValue) { return MathF.Asin(aValue); }
	}
}
