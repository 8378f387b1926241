using UnityEngine;

/// <summary>
/// The game's settings: the version, int properties kept in PlayerPrefs, the chosen game mode,
/// opponent and game time, and pausing.
/// </summary>
public static class Settings {

	public static string VERSION_NUMBER = "1.0";

	public static string PROPERTY_SOUND = "Sound";
	public static string PROPERTY_HIGHSCORE = "Highscore";
	public static string PROPERTY_HOWTO = "HowTo";
	public static string PROPERTY_GAME_MODE = "GameMode";
	public static string PROPERTY_AGAINST_MODE = "AgainstMode";
	public static string PROPERTY_GAME_TIME = "GameTime";
	public static string PROPERTY_TUTORIAL_PREFIX = "Tutorial";

	/// <summary>
	/// In the order of the tutorial IDs.
	/// </summary>
	public enum GameMode { TODDLERS, KIDS, TEENS, PINBALL, PRO }
	/// <summary>
	/// ARTIFICIAL is a solo game: neither an AI nor a second player.
	/// </summary>
	public enum AgainstMode { AI_EASY, AI_NORMAL, AI_HARD, PVP, ARTIFICIAL }

	private static bool initialized = false;

	/// <summary>
	/// True only after the first init, so the splash shows on the first opening alone.
	/// </summary>
	public static bool FirstLoad { get; private set; }

	public static void init() {
		FirstLoad = !initialized;
		initialized = true;
	}

	public static bool isInitialized() {
		return initialized;
	}

	public static GameMode gameMode {
		get { return (GameMode)getProperty(PROPERTY_GAME_MODE); }
		set { setProperty(PROPERTY_GAME_MODE, (int)value); }
	}

	public static AgainstMode againstMode {
		get { return (AgainstMode)getProperty(PROPERTY_AGAINST_MODE); }
		set { setProperty(PROPERTY_AGAINST_MODE, (int)value); }
	}

	/// <summary>
	/// Choice value v of the game time is v + 1 minutes.
	/// </summary>
	public static int getGameSeconds() {
		return (getProperty(PROPERTY_GAME_TIME) + 1) * 60;
	}

	/// <summary>
	/// 0 when the property is missing.
	/// </summary>
	public static int getProperty(string key) {
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : 0;
	}

	public static void setProperty(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}

	public static bool hasProperty(string key) {
		return PlayerPrefs.HasKey(key);
	}

	public static void Pause() {
		Time.timeScale = 0;
	}

	public static void UnPause() {
		Time.timeScale = 1;
	}

	public static bool IsPaused() {
		return Time.timeScale == 0;
	}

	/// <summary>
	/// The frame's time in real seconds, which pausing does not stop.
	/// </summary>
	public static float getRealDeltaTime() {
		return Time.unscaledDeltaTime;
	}
}
