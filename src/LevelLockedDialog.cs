/*
 * Shows a level-locked notice over a full-screen backdrop and closes itself when its OK button is
 * pressed.
 */
using UnityEngine;

public class LevelLockedDialog
{
  private GUISkin button_sure;
  private Texture2D dialog;

  private Texture2D bg_transparent;

  public bool isShown;
  
  private Rect rect;

  public LevelLockedDialog()
  {
    dialog = Resources.Load("Dialogs/Dialog_Level_Locked",typeof(Texture2D)) as Texture2D;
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

      // The backdrop is drawn first and stretched over the whole screen, so the dialog sits on top
      // of it.
      GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),bg_transparent);
      GUI.DrawTexture(rect,dialog);

      GUI.skin = button_sure;
      // The button hides the dialog directly and raises no event, so isShown turning false is the
      // only sign of dismissal. The rest of this pass still finishes drawing.
      if (GUI.Button(new Rect(Utils.getX(335),Utils.getY(310),Utils.getX(button_sure.button.active.background.width),Utils.getY(button_sure.button.active.background.height)),string.Empty)) {
        Hide();
        Debug.Log("HIDE");
      }
    }

  }
}
