/*
 * Drives the game ball: it throws the ball with a velocity taken from the controller's simulator,
 * detects a score as a two-step pass through the win trigger, and pulls a low, rolling ball into
 * the nearest slot. Start fills the static accuracyCalculator from the two hoops, builds the slot
 * magnet helper and spawns the ball. A score starts a fade whose Faded callback respawns the ball.
 * A respawn starts an appear that turns gravity off until Appeared turns it back on. ballRising is
 * set by a throw and cleared once vertical velocity turns negative, and slot handling runs only
 * while it is false.
 */
using UnityEngine;

public class BallScript : MonoBehaviour, FadeHandler, AppearHandler {
	
	public float startHeight = 1f;
	/// <summary>
	/// Minimum and maximum flight time, passed to AccuracyCalculator, which picks a random time
	/// between them.
	/// </summary>
	public float[] ballThrowTime = {1.2f, 1.6f};
	public float slotPullStrength = 8f;
	public float slotPullMaxHeight = 0.6f;
	public float slotSlowStrength = 8f;
	public float distanceToStop = 0.1f;
	/// <summary>
	/// Angle in degrees between velocity and the direction to the slot; above it the magnet also
	/// brakes the ball.
	/// </summary>
	public float maxAngleBeforeSlow = 15f;
	public float minSpeedForRollSound = 0.1f;
	
	public GameObject slotsContainer;
	public GameObject gameController;
	public GameObject[] hoopGameObjects;
	public GameObject spawnLocaitonGameObj;
	public AudioClip scoredAudio;
	public AudioClip throwAudio;
	
	private const float timeToVibrateOnCollision = 0.0f;
	private float vibrateTime = 0.001f;
	private const float minVibrateSpeed = 2f;
	private const float minVibrateHeight = 1.8f;
	
	/// <summary>
	/// Set to 1 when the ball enters the win trigger with vertical velocity below 0.5; a score
	/// needs it still at 1 on exit.
	/// </summary>
	private int winTriggerStep;
	private int lastThrow;
	private bool ballRising;
	private const  float SPAWN_RANDOM_OFFSET = 0.75f;
	private float timeToReset;
	/// <summary>
	/// Last slot the ball settled in, reported to the controller when a player scores.
	/// </summary>
	private GameObject stoppedSlot;
	
	private Controller_Script controller;
	private SlotMagnetSimulator magnetSimulator;
    /// <summary>
    /// Static, so other code reaches the calculator without a BallScript reference; each Start
    /// replaces it.
    /// </summary>
    public static AccuracyCalculator accuracyCalculator;
	
	void Start () {
		controller = gameController.GetComponent<Controller_Script>();
		
		Vector3[] hoops = new Vector3[2];
		Vector3[] hoopBoards = new Vector3[2];
		
        // Assumes exactly two hoops, and takes each hoop's first child as its board target.
        for (int i = 0; i < 2; i++) {
            hoops[i] = hoopGameObjects[i].transform.position;
            hoopBoards[i] = hoopGameObjects[i].transform.GetChild(0).position;
        }
        accuracyCalculator = new AccuracyCalculator(hoops, hoopBoards, ballThrowTime);
        
        
		
		magnetSimulator = new SlotMagnetSimulator(this.gameObject, maxAngleBeforeSlow, slotPullStrength, slotSlowStrength);
		
		resetBall(0);
	}

	private void FixedUpdate () {
		if (Settings.IsPaused()) return;

		// Slots only act after the apex, so a thrown ball is not pulled while it rises.
		if (!ballRising) {
			if (this.transform.position.y < slotPullMaxHeight) {

				// Snapping sets velocity to zero, so this check keeps setReady from firing again
				// each step until the ball moves.
				if (rigidbody.velocity.magnitude > 0.1)
				{
					GameObject closestSlot = null;
					
					// Linear scan of all slot children; the first child seeds the search and a
					// strictly closer child replaces it.
					for (int i = 0; i < slotsContainer.transform.childCount; i++)
					{
						if (closestSlot == null || (transform.position - slotsContainer.transform.GetChild(i).position).magnitude < (closestSlot.transform.position - transform.position).magnitude)
						{
							closestSlot = slotsContainer.transform.GetChild(i).gameObject;
						}
					}
					
					magnetSimulator.sendBallToNearestSlot(closestSlot);
					
					Vector3 distanceVect = closestSlot.transform.position - transform.position;
					float distance = distanceVect.magnitude;
					
					// Within distanceToStop the ball is snapped onto the slot centre and stopped
					// there.
					if (distance < distanceToStop)
					{
						Vector3 stopPosition = closestSlot.transform.position;
						
						this.transform.position = stopPosition;
						rigidbody.velocity = rigidbody.velocity * 0;
						
						controller.setReady(closestSlot);
						
						this.stoppedSlot = closestSlot;
						this.winTriggerStep = 0;
					}
				}
			}
		}
	}

