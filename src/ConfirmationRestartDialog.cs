/*
 * Draws a restart confirmation with yes and no buttons through Unity's immediate-mode GUI and
 * reports each click through its own event. The constructor loads the textures and skins and fixes
 * the centred dialog rect once. Show and Hide only flip isShown, which OnGUI checks on every GUI
 * pass before drawing anything.
 */
using UnityEngine;

public class ConfirmationRestartDialog
{
  private GUISkin button_yes;
  private GUISkin button_no;
  private Texture2D dialog;

  public bool isShown;

  private Rect rect;


  //events
  public delegate void OnClickEvent();
  /// <summary>
  /// Both events are raised without a null check, so a handler must be attached before Show or a
  /// click throws.
  /// </summary>
  public event OnClickEvent Restart_Button_Yes_OnClick;
  public event OnClickEvent Restart_Button_No_OnClick;
  //end events
  
  public ConfirmationRestartDialog()
  {
    dialog = Resources.Load("Dialogs/Dialog_Restart",typeof(Texture2D)) as Texture2D;

    //LOAD THE BUTTON TEXTURES
    button_yes = Resources.Load("GUISkins/Game Play/Button_Yes", typeof(GUISkin)) as GUISkin;
    button_no = Resources.Load("GUISkins/Game Play/Button_No", typeof(GUISkin)) as GUISkin;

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
    GUI.depth = 1;
    if (isShown) {

      GUI.DrawTexture(rect,dialog);
      GUI.skin = button_yes;
      if (GUI.Button(new Rect(Utils.getX(247),Utils.getY(314),Utils.getX(button_yes.button.active.background.width),Utils.getY(button_yes.button.active.background.height)),string.Empty)) {
        Restart_Button_Yes_OnClick();
      }
      
      GUI.skin = button_no;
      // Width and height come from button_yes's background, so the two buttons share one size and
      // differ only in x (425 against 247).
      if (GUI.Button(new Rect(Utils.getX(425),Utils.getY(314),Utils.getX(button_yes.button.active.background.width),Utils.getY(button_yes.button.active.background.height)),string.Empty)) {
        Restart_Button_No_OnClick();
      }
    }

  }
}
