using UnityEngine;

public class playButtonItween : MonoBehaviour {
	
	public  GameObject btnPaly ;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// No delay, so this button slides in first.
		iTween.MoveTo(btnPaly.gameObject,iTween.Hash("x",-2.2f));
	}
}
