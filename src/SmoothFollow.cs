using UnityEngine;

/// <summary>
/// Keeps the camera behind and above its target, looking at it.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	public float distance = 10.0f;
	public float height = 5.0f;
	
	private Transform target;
	
	public void SetTarget (Transform target) {
		this.target = target;
	}
	
	void LateUpdate () {
		if (target) {
			transform.position = new Vector3 (target.position.x, target.position.y + height, target.position.z - distance);
			transform.LookAt (target.position);
		}
	}
}
