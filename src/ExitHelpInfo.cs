/*
 * A help panel that hides itself at start. ExitText closes it, hides the cursor, shows the
 * crosshair and sets time back to normal speed.
 */
using UnityEngine;

public class ExitHelpInfo : MonoBehaviour {
    public GameObject crosshair;
    // Use this for initialization
    void Start () {
        gameObject.SetActive(false);
	}
	public void ExitText () {
        this.gameObject.SetActive(false);
        Cursor.visible = false;
        crosshair.SetActive(true);
        Time.timeScale = 1;
    }
}
