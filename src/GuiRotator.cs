/*
 * Turns the object about its own up axis once every timeForFullCircle seconds, and stands still
 * while the game is paused.
 */
using UnityEngine;

public class GuiRotator : MonoBehaviour {

	private const int INT_NEGATE_ROTATION = -1;

	public bool clockwise = true;
	public float timeForFullCircle = 5;
	
	private float anglesPerSecond;
	private int clockwiseMultiplier = -1;

	// Use this for initialization
	void Start () {
		if (clockwise) {
			// Clockwise flips the multiplier from -1 to +1; 5 seconds gives 72 degrees per second.
			clockwiseMultiplier *= INT_NEGATE_ROTATION;
		}
		anglesPerSecond = 360 / timeForFullCircle;
	}
	
	// Update is called once per frame
	void Update () {
		if (Settings.IsPaused()){		
			return;
		}

		Quaternion newRotation = Quaternion.AngleAxis(anglesPerSecond * Settings.getRealDeltaTime() * clockwiseMultiplier, Vector3.up);
		transform.rotation = transform.rotation * newRotation;
	}
}
