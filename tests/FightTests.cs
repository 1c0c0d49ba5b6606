/*
 * Drives the built game through whole fights and checks what it prints. Each test builds a command
 * list from the Game helpers, usually Fight to reach a running fight, then adds in-fight commands
 * and waits. InOrder only needs the listed lines to appear in that sequence, so other lines may
 * sit between them. A bare "Type.member" command echoes "Type.member = value", which the tests use
 * both to read state and as a marker that splits the log into before and after. Tests that count
 * coins or saved choices start from NewFolder, so nothing saved earlier carries over.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Game;

public class FightTests
{
	/// <summary>
	/// 5000 is above every health total these tests print (at most 2000), so one call gives the win
	/// that the later waits expect.
	/// </summary>
	const string KillOpponents = "v_AIController.TakeDamage 5000 false";

	[Fact]
	public void TheChosenArenaIsLoadedWithItsSkyboxAndShiftedSpawns()
	{
		// Wins once, returns home and buys arena 2 with the winnings: the 1000 starting coins plus
		// the 500 reward make the 1500 shown, and arena 2's price of 1,500 leaves the 0 that
		// follows.
		var output = Run(NewFolder(), Fight(0, 2).Concat(new[] { KillOpponents, "wait 6", "HUD.showHomeScreen", "wait 2.5" }).Concat(Menu(0, 2))
			.Concat(new[] { "MainMenus.showNextPreviousArena 1", "MainMenus.showNextPreviousArena 1", "MainMenus.UnlockArena", "MainMenus.GameStart", "wait 2.5", "FighterA2(Clone):Transform.position" }));
		InOrder(output, "shown CompleteDialog", "scene MainMenu loaded", "ad: Chartboost interstitial", "CoinsText text \"1500\"", "CoinsText text \"0\"",
			"scene GamePlay loaded", "skybox Sky2", "shown Arena2", "destroyed Arenas", "FighterA2(Clone):Transform.position = (2000, 0, -5)");
		// Only the log after the last GamePlay load is searched, so the first fight's spawn is not
		// counted; the second fight, again one-to-one, must bring exactly one opponent.
		Assert.Single(Spawned(output.Substring(output.LastIndexOf("scene GamePlay")), "EnemyB"));
		Assert.DoesNotContain("destroyed Arena2", output);
	}

	[Fact]
	public void OneToManyBringsTwoDifferentOpponentsAndManyToManyThreeAndBothFriends()
	{
		var one = Run(Fight(1, 2));
		// Distinct makes the two opponents different fighters, not one fighter spawned twice.
		Assert.Equal(2, Spawned(one, "EnemyB").Distinct().Count());
		// Player health depends on fight type: 1000 one-to-one in the next test, 1500 here, 2000
		// in many-to-many below.
		Assert.Contains("PlayerHealth value 1500/1500", one);
		var many = Run(Fight(2, 2, 0, 4), "FighterA2(Clone):vLockOn.enabled");
		Assert.Equal(3, Spawned(many, "EnemyB").Distinct().Count());
		// Fighter 2 plays, and picks 0 and 4 come back as friends; the array is compared exactly,
		// so they must appear in pick order.
		Assert.Equal(new[] { "FriendA0(Clone)", "FriendA4(Clone)" }, Spawned(many, "FriendA"));
		InOrder(many, "PlayerHealth value 2000/2000", "FighterA2(Clone):vLockOn.enabled = False");
	}

	[Fact]
	public void DamageMovesTheHealthBarsAndPortraitsShowThePickedFighters()
	{
		var output = Run(Fight(0, 2), "v_AIController.TakeDamage 300 false", "vThirdPersonController.TakeDamage 250 false");
		// Spawned returns names like "EnemyB3(Clone)"; character 6 is the digit after "EnemyB", so
		// the opponent portrait must carry the same number.
		var opponent = Spawned(output, "EnemyB")[0];
		// Each bar starts full: 1000 − 300 = 700 for the opponent and 1000 − 250 = 750 for the
		// player.
		InOrder(output, "OpponentPortrait sprite PortraitB" + opponent[6], "PlayerPortrait sprite PortraitA2", "PlayerHealth value 1000/1000",
			"OpponentHealth value 700/1000", "PlayerHealth value 750/1000");
	}

	[Fact]
	public void WinningPays500CoinsAndTheSecondWinAsksForARatingOnce()
	{
		// The coin query 4.5 s after the kill reads the balance before the reward, and the query a
		// second later reads it after, so the reward lands between them; gameRestart then replays
		// the fight.
		var win = new[] { KillOpponents, "wait 4.5", "GameContants.coinsInHand", "wait 1", "GameContants.coinsInHand", "HUD.gameRestart", "wait 2.5" };
		var output = Run(NewFolder(), Fight(0, 2).Concat(win).Concat(win).Concat(win).Concat(win));
		// Four wins take the balance 1000→1500→2000→2500→3000, and only the second win asks for a
		// rating.
		InOrder(output, "GameContants.coinsInHand = 1000", "prefs saved", "shown CompleteDialog", "GameContants.coinsInHand = 1500", "GameContants.coinsInHand = 1500",
			"shown CompleteDialog", "shown RateUsDialog", "GameContants.coinsInHand = 2000", "GameContants.coinsInHand = 2500", "GameContants.coinsInHand = 3000");
		// Counting across the whole log proves the rating dialog appears exactly once, which
		// InOrder alone can't show.
		Assert.Single(Regex.Matches(output, "shown RateUsDialog"));
	}

	[Fact]
	public void OneToManyEndsOnlyAfterTheSecondOpponentDies()
	{
		// The coin query between the two deaths is a marker: CompleteDialog must come after it
		// while the balance is still the unrewarded 1000.
		var output = Run(Fight(1, 2), "HUD.OpponentDeathTrigger", "wait 6", "GameContants.coinsInHand", "HUD.OpponentDeathTrigger", "wait 6");
		InOrder(output, "GameContants.coinsInHand = 1000", "shown CompleteDialog");
	}

	[Fact]
	public void ThePlayersDeathLosesTheFightAndAFriendsDoesNot()
	{
		var output = Run(Fight(2, 2, 0, 4), "FriendA0(Clone):v_AICompanion.TakeDamage 5000 false", "wait 6", "GameContants.currentFightType", "vThirdPersonController.TakeDamage 5000 false", "wait 6");
		InOrder(output, "PlayerHealth value 0/1000", "GameContants.currentFightType = MANAY_TO_MANY", "FailTitleText text \"You Lost!\"", "shown FailedDialog");
		// Only the log before the fight-type marker is checked, so a friend's death must not fail
		// the fight; the failure comes after the player's death.
		Assert.DoesNotContain("FailedDialog", output.Substring(0, output.IndexOf("GameContants.currentFightType")));
	}

	[Fact]
	public void TheTimerCountsDownAndTimesOutTheFightButStopsAfterAWin()
	{
		// 306 s outlasts the countdown printed from 299 to 1, leaving time for the time-up slow
		// motion (scale 0.2, then back to 1) and the failed dialog.
		var output = Run(Fight(0, 2), "wait 306");
		InOrder(output, "TimerText text \"299\"", "TimerText text \"298\"", "TimerText text \"1\"", "FailTitleText text \"Time's Up!\"", "time scale 0.2", "time scale 1", "shown FailedDialog");
		var won = Run(Fight(0, 2), KillOpponents, "wait 306");
		InOrder(won, "shown CompleteDialog");
		// With the opponents killed first, the same long wait must never time out, so the timer
		// stops once the fight is won.
		Assert.DoesNotContain("Time's Up!", won);
	}

	[Fact]
	public void PauseNearlyStopsTimeAndResumeBringsEverythingBack()
	{
		var output = Run(Fight(0, 2), "HUD.showLevelPausedDialogWithDelay 0", "wait 0.1", "HUD.gameResumed");
		InOrder(output, "hidden Joystick", "hidden AttackButtons", "time scale 0.2", "time scale 1", "shown DialogPanel", "time scale 0.001", "shown PausedDialog",
			"time scale 1", "shown Joystick", "shown AttackButtons", "hidden PausedDialog", "hidden DialogPanel");
	}

	[Fact]
	public void RestartHomeAndNextLevelGoThroughTheLoadingScreen()
	{
		// The menu commands written out here match Fight(0, 2). Restart reloads GamePlay, while
		// next level and home return to MainMenu; each goes through Loading after destroying the
		// player's fighter.
		var output = Run(Fight(0, 2), "HUD.gameRestart", "wait 2.5", "HUD.showNextLevel", "wait 2.5", "MainMenus.PlayGame", "MainMenus.SelectTeam 0", "wait 1.4",
			"MainMenus.SelectFightingType 0", "wait 1.4", "MainMenus.SelectPlayer 2", "MainMenus.GameStart", "wait 2.5", "HUD.showHomeScreen", "wait 2.5");
		InOrder(output, "destroyed FighterA2(Clone)", "scene Loading loaded", "scene GamePlay loaded", "destroyed FighterA2(Clone)", "scene Loading loaded", "scene MainMenu loaded",
			"scene GamePlay loaded", "destroyed FighterA2(Clone)", "scene Loading loaded", "scene MainMenu loaded");
	}

	[Fact]
	public void TheObjectiveDialogIsShownAndHidden()
	{
		// Even with delay 0, the show is delayed, so the short wait lets it happen before
		// HideObjectiveDialog.
		var output = Run(Fight(0, 2), "HUD.showLevelObjectiveDialogWithDelay 0", "wait 0.1", "HUD.HideObjectiveDialog");
		InOrder(output, "hidden Joystick", "shown DialogPanel", "shown ObjectiveDialog", "shown Joystick", "hidden ObjectiveDialog", "hidden DialogPanel");
	}

	[Fact]
	public void TheCameraLockToggles()
	{
		var output = Run(Fight(0, 2), "HUD.ToggleCameraState", "MainCamera:vThirdPersonCamera.lockCamera", "HUD.ToggleCameraState", "MainCamera:vThirdPersonCamera.lockCamera");
		InOrder(output, "MainCamera:vThirdPersonCamera.lockCamera = True", "MainCamera:vThirdPersonCamera.lockCamera = False");
	}

	[Fact]
	public void HudButtonsCloseTheirDialogAndRateUsOpensTheRatePage()
	{
		// CloseCurrentDialog and RateUs take the dialog's name and hide that dialog; RateUs then
		// opens the store page.
		var output = Run(Fight(0, 2), "HUD.showLevelObjectiveDialogWithDelay 0", "wait 0.1", "HUD.CloseCurrentDialog ObjectiveDialog", "HUD.showLevelRateUsDialog", "HUD.RateUs RateUsDialog");
		InOrder(output, "shown ObjectiveDialog", "hidden ObjectiveDialog", "shown RateUsDialog", "hidden RateUsDialog", "open market://details?id=com.example.fighting.arena");
	}

	[Fact]
	public void EachSceneHasItsMusicAndTheTogglesReportTheirState()
	{
		// These sound commands run on the main menu before the fight path, through the Run(first,
		// then) overload. Each toggle's echo flips between 0 and 1, and the on/off queries agree
		// with it. After PlaySound 1, the music reads as muted, and PlayMusic 0 brings the
		// main-menu track back unmuted.
		var output = Run(new[] { "SoundManager.ToggleMusicVolum", "SoundManager.isMusicOnOff", "SoundManager.ToggleMusicVolum", "SoundManager.isMusicOnOff",
			"SoundManager.ToggleSoundVolum", "SoundManager.isSoundOnOff", "SoundManager.ToggleSoundVolum", "SoundManager.PlaySound 1", "wait 0.1", "Music:AudioSource.mute",
			"SoundManager.PlayMusic 0", "Music:AudioSource.mute" }, Fight(0, 2));
		InOrder(output, "Music plays mainMenuMusic", "SoundManager.ToggleMusicVolum = 0", "SoundManager.isMusicOnOff = False", "SoundManager.ToggleMusicVolum = 1",
			"SoundManager.isMusicOnOff = True", "SoundManager.ToggleSoundVolum = 0", "SoundManager.isSoundOnOff = False", "SoundManager.ToggleSoundVolum = 1",
			"Sound plays levelFailSound", "Music:AudioSource.mute = True", "Music plays mainMenuMusic", "Music:AudioSource.mute = False", "scene GamePlay loaded", "Music plays gamePlayMusic");
	}
}
