/*
 * End-of-game menu on its own camera; its clicks do nothing while that camera is disabled. Back
 * loads scene 1 and Replay loads scene 2.
 */
using UnityEngine;

public class EndgameMenu : MenuHandler {

    public static string ACTION_ID_EXIT = "Back";
    public static string ACTION_ID_REPLAY = "Replay";

    private GuiHandler guiHandler;
    private Camera endCamera;

	void Awake () {
		// Runs before Start, so Settings is ready before any handler reads it.
		Settings.init();
	}

    // Use this for initialization
    void Start() {
        // The menu must sit under the object holding its camera.
        endCamera = transform.parent.camera;
        guiHandler = new GuiHandler();
        guiHandler.RegisterClickHandler(new ClickHandler(endCamera));
    }

    // Update is called once per frame
    void Update() {
        guiHandler.HandleClickEvents();
    }

    public override void ClickButton(MenuActionButtonScript button) {
        if (!endCamera.enabled) {
            return;
        }

        if (button.actionId == EndgameMenu.ACTION_ID_EXIT) {
            Application.LoadLevel(1);
        }

        if (button.actionId == EndgameMenu.ACTION_ID_REPLAY) {
            Application.LoadLevel(2);
        }
    }

    public override void ClickChoiceButton(MenuChoiceButtonScript button) { }

    public override void ClickChoiceArrow(MenuChoiceArrowScript button) { }
}
