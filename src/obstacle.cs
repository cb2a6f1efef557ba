using UnityEngine;

public class obstacle : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Unity calls this only when one collider is a trigger and a Rigidbody is involved.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		
		if(other.collider.gameObject.tag != "Collider")
		{
			
			
			
		}
	}
}
