// Stand-in for the Unity engine, which can't be had here: its values and static services (maths,
// input, time, random numbers, logging, levels) as far as the game's scripts use them.
using System.Globalization;

namespace UnityEngine
{
	public enum KeyCode { Return, Space, UpArrow, DownArrow, RightArrow, LeftArrow }

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

		internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		internal static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
		}

		internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		/// <summary>Turns z degrees about z, then x about x, then y about y, as Unity does.</summary>
		public static Quaternion Euler(float x, float y, float z) => Turn(y, 0, 1, 0) * Turn(x, 1, 0, 0) * Turn(z, 0, 0, 1);

		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		static Quaternion Turn(float degrees, float ax, float ay, float az)
		{
			float half = degrees * System.MathF.PI / 360, sin = System.MathF.Sin(half);
			return new Quaternion(ax * sin, ay * sin, az * sin, System.MathF.Cos(half));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
			float angle = System.MathF.Acos(Mathf.Clamp(dot * sign, 0, 1)), sin = System.MathF.Sin(angle);
			float wa = sin < 0.0001f ? 1 - t : System.MathF.Sin((1 - t) * angle) / sin;
			float wb = (sin < 0.0001f ? t : System.MathF.Sin(t * angle) / sin) * sign;
			Quaternion q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float length = System.MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		/// <summary>The angles Euler takes, each in 0..360; looking straight up or down, z is 0.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				float m00 = 1 - 2 * (y * y + z * z), m01 = 2 * (x * y - w * z), m02 = 2 * (x * z + w * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m12 = 2 * (y * z - w * x);
				float m22 = 1 - 2 * (x * x + y * y), sinX = Mathf.Clamp(-m12, -1, 1);
				if (Mathf.Abs(sinX) > 0.999999f)
					return Angles(System.MathF.Sign(sinX) * 90, System.MathF.Atan2(System.MathF.Sign(sinX) * m01, m00), 0);
				return Angles(System.MathF.Asin(sinX) * 180 / System.MathF.PI, System.MathF.Atan2(m02, m22), System.MathF.Atan2(m10, m11));
			}
		}

		static Vector3 Angles(float x, float yRadians, float zRadians) =>
			new Vector3(Wrap(x), Wrap(yRadians * 180 / System.MathF.PI), Wrap(zRadians * 180 / System.MathF.PI));

		static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
	}

	public record struct Color(float r, float g, float b, float a = 1)
	{
		public static Color white => new Color(1, 1, 1);
		public static Color red => new Color(1, 0, 0);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public static class Mathf
	{
		public static float Round(float f) => (float)System.Math.Round(f);

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

		public static float Abs(float f) => System.Math.Abs(f);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>From min up to max, max excluded.</summary>
		public static int Range(int min, int max) => random.Next(min, max);

		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f), angle = Range(0, 2 * System.MathF.PI), r = System.MathF.Sqrt(1 - z * z);
				return new Vector3(r * System.MathF.Cos(angle), r * System.MathF.Sin(angle), z);
			}
		}
	}

	/// <summary>Every frame lasts 0.02 s of game time.</summary>
	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float fixedDeltaTime => 0.02f;
		public static float time => Engine.frame * 0.02f;
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.held.Contains(key);

		/// <summary>Held in this frame and not in the one before.</summary>
		public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.heldBefore.Contains(key);

		/// <summary>"Horizontal": 1 for RightArrow, -1 for LeftArrow, 0 for both or neither.</summary>
		public static float GetAxis(string axisName) =>
			axisName == "Horizontal" ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0) : 0;
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.Error.WriteLine(message);

		public static void LogError(object message) => System.Console.Error.WriteLine("Error: " + message);

		public static void LogWarning(object message) => System.Console.Error.WriteLine("Warning: " + message);
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect at the end of the frame: all but the kept objects go, then the level's builder runs.</summary>
		public static void LoadLevel(string name) => Engine.levelToLoad = name;
	}
}
