/*
 * Shows the end-of-round dialog in one of three layouts chosen by the crash code passed to Show,
 * and reports button clicks and star sound cues through events. Show picks the background texture,
 * fills the three-slot star array from the earned count and resets the reveal timer. Update,
 * called by the owner, then reveals one star every half second and raises Audio_Star for earned
 * ones. OnGUI draws the stars revealed so far, the level number, buttons placed by the crash and
 * completed flags, and values read from PlayerPrefs.
 */
using UnityEngine;

public class GameOverDialog
{
  private GUISkin button_restart;
  private GUISkin button_mainmenu;
  private GUISkin button_next;
  private GUISkin button_restart_onpause;

  private Texture2D dialog;
  private Texture2D caption;
  private Texture2D[] stars;
  private Texture2D star;

  public bool isShown;
  /// <summary>
  /// True for crash codes 0 and 2; while set, Update reveals no stars and OnGUI skips the stars and
  /// level label.
  /// </summary>
  private bool isGameOverWithCrash;
  private Rect rect;

  private Texture2D animation;
  private float starTimer;

  /// <summary>
  /// Index of the last revealed star: Show sets -1 (none), and Update raises it by one per step up
  /// to 2.
  /// </summary>
  private float starsCounter;
  private float starGained;
  private float starGainedCounter;
  
  private int crash;
  
  private bool isLevelCompleted;

  //events
  public delegate void OnClickEvent();
  public event OnClickEvent Button_Restart_OnClick;
  public event OnClickEvent Button_MainMenu_OnClick;
  public event OnClickEvent Button_Next_OnClick;
  public event OnClickEvent Audio_Star;
  
  public GameOverDialog()
  {
    //LOAD THE DIALOG TEXTURES
    dialog = Resources.Load("Game Over/gameover dialog",typeof(Texture2D)) as Texture2D;
    star = Resources.Load("Game Over/texture_star2",typeof(Texture2D)) as Texture2D;

    //LOAD THE BUTTON TEXTURES
    button_restart = Resources.Load("GUISkins/Game Play/Button_Restart_ontimeup", typeof(GUISkin)) as GUISkin;
    button_mainmenu = Resources.Load("GUISkins/Game Play/Button_Menu_comp", typeof(GUISkin)) as GUISkin;
    button_next = Resources.Load("GUISkins/Game Play/Button_Next", typeof(GUISkin)) as GUISkin;
    button_restart_onpause=Resources.Load("GUISkins/Game Play/Button_Restart_onpause", typeof(GUISkin)) as GUISkin;
    //CALCULATE THE X, Y, AND SIZE OF THE DIALOG
    rect = new Rect (Screen.width / 2 - Utils.getX(dialog.width) / 2,Screen.height / 2 - Utils.getY(dialog.height) / 2 -10, Utils.getX(dialog.width), Utils.getY(dialog.height)+40);
    
    //SET TEXT PROPERTIES
    button_next.label.fontSize = (int)Utils.getX(38);
    button_restart.label.fontSize = (int)Utils.getX(22);
    stars = new Texture2D[3];
  }

  /// <summary>
  /// Inside this method stars is the int parameter and hides the array field. Codes other than 0, 1
  /// and 2 keep the previous dialog texture and count as not crashed.
  /// </summary>
  public void Show(int crash, int stars)
  {
    isShown = true;

    if ((crash == 0) || (crash == 2))
      isGameOverWithCrash = true;
    else
      isGameOverWithCrash = false;

    starGained = stars;
    starGainedCounter = 0;

    //SHOW THE PROPER DIALOG BASED ON CRASH
    if(crash == 0)
      dialog = Resources.Load("Game Over/gameover dialog",typeof(Texture2D)) as Texture2D;
    else if (crash == 1) {
            dialog = Resources.Load("Game Over/gamecomplete dialog",typeof(Texture2D)) as Texture2D;
            isLevelCompleted=true;
    }
    else if (crash == 2)
      dialog = Resources.Load("Game Over/timeup dialog",typeof(Texture2D)) as Texture2D;
    //START STAR TIMER

    starTimer = Time.time;
    starsCounter = -1;

    ShowStars(stars);
  }
  
  public void Hide()
  {
    isShown = false;
  }
  
  /// <summary>
  /// Fills the slots in order: the first st get texture_star1 and the rest texture_star2, so st = 2
  /// gives star1, star1, star2. A negative st gives three star2 slots, and st above 3 indexes past
  /// the array and throws.
  /// </summary>
  private void ShowStars(int st)
  {

    //SHOW PROPER NUMBER OF STARS
    int i = 0;
    for (; i < st; ++i) {
      stars[i] = Resources.Load("Game Over/texture_star1",typeof(Texture2D)) as Texture2D;
    }
    for (; i < 3; ++i) {
      stars[i] = Resources.Load("Game Over/texture_star2",typeof(Texture2D)) as Texture2D;
    }
  }

  public void Update()
  {
    if (!isGameOverWithCrash) {
      // Each step restarts the half-second timer, so stars appear about 0.5, 1.0 and 1.5 seconds
      // after Show; the starsCounter < 2 test stops after the third.
      if ( (Time.time - starTimer) >= 0.5f) {
        if (starsCounter < 2) {
          starTimer = Time.time;
          starsCounter++;

          // Fires only for earned stars: with starGained = 2 the first two steps fire (0 < 2, 1 <
          // 2) and the third does not (2 < 2 is false). It is raised without a null check.
          if (starGainedCounter < starGained) {
            Audio_Star();
          }

          starGainedCounter++;
        }
      }
    }
  }
  
