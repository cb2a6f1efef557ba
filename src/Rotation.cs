using UnityEngine;

/// <summary>
/// Spins the car's wheels a fixed step each frame unless paused.
/// </summary>
public class Rotation : MonoBehaviour {
	public Transform[] wheels;
	
	private bool isPaused;
	
	public void Pause (bool paused) {
		isPaused = paused;
	}
	
	// Update is called once per frame
	void Update () {
		if (!isPaused) {
			foreach (Transform wheel in wheels) {
				wheel.Rotate (10, 0, 0);
			}
		}
	}
}
