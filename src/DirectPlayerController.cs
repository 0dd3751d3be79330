/*
 * Moves the player toward the floor point under the first touch, shifted by ScreenSpaceOffset.
 * With no touch it returns the current control point, so the base class's lerp leaves the player
 * where it is.
 */
using UnityEngine;

/// <summary>
/// Důrekt pozicionálást megvalósító játék variánst.
/// </summary>
public class DirectPlayerController : PlayerController {
	
    protected override Vector3 GetTargetPosition()
    {
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);

            // ScreenSpaceOffset is multiplied by DPI. For example, (0, 0.5) at 300 dpi gives 150
            // pixels up. If Screen.dpi is 0, Max yields 1 and the offset is used as raw pixels.
            Vector2 offset = new Vector2(ScreenSpaceOffset.x * Mathf.Max(1f, Screen.dpi), ScreenSpaceOffset.y * Mathf.Max(1f, Screen.dpi));
            Vector2 fingerPositiona = new Vector2(t.position.x, t.position.y) + offset;

            Vector3 TargetPosition = RaycastFromScreenPointToControlLayer(fingerPositiona).point;

            TargetIndicator.position = TargetPosition;
            return TargetPosition;
        }
        else
        {
            return transform.position + MovementOffset;
        }
    }
}
