using UnityEngine;
using System.Collections;
 
public class MenuChoiceArrowScript : Clickable {
		
	private MenuHandler menuHandler;
	
	public int direction = 1;
		
	// Use this for initialization
	public void Start () {
		// Needs an object tagged "Menu Handler" with a MenuHandler component in the scene; without
		// it, menuHandler stays null.
		GameObject handler = GameObject.FindGameObjectWithTag("Menu Handler");
		menuHandler = handler.GetComponent<MenuHandler>();
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

    public override void OnClick(Ray cameraToClickRay, RaycastHit hit)
    {
        AudioSource.PlayClipAtPoint(menuHandler.clickSound, Camera.main.transform.position);
        StartCoroutine(ButtonSoundDelay());
    }

    public IEnumerator ButtonSoundDelay()
    {
        // Real time keeps the wait running even when Time.timeScale is zero, such as in a paused
        // menu.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + menuHandler.clickSound.length)
        {
            yield return null;
        }
        // Reached only after the full click clip length has passed, so the menu reacts once the
        // sound ends.
        menuHandler.ClickChoiceArrow(this);
    }
}
