/*
 * Moves the camera toward FollowTarget on the horizontal plane while it is farther than
 * FollowDistance, keeping its own height.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public Transform FollowTarget;
    public float FollowDistance;
    public float FollowSpeed;
    

    void Start() {
        
    }

    void Update() {
        float distance = (FollowTarget.transform.position - transform.position).magnitude;
        if(distance > FollowDistance) {
            // Each frame covers a fraction of the gap; at FollowSpeed 2 and 60 fps that is about
            // 3.3%. The distance test includes height, so a vertical gap alone keeps it moving.
            Vector3 newPosition = Vector3.Lerp(transform.position, FollowTarget.position, Time.deltaTime * FollowSpeed);
            transform.position = new Vector3(newPosition.x, transform.position.y, newPosition.z);
        }
    }
}
