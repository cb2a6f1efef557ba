using UnityEngine;

/// <summary>
/// The scene's checkpoint trigger: the car entering it sets the condition until the arrow breaks it.
/// </summary>
public class Checkpoints : MonoBehaviour {
	private bool isReached;
	
	void OnTriggerEnter (Collider other) {
		isReached = true;
	}
	
	public bool condition () {
		return isReached;
	}
	
	public void breakcondition () {
		isReached = false;
	}
}
