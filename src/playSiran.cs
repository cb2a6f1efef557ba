/*
 * Loops a siren clip while a collider named "siranColider" is inside this object's trigger. Start
 * loads the clip and adds the AudioSource that every other method uses, so it must run first.
 * IsEnter starts true, is cleared on any exit, and gates startSound.
 */
using UnityEngine;

public class playSiran : MonoBehaviour {

	//Sound
	public AudioClip sound;
	public AudioSource policesiran_audio;
	
	public bool IsEnter = true;

	// Use this for initialization
	void Start () {

		sound = (AudioClip)Resources.Load("Sounds/policeSiran",typeof(AudioClip));

		policesiran_audio = transform.gameObject.AddComponent<AudioSource>();
	
	}
	
	// Update is called once per frame
	void Update () {

	

	}

	void OnTriggerEnter(Collider siranColider) {

		if(siranColider.gameObject.name == "siranColider"){

			policesiran_audio.clip = sound;
			policesiran_audio.playOnAwake = false;
			policesiran_audio.rolloffMode = AudioRolloffMode.Linear;
			policesiran_audio.volume = 1f;
			policesiran_audio.loop = true;

			IsEnter = true;

			policesiran_audio.Play();
		}
	}
	

	/// <summary>
	/// Not filtered by name, so any collider leaving the trigger stops the siren.
	/// </summary>
	void OnTriggerExit(Collider siranColider){

		IsEnter = false;

		Debug.Log ("Exit");
		
		policesiran_audio.Stop ();
	
	}

	public void stopSound(){

		policesiran_audio.Stop ();

	}

	public void startSound(){

		if(IsEnter == true){

			policesiran_audio.Play();

		}

	}

}
