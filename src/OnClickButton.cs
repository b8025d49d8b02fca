/*
 * Forwards a button press to GameOver on the GameManager object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnClickButton : MonoBehaviour {
	public void EndGame () {
		GameObject.Find("GameManager").GetComponent<GameManager>().GameOver();
	}
}
