/*
 * Keeps a collider turned toward a camera and casts a ray from a camera through a world point onto
 * layer 8. Each frame the object's up axis is pointed at OrientationCamera, which defaults to the
 * main camera. GetControlPlayePoint returns the layer-8 hit or a made-up hit at a fallback point,
 * and GetControlPlanePoint applies it to this object's own position.
 */
using UnityEngine;

public class CameraAlignedCollider : MonoBehaviour {
    public Camera OrientationCamera;
    public Destructable DestructableReference;

    // ------------
    // UNITY CALLS
    // ------------
    void Start() {
        if(OrientationCamera == null) {
            OrientationCamera = Camera.main;
        }
    }

    void Update() {
        // Up points from this object to the camera, so a flat collider keeps its face toward the
        // camera.
        transform.up = OrientationCamera.transform.position - transform.position;
    }

    void OnTriggerEnter(Collider collider) {

    }


    // ------------
    // PUBLIC METHODS
    // ------------
    public static RaycastHit GetControlPlayePoint(Vector3 targetPosition, Vector3 cameraPosition, Vector3 fallback) {
        Ray controlPlayeRay = new Ray(cameraPosition, targetPosition - cameraPosition);

        RaycastHit hit;
        // Only bit 8 is set, so only colliders on layer 8 are hit.
        LayerMask mask = (LayerMask)(1 << 8);
        if(Physics.Raycast(controlPlayeRay, out hit, Mathf.Infinity, mask)) {
            return hit;
        }

        // Only point is filled in and collider stays null, so callers tell a miss from a hit by
        // collider, not by point.
        hit = new RaycastHit();
        hit.point = fallback;
        return hit;        
    }

    public static RaycastHit GetControlPlayePoint(Vector3 targetPosition, Vector3 cameraPosition) {
        return GetControlPlayePoint(targetPosition, cameraPosition, Vector3.zero);
    }

    public RaycastHit GetControlPlanePoint() {
        return GetControlPlayePoint(transform.position, OrientationCamera.transform.position);
    }
}
