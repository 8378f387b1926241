/*
 * Title screen: shows the version, reports a session start to Analytics once per run and routes
 * buttons. Play and HowTo both load scene 1 but first set the how-to flag to 0 or 1. Credits swaps
 * the button group for the credits, and Credits Off swaps them back. Exit or Escape end the
 * analytics session and quit.
 */
using UnityEngine;

public class OpeningMenu : MenuHandler {

    public static string ACTION_ID_EXIT = "Exit";
    public static string ACTION_ID_PLAY = "Play";
	public static string ACTION_ID_HOWTO = "HowTo";
	public static string ACTION_ID_LIKE = "Like";
    public static string ACTION_ID_CREDITS = "Credits";
    public static string ACTION_ID_CREDITS_OFF = "Credits Off";
    public GameObject credits;
    public GameObject buttons;
	public GUIText versionText;

    private GuiHandler guiHandler;
	/// <summary>
	/// Static, so it survives scene loads and a return to this menu does not log a new session.
	/// </summary>
	private static bool firstTime = true;

	void Awake () {
		Settings.init();
	}
	
    // Use this for initialization
    void Start() {
        guiHandler = new GuiHandler();
        guiHandler.RegisterClickHandler(new ClickHandler(Camera.main));

        versionText.text = Settings.VERSION_NUMBER;
		if (firstTime) {
			Analytics.SessionStarted ();
			firstTime = false;
		}
		Analytics.LogOpeningScreen ();
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Analytics.SessionEnded();
            Application.Quit();
        }
        guiHandler.HandleClickEvents();
    }

    public override void ClickButton(MenuActionButtonScript button) {
        if (button.actionId == OpeningMenu.ACTION_ID_EXIT) {
            Analytics.SessionEnded();
            Application.Quit();
        }

        if (button.actionId == OpeningMenu.ACTION_ID_PLAY) {
			// The next menu reads this flag to decide whether to show the tutorial again.
			Settings.setProperty(Settings.PROPERTY_HOWTO, 0);
            Application.LoadLevel(1);
        }

		if (button.actionId == OpeningMenu.ACTION_ID_HOWTO) {
			Settings.setProperty(Settings.PROPERTY_HOWTO, 1);
			Application.LoadLevel (1);
		}

		if (button.actionId == OpeningMenu.ACTION_ID_CREDITS) {
            credits.SetActive(true);
            buttons.SetActive(false);
        }

        if (button.actionId == OpeningMenu.ACTION_ID_CREDITS_OFF) {
            credits.SetActive(false);
            buttons.SetActive(true);
        }

		if (button.actionId == OpeningMenu.ACTION_ID_LIKE) {
			Application.OpenURL("https://www.facebook.com/examplestudio");
		}
    }
}
