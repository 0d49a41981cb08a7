// Stand-in for the Unity engine, written from what the game's scripts need: values, time, screen,
// input, random numbers, levels and saved preferences. Not Unity's own code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity => default;
	}

	public struct Color
	{
		public float r, g, b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color white => new Color(1, 1, 1);
		public static Color green => new Color(0, 1, 0);
		public static Color red => new Color(1, 0, 0);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
	}

	public enum KeyCode { Backspace, Escape, LeftArrow, RightArrow }

	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// Keys and touches are those that the host gave for the current frame.
	/// </summary>
	public static class Input
	{
		public static int touchCount => Host.touches.Count;

		public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);

		public static Touch GetTouch(int index) => Host.touches[index];
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// min to max - 1.
		/// </summary>
		public static int Range(int min, int max) => generator.Next(min, max);

		/// <summary>
		/// Both ends included.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * generator.Next((1 << 24) + 1) / (1 << 24);
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The host builds the level at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			if (!Host.Scenes.ContainsKey(name))
			{
				throw new ArgumentException("No scene is registered as " + name);
			}
			Host.pendingLevel = name;
		}

		public static void Quit() => Host.QuitRequested = true;
	}

	/// <summary>
	/// A key holds one int, float or string; Save writes them all to the host's file as lines of
	/// type, key and value.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Open(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path))
			{
				return;
			}
			foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
			{
				values[line[1]] = line[0] == "i" ? int.Parse(line[2], CultureInfo.InvariantCulture)
					: line[0] == "f" ? float.Parse(line[2], CultureInfo.InvariantCulture) : line[2];
			}
		}

		public static bool HasKey(string key) => values.ContainsKey(key);

		public static int GetInt(string key) => values.GetValueOrDefault(key) is int value ? value : 0;

		public static float GetFloat(string key) => values.GetValueOrDefault(key) is float value ? value : 0f;

		public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";

		public static void SetInt(string key, int value) => values[key] = value;

		public static void SetFloat(string key, float value) => values[key] = value;

		public static void SetString(string key, string value) => values[key] = value;

		public static void DeleteAll() => values.Clear();

		public static void Save()
		{
			if (file != null)
			{
				File.WriteAllLines(file, values.Select(v => (v.Value is int ? "i" : v.Value is float ? "f" : "s")
					+ "\t" + v.Key + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
			}
		}
	}
}
