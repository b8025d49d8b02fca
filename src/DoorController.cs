/*
 * Exit door that opens on request, which also marks the time in GameManager, and starts the next
 * level when the player touches it while it is open.
 */
using UnityEngine;

public class DoorController : MonoBehaviour {
    private Animator doorAnim;
    public enum doorStates { open, closed, shine };
    private doorStates doorState = doorStates.closed;


    // Use this for initialization
    void Start () {
        doorAnim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void openDoor() {
        // Records when the door opened, so GameManager can leave the gap before the next room out
        // of the level clock.
        GameManager.instance.timeOpenDoor();
        doorState = doorStates.open;
        doorAnim.SetBool("isOpen", true);
    }

    public void closeDoor() {
        doorState = doorStates.closed;
        doorAnim.SetBool("isOpen", false);
    }

    public void OnCollisionEnter2D(Collision2D coll) {
        // Touching the door while it is closed does nothing.
        if ((doorState == doorStates.open) && coll.gameObject.tag == "Player") {
            GameManager.instance.OnLevelLoad();
        }
    }
}
