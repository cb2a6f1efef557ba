/*
 * Runs the car selection screen. Start fills static per-car tables (prices, handling stats, score
 * values) indexed by car position, shows only the first car model and reads the player's cash and
 * coin totals from PlayerPrefs. OnGUI draws animated stat bars, next and previous buttons that
 * swap the active car model, back and play buttons, and the totals and prices. Ownership is stored
 * as PlayerPrefs "car" + (index + 1); a locked car sends the play or tap-to-unlock button to an
 * unlock dialog whose Yes handler either spends cash and coins or opens a shortfall dialog. The
 * static checkCarUnlock reads the same tables, so it needs Start to have run first.
 */
using UnityEngine;

public class CarSelectionSceneScript : MonoBehaviour {
	public GUISkin skin_button_buycash;
	public GUISkin skin_button_buycoins;
	public GUISkin skin_button_next;
	public GUISkin skin_button_prev;
	public GUISkin skin_button_back;
	public GUISkin skin_button_play;
	public GUISkin skin_tapToUnlock;
	
	public Texture2D box_coins;
	public Texture2D box_cash;
	public Texture2D box_specs;
	public Texture2D bar_steering;
	public Texture2D bar_engine;
	public Texture2D bar_steering_back;
	public Texture2D bar_engine_back;
	public Texture2D texture_lockedStrip;
	public Texture2D texture_lock;
	public Texture2D texture_carselect;
	public Texture2D texture_background;
	
	public GameObject[] cars;

	/// <summary>
	/// Static per-car tables, all indexed by car position (0 is the first car); Start allocates and
	/// fills them, and checkCarUnlock reads them from other code.
	/// </summary>
	public static int[] cashValues;
	public static int[] coinValues;
	
	public static int[] carScoreValues;
	
	public static int[] carSteerValues;
	public static int[] carEngineValues;
	
	public static int[] steerValues;
	public static int[] engineValues;
	public static int[] isFourWheelDrive;
	
	private int currentIndex;
	private int previousIndex;

	private float oldSteerValue;
	private float oldEngineValue;

	private int totalCoins;
	private int totalCash;

	/// <summary>
	/// enableGUI is copied into GUI.enabled each OnGUI pass, so setting it false greys out every
	/// main-screen button while a dialog is open.
	/// </summary>
	private int dialogIndex;
	
	private bool isCurrentCarLocked;
	private bool enableGUI;
	
	private NoCoinsDialog noCoinsDialog;
	private NotEnoughCashDialog notEnoughCashDialog;
	private NotEnoughCoinsDialog notEnoughCoinsDialog;
	private UnlockCarDialog unlockCarDialog;

	private Timer timer;

	public GameObject texture_loading;
	public GameObject texture_loading2;
	
	public AudioClip sound_touch;
	public AudioClip sound_carselect;
	
	/// <summary>
	/// Set on the first OnGUI pass after the play button activates texture_loading2.
	/// </summary>
	private bool hasNewLevelLoaded;
	
