/*
 * Plays whole GamePlay levels. Play writes the selected level and the highest unlocked level to
 * PlayerPrefs, builds the scene and runs one frame. Each test then drives the HUD, controller and
 * player through timed runs. The tests check the objective dialog, the countdown and fail dialog,
 * wins with unlocking, alternating ads and the rate prompt, and pause and scene navigation. They
 * also cover the pickup hints and the start with or without a cut scene.
 */
using UnityEngine;
using Xunit;

// The example's GamePlay scene; HitHint1 stands at (20, 0, 0) and HitHint2 at (-20, 0, 0).
public class LevelTests
{
	public LevelTests () => Host.Reset ();

	/// <summary>
	/// unlocked defaults to 1. Both keys are written before the scene is built, so that building it
	/// sees them.
	/// </summary>
	static Level Play (int level, int unlocked = 1) {
		PlayerPrefs.SetInt ("Selected_level", level);
		PlayerPrefs.SetInt ("unlockLevel", unlocked);
		Level l = Scenes.GamePlay ();
		Host.Frame ();
		return l;
	}

	/// <summary>
	/// Name of the clip on the level's sound object, which tells which result sound was set.
	/// </summary>
	static string Sound (Level l) => l.Sound.GetComponent<AudioSource> ().clip.name;

	[Fact]
	public void ObjectiveThenTimerThatFailsTheLevelWhenItRunsOut () {
		Level l = Play (3);
		GamePlayHud hud = l.Hud;
		Assert.True (hud.Objectivedialog.activeSelf);
		Assert.Equal (Constant.ObjectiveLvl3, hud.Objective.text);
		Host.Run (1);
		// Level 3's timer starts at 120. After closing the objective and waiting 60 s, the bar
		// reads 60 / 120 = 0.5.
		Assert.Equal (120, hud.MinTime);
		hud.CloseObjectiveDialog ();
		Assert.False (hud.Objectivedialog.activeSelf);
		Host.Run (60);
		Assert.Equal (0.5f, hud.TimerFiller.fillAmount, 2);
		// At 121 s of countdown the fail dialog is not up yet. It appears within 1.1 s more, with
		// the fail sound set and time stopped.
		Host.Run (61);
		Assert.False (hud.LevelFail.activeSelf);
		Host.Run (1.1f);
		Assert.True (hud.LevelFail.activeSelf);
		Assert.Equal ("fail", Sound (l));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void WinsUnlockFromTheHighestLevelAlternateAdsAndAskToRateOnceAnswered () {
		// Winning level 2 with 2 unlocked raises unlockLevel to 3. Winning it again with 3
		// unlocked leaves 3, so unlocking only advances from the highest level.
		Level l = Play (2, 2);
		l.Hud.ShowLevelCompleteDialog ();
		Host.Run (1.1f);
		Assert.True (l.Hud.LevelComplete.activeSelf && l.Hud.rateUs.activeSelf);
		Assert.Equal ("win", Sound (l));
		Assert.Equal (3, PlayerPrefs.GetInt ("unlockLevel"));
		// Across the three wins, AdMob and the other network take turns: AdMob, then the other
		// network, then AdMob.
		Assert.Equal ((1, 0), (l.Admob.shown, l.Ads.shown));
		l.Hud.RateUs ();
		Assert.False (l.Hud.rateUs.activeSelf);
		Assert.Equal ("market://details?id=" + Constant.Package_Name, Application.openedURL);

		l = Play (2, 3);
		l.Hud.ShowLevelCompleteDialog ();
		Host.Run (1.1f);
		Assert.True (l.Hud.LevelComplete.activeSelf);
		Assert.False (l.Hud.rateUs.activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("unlockLevel"));
		Assert.Equal ((0, 1), (l.Admob.shown, l.Ads.shown));

		// With the rate flag cleared the prompt shows again. RateUsLater hides it and sets the
		// flag without opening any URL.
		Constant.SetRateUsStatus (false);
		Application.openedURL = null;
		l = Play (2, 3);
		l.Hud.ShowLevelCompleteDialog ();
		Host.Run (1.1f);
		Assert.Equal ((1, 0), (l.Admob.shown, l.Ads.shown));
		l.Hud.RateUsLater ();
		Assert.False (l.Hud.rateUs.activeSelf);
		Assert.True (Constant.GetRateUsStatus ());
		Assert.Null (Application.openedURL);
	}

	[Fact]
	public void PauseResumeAndTheScenesThatRestartHomeAndNextAskFor () {
		GamePlayHud hud = Play (10).Hud;
		hud.OnPausePressed ();
		Assert.True (hud.PauseDialog.activeSelf);
		// Pause sets a tiny but nonzero time scale rather than exactly 0.
		Assert.InRange (Time.timeScale, 0.00001f, 0.001f);
		hud.OnResumePressed ();
		Assert.False (hud.PauseDialog.activeSelf);
		Assert.Equal (1, Time.timeScale);
		hud.OnRestartPressed ();
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		hud.OnHomePressed ();
		Assert.Equal ("main_menu", Application.loadedLevelName);
		Application.loadedLevelName = null;
		// At level 10, Next goes to main_menu and keeps Selected_level. At level 4 it selects 5
		// and reloads GamePlay.
		hud.OnNextPressed ();
		Assert.Equal ("main_menu", Application.loadedLevelName);
		Assert.Equal (10, PlayerPrefs.GetInt ("Selected_level"));

		Play (4).Hud.OnNextPressed ();
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Assert.Equal (5, PlayerPrefs.GetInt ("Selected_level"));
	}

	[Fact]
	public void OnlyThePlayerEnteringTheHintsShowsPickingUpOrTheWin () {
		Level l = Play (2);
		// An untagged collider spends 1.5 s at each hint and must trigger neither of them.
		var stranger = new GameObject ();
		stranger.AddComponent<Collider> ();
		foreach (float x in new [] { 20f, -20f }) {
			stranger.transform.position = new Vector3 (x, 0, 0);
			Host.Run (1.5f);
		}
		Assert.False (l.Controller.PickingUp.activeSelf || l.Hud.LevelComplete.activeSelf);
		Assert.True (l.Hint1.gameObject.activeSelf);

		l.Player.transform.position = new Vector3 (20, 0, 0);
		Host.Frame ();
		// The player at HitHint1 shows PickingUp at once. The hint stays for 0.15 s and is hidden
		// by 0.25 s.
		Assert.True (l.Controller.PickingUp.activeSelf);
		Host.Run (0.15f);
		Assert.True (l.Hint1.gameObject.activeSelf);
		Host.Run (0.1f);
		Assert.False (l.Hint1.gameObject.activeSelf);

		l.Player.transform.position = new Vector3 (-20, 0, 0);
		Host.Run (1.1f);
		Assert.True (l.Hud.LevelComplete.activeSelf);
	}

	[Fact]
	public void CutSceneOrDirectStartThenTheWinTwoSecondsAfterTheLastEnemyDies () {
		Level l = Play (1);
		Vector3 waiting = l.Player.transform.position;
		// Level 1's cut scene lasts about 12 s. Until it ends, the player stays put and no
		// objective shows. Then the cameras switch, the player moves to PlayerPosition and the
		// level 1 objective appears.
		Host.Run (11.9f);
		Assert.True (l.Controller.CutScenecamera.activeSelf && !l.Controller.AfterCutScene.activeSelf);
		Assert.Equal (waiting, l.Player.transform.position);
		Assert.False (l.Hud.Objectivedialog.activeSelf);
		Host.Run (0.2f);
		Assert.True (!l.Controller.CutScenecamera.activeSelf && l.Controller.AfterCutScene.activeSelf);
		Assert.Equal (l.Controller.PlayerPosition.position, l.Player.transform.position);
		Assert.Equal (Constant.ObjectiveLvl1, l.Hud.Objective.text);

		l = Play (2);
		// Level 2 has no cut scene: the player is placed and the objective shown on the first
		// frame, with two enemies left to kill.
		Assert.Equal (l.Controller.PlayerPosition.position, l.Player.transform.position);
		Assert.True (l.Hud.Objectivedialog.activeSelf);
		Assert.Equal (2, l.Controller.task);
		// 300 damage kills. One death alone brings no ad even after 3 s.
		l.Enemies [0].applyDamage (300);
		Host.Run (3);
		Assert.Equal (0, l.Admob.shown);
		l.Enemies [1].applyDamage (300);
		// The win follows the last death by 2 s: the ad appears between 1.9 and 2.1 s, and the
		// dialog about a second later.
		Host.Run (1.9f);
		Assert.Equal (0, l.Admob.shown);
		Host.Run (0.2f);
		Assert.Equal (1, l.Admob.shown);
		Host.Run (1);
		Assert.True (l.Hud.LevelComplete.activeSelf);
	}
}
