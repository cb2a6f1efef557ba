/*
 * Runs one level of the driving game. Start reads the chosen car from PlayerPrefs, hides the other
 * cars, builds the game timer, the coin timer and the GUI dialogs, then either shows a car hint
 * with the game paused or slides the level label in. The label tween's completion calls f1 and
 * then f2, which start the car and the clock. SetGameOverWithCrash ends the run: it scores it,
 * writes cash, stars, best time and coin rewards to PlayerPrefs and opens the game-over dialog.
 * Pause, restart and exit go through dialog events wired in Start, and OnGUI draws all the
 * dialogs. The flags isGameOver, isGamePaused and isCrashed and the life count are public statics,
 * readable outside this class.
 */
using UnityEngine;
using System.Collections;

public class GamePlayScript : MonoBehaviour {
	private GUISkin skin_font_hint;
	

	/* GUI Dialog */
	private GamePauseDialog pauseDialog;
	private GameOverDialog gameOverDialog;
	private ConfirmationExitDialog exitDialog;
	private ConfirmationRestartDialog restartDialog;
	public GameGUI gameGUI;
	
	private SpritesheetAnimation lifebar;
	/// <summary>
	/// Static, so it is not reset by a scene reload. Only DecreaseLife changes it here, and only on
	/// scenes 9 to 23.
	/// </summary>
	public static int life = 1;
	
	private Texture2D bg_transparent;
	
	private GameTimer gameTimer;
 	private GameObject prefab_timer;
 	private GameObject prefab_game_timer;

    // vars
    public static bool isGameOver;
    public static bool isGamePaused;
    public static bool isCrashed;
    private GameObject selectedCar;
    private SmoothFollow smoothFollowScript;
    private ArrayList cars_array;
    private GUISkin skin_font;
    /// <summary>
    /// Shown by OnGUI. ResetGame loads it from the "cash" preference, and UnlockCar_Yes_OnClick
    /// sets it to the balance left after buying a car.
    /// </summary>
    private int totalcash;
    /// <summary>
    /// Coins collected this run, set by Coin_Tick. SetGameOverWithCrash grants a box reward only
    /// when this is at least 1.
    /// </summary>
    private int totalcoins;
    private int highscore;
    /// <summary>
    /// Scene index from Application.loadedLevel. level-4 indexes the per-level arrays, so scene 4
    /// uses entry 0.
    /// </summary>
    private int level;
    /// <summary>
    /// Set only by f2, once the car and clock have started. Pause requests are ignored until then.
    /// </summary>
    private bool isGameStarted;
	public GameObject loading;
	private AudioClip sound_ignition;
	private AudioClip sound_win;
	private AudioClip sound_fail;
	private AudioClip sound_star;
	private AudioClip sound_touch;
	private AudioClip sound_crash;
	private AudioClip sound_coinMixer;
	
	/**
	 * Result Formula
	 **/
	private int formula;
	
	/**
	 * Best Time & Worst Time
	 */
	private int[] Level_BestTime;
	/// <summary>
	/// Parallel 20-entry arrays indexed by level-4. The game timer runs for 4 times the worst
	/// entry, and the star thresholds use 4 times each entry.
	/// </summary>
	private int[] Level_WorstTime;
 	
	/**
	 * Coin Delay
	 */
 	private int[] CoinDelay_Array;
	
	/**
	 * Level Name
	 */
	private Texture2D levelName;
	
	/**
	 * Coin game object
	 */
	private GameObject coin;
	private CoinScript coinScript;
	
	/* label game object */
	private GameObject label;
	
	/* all sound effects */
	private GameObject sound;
	
	/* Car Hint Dialog */
	private int showUnlockDialog;
	private bool showHintDialog;
	private Texture2D texture_dialog_carUnlock;
	private Texture2D texture_dialog_carHint;
	private Texture2D texture_Car;
	private Texture2D texture_dialog_sureUnlock;
	private Texture2D texture_dialog_useit;
	private GUISkin button_Ok;
	private GUISkin button_Dismiss;
	private GUISkin button_UnlockIt;
	private GUISkin button_GetIt;
	private GUISkin button_UseIt;
	private GUISkin button_Later;
	
	
	/* unlockCarDialog */
	private int unlockedCash;
	private int unlockedCoins;
	private string unlockedName;
	private UnlockCarDialog unlockCarDialog;
		
	private int totalCars = 5;
	
	

	/// <summary>
	/// Clears the shared flags and resumes the game timer, so it must run after Start has created
	/// gameTimer. The total cash read here from "cash" replaces the "score" value Start read
	/// earlier.
	/// </summary>
	private void ResetGame() {	
		isGameOver = false;
		isGamePaused = false;
		isCrashed = false;
		totalcash = PlayerPrefs.GetInt("cash",0);
		totalcoins = 0;
		
		gameTimer.Resume();
		
		isGameStarted = false;
	}
	
