/*
 * Clickable action button: a click plays its handler's clickSound, waits the clip's length in real
 * time, then passes itself to the handler's ClickButton. With no handler assigned, Start finds one
 * on the object tagged Menu Handler.
 */
using UnityEngine;
using System.Collections;

public class MenuActionButtonScript : Clickable {

    public string actionId;
    public MenuHandler menuHandler;

    public void Start() {
        if (menuHandler == null) {
			GameObject menuHandlerGameObject = GameObject.FindGameObjectWithTag("Menu Handler");
			menuHandler = menuHandlerGameObject.GetComponent<MenuHandler>();
        }
    }

    public override void OnClick(Ray cameraToClickRay, RaycastHit hit) {
        AudioSource effectsPlayer = Camera.main.audio;
        effectsPlayer.PlayOneShot(menuHandler.clickSound);
        StartCoroutine(ButtonSoundDelay());
    }
    
    public IEnumerator ButtonSoundDelay() {
        // Real time is used, so the wait does not depend on Time.timeScale.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + menuHandler.clickSound.length) {
            yield return null;
        }
        menuHandler.ClickButton(this);
    }
}
