// Stand-in for the Unity engine's value types and static helpers (Vector2, Vector3, Quaternion about z,
// Color, Mathf, Random, Time, Input, Debug, Application, PlayerPrefs): only what the scripts call. Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	// Every rotation the scripts make is about z, so z (in degrees) is all it keeps.
	public struct Quaternion {
		public float z;
		public static Quaternion identity => default;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { z = z };
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
		// Turns the shortest way, t of the angle between.
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			float d = ((b.z - a.z) % 360 + 540) % 360 - 180;
			return Euler(0, 0, a.z + d * Math.Clamp(t, 0, 1));
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			double r = q.z * Math.PI / 180;
			return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0, 0, 0);
		public static Color white => new Color(1, 1, 1);
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static void InitState(int seed) => rng = new System.Random(seed);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		/// <summary>
		/// Since NextDouble is below 1, max itself is never returned, while Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	// The host sets touching, mousePosition and the axes; the button edges come from touching.
	public static class Input {
		public static bool touching;
		public static Vector3 mousePosition;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool was, down, up;
		internal static void Next() {
			down = touching && !was;
			up = !touching && was;
			was = touching;
		}
		/// <summary>
		/// The button argument is ignored, so every index reports the same touch, whereas Unity
		/// tracks each button separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => down;
		public static bool GetMouseButtonUp(int button) => up;
	}

	public static class Debug {
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Application {
		/// <summary>
		/// Prints "open" and the address to standard output instead of opening it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	// Kept in a file beside the program, so settings and the best score outlive a restart.
	public static class PlayerPrefs {
		public static string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
		internal static Dictionary<string, int> values;
		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out var v) ? v : 0;
		/// <summary>
		/// Every SetInt rewrites the whole file at once, whereas Unity writes on PlayerPrefs.Save
		/// or on quit.
		/// </summary>
		public static void SetInt(string key, int value) {
			Values[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
		public static void DeleteAll() {
			values = new Dictionary<string, int>();
			File.Delete(file);
		}
	}
}
