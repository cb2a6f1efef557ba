/*
 * Draws a centered exit-confirmation dialog with Yes and No buttons. The constructor loads its
 * texture and skins from Resources and computes the centered rectangle once. The owner calls Show
 * and Hide and must call OnGUI from its own OnGUI pass, which raises Exit_Button_Yes_OnClick or
 * Exit_Button_No_OnClick when a button is pressed.
 */
using UnityEngine;

public class ConfirmationExitDialog {
	public delegate void OnClickEvent ();
	public event OnClickEvent Exit_Button_Yes_OnClick;
	public event OnClickEvent Exit_Button_No_OnClick;
	
	private GUISkin button_yes;
	private GUISkin button_no;
	private Texture2D dialog;
	
	public bool isShown = false;
	
	private Rect rect;
	
	public ConfirmationExitDialog () {
		dialog = (Texture2D) Resources.Load ("Dialogs/Dialog_Exit", typeof (Texture2D));
		
		button_yes = (GUISkin) Resources.Load ("GUISkins/Game Play/Button_Yes", typeof (GUISkin));
		button_no = (GUISkin) Resources.Load ("GUISkins/Game Play/Button_No", typeof (GUISkin));

		// The rectangle uses the screen size at construction and is not recomputed later, so a
		// later resolution change leaves it where it was.
		rect = new Rect (Screen.width / 2 - Utils.getX (dialog.width) / 2, Screen.height / 2 - Utils.getY (dialog.height) / 2, Utils.getX (dialog.width), Utils.getY (dialog.height));
	}

	public void Show () {
		isShown = true;
	}
	
	public void Hide () {
		isShown = false;
	}
	
	public void OnGUI () {
		// GUI.depth applies to the caller's OnGUI; lower values draw on top of other scripts' GUI.
		GUI.depth = 1;
		if (isShown) {
			GUI.DrawTexture (rect, dialog);
			
			GUI.skin = button_yes;
			// Button positions are fixed scaled coordinates, not offsets from the dialog
			// rectangle.
			if (GUI.Button (new Rect (Utils.getX (252), Utils.getY (312), Utils.getX(button_yes.button.active.background.width), Utils.getY (button_yes.button.active.background.height)), "")) {
				Exit_Button_Yes_OnClick();
			}
			
			GUI.skin = button_no;
			if (GUI.Button (new Rect (Utils.getX (425), Utils.getY (312), Utils.getX(button_yes.button.active.background.width), Utils.getY (button_yes.button.active.background.height)), "")) {
				Exit_Button_No_OnClick();
			}
		}
	}
}
