// The level scene (scene 2), built as Unity would load it, with every object the game's scripts
// use, each under a name of its own.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static class LevelScene
{
	/// <summary>
	/// Registers the level scene as scene 2 and starts it on the given level.
	/// </summary>
	public static void Start (int level)
	{
		// Registering first lets Load find Build for scene 2; currentLevel must also be set before
		// Load, because Build reads it to choose the level's objects.
		EngineStandIn.Register (2, Build);
		MyGlobalVariables.currentLevel = level;
		MyGlobalVariables.sceneToLoad = 2;
		EngineStandIn.Load (2);
	}

	/// <summary>
	/// Each object starts at the scene root and is then moved under parent; while Build runs,
	/// SetActive(false) only marks the object, because EngineStandIn wakes nothing until Load has
	/// finished building.
	/// </summary>
	static GameObject Make (string name, Transform parent, bool active = true)
	{
		GameObject made = new GameObject (name);
		made.transform.parent = parent;
		made.SetActive (active);
		return made;
	}

	static T Make<T> (string name, Transform parent, bool active = true) where T : Component, new()
	{
		return Make (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// A trigger zone: a box the player can walk into.
	/// </summary>
	static T Zone<T> (string name, Transform parent) where T : Component, new()
	{
		// The BoxCollider comes first so the enter command in Program finds an enabled Collider on
		// the zone; without one, entering prints an error.
		GameObject zone = Make (name, parent);
		zone.AddComponent<BoxCollider> ();
		return zone.AddComponent<T> ();
	}

	/// <summary>
	/// Faction 1 marks a friend, whose death raises OnFriendDeath; any other faction raises
	/// OnEnemyDeath with isRequiredEnemy as its argument.
	/// </summary>
	static GameObject Character (string name, Transform parent, bool active, int faction, bool isRequiredEnemy = true)
	{
		GameObject character = Make (name, parent, active);
		character.tag = "Flesh";
		character.AddComponent<AI> ().factionNum = faction;
		CharacterDamage damage = character.AddComponent<CharacterDamage> ();
		damage.isFriend = faction == 1;
		damage.isRequiredEnemy = isRequiredEnemy;
		return character;
	}

	static void Build ()
	{
		// Read once here, and every per-level choice below uses it; for example, level 3 builds 3
		// enemies under Level3.
		int level = MyGlobalVariables.currentLevel;
		GameManager game = Make<GameManager> ("GameManager", null);
		game.dayMat = new Material { name = "Day" };
		game.rainAndSnowMat = new Material { name = "Storm" };

		// Both AudioSources are assigned here, before Load wakes the scene, because
		// SoundManager.Awake reads their volumes.
		SoundManager sound = Make<SoundManager> ("SoundManager", null);
		sound.musicSource = Make<AudioSource> ("Music", sound.transform);
		sound.soundSource = Make<AudioSource> ("Sounds", sound.transform);
		sound.musicSource.clip = new AudioClip { name = "GameplayMusic" };
		sound.buttonClicked = new AudioClip { name = "ButtonClicked" };
		sound.levelComplete = new AudioClip { name = "LevelComplete" };
		sound.levelFail = new AudioClip { name = "LevelFail" };
		sound.dialogueBox = new AudioClip { name = "DialogueBox" };
		sound.meatPick = new AudioClip { name = "MeatPick" };
		sound.applePick = new AudioClip { name = "ApplePick" };
		game.soundManager = sound;

		UIHandler ui = Make<UIHandler> ("UIHandler", null);
		Transform hud = ui.transform;
		ui.gameManager = game;
		ui.soundManager = sound;
		game.uiHandlerScript = ui;
		ui.sniperBG = Make ("SniperBG", hud, false);
		ui.objDialogue = Make ("ObjectiveDialogue", hud, false);
		ui.objText = Make<Text> ("ObjectiveText", ui.objDialogue.transform);
		ui.okButton = Make ("OkButton", ui.objDialogue.transform);
		ui.pauseDialogue = Make ("PauseDialogue", hud, false);
		ui.levelFailDialogue = Make ("LevelFailDialogue", hud, false);
		ui.levelFailText = Make<Text> ("LevelFailText", ui.levelFailDialogue.transform);
		ui.watchVideoBtn = Make ("WatchVideo", ui.levelFailDialogue.transform);
		ui.levelCompleteDialogue = Make ("LevelCompleteDialogue", hud, false);
		ui.levelCompText = Make<Text> ("LevelCompleteText", ui.levelCompleteDialogue.transform);
		ui.cutSceneDialogue = Make ("CutSceneDialogue", hud, false);
		ui.cutSceneTxt = Make<Text> ("CutSceneText", ui.cutSceneDialogue.transform);
		ui.resumeText = Make ("ResumeText", hud, false);
		ui.resumeText.AddComponent<Text> ();
		ui.resumeText.AddComponent<Animation> ();
		// LaunchScene starts inactive, so its Awake and OnEnable wait until the loading object is
		// switched on.
		ui.loading = Make<LaunchScene> ("Loading", hud, false).gameObject;
		ui.goToNextPosition = Make ("GoToNextPosition", hud, false);
		// There are fifteen controls, Control0 to Control14; index 12 holds TimeText and is the
		// one CutSceneController.FinishCutScene switches on for timed levels.
		ui.fpControls = new GameObject[15];
		for (int i = 0; i < ui.fpControls.Length; i++) {
			ui.fpControls [i] = Make ("Control" + i, hud);
		}
		ui.timeText = Make<Text> ("TimeText", ui.fpControls [12].transform);
		ui.extraControls = new [] { Make ("ExtraControl0", hud), Make ("ExtraControl1", hud) };
		ui.fire1stPerson = Make<Image> ("Fire", hud);
		ui.healthFiller = Make<Image> ("HealthBar", hud);
		ui.criminalCountText = Make<Text> ("CriminalCount", hud);
		ui.bulletCountText = Make<Text> ("BulletCount", hud);
		ui.warningBar = Make ("WarningBar", hud, false);
		ui.warningBar.AddComponent<Animation> ();
		ui.warningText = Make<Text> ("WarningText", ui.warningBar.transform);
		ui.fadeOutSheet = Make ("FadeOutSheet", hud, false);
		ui.touchSprite = Make ("TouchSprite", hud);

		// The dialogue sits under the HUD, and UIHandler and GameSettings both point at this same
		// GameObject as the settings dialogue.
		GameSettings settings = Make<GameSettings> ("SettingsDialogue", hud, false);
		settings.settingsDialogue = ui.settingsDialog = settings.gameObject;
		settings.soundManager = sound;
		settings.musicSlider = Make<Slider> ("MusicSlider", settings.transform);
		settings.soundSlider = Make<Slider> ("SoundSlider", settings.transform);
		// The slider's new value is dropped, and the GameSettings handlers are called with no
		// argument.
		settings.musicSlider.onValueChanged.AddListener (value => settings.MusicSliderValueChanged ());
		settings.soundSlider.onValueChanged.AddListener (value => settings.SoundSliderValueChanged ());
		settings.removeAdsButton = Make ("RemoveAdsButton", settings.transform);

		Make<FPSDisplay> ("FPSDisplay", hud).gameObject.AddComponent<Text> ();
		LetterTyping typing = Make<LetterTyping> ("TypedText", hud);
		typing.MyText = typing.gameObject.AddComponent<Text> ();
		typing.uiHandlerScript = ui;
		typing.soundManager = sound;
		Make<Hide> ("Hint", hud);

		game.firstPersonData = Make ("FirstPersonData", null);
		game.fpsPlayer = Make ("Player", game.firstPersonData.transform);
		// The Player tag lets Program find the player and lets Checkpoint and PickUp accept it;
		// its BoxCollider is what the enter command passes to OnTriggerEnter.
		game.fpsPlayer.tag = "Player";
		game.fpsPlayer.AddComponent<BoxCollider> ();
		game.inputControlsHandler = game.fpsPlayer.AddComponent<InputControl> ();
		// FPSPlayer needs the UI handler, because each hit it takes updates the health bar.
		game.fpsPlayer.AddComponent<FPSPlayer> ().uiHandler = ui;
		game.gunHandler = game.fpsPlayer.AddComponent<PlayerWeapons> ();
		game.fpsCamera = Make ("FPSCamera", game.firstPersonData.transform);
		game.mainCam = Make<CameraControl> ("MainCamera", null).gameObject;

		GameObject fade = Make ("LevelLoadFade", null);
		fade.AddComponent<Image> ().color = new Color (0, 0, 0, 0);
		fade.AddComponent<LevelLoadFade> ();
		// Prefab takes the fade out of the scene list, so Load never wakes it and Find can't reach
		// it; only copies made by Object.Instantiate join the scene, each starting with a
		// transparent black Image.
		EngineStandIn.Prefab (fade);
		game.levelLoadFadeObj = fade.transform;

		game.firstPersonPositions = Make ("FirstPersonPositions", null).transform;
		game.levelObject = Make ("Levels", null);
		// There is one start and one level root per level, so child i of each parent belongs to
		// level i; for example, Start3 sits at x 300, turned 30 degrees.
		for (int i = 0; i < MyGlobalVariables.totalLevels; i++) {
			Transform start = Make ("Start" + i, game.firstPersonPositions).transform;
			start.localPosition = new Vector3 (i * 100, 0, 0);
			start.localEulerAngles = new Vector3 (0, i * 10, 0);
			Make ("Level" + i, game.levelObject.transform);
		}
		CutSceneController cutScene = Make<CutSceneController> ("CutScene", game.levelObject.transform.GetChild (10));
		cutScene.gameManager = game;
		game.cutScenes [10] = cutScene.gameObject;

		Transform levelRoot = game.levelObject.transform.GetChild (level);
		// Enemies are built inactive, one for each required kill on this level, named from Enemy1
		// upward; levels 6 and 8 get none.
		GameObject[] enemies = new GameObject[MyGlobalVariables.EnemyDeathCount ()];
		for (int i = 0; i < enemies.Length; i++) {
			enemies [i] = Character ("Enemy" + (i + 1), levelRoot, false, 2);
		}
		// There is one destination; level 3, for example, puts it at (300, 0, 50), turned 90
		// degrees.
		Transform[] destinations = { Make ("Destination1", levelRoot).transform };
		destinations [0].localPosition = new Vector3 (level * 100, 0, 50);
		destinations [0].localEulerAngles = new Vector3 (0, 90, 0);
		// Only level 14 uses EnemyActivationController2, which also takes two wave checkpoints;
		// both kinds get the same enemies, the same destination and two waves.
		if (level == 14) {
			EnemyActivationController2 waves = levelRoot.gameObject.AddComponent<EnemyActivationController2> ();
			waves.gameManager = game;
			waves.enemies = enemies;
			waves.destinations = destinations;
			waves.totalWave = 2;
			waves.checkPoints = new [] { Make ("WaveCheckPoint0", levelRoot), Make ("WaveCheckPoint1", levelRoot) };
		} else {
			EnemyActivationController waves = levelRoot.gameObject.AddComponent<EnemyActivationController> ();
			waves.gameManager = game;
			waves.enemies = enemies;
			waves.destinations = destinations;
			waves.totalWave = 2;
		}

		// Friends is its own friends root; each of the two friends is faction 1 and active, with a
		// slot 3 units apart, so level 4 gives (403, 0, 10) and (406, 0, 10).
		HasFriends friends = Make<HasFriends> ("Friends", levelRoot);
		friends.friends = friends.transform;
		friends.friendsPos = Make ("FriendPositions", levelRoot).transform;
		for (int i = 1; i <= 2; i++) {
			Character ("Friend" + i, friends.friends, true, 1);
			Make ("FriendPosition" + i, friends.friendsPos).transform.localPosition = new Vector3 (level * 100 + i * 3, 0, 10);
		}

		// At least one Food zone is built, even where the level needs none; level 6, needing 3,
		// gets Food1 to Food3.
		for (int i = 1; i <= Math.Max (1, MyGlobalVariables.FoodCount ()); i++) {
			Zone<PickUp> ("Food" + i, levelRoot);
		}
		Make<ArcheryDamage> ("ArcheryTarget", levelRoot);
		// The window stands for a friend behind it, the barrel for an enemy that is not required.
		Make<BreakableObject> ("Window", levelRoot).isFriend = true;
		Make<ExplosiveObject> ("Barrel", levelRoot).isRequiredEnemy = false;

		Zone<LevelFinish> ("Finish", levelRoot).gameManager = game;
		// The route finishes through two Checkpoint zones, and each zone hides itself when the
		// player enters it.
		LevelFinishCheckpoint route = Zone<LevelFinishCheckpoint> ("CheckpointFinish", levelRoot);
		route.gameManager = game;
		route.checkpoints = new [] { Zone<Checkpoint> ("Checkpoint1", levelRoot), Zone<Checkpoint> ("Checkpoint2", levelRoot) };
		Zone<LevelOver> ("Water", levelRoot).gameManager = game;
		Zone<DrownEffect> ("River", levelRoot).gameManager = game;
		EnemyActivated spotted = Make<EnemyActivated> ("Spotted", levelRoot);
		spotted.gameObject.AddComponent<MeshCollider> ();
		spotted.gameObject.AddComponent<MeshRenderer> ();
		spotted.gameManager = game;
		// The guard is active and not required, so its death raises OnEnemyDeath with false.
		spotted.currentEnemy = Character ("Guard", levelRoot, true, 2, false).transform;
		string[] alerts = { "ExplosiveAlert", "GunAlert", "BoundaryAlert" };
		for (int i = 0; i < alerts.Length; i++) {
			WarningAlert alert = Zone<WarningAlert> (alerts [i], levelRoot);
			alert.gameManager = game;
			// Each alert takes the AlertType whose value is its index here, so ExplosiveAlert gets
			// 0 and BoundaryAlert gets 2.
			alert.currentAlert = (WarningAlert.AlertType)i;
		}
		DoorAnimation doors = Zone<DoorAnimation> ("Doors", levelRoot);
		doors.door1 = Make<Animation> ("Door1", levelRoot).gameObject;
		doors.door2 = Make<Animation> ("Door2", levelRoot).gameObject;
	}
}
