// Stand-in for the Unity engine, written from what the game's scripts need: the host's side, which
// Unity's player does around the scripts. It holds the running scene, builds the scenes registered
// under their names, runs one frame at a time and hands on keys and touches. Not Unity's own code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Builders of the scenes, by the name that Application.LoadLevel is given.
		/// </summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		/// <summary>
		/// The clips that audio sources started; there is no sound device.
		/// </summary>
		public static readonly List<AudioClip> Played = new List<AudioClip>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static string pendingLevel;

		public static IReadOnlyList<GameObject> Objects => objects;
		public static bool QuitRequested { get; internal set; }

		/// <summary>
		/// Counts the scenes built, so that the host can tell that one was loaded.
		/// </summary>
		public static int Loads { get; private set; }

		/// <summary>
		/// Empties the scene, sets the screen width and reads the preferences from the file, which
		/// PlayerPrefs.Save writes back; with no file they stay in memory.
		/// </summary>
		public static void Reset(int screenWidth, string prefsFile)
		{
			objects.Clear();
			destroyed.Clear();
			keys.Clear();
			touches.Clear();
			Played.Clear();
			pendingLevel = null;
			QuitRequested = false;
			Screen.width = screenWidth;
			PlayerPrefs.Open(prefsFile);
		}

		public static void Load(string name)
		{
			Action build = Scenes[name];
			objects.Clear();
			Application.loadedLevelName = name;
			Loads++;
			build();
		}

		/// <summary>
		/// Takes the object and its children out of the running scene: they get no Start or Update and
		/// Find does not see them, but Instantiate copies them into the scene.
		/// </summary>
		public static void Prefab(GameObject prefab) => Remove(prefab);

		static void Remove(GameObject gone)
		{
			objects.Remove(gone);
			foreach (Transform child in gone.transform.children)
			{
				Remove(child.gameObject);
			}
		}

		/// <summary>
		/// The key is down in the next frame only.
		/// </summary>
		public static void Press(KeyCode key) => keys.Add(key);

		/// <summary>
		/// A touch begins at screen x in the next frame.
		/// </summary>
		public static void Touch(float x) => touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, 0) });

		/// <summary>
		/// The window is resized or the device turns: the screen is that wide from now on.
		/// </summary>
		public static void Resize(int screenWidth) => Screen.width = screenWidth;

		/// <summary>
		/// One frame: Start for each behaviour of the live objects that has not started, then Update for
		/// each; at the end destroyed objects leave the scene and a level that was asked for is built.
		/// </summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.started && Live(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.started && Live(behaviour))
				{
					Call(behaviour, "Update");
				}
			}
			foreach (GameObject gone in destroyed)
			{
				gone.transform.parent = null;
				Remove(gone);
			}
			destroyed.Clear();
			keys.Clear();
			touches.Clear();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

		static void Call(MonoBehaviour behaviour, string method)
		{
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
				?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
