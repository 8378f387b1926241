using UnityEngine;

/**
 * Sets up a game: the game mode simulation for the chosen mode, the opponent (AI or second
 * player), the countdown and the game clock. It passes GUI clicks on to the game mode,
 * throws the ball when a player (or the AI) is ready and decides to throw, and keeps
 * the score until the time is up.
 */

public class Controller_Script : MonoBehaviour {

	private const string PROP_MATERIAL_LIGHTNESS = "_Lightness";
	
	public GameObject[] scoreObjects = new GameObject[2];
	public GameObject[] scoredNotifiers = new GameObject[2];
    public float gameTimeSeconds = 240.0f;
    
    public GameObject guiCamera;
	public GameObject ballObject;
	public GameObject[] toddlersGuiObjects = new GameObject[2];
	public GameObject[] kidsGuiObjects = new GameObject[2];
	public GameObject[] teenGuiObjects = new GameObject[2];
	public GameObject[] pinballGuiObjects = new GameObject[2];
	public GameObject[] proGuiObjects = new GameObject[2];
	public GameObject[] playerIconPrefabs = new GameObject[4];
	public GameObject timeObject;
	public GameObject countdownObject;
	public GameObject opponentIconContainer;
	public EndCameraScript endCamera;

	public AudioClip gameStartSound;
	public AudioClip gameEndSound;
	public AudioClip countBeepSound;

	public bool debugAlwaysScore;
	public bool debugAlwaysMiss;

	public Renderer dynamicMaterial;
	public Texture colorCourtTexture;
	public Texture monoCourtTexture;
	
	public Renderer[] darkenedRenderers;
	public Renderer[] disabledRenderersWhileDarkened;

	public float countdown = 3.99f;
	public float brightenTime = 1.0f;
	public float startLightness = 0.2f;
	public int endgameBeepSeconds = 5;
    
    private int[] score = new int[2];
	private bool gameOver = false;
	public bool hasAi = true;
	private bool readyToThrow = false;
	private GameObject readySlot;
	private float currentCount = 0.0f;
	private bool playedHorn = false;
	
	private AiSimulator ai;
	private BallScript ball;
	private GuiHandler guiHandler;

	public static readonly int aiPlayer = 1;

	public static GameModeSimulator simulator;
	public static Controller_Script instance;
    
    void Awake () {
		instance = this;
		// A level opened before the settings are initialized sends the player back to the first
		// scene.
		if (!Settings.isInitialized()) {
			Application.LoadLevel(0);
		}
	}

    /**
     * Initialize the level, a new game mode simulation and AI, if enabled.
     */
	void Start () {
		
		SetDynamicMaterialsTexture(monoCourtTexture);
		
		gameTimeSeconds = Settings.getGameSeconds();

		AudioListener.volume = Settings.getProperty(Settings.PROPERTY_SOUND);

		// aiLevel stays -1 unless an AI opponent is chosen. It then holds the AI level 0 to 2, and
		// the icon prefab index is one higher (1 to 3), which leaves index 0 for a second player.
		int aiLevel = -1;
		if (Settings.againstMode == Settings.AgainstMode.AI_EASY) {
			aiLevel = 0;
			CreateOpponentIcon(aiLevel + 1);
		}
		if (Settings.againstMode == Settings.AgainstMode.AI_NORMAL) {
			aiLevel = 1;
			CreateOpponentIcon(aiLevel + 1);
		}
		if (Settings.againstMode == Settings.AgainstMode.AI_HARD) {
			aiLevel = 2;
			CreateOpponentIcon(aiLevel + 1);
		}
		hasAi = aiLevel >= 0;

		int players = 1;
		if (Settings.againstMode == Settings.AgainstMode.PVP) {
			players++;
			CreateOpponentIcon(0);
			Debug.Log("Players: " + players);
		}
		
		if (Settings.gameMode == Settings.GameMode.TODDLERS) {
			simulator = new ToddlersGameMode(players, toddlersGuiObjects);
		}
		else if (Settings.gameMode == Settings.GameMode.KIDS){
			simulator = new KidsGameMode(players, kidsGuiObjects);
		}
		else if (Settings.gameMode == Settings.GameMode.TEENS) {
			simulator = new TeenGameMode(players, teenGuiObjects);
		}
		else if (Settings.gameMode == Settings.GameMode.PINBALL) {
			simulator = new PinballGameMode (players, pinballGuiObjects);
		}
		else if (Settings.gameMode == Settings.GameMode.PRO) {
			simulator = new ProGameModeNew(players, proGuiObjects);
		}
		
		ball = ballObject.GetComponent<BallScript>();
		// ai is created even without an AI opponent, using level 0, because Update and early
		// clicks always call it.
		if (!hasAi) {
			aiLevel = 0;
		}
			ai = new AiSimulator(aiLevel, simulator);
		
		guiHandler = new GuiHandler();
		guiHandler.RegisterClickHandler(new ClickHandler(guiCamera.camera));
		SetLightness(startLightness);
		// The ball stays hidden and the court stays darkened until the countdown ends.
		ball.gameObject.SetActive(false);
		currentCount = countdown;
		DrawTime();
		foreach (Renderer r in disabledRenderersWhileDarkened) {
			r.enabled = false;
		}

		Analytics.LogGameStarted();
		TutorialImageScript.instance.DisplayTutorialOnce((int)Settings.gameMode);
	}
	
