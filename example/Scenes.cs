// The three scenes, built in code as the editor would have laid them out: every field that the
// scripts name is filled, and the art is named blank placeholders.
using System.Linq;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

static partial class Program
{
	/// <summary>
	/// Every object gets a RectTransform. The parent is set before localPosition is zeroed, because
	/// the parent setter keeps the world position; zeroing afterwards puts the object at its
	/// parent's origin.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var obj = new GameObject(name, typeof(RectTransform)) { tag = tag };
		obj.transform.parent = parent?.transform;
		obj.transform.localPosition = new Vector3();
		// Scenes are built while Engine.Log is silenced and Wake does nothing, so hiding an object
		// here prints nothing and no script wakes until BuildScene has finished.
		obj.SetActive(active);
		return obj;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// Makes numbered placeholders: Art&lt;Sprite&gt;("Portrait", 5) gives Portrait0 to Portrait4.
	/// </summary>
	static T[] Art<T>(string name, int count) where T : UnityEngine.Object, new()
	{
		return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
	}

	static GameObject[] Many(string name, int count, GameObject parent = null, bool active = true)
	{
		return Enumerable.Range(0, count).Select(i => Make(name + i, parent, active)).ToArray();
	}

	static void MainMenu()
	{
		var sound = Add<SoundManager>("SoundManager");
		sound.musicAudioSource = Add<AudioSource>("Music", sound.gameObject);
		sound.soundAudioSource = Add<AudioSource>("Sound", sound.gameObject);
		// Each public AudioClip field of SoundManager gets a clip named after the field, so a
		// played sound logs that name.
		foreach (var clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			clip.SetValue(sound, new AudioClip { name = clip.Name });
		var ads = Add<AdsManager>("AdsManager");
		ads.interstitialAdUnitId = "ca-app-pub-3940256099942544/1033173712";
		ads.interstitialAdsFrequency = 3;

		var menu = Add<MainMenus>("MainMenus");
		menu.mAnimator = menu.gameObject.AddComponent<Animator>();
		menu.teamA = Many("TeamA", 3, null, false);
		menu.teamB = Many("TeamB", 3, null, false);
		menu.arenas = Make("Arenas", null, false).transform;
		// Arenas ends up with two children, the ArenaModels and ArenaNames groups, each holding
		// five hidden objects numbered 0 to 4.
		Many("ArenaModel", 5, Make("ArenaModels", menu.arenas.gameObject), false);
		Many("ArenaName", 5, Make("ArenaNames", menu.arenas.gameObject), false);
		menu.skyBoxes = Art<Material>("Sky", 5);
		var canvas = Make("Canvas");
		menu.cointInHandTxt = Add<Text>("CoinsText", canvas);
		menu.mainMenu = Make("MainMenu", canvas);
		menu.rateUsBtn = Make("RateUsButton", menu.mainMenu, false);
		menu.teamSelectionMenu = Make("TeamSelection", canvas, false);
		menu.fightTypeSelectionMenu = Make("FightTypeSelection", canvas, false);
		menu.playerSelectionMenu = Make("PlayerSelection", canvas, false);
		// Named PlayerButton0 to PlayerButton4 to match the start's lookup of "PlayerButton" plus
		// the command's argument.
		menu.playerSelectionBtn = Enumerable.Range(0, 5).Select(i => Add<Button>("PlayerButton" + i, menu.playerSelectionMenu)).ToArray();
		menu.arenaSelectionMenu = Make("ArenaSelection", canvas, false);
		// The start checks this button by name before it runs MainMenus.GameStart; the button sits
		// in the hidden arena menu, so that call fails until the menu is shown.
		menu.gameStartBtn = Add<Button>("GameStartButton", menu.arenaSelectionMenu).gameObject;
		// Only the object is kept; Rigidbody2D just gives Add a component to create.
		menu.lockArenaImg = Add<Rigidbody2D>("LockArena", menu.arenaSelectionMenu, false).gameObject;
		menu.coinRequiredForArenaTxt = Add<Text>("CoinsRequiredText", menu.lockArenaImg);
		menu.instructionMenu = Add<Animator>("Instruction", canvas, false).gameObject;

		var enemies = Add<MenuEnemyController>("MenuEnemies");
		enemies.menuPlayer = Make("MenuPlayer").transform;
		enemies.enemies = Many("MenuEnemy", 3, enemies.gameObject, false);
	}

	static void GamePlay()
	{
		// Tagged MainCamera so that Camera.main finds it.
		var camera = Add<Camera>("MainCamera").gameObject;
		camera.tag = "MainCamera";
		camera.AddComponent<vThirdPersonCamera>();

		var hud = Make("HUD", null, true, "PlayerUI").AddComponent<HUD>();
		// Integer division on the fixed 1280 × 720 screen puts the HUD at (640, 360, 0).
		hud.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		hud.dialogPanel = Make("DialogPanel", hud.gameObject, false);
		// Each dialog starts hidden, with a DialogAnimation, under the hidden dialog panel;
		// showing one also needs the panel shown, because activeInHierarchy checks every parent.
		GameObject Dialog(string name) { return Add<DialogAnimation>(name, hud.dialogPanel, false).gameObject; }
		hud.levelObjectiveDialog = Dialog("ObjectiveDialog");
		hud.levelPausedDialog = Dialog("PausedDialog");
		hud.levelFailedDialog = Dialog("FailedDialog");
		hud.levelCompleteDialog = Dialog("CompleteDialog");
		hud.rateUSDialog = Dialog("RateUsDialog");
		hud.objectiveTxt = Add<Text>("ObjectiveText", hud.levelObjectiveDialog);
		hud.objectiveTxt.text = GameContants.dungeonModeObjectiveText;
		hud.rateUsTxt = Add<Text>("RateUsText", hud.rateUSDialog);
		hud.levelFailTitleTxt = Add<Text>("FailTitleText", hud.levelFailedDialog);
		hud.timmerTxt = Add<Text>("TimerText", hud.gameObject);
		hud.userControls = new[] { Make("Joystick", hud.gameObject), Make("AttackButtons", hud.gameObject) };
		hud.playerSlider = Add<Slider>("PlayerHealth", hud.gameObject);
		hud.opponentSlider = Add<Slider>("OpponentHealth", hud.gameObject);
		hud.player = Add<Image>("PlayerPortrait", hud.gameObject);
		hud.opponent = Add<Image>("OpponentPortrait", hud.gameObject);
		// Both fields refer to the same array.
		hud.playerImages = hud.opponentImages = Art<Sprite>("Portrait", 5);
		hud.envProps = Many("Prop", 3);

		var level = Add<LevelLoader>("LevelLoader");
		level.arenas = Make("Arenas").transform;
		Many("Arena", 5, level.arenas.gameObject, false);
		level.skyBoxes = Art<Material>("Sky", 5);
		// Player slots stand at z −5 and opponent slots at z 5, three abreast and 3 units apart.
		level.currentPlayersPosition = new[] { new Vector3(0, 0, -5), new Vector3(-3, 0, -5), new Vector3(3, 0, -5) };
		level.opponentPlayersPosition = new[] { new Vector3(0, 0, 5), new Vector3(-3, 0, 5), new Vector3(3, 0, 5) };
		var portraitsA = Art<Sprite>("PortraitA", 5);
		var portraitsB = Art<Sprite>("PortraitB", 5);
		// Each id from 0 to 4 yields six characters. Engine.Prefab takes each one out of the scene
		// and registers it under its unique name, so the level arrays hold prefab transforms to
		// spawn; these arrays need at least five slots. Prefabs are cleared on every scene load,
		// so they exist only while GamePlay is loaded.
		for (int i = 0; i < 5; i++)
		{
			level.teamA[i] = Fighter("FighterA" + i, i, portraitsA, false);
			level.teamB[i] = Fighter("FighterB" + i, i, portraitsB, false);
			level.teamAFriends[i] = Fighter("FriendA" + i, i, portraitsA, true);
			level.teamBFriends[i] = Fighter("FriendB" + i, i, portraitsB, true);
			level.teamAEnemies[i] = Enemy("EnemyA" + i, i, portraitsA);
			level.teamBEnemies[i] = Enemy("EnemyB" + i, i, portraitsB);
		}

		var dungeon = Add<DungeonModeController>("Dungeon");
		for (int i = 0; i < 3; i++)
			AI(Make("DungeonEnemy" + i, dungeon.gameObject, true, "Enemy"), "DungeonSensor" + i);
		dungeon.blockinkWall = Make("Wall");

		// An AI companion with health that stays in the scene and is handed to the friend trigger.
		var companion = Health(Add<v_AICompanion>("Companion"));
		Add<MakeFriendWithYou>("FriendTrigger").companion = companion;

		var weapon = Add<DestoryWeapon>("Shuriken");
		// Built at z −4 and then made a prefab, so it leaves the scene; only "spawn Shuriken" or
		// Instantiate put copies in.
		weapon.transform.position = new Vector3(0, 1, -4);
		Add<Renderer>("ShurikenModel", weapon.gameObject).material = new Material { name = "ShurikenMaterial" };
		weapon.innerCameras = Many("InnerCamera", 2, weapon.gameObject, false);
		weapon.shurikenTxt = Art<Texture>("ShurikenTexture", 2);
		weapon.attackObject = weapon.gameObject.AddComponent<vMeleeAttackObject>();
		weapon.attackObject.damage = 100;
		// With a Rigidbody, the engine moves each copy by its velocity on every fixed step.
		weapon.gameObject.AddComponent<Rigidbody>();
		Engine.Prefab(weapon.gameObject);
	}

	/// <summary>
	/// Gives every character 1000 health and the message names that TakeDamage sends on a hit and
	/// at zero health; the Collider lets the start's trigger command hand this character to
	/// OnTriggerEnter.
	/// </summary>
	static T Health<T>(T character) where T : vCharacter
	{
		character.maxHealth = character.currentHealth = 1000;
		character.onReceiveDamage = "DamageHealthController";
		character.onDead = "DeathController";
		character.gameObject.AddComponent<Collider>();
		return character;
	}

	static Transform Fighter(string name, int id, Sprite[] portraits, bool isFriend)
	{
		// Playable fighters are tagged Player; friends stay Untagged.
		var fighter = Make(name, null, true, isFriend ? "Untagged" : "Player");
		var controller = fighter.AddComponent<MyPlayerController>();
		controller.PlayerID = id;
		controller.isFriend = isFriend;
		controller.playerImages = portraits;
		// Friends get the companion character; the others get a third-person controller plus
		// lock-on.
		if (isFriend)
			Health(fighter.AddComponent<v_AICompanion>());
		else
		{
			Health(fighter.AddComponent<vThirdPersonController>());
			fighter.AddComponent<vLockOn>();
		}
		return Engine.Prefab(fighter).transform;
	}

	static Transform Enemy(string name, int id, Sprite[] portraits)
	{
		var enemy = Make(name, null, true, "Enemy");
		var controller = enemy.AddComponent<MyEnemyController>();
		controller.EnemyID = id;
		controller.opponentImages = portraits;
		// Enemies share the sensor name Sensor, which stays apart because each enemy is a separate
		// prefab.
		AI(enemy, "Sensor");
		return Engine.Prefab(enemy).transform;
	}

	static void AI(GameObject character, string sensorName)
	{
		var sensor = Make(sensorName, character);
		// The sensor's sphere collider starts disabled.
		sensor.AddComponent<SphereCollider>().enabled = false;
		Health(character.AddComponent<v_AIController>()).sphereSensor = sensor.AddComponent<vAISphereSensor>();
	}

	static void Loading()
	{
		// The loading scene has a start text, a splash image with three spare sprites, and a
		// spinner with rotationSpeed 90.
		var loading = Add<Loading>("Loading");
		loading.mStart = Add<Text>("StartText");
		loading.mStart.text = "Loading...";
		loading.mainImage = Add<Image>("Splash");
		loading.images = Art<Sprite>("Splash", 3);
		loading.mainImage.sprite = new Sprite { name = "LoadingSplash" };
		Add<SelfRotationInZ>("Spinner").rotationSpeed = 90;
	}
}
