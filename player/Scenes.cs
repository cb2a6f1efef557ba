// The engine's part of the scenes (engine scene files are not written here): the objects that the
// scripts look up or are given, with those components and inspector values, and nothing else.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code when Engine.Load calls Build. Levels 0 and 2 and 4 to 23
/// have builders. Any other level, such as 1, 3 or 24, logs one console line and stays empty.
/// </summary>
public static class Scenes {
	public static void Build (int level) {
		if (level == 0) {
			MainMenu ();
		} else if (level == 2) {
			CarChoice ();
		} else if (level >= 4 && level <= 23) {
			RaceLevel (level);
		} else {
			Debug.Log ("scene " + level + " is not in these sources: an empty scene");
		}
	}

	private static void MainMenu () {
		GameObject camera = Make ("Main Camera", typeof (Camera));
		// Rays from this camera start at z -10 and run along +z, so they reach the menu objects at
		// z 0.
		camera.transform.position = new Vector3 (0, 0, -10);
		GameObject title = Make ("title");
		title.transform.position = new Vector3 (12, 3, 0);
		GameObject[] buttons = { Make ("btnPaly"), Make ("moreApp"), Make ("feedBack"), Make ("topApps") };
		for (int i = 0; i < buttons.Length; i++) {
			// The four buttons stand in a column at x -12 and y 1, 0, -1, -2, in the order listed.
			buttons[i].transform.position = new Vector3 (-12, 1 - i, 0);
		}
		GameObject menu = Make ("Menu", typeof (titleMovement), typeof (playButtonItween), typeof (moreAppitween), typeof (feedBackitween), typeof (topAppitween));
		menu.GetComponent<titleMovement> ().title = title;
		menu.GetComponent<playButtonItween> ().btnPaly = buttons[0];
		menu.GetComponent<moreAppitween> ().moreApp = buttons[1];
		menu.GetComponent<feedBackitween> ().feedBack = buttons[2];
		menu.GetComponent<topAppitween> ().topApps = buttons[3];

		// On the screen at 736,48 (from the top left).
		GameObject button = Make ("Volume", typeof (SpriteRenderer), typeof (Collider), typeof (volume));
		// On an 800x480 screen the camera shows 10 units over 480 pixels, which is 48 per unit.
		// That gives x 400+7*48=736 and, from the top, 240-4*48=48.
		button.transform.position = new Vector3 (7, 4, 0);
		volume script = button.GetComponent<volume> ();
		// The assets must be set before the sprite is read on the next lines. Otherwise unpress
		// would still be null.
		SetAssets (script);
		script.hcamer = camera.GetComponent<Camera> ();
		button.GetComponent<SpriteRenderer> ().sprite = script.unpress;

		Make ("GameObject", typeof (AudioSource)).GetComponent<AudioSource> ().clip = Load<AudioClip> ("Sounds/menu");
		Make ("Spotlight", typeof (Light), typeof (spotlight));
	}

	private static void CarChoice () {
		Make ("Timer", typeof (Timer));
		GameObject[] cars = { Make ("bus1"), Make ("bus2"), Make ("bus3") };
		GameObject loading = Make ("loading");
		// While loading is inactive its scripts get no Start or Update, because Engine runs only
		// scripts on active objects.
		loading.SetActive (false);
		GameObject screen = Make ("CarSelection", typeof (AudioSource), typeof (CarSelectionSceneScript));
		CarSelectionSceneScript script = screen.GetComponent<CarSelectionSceneScript> ();
		SetAssets (script);
		script.cars = cars;
		script.texture_loading = loading;
		// The second loading object carries both animationload and LoadingAnimationEnd, so the
		// latter's SendMessage reaches animationload on the same object.
		script.texture_loading2 = Make ("loading2", typeof (animationload), typeof (LoadingAnimationEnd));
	}

