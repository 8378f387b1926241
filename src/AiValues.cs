using UnityEngine;
using System.Collections.Generic;

/**
 * The AI's delays before it throws and its hit chances, for each AI level 0 to 2 (easy, normal,
 * hard), per game mode.
 */
public class AiValues {

	/**
	 * For each level, the shortest and the longest delay in seconds.
	 */
	public float[][] aiThrowTimes;
	public float[] aiScoreChances;

	/**
	 * Every mode uses the same values: delays {4,6}, {3,5} and {2,4} and hit chances 0.4, 0.6
	 * and 0.8.
	 */
	private static AiValues standard = new AiValues(new float[][] { new float[] {4, 6}, new float[] {3, 5}, new float[] {2, 4} }, new float[] {0.4f, 0.6f, 0.8f});

	public static Dictionary<System.Type, AiValues> aiPerMode = new Dictionary<System.Type, AiValues>() {
		{ typeof(ToddlersGameMode), standard },
		{ typeof(KidsGameMode), standard },
		{ typeof(TeenGameMode), standard },
		{ typeof(PinballGameMode), standard },
		{ typeof(ProGameModeNew), standard }
	};

	public AiValues(float[][] aiThrowTimes, float[] aiScoreChances) {
		this.aiThrowTimes = aiThrowTimes;
		this.aiScoreChances = aiScoreChances;
	}
}
