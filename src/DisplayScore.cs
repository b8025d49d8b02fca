/*
 * Swaps the main menu for a score screen and fills two text columns from a semicolon-separated
 * reply fetched over the network. returnFromScore reverses exactly the visibility changes that
 * dispaly makes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class DisplayScore : MonoBehaviour {
	public Text highScoreText;
	public Text highScoreText2;

	public GameObject textAM;
	public GameObject menu;
	public GameObject button;
	public GameObject scoreText;
	public GameObject scoreText2;

	private string getScoreURL = "http://highscores.example/against_magic/display.php";
	
	public void dispaly(){
		menu.SetActive(false);
		textAM.SetActive(false);
		button.SetActive(true);
		scoreText.SetActive(true);
		scoreText2.SetActive(true);
		StartCoroutine(GetScores());
	}

	IEnumerator GetScores(){
		WWW hs_get = new WWW(getScoreURL);
		yield return hs_get;

		// If the request fails, both columns keep whatever text they already had.
		if (hs_get.error == null) {
			string[] onlineHighscore = hs_get.text.Split(";"[0]);
			highScoreText.text = string.Empty;
			highScoreText2.text = string.Empty;
			// Parts alternate between the first and second column. "a;1;b;2;" splits into five
			// parts, which fills rows a/1 and b/2. The Length-1 bound skips the trailing empty
			// part.
			for (int i = 0; i < onlineHighscore.Length-1; i+=2){
				highScoreText.text += onlineHighscore[i]+"\n";
				highScoreText2.text += onlineHighscore[i+1]+"\n";
			}	
		}
	}

	public void returnFromScore(){
		menu.SetActive(true);
		textAM.SetActive(true);
		button.SetActive(false);
		scoreText.SetActive(false);
		scoreText2.SetActive(false);
	}
}
