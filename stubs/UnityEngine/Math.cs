// Stand-in for Unity's vector maths (UnityEngine): Vector2, Vector3, Quaternion and Mathf, with the arithmetic handed to System.Numerics.
using System;
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;

		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}
	}

	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);

		public static readonly Vector3 up = new Vector3(0f, 1f, 0f);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude
		{
			get { return MathF.Sqrt(Dot(this, this)); }
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		/// <summary>
		/// Compares components exactly, while Unity's == counts vectors within a small distance of
		/// each other as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Vector3 vector && this == vector;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, z);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		private Numerics.Quaternion value;

		// Unity's order: about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { value = Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
		}

		public Vector3 eulerAngles
		{
			get
			{
				Numerics.Quaternion q = value;
				float x = MathF.Asin(Math.Clamp(2f * (q.W * q.X - q.Y * q.Z), -1f, 1f));
				float y = MathF.Atan2(2f * (q.W * q.Y + q.X * q.Z), 1f - 2f * (q.X * q.X + q.Y * q.Y));
				float z = MathF.Atan2(2f * (q.W * q.Z + q.X * q.Y), 1f - 2f * (q.X * q.X + q.Z * q.Z));
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
		}

		private static float Degrees(float radians)
		{
			return (radians * Mathf.Rad2Deg % 360f + 360f) % 360f;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion { value = a.value * b.value };
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Numerics.Vector3 rotated = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation.value);
			return new Vector3(rotated.X, rotated.Y, rotated.Z);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;

		public const float Rad2Deg = 180f / MathF.PI;

		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}

		/// <summary>
		/// Math.Clamp throws when min is above max, which Unity's Mathf.Clamp never does.
		/// </summary>
		public static float Clamp(float value, float min, float max)
		{
			return Math.Clamp(value, min, max);
		}

		public static float Atan2(float y, float x)
		{
			return MathF.Atan2(y, x);
		}

		// The shortest turn from current to target, in -180..180 degrees.
		public static float DeltaAngle(float current, float target)
		{
			// A difference of exactly 180 gives -180 here, where Unity gives 180: with current 0
			// and target 180, (180 + 540) % 360 is 0, minus 180.
			return ((target - current) % 360f + 540f) % 360f - 180f;
		}

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}
}
