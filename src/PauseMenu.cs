/*
 * In-game pause menu on its own camera, whose enabled state is what this menu treats as paused.
 * Escape toggles between Pause and Continue. The Pause and Help buttons always work; every other
 * button and choice is ignored while the camera is off. Back clears the pause before loading scene
 * 0.
 */
using UnityEngine;

public class PauseMenu : MenuHandler {
    public static string ACTION_ID_EXIT = "Back";
    public static string ACTION_ID_PLAY = "Play";
    public static string ACTION_ID_PAUSE = "Pause";
	public static string ACTION_ID_HELP = "Help";

    private GuiHandler guiHandler;
    private Camera pauseCamera;

	void Awake () {
		Settings.init();
	}
	
    // Use this for initialization
    void Start() {
        pauseCamera = transform.parent.camera;
        guiHandler = new GuiHandler();
        guiHandler.RegisterClickHandler(new ClickHandler(pauseCamera));
    }

    // Update is called once per frame
    void Update() {

        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (pauseCamera.enabled) {
                Continue();
            }
            else {
                Pause();
            }
        }
        guiHandler.HandleClickEvents();
    }

    public override void ClickButton(MenuActionButtonScript button) {
        if (button.actionId == PauseMenu.ACTION_ID_PAUSE) {
            Pause();
        }

		// Casts the game mode to a tutorial id, so the enum order must match TutorialImageScript's
		// ids. Showing a tutorial also pauses through Settings.
		if (button.actionId == PauseMenu.ACTION_ID_HELP) {
			TutorialImageScript.instance.DisplayTutorial((int)Settings.gameMode);
		}

        // Below this point only the visible pause menu may act.
        if (!pauseCamera.enabled) {
            return;
        }

        if (button.actionId == PauseMenu.ACTION_ID_EXIT) {
            BackToMenu();
        }

        if (button.actionId == PauseMenu.ACTION_ID_PLAY) {
            Continue();
        }
    }

    public override void ClickChoiceButton(MenuChoiceButtonScript button) {
        if (!pauseCamera.enabled) {
            return;
        }
        CycleSelection(button.transform, 1);
        // The stored choice value becomes the listener volume at once, so a value of 0 mutes and 1
        // is full volume.
        if (button.property == Settings.PROPERTY_SOUND) {
            AudioListener.volume = Settings.getProperty(Settings.PROPERTY_SOUND);
        }
    }

    public override void ClickChoiceArrow(MenuChoiceArrowScript button) {
        if (!pauseCamera.enabled) {
            return;
        }
        CycleSelection(button.transform, button.direction);
    }

    /// <summary>
    /// Settings holds the pause; the camera only shows the menu and gates its clicks.
    /// </summary>
    private void Pause() {
        Settings.Pause();
        pauseCamera.enabled = true;
    }

    private void Continue() {
        pauseCamera.enabled = false;
        Settings.UnPause();
    }

    private void BackToMenu() {
        // The pause in Settings is cleared here, since leaving through Back does not call
        // Continue.
        Settings.UnPause();
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Same wraparound as the main menu: with 4 choices, going +1 from index 3 gives 4 % 4 = 0.
    /// </summary>
    private void CycleSelection(Transform button, int direction) {
        int index = 0;
        MenuChoiceButtonScript[] siblings = new MenuChoiceButtonScript[button.transform.parent.GetComponentsInChildren<MenuChoiceButtonScript>().Length];
        foreach (MenuChoiceButtonScript sibling in button.transform.parent.GetComponentsInChildren<MenuChoiceButtonScript>()) {
            siblings[sibling.value] = sibling;
            if (sibling.renderer.enabled) {
                index = sibling.value;
            }
        }
        int newIndex = index + direction;
        if (newIndex <= 0) {
            newIndex += siblings.Length;
        }
        newIndex %= siblings.Length;
        siblings[index].renderer.enabled = false;
        siblings[newIndex].renderer.enabled = true;

        Settings.setProperty(siblings[newIndex].property, siblings[newIndex].value);
    }
}
