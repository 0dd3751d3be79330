/*
 * Each frame eases the marker's anchors toward those of Target, so it slides under the selected
 * tab; SetTarget changes where it goes.
 */
using UnityEngine;

public class ShopSelectedTabMarker : MonoBehaviour {
    public RectTransform Target;

    // ------------
    // UNITY CALLS
    // ------------
    void Update() {
        if(Target != null) {
            RectTransform myRect = GetComponent<RectTransform>();

            // At 60 fps the factor is about 0.17 of the remaining gap per frame, so it only
            // approaches the target. Lerp clamps t, so a frame longer than 0.1 s snaps it there.
            myRect.anchorMax = Vector2.Lerp(myRect.anchorMax, Target.anchorMax, Time.deltaTime * 10.0f);
            myRect.anchorMin = Vector2.Lerp(myRect.anchorMin, Target.anchorMin, Time.deltaTime * 10.0f);
        }
    }

    
    // ------------
    // PUBLIC METHODS
    // ------------
    public void SetTarget(RectTransform newTarget) {
        Target = newTarget;
    }
}
