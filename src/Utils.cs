using UnityEngine;

/// <summary>
/// The layout is drawn for an 800x480 screen; these scale a position or size to the real one.
/// </summary>
public class Utils {
	public static float getX (float x) {
		return x * Screen.width / 800;
	}
	
	public static float getY (float y) {
		return y * Screen.height / 480;
	}
}
