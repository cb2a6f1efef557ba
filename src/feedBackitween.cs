using UnityEngine;

public class feedBackitween : MonoBehaviour {

       public GameObject feedBack;
       
	// Use this for initialization
	void Start () {
               
	}
	
	// Update is called once per frame
	void Update () {
               // Moves only x; the 1.5s delay brings it in after the other buttons.
               iTween.MoveTo(feedBack.gameObject, iTween.Hash("x",-2.737182f ,"delay",1.5f));
	}
}
