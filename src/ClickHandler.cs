using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Casts a ray from its camera through each press and hands it to the Clickable it hits; holds
/// and releases go to the Clickable that the same finger pressed.
/// </summary>
public class ClickHandler {

	private Camera camera;
	private Dictionary<int, Clickable> pressed = new Dictionary<int, Clickable>();

	public ClickHandler(Camera camera) {
		this.camera = camera;
	}

	public void HandleClick(Vector2 clickScreenPosition, int fingerId) {
		Ray ray = camera.ScreenPointToRay(clickScreenPosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit)) {
			Clickable clickable = hit.collider.GetComponent<Clickable>();
			if (clickable != null) {
				pressed[fingerId] = clickable;
				clickable.OnClick(ray, hit);
			}
		}
	}

	public void HandleKeptDown(Vector2 clickScreenPosition, int fingerId) {
		if (pressed.ContainsKey(fingerId)) {
			pressed[fingerId].OnHeldMouseDown(clickScreenPosition);
		}
	}

	public void HandleReleased(Vector2 clickScreenPosition, int fingerId) {
		if (pressed.ContainsKey(fingerId)) {
			pressed[fingerId].OnReleaseMouse(clickScreenPosition);
			pressed.Remove(fingerId);
		}
	}
}
