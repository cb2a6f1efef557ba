/*
 * Plays races from the car choice through Choose and Race, then reads the prefs, drawings and
 * sounds the run leaves. The checks cover scores, stars, best times, unlocked levels, coin-box
 * rewards, crashes, time-outs and the pause and game-over dialogs. A finish is forced with the
 * Finish message, and collisions with touch, enter and leave lines. Scene 4 pairs with level 1 and
 * the _level0 prefs, and scene 9 with level 6 and _level5.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Game {
	/// <summary>
	/// The expected cash is built from the saved time ss + 60 * mm. That time is taken from the
	/// level's worst time, scaled by 100/60 and truncated toward zero, then added to level * 100,
	/// the life bonus and the car score, and the sum is multiplied by 10. For level 1, 1 s and car
	/// score 250: (100 + 48 + 0 + 250) * 10 = 3980.
	/// </summary>
	private static int Score (int level, int lifeBonus, int carScore) {
		int time = Pref ("ss") + 60 * Pref ("mm");
		int[] worst = { 30, 30, 30, 120, 60, 30 };
		return (level * 100 + (int)((float)(worst[level - 1] - time) / 60 * 100) + lifeBonus + carScore) * 10;
	}

	[Fact]
	public void StartShowsTheLevelLeavesOnlyTheSavedCarFollowsItAndStartsItAfterTheIntro () {
		// bus2 is picked, so bus1 and bus3 are gone; its engine sound starts only after the 4.5 s
		// intro, with the camera 10 units behind it on z.
		Choose (4, 2);
		Assert.Equal ("Names/l1", Find ("Label").GetComponent<GUITexture> ().texture.name);
		Assert.Null (Find ("bus1"));
		Assert.Null (Find ("bus3"));
		GameObject car = Find ("bus2");
		Assert.False (car.GetComponent<AudioSource> ().isPlaying);
		Run ("wait 4.5");
		Assert.True (car.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (2, Find ("Label").transform.position.x, 3);
		Assert.Equal (car.transform.position.z - 10, Find ("Main Camera").transform.position.z, 3);
		Run ("wait 2", Finish);
		Assert.Equal (2, Pref ("ss"));
	}

	[Fact]
	public void CarHintShowsFirstAndItsOkPlaysTheIntro () {
		// The bus2 hint holds back the intro: after 5 s the car is still silent, and only Ok plus
		// 4.5 s starts it.
		Choose (9);
		Assert.True (Shows ("Help/bus2"));
		Run ("wait 5");
		Assert.False (Find ("bus1").GetComponent<AudioSource> ().isPlaying);
		Tap (HintOk);
		Assert.False (Shows ("Help/dialog_can_hint"));
		Run ("wait 4.5");
		Assert.True (Find ("bus1").GetComponent<AudioSource> ().isPlaying);
	}

	[Theory]
	[InlineData (8, 1, null)]
	[InlineData (9, 1, "Help/bus2")]
	[InlineData (13, 2, null)]
	[InlineData (14, 2, "Help/bus3")]
	[InlineData (23, 3, null)]
	public void CarHintOnlyForTheLevelAndCarBands (int scene, int car, string hint) {
		Choose (scene, car);
		Assert.Equal (hint != null, Shows ("Help/dialog_can_hint"));
		Assert.True (hint == null || Shows (hint));
	}

	[Fact]
	public void PauseStopsTheCarAndItsDialogsGoBackReloadOrLeave () {
		Race (4);
		GameObject car = Find ("bus1");
		// Pause mutes the listener, stops the car sound and freezes the wheel angle; the restart
		// and exit dialogs both close on No.
		Tap (Pause);
		Assert.Equal (0, AudioListener.volume);
		Assert.False (car.GetComponent<AudioSource> ().isPlaying);
		Assert.True (Shows ("Dialogs/Dialog_Pause"));
		float wheel = car.GetComponent<Rotation> ().wheels[0].eulerAngles.x;
		Tap ("GUISkins/Game Play/Button_Restart");
		Assert.True (Shows ("Dialogs/Dialog_Restart"));
		Tap ("GUISkins/Game Play/Button_No");
		Tap ("GUISkins/Game Play/Button_Menu");
		Assert.True (Shows ("Dialogs/Dialog_Exit"));
		Tap ("GUISkins/Game Play/Button_No");
		Assert.Equal (wheel, car.GetComponent<Rotation> ().wheels[0].eulerAngles.x);
		Tap ("GUISkins/Game Play/Button_Resume");
		Assert.False (Shows ("Dialogs/Dialog_Pause"));
		Assert.True (car.GetComponent<AudioSource> ().isPlaying);

		// Escape also pauses; Restart then Yes reloads scene 4 with a new bus1, and Menu then Yes
		// loads scene 0, setting rateus and ad_flag.
		Run ("key escape");
		Tap ("GUISkins/Game Play/Button_Restart");
		Tap ("GUISkins/Game Play/Button_Yes");
		Assert.Equal (4, Application.loadedLevel);
		Assert.NotSame (car, Find ("bus1"));

		Run ("wait 4.5", "key escape");
		Tap ("GUISkins/Game Play/Button_Menu");
		Tap ("GUISkins/Game Play/Button_Yes");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (1, Pref ("rateus"));
		Assert.Equal (2, Pref ("ad_flag"));
	}

	[Fact]
	public void PauseIsIgnoredBeforeTheRaceStarts () {
		Choose (4);
		Run ("key escape");
		Tap (Pause);
		Assert.False (Shows ("Dialogs/Dialog_Pause"));
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void CrashOnALevelWithLivesEndsTheRun () {
		// With the one life that Game sets, a crash ends the run, drops life to 0 and clears the
		// saved 500.
		Run ("pref cash_level5 500");
		Race (9);
		Run ("touch Body Wall");
		Assert.True (GamePlayScript.isGameOver);
		Assert.True (Shows ("Game Over/gameover dialog"));
		Assert.True (Shows ("Game Play/lifebar"));
		Assert.Equal (0, GamePlayScript.life);
		Assert.Equal (0, Pref ("cash_level5"));
		Assert.False (Find ("bus1").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void CrashBeforeSceneNineDoesNotEndTheRun () {
		Race (4);
		Run ("touch Body Wall");
		Assert.Contains ("Sounds/crash", Engine.Sounds);
		Assert.False (GamePlayScript.isGameOver);
		Assert.False (Shows ("Game Over/gameover dialog"));
		Assert.True (Find ("bus1").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void FinishScoresUnlocksTheNextLevelSavesTheTimeAndRevealsTheStars () {
		// A 1 s finish pays Score to cash and cash_level0, unlocks level 2, saves the best time
		// and 3 stars, and reveals them with 3 sounds within 2 s.
		Race (4);
		Run ("wait 1", Finish);
		Assert.Equal (Score (1, 0, 250), Pref ("cash"));
		Assert.Equal (Score (1, 0, 250), Pref ("cash_level0"));
		Assert.Equal (2, Pref ("levels"));
		Assert.Equal (Pref ("ss"), Pref ("time_level0"));
		Assert.Equal (3, Pref ("level_star0"));
		Assert.True (Shows ("Game Over/gamecomplete dialog"));
		Run ("wait 2");
		Assert.Equal (3, Engine.Drawn.Count (d => d.name == "Game Over/texture_star1"));
		Assert.Equal (3, Engine.Sounds.Count (s => s == "Sounds/star"));
		Assert.Contains ("Sounds/win", Engine.Sounds);
	}

	[Theory]
	[InlineData (65, 2)]
	[InlineData (95, 1)]
	public void SlowerFinishesEarnFewerStarsAndLoseTimeBonus (int seconds, int stars) {
		// A time past the worst gives a negative time term: for 65 s, (int)(-35 / 60f * 100) =
		// -58, so (100 - 58 + 250) * 10 = 2920; 95 s gives 2420.
		Race (4);
		Run ("wait " + seconds, Finish);
		Assert.Equal (Score (1, 0, 250), Pref ("cash"));
		Assert.True (Pref ("cash") < 3500);
		Assert.Equal (stars, Pref ("level_star0"));
		Run ("wait 2");
		Assert.Equal (stars, Engine.Sounds.Count (s => s == "Sounds/star"));
	}

	[Fact]
	public void LevelsWithLivesAddTheLifeBonusAndTheCoinBoxPaysOnlyWhenTheCoinWasTaken () {
		// The life bonus is 25 here. Without the coin the box and coins stay 0; with it, box 3 and
		// 300 coins are saved.
		Race (9);
		Run (Finish);
		Assert.Equal (Score (6, 25, 250), Pref ("cash"));
		Assert.Equal (0, Pref ("box_level5"));
		Assert.Equal (0, Pref ("coins"));
		Race (9);
		Run ("enter Coin bus1", Finish);
		Assert.Equal (3, Pref ("box_level5"));
		Assert.Equal (300, Pref ("coins"));
		Assert.Equal (300, Pref ("coins_level5"));
	}

	[Fact]
	public void TheCoinBoxRewardOnlyGoesUpward () {
		// A 2-star finish does not replace a stored box of 2, so no coins are paid.
		Run ("pref box_level5 2");
		Race (9);
		Run ("enter Coin bus1", "wait 75", Finish);
		Assert.Equal (2, Pref ("level_star5"));
		Assert.Equal (2, Pref ("box_level5"));
		Assert.Equal (0, Pref ("coins"));
	}

	[Fact]
	public void BestTimeIsOnlyReplacedByAFasterOneAndTheUnlockedLevelNeverDrops () {
		// A 1 s finish replaces the stored 50 while levels stays 10; a stored 0 is never beaten.
		Run ("pref time_level0 50", "pref levels 10");
		Race (4);
		Run ("wait 1", Finish);
		Assert.Equal (Pref ("ss"), Pref ("time_level0"));
		Assert.Equal (10, Pref ("levels"));
		Run ("pref time_level0 0");
		Race (4);
		Run ("wait 1", Finish);
		Assert.Equal (0, Pref ("time_level0"));
	}

	[Fact]
	public void TimeOutEndsTheRunAtFourTimesTheWorstTime () {
		Run ("pref cash_level0 500");
		Race (4);
		Run ("wait 118");
		Assert.False (Shows ("Game Over/timeup dialog"));
		Run ("wait 3");
		Assert.True (Shows ("Game Over/timeup dialog"));
		Assert.Equal (0, Pref ("cash_level0"));
		Assert.Contains ("Sounds/fail", Engine.Sounds);
		Run ("key escape");
		Assert.False (Shows ("Dialogs/Dialog_Pause"));
		GameObject camera = Find ("Main Camera");
		Tap ("GUISkins/Game Play/Button_Restart_ontimeup");
		Assert.NotSame (camera, Find ("Main Camera"));
	}

	[Fact]
	public void NoTimeOutIsReportedAfterAFinish () {
		Race (4);
		Run (Finish, "wait 121");
		Assert.True (Shows ("Game Over/gamecomplete dialog"));
		Assert.DoesNotContain ("Sounds/fail", Engine.Sounds);
	}

	[Fact]
	public void GameOverDialogRestartsGoesOnOrLeaves () {
		Race (4);
		Run (Finish);
		GameObject camera = Find ("Main Camera");
		// Restart reloads scene 4 with a new camera and clears isGameOver; Next loads scene 5 and
		// Menu_comp loads scene 0.
		Tap ("GUISkins/Game Play/Button_Restart_onpause");
		Assert.Equal (4, Application.loadedLevel);
		Assert.NotSame (camera, Find ("Main Camera"));
		Assert.False (GamePlayScript.isGameOver);
		Run ("wait 4.5", Finish);
		Tap ("GUISkins/Game Play/Button_Next");
		Assert.Equal (5, Application.loadedLevel);
		Run ("wait 4.5", Finish);
		Tap ("GUISkins/Game Play/Button_Menu_comp");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void TheLastLevelHasNoNextButton () {
		Race (23, 3);
		Run (Finish);
		Assert.True (Shows ("Game Over/gamecomplete dialog"));
		Assert.Null (Button ("GUISkins/Game Play/Button_Next"));
	}

	[Fact]
	public void AfterAWinTheAffordableCarIsOfferedBoughtFromTheSavedBalancesAndUsed () {
		// The box adds 300 coins to the 500, making 800; buying bus2 then costs 31000 cash only,
		// and Use It loads scene 10 with bus2.
		Run ("pref cash 50000", "pref coins 500");
		Race (9);
		Run ("enter Coin bus1", Finish);
		int cash = Pref ("cash");
		Tap ("GUISkins/Game Play/Button_Next");
		Assert.True (Shows ("Help/dialog_can_unlock"));
		Tap ("GUISkins/Hint/CarUnlock/Button_UnlockIt");
		Tap ("GUISkins/Game Play/Button_Yes");
		Assert.Equal (800, Pref ("coins"));
		Assert.Equal (cash - 31000, Pref ("cash"));
		Assert.Equal (1, Pref ("car2"));
		Tap ("GUISkins/Hint/CarUnlock/Button_UseIt");
		Assert.Equal (10, Application.loadedLevel);
		Assert.Equal ("bus2", PlayerPrefs.GetString ("selected_car"));
		Assert.NotNull (Find ("bus2"));
	}

	[Fact]
	public void DismissingTheCarOfferGoesOnWithoutBuying () {
		Run ("pref cash 50000");
		Race (4);
		Run (Finish);
		Tap ("GUISkins/Game Play/Button_Next");
		Tap ("GUISkins/Hint/CarUnlock/Button_Dismiss");
		Assert.Equal (5, Application.loadedLevel);
		Assert.Equal (0, Pref ("car2"));
	}

	[Fact]
	public void TheCoinSpinsIsTakenOnTriggerAndShrinksAway () {
		Run ("pref sound 1");
		Race (9);
		// Taking the coin draws a 1 at y 110, plays the box animation and the grab sound once, and
		// shrinks the coin until it is inactive.
		GameObject coin = Find ("Coin");
		float angle = coin.transform.eulerAngles.y;
		Run ("wait 1");
		Assert.True (coin.transform.eulerAngles.y > angle);
		Run ("enter Coin bus1");
		Assert.Contains (Engine.Drawn, d => d.kind == "label" && d.rect.y == 110 && d.text == "1");
		Assert.Equal ("CoinCollisionAnimation", Find ("CoinBox").GetComponent<Animation> ().played);
		Assert.Single (Engine.Sounds, s => s == "Sounds/CoinGrab");
		Assert.True (coin.transform.localScale.x < 1);
		Run ("wait 4");
		Assert.False (coin.activeSelf);
	}

	[Fact]
	public void TheCoinHidesWhenItsTimerRunsOutAndPauseStopsItAndTheClock () {
		// Forty paused seconds neither hide the coin nor add to the clock, so the saved time stays
		// near the 25 s after resuming.
		Race (9);
		Tap (Pause);
		Run ("wait 40");
		Assert.NotNull (Find ("Coin"));
		Tap ("GUISkins/Game Play/Button_Resume");
		Run ("wait 25");
		Assert.Null (Find ("CoinBox"));
		Run (Finish);
		Assert.InRange (Pref ("ss"), 24, 27);
	}

	[Fact]
	public void ArrowsPointAtTheirCheckpointsAndMoveOnWhenTheCarReachesOne () {
		// Yaw is Atan2(dx, dz), so 18.43 degrees means a sideways offset of about a third of the
		// forward one, and 14.04 about a quarter.
		Race (4);
		Assert.Equal (0, Find ("Arrow").transform.eulerAngles.y, 2);
		Assert.Equal (18.43, Find ("Arrow0").transform.eulerAngles.y, 2);
		Run ("enter checkpoint bus1");
		Assert.NotNull (Find ("cp2"));
		Assert.Equal (1, Find ("Arrow").GetComponent<arrow> ().t);
		Assert.Equal (14.04, Find ("Arrow").transform.eulerAngles.y, 2);
		Run ("enter checkpoint bus1", "enter checkpoint bus1");
		Assert.Equal (2, Find ("Arrow").GetComponent<arrow> ().t);
	}

	[Fact]
	public void SirenPlaysInsideItsZoneAndStopsOnLeaving () {
		Race (4);
		// The siren starts only inside siranColider; startSound after leaving keeps it silent.
		AudioSource siren = Find ("bus1").GetComponent<playSiran> ().policesiran_audio;
		Run ("enter bus1 Wall");
		Assert.False (siren.isPlaying);
		Run ("enter bus1 siranColider");
		Assert.True (siren.isPlaying);
		Assert.Contains ("Sounds/policeSiran", Engine.Sounds);
		Run ("send bus1 stopSound");
		Assert.False (siren.isPlaying);
		Run ("send bus1 startSound");
		Assert.True (siren.isPlaying);
		Run ("leave bus1 siranColider", "send bus1 startSound");
		Assert.False (siren.isPlaying);
	}
}