	/**
 	 * Runs the countdown, then the AI, the game clock and the GUI click handling.
 	 * 
 	 * Update is executed if not paused
 	 */
	void Update () {
		
		if (Settings.IsPaused()){
			return;
		}
		
		// With countdown 3.99 and brightenTime 1.0, the digits show 3, 2 and 1, with a beep at
		// each change. Below 1.0, the horn plays once and the lighting ramps up.
		if (currentCount > 0.0f) {
			float displayTimerBefore = Mathf.FloorToInt(currentCount);
			currentCount -= Settings.getRealDeltaTime();
			float displayTimerAfter = Mathf.FloorToInt(currentCount);
			if (currentCount < brightenTime) {
				if (!playedHorn) {
					AudioSource.PlayClipAtPoint(gameStartSound, Camera.main.transform.position, 0.7f);
					foreach (Renderer r in disabledRenderersWhileDarkened) {
						r.enabled = true;
					}
					playedHorn = true;
					countdownObject.renderer.enabled = false;
				}
				// Example: with startLightness 0.2 and 0.5 seconds left of 1.0, progression is 0.5
				// and lightness is 0.6.
				float progression = 1.0f - currentCount / brightenTime;
				SetLightness(Mathf.Min(startLightness + progression * (1.0f - startLightness), 1.0f));
			} else {
				if (displayTimerBefore != displayTimerAfter) {
					AudioSource.PlayClipAtPoint(countBeepSound, Camera.main.transform.position);
				}
				countdownObject.GetComponent<TextMesh>().text = "" + (int)displayTimerAfter;
			}
			// The ramp can stop short of 1.0 on the last frame, so full lightness is set here. The
			// game clock only starts on the next frame.
			if (currentCount <= 0.0f) {
				ball.gameObject.SetActive(true);
				SetLightness(1.0f);
			}
			return;
		}

		
		//Give the AI a chance to initiate a ball throw
		ai.update();
		// The AI throws only while someone stands ready at a slot and the match is still running.
		if (hasAi && readyToThrow && ai.getDoesThrow() && !gameOver) {
			throwBall(aiPlayer, ai.getHitChance());
		}
		
		
		if (!gameOver) {
			float displayTimerBefore = Mathf.CeilToInt(gameTimeSeconds);
			gameTimeSeconds -= Settings.getRealDeltaTime();
			if (gameTimeSeconds <= 0) {
				GameOver();
			} else {
				// Beeps once each time the rounded-up seconds change within the last
				// endgameBeepSeconds. With 5, that is at 5, 4, 3, 2 and 1.
				if (Mathf.CeilToInt(gameTimeSeconds) <= endgameBeepSeconds && Mathf.CeilToInt(gameTimeSeconds) != displayTimerBefore) {
					AudioSource.PlayClipAtPoint(countBeepSound, Camera.main.transform.position);
				}
			}
		}
		// Still drawn after the end, so the clock shows 0:00.
		DrawTime();

		//If the game time isn't over yet, also handle GUI click events.
		if (!gameOver) {
			guiHandler.HandleClickEvents();
		}

		if (Input.GetKeyDown(KeyCode.E) && !gameOver) {
			GameOver();
		}
	}
	
