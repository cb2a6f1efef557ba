/*
 * A modal unlock confirmation drawn with immediate-mode GUI. Show and Hide only flip isShown.
 * While isShown is set, OnGUI dims the whole screen, draws the dialog centred and raises the Yes
 * or No event when its button is clicked. The owner must call OnGUI from its own GUI pass and
 * subscribe to both events before a click can reach them.
 */
using UnityEngine;

/// <summary>
/// Asks to confirm a car's unlock; callers must invoke OnGUI from their own OnGUI and hide it from
/// their handlers.
/// </summary>
public class UnlockCarDialog {
	public delegate void OnClickEvent ();
	public event OnClickEvent UnlockCar_Yes_OnClick;
	public event OnClickEvent UnlockCar_No_OnClick;
	
	private GUISkin button_yes;
	private GUISkin button_no;
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public bool isShown = false;
	
	private Rect rect;
	
	public UnlockCarDialog () {
		dialog = (Texture2D) Resources.Load ("Dialogs/Dialog_Unlock_Car", typeof (Texture2D));
		bg_transparent = (Texture2D) Resources.Load ("bg_transparent", typeof (Texture2D));
		
		button_yes = (GUISkin) Resources.Load ("GUISkins/Game Play/Button_Yes", typeof (GUISkin));
		button_no = (GUISkin) Resources.Load ("GUISkins/Game Play/Button_No", typeof (GUISkin));
		
		// The rect is worked out once, from the screen size at construction. For example, a
		// 400x240 image on an 800x480 screen gives x 400-200=200, y 240-120=120, size 400x240.
		rect = new Rect (Screen.width / 2 - Utils.getX (dialog.width) / 2, Screen.height / 2 - Utils.getY (dialog.height) / 2, Utils.getX (dialog.width), Utils.getY (dialog.height));
	}
	
	public void Show () {
		isShown = true;
	}
	
	public void Hide () {
		isShown = false;
	}
	
	public void OnGUI () {
		if (isShown) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), bg_transparent);
			GUI.DrawTexture (rect, dialog);
			
			GUI.skin = button_yes;
			// Both buttons sit at layout y 312, Yes at x 252 and No at x 425, scaled by Utils and
			// sized from each skin's active background.
			if (GUI.Button (new Rect (Utils.getX (252), Utils.getY (312), Utils.getX (button_yes.button.active.background.width), Utils.getY (button_yes.button.active.background.height)), "")) {
				UnlockCar_Yes_OnClick ();
			}
			
			GUI.skin = button_no;
			if (GUI.Button (new Rect (Utils.getX (425), Utils.getY (312), Utils.getX (button_no.button.active.background.width), Utils.getY (button_no.button.active.background.height)), "")) {
				UnlockCar_No_OnClick ();
			}
		}
	}
}
