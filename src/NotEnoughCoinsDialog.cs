/*
 * Shows a not-enough-coins notice over a full-screen backdrop with one OK button that only hides
 * the dialog.
 */
using UnityEngine;

public class NotEnoughCoinsDialog
{
	private GUISkin button_ok;
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public bool isShown;
	
	private Rect rect;
	
	public NotEnoughCoinsDialog()
	{
		// The dialog rect is centred from this texture's size once, in the constructor.
		dialog = Resources.Load("Dialogs/Dialog_Not_Enough_Coins",typeof(Texture2D)) as Texture2D;
		bg_transparent = Resources.Load("bg_transparent",typeof(Texture2D)) as Texture2D;
		//LOAD THE OK BUTTON TEXTURE
		button_ok = Resources.Load("GUISkins/Selection Screens/Button_Ok", typeof(GUISkin)) as GUISkin;
		
		//CALCULATE THE X, Y, AND SIZE OF THE DIALOG
		rect = new Rect (Screen.width / 2 - Utils.getX(dialog.width) / 2,Screen.height / 2 - Utils.getY(dialog.height) / 2 , Utils.getX(dialog.width), Utils.getY(dialog.height));
	}
	
	public void Show()
	{
		isShown = true;
		
	}
	
	public void Hide()
	{
		isShown = false;
	}
	
	public void OnGUI()
	{
		if (isShown) {
			GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),bg_transparent);
			GUI.DrawTexture(rect,dialog);
			
			GUI.skin = button_ok;
			// The x is the screen middle less half the button width and Utils.getX(5). No event is
			// raised, so callers see the dismissal only through isShown.
			if (GUI.Button(new Rect((Screen.width/2-Utils.getX(button_ok.button.active.background.width)/2)-Utils.getX(5),Utils.getY(315),Utils.getX(button_ok.button.active.background.width),Utils.getY(button_ok.button.active.background.height)),string.Empty)) 
			{
				Hide();
			}
		}
		
	}
}
