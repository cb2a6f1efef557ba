// Stand-in for the Unity engine (not Unity's code): time, screen, scene loading, saved values,
// placeholder assets and the console, as the scripts call them.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
		public static ScreenOrientation orientation;
	}

	public static class Application {
		public static int loadedLevel;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isEditor = false;

		/// <summary>The scene goes and scene N is built at the end of the frame.</summary>
		public static void LoadLevel (int index) {
			Engine.pendingLevel = index;
		}
	}

	/// <summary>The phone's vibration: there is no device here, so it does nothing.</summary>
	public static class Handheld {
		public static void Vibrate () {
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Engine.Console.Add (message + string.Empty);
		}
	}

	/// <summary>Saved values, in memory. A key holds one value of one type; reading it as another gives the default.</summary>
	public static class PlayerPrefs {
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object> ();

		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { return Get (key, defaultValue); }
		public static string GetString (string key) { return GetString (key, string.Empty); }
		public static string GetString (string key, string defaultValue) { return Get (key, defaultValue); }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void Save () { }
		public static void DeleteAll () { values.Clear (); }

		private static T Get<T> (string key, T defaultValue) {
			object value;
			return values.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}
	}

	/// <summary>Missing art and sound: a blank placeholder asset of the asked type, named after its path.</summary>
	public static class Resources {
		public static Object Load (string path, Type type) {
			Object asset = (Object)Activator.CreateInstance (type);
			asset.name = path;
			return asset;
		}
	}
}
