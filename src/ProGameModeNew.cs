using UnityEngine;

/**
 * The hit chance starts at 0.8 and falls by 0.2 with each slot of distance; early clicks make
 * the AI faster.
 */
public class ProGameModeNew : GameModeSimulator {

	public ProGameModeNew(int players, GameObject[] guiObjects) : base(players, guiObjects) {
	}

	public override float getThrowAccuracy(int player, GameObject slot) {
		return 0.8f - 0.2f * getSlotDistance(player, slot);
	}

	public override bool DoesPenalizeEarlyClick() {
		return true;
	}
}
