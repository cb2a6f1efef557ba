// Stand-in for the iTween plug-in (a small working replacement, written from its callers, not
// iTween's code): MoveTo moves x, the shakes jitter for a while and put the object back.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	private static readonly System.Random random = new System.Random ();

	private string type;
	private Hashtable args;
	private float startTime;
	private bool isRunning;
	private Vector3 from;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>A MoveTo with the same arguments as the one running on the object is ignored; a different one replaces it.</summary>
	public static void MoveTo (GameObject target, Hashtable args) {
		Launch (target, "move", args);
	}

	public static void ShakePosition (GameObject target, Hashtable args) {
		Launch (target, "shakePosition", args);
	}

	public static void ShakeRotation (GameObject target, Hashtable args) {
		Launch (target, "shakeRotation", args);
	}

	private static void Launch (GameObject target, string type, Hashtable args) {
		iTween running = target.components.OfType<iTween> ().FirstOrDefault (t => t.type == type);
		if (running != null) {
			if (args.Count == running.args.Count && args.Keys.Cast<object> ().All (k => Equals (args[k], running.args[k]))) return;
			Engine.Remove (running);
		}
		iTween tween = target.AddComponent<iTween> ();
		tween.type = type;
		tween.args = args;
		tween.startTime = Time.time;
	}

	private float Get (string key, float defaultValue) {
		return args.ContainsKey (key) ? Convert.ToSingle (args[key]) : defaultValue;
	}

	// Update is called once per frame
	void Update () {
		float t = (Time.time - startTime - Get ("delay", 0)) / Get ("time", 1);
		if (t < 0) return;
		if (!isRunning) {
			isRunning = true;
			from = type == "shakeRotation" ? transform.eulerAngles : transform.position;
		}
		if (type == "move") {
			transform.position = new Vector3 (Mathf.Lerp (from.x, Get ("x", from.x), t), from.y, from.z);
		} else {
			// The shake ends where it began.
			float jitter = t < 1 ? (float)(random.NextDouble () * 2 - 1) : 0;
			Vector3 shaken = from + new Vector3 (Get ("x", 0) * jitter, Get ("y", 0) * jitter, 0);
			if (type == "shakePosition") {
				transform.position = shaken;
			} else {
				transform.eulerAngles = shaken;
			}
		}
		if (t >= 1) {
			Engine.Remove (this);
			if (args.ContainsKey ("oncomplete")) {
				GameObject completeTarget = args.ContainsKey ("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				completeTarget.SendMessage ((string)args["oncomplete"]);
			}
		}
	}
}
