/*
 * Holds constants and static fields shared across scenes: store and policy links, team and arena
 * sizes, and the mutable choices (arena, team, fight type, scene, players, coins) that HUD,
 * LevelLoader and Loading read. Static fields keep their values through scene loads.
 */
using UnityEngine;

public static class GameContants  {

	public const string MoreGames= "https://play.google.com/store/apps/developer?id=Example+Games+Studio";
	public const string RateUS= "market://details?id=com.example.fighting.arena";
	public const string PrivacyPolicy= "https://docs.google.com/document/d/PRIVACY_POLICY_DOCUMENT_ID/edit?usp=sharing";
	public const int Total_Players_In_TeamA = 5;
	public const int Total_Players_In_TeamB = 5;
	public const int Total_Arenas = 5;
	public const int Default_Coins_In_Hand = 1000;

	/// <summary>
	/// HUD and Loading cast these members to int and load them as build indices, so their order
	/// must match the scene order in the build.
	/// </summary>
	public enum SceneNames{MainMenu, GamePlay, Loading}
	public enum FightType{ONE_TO_ONE, ONE_TO_MANY, MANAY_TO_MANY}

	/// <summary>
	/// Holds display strings with thousands separators, one per arena, in the same order as
	/// UnlockedArenasStatus.
	/// </summary>
	public static string[] arenaPrices = {"0","1,000","1,500","2,000","3,000"};
	public static int[] Enemy_Death_Required_Counter = {5,6,8,-1,10,14,12,-1,1,1};
	public static int gamePlayCounter = 0;
	public static int currentTeam = 0;
	public static int currentArena = 0;
	public static int coinsInHand=0;

	/// <summary>
	/// LevelLoader spawns the player from index 0. In MANAY_TO_MANY it also spawns friends from
	/// indices 1 and 2. All three must therefore hold valid prefab indices before the gameplay
	/// scene loads.
	/// </summary>
	public static int[] selectedPlayerIDs = {-1,-1,-1};

	public static SceneNames currentScene = SceneNames.MainMenu;
	public static bool[] UnlockedArenasStatus = {true,false,false,false,false};

	public enum GameStates{Pause, GamePlay}
	public static GameStates currentGameState=GameStates.GamePlay;

	public static bool isGPCameraFixed=false;
	public static bool isPrefInitialized = false;
	public static FightType currentFightType = FightType.ONE_TO_ONE;
	public const string rateUsText = "Do you want to rate us?";

	/// <summary>
	/// HUD builds a PlayerPrefs key by concatenating a member with a string, which yields the
	/// member's name. Renaming a member therefore changes the saved key.
	/// </summary>
	public enum PlayPrefNames{UNLOCK_LEVEL=0000, UNLOCK_ARENA = 1000, COINS_IN_HAND=2000}
	public static bool isLevelSelectionMenu=false;
	public static string dungeonModeObjectiveText="It's time to cross the barrier of fear and kill all the enemies!";

}
