using UnityEngine;

/**
 * The hit chance falls by 0.1 with each slot of distance.
 */
public class KidsGameMode : GameModeSimulator {

	public KidsGameMode(int players, GameObject[] guiObjects) : base(players, guiObjects) {
	}

	public override float getThrowAccuracy(int player, GameObject slot) {
		return 1 - 0.1f * getSlotDistance(player, slot);
	}
}
