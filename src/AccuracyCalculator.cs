using UnityEngine;

/// <summary>
/// Class to determine the best ball position
///  and to simulate actual ball position based
///  on likelyness to hit
/// </summary>
public class AccuracyCalculator {
	private const float RANDOM_X = 0.2f;
	private const float RANDOM_Z = 0.15f;
	
	private const float RANDOM_X_BOARD = 0.0f;
	private const float RANDOM_Y_BOARD = 0.2f;
	private const float RANDOM_Z_BOARD = 0.18f;

	private const float RANDOM_X_MISS_MIN = 0.35f;
	private const float RANDOM_X_MISS_MAX = 0.7f;
	private const float RANDOM_Z_MISS_MIN = 0.2f;
	private const float RANDOM_Z_MISS_MAX = 0.3f;
	private const float MISS_X_EXTRA = 0.3f;
	
	private const float BOARD_PERCENT = 0.8f;
	/// <summary>
	/// Board shots are only used at this distance or more.
	/// </summary>
	private const int BOARD_MIN_DISTANCE = 1;
	private const float DISTANCE_TIME_MODIFIER = 0.1f;
	/// <summary>
	/// Aiming at the board shortens the flight time by 0.3 s.
	/// </summary>
	private const float BOARD_TIME_CHANGE = -0.3f;
	
	private const bool TEST_HITS = false;
	private const bool TEST_MISS = false;

	private Vector3[] hoops;
	private Vector3[] boards;
	private float[] throwTime;
	
	public AccuracyCalculator(Vector3[] hoops, Vector3[] boards, float[] throwTime) {
		this.hoops = hoops;
		this.boards = boards;
		this.throwTime = throwTime;
	}

	/// <summary>
	/// Gets the best speed of a throw based on the 
	/// player, starting point, distance to the hoop, time
	/// to hit the hoop, and whether you to adjust for time
	/// </summary>
	public Vector3 getBestThrowSpeed(int player, Vector3 origin, int distance, float throwTime, bool adjustTime, bool aimAtBoard) {
		// A time of 0 means "use the shortest time from the range".
		if (throwTime == 0) throwTime = this.throwTime[0];
		
		// Each distance step adds 0.1 s, e.g. distance 3 adds 0.3 s.
		if (adjustTime) throwTime += distance * DISTANCE_TIME_MODIFIER;
		
		Vector3 target = hoops[player];
		
		if (aimAtBoard) {
			target = boards[player];
			throwTime += BOARD_TIME_CHANGE;
		}
		
		Vector3 trajectory = PhysicsCalculator.calculateBestThrowSpeed(origin, target, throwTime);
		
		return trajectory;
	}
	
	/// <summary>
	/// Calculates the actual throw speed based on the player,
	/// origin, and likelyness to hit
	/// </summary>
	public Vector3 calculateActualThrowSpeed(int player, Vector3 origin, float hitChance, int distance) {
		// hitChance runs from 0 to 1; 1 always hits and 0 almost never does.
		bool hitTest = Random.Range(0.0f, 1.0f) <= hitChance;
		
		//Can modify for difficulty level
		hitTest = hitTest | TEST_HITS;
		hitTest = hitTest & !TEST_MISS;
		
		Vector3 targetDestination = hoops[player];

		float additionalTime = distance * DISTANCE_TIME_MODIFIER;

		if (hitTest) {
			float xRand = Random.Range(-RANDOM_X, RANDOM_X);
			float yRand = 0;
			float zRand = Random.Range(-RANDOM_Z, RANDOM_Z);
			
			// At range, 80% of hits bounce off the board instead, aimed a little higher with no
			// sideways offset.
			if (distance >= BOARD_MIN_DISTANCE && Random.Range(0.0f, 1.0f) < BOARD_PERCENT) {
				
				targetDestination = boards[player];
				additionalTime += BOARD_TIME_CHANGE;
				xRand = Random.Range(-RANDOM_X_BOARD, RANDOM_X_BOARD);
				yRand = Random.Range(0.0f, RANDOM_Y_BOARD);
				zRand = Random.Range(-RANDOM_Z_BOARD, RANDOM_Z_BOARD);
				
			}
			
			Vector3 randomness = new Vector3(xRand, yRand, zRand);
			
			targetDestination += randomness;
			
			Vector3 actualThrow = PhysicsCalculator.calculateBestThrowSpeed(origin, targetDestination, 
				Random.Range(throwTime[0], throwTime[1]) + additionalTime);
			
			return actualThrow;
		}
		
		// Each of these is -1 or 1 at random, since the int Range upper bound is exclusive.
		float xDir = ((Random.Range(0, 2)) - 0.5f) * 2;
		float zDir = ((Random.Range(0, 2)) - 0.5f) * 2;
		
		float xMissRand = Random.Range(RANDOM_X_MISS_MIN, RANDOM_X_MISS_MAX);
		float zMissRand = Random.Range(RANDOM_Z_MISS_MIN, RANDOM_Z_MISS_MAX);
		
		// A miss on the same side as the hoop's x goes 0.3 further out, so it lands clear of the
		// hoop.
		if (xDir * hoops[player].x > 0) {
			xMissRand += MISS_X_EXTRA;
		}
		
		Vector3 missRandomness = new Vector3(xMissRand * xDir, 0, zMissRand * zDir);
		targetDestination += missRandomness;
		Vector3 missThrow = PhysicsCalculator.calculateBestThrowSpeed(origin, targetDestination, Random.Range(throwTime[0], throwTime[1]) + additionalTime);
		
		return missThrow;
	}
}
