/*
 * Plays scene 2, the car choice, the way a user does: prefs are set with "pref" lines before
 * "scene 2", buttons are tapped at the centre of their last drawing, and each check reads the
 * drawings, the saved prefs or the loaded scene. Most tests go through the screen's buttons and
 * dialogs. The last two call the static checkCarUnlock directly and read the checkCarUnlock_ prefs
 * it writes. From the numbers used, bus2 costs 31000 cash and no coins, and bus3 is affordable
 * with 70000 cash and 1200 coins but not with 1199 coins.
 */
using UnityEngine;
using Xunit;

public class CarChoiceTests : Game {
	[Fact]
	public void BrowsingShowsTheNextCarItsGrowingBarsItsLockAndThePrices () {
		Run ("pref cash 1234", "pref coins 56", "scene 2");
		// The first car shows no lock without any car pref; after Next its model bus1 is gone and
		// bus2 is in the scene.
		Assert.False (Shows ("texture_lock"));
		Tap ("skin_button_next");
		Assert.Null (Find ("bus1"));
		Assert.NotNull (Find ("bus2"));
		// The steering bar widens over time: after 1.2 s it must be 18 * 164 / 50 = 59.04 pixels,
		// checked to two decimals.
		float start = Engine.Drawn.Find (d => d.name == "bar_steering").rect.width;
		Run ("wait 1.2");
		float grown = Engine.Drawn.Find (d => d.name == "bar_steering").rect.width;
		Assert.True (start < grown);
		Assert.Equal (18 * 164 / 50f, grown, 2);
		Assert.True (Shows ("texture_lock") && Button ("skin_tapToUnlock") != null);
		// The price keeps its leading space, " 31000", while the balances 1234 and 56 are drawn as
		// set.
		Assert.Contains (Engine.Drawn, d => d.text == " 31000");
		Assert.Contains (Engine.Drawn, d => d.text == "1234");
		Assert.Contains (Engine.Drawn, d => d.text == "56");
		Tap ("skin_button_prev");
		Assert.False (Shows ("texture_lock"));
	}

	[Fact]
	public void UnlockingACarPaysBothPricesAndSavesIt () {
		// With 40000 cash and no coins, unlocking bus2 leaves 40000 - 31000 = 9000 cash and 0
		// coins, and car2 is saved as 1.
		Run ("pref cash 40000", "scene 2");
		Tap ("skin_button_next");
		Tap ("skin_tapToUnlock");
		Assert.True (Shows ("Dialogs/Dialog_Unlock_Car"));
		Tap ("GUISkins/Game Play/Button_Yes");
		Assert.Equal (1, Pref ("car2"));
		Assert.Equal (9000, Pref ("cash"));
		Assert.Equal (0, Pref ("coins"));
		Assert.False (Shows ("texture_lock") || Shows ("Dialogs/Dialog_Unlock_Car"));
	}

	[Fact]
	public void UnlockShortOfCashShowsTheCashDialogEvenWhenCoinsAreShortAndShortOfCoinsTheCoinsDialog () {
		// With no cash pref, Play on the locked bus3 opens the unlock dialog and No closes it; Yes
		// then shows only the cash dialog, although the coins are short too.
		Run ("scene 2");
		Tap ("skin_button_next");
		Tap ("skin_button_next");
		Tap ("skin_button_play");
		Tap ("GUISkins/Game Play/Button_No");
		Assert.False (Shows ("Dialogs/Dialog_Unlock_Car"));
		Tap ("skin_button_play");
		Tap ("GUISkins/Game Play/Button_Yes");
		Assert.True (Shows ("Dialogs/Dialog_Not_Enough_Cash"));
		Assert.False (Shows ("Dialogs/Dialog_NoCoins"));
		Tap ("GUISkins/Selection Screens/Button_Ok");
		Assert.False (Shows ("Dialogs/Dialog_Not_Enough_Cash"));

		// With 80000 cash the cash check passes, so the missing coins bring up the no-coins
		// dialog; Get More Coins loads scene 3 and pays nothing.
		Run ("pref cash 80000", "scene 2");
		Tap ("skin_button_next");
		Tap ("skin_button_next");
		Tap ("skin_tapToUnlock");
		Tap ("GUISkins/Game Play/Button_Yes");
		Assert.True (Shows ("Dialogs/Dialog_NoCoins"));
		Tap ("GUISkins/Selection Screens/Button_Later");
		Assert.False (Shows ("Dialogs/Dialog_NoCoins"));
		Tap ("skin_tapToUnlock");
		Tap ("GUISkins/Game Play/Button_Yes");
		Tap ("GUISkins/Selection Screens/Button_GetMoreCoins");
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (0, Pref ("car3"));
		Assert.Equal (80000, Pref ("cash"));
	}

	[Fact]
	public void PlayingAnUnlockedCarSavesItAndLoadsTheChosenLevel () {
		// bus1's stats are saved as steer 20, engine 22, carscore 250 and fourwheeldrive 0 before
		// scene 5 loads.
		Choose (5);
		Assert.Equal ("bus1", PlayerPrefs.GetString ("selected_car"));
		Assert.Equal (new[] { 20, 22, 250, 0 }, new[] { Pref ("steer"), Pref ("engine"), Pref ("carscore"), Pref ("fourwheeldrive") });
		Assert.Equal (5, Application.loadedLevel);
	}

	[Fact]
	public void BackAndEscapeLeaveForTheLevelChoice () {
		Run ("scene 2");
		Tap ("skin_button_back");
		Assert.Equal (1, Application.loadedLevel);
		Run ("scene 2", "key escape");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void CheckCarUnlockSuggestsTheAffordableLockedCarWithItsDetails () {
		Run ("scene 2");
		// 40000 cash covers only bus2, so its name, prices, car number and stats go to the
		// checkCarUnlock_ prefs.
		Assert.Equal ("bus2", CarSelectionSceneScript.checkCarUnlock (40000, 0));
		Assert.Equal ("bus2", PlayerPrefs.GetString ("checkCarUnlock_selected_car"));
		Assert.Equal (new[] { 31000, 0, 2, 23, 35, 500, 0 }, new[] { Pref ("checkCarUnlock_Cash"), Pref ("checkCarUnlock_Coins"), Pref ("checkCarUnlock_car"), Pref ("checkCarUnlock_steer"), Pref ("checkCarUnlock_engine"), Pref ("checkCarUnlock_carscore"), Pref ("checkCarUnlock_fourwheeldrive") });
	}

	[Fact]
	public void CheckCarUnlockTakesThePriciestSkipsUnlockedCarsAndClearsAStaleSuggestion () {
		Run ("scene 2");
		// bus3 wins when both cars are affordable, one coin less drops back to bus2, and an
		// unlocked car3 is skipped.
		Assert.Equal ("bus3", CarSelectionSceneScript.checkCarUnlock (70000, 1200));
		Assert.Equal ("bus2", CarSelectionSceneScript.checkCarUnlock (70000, 1199));
		Run ("pref car3 1");
		Assert.Equal ("bus2", CarSelectionSceneScript.checkCarUnlock (70000, 1200));
		// 30999 is one short of bus2's 31000, so nothing is suggested and the stored suggestion
		// reads as empty and 0.
		Assert.Equal ("", CarSelectionSceneScript.checkCarUnlock (30999, 5000));
		Assert.Equal ("", PlayerPrefs.GetString ("checkCarUnlock_Name"));
		Assert.Equal (0, Pref ("checkCarUnlock_Cash"));
		Assert.Equal (0, Pref ("checkCarUnlock_Coins"));
	}
}
