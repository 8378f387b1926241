using UnityEngine;

/**
 * Every throw goes in, along the best path to the hoop.
 */
public class ToddlersGameMode : GameModeSimulator {

	public ToddlersGameMode(int players, GameObject[] guiObjects) : base(players, guiObjects) {
	}

	public override float getThrowAccuracy(int player, GameObject slot) {
		return 1;
	}

	public override Vector3 getThrowSpeed(int player, Vector3 origin, float hitChance, int distance) {
		return BallScript.accuracyCalculator.getBestThrowSpeed(player, origin, distance, 0, true, false);
	}
}
