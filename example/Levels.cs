// Builds the game's levels from code, as the editor's Inspector would wire them, with the game's
// own scripts and only the objects that they look up or are handed. Art is a blank placeholder:
// empty textures and silent clips. Screen objects sit in front of their camera, a pixel a unit.
using UnityEngine;

public static class Levels {

	private const string MENU_HANDLER = "Menu Handler";

	public static void Build(int level) {
		if (level == 0) {
			BuildOpeningScreen();
		} else if (level == 1) {
			BuildModeMenu();
		} else {
			BuildGame();
		}
	}

	private static void BuildOpeningScreen() {
		Transform camera = MainCamera(0, 0, 0);
		OpeningMenu menu = Make(MENU_HANDLER, null, 0, 0, 0).AddComponent<OpeningMenu>();
		menu.tag = MENU_HANDLER;
		menu.clickSound = Clip("click");
		menu.buttons = Make("Buttons", camera, 0, 0, 0);
		menu.buttons.SetActive(false);
		string[] actions = { "Play", "HowTo", "Credits", "Like", "Exit" };
		for (int i = 0; i < actions.Length; i++) {
			Button<MenuActionButtonScript>(actions[i], menu.buttons.transform, 0, 100 - 40 * i).actionId = actions[i];
		}
		menu.credits = Text("Credits Text", camera, 0, 150, "Made by Example Studio");
		menu.credits.SetActive(false);
		Button<MenuActionButtonScript>("Credits Off", menu.credits.transform, 0, -250).actionId = "Credits Off";
		menu.versionText = Make("Version", null, 0, 0, 0).AddComponent<GUIText>();

		GameObject splashCamera = Make("Splash Camera", null, 10000, 0, 0);
		splashCamera.AddComponent<Camera>();
		SplashScreenScript splash = splashCamera.AddComponent<SplashScreenScript>();
		splash.splashObjects = new GameObject[] { Shown("Splash 1", splashCamera.transform, 0, 0), Shown("Splash 2", splashCamera.transform, 0, 0) };
		splash.buttons = menu.buttons;
		splash.splashCamera = splashCamera;

		Make("Google Analytics", null, 0, 0, 0).AddComponent<GoogleAnalyticsV3>();
	}

	private static void BuildModeMenu() {
		Transform camera = MainCamera(0, 0, 0);
		MainMenu menu = Make(MENU_HANDLER, null, 0, 0, 0).AddComponent<MainMenu>();
		menu.tag = MENU_HANDLER;
		menu.clickSound = Clip("click");
		ChoiceGroup(camera, "Game Mode", 100, Settings.PROPERTY_GAME_MODE, 0, "Toddlers", "Kids", "Teens", "Pinball", "Pro");
		ChoiceGroup(camera, "Opponent", 60, Settings.PROPERTY_AGAINST_MODE, 1, "AI Easy", "AI Normal", "AI Hard", "PvP");
		ChoiceGroup(camera, "Game Time", 20, Settings.PROPERTY_GAME_TIME, 3, "1 min", "2 min", "3 min", "4 min", "5 min");
		ChoiceGroup(camera, "Sound", -20, Settings.PROPERTY_SOUND, 1, "Sound Off", "Sound On");
		Button<MenuActionButtonScript>("Play", camera, 0, -60).actionId = "Play";
		Button<MenuActionButtonScript>("Back", camera, 0, -100).actionId = "Back";
		Tutorial();
	}

