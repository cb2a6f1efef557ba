/*
 * Checks the title scene that the player starts on. The tests read where its objects have slid to
 * after set waits, what the volume button does to the music and its sprite, and how far the
 * spotlight pulses over 90 frames. The last test hosts two selection-screen dialogs in a throwaway
 * script and closes each one with its Ok button.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Game {
	[Fact]
	public void TitleAndButtonsSlideInOneAfterAnother () {
		// After 1.2 s the title and play button are at 2.2 and -2.2 while feedBack still waits at
		// -12; two seconds later the last buttons have arrived.
		Run ("wait 1.2");
		Assert.Equal (2.2, Find ("title").transform.position.x, 3);
		Assert.Equal (-2.2, Find ("btnPaly").transform.position.x, 3);
		Assert.Equal (-12, Find ("feedBack").transform.position.x);
		Run ("wait 2");
		Assert.Equal (-2.803732, Find ("moreApp").transform.position.x, 3);
		Assert.Equal (-2.737182, Find ("feedBack").transform.position.x, 3);
		Assert.Equal (-2.803732, Find ("topApps").transform.position.x, 3);
	}

	[Fact]
	public void VolumeButtonTogglesTheMusicAndItsSprite () {
		AudioSource music = Find ("GameObject").GetComponent<AudioSource> ();
		SpriteRenderer button = Find ("Volume").GetComponent<SpriteRenderer> ();
		music.volume = 0.5f;
		// A tap in the screen's middle leaves the volume alone; each tap at 736, 48 toggles it
		// between 1 and 0 and swaps the sprite.
		Run ("tap 400 240");
		Assert.Equal (0.5f, music.volume);
		Run ("tap 736 48");
		Assert.Equal (1, music.volume);
		Assert.Equal ("press", button.sprite.name);
		Run ("tap 736 48");
		Assert.Equal (0, music.volume);
		Assert.Equal ("unpress", button.sprite.name);
	}

	[Fact]
	public void SpotlightPulsesBetweenAboutATenthAndTwoPointTwo () {
		Light light = Find ("Spotlight").GetComponent<Light> ();
		float min = 9, max = 0;
		for (int i = 0; i < 90; i++) {
			Engine.Frame ();
			min = Math.Min (min, light.intensity);
			max = Math.Max (max, light.intensity);
		}
		Assert.InRange (max, 2.15f, 2.35f);
		Assert.InRange (min, -0.01f, 0.1f);
	}

	/// <summary>
	/// Its OnGUI calls draw, which gives the two plain dialog objects a GUI pass in each frame.
	/// </summary>
	private class DialogHost : MonoBehaviour {
		public Action draw;

		void OnGUI () {
			draw ();
		}
	}

	[Fact]
	public void LevelLockedAndNotEnoughCoinsDialogsHideOnOk () {
		LevelLockedDialog locked = new LevelLockedDialog ();
		NotEnoughCoinsDialog coins = new NotEnoughCoinsDialog ();
		new GameObject ("host").AddComponent<DialogHost> ().draw = () => { locked.OnGUI (); coins.OnGUI (); };
		locked.Show ();
		Run ("wait 0.1");
		Assert.True (Shows ("Dialogs/Dialog_Level_Locked"));
		Tap ("GUISkins/Selection Screens/Button_Ok");
		Assert.False (locked.isShown);
		coins.Show ();
		Run ("wait 0.1");
		Assert.True (Shows ("Dialogs/Dialog_Not_Enough_Coins"));
		Tap ("GUISkins/Selection Screens/Button_Ok");
		Assert.False (coins.isShown);
	}
}
