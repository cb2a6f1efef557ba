/*
 * Shows a not-enough-cash notice over a full-screen backdrop; its single OK button hides the
 * dialog and then raises NoCash_Button_Ok_OnClick.
 */
using UnityEngine;

public class NotEnoughCashDialog
{
  private GUISkin button_sure;
  private Texture2D dialog;
  private Texture2D bg_transparent;

  public bool isShown;
  
  private Rect rect;

  //events
  public delegate void OnClickEvent();
  public event OnClickEvent NoCash_Button_Ok_OnClick;
  //end events
  
  public NotEnoughCashDialog()
  {
    dialog = Resources.Load("Dialogs/Dialog_Not_Enough_Cash",typeof(Texture2D)) as Texture2D;
    bg_transparent = Resources.Load("bg_transparent",typeof(Texture2D)) as Texture2D;
    //LOAD THE OK BUTTON TEXTURE
    button_sure = Resources.Load("GUISkins/Selection Screens/Button_Ok", typeof(GUISkin)) as GUISkin;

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

      GUI.skin = button_sure;
      // The x centres the button on the screen and then subtracts Utils.getX(5). For example, with
      // Screen.width 1280 and a getX button width of 200, x = 640 - 100 - getX(5).
      if (GUI.Button(new Rect((Screen.width/2-Utils.getX(button_sure.button.active.background.width)/2)-Utils.getX(5),Utils.getY(315),Utils.getX(button_sure.button.active.background.width),Utils.getY(button_sure.button.active.background.height)),string.Empty)) 
      {
        // Hide runs before the event, so a handler that calls Show again leaves the dialog
        // visible. The event has no null check, so a handler must be attached first.
        Hide();
        NoCash_Button_Ok_OnClick();
      }
    }

  }
}
