/*
 * Toggles the volume of the AudioSource on the object named "GameObject" between 0 and 1 when the
 * object named "Volume" is clicked, swapping its sprite to match. Each frame, a ray from hcamer
 * through the mouse decides what was clicked.
 */
using UnityEngine;

public class volume : MonoBehaviour
{

    GameObject button;

    GameObject vol;
	
    public Sprite unpress;
	public Sprite press;
	public Camera hcamer;
	
	bool pressed = false;
	RaycastHit hit;
	
	
	
	// Use this for initialization
	void Start()
	{
        button = GameObject.Find("Volume");
        vol    = GameObject.Find("GameObject");
	}
	
	// Update is called once per frame
	void Update()
	{
		
		Ray ray = hcamer.ScreenPointToRay(Input.mousePosition);
		
		
		if (Physics.Raycast (ray, out hit))
		{
			if (Input.GetMouseButtonDown(0) && hit.collider.gameObject == button) {
				
				// Because pressed starts false, the first click sets the volume to 1.
				if (pressed) {
                    vol.GetComponent<AudioSource>().volume = 0;
					button.GetComponent<SpriteRenderer> ().sprite = unpress;
					pressed = false;
				}
				else {
                    vol.GetComponent<AudioSource>().volume = 1;
					button.GetComponent<SpriteRenderer>().sprite = press;
					pressed = true;
				}
			}
		}
    }
}
