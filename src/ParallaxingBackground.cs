using UnityEngine;

public class ParallaxingBackground : MonoBehaviour
{
    private Camera cam;
    public float bgMoveMultiplier;

    private Vector3 cameraOrigin;
    private Vector3 bgOrigin;

    private void Awake()
    {
        cam = Camera.main;
        cameraOrigin = cam.transform.position;
        bgOrigin = transform.position;
    }

    private void LateUpdate()
    {
        // Only x follows the camera. With bgMoveMultiplier 0.5, a 10-unit camera move shifts the
        // background 5 units.
        float dx = cam.transform.position.x - cameraOrigin.x; // how far the camera has gone

        Vector3 newPosition = bgOrigin;
        newPosition.x += dx * bgMoveMultiplier; // how much to shift the background

        transform.position = newPosition;
    }
}
