/*
 * Drives camera shake and mouse-wheel zoom each frame, and exposes itself through a static
 * instance so other code can call Shake.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public static CameraController instance;
    private Camera cam;
    public bool shaking = false;

    /// <summary>
    /// Target orthographic size, clamped to 4..10; it starts at 0, so the first frame clamps it to
    /// 4.
    /// </summary>
    int zoom;

    private Vector3 originalPos;
    private float shakeTime = 0f;
    private float shakeAmount = 0.1f;
    private float decreaseFactor = 1.0f;

    void Start() {
        if (instance == null)
            instance = this;
        else
            DestroyImmediate(this);

        cam = GetComponent<Camera>();
        shakeTime = 0f;
        shaking = false;
    }

    public void Shake(float timeToShake = 0.3f) {
        // A call during an active shake is ignored, so originalPos keeps the position from before
        // the shake.
        if (!shaking) {
            originalPos = cam.transform.position;
            shakeTime = timeToShake;
            shaking = true;
        }
    }

    private void DoShaking() {
        if (shakeTime > 0) {
            // Jitters up to shakeAmount on x and y around the stored position each frame until
            // shakeTime runs out.
            cam.transform.position = new Vector3(originalPos.x + Random.Range(-1f, 1f) * shakeAmount, originalPos.y + Random.Range(-1f, 1f) * shakeAmount, originalPos.z);
            shakeTime -= Time.deltaTime * decreaseFactor;
        } else {
            // Snaps back to the stored position, which drops any movement the camera made during
            // the shake.
            cam.transform.position = originalPos;
            shakeTime = 0f;
            shaking = false;
        }
    }

    void Update() {
        if (shaking)
            DoShaking();

        float mouseWheel = Input.GetAxis("Mouse ScrollWheel");
        if (mouseWheel > 0) {
            // Wheel up lowers the size and zooms in, one step per frame while there is wheel
            // input.
            zoom--;
        }
        if (mouseWheel < 0) {
            zoom++;
        }
        zoom = Mathf.Clamp(zoom, 4, 10);
        // Closes 20% of the remaining gap per frame, so a size of 10 heading to 4 goes 8.8, then
        // 7.84; the rate depends on frame rate.
        cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, zoom, 0.2f);
    }
}
