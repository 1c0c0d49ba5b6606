/*
 * Drives single gameplay and menu pieces — dungeon enemies, a thrown weapon, a companion, menu
 * enemies, a spinner and a sliding dialog — by calling them directly. The tests read the results
 * through "Object:Component.member" queries, which echo "= value".
 */
using System.Text.RegularExpressions;
using Xunit;
using static Game;

public class PieceTests
{
	[Fact]
	public void TheDungeonWakesItsEnemiesOneByOneThenCompletesTheLevel()
	{
		// Four activations: the first hides Wall and turns on sensor 0 but not sensor 1. After 1.6
		// s, the next two show and then hide Wall and turn on sensor 2. Six seconds after the last
		// one, the level completes.
		var output = Run(Fight(0, 2), "DungeonModeController.activateNextEnemy", "DungeonSensor0:SphereCollider.enabled", "DungeonSensor1:SphereCollider.enabled", "wait 1.6",
			"DungeonModeController.activateNextEnemy", "DungeonModeController.activateNextEnemy", "DungeonSensor2:SphereCollider.enabled", "DungeonModeController.activateNextEnemy", "wait 6");
		InOrder(output, "hidden Wall", "DungeonSensor0:SphereCollider.enabled = True", "DungeonSensor1:SphereCollider.enabled = False", "shown Wall", "hidden Wall",
			"DungeonSensor2:SphereCollider.enabled = True", "shown CompleteDialog");
	}

	[Fact]
	public void TheThrownWeaponHitsOnceAfterArmingAndIsDestroyed()
	{
		// A hit 0.1 s after spawning leaves health at 1000. After another 0.2 s, two hits take
		// only 100, so the weapon arms between 0.1 and 0.3 s and damages just once.
		var output = Run(Fight(0, 2), "spawn Shuriken", "wait 0.1", "trigger Shuriken(Clone) DungeonEnemy0", "DungeonEnemy0:v_AIController.currentHealth", "wait 0.2",
			"Shuriken(Clone):Transform.position", "trigger Shuriken(Clone) DungeonEnemy0", "trigger Shuriken(Clone) DungeonEnemy0", "DungeonEnemy0:v_AIController.currentHealth", "wait 0.1",
			"spawn Shuriken", "wait 9.5", "Shuriken(Clone):Transform.position", "wait 0.6");
		InOrder(output, "spawned Shuriken(Clone)", "DungeonEnemy0:v_AIController.currentHealth = 1000", "DungeonEnemy0:v_AIController.currentHealth = 900",
			"destroyed Shuriken(Clone)", "spawned Shuriken(Clone)");
		// The position read after arming must be x 0 and y 1, with a z that begins with a digit
		// from 1 to 9.
		Assert.Matches(@"Shuriken\(Clone\):Transform.position = \(0, 1, [1-9]", output);
		// From the last spawn, the second weapon must still report its position after 9.5 s and be
		// destroyed within the next 0.6 s.
		Assert.Matches(@"^spawned Shuriken\(Clone\)\n(.*\n)*Shuriken\(Clone\):Transform.position = .*\n(.*\n)*destroyed Shuriken\(Clone\)\n", output.Substring(output.LastIndexOf("spawned Shuriken")));
	}

	[Fact]
	public void TheCompanionFollowsOnceThePlayerEntersItsTrigger()
	{
		// An enemy entering FriendTrigger leaves the companion in Stay; the player's fighter
		// switches it to Follow and destroys the trigger.
		var output = Run(Fight(0, 2), "trigger FriendTrigger DungeonEnemy0", "Companion:v_AICompanion.companionState", "trigger FriendTrigger FighterA2(Clone)",
			"Companion:v_AICompanion.companionState", "wait 0.1");
		InOrder(output, "Companion:v_AICompanion.companionState = Stay", "Companion:v_AICompanion.companionState = Follow", "destroyed FriendTrigger");
	}

	[Fact]
	public void MenuEnemiesAreShownOneAfterAnother()
	{
		var output = Run("MenuEnemyController.ActivateNextEnemy", "MenuEnemyController.ActivateNextEnemy");
		// MenuEnemy0 is shown at start; each call shows the next enemy and hides the previous one.
		InOrder(output, "shown MenuEnemy0", "shown MenuEnemy1", "hidden MenuEnemy0", "shown MenuEnemy2", "hidden MenuEnemy1");
	}

	[Fact]
	public void TheSpinnerTurnsItsSpeedInDegreesEachSecond()
	{
		var output = Run(Menu(0, 2), "MainMenus.GameStart", "wait 1", "Spinner:Transform.eulerAngles", "wait 0.5", "Spinner:Transform.eulerAngles");
		// It reads 90° at 1 s and 135° at 1.5 s, a gain of 45° in 0.5 s, which is 90° per second.
		InOrder(output, "Spinner:Transform.eulerAngles = (0, 0, 90)", "Spinner:Transform.eulerAngles = (0, 0, 135)");
	}

	[Fact]
	public void ADialogSlidesInFromAnEdgeAndOutBeforeItIsHidden()
	{
		var output = Run(Fight(0, 2), "HUD.showLevelObjectiveDialogWithDelay 0", "wait 0.1", "ObjectiveDialog:Transform.position", "wait 2", "ObjectiveDialog:Transform.position",
			"ObjectiveDialog:DialogAnimation.exitAnimation", "wait 1", "ObjectiveDialog:Transform.position", "wait 0.5");
		var places = Regex.Matches(output, @"ObjectiveDialog:Transform.position = (.*)").Select(m => m.Groups[1].Value).ToArray();
		var start = places[0].Trim('(', ')').Split(", ").Select(float.Parse).ToArray();
		// The start must lie within 40 units of an edge of a 1280 × 720 area whose centre, (640,
		// 360), is where the dialog rests after 2 s.
		Assert.True(start[0] < 40 || start[0] > 1240 || start[1] < 40 || start[1] > 680, "not near an edge: " + places[0]);
		Assert.Equal("(640, 360, 0)", places[1]);
		Assert.NotEqual("(640, 360, 0)", places[2]);
		// One second after exitAnimation the dialog has left the centre, and it is hidden only
		// after that position is printed.
		InOrder(output, "ObjectiveDialog:Transform.position = " + places[2], "hidden ObjectiveDialog");
	}
}
