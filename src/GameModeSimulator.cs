using UnityEngine;

/**
 * Every small instance of this abstract class handles
 * the game logic of one GameMode type.
 */
public abstract class GameModeSimulator {

	private const string slotTagName = "SlotLine";
	protected GameObject[] guiObjects;
	protected int players;

	/**
	 * players is 1 (solo or against the AI) or 2 (PvP); guiObjects[i] is player i's throw
	 * button. The buttons of the human players show and the others are hidden.
	 */
	protected GameModeSimulator(int players, GameObject[] guiObjects) {
		this.players = players;
		this.guiObjects = guiObjects;
		for (int i = 0; i < guiObjects.Length; i++) {
			guiObjects[i].SetActive(i < players);
		}
	}

	/**
	 * Each ready slot has a hit chance. It should be given at some point when ready
	 * is called. So: playerThatStoodThere.getThrowAccuracy(theslotTheyStoodAt).
	 */
	public abstract float getThrowAccuracy(int player, GameObject slot);
	/*
	 * Decides whether the click makes the player standing at the slot throw.
	 */
	public virtual bool getDoesThrow(int player, GameObject slot, Clickable click) {
		return player < players && click.gameObject == guiObjects[player];
	}
	
	public virtual void update() {
		
	}
	
	public virtual void onReady(GameObject slot) {

	}
	
	public virtual void onThrow(GameObject slot) {

	}
	
	public virtual bool DoesPenalizeEarlyClick() {
		return false;
	}
	
	public virtual Vector3 getThrowSpeed(int player, Vector3 origin, float hitChance, int distance) {
		return BallScript.accuracyCalculator.calculateActualThrowSpeed(player, origin, hitChance, distance);
	}
	
	public virtual float[][] GetAiThrowTimes(){
		// Looked up by the runtime type of the concrete game mode, so each subclass gets its own
		// AI values.
		return AiValues.aiPerMode[GetType()].aiThrowTimes;
	}
	
	public virtual float[] GetAiScoreChances(){
		return AiValues.aiPerMode[GetType()].aiScoreChances;
	}
	
	/**
	 * Translates slot.tag (slotTagName followed by a number from 1 to 5) to a slot distance
	 * from 0 to 4, counted from the side of the given player.
	 */
	public static int getSlotDistance(int player, GameObject slot) {
		string slotTag = slot.tag;
		// Only the single character after "SlotLine" is read: "SlotLine1" gives 0, which player 0
		// sees as distance 4. A tag shorter than nine characters, or without a digit there,
		// throws.
		int distance = (System.Convert.ToInt32(slotTag.Substring(slotTagName.Length, 1)) - 1);
		if (player == 0) {
			distance = 4 - distance;
		}
		return distance;
	}
	
}
