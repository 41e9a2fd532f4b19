// Stand-in for Unity's value types and static services (vectors, colours, Mathf, Random, Time, Debug, Input,
// LayerMask, PlayerPrefs, Resources): plain C#, only the members the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t)); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta)
		{
			float d = Distance(current, target);
			return d <= maxDelta ? target : current + (target - current) / d * maxDelta;
		}
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return (x, y, z).GetHashCode(); }
	}

	public struct Vector4
	{
		/// <summary>
		/// The arguments are ignored in this stub, so every Vector4 holds no components, unlike
		/// Unity, which stores x, y, z and w.
		/// </summary>
		public Vector4(float x, float y, float z, float w) { }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color operator *(Color x, Color y) { return new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a); }
		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 size { get { return new Vector2(width, height); } }
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float PingPong(float t, float length)
		{
			float m = t % (length * 2);
			if (m < 0) m += length * 2;
			return length - Math.Abs(m - length);
		}

		// Classic gradient noise on a fixed permutation, mapped to 0..1.
		private static readonly int[] perm = Enumerable.Range(0, 512).Select(i => (i % 256 * 151 + 97) % 256).ToArray();
		private static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }
		private static float Grad(int h, float x, float y) { return ((h & 1) == 0 ? x : -x) + ((h & 2) == 0 ? y : -y); }
		/// <summary>
		/// This stub computes its own gradient noise over a fixed table, so its values differ from
		/// Unity's PerlinNoise for the same inputs.
		/// </summary>
		public static float PerlinNoise(float x, float y)
		{
			int xi = (int)Math.Floor(x) & 255, yi = (int)Math.Floor(y) & 255;
			float xf = x - (float)Math.Floor(x), yf = y - (float)Math.Floor(y);
			float u = Fade(xf), v = Fade(yf);
			int aa = perm[perm[xi] + yi], ab = perm[perm[xi] + yi + 1], ba = perm[perm[xi + 1] + yi], bb = perm[perm[xi + 1] + yi + 1];
			float x1 = Lerp(Grad(aa, xf, yf), Grad(ba, xf - 1, yf), u);
			float x2 = Lerp(Grad(ab, xf, yf - 1), Grad(bb, xf - 1, yf - 1), u);
			return Clamp((Lerp(x1, x2, v) + 1) / 2, 0f, 1f);
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		internal const float step = 0.02f;
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
		/// <summary>
		/// This stub gives a fixed step however long a frame takes, unlike Unity, which reports the
		/// real unscaled frame time.
		/// </summary>
		public static float unscaledDeltaTime { get { return step; } }
	}

	public static class Debug
	{
		/// <summary>
		/// A null message throws here because ToString is called on it, unlike Unity, which logs it
		/// as Null; each message is also added to Host.log.
		/// </summary>
		public static void Log(object message)
		{
			Host.log.Add(message.ToString());
			Console.WriteLine(message);
		}
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
	}

	public static class Input
	{
		/// <summary>
		/// A button name not in Engine.buttonsUp just gives false in this stub, unlike Unity, which
		/// throws for a button that is not set up.
		/// </summary>
		public static bool GetButtonUp(string buttonName) { return Engine.buttonsUp.Contains(buttonName); }
	}

	public static class LayerMask
	{
		private static readonly List<string> names = new List<string> { "Default" };
		/// <summary>
		/// An unknown name is added and given the next index here, unlike Unity, which returns -1
		/// for a layer that is not defined.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (!names.Contains(layerName)) names.Add(layerName);
			return names.IndexOf(layerName);
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
		public static int GetMask(params string[] layerNames) { return layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n)); }
	}

	// Kept in memory; Save() writes the file that the setting PLAYERPREFS_PATH names (PlayerPrefs.txt when unset),
	// read back at start so that a second launch sees the first one's progress.
	public static class PlayerPrefs
	{
		private static readonly string path = System.Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";
		private static readonly Dictionary<string, object> values = Load();

		private static Dictionary<string, object> Load()
		{
			var loaded = new Dictionary<string, object>();
			if (!File.Exists(path)) return loaded;
			foreach (string line in File.ReadAllLines(path)) {
				string[] parts = line.Split('\t');
				loaded[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : (object)parts[2];
			}
			return loaded;
		}

		public static void Save() { File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value)); }
		public static void DeleteAll() { values.Clear(); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
	}

	// Reads the Resources folder shipped beside the game: one Sprite a file, named by the file's name.
	public static class Resources
	{
		private static readonly Dictionary<string, Sprite[]> loaded = new Dictionary<string, Sprite[]>();

		/// <summary>
		/// Only Sprites are ever created, so any other T yields an empty array in this stub, unlike
		/// Unity, which loads assets of the requested type.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			path = path.Trim('/');
			if (!loaded.TryGetValue(path, out Sprite[] sprites)) {
				string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
				sprites = Directory.Exists(dir)
					? Directory.GetFiles(dir).OrderBy(f => f).Select(f => new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray()
					: new Sprite[0];
				loaded[path] = sprites;
			}
			return sprites.OfType<T>().ToArray();
		}
	}
}
