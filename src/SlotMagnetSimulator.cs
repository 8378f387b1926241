using UnityEngine;

/// <summary>
/// Class to control the physics for the magnets on the slots
/// the purpose is to use the magnets to control whether the 
/// ball will roll past, into, or stop in the slot
/// </summary>
internal class SlotMagnetSimulator {
	private GameObject ball;
	private float maxAngleBeforeSlow;
	private float slotPullStrength;
	private float slotSlowStrength;

	public SlotMagnetSimulator(GameObject ball, float maxAngleBeforeSlow, float slotPullStrength, float slotSlowStrength) {
		this.ball = ball;
		this.maxAngleBeforeSlow = maxAngleBeforeSlow;
		this.slotPullStrength = slotPullStrength;
		this.slotSlowStrength = slotSlowStrength;
	}

	public void sendBallToNearestSlot(GameObject closestSlot) {
			Vector3 toClosestSlot = (closestSlot.transform.position - ball.transform.position);
			float angleToSlot = Vector3.Angle(ball.rigidbody.velocity, toClosestSlot);
			
			// When the ball is heading more than maxAngleBeforeSlow degrees off the slot, a
			// braking force is added first, so it does not roll past.
			if (angleToSlot > maxAngleBeforeSlow) {
				slowBall();
			}
			
			pullToSlot(toClosestSlot);
	}
	
	
	void pullToSlot (Vector3 toClosestSlot) {
		Vector3 ballMovementDirection = toClosestSlot;
		// The pull is horizontal only, so it never lifts the ball or presses it down.
		ballMovementDirection.y = 0;
		ballMovementDirection.Normalize();
		ball.rigidbody.AddForce(ballMovementDirection * slotPullStrength);
	}
	
	void slowBall () {
		Vector3 ballMovementDirection = ball.rigidbody.velocity;
		// A force against the velocity, of fixed size; a zero velocity gives no force.
		ballMovementDirection *= -1;
		ballMovementDirection.Normalize();
		ballMovementDirection *= slotSlowStrength;
		ball.rigidbody.AddForce(ballMovementDirection);
	}
}
