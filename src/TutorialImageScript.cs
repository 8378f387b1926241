/*
 * Full-screen tutorial overlay reached through the static instance set in Awake. Each tutorial id
 * has a Settings flag, named PROPERTY_TUTORIAL_PREFIX plus the id, that is 1 while the tutorial is
 * due. DisplayTutorialOnce shows it only then, every display sets it to 0, and ResetTutorial sets
 * it back to 1. Showing the image pauses the game; while paused and visible, a click or a new
 * touch hides it and unpauses.
 */
using UnityEngine;

public class TutorialImageScript : MonoBehaviour {

    public static TutorialImageScript instance;
	
	/// <summary>
	/// Ids index tutorialImages and are compared with Settings.GameMode cast to int.
	/// </summary>
	public static int TUTORIAL_ID_TODDLERS = 0;
	public static int TUTORIAL_ID_KIDS = 1;
	public static int TUTORIAL_ID_TEENS = 2;
	public static int TUTORIAL_ID_PINBALL = 3;
	public static int TUTORIAL_ID_PRO = 4;
	public Texture[] tutorialImages = new Texture[5];

    private float origTimeScale;

    public void Awake() {
		instance = this;
    }
	
	public void Start () {
		// Centres the overlay and sizes it to the screen as measured once at Start.
		guiTexture.pixelInset = new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height);
	}
	
	public void Update() {

        if (Settings.IsPaused() && guiTexture.enabled) {
            if (Input.GetMouseButtonDown(0)) {
                StopDisplay();
            }
            else {
                // Any touch that began this frame closes the overlay.
                foreach (Touch touch in Input.touches) {
                    if (touch.phase == TouchPhase.Began) {
                        StopDisplay();
                    }
                }
            }
        }
	}

    public void StopDisplay() {
        guiTexture.enabled = false;
        Settings.UnPause();
    }

    public void DisplayTutorialOnce(int tutorialId) {
		if (ShouldPlayTutorial(tutorialId)) {
			DisplayTutorial(tutorialId);
		}
	}
	
	public void DisplayTutorial(int tutorialId) {
		DisplayTutorial(GetTutorialImageById(tutorialId));
		TutorialDisplayed(tutorialId);
	}

	public void ResetTutorial(int tutorialId) {
		Settings.setProperty(GetSettingKey(tutorialId), 1);
	}

	private static string GetSettingKey(int tutorialId) {
		string settingKey = Settings.PROPERTY_TUTORIAL_PREFIX + tutorialId;
		return settingKey;
	}
	
	private void DisplayTutorial(Texture tutorialImage) {
		guiTexture.enabled = true;
		guiTexture.texture = tutorialImage;
		Settings.Pause();
	}
	
	private bool ShouldPlayTutorial(int tutorialId) {
		string settingsKey = GetSettingKey(tutorialId);
		// A flag never stored counts as due, so a first-time player sees the tutorial.
		if (!Settings.hasProperty(settingsKey)) {
			Settings.setProperty(settingsKey, 1);
		}
		return Settings.getProperty(settingsKey) == 1;
	}
	
	private void TutorialDisplayed(int tutorialId) {
		Settings.setProperty(GetSettingKey(tutorialId), 0);
	}
	
	private Texture GetTutorialImageById(int tutorialId) {
		// An id past the array logs an error and yields null; DisplayTutorial still shows the
		// empty overlay, pauses and marks the id as displayed.
		if (tutorialImages.Length <= tutorialId) {
			Debug.LogError("Error - tutorial ID invalid: " + tutorialId);
			return null;
		}
		
		return tutorialImages[tutorialId];
	}
}
