using UnityEngine;

/// <summary>
/// A player's throw button: a click hands the button to the game controller.
/// </summary>
public class GameButtonScript : Clickable {

	public override void OnClick(Ray cameraToClickRay, RaycastHit hit) {
		Controller_Script.instance.HandleButtonClick(this);
	}
}
