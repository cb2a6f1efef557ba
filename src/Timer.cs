using UnityEngine;

/// <summary>
/// Counts seconds from Time.time alone, with no Update, so a clone of an inactive timer object
/// still works. Paused time is left out.
/// </summary>
public class Timer : MonoBehaviour {
	private float startTime;
	private float pausedTime;
	private float pauseStart;
	private bool isPaused;
	private int duration;
	
	// Use this for initialization
	public void Start () {
		reset ();
	}
	
	public void reset () {
		startTime = Time.time;
		pausedTime = 0;
		isPaused = false;
	}
	
	public float GetElapsedSeconds () {
		return (isPaused ? pauseStart : Time.time) - startTime - pausedTime;
	}
	
	public void SetTimeDuration (int seconds) {
		duration = seconds;
	}
	
	public bool Toggle () {
		return GetElapsedSeconds () >= duration;
	}
	
	public void pause () {
		if (!isPaused) {
			isPaused = true;
			pauseStart = Time.time;
		}
	}
	
	public void resume () {
		if (isPaused) {
			isPaused = false;
			pausedTime += Time.time - pauseStart;
		}
	}
}
