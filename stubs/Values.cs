// Stand-in for the engine's value types and services: Vector2, Vector3, Color, Mathf, Random,
// PlayerPrefs (saved to a file in persistentDataPath) and Application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Vector, colour and math helpers wrap System.MathF, Random wraps one seeded System.Random,
	/// and PlayerPrefs keeps ints in a dictionary that is loaded from prefs.txt under
	/// persistentDataPath and written back only by Save.
	/// </summary>
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero => new Vector2(0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

		/// <summary>The unsigned angle in degrees between the two directions.</summary>
		public static float Angle(Vector2 from, Vector2 to)
		{
			float lengths = from.magnitude * to.magnitude;
			if (lengths < 1e-15f) return 0;
			return MathF.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1f, 1f)) * Mathf.Rad2Deg;
		}

		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 negativeInfinity => new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float f) => MathF.Abs(f);
		public static float Pow(float f, float p) => MathF.Pow(f, p);
		public static float Acos(float f) => MathF.Acos(f);
		public static float Sin(float f) => MathF.Sin(f);
		public static float Cos(float f) => MathF.Cos(f);
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed) => generator = new System.Random(seed);

		/// <summary>A number in [0, 1).</summary>
		public static float value => (float)generator.NextDouble();

		/// <summary>a when a == b, else a value from a (included) toward b (left out), either way round.</summary>
		public static int Range(int a, int b) => a <= b ? a + generator.Next(b - a) : a - generator.Next(a - b);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Unity keeps PlayerPrefs in a platform store such as the registry or a plist; this stub
		/// writes one key=value line per entry to a text file.
		/// </summary>
		const string FileName = "/prefs.txt";
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		internal static string loadedFrom;

		/// <summary>Reads the saved values the first time, and again when persistentDataPath changes.</summary>
		static Dictionary<string, int> Values()
		{
			if (loadedFrom == Application.persistentDataPath) return values;
			loadedFrom = Application.persistentDataPath;
			values.Clear();
			if (File.Exists(loadedFrom + FileName))
			{
				foreach (string[] pair in File.ReadAllLines(loadedFrom + FileName).Select(line => line.Split('=')))
				{
					values[pair[0]] = int.Parse(pair[1], CultureInfo.InvariantCulture);
				}
			}
			return values;
		}

		public static bool HasKey(string key) => Values().ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Values()[key] = value;

		public static void Save() =>
			File.WriteAllLines(Application.persistentDataPath + FileName, Values().Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		static string dataPath = "save";

		/// <summary>The folder of the saves; the host may set it, by default ./save.</summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set => dataPath = value;
		}

		/// <summary>
		/// Always LinuxPlayer, where Unity reports the platform that is actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// Prints the link instead of opening it, as Unity does.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
	}
}
