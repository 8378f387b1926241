/*
 * One option in a group of choice buttons. An enabled renderer marks it as selected, and property
 * and value name the Settings entry it stands for. A click plays the sound, waits its length in
 * real time, then calls the handler's ClickChoiceButton.
 */
using UnityEngine;
using System.Collections;

public class MenuChoiceButtonScript : Clickable {
	public string property;
	public int value;
	private MenuHandler menuHandler;

	public void Start() {
		GameObject menuHandlerGameObject = GameObject.FindGameObjectWithTag("Menu Handler");
		menuHandler = menuHandlerGameObject.GetComponent<MenuHandler>();
		
		// With no stored value, a visible option with a property seeds the setting; otherwise
		// visibility follows the stored value.
		if (!Settings.hasProperty(property)) {
			if (renderer.enabled && property != string.Empty) {
				Settings.setProperty(property, value);
			}
		}
		else if (Settings.getProperty(property) == value) {
			renderer.enabled = true;
		}
		else {
			renderer.enabled = false;
		}
	}
	
	public void Update() {
	}
	
	public override void OnClick(Ray cameraToClickRay, RaycastHit hit) {
		AudioSource.PlayClipAtPoint(menuHandler.clickSound, Camera.main.transform.position);
		StartCoroutine(ButtonSoundDelay());
	}

	public IEnumerator ButtonSoundDelay() {
		float start = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < start + menuHandler.clickSound.length) {
			yield return null;
		}
		menuHandler.ClickChoiceButton(this);
	}

}
