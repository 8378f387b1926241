using UnityEngine;
using System.Collections;

class AiSimulator {

	//FIELDS

	private float[] earlyClickMultipliers = new float[3] {1.0f, 0.3f, 0.1f}; //so that shorter ai throw times can be capped by the minTime + a multiplier that increases with difficulty;

	/// <summary>
	/// Window after each throw during which a pending early click still applies; ResetEarlyClick
	/// clears the flag once it ends.
	/// </summary>
	private float misclickTimeAterThrow = 2.0f; //if the ai clicks while a disc is visible, this is the delay after the throw where subsequent non-throw ai throws will be penalized with a time multiplier
	
	private float[] aiThrowTimes;
	private float timeSinceReady;
	private float aiHitRate;
	private float nextThrowTime;

	private bool earlyClick = false;

	private float adaptionTime = 0f;
	private float adaptionRate = 0.05f;

	private GameModeSimulator simulator;
	private int difficulty;

	//CONSTRUCTOR

	public AiSimulator(int difficulty, GameModeSimulator simulator)
	{
		// difficulty indexes these tables and earlyClickMultipliers, so it must be 0 to 2;
		// aiThrowTimes holds the minimum then the maximum throw delay.
		this.aiThrowTimes = simulator.GetAiThrowTimes()[difficulty];

		this.aiHitRate = simulator.GetAiScoreChances()[difficulty];

		this.simulator = simulator;

		this.difficulty = difficulty;

		resetTimeSinceReady();
	}

	//METHODS

	public void update()
	{
		if(Settings.IsPaused())
			return;
		timeSinceReady+=Settings.getRealDeltaTime();
	}

	public void onThrow(int player)
	{
		// An AI throw lengthens later AI delays by 0.05 s and any other player's throw shortens
		// them.
		float adaptionSign = -1f;

		if(player == Controller_Script.aiPlayer)
			adaptionSign = 1f;

		adaptionTime += adaptionSign * adaptionRate;

		Controller_Script.instance.StartCoroutine(ResetEarlyClick());
	}

	IEnumerator ResetEarlyClick()
	{
		float timePassed = 0f;
		while(timePassed < misclickTimeAterThrow)
		{
			yield return null;
			timePassed+=Settings.getRealDeltaTime();
		}

		earlyClick = false;
	}

	public void onEarlyClick()
	{
		if(simulator.DoesPenalizeEarlyClick())
			earlyClick = true;
	}

	public bool getDoesThrow()
	{
		return (timeSinceReady >= nextThrowTime);
	}
	
	public void resetTimeSinceReady()
	{
		timeSinceReady=0;
		// adaptionTime moves the whole range: with times {2,4} and adaptionTime 0.1 the delay falls
		// in 2.1 to 4.1 s.
		nextThrowTime = Random.Range(aiThrowTimes[0],aiThrowTimes[1])+adaptionTime;

		if(earlyClick)
		{
			// An early click shortens the next delay, e.g. 3 s becomes 0.9 s at difficulty 1.
			nextThrowTime*=earlyClickMultipliers[difficulty];
			earlyClick = false;
		}
	}
	
	public float getHitChance()
	{
		return aiHitRate;
	}
}
