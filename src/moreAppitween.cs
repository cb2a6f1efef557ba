using UnityEngine;

public class moreAppitween : MonoBehaviour {
	
	public  GameObject moreApp ;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The 0.5s delay starts this after the play button and before feedback.
		iTween.MoveTo(moreApp.gameObject, iTween.Hash("x", -2.803732f ,"delay",0.5f));
	}
}
