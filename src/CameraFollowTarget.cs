/*
 * Makes this object chase a target in x and y while holding a fixed z offset.
 */
using UnityEngine;

public class CameraFollowTarget : MonoBehaviour {

    public GameObject target;

    public float cameraDistance = 10.0f;
    public float cameraSpeed = 1.0f;

    void Start() {

    }

    void Update() {
        //Update Camera position
        Vector3 newPos = target.transform.position;
        newPos.z = -cameraDistance;
        // The factor is cameraSpeed * deltaTime * 5, so at speed 1 and 60 fps about 8% of the gap
        // closes per frame; a factor above 1 is clamped and the camera snaps to the target.
        transform.position = Vector3.Lerp(transform.position, newPos, cameraSpeed * Time.deltaTime * 5);
    }
}