	void Update () {
		if (Settings.IsPaused()) return;

		//RESTART
		if (transform.position.y < -1f) {
			resetBall(0);
		}
		
		// Countdown: each frame resetBall receives the remaining time minus real delta time, and
		// the respawn happens once that reaches zero or below.
		if (timeToReset > 0)
			resetBall(timeToReset - Settings.getRealDeltaTime());
		
		if (vibrateTime > 0)
			vibrateTime -= Settings.getRealDeltaTime();
		
		if (Input.GetButtonUp ("Restart"))
		{
			Application.LoadLevel(1);
		}
		
		if (ballRising)
		{
			// Marks the apex; from then on FixedUpdate may steer the ball into a slot.
			if (rigidbody.velocity.y < 0)
			{
				ballRising = false;
			}
		}
	}
    
    /// <summary>
    /// Records the thrower for scoring and sets the velocity directly instead of applying a force.
    /// </summary>
    public void throwBall(int player, float hitChance, int distance) {
    	lastThrow = player;
    	ballRising = true;
	    Vector3 throwSpeed = Controller_Script.simulator.getThrowSpeed(player, transform.position, hitChance, distance);
	    rigidbody.velocity = throwSpeed;
	    AudioSource.PlayClipAtPoint(throwAudio, Camera.main.transform.position);
    }
    
    
    
	public void OnTriggerEnter(Collider collision) { 
		if (collision.gameObject.tag == "Win_Trigger") {
			Debug.Log("Win trigger enter. Position: " + transform.position + ", velocity: " + rigidbody.velocity + ", Y velocity: " + rigidbody.velocity.y);
			// Arms the score only when entering while falling or nearly still; e.g. entering
			// upward at 3 leaves it at 0.
			if ((rigidbody.velocity.y < 0.5f)) {
				winTriggerStep = 1;
			}
			else {
				winTriggerStep = 0;
			}
		}
	}
	
	public void OnTriggerExit(Collider collision) {
		if (collision.gameObject.tag == "Win_Trigger") {
			
			// Example: enter at -2 (armed), exit at -2.5 gives a score; leaving at -0.3 or unarmed
			// disarms it instead.
			if ((rigidbody.velocity.y < -0.5f) && winTriggerStep == 1) {
                AudioSource.PlayClipAtPoint(scoredAudio, Camera.main.transform.position);
				controller.playerScored(stoppedSlot, lastThrow);
			    startFade();
			}
			else {
				winTriggerStep = 0;;
			}
		}
	}
	
	public void Faded(FadeScript fs) {
		resetBall(0);
	}
	
	public void Appeared(FadeScript fs) {
		this.rigidbody.useGravity = true;
	}
	
	/// <summary>
	/// Gravity stays off until the appear finishes and Appeared runs.
	/// </summary>
	private void startAppear() {
		this.GetComponent<FadeScript>().StartAppear(this);
		this.rigidbody.useGravity = false;
	}
	
	private void startFade() {
		this.GetComponent<FadeScript>().StartFade(this);
	}
	
	/// <summary>
	/// A positive time only stores a countdown for Update; zero or less respawns at the spawn point
	/// offset by up to 0.75 in x and z, clears all motion and the win step, and stores the time,
	/// which ends the countdown.
	/// </summary>
	private void resetBall(float time) {
		timeToReset = time;
		if (time <= 0) {
			Vector3 spawnLocation = spawnLocaitonGameObj.transform.position;
			Vector3 randomPos = new Vector3((Random.Range(-SPAWN_RANDOM_OFFSET, SPAWN_RANDOM_OFFSET)), 0, (Random.Range(-SPAWN_RANDOM_OFFSET, SPAWN_RANDOM_OFFSET)));
			transform.position = spawnLocation + randomPos;
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			startAppear();
			winTriggerStep = 0;
		}
	}
	
	private Vector3 getRandomSlot() {
		// Random.Range with int bounds excludes the upper bound, so any child index can be chosen.
		int rand = Random.Range(0, slotsContainer.transform.childCount);
		Vector3 ranVec = slotsContainer.transform.GetChild(rand).position;
		return ranVec;
	}
}
