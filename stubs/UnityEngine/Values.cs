// Stand-in for the Unity engine (UnityEngine), which is not on this machine: vectors, rotations,
// colours, Mathf and Random. Only the members that the game's scripts and the example call.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		/// <summary>
		/// Any index other than 0 or 1 yields z here; Unity's indexer throws for indices outside 0
		/// to 2.
		/// </summary>
		public float this [int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);

		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	/// <summary>A rotation kept as Euler angles in degrees.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion ();
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3 (x, y, z) };

		// Turns about z, then x, then y, as the engine applies Euler angles.
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 e = q.eulerAngles * Mathf.Deg2Rad;
			float c = (float)Math.Cos (e.z), s = (float)Math.Sin (e.z);
			v = new Vector3 (v.x * c - v.y * s, v.x * s + v.y * c, v.z);
			c = (float)Math.Cos (e.x); s = (float)Math.Sin (e.x);
			v = new Vector3 (v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			c = (float)Math.Cos (e.y); s = (float)Math.Sin (e.y);
			return new Vector3 (v.x * c + v.z * s, v.y, v.z * c - v.x * s);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color (1, 1, 1);
		public static Color black => new Color (0, 0, 0);
		public static Color blue => new Color (0, 0, 1);

		/// <summary>
		/// Channels are truncated and not clamped here; Unity clamps each to 0..1 and rounds.
		/// </summary>
		public static implicit operator Color32 (Color c) => new Color32 ((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255));
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color32 Lerp (Color32 a, Color32 b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return new Color32 ((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
		}

		public override string ToString () => string.Format ("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)Math.PI / 180f;
		public const float Rad2Deg = 180f / (float)Math.PI;

		/// <summary>Loops t into 0..length.</summary>
		public static float Repeat (float t, float length) => Math.Clamp (t - (float)Math.Floor (t / length) * length, 0, length);
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random ();

		public static float Range (float min, float max) => min + (float)rng.NextDouble () * (max - min);
		public static int Range (int min, int max) => max <= min ? min : rng.Next (min, max);

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f)); while (v.magnitude > 1);
				return v;
			}
		}
	}
}