	/**
	 * Does nothing while the game is paused.
	 */
	void OnGUI() {
		//Don't do any GUI related things while the game is paused
		if (Settings.IsPaused()){
			return;
		}
	}

	/**
	 * A GUI button was clicked. If a player is ready to throw, the game mode decides for
	 * every human player whether the click makes that player throw, and with which hit
	 * chance. A click before anyone is ready is passed on to the AI.
	 */
	public void HandleButtonClick(Clickable button){
		if (Settings.IsPaused()){
			return;
		}
		if (readyToThrow){
			for (int i = 0; i < 2; i++) {
				//You can't simulate clicking the AI button, so skip here.
				if (hasAi && i == aiPlayer) {
					continue;
				}
				if (simulator.getDoesThrow(i, readySlot, button)) {
					float hitChance = simulator.getThrowAccuracy(i, readySlot);
					// Always-miss is applied last, so it wins when both debug flags are set.
					if (debugAlwaysScore) {
						hitChance = 1;
					}
					if (debugAlwaysMiss) {
						hitChance = 0;
					}
					throwBall(i, hitChance);
				}
			}
		} else {
			ai.onEarlyClick();
		}
	}
	
	/**
	 * Scoring has happened!
	 */
	public void playerScored(GameObject slotThrown, int player) {
		// A throw is worth 2 points, or 3 from the two slots farthest from the thrower (slot
		// distance 3 or 4 in getSlotDistance). player must be 0 or 1.
		int scoreResult = 2;
		if (player == 0) {
			if (slotThrown.tag == "SlotLine1" || slotThrown.tag == "SlotLine2") {
				scoreResult = 3;
			}
		} 
		if (player == 1) {
			if (slotThrown.tag == "SlotLine5" || slotThrown.tag == "SlotLine4") {
				scoreResult = 3;
			}
		}
		//After player scored, increase the score and signal the scoreboard of the scoring
		//object
		score[player] += scoreResult;
		scoreObjects[player].GetComponent<TextMesh>().text = "" + score[player];
		Transform scoreNotifier = scoredNotifiers[player].transform;
		scoreNotifier.GetComponent<TextMesh>().text = "+" + scoreResult;
		scoreNotifier.GetComponent<TextFadeScript>().StartFade();
	}
	
	/**
	 * MouseOver detection
	 */
	public void setReady(GameObject slot) {
		// The first slot reached stays the ready slot until a throw clears readyToThrow.
		if (readyToThrow) {
			return;
		}
		if (gameOver) {
			return;
		}
		readyToThrow = true;
		ai.resetTimeSinceReady();
		readySlot = slot;
		simulator.onReady(slot);
	}
	
	/**
	 * Change tiling/texture of dynamic materials (walls and DJ desk)
	 */
	public void SetDynamicMaterialsTexture(Texture texture){
		// Changes the shared material, so every renderer using it shows the new texture.
		dynamicMaterial.sharedMaterial.mainTexture = texture;
	}
	
	/**
	 * Throws the ball from player with the given hit chance.
	 */
	private void throwBall(int player, float hitChance) {
		//Needs hitchance to calculate velocity
		ball.throwBall(player, hitChance, GameModeSimulator.getSlotDistance(player, readySlot));
		//Game mode needs to remove the randomized excluded target slot, it it's available
		simulator.onThrow(readySlot);
		//Notify the AI of the throw
		ai.onThrow(player);
		// Cleared only after the calls above, which use the readySlot of this throw.
		readyToThrow = false;
	}
	
	
	private void drawGUIBox(int location, string text){
		GUI.Box(new Rect (50.0f, 50.0f + location * 21, 150, 20), text);
	}
	
