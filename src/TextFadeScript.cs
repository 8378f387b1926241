using UnityEngine;

/// <summary>
/// Shows a notifier text at full alpha and fades it out.
/// </summary>
public class TextFadeScript : FadeScript {

	public void StartFade() {
		StartFade(null);
	}
}
