using UnityEngine;

/// <summary>
/// Moves by speed units per frame, so the pan rate depends on frame rate.
/// </summary>
public class AutoCameraPan : MonoBehaviour
{
    public float speed = 0.5f;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += speed * new Vector3(1, 0, 0);
    }
}