	/// <summary>
	/// Order matters. The selected car must be found before SmoothFollow, StopGameObjects and
	/// LoadHintDialog use it, and the timer templates must exist before CreateGameTimer and
	/// CreateTimer clone them.
	/// </summary>
	private void Start () {
		// load interstitial ad
		AdMob.showInterstitial();
		
		if((Application.platform == RuntimePlatform.Android) && (!Application.isEditor))
        {
            // End Flurry Session
            FlurryAgent.Instance.onEndSession();
        }

		
		level = Application.loadedLevel;
		label = GameObject.Find("Label");
		
		
		GUITexture gUITexture = label.GetComponent(typeof(GUITexture)) as GUITexture;
		// The texture name uses level-3, so scene 4 loads Names/l1.
		gUITexture.texture =  Resources.Load("Names/l"+(level-3) , typeof(Texture2D)) as Texture2D;
		
		Level_BestTime = new int[]{15,18,20,23,18,18,25,20,26,19,34,42,30,42,42,32,23,28,44,34};
		Level_WorstTime = new int[]{30,30,30,120,60,30,50,50,55,35,50,50,60,120,120,120,60,60,120,120};
		CoinDelay_Array = new int[]{10,10,10,10,10,17,20,17,18,15,23,21,20,21,30,35,18,20,27,27};
		
		levelName =  Resources.Load("Names/l"+(level-3) , typeof(Texture2D)) as Texture2D;
		
		string selected_car = PlayerPrefs.GetString("selected_car");

    	Screen.orientation = ScreenOrientation.Landscape;
		PlayerPrefs.SetFloat("gametime", 2000.0F);
		
		sound_ignition = Resources.Load("Sounds/car1", typeof(AudioClip)) as AudioClip;
		sound_win = Resources.Load("Sounds/win", typeof(AudioClip)) as AudioClip;
		sound_fail = Resources.Load("Sounds/fail", typeof(AudioClip)) as AudioClip;
		sound_star = Resources.Load("Sounds/star", typeof(AudioClip)) as AudioClip;
		sound_touch = Resources.Load("Sounds/click", typeof(AudioClip)) as AudioClip;
		sound_crash = Resources.Load("Sounds/crash", typeof(AudioClip)) as AudioClip;
		sound_coinMixer = Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip)) as AudioClip;

	    // Every car tagged Cars is deactivated except the one whose name equals the selected_car
	    // preference. If none matches, selectedCar is still null when it is activated below.
	    GameObject[] cars =  GameObject.FindGameObjectsWithTag("Cars");
	    
		foreach (GameObject car in cars){
			if(car.name == selected_car){
				selectedCar = GameObject.Find(selected_car);
			}else{
				car.SetActive(false);
			}
		}

		selectedCar.SetActive(true);
		
		smoothFollowScript = transform.gameObject.GetComponent("SmoothFollow") as SmoothFollow;
	    smoothFollowScript.SetTarget(selectedCar.transform);

	
    	// Adds the AudioSource that the audio property plays every clip through.
    	transform.gameObject.AddComponent(typeof(AudioSource));

		cars_array = new ArrayList();
		
		totalcash = PlayerPrefs.GetInt("score",0);
		totalcoins = 0;		
	
		PlayerPrefs.SetInt("car1", 1); // adding fist car for all players
		
		
		// These two template objects are what CreateTimer and CreateGameTimer clone. The game
		// timer is cloned before the templates are deactivated, with a duration of 4 times the
		// worst time, e.g. scene 4: 4*30 = 120.
		prefab_timer = new GameObject("Timer");
		prefab_timer.AddComponent ("Timer");
		prefab_game_timer = new GameObject("GameTimer");
		prefab_game_timer.AddComponent ("GameTimer");
		gameTimer = CreateGameTimer(4*Level_WorstTime[level-4]);
		prefab_game_timer.SetActive(false);
		prefab_timer.SetActive(false);
		
		
		// Creating all GUIDialog
		// GameGUI
		gameGUI = new GameGUI();
		gameGUI.MainMenu_Button_Pause_OnClick +=new GameGUI.OnClickEvent(MainMenu_Button_Pause_OnClick);
		
		// GameOverDialog
		gameOverDialog = new GameOverDialog();
		// The pause and game-over dialogs share the Restart and MainMenu handlers, which branch on
		// isGameOver.
		gameOverDialog.Button_Restart_OnClick +=new GameOverDialog.OnClickEvent(Button_Restart_OnClick);
		gameOverDialog.Button_MainMenu_OnClick +=new GameOverDialog.OnClickEvent(Button_MainMenu_OnClick);
		gameOverDialog.Button_Next_OnClick +=new GameOverDialog.OnClickEvent(Button_Next_OnClick);
		gameOverDialog.Audio_Star +=new GameOverDialog.OnClickEvent(Audio_Star);
		
		// GamePauseDialog
		pauseDialog = new GamePauseDialog();
		pauseDialog.Button_Restart_OnClick +=new GamePauseDialog.OnClickEvent(Button_Restart_OnClick);
		pauseDialog.Button_Resume_OnClick +=new GamePauseDialog.OnClickEvent(Button_Resume_OnClick);
		pauseDialog.Button_MainMenu_OnClick +=new GamePauseDialog.OnClickEvent(Button_MainMenu_OnClick);
		
		// ConfirmationExitDialog
		exitDialog = new ConfirmationExitDialog();
		exitDialog.Exit_Button_Yes_OnClick +=new ConfirmationExitDialog.OnClickEvent(Exit_Button_Yes_OnClick);
		exitDialog.Exit_Button_No_OnClick +=new ConfirmationExitDialog.OnClickEvent(Exit_Button_No_OnClick);
		
		// ConfirmationRestartDialog
		restartDialog = new ConfirmationRestartDialog();
		restartDialog.Restart_Button_Yes_OnClick +=new ConfirmationRestartDialog.OnClickEvent(Restart_Button_Yes_OnClick);
		restartDialog.Restart_Button_No_OnClick +=new ConfirmationRestartDialog.OnClickEvent(Restart_Button_No_OnClick);
		
		
		// Lifebar
		transform.gameObject.AddComponent ("SpritesheetAnimation");
		// The lifebar is added hidden; DecreaseLife animates it when a counted crash takes a life.
		lifebar = transform.gameObject.GetComponent ("SpritesheetAnimation") as SpritesheetAnimation;
		lifebar.SetActive(false);
		
		// Coins exist only from scene 9 on. A box_level of 3 or more means the 3-star box reward
		// is already stored, so the coin is hidden. Otherwise its timer runs 10 plus the delay
		// entry, e.g. scene 9: 10+17 = 27.
		if(level-4 >= 5){
			coin = GameObject.FindGameObjectWithTag("Coin");
			if(PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4), 0) >= 3){
				coin.SetActive(false);
			}else{
				coinScript = (CoinScript) coin.GetComponent("CoinScript");
				coinScript.SetTimer(CreateTimer(10+CoinDelay_Array[level-4]));
				coinScript.Coin_Tick +=new CoinScript.OnClickEvent(Coin_Tick);
			}
		}
		
		bg_transparent = (Texture2D) Resources.Load("bg_transparent", typeof(Texture2D));
		skin_font = (GUISkin) Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));
		
		ResetGame();
		transform.tag = "GamePlay";
		
		// Must follow ResetGame: it pauses the game again until the intro or the hint finishes.
		LoadHintDialog();
		
		skin_font.label.fontSize = (int)Utils.getY(20);
		
		
		// adjust loading position
		loading.transform.localPosition = new Vector3(loading.transform.localPosition.x*480/800*Screen.width/Screen.height,loading.transform.localPosition.y,loading.transform.localPosition.z);
		
	}
	/// <summary>
	/// Called when the first label tween ends. It plays the ignition sound, resumes the game and
	/// starts a second label tween after 2 seconds, whose completion calls f2.
	/// </summary>
	public void f1(){iTween.MoveTo(label,iTween.Hash("x", Utils.getX(2f),"easetype", "easeInOutBack", "delay", 2f, "oncomplete", "f2", "oncompletetarget", gameObject));
		audio.PlayOneShot(sound_ignition);
		ResumeGame();	
	}
	
	/// <summary>
	/// Last start step: tells the car controller the game started, starts the clock and sets
	/// isGameStarted, which enables pausing.
	/// </summary>
	private void f2(){
		selectedCar.GetComponent("CarController").SendMessage("isGameStarted", true);
		gameTimer.StartTime();
		isGameStarted = true;
	}
	
	/* coin count code */
	private void Coin_Tick(int coins){
		totalcoins = coins;
	}
	
	private void Audio_Star(){
		audio.PlayOneShot(sound_star);
	}
	
	/// <summary>
	/// Returns true when the crash ends the game. Only scenes 9 to 23 count lives, so on any other
	/// scene a crash never ends the run. With life at 1, the first counted crash drops it to 0 and
	/// returns true.
	/// </summary>
	private bool DecreaseLife (){
		if(level >8 && level <=23) {
			
			if(life > 0){
				life--;
				lifebar.Animate(4, prefab_timer);
			}
			
			if(life <=0){
				/* Call to GameOver */
				
				return true;
			}
		}
		return false;  
    }
	
	/* GUIDialog OnClick Events */
	
	/**
	 * Game Over Dialog
	 */
	private void Button_Next_OnClick(){
		// After the loading overlay, loadCarUnlockDialog either offers an affordable car or loads
		// the next scene.
		loading.SetActive(true);
		Play_ButtonClickSound();
		gameOverDialog.Hide();
		
		loadCarUnlockDialog();
	}
	
	private void Button_Restart_OnClick(){
		Play_ButtonClickSound();
		// Restores the volume that the pause button muted. After game over it reloads the scene at
		// once; during a pause it swaps the pause dialog for a restart confirmation.
		AudioListener.volume =  100;
		
		if(isGameOver){
			loading.SetActive(true);
			gameOverDialog.Hide();
			gameTimer.Pause();
			StopGameObjects(false);
			Application.LoadLevel(Application.loadedLevel);
		}else{
			restartDialog.Show();
			pauseDialog.Hide();
		}
	}
	
	private void Restart_Button_Yes_OnClick(){
		loading.SetActive(true);
		AudioListener.volume =  100;
		Play_ButtonClickSound();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Returns to the pause dialog; the game stays paused.
	/// </summary>
	private void Restart_Button_No_OnClick(){
		Play_ButtonClickSound();
		restartDialog.Hide();
		pauseDialog.Show();
	}
	
	private void Button_MainMenu_OnClick(){
		Play_ButtonClickSound();
		if(isGameOver){
			loading.SetActive(true);
			
			// A rateus value of -1 is left as it is; any other value counts one more return to the
			// menu.
			if(PlayerPrefs.GetInt("rateus", 0) != -1){
				PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0)+1);
			}
			
			PlayerPrefs.SetInt("ad_flag", 2);
			PlayerPrefs.Save();
			
			// Scene 0 loads only after the preferences are saved.
			Application.LoadLevel(0);	
		}else{
			exitDialog.Show();
			pauseDialog.Hide();
		}
	}
	
	/**
	 * Game Pause Dialog
	 */
	private void Button_Resume_OnClick(){
		// Clears the pause flag and restarts the timers and the car through ResumeGame.
		Play_ButtonClickSound();
		AudioListener.volume =  100;
		pauseDialog.Hide();
		isGamePaused = false;
		ResumeGame();
	}
	
	/**
	 * Main Menu GUI
	 */
	private void MainMenu_Button_Pause_OnClick(){
		// Does nothing before f2 has started the game. Mutes all audio until Resume, Restart or
		// Exit set the volume back to 100.
		if(isGameStarted){
			AudioListener.volume =  0;
			Play_ButtonClickSound();
			pauseDialog.Show();
			isGamePaused = true;
			PauseGame();
			LeadBoltWrapper.LoadInterstitial();       
		}
	}
	
	/**
	 * Exit Confirmation
	 */
	private void Exit_Button_Yes_OnClick(){
		// Makes the same preference updates as the game-over path of Button_MainMenu_OnClick, then
		// loads scene 0.
		AudioListener.volume =  100;
		loading.SetActive(true);
		Play_ButtonClickSound();
		if(PlayerPrefs.GetInt("rateus", 0) != -1){
			PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0)+1);
		}
		PlayerPrefs.SetInt("ad_flag", 2);
		PlayerPrefs.Save();
		
		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// Going back shows the pause dialog again; the game stays paused.
	/// </summary>
	private void Exit_Button_No_OnClick(){
		Play_ButtonClickSound();
		exitDialog.Hide();
		pauseDialog.Show();
	}
	
	/// <summary>
	/// The coin timer is touched only on coin scenes and only while the coin is active. This skips
	/// coin when it is null before scene 9 and coinScript when the coin was hidden.
	/// </summary>
	private void PauseGame (){
		gameTimer.Pause();
		StopGameObjects(true);
		if(level-4 >= 5){
			if(coin.activeSelf){
				coinScript.GetTimer().pause();
			}
		}
	}
	
	private void ResumeGame (){
		gameTimer.Resume();
		if(level-4 >= 5){
			if(coin.activeSelf){
				coinScript.GetTimer().resume();
			}
		}
		StopGameObjects(false);
	}
	
	/// <summary>
	/// Sends Pause with the stop flag to both the Rotation and the CarController component of the
	/// selected car.
	/// </summary>
	private void StopGameObjects (bool stop){
		selectedCar.GetComponent("Rotation").SendMessage("Pause", stop);
    	selectedCar.GetComponent("CarController").SendMessage("Pause", stop);
	}

	/* Rate us Dialog - OnClick Events */
	private void RateUs_Button_Sure_OnClick (){
		Play_ButtonClickSound();
	}

	/* Game Over Dialog - OnClick Events */
	private void Button_Continue_OnClick(){
		Play_ButtonClickSound();
	}

	/**
	 * 0 means crashed, 1 for goal, 2 time out
	 */
	public void SetGameOverWithCrash(int val){
		// Example: 75 seconds stores "75 sec", mm 1 and ss 15.
		int actual_time = gameTimer.GetElapsedTime();
		PlayerPrefs.SetString("time", actual_time+" sec");
		PlayerPrefs.SetInt("mm", actual_time/60);
		PlayerPrefs.SetInt("ss", actual_time%60);
		
		/* vibrate the phone */
		Handheld.Vibrate();
		
		/* formula variables */
		int level_score = (Application.loadedLevel-3)*100;
		// Example: scene 4 finished in 20 s gives level_score 100 and time_score (30-20)/60*100,
		// about 16.7, cast to 16. time_score is negative when the time exceeds the worst entry.
		float time_score = (float)(Level_WorstTime[Application.loadedLevel-4]-actual_time)/60*100;
		int car_score = PlayerPrefs.GetInt("carscore");
		// Indexed by life-1. Scenes 4 to 8 get no life bonus, and life 0 uses the first entry, 25.
		int[] life_scores = {25,50,100,100,100,100};
		
		if(Application.loadedLevel-4 <= 4) {
			formula = level_score+(int)time_score+car_score;
		}else if(life > 0){
			formula = level_score+(int)time_score+life_scores[life-1]+car_score;
		}else{
			formula = level_score+(int)time_score+life_scores[0]+car_score;	// life=0
		}
		
		bool isRunOver = false;
		
		if(val == 0){
			audio.PlayOneShot(sound_crash);
			AudioListener.volume = 100;
			iTween.ShakeRotation(gameObject, iTween.Hash("x",1f,"y", 1f,"time", 1f));
        	iTween.ShakePosition(gameObject, iTween.Hash("x",0.1f,"y",0.1f,"time",0.5f));
			
			
			if(DecreaseLife()){		// false = give chance to player for mistake
				// Only a crash that ends the run stops the car, shows the failure dialog with 0
				// stars and sets this level's cash record to 0.
				selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
				StopGameObjects(true);
				isCrashed = true;
				isGameOver = true;
				gameOverDialog.Show(val, 0);
				audio.PlayOneShot(sound_fail);
					
				PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4), 0);
				PlayerPrefs.Save();
				isRunOver = true;
			}
			
		}
		else if(val == 1){
			// A finish mutes the AudioSource on the object named GameObject and adds formula*10 to
			// total cash.
			StopGameObjects(true);
			
			sound = GameObject.Find("GameObject");
			sound.GetComponent<AudioSource>().volume = 0f;
			
			
			PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash")+(formula*10));
			
			// levels holds the next playable level number. Example: finishing scene 6 (level 3)
			// with levels at 3 sets it to 4, while replaying an older level leaves it alone.
			if(PlayerPrefs.GetInt("levels", 1) <= Application.loadedLevel-3){
				PlayerPrefs.SetInt("levels", (Application.loadedLevel-3)+1);
			}

			PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4), formula*10);
			PlayerPrefs.Save();
			
			isGameOver = true;
			isCrashed = false;
			// Star bands: a time at or under 4 times the best entry earns 3 stars, up to the
			// midpoint with 4 times the worst entry earns 2, and above that earns 1. Scene 4: 60 s
			// and 60+(120-60)/2 = 90 s.
			int star1_value = 4*Level_BestTime[level-4];
			int star3_value = 4*Level_WorstTime[level-4];

			// -1 means no best time is stored. The first finish stores its time, and a later
			// faster finish replaces it.
			if(PlayerPrefs.GetInt("time_level"+(Application.loadedLevel-4), -1) == -1){
				PlayerPrefs.SetInt("time_level"+(Application.loadedLevel-4), actual_time);
				PlayerPrefs.Save();
			}
			
			if(actual_time < PlayerPrefs.GetInt("time_level"+(Application.loadedLevel-4),0)){
				PlayerPrefs.SetInt("time_level"+(Application.loadedLevel-4), actual_time);
				PlayerPrefs.Save();
			}

			if(actual_time <= star1_value){
				gameOverDialog.Show(val, 3);
				if(level-4 >= 5){
					// The box reward needs at least one collected coin. It pays only when it
					// raises the stored tier, adding the tier's coins to the total.
					if(PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4), 0) < 3 && totalcoins>=1){
						PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4), 3);
						PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4), 300);
						PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins")+300);
					}
				}
				
				// setting star
				if(PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4), 0) < 3){
					PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4), 3);
				}
			}
			else{
				if(actual_time <= star1_value+((star3_value-star1_value)/2)){
					gameOverDialog.Show(val, 2);
					if(level-4 >= 5){
						if(PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4), 0) < 2 && totalcoins>=1){
							PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4), 2);
							PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4), 200);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins")+200);
						}
					}
					
					// setting star
					if(PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4), 0) < 2){
						PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4), 2);
					}
				}else if(actual_time > star1_value+((star3_value-star1_value)/2)){
					gameOverDialog.Show(val, 1);
					if(level-4 >= 5){
						if(PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4), 0) < 1 && totalcoins>=1){
							PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4), 1);
							PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4), 100);
							PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins")+100);
						}
					}
					
					// setting star
					if(PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4), 0) < 2){
						PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4), 1);
					}
				}
				
			}
			
			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
			
			PlayerPrefs.Save();
			
			isRunOver = true;
			
			audio.PlayOneShot(sound_win);
		}else if(val == 2){
			// time out
			PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4), 0);
			PlayerPrefs.Save();
			
			audio.PlayOneShot(sound_fail);
			StopGameObjects(true);
			isGameOver = true;
			gameOverDialog.Show(val, 0);
			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
			isRunOver = true;
		}
		
        // An interstitial is requested after any outcome that ends the run, on Android only.
        if(isRunOver && Application.platform == RuntimePlatform.Android) {
            Chartboost.CBBinding.showInterstitial("schoolbusparking");
            Debug.Log("*** Chartboost Interstitial() Called  ");
        }
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Forwards Update to the game-over dialog while it is shown. Escape acts as the pause button
	/// until game over.
	/// </summary>
	private void Update (){
		if(gameOverDialog.isShown){
			gameOverDialog.Update();
		}
		
		if((!isGameOver) && (Input.GetKeyDown(KeyCode.Escape))) {
			MainMenu_Button_Pause_OnClick();
		}
	}

    /// <summary>
    /// Clones the Timer template, sets the clone's duration and returns its component.
    /// </summary>
    private Timer CreateTimer (int delay_)
	{
		GameObject timerObj = (GameObject)Instantiate (prefab_timer, Vector3.zero, Quaternion.identity);
		Timer timer = (Timer) timerObj.GetComponent ("Timer");
		timer.SetTimeDuration (delay_);
		
		return timer;
	}

    private GameTimer CreateGameTimer (int delay_)
	{
		GameObject timerObj = (GameObject)Instantiate (prefab_game_timer, Vector3.zero, Quaternion.identity);
		GameTimer timer = (GameTimer) timerObj.GetComponent ("GameTimer");
		timer.SetTimeDuration (delay_);
		
		return timer;
	}
	
	/// <summary>
	/// Immediate-mode GUI draws later calls on top. Each open dialog is drawn over a full-screen
	/// translucent texture in this order, with the unlock and hint panels last.
	/// </summary>
	private void OnGUI() {
		gameGUI.OnGUI();
		
		
		GUI.skin = skin_font;
		
		// Cash and coin totals are redrawn every GUI pass, so changes show at once.
		GUI.Label(new Rect(Utils.getX(85), Utils.getY(48), 200,100), string.Empty + totalcash);
		GUI.Label(new Rect(Utils.getX(85), Utils.getY(110), 200,100), string.Empty + totalcoins);
		
		if(lifebar.IsActive()){
			GUI.depth = 1;
		}
		
		
		if(gameOverDialog.isShown){
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), bg_transparent);
			gameOverDialog.OnGUI();	
		}
		
		if(pauseDialog.isShown){
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), bg_transparent);
			pauseDialog.OnGUI();	
		}
		
		if(exitDialog.isShown){
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), bg_transparent);
			exitDialog.OnGUI();	
		}
		
		if(restartDialog.isShown){
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), bg_transparent);
			restartDialog.OnGUI();	
		}
		
		
		/* unlock car dialog */
		if(unlockCarDialog != null){
			if(unlockCarDialog.isShown){
				unlockCarDialog.OnGUI();
			}else if(showUnlockDialog > 0){
				GUI_CarUnlock();
			}
		}
		
		if(showHintDialog){	
			GUI_CarHint();
		}
	}
	
	/* Car Hint Dialog Code */
	private void LoadHintDialog(){
		
		texture_Car = null;
		skin_font_hint = (GUISkin) Resources.Load("GUISkins/Hint/Skin_Font", typeof(GUISkin));
		skin_font_hint.label.fontSize = (int)Utils.getX(20);
		int i = Application.loadedLevel-4;
		int selected_car = int.Parse(selectedCar.name[selectedCar.name.Length-1].ToString());
		
		// A car numbered below 2 on level index 5 to 9 gets the bus2 hint; a car below 3 on index
		// 10 and up gets bus3.
		if(selected_car < 2 && i > 4 && i <= 9){
			texture_Car =  Resources.Load("Help/bus2", typeof(Texture2D)) as Texture2D;
			showHintDialog = true;
		}else if(selected_car < 3 && i > 9){
			texture_Car =  Resources.Load("Help/bus3", typeof(Texture2D)) as Texture2D;		
			showHintDialog = true;
		}
		
		
		if(showHintDialog){
			
			button_Ok = (GUISkin) Resources.Load("GUISkins/Hint/CarHint/Button_Ok", typeof(GUISkin));
			button_GetIt = (GUISkin) Resources.Load("GUISkins/Hint/CarHint/Button_GetIt", typeof(GUISkin));
			
			texture_dialog_carHint = (Texture2D) Resources.Load("Help/dialog_can_hint", typeof(Texture2D));

			// The game stays paused, and the label intro starts only after the hint's Ok button.
			PauseGame();
			PlayerPrefs.SetInt("level_play_count"+level, 0);
			
			
		}else{
			// The label is placed at x 0.2 and tweened; the tween's completion calls f1, which
			// resumes the game.
			PauseGame();
		
			float x_pos = 0.2f;
			label.transform.localPosition = new Vector3(x_pos,label.transform.localPosition.y,label.transform.localPosition.z);
			iTween.MoveTo(label,iTween.Hash("x", Utils.getX(x_pos),"easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", gameObject));
		}
	}
	
	private void loadCarUnlockDialog(){
		// An empty name from checkCarUnlock loads the next scene. Otherwise the price, car texture
		// and car index come from the checkCarUnlock_ preferences.
		if((unlockedName = CarSelectionSceneScript.checkCarUnlock(PlayerPrefs.GetInt("cash"), PlayerPrefs.GetInt("coins"))) != string.Empty){
			showUnlockDialog = 1;
			
			texture_dialog_carUnlock = (Texture2D) Resources.Load("Help/dialog_can_unlock", typeof(Texture2D));	
			texture_dialog_useit = (Texture2D) Resources.Load("Help/dialog_useit", typeof(Texture2D));
			
			button_UnlockIt = (GUISkin) Resources.Load("GUISkins/Hint/CarUnlock/Button_UnlockIt", typeof(GUISkin));
			button_Dismiss = (GUISkin) Resources.Load("GUISkins/Hint/CarUnlock/Button_Dismiss", typeof(GUISkin));
			button_UseIt = (GUISkin) Resources.Load("GUISkins/Hint/CarUnlock/Button_UseIt", typeof(GUISkin));
			button_Later = (GUISkin) Resources.Load("GUISkins/Hint/CarUnlock/Button_Later", typeof(GUISkin));
			
			texture_Car =  Resources.Load("Help/"+PlayerPrefs.GetString("checkCarUnlock_Name"), typeof(Texture2D)) as Texture2D;
			unlockedCash= PlayerPrefs.GetInt("checkCarUnlock_Cash");
			unlockedCoins= PlayerPrefs.GetInt("checkCarUnlock_Coins");
			
			unlockCarDialog = new UnlockCarDialog();
			unlockCarDialog.UnlockCar_Yes_OnClick +=new UnlockCarDialog.OnClickEvent(UnlockCar_Yes_OnClick);
			unlockCarDialog.UnlockCar_No_OnClick +=new UnlockCarDialog.OnClickEvent(UnlockCar_No_OnClick);
		}else{
			Application.LoadLevel(Application.loadedLevel+1);
		}		
	}
	
	/// <summary>
	/// Pays for the car: subtracts the stored price, clamps each total at 0 before saving, marks
	/// the car owned under two keys and switches the panel to state 2.
	/// </summary>
	public void UnlockCar_Yes_OnClick(){
		audio.PlayOneShot(sound_coinMixer);
		
		PlayerPrefs.SetInt(unlockedName, 1);
		totalcash = PlayerPrefs.GetInt("cash") - unlockedCash;
		totalcoins = PlayerPrefs.GetInt("coins") - unlockedCoins;
		PlayerPrefs.SetInt("cash", (totalcash < 0)? totalcash = 0:totalcash);
		PlayerPrefs.SetInt("coins", (totalcoins < 0)? totalcoins = 0:totalcoins);
	
		PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("checkCarUnlock_car"), 1);
		
		showUnlockDialog = 2;		
		PlayerPrefs.Save();
		unlockCarDialog.Hide();
	}
	
	public void UnlockCar_No_OnClick(){
		// showUnlockDialog stays 1, so OnGUI shows the offer panel again.
		unlockCarDialog.Hide();
		Play_ButtonClickSound();
	}
	
	/// <summary>
	/// Each panel is centred: its drawn width is the scaled texture width, and x is half the screen
	/// minus half that width.
	/// </summary>
	private void GUI_CarUnlock() {
		float x_pos = (Screen.width/2)-(Utils.getX(texture_dialog_carUnlock.width)/2);
		float y_pos = (Screen.height/2)-(Utils.getY(texture_dialog_carUnlock.height)/2);

		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), bg_transparent);
		
		if(showUnlockDialog == 1){
			GUI.DrawTexture(new Rect(x_pos,y_pos, Utils.getX(texture_dialog_carUnlock.width), Utils.getY(texture_dialog_carUnlock.height)), texture_dialog_carUnlock);
			GUI.DrawTexture(new Rect(x_pos+Utils.getX(80), y_pos+Utils.getY(75), Utils.getX(texture_Car.width), Utils.getY(texture_Car.height)), texture_Car);
			
			/* Close / Dismiss */
			GUI.skin = button_Dismiss;		
	        // Dismiss in either state moves on to the next scene without buying.
	        if(GUI.Button(new Rect(x_pos+Utils.getX(285), y_pos+Utils.getY(238), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), string.Empty)){ 
	            Play_ButtonClickSound();
				Application.LoadLevel(Application.loadedLevel+1);
	        }
			
			/* Unlock Car Dialog */
			GUI.skin = button_UnlockIt;
	        if(GUI.Button(new Rect(x_pos+Utils.getX(80), y_pos+Utils.getY(238), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), string.Empty)){ 
	            Play_ButtonClickSound();
				showHintDialog = false;
				unlockCarDialog.Show();
	        }
			
			/* Set Label */
			GUI.skin = skin_font_hint;
			skin_font_hint.label.normal.textColor = Color.yellow;		
			GUI.Label(new Rect(x_pos+Utils.getX(303), y_pos+Utils.getY(140), 200,100), unlockedCash+string.Empty);
			GUI.Label(new Rect(x_pos+Utils.getX(303), y_pos+Utils.getY(100), 200,100), unlockedCoins+string.Empty);
		}else if(showUnlockDialog == 2){
			GUI.DrawTexture(new Rect(x_pos,y_pos, Utils.getX(texture_dialog_useit.width), Utils.getY(texture_dialog_useit.height)), texture_dialog_useit);
			
			/* Close / Dismiss */
			GUI.skin = button_Dismiss;		
	        if(GUI.Button(new Rect(x_pos+Utils.getX(283), y_pos+Utils.getY(240), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), string.Empty)){ 
	            Play_ButtonClickSound();
				Application.LoadLevel(Application.loadedLevel+1);
	        }
			
			/* Unlock Car Dialog */
			GUI.skin = button_UseIt;
	        // Copies the unlocked car's stored settings into the active car preferences, so the
	        // next scene loads with that car.
	        if(GUI.Button(new Rect(x_pos+Utils.getX(90), y_pos+Utils.getY(240), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), string.Empty)){ 
	            Play_ButtonClickSound();
				showHintDialog = false;
				
				Debug.Log(PlayerPrefs.GetInt("checkCarUnlock_car"));
				PlayerPrefs.SetString("selected_car", PlayerPrefs.GetString("checkCarUnlock_selected_car"));
				
				PlayerPrefs.SetInt("steer", PlayerPrefs.GetInt("checkCarUnlock_steer"));
				PlayerPrefs.SetInt("engine", PlayerPrefs.GetInt("checkCarUnlock_engine"));
				PlayerPrefs.SetInt("carscore", PlayerPrefs.GetInt("checkCarUnlock_carscore"));
				PlayerPrefs.SetInt("fourwheeldrive", PlayerPrefs.GetInt("checkCarUnlock_fourwheeldrive"));
				PlayerPrefs.Save();
				
				Application.LoadLevel(Application.loadedLevel+1);
	        }
		
		}
	}
	
	private void GUI_CarHint() {
		float x_pos = (Screen.width/2)-(Utils.getX(texture_dialog_carHint.width)/2);
		float y_pos = (Screen.height/2)-(Utils.getY(texture_dialog_carHint.height)/2);
		
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), bg_transparent);
		
		GUI.DrawTexture(new Rect(x_pos,y_pos, Utils.getX(texture_dialog_carHint.width), Utils.getY(texture_dialog_carHint.height)), texture_dialog_carHint);
		GUI.DrawTexture(new Rect(x_pos+Utils.getX(100), y_pos+Utils.getY(110), Utils.getX(texture_Car.width), Utils.getY(texture_Car.height)), texture_Car);
		
		/* Ok / Cancel */
		GUI.skin = button_Ok;		
        // Ok clears both panels and starts the same label tween as the no-hint path, which leads
        // to f1.
        if(GUI.Button(new Rect(Screen.width/2-Utils.getX(button_Ok.button.active.background.width)/2, y_pos+Utils.getY(220), Utils.getX(button_Ok.button.active.background.width), Utils.getY(button_Ok.button.active.background.height)), string.Empty)){ 
            Play_ButtonClickSound();
			showHintDialog = false;
			showUnlockDialog = 0;
			iTween.MoveTo(label,iTween.Hash("x", Utils.getX(0.2f),"easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", gameObject));
        }
	
	}
	
	/// <summary>
	/// Shared by every button handler; it plays through the AudioSource added in Start.
	/// </summary>
	private void Play_ButtonClickSound(){
		audio.PlayOneShot(sound_touch);
	}
}
