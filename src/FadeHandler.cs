/*
 * Callback passed to FadeScript.StartFade; BallScript implements it to respawn the ball.
 */
using UnityEngine;

public interface FadeHandler {
	void Faded(FadeScript fs);
}
