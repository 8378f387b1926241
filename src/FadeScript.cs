using UnityEngine;

/// <summary>
/// Fades the object's material out (alpha 1 to 0) or in (0 to 1) over fadeTime real seconds,
/// then tells the handler. It stands still while the game is paused.
/// </summary>
public class FadeScript : MonoBehaviour {

	public float fadeTime = 0.5f;

	private float alpha = 1;
	private int direction = 0;
	private FadeHandler fadeHandler;
	private AppearHandler appearHandler;

	public void StartFade(FadeHandler handler) {
		fadeHandler = handler;
		appearHandler = null;
		StartChange(1, -1);
	}

	public void StartAppear(AppearHandler handler) {
		appearHandler = handler;
		fadeHandler = null;
		StartChange(0, 1);
	}

	void Update() {
		if (Settings.IsPaused() || direction == 0) {
			return;
		}
		SetAlpha(Mathf.Clamp01(alpha + direction * Settings.getRealDeltaTime() / fadeTime));
		if (alpha > 0 && alpha < 1) {
			return;
		}
		direction = 0;
		if (fadeHandler != null) {
			fadeHandler.Faded(this);
		}
		if (appearHandler != null) {
			appearHandler.Appeared(this);
		}
	}

	private void StartChange(float startAlpha, int direction) {
		this.direction = direction;
		SetAlpha(startAlpha);
	}

	private void SetAlpha(float alpha) {
		this.alpha = alpha;
		Color color = renderer.material.color;
		color.a = alpha;
		renderer.material.color = color;
	}
}