	private static void BuildGame() {
		MainCamera(0, 2, -10);
		Controller_Script controller = Make("Game Controller", null, 0, 0, 0).AddComponent<Controller_Script>();
		controller.gameStartSound = Clip("horn");
		controller.gameEndSound = Clip("end horn");
		controller.countBeepSound = Clip("beep");

		Material courtMaterial = new Material();
		courtMaterial.name = "court";
		GameObject court = Shown("Court", null, 0, -0.5f, 0);
		court.renderer.sharedMaterial = courtMaterial;
		GameObject walls = Shown("Walls", null, 0, 4, 3);
		walls.renderer.sharedMaterial = courtMaterial;
		controller.darkenedRenderers = new Renderer[] { court.renderer, walls.renderer };
		controller.dynamicMaterial = walls.renderer;
		controller.monoCourtTexture = Texture("mono court");
		controller.colorCourtTexture = Texture("color court");
		controller.disabledRenderersWhileDarkened = new Renderer[] { Shown("Lights", null, 0, 5, 0).renderer };

		// Slots in a row along x; player 1's hoop lies beyond SlotLine1 and player 0's beyond
		// SlotLine5.
		GameObject slots = Make("Slots", null, 0, 0, 0);
		for (int i = 1; i <= 5; i++) {
			Shown("SlotLine" + i, slots.transform, i - 3, 0, 0).tag = "SlotLine" + i;
		}
		GameObject ballObject = Make("Ball", null, 0, 2, 0);
		ballObject.AddComponent<Renderer>();
		ballObject.AddComponent<Rigidbody>();
		ballObject.AddComponent<FadeScript>();
		BallScript ball = ballObject.AddComponent<BallScript>();
		ball.slotsContainer = slots;
		ball.gameController = controller.gameObject;
		ball.hoopGameObjects = new GameObject[] { Hoop(0, 4), Hoop(1, -4) };
		ball.spawnLocaitonGameObj = Make("Spawn", null, 0, 2, 0);
		ball.scoredAudio = Clip("scored");
		ball.throwAudio = Clip("throw");
		CollisionSoundScript sounds = ballObject.AddComponent<CollisionSoundScript>();
		sounds.minCollisionVelocity = 1;
		sounds.velocityForMaxVolume = 10;
		sounds.clips = new AudioClip[] { Clip("net"), Clip("board") };
		sounds.colliderNames = new string[] { "Win_Trigger", "Board" };
		controller.ballObject = ballObject;

		PauseMenu pauseMenu = BuildPauseMenu();
		GameObject gui = Make("GUI Camera", null, 10000, 0, 0);
		gui.AddComponent<Camera>();
		controller.guiCamera = gui;
		controller.scoreObjects = new GameObject[] { Text("Score 0", gui.transform, -300, 200, "0"), Text("Score 1", gui.transform, 300, 200, "0") };
		controller.scoredNotifiers = new GameObject[] { Text("Scored 0", gui.transform, -300, 160, ""), Text("Scored 1", gui.transform, 300, 160, "") };
		foreach (GameObject notifier in controller.scoredNotifiers) {
			notifier.AddComponent<TextFadeScript>();
		}
		controller.timeObject = Text("Time", gui.transform, 0, 200, "");
		controller.countdownObject = Text("Countdown", gui.transform, 0, 0, "");
		controller.toddlersGuiObjects = PlayerButtons(gui.transform);
		controller.kidsGuiObjects = PlayerButtons(gui.transform);
		controller.teenGuiObjects = PlayerButtons(gui.transform);
		controller.pinballGuiObjects = PlayerButtons(gui.transform);
		controller.proGuiObjects = PlayerButtons(gui.transform);
		MenuActionButtonScript pause = Button<MenuActionButtonScript>("Pause", gui.transform, 350, 220);
		pause.actionId = "Pause";
		pause.menuHandler = pauseMenu;
		controller.opponentIconContainer = Make("Opponent Icon", gui.transform, 300, 240, 10);
		Shown("Spinner", gui.transform, -350, 220).AddComponent<GuiRotator>();

		GameObject prefabs = Make("Prefabs", null, 0, 0, 0);
		prefabs.SetActive(false);
		controller.playerIconPrefabs = new GameObject[] { Shown("PvP Icon", prefabs.transform, 0, 0), Shown("Easy AI Icon", prefabs.transform, 0, 0), Shown("Normal AI Icon", prefabs.transform, 0, 0), Shown("Hard AI Icon", prefabs.transform, 0, 0) };

		GameObject endCamera = Make("End Camera", null, 20000, 0, 0);
		endCamera.AddComponent<Camera>();
		EndCameraScript end = endCamera.AddComponent<EndCameraScript>();
		end.opponentIconContainer = Make("End Opponent Icon", endCamera.transform, 300, 100, 10);
		end.winnerIcons = new GameObject[] { Shown("Winner 0", endCamera.transform, -300, 150), Shown("Winner 1", endCamera.transform, 300, 150) };
		end.scoreTexts = new TextMesh[] { Text("End Score 0", endCamera.transform, -300, 50, "").GetComponent<TextMesh>(), Text("End Score 1", endCamera.transform, 300, 50, "").GetComponent<TextMesh>() };
		EndgameMenu endMenu = Make("Endgame Menu", endCamera.transform, 0, 0, 0).AddComponent<EndgameMenu>();
		endMenu.clickSound = Clip("click");
		foreach (string action in new string[] { "Back", "Replay" }) {
			MenuActionButtonScript button = Button<MenuActionButtonScript>(action, endCamera.transform, action == "Back" ? -100 : 100, -150);
			button.actionId = action;
			button.menuHandler = endMenu;
		}
		controller.endCamera = end;
		endCamera.SetActive(false);

		Tutorial();
	}

