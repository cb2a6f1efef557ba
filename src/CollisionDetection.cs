/*
 * Ends the game when this body touches something through one of its own colliders tagged
 * "Collider". OnCollisionStay scans the contacts and, if a tagged contact is present while the
 * game is not over, sends SetGameOverWithCrash to the object tagged "GamePlay". isCollided latches
 * so that message is sent once per unbroken tagged contact. OnCollisionEnter and OnCollisionExit
 * only track isCollideEnter and log.
 */
using UnityEngine;

public class CollisionDetection: MonoBehaviour {

	private bool isCollided;
	
	private bool isCollideEnter;
	
	private bool isTaggedContact;
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter (Collision collision) {
		
		ContactPoint[] contacts = collision.contacts;
		for (int i = 0; i < contacts.Length; i++) {
		    ContactPoint contact = contacts[i];
			Debug.Log(contact.thisCollider.name + "     " + contact.thisCollider.tag + "     " + contact.otherCollider.name +  "    " +  contact.otherCollider.tag);
			if (contact.thisCollider.tag == "Collider") {
				isCollideEnter = true;
				break;
			}			
		}
	}
				
	void OnCollisionExit (Collision collision) {
		
		isCollideEnter = false;
 		
		Debug.Log("Exit Stay");
	}
	
	/// <summary>
	/// When a frame reports no contacts, the loop does not run and isTaggedContact keeps its
	/// previous value.
	/// </summary>
	void OnCollisionStay (Collision collision) {
		
		ContactPoint[] contacts = collision.contacts;
		
		// Contacts are ignored once the game is over, so isTaggedContact keeps its last value.
		for (int i = 0; i < contacts.Length && !GamePlayScript.isGameOver; i++) {
		    ContactPoint contact = contacts[i];
			
			// Stops at the first tagged contact; untagged contacts seen before it have already set
			// the flag false.
			if (contact.thisCollider.tag == "Collider") {
				isTaggedContact = true;
				break;
			} else {
				isTaggedContact = false;
			}
		}
		
		if (isTaggedContact && !isCollided) {
			GameObject hitObject = GameObject.FindGameObjectWithTag("GamePlay");
			isCollided = true;
			hitObject.SendMessage("SetGameOverWithCrash", 0);
		} else if(!isTaggedContact) {
			// Re-arms the latch once a stay frame has no tagged contact, so a later crash can be
			// reported again.
			isCollided = false;
		}
	}		
	
}
