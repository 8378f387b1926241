/*
 * Callback passed to FadeScript.StartAppear; BallScript implements it to restore gravity.
 */
using UnityEngine;

public interface AppearHandler {
	void Appeared(FadeScript fs);
}
