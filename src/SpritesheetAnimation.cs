using UnityEngine;

/// <summary>
/// The life bar: Animate shows the sheet's frames one after the other, a quarter second each, then
/// goes inactive.
/// </summary>
public class SpritesheetAnimation : MonoBehaviour {
	private bool isActive;
	private int frames;
	private Timer timer;
	private Texture2D sheet;
	
	public void SetActive (bool active) {
		isActive = active;
	}
	
	public bool IsActive () {
		return isActive;
	}
	
	public void Animate (int frames, GameObject timerPrefab) {
		this.frames = frames;
		sheet = (Texture2D) Resources.Load ("Game Play/lifebar", typeof (Texture2D));
		timer = (Timer) ((GameObject) Instantiate (timerPrefab, Vector3.zero, Quaternion.identity)).GetComponent ("Timer");
		timer.reset ();
		isActive = true;
	}
	
	void OnGUI () {
		if (isActive) {
			int frame = (int) (timer.GetElapsedSeconds () / 0.25f);
			if (frame >= frames) {
				isActive = false;
			} else {
				// The sheet's frames stand side by side; the one shown is shifted into place.
				float frameWidth = Utils.getX (sheet.width) / frames;
				GUI.DrawTexture (new Rect (Utils.getX (20) - frame * frameWidth, Utils.getY (160), Utils.getX (sheet.width), Utils.getY (sheet.height)), sheet);
			}
		}
	}
}
