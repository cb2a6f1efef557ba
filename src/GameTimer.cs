using UnityEngine;

/// <summary>
/// The level's clock: counts while started and not paused, and reports a time out (2) to the
/// object tagged "GamePlay" once the duration is reached, unless the run is already over.
/// </summary>
public class GameTimer : MonoBehaviour {
	private int duration;
	private float elapsed;
	private bool isStarted;
	private bool isPaused;
	
	public void SetTimeDuration (int seconds) {
		duration = seconds;
	}
	
	public void StartTime () {
		elapsed = 0;
		isStarted = true;
	}
	
	public void Pause () {
		isPaused = true;
	}
	
	public void Resume () {
		isPaused = false;
	}
	
	public int GetElapsedTime () {
		return (int)elapsed;
	}
	
	// Update is called once per frame
	void Update () {
		if (isStarted && !isPaused) {
			elapsed += Time.deltaTime;
			
			if (GetElapsedTime () >= duration && !GamePlayScript.isGameOver) {
				isStarted = false;
				GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("SetGameOverWithCrash", 2);
			}
		}
	}
}