	/// <summary>
	/// Searches from index 2 down to 1 for the highest car the given cash and coins can pay for and
	/// that is not yet owned; index 0 is never considered. Example: cash 75000, coins 1500 and car3
	/// not owned returns "bus3"; cash 40000 and coins 0 fail index 2 on cash, then pass index 1
	/// (31000 cash, 0 coins) and return "bus2" if car2 is not owned. Returns an empty string when
	/// nothing matches.
	/// </summary>
	public static string checkCarUnlock (int cash, int coins){
		string str = string.Empty;
		
		// Clears the result keys first, so a call that finds no car leaves no stale name or cash
		// from an earlier match.
		PlayerPrefs.SetString ("checkCarUnlock_Name", string.Empty);
		PlayerPrefs.SetInt ("checkCarUnlock_Cash", 0);
		PlayerPrefs.SetString ("checkCarUnlock_Coins", string.Empty);		
		for(int i = 2; i > 0; i--){
			// A missing "car" key reads as 0, so a car with no saved flag counts as not owned.
			if(cash >= CarSelectionSceneScript.cashValues[i] && coins >= CarSelectionSceneScript.coinValues[i] && PlayerPrefs.GetInt("car"+(i+1)) < 1){
				str = ("bus" + (i+1));
				PlayerPrefs.SetString ("checkCarUnlock_Name", str);
				PlayerPrefs.SetInt ("checkCarUnlock_Cash", CarSelectionSceneScript.cashValues[i]);
				PlayerPrefs.SetInt ("checkCarUnlock_Coins", CarSelectionSceneScript.coinValues[i]);
				PlayerPrefs.SetInt ("checkCarUnlock_car", i+1);
				PlayerPrefs.SetString ("checkCarUnlock_selected_car", str);
				PlayerPrefs.SetInt("checkCarUnlock_steer", CarSelectionSceneScript.steerValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_engine", CarSelectionSceneScript.engineValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_carscore", CarSelectionSceneScript.carScoreValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_fourwheeldrive", CarSelectionSceneScript.isFourWheelDrive[i]);
				PlayerPrefs.Save();
				break;
			}
		}
		
		PlayerPrefs.Save();
		
		return str;
	}
	
	// Use this for initialization
	void Start () {
		LeadBoltWrapper.LoadAlert();
		
		InitializeDialogs();
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		oldSteerValue = oldEngineValue = 0;

		// The first car is always marked owned, so the player always has a playable car.
		PlayerPrefs.SetInt ("car1", 1);
		PlayerPrefs.Save ();	
		
		isCurrentCarLocked = false;

		timer = (Timer)GameObject.Find("Timer").GetComponent("Timer");
		timer.Start();
		
		// Only one car model is active at a time; the next and previous handlers keep this by
		// switching the old model off and the new one on.
		for(int i = 0; i < cars.Length; i++){
			cars[i].SetActive(false);
		}
		cars[0].SetActive(true);
		
		currentIndex = previousIndex = 0;
		
		int len = 3;
		
		cashValues = new int[len];
		coinValues = new int[len];

		carScoreValues = new int[len];
		
		steerValues = new int[len];
		engineValues = new int[len];
		
		carSteerValues = new int[len];
		carEngineValues = new int[len];

		// These are working copies; they are written back to PlayerPrefs only when a car is
		// bought.
		totalCash = PlayerPrefs.GetInt("cash");
		totalCoins = PlayerPrefs.GetInt("coins");
		
		cashValues[0] = 0;
		cashValues[1] = 31000;
		cashValues[2] = 70000;
		
		coinValues[0] = 0;
		coinValues[1] = 0;
		coinValues[2] = 1200;
		
		steerValues[0] = 20;
		steerValues[1] = 23;
		steerValues[2] = 28;
		
		engineValues[0] = 22;
		engineValues[1] = 35;
		engineValues[2] = 40;
		
		carScoreValues[0] = 250;
		carScoreValues[1] = 500;
		carScoreValues[2] = 1000;

		carSteerValues[0] = 15;
		carSteerValues[1] = 18;
		carSteerValues[2] = 20;
		
		carEngineValues[0] = 10;
		carEngineValues[1] = 15;
		carEngineValues[2] = 60;

		isFourWheelDrive = new int[] { 0, 0, 0, 1 };

		// Scales the label font with Utils.getY so text keeps the same share of the screen height.
		skin_button_play.label.fontSize = (int)Utils.getY (22);
		skin_button_play.label.fontStyle = FontStyle.Normal;
		skin_button_back.label.fontSize = (int)Utils.getY (22);
		skin_button_back.label.fontStyle = FontStyle.Normal;
		
        enableGUI = true;
		texture_loading2.SetActive(false);
    }
	
	private void InitializeDialogs () {
		noCoinsDialog = new NoCoinsDialog();
		noCoinsDialog.NoCoins_Button_Later_OnClick += new NoCoinsDialog.OnClickEvent (NoCoins_Button_Later_OnClick);
		noCoinsDialog.NoCoins_Button_Morecoins_OnClick += new NoCoinsDialog.OnClickEvent (NoCoins_Button_Morecoins_OnClick);

		notEnoughCashDialog = new NotEnoughCashDialog();
		// The cash shortfall dialog's OK button reuses the handler that re-enables the main GUI.
		notEnoughCashDialog.NoCash_Button_Ok_OnClick += new NotEnoughCashDialog.OnClickEvent (NoCoins_Button_Later_OnClick);
		
		notEnoughCoinsDialog = new NotEnoughCoinsDialog();
		
		unlockCarDialog = new UnlockCarDialog();
		unlockCarDialog.UnlockCar_Yes_OnClick += new UnlockCarDialog.OnClickEvent (UnlockCar_Yes_OnClick);
		unlockCarDialog.UnlockCar_No_OnClick += new UnlockCarDialog.OnClickEvent (UnlockCar_No_OnClick);
	}

	private void NoCoins_Button_Morecoins_OnClick() {
		Play_ButtonClickSound ();
		enableGUI = true;
		texture_loading.SetActive (true);
		Application.LoadLevel (3);
	}

	private void NoCoins_Button_Later_OnClick () {
		Play_ButtonClickSound ();
		
		noCoinsDialog.Hide ();
		
		enableGUI = true;
	}
	
	/// <summary>
	/// Re-checks affordability for the car currently shown. On success it saves the ownership flag,
	/// deducts the price and saves the new totals. On failure it hides this dialog and opens the
	/// cash dialog if cash is short, otherwise the coins dialog; enableGUI stays false until that
	/// dialog's handler runs.
	/// </summary>
	private void UnlockCar_Yes_OnClick () {
		Play_ButtonClickSound ();
		
		if (totalCash >= CarSelectionSceneScript.cashValues [currentIndex] && totalCoins >= CarSelectionSceneScript.coinValues [currentIndex]) {		
			PlayerPrefs.SetInt("car" + (currentIndex+1), 1);
			
			isCurrentCarLocked = false;
			
			unlockCarDialog.Hide ();

			enableGUI = true;

			totalCash -= CarSelectionSceneScript.cashValues[currentIndex];
			totalCoins -= CarSelectionSceneScript.coinValues[currentIndex];

			// The stored totals are never written below zero.
			PlayerPrefs.SetInt("cash", totalCash >= 0 ? totalCash : 0);
			PlayerPrefs.SetInt("coins", totalCoins >= 0 ? totalCoins : 0);

			PlayerPrefs.Save ();
		} else {
			unlockCarDialog.Hide();
			
			if (totalCash < CarSelectionSceneScript.cashValues[currentIndex]) {
				notEnoughCashDialog.Show ();
			} else if (totalCoins < CarSelectionSceneScript.coinValues[currentIndex]) {
				noCoinsDialog.Show ();
			}
		}
	}
	
	private void UnlockCar_No_OnClick () {
		Play_ButtonClickSound ();
		
		unlockCarDialog.Hide();
		enableGUI = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Escape, which Unity also reports for the Android back key, leaves the scene the same way
		// as the back button.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			texture_loading.SetActive (true);
			Application.LoadLevel (1);
		}
	}

