/*
 * Switches between the main menu panel and an audio submenu, and records in isAudioMenuActive
 * which one is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadAudioOptionsOnClick : MonoBehaviour {
	
	public RectTransform menu;
	public RectTransform audioMenu;
	public Slider volumeSlider;
	public bool isAudioMenuActive;

	void Start () {
		isAudioMenuActive = false;
	}

	public void audioMenuActive(){
		isAudioMenuActive = true;
		menu.gameObject.SetActive(false);
		audioMenu.gameObject.SetActive(true);
	}
	public void audioMenuDeactive(){
		isAudioMenuActive = false;
		// The slider value is saved under master_volume only when the submenu closes.
		PlayerPrefs.SetFloat("master_volume", volumeSlider.value );
		audioMenu.gameObject.SetActive(false);
		menu.gameObject.SetActive(true);
	}
}
