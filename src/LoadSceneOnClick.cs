/*
 * Loads the scene with the given build index, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneOnClick : MonoBehaviour {

	public void LoadByIndex (int indexScene)
	{
		SceneManager.LoadScene (indexScene);
	}
}
