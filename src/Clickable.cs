/*
 * Base for scene objects that react to clicks; only the ray-hit handler is required.
 */
using UnityEngine;

public abstract class Clickable : MonoBehaviour
{
	public abstract void OnClick(Ray cameraToClickRay, RaycastHit hit);
	public virtual void OnHeldMouseDown(Vector2 clickScreenPosition) { }
	public virtual void OnReleaseMouse(Vector2 clickScreenPosition) { }
}