	private static PauseMenu BuildPauseMenu() {
		GameObject camera = Make("Pause Camera", null, 30000, 0, 0);
		camera.AddComponent<Camera>().enabled = false;
		PauseMenu menu = Make(MENU_HANDLER, camera.transform, 0, 0, 0).AddComponent<PauseMenu>();
		menu.tag = MENU_HANDLER;
		menu.clickSound = Clip("click");
		string[] actions = { "Play", "Back", "Help" };
		for (int i = 0; i < actions.Length; i++) {
			Button<MenuActionButtonScript>(actions[i], camera.transform, 0, 60 - 40 * i).actionId = actions[i];
		}
		ChoiceGroup(camera.transform, "Sound", -60, Settings.PROPERTY_SOUND, 1, "Sound Off", "Sound On");
		return menu;
	}

	/// <summary>
	/// A hoop with its board as child 0, whose box lies behind the rim, and its win trigger.
	/// </summary>
	private static GameObject Hoop(int player, float x) {
		GameObject hoop = Make("Hoop " + player, null, x, 3, 0);
		GameObject board = Make("Board " + player, hoop.transform, 0, 0, 0);
		board.tag = "Board";
		BoxCollider boardBox = board.AddComponent<BoxCollider>();
		boardBox.center = new Vector3(x > 0 ? 0.4f : -0.4f, 0.5f, 0);
		boardBox.size = new Vector3(0.1f, 1.2f, 1.2f);
		GameObject trigger = Make("Win Trigger " + player, hoop.transform, 0, 0, 0);
		trigger.tag = "Win_Trigger";
		BoxCollider triggerBox = trigger.AddComponent<BoxCollider>();
		triggerBox.isTrigger = true;
		triggerBox.size = new Vector3(0.5f, 0.3f, 0.38f);
		return hoop;
	}

	private static GameObject[] PlayerButtons(Transform gui) {
		GameObject[] buttons = { Button<GameButtonScript>("Player 0 Button", gui, -300, -200).gameObject, Button<GameButtonScript>("Player 1 Button", gui, 300, -200).gameObject };
		foreach (GameObject button in buttons) {
			button.SetActive(false);
		}
		return buttons;
	}

	private static void Tutorial() {
		GameObject tutorial = Make("Tutorial", null, 0, 0, 0);
		tutorial.AddComponent<GUITexture>().enabled = false;
		TutorialImageScript script = tutorial.AddComponent<TutorialImageScript>();
		string[] modes = { "Toddlers", "Kids", "Teens", "Pinball", "Pro" };
		for (int i = 0; i < modes.Length; i++) {
			script.tutorialImages[i] = Texture(modes[i] + " tutorial");
		}
	}

	private static void ChoiceGroup(Transform camera, string group, float y, string property, int shown, params string[] choices) {
		Transform parent = Make(group, camera, 0, y, 0).transform;
		for (int i = 0; i < choices.Length; i++) {
			MenuChoiceButtonScript choice = Button<MenuChoiceButtonScript>(choices[i], parent, 0, 0);
			choice.property = property;
			choice.value = i;
			choice.renderer.enabled = i == shown;
		}
		Button<MenuChoiceArrowScript>(group + " <", parent, -100, 0).direction = -1;
		Button<MenuChoiceArrowScript>(group + " >", parent, 100, 0).direction = 1;
	}

	private static Transform MainCamera(float x, float y, float z) {
		GameObject camera = Make("Main Camera", null, x, y, z);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera.transform;
	}

	private static GameObject Make(string name, Transform parent, float x, float y, float z) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	private static GameObject Shown(string name, Transform parent, float x, float y, float z = 10) {
		GameObject go = Make(name, parent, x, y, z);
		go.AddComponent<Renderer>();
		return go;
	}

	private static GameObject Text(string name, Transform parent, float x, float y, string text) {
		GameObject go = Shown(name, parent, x, y);
		go.AddComponent<TextMesh>().text = text;
		return go;
	}

	private static T Button<T>(string name, Transform parent, float x, float y) where T : Clickable {
		GameObject go = Shown(name, parent, x, y);
		go.AddComponent<BoxCollider>().size = new Vector3(60, 30, 1);
		return go.AddComponent<T>();
	}

	private static Texture Texture(string name) {
		Texture texture = new Texture();
		texture.name = name;
		return texture;
	}

	private static AudioClip Clip(string name) {
		return new AudioClip(name, 0.1f);
	}
}
