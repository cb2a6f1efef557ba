using UnityEngine;

public class titleMovement : MonoBehaviour {

	public GameObject title;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Called every frame, so a new tween toward x 2.2 starts each frame.
		iTween.MoveTo (title.gameObject, iTween.Hash("x",2.2f));

	}
}
