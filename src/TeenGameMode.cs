using UnityEngine;

/**
 * The hit chance starts at 0.9 and falls by 0.15 with each slot of distance; early clicks make
 * the AI faster.
 */
public class TeenGameMode : GameModeSimulator {

	public TeenGameMode(int players, GameObject[] guiObjects) : base(players, guiObjects) {
	}

	public override float getThrowAccuracy(int player, GameObject slot) {
		return 0.9f - 0.15f * getSlotDistance(player, slot);
	}

	public override bool DoesPenalizeEarlyClick() {
		return true;
	}
}
