using UnityEngine;

/// <summary>
/// Tracks whether a contact involves this object's child collider tagged "Collider".
/// </summary>
public class CollisionDetection: MonoBehaviour {

	private bool isCollided;
	
	private bool isCollideEnter;
	
	private bool tag;
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter (Collision collision) {
		
		ContactPoint[] contact = collision.contacts;
		for (int i = 0; i < contact.Length; i++) {
		    ContactPoint contacts = contact[i];
			Debug.Log(contacts.thisCollider.name + "     " + contacts.thisCollider.tag + "     " + contacts.otherCollider.name +  "    " +  contacts.otherCollider.tag);
			if (contacts.thisCollider.tag == "Collider") {
				GameObject hitObject = GameObject.FindGameObjectWithTag("GamePlay");
				isCollideEnter = true;
				break;
			}			
		}
	}
				
	void OnCollisionExit (Collision collision) {
		
		isCollideEnter = false;
 		
		Debug.Log("Exit Stay");
	}
	
	void OnCollisionStay (Collision collision) {
		
		ContactPoint[] contact = collision.contacts;
		
		// Contacts are ignored once the game is over, so tag keeps its last value.
		for (int i = 0; i < contact.Length && !GamePlayScript.isGameOver; i++) {
		    ContactPoint contacts = contact[i];
			
			if (contacts.thisCollider.tag == "Collider") {
				tag = true;
				break;
			} else {
				tag = false;
			}
		}
		
		// isCollided turns true only on the first frame of a tagged contact and goes false when no
		// contact is tagged.
		if (tag && !isCollided) {
			GameObject hitObject = GameObject.FindGameObjectWithTag("GamePlay");
			isCollided = true;
			hitObject.SendMessage("SetGameOverWithCrash", 0);
		} else if(!tag) {
			isCollided = false;
		}
	}		
	
}
