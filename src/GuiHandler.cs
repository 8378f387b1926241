/*
 * Turns touch and mouse input into click, held and release events and passes each to every
 * registered ClickHandler, together with a finger id. HandleClickEvents reads the current input
 * state, so it has to be called each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuiHandler {
	
	private List<ClickHandler> clickHandlers = new List<ClickHandler>();
	
	public void RegisterClickHandler(ClickHandler handler) {
		clickHandlers.Add(handler);
	}
	
	public void UnregisterClickHandler(ClickHandler handler) {
		clickHandlers.Remove(handler);
	}
	
	public Vector2 GetTouchScreenPosition(Touch touch) {
		Vector2 clickScreenPos = touch.position;
		return clickScreenPos;
	}
	
	public Vector2 GetMouseScreenPosition(Vector2 mousePosition) {
		return mousePosition;
	}
	
	public void HandleClickEvents() {
		// Each touch is sorted by its phase, so several fingers can report different events in the
		// same frame.
		foreach (Touch touch in Input.touches) {
			int fingerId = touch.fingerId;
			if (touch.phase == TouchPhase.Began) {
				Vector2 clickScreenPos = GetTouchScreenPosition(touch);
				HandleClicks(clickScreenPos, fingerId);
			}
			else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				Vector2 clickScreenPos = GetTouchScreenPosition(touch);
				HandleKeptDown(clickScreenPos, fingerId);
			}
			else if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended) {
				Vector2 clickScreenPos = GetTouchScreenPosition(touch);
				HandleReleased(clickScreenPos, fingerId);
			}
			else {
				
			}
		}
		// The mouse is read only when there are no touches, and it always reports finger id 0.
		if (Input.touchCount == 0) {
			if (Input.GetMouseButtonDown(0)) {
				Vector2 clickScreenPos = GetMouseScreenPosition(Input.mousePosition);
				HandleClicks(clickScreenPos, 0);
				// GetMouseButton is also true in the frame the button goes down, so returning here
				// keeps a press from also being reported as held.
				return;
			}
			if (Input.GetMouseButton(0)) {
				Vector2 clickScreenPos = GetMouseScreenPosition(Input.mousePosition);
				HandleKeptDown(clickScreenPos, 0);
				return;
			}
			if (Input.GetMouseButtonUp(0)) {
				Vector2 clickScreenPos = GetMouseScreenPosition(Input.mousePosition);
				HandleReleased(clickScreenPos, 0);
				return;
			}		
		}
	}
	
	private void HandleClicks(Vector2 clickScreenPos, int fingerId) {
		// Handlers are called in the order they were registered.
		foreach (ClickHandler clickHandler in clickHandlers) {
			clickHandler.HandleClick(clickScreenPos, fingerId);
		}
	}
	
	private void HandleKeptDown(Vector2 clickScreenPos, int fingerId) {
		foreach (ClickHandler clickHandler in clickHandlers) {
			clickHandler.HandleKeptDown(clickScreenPos, fingerId);
		}
	}
	
	private void HandleReleased(Vector2 clickScreenPos, int fingerId) {
		foreach (ClickHandler clickHandler in clickHandlers) {
			clickHandler.HandleReleased(clickScreenPos, fingerId);
		}
	}
	
}
