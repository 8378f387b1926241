/*
 * Sends game telemetry to two back ends: Unity Analytics custom events and a GoogleAnalyticsV3
 * object found in the scene. Every public static method first calls InitializeAnalytics, which
 * builds one shared instance on first use, so callers need no setup order. Game start and game end
 * report mode, length and opponent type to both back ends. Game end and session end then dispatch
 * the queued Google hits at once.
 */
using UnityEngine;
using System.Collections.Generic;
public class Analytics
{private GoogleAnalyticsV3 googleAnalyticsObj;

    public Analytics()
    {

    }

    private static Analytics _instance = null;
	public static void InitializeAnalytics()
	{
        // Only the first call starts the Unity SDK and searches the scene; later calls return
        // here, so the lookup is not repeated even if it found nothing.
        if (_instance != null) return;

        _instance = new Analytics();

		UnityEngine.Cloud.Analytics.UnityAnalytics.StartSDK ("YOUR_UNITY_ANALYTICS_APP_ID");
	
		// Find the Google Analytics object
		_instance.googleAnalyticsObj = GameObject.FindObjectOfType<GoogleAnalyticsV3>();
		
		// Make sure you have the googleAnalyticsObj in place
		if( _instance.googleAnalyticsObj == null )
		{
			Debug.LogError("Error - can't find GoogleAnalyticsV3 object");
		}
		else
		{
			// Hits sent from here on carry the game's version number.
			_instance.googleAnalyticsObj.bundleVersion = Settings.VERSION_NUMBER;
		}
    }

	public static void SessionStarted()
	{
		InitializeAnalytics();

		_instance.googleAnalyticsObj.StartSession();
	}

    public static void LogOpeningScreen()
    {
        InitializeAnalytics();
        _instance.googleAnalyticsObj.LogScreen("Opening Screen");
    }

    public static void LogOptionsScreen()
    {
        InitializeAnalytics();
        _instance.googleAnalyticsObj.LogScreen("Options Screen");
    }

    public static void LogGameStarted()
    {
        InitializeAnalytics();

        string tag = "Game Started";
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Mode", Settings.gameMode.ToString());
        // Game length is reported in minutes, so 300 seconds is sent as 5.
        data.Add("Time", Settings.getGameSeconds()/60);
        data.Add("Against", Settings.againstMode.ToString());
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(tag, data);

        _instance.googleAnalyticsObj.LogScreen("Game Screen");

        // The same start is also sent as a Google event tagged with three custom dimensions: mode,
        // opponent type and AI level.
        _instance.googleAnalyticsObj.LogEvent(
            new EventHitBuilder()
            .SetEventCategory("Game Stage")
            .SetEventAction("Started")
            .SetEventLabel("Game Started")
            .SetCustomDimension((int)GoogleCustomDimension.GameMode, Settings.gameMode.ToString())
            .SetCustomDimension((int)GoogleCustomDimension.AgainstMode, _instance.GetAgainstMode())
            .SetCustomDimension((int)GoogleCustomDimension.AiLevel, _instance.GetAiLevel())
            );
    }

    /// <summary>
    /// score[0] is the left side and score[1] the right; against the AI the left side counts as the
    /// player, so {3, 1} is recorded as a Player win.
    /// </summary>
    public static void LogGameEnded(bool hasAi, int[] score)
    {
        InitializeAnalytics();

        string tag = "Game Ended";
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Mode", Settings.gameMode.ToString());
        data.Add("Time", Settings.getGameSeconds()/60);
        data.Add("Against", Settings.againstMode.ToString());
        data.Add("AI", hasAi);
        data.Add("Left Score", score[0]);
        data.Add("Right Score", score[1]);

        if (hasAi)
        {
            if(score[0] > score[1])
                data["Winner"] = "Player";
            else if (score[0] < score[1])
                data["Winner"] = "Opponent";
            else
                data["Winner"] = "Draw";
        }

        EventHitBuilder eventBuilder = new EventHitBuilder()
            .SetEventCategory("Game Stage")
            .SetEventAction("Ended")
            .SetEventLabel("Game Ended")
            .SetCustomDimension((int)GoogleCustomDimension.GameMode, Settings.gameMode.ToString())
            .SetCustomDimension((int)GoogleCustomDimension.AgainstMode, _instance.GetAgainstMode())
            .SetCustomDimension((int)GoogleCustomDimension.AiLevel, _instance.GetAiLevel());

        // Exactly one metric is set to 1 (a win, loss or draw against the AI, otherwise a PvP or
        // solo game), so outcomes can be summed per category.
        if (hasAi)
        {
            if(score[0] > score[1])
                eventBuilder = eventBuilder.SetCustomMetric((int)GoogleCustomMetric.Wins, "1");
            else if (score[0] < score[1])
                eventBuilder = eventBuilder.SetCustomMetric((int)GoogleCustomMetric.Loses, "1");
            else
                eventBuilder = eventBuilder.SetCustomMetric((int)GoogleCustomMetric.Draws, "1");
        }
        else if(Settings.againstMode == Settings.AgainstMode.PVP)
        {
            eventBuilder = eventBuilder.SetCustomMetric((int)GoogleCustomMetric.Pvp, "1");
        }
        else
        {
            eventBuilder = eventBuilder.SetCustomMetric((int)GoogleCustomMetric.Solo, "1");
        }

        _instance.googleAnalyticsObj.LogEvent(eventBuilder);

        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(tag, data);

        // Sends the queued hits now rather than waiting for a later dispatch.
        Submit();
    }

	public static void SessionEnded()
	{
		InitializeAnalytics();

        _instance.googleAnalyticsObj.StopSession();

        Submit();
	}

	public static void Submit()
	{
		InitializeAnalytics();

		_instance.googleAnalyticsObj.DispatchHits();
	}

    /// <summary>
    /// Values start at 1 because the cast integers are the slot indexes given to SetCustomDimension
    /// and SetCustomMetric: GameMode 1 to AiLevel 3, and Wins 1 to Draws 5.
    /// </summary>
    private enum GoogleCustomDimension { GameMode = 1, AgainstMode, AiLevel };
    private enum GoogleCustomMetric { Wins = 1, Loses, Pvp, Solo, Draws }

    /// <summary>
    /// Maps the three AI modes to a difficulty label; any other mode, such as PVP, gives N/A.
    /// </summary>
    private string GetAiLevel()
    {
        if (Settings.againstMode == Settings.AgainstMode.AI_EASY)
            return "Easy";
        else if (Settings.againstMode == Settings.AgainstMode.AI_NORMAL)
            return "Normal";
        else if (Settings.againstMode == Settings.AgainstMode.AI_HARD)
            return "Hard";

        return "N/A";
    }

    /// <summary>
    /// Collapses every mode whose name starts with AI into one value, so AI_HARD sends AI while PVP
    /// sends PVP; difficulty is reported separately through GetAiLevel.
    /// </summary>
    private string GetAgainstMode()
    {
        if (Settings.againstMode.ToString().StartsWith("AI"))
            return "AI";

        return Settings.againstMode.ToString();
    }
}
