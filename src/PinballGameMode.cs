using UnityEngine;

/**
 * When the ball is ready, one slot is drawn at random and switched off: a throw from it always
 * misses. The others start at 0.8 and fall by 0.1 with each slot of distance.
 */
public class PinballGameMode : GameModeSimulator {

	private GameObject excludedSlot;

	public PinballGameMode(int players, GameObject[] guiObjects) : base(players, guiObjects) {
	}

	public override void onReady(GameObject slot) {
		Transform slots = slot.transform.parent;
		excludedSlot = slots.GetChild(Random.Range(0, slots.childCount)).gameObject;
		excludedSlot.renderer.enabled = false;
	}

	public override void onThrow(GameObject slot) {
		if (excludedSlot != null) {
			excludedSlot.renderer.enabled = true;
			excludedSlot = null;
		}
	}

	public override float getThrowAccuracy(int player, GameObject slot) {
		if (slot == excludedSlot) {
			return 0;
		}
		return 0.8f - 0.1f * getSlotDistance(player, slot);
	}
}