	void OnGUI() {
		// Once play has shown texture_loading2, nothing else on this screen is drawn.
		if (texture_loading2.activeSelf && !hasNewLevelLoaded) {
			hasNewLevelLoaded = true;
		} else if (!texture_loading2.activeSelf) {
			GUI.enabled = enableGUI;
			
			// Mathf.Lerp clamps its t argument to the range 0 to 1, so each bar grows from its old
			// width to the new car's width over the first second after timer.reset.
			GUI.DrawTexture (new Rect (Utils.getX (75), Utils.getY (140), Mathf.Lerp (oldSteerValue, CarSelectionSceneScript.carSteerValues [currentIndex] * Utils.getX (bar_steering.width + 100) / 50, timer.GetElapsedSeconds ()), Utils.getY (bar_steering.height - 2)), bar_steering);
			GUI.DrawTexture (new Rect (Utils.getX (75), Utils.getY (200), Mathf.Lerp (oldEngineValue, CarSelectionSceneScript.carEngineValues [currentIndex] * Utils.getX (bar_steering.width + 5) / 100, timer.GetElapsedSeconds ()), Utils.getY (bar_steering.height)), bar_steering);

			if (isCurrentCarLocked) {
				GUI.DrawTexture (new Rect (Utils.getX (480), Utils.getY (250), Utils.getX (texture_lock.width), Utils.getY (texture_lock.height)), texture_lock);
				
				GUI.skin = skin_tapToUnlock;
				if (GUI.Button (new Rect (Screen.width / 2 - Utils.getX (skin_tapToUnlock.button.normal.background.width) / 2 + Utils.getX (115), Screen.height - Utils.getY (325), Utils.getX (skin_tapToUnlock.button.normal.background.width), Utils.getY (skin_tapToUnlock.button.normal.background.height)), "")) {
					Play_ButtonClickSound ();
					
					enableGUI = false;
					
					unlockCarDialog.Show ();
				}
			}
			
			// The next button is hidden on the last car and the previous button on the first, so
			// currentIndex stays within the bounds of cars.
			if (currentIndex != cars.Length - 1) {
				GUI.skin = skin_button_next;
				if (GUI.Button (new Rect (Utils.getX (720), Utils.getY (270), Utils.getX (skin_button_next.button.normal.background.width), Utils.getY (skin_button_next.button.normal.background.height)), "")) {
					Play_ButtonClickSound ();
					
					timer.reset();
					
					// The old widths are saved before the index changes, so the bars animate from
					// the previous car's values.
					oldSteerValue = CarSelectionSceneScript.carSteerValues [currentIndex] * Utils.getX (bar_steering.width) / 100;
					oldEngineValue = CarSelectionSceneScript.carEngineValues [currentIndex] * Utils.getX (bar_steering.width) / 100;

					previousIndex = currentIndex;
					currentIndex ++;
					cars [currentIndex].SetActive (true);
					cars [previousIndex].SetActive (false);
					
					isCurrentCarLocked = false;
					
					// The lock state is recomputed from PlayerPrefs each time the shown car
					// changes.
					if (PlayerPrefs.GetInt("car" + (currentIndex+1), 0) == 0) {
						isCurrentCarLocked = true;
					}
				}
			}
			
			if (currentIndex != 0) {
				GUI.skin = skin_button_prev;
				if (GUI.Button (new Rect (Utils.getX (250), Utils.getY (270), Utils.getX (skin_button_prev.button.normal.background.width), Utils.getY (skin_button_prev.button.normal.background.height)), "")) {
					Play_ButtonClickSound ();
					
					timer.reset ();
					
					oldSteerValue = CarSelectionSceneScript.carSteerValues [currentIndex] * Utils.getX (bar_steering.width) / 100;
					oldEngineValue = CarSelectionSceneScript.carEngineValues [currentIndex] * Utils.getX (bar_steering.width) / 100;

					previousIndex = currentIndex;
					currentIndex --;
					cars [currentIndex].SetActive (true);
					cars [previousIndex].SetActive (false);
					
					isCurrentCarLocked = false;
					
					if (PlayerPrefs.GetInt("car" + (currentIndex+1), 0) == 0) {
						isCurrentCarLocked = true;
					}
				}
			}
			
			GUI.skin = skin_button_back;
			if (GUI.Button (new Rect (Utils.getX (350), Screen.height - Utils.getY (89), Utils.getX (skin_button_back.button.normal.background.width), Utils.getY (skin_button_back.button.normal.background.height)), "")) {
				Play_ButtonClickSound ();
				texture_loading.SetActive (true);
				Application.LoadLevel (1);
			}
			
			GUI.skin = skin_button_play;
			if (GUI.Button (new Rect (Screen.width - Utils.getX (180), Screen.height - Utils.getY (89), Utils.getX (skin_button_play.button.normal.background.width), Utils.getY (skin_button_play.button.normal.background.height)), "")) {
				Play_ButtonClickSound ();
				
				// Analytics logging runs only in Android builds, not in the editor.
				if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
				    FlurryAgent.Instance.logEvent("selectedCar" + cars[currentIndex].name);
				}
				
				// Playing a locked car opens the unlock dialog instead of starting the game.
				if (isCurrentCarLocked) {
					enableGUI = false;
					
					unlockCarDialog.Show ();
				} else {
					// Saves the chosen car's name and stats under the keys that checkCarUnlock's
					// result keys mirror.
					PlayerPrefs.SetString("selected_car", cars[currentIndex].name);
					PlayerPrefs.SetInt("steer", CarSelectionSceneScript.steerValues[currentIndex]);
					PlayerPrefs.SetInt("engine", CarSelectionSceneScript.engineValues[currentIndex]);
					PlayerPrefs.SetInt("carscore", CarSelectionSceneScript.carScoreValues[currentIndex]);
					PlayerPrefs.SetInt("fourwheeldrive", CarSelectionSceneScript.isFourWheelDrive[currentIndex]);
					PlayerPrefs.Save();
					
					texture_loading2.SetActive(true);
				}
			}

			GUI.skin = skin_button_play;
			// Shows the player's coin and cash totals, followed by the price of the current car.
			GUI.Label (new Rect (Screen.width - Utils.getX (125), Utils.getY (150), Utils.getX (220), Utils.getY (200)), (totalCoins + string.Empty));
			GUI.Label (new Rect (Screen.width - Utils.getX (125), Utils.getY (105), Utils.getX (220), Utils.getY (200)), (totalCash + string.Empty));
			
			GUI.skin = skin_button_back;			
			GUI.Label (new Rect (Utils.getX (117), Utils.getY (267), Utils.getX (110), Utils.getY (150)), (" " + CarSelectionSceneScript.cashValues [currentIndex]));
			GUI.Label (new Rect (Utils.getX (117), Utils.getY (315), Utils.getX (190), Utils.getY (150)), (" " + CarSelectionSceneScript.coinValues [currentIndex]));
			
			// Dialogs are drawn after the screen so they appear on top; the else-if chain draws at
			// most one per frame, with the no-coins dialog first.
			if (noCoinsDialog.isShown) {
				noCoinsDialog.OnGUI ();
			} else if (notEnoughCashDialog.isShown) {
				GUI.enabled = true;
				notEnoughCashDialog.OnGUI ();
			} else if (notEnoughCoinsDialog.isShown) {
				GUI.enabled = true;
				notEnoughCoinsDialog.OnGUI ();
			} else if (unlockCarDialog.isShown) {
				GUI.enabled = true;
				unlockCarDialog.OnGUI ();
			}
		}
	}
	
	/// <summary>
	/// PlayOneShot lets rapid clicks overlap rather than cut each other off.
	/// </summary>
	void Play_ButtonClickSound () {
		audio.PlayOneShot (sound_touch);
	}
}
