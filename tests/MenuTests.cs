/*
 * Checks the menu scenes, the loading screen, saved prefs, links and the ad counter through the
 * same command-and-log harness used for fights. Two tests reuse one folder across two launches to
 * show what a later launch reads back from saved prefs; the rest start in a fresh folder.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Game;

public class MenuTests
{
	[Fact]
	public void LoadingScreenCountsAnAdBlinksChangesTheSplashAndLoadsTheTarget()
	{
		// The counter already reads 1 one second into loading, and GamePlay loads within the
		// remaining 1.5 s.
		var output = Run(Menu(0, 2), "MainMenus.GameStart", "wait 1", "AdsManager.interstitialAdsCounter", "wait 1.5");
		InOrder(output, "scene Loading loaded", "StartText off", "StartText on", "AdsManager.interstitialAdsCounter = 1", "scene GamePlay loaded");
		// After the counter line, the regex requires one or more StartText blink lines and then a
		// splash change.
		Assert.Matches(@"AdsManager.interstitialAdsCounter = 1\n(StartText o\w+\n)+Splash sprite Splash\d\n", output);
	}

	[Fact]
	public void FirstLaunchStartsWith1000CoinsAndALaterLaunchReadsWhatWasSaved()
	{
		var folder = NewFolder();
		// The status query is the first command, yet its answer is expected after the main-menu
		// start-up lines. Arena 1 is then bought for its 1,000 price.
		var first = Run(folder, new[] { "GameContants.UnlockedArenasStatus" }.Concat(Menu(0, 2)).Append("MainMenus.showNextPreviousArena 1").Append("MainMenus.UnlockArena"));
		InOrder(first, "scene MainMenu loaded", "Music plays mainMenuMusic", "CoinsText text \"1000\"", "shown RateUsButton", "skybox Sky0",
			"GameContants.UnlockedArenasStatus = True, False, False, False, False");
		// The same folder is reused, so 1000 − 1000 = 0 coins and the unlocked arena 1 must come
		// back from saved prefs.
		var later = Run(folder, new[] { "GameContants.UnlockedArenasStatus" });
		InOrder(later, "CoinsText text \"0\"", "GameContants.UnlockedArenasStatus = True, True, False, False, False");
	}

	[Fact]
	public void MenuGoesForwardThroughTeamFightTypeAndPlayerToTheArena()
	{
		var output = Run(Menu(0, 3), "GameStartButton:Button.interactable");
		InOrder(output, "shown TeamSelection", "hidden MainMenu", "hidden TeamSelection", "shown FightTypeSelection", "hidden FightTypeSelection",
			"shown PlayerSelection", "PlayerButton3 disabled", "hidden PlayerSelection", "shown ArenaSelection", "shown ArenaModel0", "GameStartButton:Button.interactable = True");
	}

	[Fact]
	public void ManyToManyPicksThreeFightersBeforeTheArena()
	{
		// With two of three picks made, the third slot reads -1 and the menu stays on player
		// selection.
		var output = Run(Menu(2, 3, 1), "GameContants.selectedPlayerIDs", "MainMenus.SelectPlayer 4");
		InOrder(output, "PlayerButton3 disabled", "PlayerButton1 disabled", "GameContants.selectedPlayerIDs = 3, 1, -1", "PlayerButton4 disabled", "shown ArenaSelection");
		// ArenaSelection must not appear before the query, so only the third pick moves on to the
		// arena.
		Assert.DoesNotContain("shown ArenaSelection", output.Substring(0, output.IndexOf("GameContants.selectedPlayerIDs")));
	}

	[Fact]
	public void ArenaBrowsingWrapsAroundAndShowsALockedArenasPrice()
	{
		// Going back from arena 0 wraps to arena 4, which is locked at 3,000. GameStart is then
		// refused, so no loading starts, and going forward wraps back to 0.
		var output = Run(Menu(0, 2), "MainMenus.showNextPreviousArena -1", "MainMenus.GameStart", "wait 0.1", "MainMenus.showNextPreviousArena 1");
		InOrder(output, "shown ArenaModel0", "hidden ArenaModel0", "shown ArenaModel4", "CoinsRequiredText text \"3,000\"", "shown LockArena", "GameStartButton disabled",
			"skybox Sky4", "error: GameStartButton can't be clicked now", "shown ArenaModel0", "hidden LockArena", "GameStartButton enabled", "hidden ArenaModel4", "skybox Sky0");
		Assert.DoesNotContain("scene Loading", output);
	}

	[Fact]
	public void UnlockArenaPaysWithCoinsOrShowsTheInstruction()
	{
		// Arena 1's price of 1,000 uses all of the starting coins. Arena 2's 1,500 can't be paid,
		// so the instruction shows and the balance stays 0.
		var output = Run(Menu(0, 2), "MainMenus.showNextPreviousArena 1", "MainMenus.UnlockArena", "wait 2", "MainMenus.showNextPreviousArena 1", "MainMenus.UnlockArena", "GameContants.coinsInHand", "wait 0.1");
		InOrder(output, "CoinsRequiredText text \"1,000\"", "GameStartButton disabled", "prefs saved", "GameStartButton enabled", "CoinsText text \"0\"", "Sound plays lockBreakSound",
			"hidden LockArena", "CoinsRequiredText text \"1,500\"", "shown LockArena", "GameStartButton disabled", "shown Instruction", "GameContants.coinsInHand = 0");
	}

	[Fact]
	public void BackIsIgnoredDuringATransitionThenGoesUpOneScreenAndQuitsFromTheMainMenu()
	{
		// The first Escape comes during the 1.4 s transition, and the second comes after it.
		var output = Run("MainMenus.PlayGame", "MainMenus.SelectTeam 0", "key Escape", "wait 1.4", "key Escape", "wait 1.4", "MainMenus.ExistGame", "key Escape", "MainMenus.PlayGame");
		// Only the two button clicks make a sound before FightTypeSelection shows, so the early
		// Escape did nothing.
		Assert.Equal(2, Regex.Matches(output.Substring(0, output.IndexOf("shown FightTypeSelection")), "buttonSound").Count);
		InOrder(output, "shown FightTypeSelection", "hidden FightTypeSelection", "shown TeamSelection", "shown MainMenu", "hidden TeamSelection", "ad: Chartboost interstitial", "quit");
		// After quit, PlayGame must bring up no screen.
		Assert.DoesNotContain("shown TeamSelection", output.Substring(output.IndexOf("quit")));
	}

	[Fact]
	public void LinksOpenTheirPagesAndRateUsHidesItsButtonForGood()
	{
		var folder = NewFolder();
		var output = Run(folder, new[] { "MainMenus.MoreGames", "MainMenus.RateUs", "MainMenus.PrivacyPolice" });
		InOrder(output, "open https://play.google.com/store/apps/developer?id=Example+Games+Studio", "open market://details?id=com.example.fighting.arena",
			"prefs saved", "hidden RateUsButton", "open https://docs.google.com/document/d/PRIVACY_POLICY_DOCUMENT_ID/edit?usp=sharing");
		// A later launch in the same folder prints nothing about RateUsButton, so rating hides it
		// for good.
		Assert.DoesNotContain("RateUsButton", Run(folder, new string[0]));
	}

	[Fact]
	public void AnInterstitialIsShownOnEveryThirdCounterCall()
	{
		var call = "AdsManager.showInterstitialAdsInCounter";
		// Calls 3 and 6 each show an ad; the counter reads 2 before the third call and 3 after it,
		// for two ads in total.
		var output = Run(call, call, "AdsManager.interstitialAdsCounter", call, "AdsManager.interstitialAdsCounter", call, call, call);
		InOrder(output, "AdsManager.interstitialAdsCounter = 2", "ad: AdMob interstitial", "AdsManager.interstitialAdsCounter = 3", "ad: AdMob interstitial");
		Assert.Equal(2, Regex.Matches(output, "AdMob").Count);
	}
}
