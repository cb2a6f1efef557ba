using UnityEngine;
using P31RestKit;

public class arrow0 : MonoBehaviour {
	
	private int x ;
	public Transform target ;
	
	// Update is called once per frame
	void Update () {
		// Keeps its own y so the arrow turns flat and never tilts.
		transform.LookAt(new Vector3(target.position.x,transform.position.y,target.position.z));
	}
}
