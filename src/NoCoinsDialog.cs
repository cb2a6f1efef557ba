/*
 * Shows a no-coins prompt over a full-screen backdrop with a get-more-coins button and a later
 * button, raising one event for each. Neither button hides the dialog, so the handlers must call
 * Hide to close it.
 */
using UnityEngine;

public class NoCoinsDialog
{
  private GUISkin button_morecoins;
	private GUISkin button_later;
  private Texture2D dialog;

  private Texture2D bg_transparent;

  public bool isShown;
  
  private Rect rect;

  //events
  public delegate void OnClickEvent();
  public event OnClickEvent NoCoins_Button_Morecoins_OnClick;
	public event OnClickEvent NoCoins_Button_Later_OnClick;
  //end events
  
  public NoCoinsDialog()
  {
    dialog = Resources.Load("Dialogs/Dialog_NoCoins",typeof(Texture2D)) as Texture2D;
    bg_transparent = Resources.Load("bg_transparent",typeof(Texture2D)) as Texture2D;
		
		button_morecoins = Resources.Load("GUISkins/Selection Screens/Button_GetMoreCoins",typeof(GUISkin)) as GUISkin;
		button_later = Resources.Load("GUISkins/Selection Screens/Button_Later",typeof(GUISkin)) as GUISkin;
		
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
      // GUI.enabled is global GUI state. Forcing it true keeps both buttons clickable even if
      // earlier GUI code disabled controls, and it stays true for GUI drawn after this.
      GUI.enabled=true;

      GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),bg_transparent);
      GUI.DrawTexture(rect,dialog);

			GUI.skin = button_morecoins;
			// Get more coins sits at x 420 and later at x 250, both at y 308. Both events are
			// raised without a null check.
			if (GUI.Button(new Rect(Utils.getX(420),Utils.getY(308),Utils.getX(button_morecoins.button.active.background.width),Utils.getY(button_morecoins.button.active.background.height)),string.Empty)) {
				NoCoins_Button_Morecoins_OnClick();
			}
			GUI.skin = button_later;
			if (GUI.Button(new Rect(Utils.getX(250),Utils.getY(308),Utils.getX(button_later.button.active.background.width),Utils.getY(button_later.button.active.background.height)),string.Empty)) {
				NoCoins_Button_Later_OnClick();
			}
    }
    
  }
}
