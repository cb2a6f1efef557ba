// The engine's part of a run: typed commands become frames, taps, keys and contacts, and after each
// command it reports the loaded scene, the last frame's screen, the sounds and the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Each typed command becomes engine calls, and most end with Report. consoleSeen and soundsSeen
/// count the Engine.Console and Engine.Sounds entries already printed, so each report lists only
/// what is new.
/// </summary>
public class Player {
	private int consoleSeen;
	private int soundsSeen;

	public Player () {
		// Engine.Load calls this builder with the level number after unloading the old scene's
		// objects.
		Engine.SceneBuilder = Scenes.Build;
	}

	/// <summary>Starts the game at scene 0, as Unity does.</summary>
	public string Start () {
		return Run ("scene 0");
	}

	public string Run (string line) {
		// Empty entries are dropped, so "tap  10   20" still gives the three words tap, 10, 20.
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return string.Empty;
		string command = words[0];
		try {
			if (command == "scene") {
				Application.LoadLevel (int.Parse (words[1]));
				// The three frames give the scene time to load and its scripts time to get Start
				// and then run.
				Frames (3);
			} else if (command == "tap") {
				// Engine keeps the tap only until the next Frame, which clears it, so only the
				// first of the three frames sees it.
				Engine.Tap (Number (words[1]), Number (words[2]));
				Frames (3);
			} else if (command == "key" && words[1] == "escape") {
				Engine.Key (KeyCode.Escape);
				Frames (3);
			} else if (command == "wait") {
				// Seconds become frames of Engine.Step (1/30 s). "wait 2" runs 60 frames, and
				// "wait 0.01" rounds 0.3 down to none.
				Frames ((int)Math.Round (Number (words[1]) / Engine.Step));
			} else if (command == "enter" || command == "leave") {
				// With requireReceiver false, an object whose scripts lack the method is passed
				// over silently. B's Collider is passed even if it is null.
				Engine.Send (Find (words[1]), command == "enter" ? "OnTriggerEnter" : "OnTriggerExit", new object[] { Find (words[2]).GetComponent<Collider> () }, false);
				Frames (3);
			} else if (command == "touch") {
				GameObject touching = Find (words[1]);
				Collision collision = new Collision { contacts = new[] { new ContactPoint { thisCollider = touching.GetComponent<Collider> (), otherCollider = Find (words[2]).GetComponent<Collider> () } } };
				Transform car = touching.transform;
				while (car.parent != null) car = car.parent;
				Engine.Send (car.gameObject, "OnCollisionEnter", new object[] { collision }, false);
				// Enter and Stay go out together, before any frame runs.
				Engine.Send (car.gameObject, "OnCollisionStay", new object[] { collision }, false);
				Frames (3);
			} else if (command == "send") {
				// The object's name may hold spaces ("Main Camera"): the method and its number come last.
				int number;
				bool hasNumber = int.TryParse (words[words.Length - 1], out number);
				// "send Main Camera METHOD 3" gives five words, a number and method=3, so the name
				// is words 1..2, "Main Camera".
				int method = words.Length - (hasNumber ? 2 : 1);
				GameObject target = Find (string.Join (" ", words, 1, method - 1));
				if (hasNumber) {
					target.SendMessage (words[method], number);
				} else {
					target.SendMessage (words[method]);
				}
				Frames (3);
			} else if (command == "show") {
				// show only reads state: no frames run and no report follows.
				return Show (Find (string.Join (" ", words, 1, words.Length - 1)));
			} else if (command == "pref") {
				int number;
				// "pref K 3" stores an int and "pref K bus" a string. A missing value throws
				// IndexOutOfRange, which is caught below. No frames run, but the report still
				// follows.
				if (int.TryParse (words[2], out number)) {
					PlayerPrefs.SetInt (words[1], number);
				} else {
					PlayerPrefs.SetString (words[1], words[2]);
				}
			} else if (command == "prefs") {
				return string.Join ("\n", PlayerPrefs.values.Select (p => p.Key + " = " + p.Value)) + "\n";
			} else {
				// Any other word lands here, and so does "key" with anything but escape. A bare
				// "key" throws instead, since words[1] is read first.
				return "commands: scene N, tap X Y, key escape, wait S, enter A B, leave A B, touch A B, send A METHOD [N], show A, pref KEY VALUE, prefs\n";
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			return "cannot do that: " + e.Message + "\n";
		}
		return Report ();
	}

	private static float Number (string word) {
		// The invariant culture makes "1.5" parse the same on every machine locale.
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	private static GameObject Find (string name) {
		GameObject o = GameObject.Find (name);
		// Throwing ArgumentException here lets Run's catch report an unknown name as "cannot do
		// that".
		if (o == null) throw new ArgumentException ("no active object named " + name);
		return o;
	}

	/// <summary>One line on an object: its place, turn and size, its light, sound and GUI texture, and the listener's volume.</summary>
	private static string Show (GameObject o) {
		StringBuilder line = new StringBuilder (o.name + ": position " + o.transform.position + ", rotation " + o.transform.eulerAngles + ", scale " + o.transform.localScale);
		Light light = o.GetComponent<Light> ();
		// "0.0#" shows one or two decimals: 1 shows as "1.0" and 0.125 rounds to "0.13".
		if (light != null) line.Append (", intensity " + light.intensity.ToString ("0.0#"));
		AudioSource audio = o.GetComponent<AudioSource> ();
		if (audio != null) line.Append (", volume " + audio.volume.ToString ("0.0#") + (audio.isPlaying ? ", playing" : ", not playing"));
		GUITexture guiTexture = o.GetComponent<GUITexture> ();
		if (guiTexture != null) line.Append (", texture " + (guiTexture.texture ? guiTexture.texture.name : "none"));
		return line + "; listener volume " + AudioListener.volume.ToString ("0.0#") + "\n";
	}

	private static void Frames (int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame ();
		}
	}

	private string Report () {
		// Engine.Frame clears Drawn when each frame starts, so these are the last frame's drawings
		// only.
		StringBuilder report = new StringBuilder ("scene " + Application.loadedLevel + "\n");
		foreach (Drawing d in Engine.Drawn) {
			report.Append ("  " + d + "\n");
		}
		foreach (SpriteRenderer r in Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<SpriteRenderer> ()).Where (r => r != null)) {
			report.Append ("  sprite " + r.sprite.name + " @" + r.transform.position + " (" + r.name + ")\n");
		}
		report.Append ("sounds: " + string.Join (", ", Engine.Sounds.Skip (soundsSeen)) + "\n");
		// The count is stored after printing, so the next report starts from the first sound after
		// these.
		soundsSeen = Engine.Sounds.Count;
		// Repeated lines are folded, as Unity's console collapses them.
		List<string> lines = Engine.Console.Skip (consoleSeen).ToList ();
		consoleSeen = Engine.Console.Count;
		// Only adjacent repeats fold: the lines a, a, b, a print as "a (x2)", "b", "a".
		for (int i = 0; i < lines.Count; ) {
			int same = 1;
			while (i + same < lines.Count && lines[i + same] == lines[i]) same++;
			report.Append ("console: " + lines[i] + (same > 1 ? " (x" + same + ")" : string.Empty) + "\n");
			i += same;
		}
		return report.ToString ();
	}
}
