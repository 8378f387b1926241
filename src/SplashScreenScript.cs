/*
 * On the first load, shows each splash object in turn and advances after displayTime real seconds
 * or on a mouse click. After the last one, or at once on later loads, it stops itself, shows the
 * menu buttons and turns off the splash camera.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenScript : MonoBehaviour {
    public GameObject[] splashObjects;
    public GameObject buttons;
    public GameObject splashCamera;
    public float displayTime = 3f;

    /// <summary>
    /// Starts at -1 so the first NextSplash shows index 0.
    /// </summary>
    private int currentlyDisplayedSplash = -1;
    private float realTimeToSwitch;

    public void Start() {
        if (Settings.FirstLoad) {
            foreach (GameObject splashObject in splashObjects) {
                splashObject.SetActive(false);
            }
            NextSplash();
        }
        else {
            StartCoroutine(TurnOffSplash());
        }
    }

    public void NextSplash() {
        currentlyDisplayedSplash++;
        // Reset on every step, so a click restarts the full display time for the next splash.
        realTimeToSwitch = Time.realtimeSinceStartup + displayTime;
        // One past the last splash ends the sequence, and returning here avoids indexing past the
        // array.
        if (currentlyDisplayedSplash == splashObjects.Length) {
            StartCoroutine(TurnOffSplash());
            return;
        }
        else if (currentlyDisplayedSplash > 0) {
            splashObjects[currentlyDisplayedSplash - 1].SetActive(false);
        }
        splashObjects[currentlyDisplayedSplash].SetActive(true);
    }

    public void Update() {
        // Real time is used, so the timer does not depend on Time.timeScale.
        if (Time.realtimeSinceStartup > realTimeToSwitch) {
            NextSplash();
        }
        else if (Input.GetMouseButtonDown(0)) {
            NextSplash();
        }
    }

    /// <summary>
    /// Stops the stepping at once, then waits one frame before bringing up the buttons and turning
    /// off the splash camera.
    /// </summary>
    IEnumerator TurnOffSplash() {
        enabled = false;
        yield return null;
        buttons.SetActive(true);
        splashCamera.SetActive(false);
    }
}
