/*
 * Game setup menu: keys 1 to 5 start a match in a fixed mode against the AI, and choice buttons
 * cycle options stored in Settings. Play loads scene 2, after re-arming the tutorial for the
 * stored mode when the how-to flag is 1. Escape or Back return to scene 0.
 */
using UnityEngine;

public class MainMenu : MenuHandler {

    public static string ACTION_ID_EXIT = "Back";
    public static string ACTION_ID_PLAY = "Play";

    private GuiHandler guiHandler;

	void Awake () {
		Settings.init();
	}
	
	// Use this for initialization
	void Start () {
        guiHandler = new GuiHandler();
        guiHandler.RegisterClickHandler(new ClickHandler(Camera.main));
		Analytics.LogOptionsScreen();
	}

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            BackToPreviousMenu();
        }

        // The else-if chain means only the first matching key pressed this frame starts a game.
        if (Input.GetKeyDown("1")) {
            PlayGame(Settings.GameMode.TODDLERS, Settings.AgainstMode.ARTIFICIAL);
        }
        else if (Input.GetKeyDown("2")) {
			PlayGame(Settings.GameMode.KIDS, Settings.AgainstMode.ARTIFICIAL);
        }
        else if (Input.GetKeyDown("3")) {
			PlayGame(Settings.GameMode.TEENS, Settings.AgainstMode.ARTIFICIAL);
        }
        else if (Input.GetKeyDown("4")) {
			PlayGame(Settings.GameMode.PINBALL, Settings.AgainstMode.ARTIFICIAL);
        }
        else if (Input.GetKeyDown("5")) {
			PlayGame(Settings.GameMode.PRO, Settings.AgainstMode.ARTIFICIAL);
        }

        guiHandler.HandleClickEvents();
    }

    public override void ClickButton(MenuActionButtonScript button) {
        if (button.actionId == MainMenu.ACTION_ID_EXIT) {
            BackToPreviousMenu();
        }

        if (button.actionId == MainMenu.ACTION_ID_PLAY) {
			// The flag is 1 when the opening menu was left through HowTo, so the tutorial for the
			// chosen mode will show again.
			if (Settings.getProperty (Settings.PROPERTY_HOWTO) == 1) {
				int gameMode = Settings.getProperty(Settings.PROPERTY_GAME_MODE);
				TutorialImageScript.instance.ResetTutorial(gameMode);
			}
            Application.LoadLevel(2);
        }
    }
	
	public override void ClickChoiceButton(MenuChoiceButtonScript button) {
		CycleSelection(button.transform, 1);
	}
	
	public override void ClickChoiceArrow(MenuChoiceArrowScript button) {
		CycleSelection(button.transform, button.direction);
	}
	
	private void PlayGame(Settings.GameMode gameMode, Settings.AgainstMode againstMode) {
        Settings.againstMode = againstMode;
        Settings.gameMode = gameMode;
        Application.LoadLevel(2);
	}
	
	private void BackToPreviousMenu() {
        Application.LoadLevel(0);// main menu
	}

    /// <summary>
    /// Each sibling is stored at its value, so values must be unique and run from 0 up to count
    /// minus one. The visible sibling is the current choice, or 0 if none is visible.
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
        // Wraps backwards; with 3 choices, 0 - 1 gives -1 + 3 = 2, and 1 - 1 gives 0 + 3 = 3,
        // which the modulo turns into 0.
        if (newIndex <= 0) {
            newIndex += siblings.Length;
        }
        newIndex %= siblings.Length;
        siblings[index].renderer.enabled = false;
        siblings[newIndex].renderer.enabled = true;

        // Persists the new choice under the option's property name.
        Settings.setProperty(siblings[newIndex].property, siblings[newIndex].value);
    }
}
