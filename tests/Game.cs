using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A new game for each test, started at scene 0 in the player and played as a user does; no script
/// error may be logged.
/// </summary>
public abstract class Game : IDisposable {
	protected const string Finish = "send Main Camera SetGameOverWithCrash 1";
	protected const string HintOk = "GUISkins/Hint/CarHint/Button_Ok";
	protected const string Pause = "GUISkins/Game Play/Button_Pause";

	private readonly Player player = new Player ();

	protected Game () {
		Engine.Reset ();
		GamePlayScript.life = 1;
		player.Start ();
	}

	public void Dispose () {
		Assert.Empty (Engine.Errors);
	}

	protected void Run (params string[] lines) {
		foreach (string line in lines) {
			player.Run (line);
		}
	}

	protected static bool Shows (string name) {
		return Engine.Drawn.Any (d => d.name == name);
	}

	protected static Drawing Button (string name) {
		return Engine.Drawn.LastOrDefault (d => d.kind == "button" && d.name == name);
	}

	protected void Tap (string button) {
		Rect r = Button (button).rect;
		Run (string.Format (CultureInfo.InvariantCulture, "tap {0} {1}", r.x + r.width / 2, r.y + r.height / 2));
	}

	/// <summary>The level choice has saved the level; in the car choice car N is chosen and played.</summary>
	protected void Choose (int scene, int car = 1) {
		Run ("pref level " + scene, "scene 2");
		for (int i = 2; i <= car; i++) {
			Run ("pref car" + i + " 1");
			Tap ("skin_button_next");
		}
		Tap ("skin_button_play");
	}

	/// <summary>Chooses, closes the car hint if there is one, and waits for the intro to start the race.</summary>
	protected void Race (int scene, int car = 1) {
		Choose (scene, car);
		if (Shows (HintOk)) {
			Tap (HintOk);
		}
		Run ("wait 4.5");
	}

	protected static GameObject Find (string name) {
		return GameObject.Find (name);
	}

	protected static int Pref (string key) {
		return PlayerPrefs.GetInt (key);
	}
}