	private static void RaceLevel (int level) {
		GameObject loading = Make ("loading");
		// With no parent set, localPosition here is the world position.
		loading.transform.localPosition = new Vector3 (1, 0, 0);
		loading.SetActive (false);
		GameObject camera = Make ("Main Camera", typeof (Camera), typeof (AudioSource), typeof (SmoothFollow), typeof (GamePlayScript));
		camera.GetComponent<GamePlayScript> ().loading = loading;
		Make ("Label", typeof (GUITexture));
		Make ("GameObject", typeof (AudioSource)).GetComponent<AudioSource> ().clip = Load<AudioClip> ("Sounds/music");

		for (int i = 1; i <= 3; i++) {
			// Each of the three buses is tagged Cars, gets the engine clip and has Wheel0 to
			// Wheel3 as children for Rotation. A Body child tagged Collider is what "touch" walks
			// up from to reach the bus.
			GameObject car = Make ("bus" + i, typeof (AudioSource), typeof (Collider), typeof (CarController), typeof (Rotation), typeof (CollisionDetection), typeof (playSiran));
			car.tag = "Cars";
			car.GetComponent<AudioSource> ().clip = Load<AudioClip> ("Sounds/engine");
			Transform[] wheels = new Transform[4];
			for (int w = 0; w < wheels.Length; w++) {
				wheels[w] = Child (Make ("Wheel" + w), car).transform;
			}
			car.GetComponent<Rotation> ().wheels = wheels;
			Child (Make ("Body", typeof (Collider)), car).tag = "Collider";
		}

		// Coins exist from the sixth level on (scene 9).
		if (level >= 9) {
			GameObject box = Make ("CoinBox", typeof (Animation));
			// The coin is a child of CoinBox, so it is active only while the box is.
			GameObject coin = Child (Make ("Coin", typeof (Collider), typeof (CoinScript)), box);
			coin.tag = "Coin";
			coin.GetComponent<CoinScript> ().IsRotate = true;
		}

		Make ("checkpoint", typeof (Collider), typeof (Checkpoints));
		Transform[] checkpoints = new Transform[3];
		for (int i = 0; i < checkpoints.Length; i++) {
			GameObject cp = Make ("cp" + (i + 1));
			// The checkpoints stand at (0,0,20), (10,0,40) and (20,0,60). Only cp1 starts active.
			cp.transform.position = new Vector3 (10 * i, 0, 20 * (i + 1));
			cp.SetActive (i == 0);
			checkpoints[i] = cp.transform;
		}
		Make ("Arrow", typeof (arrow)).GetComponent<arrow> ().Checkpoints = checkpoints;
		// Arrow0 always points at the last checkpoint, cp3.
		Make ("Arrow0", typeof (arrow0)).GetComponent<arrow0> ().target = checkpoints[2];
		Make ("siranColider", typeof (Collider));
		Make ("Spotlight", typeof (Light), typeof (spotlight));
		Make ("Wall", typeof (Collider), typeof (obstacle), typeof (ColliderScript));
	}

	private static GameObject Make (string name, params Type[] components) {
		// Components are added in the order listed, and Engine runs scripts in the order they were
		// added.
		GameObject o = new GameObject (name);
		foreach (Type t in components) {
			o.AddComponent (t);
		}
		return o;
	}

	private static GameObject Child (GameObject child, GameObject parent) {
		child.transform.parent = parent.transform;
		return child;
	}

	private static T Load<T> (string path) where T : UnityEngine.Object {
		// A null from Resources.Load casts to a null T without throwing.
		return (T)Resources.Load (path, typeof (T));
	}

	/// <summary>Art and sound set in the inspector: placeholders named after the field.</summary>
	private static void SetAssets (MonoBehaviour script) {
		// GetFields() with no flags returns public fields only. Each field loads the resource
		// named after it, so a Sprite field unpress loads "unpress".
		foreach (FieldInfo f in script.GetType ().GetFields ()) {
			// The type must match exactly, so a field declared as Texture or as a subclass is left
			// unset.
			if (typeof (GUISkin) == f.FieldType || typeof (Texture2D) == f.FieldType || typeof (AudioClip) == f.FieldType || typeof (Sprite) == f.FieldType) {
				f.SetValue (script, Resources.Load (f.Name, f.FieldType));
			}
		}
	}
}

/// <summary>
/// The end of the second loading screen's animation, an event that the engine fires: the frame after
/// texture_loading2 shows, it calls animationload.loadlevl.
/// </summary>
public class LoadingAnimationEnd : MonoBehaviour {
	void Update () {
		// This runs each frame the object is active and started, so loadlevl is sent again every
		// frame.
		SendMessage ("loadlevl");
	}
}