  public void OnGUI()
  {
    if (isShown) {
      GUI.DrawTexture(rect,dialog);
      
      var star_x = Utils.getX(300);
      int i;
      if (!isGameOverWithCrash) {
        // The first pass draws the empty star texture in all three slots, x stepping by
        // Utils.getX(70) from Utils.getX(300). The second pass overlays stars[i] only up to
        // starsCounter, so nothing is overlaid before the first Update step.
        for (i = 0; i < 3; ++i) {
          GUI.DrawTexture(new Rect(star_x,Utils.getY(273),Utils.getX(stars[i].width),Utils.getY(stars[i].height)),star);
          star_x += Utils.getX(70);
        }
        
        star_x = Utils.getX(300);
        for (i = 0; i < 3; ++i) {
          if (i <= starsCounter) {
            GUI.DrawTexture(new Rect(star_x,Utils.getY(273),Utils.getX(stars[i].width),Utils.getY(stars[i].height)),stars[i]);
          }
          star_x += Utils.getX(70);
        }
        // This replaces the 38 set in the constructor on every pass, before button_next is used
        // for any drawing in this class.
        GUI.skin = button_next; button_next.label.fontSize = (int)Utils.getX(28);
        // Shows Application.loadedLevel minus 3; for example, scene index 7 displays 4.
        GUI.Label(new Rect(Utils.getX(322),rect.y+Utils.getY(53),Utils.getX(80),Utils.getY(197)),(Application.loadedLevel-3)+string.Empty);
      }
      
      // Both branches draw the same main menu button at the same place, so this button does not
      // depend on isLevelCompleted.
      if (!isLevelCompleted) {
        //GUI MAIN MENU
        GUI.skin = button_mainmenu;
        if (GUI.Button(new Rect(Utils.getX(188),Utils.getY(325),Utils.getX(button_mainmenu.button.active.background.width),Utils.getY(button_mainmenu.button.active.background.height)),string.Empty)) {
          Button_MainMenu_OnClick();
        }
      }
      if (isLevelCompleted) {
        //GUI MAIN MENU
        GUI.skin = button_mainmenu;
        if (GUI.Button(new Rect(Utils.getX(188),Utils.getY(325),Utils.getX(button_mainmenu.button.active.background.width),Utils.getY(button_mainmenu.button.active.background.height)),string.Empty)) {
          Button_MainMenu_OnClick();
        }
      }
      
      // The 490f start is always overwritten. Crash codes use Utils.getX(460). Otherwise restart
      // sits at 335 beside a Next button at 466, and from scene index 23 upward Next is dropped
      // and restart takes the 466 slot.
      var buttonX = 490f;
      
      if (isGameOverWithCrash) {
        buttonX = Utils.getX(460f);
      } else {
        buttonX = Utils.getX(335);
        if (Application.loadedLevel < 23) {
          GUI.skin = button_next;
          //GUI NEXT LEVEL
          if (GUI.Button(new Rect(Utils.getX(466),Utils.getY(325),Utils.getX(button_next.button.active.background.width),Utils.getY(button_next.button.active.background.height)),string.Empty)) {
            Button_Next_OnClick();
          }
        } else {
          buttonX = Utils.getX(466);
        }
      }
      // The completed layout uses the on-pause restart skin offset by Utils.getX(-14.1f); the
      // other layout uses button_restart at buttonX minus Utils.getX(-10).
      if (isLevelCompleted) {
        GUI.skin = button_restart_onpause;
        //GUI RESTART
        if (GUI.Button(new Rect(buttonX + Utils.getX(-14.1f),Utils.getY(325),Utils.getX(button_restart_onpause.button.active.background.width),Utils.getY(button_restart_onpause.button.active.background.height)),string.Empty)) {
          Button_Restart_OnClick();
        }
      }
      if (!isLevelCompleted) {
        GUI.skin = button_restart;
        //GUI RESTART
        if (GUI.Button(new Rect(buttonX - Utils.getX(-10),Utils.getY(325),Utils.getX(button_restart.button.active.background.width),Utils.getY(button_restart.button.active.background.height)),string.Empty)) {
          Button_Restart_OnClick();
        }
      }
      // The labels below draw with whichever skin was set last: button_restart when not completed,
      // button_restart_onpause when completed. This font size therefore reaches them only in the
      // first case.
      button_restart.label.fontSize = (int)Utils.getY(25);
      // The PlayerPrefs keys use loadedLevel minus 4, one less than the level label, so scene
      // index 7 reads cash_level3 and coins_level3.
      GUI.Label(new Rect(Utils.getX(250),Utils.getY(177),Utils.getX(200),Utils.getY(100)),PlayerPrefs.GetInt("cash_level"+(Application.loadedLevel-4))+string.Empty);
      GUI.Label(new Rect(Utils.getX(460),Utils.getY(177),Utils.getY(200),Utils.getY(100)),PlayerPrefs.GetInt("coins_level"+(Application.loadedLevel-4))+string.Empty);
      GUI.Label(new Rect(Utils.getX(370),Utils.getY(222),Utils.getX(200),Utils.getY(100)),PlayerPrefs.GetString("time"));
    }
  }
}
