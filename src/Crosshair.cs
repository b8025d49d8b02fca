using UnityEngine;

/// <summary>
/// Hides the OS cursor and makes this UI object follow the mouse in screen space.
/// </summary>
public class Crosshair : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Cursor.visible = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Uses screen pixels directly, so this object must sit on a screen-space canvas.
		gameObject.transform.position = Input.mousePosition;
	}
}
