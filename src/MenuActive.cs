/*
 * Escape toggles a pause menu. Opening it stops time, shows the system cursor and hides the
 * crosshair. Closing it reverses these steps and also hides the audio panel. While the menu is
 * open and the audio component is active, Escape closes only the audio submenu (which saves the
 * volume), and a further press closes the menu.
 */
using UnityEngine;

public class MenuActive : MonoBehaviour {
	
	public RectTransform menu;	
	public RectTransform audioPanel;
	public GameObject crosshair;
	public bool isMenuActive;

	void Start () {
		menu.gameObject.SetActive (false);
		isMenuActive = false;
		// Looks the crosshair up by name, replacing any value set in the inspector.
		crosshair = GameObject.Find("Crosshair");
    }

	void Update () {
		if (Input.GetKeyDown ("escape")) 
		{
			if (isMenuActive){
				if (audioPanel.gameObject.GetComponent<LoadAudioOptionsOnClick>().isActiveAndEnabled){
					audioPanel.gameObject.GetComponent<LoadAudioOptionsOnClick>().audioMenuDeactive();
				}
				else
					menuDeactive();
			}
			else 
			{
				menuActive();
			}
		} 
    }
	public void menuActive()
	{
		menu.gameObject.SetActive (true);
		isMenuActive = true;
		Time.timeScale = 0;
		Cursor.visible = true;
		crosshair.SetActive(false);
		// Also stops camera shaking; menuDeactive does not turn it back on.
		CameraController.instance.shaking = false;
	}

	public void menuDeactive()
	{
		menu.gameObject.SetActive (false);
		isMenuActive = false;
		Time.timeScale = 1;
		Cursor.visible = false;
		crosshair.SetActive(true);
		audioPanel.gameObject.SetActive(false);
    }

	public void endGame()
	{
		// Unpauses and hides the cursor before GameOver runs, so game over starts at normal time
		// scale.
		menuDeactive ();
		GameObject.Find("GameManager").GetComponent<GameManager>().GameOver();
	}
}