	/**
	 * Controls the lightness of the darkened renderers. 0.0 is pitch black, 1.0 is full color.
	 */
	private void SetLightness(float lightness) {
		foreach (Renderer r in darkenedRenderers) {
			r.sharedMaterial.SetFloat(PROP_MATERIAL_LIGHTNESS, lightness);
		}
	}
	
	/**
	 * Set the time
	 */
	private void DrawTime() {
		// The time is rounded up once, then split: 125.3 seconds shows 2:06 and 239.98 shows 4:00.
		int roundedSeconds = Mathf.CeilToInt(gameTimeSeconds);
		int gameMinutes = roundedSeconds / 60;
		int gameSeconds = roundedSeconds % 60;
		string text = "" + gameMinutes + ":";
		if (gameSeconds < 10) {
			text += "0";
		}
		text += "" + gameSeconds;
		timeObject.GetComponent<TextMesh>().text = text;
	}
	
	/**
	 * Creates the opponent icon, here and on the end camera
	 */
	private void CreateOpponentIcon(int prefabIndex) {
		GameObject newIcon = Instantiate(playerIconPrefabs[prefabIndex]) as GameObject;
		newIcon.transform.parent = opponentIconContainer.transform;
		newIcon.transform.localPosition = Vector3.zero;
		newIcon.transform.localRotation = Quaternion.identity;
		newIcon.transform.localScale = new Vector3(1, 1, 1);
		endCamera.SetOpponentIcon(playerIconPrefabs[prefabIndex]);
	}
	
	/**
	 * Time is out. Records the statistics, sets the gameOver flag, stores a new highscore
	 * and switches from the GUI to the end camera.
	 */
	private void GameOver() {
		Analytics.LogGameEnded(hasAi, score);
		// Ties and PvP games never count as wins.
		if (hasAi && score[0] > score[aiPlayer]) {
			IncreasePrefsValue("WINS");
		}
		int finished = IncreasePrefsValue("FINISHED_SESSIONS");
		if (!hasAi) {
			IncreasePrefsValue("PVP");
		}
		// finished is at least 1 here, so the ratio is defined. Example: 6 likes out of 7 sessions
		// (0.86) or 16 out of 30 (0.53) trigger RateUs.
		int likes = GetPrefsValue("WINS") + GetPrefsValue("PVP");
		bool cond1 = likes > 5 && (float)likes / finished > 0.75f;
		bool cond2 = likes > 15 && (float)likes / finished > 0.5f;
		if (cond1 || cond2) {
			RateUs();
		}
		AudioSource.PlayClipAtPoint(gameEndSound, Camera.main.transform.position);
		gameOver = true;
		// Zero keeps the clock at 0:00, and together with gameOver it stops the clock branch in
		// Update.
		gameTimeSeconds = 0;
		// The highscore is kept only for player 0, and only in games against the AI.
		if (hasAi && score[0] > Settings.getProperty(Settings.PROPERTY_HIGHSCORE)) {
			Settings.setProperty(Settings.PROPERTY_HIGHSCORE, score[0]);
		}
		endCamera.SetWinner(score);
		endCamera.gameObject.SetActive(true);
		guiCamera.SetActive(false);
	}
	
	private int IncreasePrefsValue(string prefsKey) {
		// A missing key counts as 0, so the first call stores 1.
		int currentValue = PlayerPrefs.HasKey(prefsKey) ? PlayerPrefs.GetInt(prefsKey) + 1 : 1;
		PlayerPrefs.SetInt(prefsKey, currentValue);
		return currentValue;
	}
	
	private int GetPrefsValue(string prefsKey) {
		int currentValue = PlayerPrefs.HasKey(prefsKey) ? PlayerPrefs.GetInt(prefsKey) : 0;
		return currentValue;
	}
	
	private void RateUs() {
		Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
	}
	
}
