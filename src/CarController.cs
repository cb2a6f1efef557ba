using UnityEngine;

/// <summary>
/// Starts, pauses and stops a car and its looping engine sound. Driving physics is the engine's.
/// </summary>
public class CarController : MonoBehaviour {
	private bool isStarted;
	
	public void isGameStarted (bool started) {
		isStarted = started;
		if (isStarted) {
			audio.loop = true;
			audio.Play ();
		}
	}
	
	public void Pause (bool paused) {
		if (isStarted) {
			if (paused) {
				audio.Stop ();
			} else {
				audio.Play ();
			}
		}
	}
	
	public void stopAllSounds () {
		audio.Stop ();
	}
}
