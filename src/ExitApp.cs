/*
 * Quits the application whenever exit is called.
 */
using UnityEngine;

public class ExitApp : MonoBehaviour {
	public void exit ()
	{
		Application.Quit ();
	}
}
