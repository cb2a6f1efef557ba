/*
 * Drives one collectible coin. It spins while IsRotate is set. On its first trigger contact it
 * plays its parent's collision animation, raises Coin_Tick with 1, and switches to a faster spin
 * while it shrinks each frame until it deactivates. A coin that is never collected deactivates
 * itself and its parent once its assigned timer's Toggle returns true.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {
	public delegate void OnClickEvent (int coins);
	public event OnClickEvent Coin_Tick;
	
	private Timer coinDestroyTimer;
	
	public bool isDestroyMe;
	private int coinLaneType;
	
	private float rotationSpeed;
	
	private bool collided;
	private AudioClip sound_coinGrab;
	private AudioSource source_coinGrab;
	public bool IsRotate = false;
	// Use this for initialization
	void Start () {
		isDestroyMe = false;
		rotationSpeed = 2;
		
		collided = false;
		
		source_coinGrab = gameObject.AddComponent<AudioSource> ();
		sound_coinGrab = (AudioClip)Resources.Load ("Sounds/CoinGrab", typeof(AudioClip));
		source_coinGrab.clip = sound_coinGrab;
		
		audio.rolloffMode = AudioRolloffMode.Linear;
	}
	
	/// <summary>
	/// Resets the timer as it is assigned, so the coin's lifetime counts from this call.
	/// </summary>
	public void SetTimer (Timer timer) {
		timer.reset ();
		coinDestroyTimer = timer;
	}

	public Timer GetTimer () {
		return coinDestroyTimer;
	}

	public int GetLaneType () {
		return coinLaneType;
	}

	public void SetLaneType (int t) {
		coinLaneType = t;
	}

	/// <summary>
	/// Acts only on the first call, so a coin can play its sound and speed up only once.
	/// </summary>
	public void SetCollided (bool v) {
		if (!IsCollided ()) {
			collided = v;
			rotationSpeed = 7;
			
			if (v && PlayerPrefs.GetInt("sound") == 1) {
				audio.Play ();
			}
		}
	}

	public bool IsCollided () {
		return collided;
	}

	void Update () {
		if(IsRotate) {
			transform.Rotate (0, rotationSpeed, 0);
		}
		
		Vector3 scale = transform.localScale;

		// A rotation speed of 7 is what marks a collected coin for shrinking. From a scale of 1, a
		// step of 0.009 drops below zero on frame 112, and the next frame deactivates the coin.
		if (scale.x > 0 && rotationSpeed == 7) {
			transform.localScale = new Vector3 (transform.localScale.x - 0.009f, transform.localScale.y - 0.009f, transform.localScale.z - 0.009f);
		} else if (transform.localScale.x < 0) {
			gameObject.SetActive (false);
		}

		// Checks that a timer has been assigned and that the coin was not collected before
		// expiring it.
		if (!IsCollided () && coinDestroyTimer && coinDestroyTimer.Toggle ()) {
			isDestroyMe = true;
			
			gameObject.SetActive (false);
			transform.parent.gameObject.SetActive (false);
		}
	}

	void ToggleDestroy (int t) {
		isDestroyMe = true;
	}
	
	/// <summary>
	/// The IsCollided guard keeps repeated trigger entries from raising Coin_Tick more than once.
	/// </summary>
	void OnTriggerEnter (Collider collider) {
		if (!IsCollided ()) {
			transform.parent.animation.Play ("CoinCollisionAnimation");
			Coin_Tick (1);
			SetCollided (true);
		}
	}	
}
