using UnityEngine;

public class topAppitween : MonoBehaviour {

	public GameObject topApps;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		// Runs every frame, so each frame starts another tween toward x -2.803732 after a
		// one-second delay.
		iTween.MoveTo (topApps.gameObject, iTween.Hash("x", -2.803732f, "delay", 1f));


	}



	}
