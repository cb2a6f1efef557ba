using UnityEngine;

/// <summary>
/// The race's HUD button: pause, in the top right corner. Plain class; the owner calls OnGUI.
/// </summary>
public class GameGUI {
	public delegate void OnClickEvent ();
	public event OnClickEvent MainMenu_Button_Pause_OnClick;
	
	private GUISkin button_pause;
	
	public GameGUI () {
		button_pause = (GUISkin) Resources.Load ("GUISkins/Game Play/Button_Pause", typeof (GUISkin));
	}
	
	public void OnGUI () {
		GUI.skin = button_pause;
		if (GUI.Button (new Rect (Screen.width - Utils.getX (button_pause.button.active.background.width + 10), Utils.getY (10), Utils.getX (button_pause.button.active.background.width), Utils.getY (button_pause.button.active.background.height)), "")) {
			MainMenu_Button_Pause_OnClick ();
		}
	}
}
