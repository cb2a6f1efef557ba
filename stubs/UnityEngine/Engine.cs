// Stand-in for the Unity engine's own part (not Unity API, not Unity's code): the frame loop that
// starts and updates the scripts, taps and keys for the next frame, scene loading through the
// builder that the player registers, and the console, sounds and screen that it shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float Step = 1f / 30;

		/// <summary>Builds scene N when Application.LoadLevel(N) takes effect.</summary>
		public static Action<int> SceneBuilder;

		public static readonly List<string> Console = new List<string> ();
		public static readonly List<string> Errors = new List<string> ();
		public static readonly List<string> Sounds = new List<string> ();
		public static readonly List<Drawing> Drawn = new List<Drawing> ();

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
		internal static int? pendingLevel;

		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		private static float? tapX;
		private static float tapY;
		private static KeyCode? key;

		/// <summary>A tap at x, y on the screen, from the top left, for the next frame.</summary>
		public static void Tap (float x, float y) {
			tapX = x;
			tapY = y;
		}

		/// <summary>A key down for the next frame.</summary>
		public static void Key (KeyCode code) {
			key = code;
		}

		/// <summary>
		/// One frame: time advances; scripts on active objects that have not started get Start, then
		/// each gets Update, LateUpdate and OnGUI, in the order they were added; then a pending
		/// LoadLevel happens.
		/// </summary>
		public static void Frame () {
			Time.deltaTime = Step;
			Time.time += Step;
			GUI.tapped = Input.mouseDown = tapX.HasValue;
			if (tapX.HasValue) {
				GUI.tapX = tapX.Value;
				GUI.tapY = tapY;
				Input.mouse = new Vector3 (tapX.Value, Screen.height - tapY, 0);
			}
			Input.key = key;
			tapX = null;
			key = null;
			Drawn.Clear ();

			MonoBehaviour[] frame = scripts.ToArray ();
			foreach (MonoBehaviour s in frame) {
				if (!s.started && Live (s)) {
					s.started = true;
					Call (s, "Start", null);
				}
			}
			foreach (string callback in new[] { "Update", "LateUpdate", "OnGUI" }) {
				foreach (MonoBehaviour s in frame) {
					if (s.started && Live (s)) {
						GUI.enabled = true;
						GUI.skin = null;
						Call (s, callback, null);
					}
				}
			}
			GUI.tapped = Input.mouseDown = false;
			Input.key = null;

			if (pendingLevel.HasValue) {
				Load (pendingLevel.Value);
			}
		}

		/// <summary>Calls a method of that name on each script of the object; a missing receiver is a console error when one is required.</summary>
		public static void Send (GameObject target, string method, object[] args, bool requireReceiver) {
			bool received = false;
			foreach (Component c in target.components.ToArray ()) {
				if (c is MonoBehaviour) {
					received |= Call ((MonoBehaviour)c, method, args);
				}
			}
			if (!received && requireReceiver) {
				Error ("SendMessage " + method + " has no receiver! (" + target.name + ")");
			}
		}

		/// <summary>A new game: no scene, no saved values, time at zero, nothing logged.</summary>
		public static void Reset () {
			Unload ();
			PlayerPrefs.DeleteAll ();
			Time.time = 0;
			Application.loadedLevel = 0;
			AudioListener.volume = 1;
			Console.Clear ();
			Errors.Clear ();
			Sounds.Clear ();
			Drawn.Clear ();
		}

		internal static Type FindType (string name) {
			return AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (name)).First (t => t != null);
		}

		internal static void Remove (Component c) {
			c.destroyed = true;
			c.gameObject.components.Remove (c);
			scripts.Remove (c as MonoBehaviour);
		}

		private static bool Live (MonoBehaviour s) {
			return !s.destroyed && s.gameObject.activeInHierarchy;
		}

		private static bool Call (MonoBehaviour s, string method, object[] args) {
			string key = s.GetType ().FullName + "." + method + "/" + (args == null ? 0 : args.Length);
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				methods[key] = m = s.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (i => i.Name == method && i.GetParameters ().Length == (args == null ? 0 : args.Length));
			}
			if (m == null) return false;
			try {
				m.Invoke (s, BindingFlags.DoNotWrapExceptions, null, args, null);
			} catch (Exception e) {
				Error (e.GetType ().Name + ": " + e.Message + "\n  at " + s.GetType ().Name + "." + method + " (" + s.name + ")\n  " + (e.StackTrace + string.Empty).Split ('\n')[0].Trim ());
			}
			return true;
		}

		private static void Error (string message) {
			Errors.Add (message);
			Console.Add ("error: " + message);
		}

		private static void Unload () {
			foreach (GameObject o in objects) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			scripts.Clear ();
			pendingLevel = null;
		}

		private static void Load (int level) {
			Unload ();
			Application.loadedLevel = level;
			SceneBuilder?.Invoke (level);
		}
	}
}
