/*
 * Draws the pause menu: a centred dialog texture with resume, restart and main menu buttons
 * stacked in one column, each click raised through its own event. The constructor loads the assets
 * and fixes the dialog rect once. OnGUI draws only while Show has set isShown and Hide has not
 * cleared it.
 */
using UnityEngine;

public class GamePauseDialog
{
  private GUISkin button_restart;
  private GUISkin button_mainmenu;
  private GUISkin button_resume;
  private Texture2D dialog;
  
  public bool isShown;
  
  private Rect rect;
  
  //events
  public delegate void OnClickEvent();
  /// <summary>
  /// The three events are raised without a null check, so each one needs a handler before the menu
  /// is shown.
  /// </summary>
  public event OnClickEvent Button_Restart_OnClick;
  public event OnClickEvent Button_MainMenu_OnClick;
  public event OnClickEvent Button_Resume_OnClick;
  //end events
  public GamePauseDialog()
  {
    // The dialog rect is centred from this texture's size at construction, so a later change of
    // Screen size is not picked up.
    dialog = Resources.Load("Dialogs/Dialog_Pause",typeof(Texture2D)) as Texture2D;
    
    //LOAD THE BUTTON TEXTURES
    button_restart = Resources.Load("GUISkins/Game Play/Button_Restart", typeof(GUISkin)) as GUISkin;
    button_mainmenu = Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin)) as GUISkin;
    button_resume = Resources.Load("GUISkins/Game Play/Button_Resume", typeof(GUISkin)) as GUISkin;

    //CALCULATE THE X, Y, AND SIZE OF THE DIALOG
    rect = new Rect (Screen.width / 2 - Utils.getX(dialog.width) / 2,Screen.height / 2 - Utils.getY(dialog.height) / 2 ,Utils.getX(dialog.width),Utils.getY(dialog.height));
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
    if (isShown)
    {    
      GUI.DrawTexture(rect,dialog);
      //GUI MAIN MENU
      GUI.skin = button_mainmenu;
      // The buttons share x 327 and step 50 apart in y: resume at 185, restart at 235 and main
      // menu at 285. Each one is sized from its own skin's background.
      if (GUI.Button(new Rect(Utils.getX(327),Utils.getY(285),Utils.getX(button_mainmenu.button.active.background.width),Utils.getY(button_mainmenu.button.active.background.height))            ,string.Empty)) {
        Button_MainMenu_OnClick();
      }
      //GUI RESTART
      GUI.skin = button_restart;
      if (GUI.Button(new Rect(Utils.getX(327),Utils.getY(235),Utils.getX(button_restart.button.active.background.width),Utils.getY(button_restart.button.active.background.height))            ,string.Empty)) {
        Button_Restart_OnClick();
      }
      
      //GUI RESUME
      GUI.skin = button_resume;
      if (GUI.Button(new Rect(Utils.getX(327),Utils.getY(185),Utils.getX(button_resume.button.active.background.width),Utils.getY(button_resume.button.active.background.height)),string.Empty)) {
        Button_Resume_OnClick();
      }
    }
  }
}
