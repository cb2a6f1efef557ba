/*
 * Pulses the attached light each frame: intensity starts at 0.3, rises by 0.1 until it reaches
 * 2.2, then falls by 0.1 until below 0.1; check holds the direction.
 */
using UnityEngine;

public class spotlight : MonoBehaviour {

	public bool check = true;

	// Use this for initialization
	void Start () {

		transform.light.intensity = 0.3f;

	}
	
	// Update is called once per frame
	void Update () {
	
		if(transform.light.intensity < 2.2 && check == true)
		{
			
			transform.light.intensity = transform.light.intensity + 0.1f;
			
		}
		else
		{
			check = false;
			
			transform.light.intensity = transform.light.intensity - 0.1f;
			
			if(transform.light.intensity < 0.1f)
			{
				
				check = true;
				
			}
			
		}
	}
}
