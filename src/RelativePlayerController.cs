using UnityEngine;

public class RelativePlayerController : PlayerController {
    /// <summary>
    /// A relatív szabályozó abszolút mozgásra fogja meghatározni a relatív irányokat. (minden swipe-ból ennyit fog mozdulni)
    /// </summary>
    public float RelativeControlMultiplier;

    /// <summary>
    /// Az input kezdőpontja
    /// </summary>
    private Vector2 StartControlPoint;
    /// <summary>
    /// A játékos pozíciója inputkezdéskor
    /// </summary>
    private Vector2 StartPlayerPoint;

    /// <summary>
    /// Az inputkezdeten az aktuális pozíció eltérése
    /// </summary>
    private Vector2 ControlDelte;

    protected override Vector3 GetTargetPosition()
    {
        // Works in screen space: the target is the start position plus the finger's movement
        // scaled, then raycast back to the floor.
        Vector2 screenPos = Camera.main.WorldToScreenPoint(transform.position + MovementOffset);

        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            // The start points are captured only on Began; a touch already moving when this
            // controller is enabled uses stale or zero start points.
            if (t.phase == TouchPhase.Began)
            {
                //Mentjuk az amúgy becsúszott next targetet
                StartPlayerPoint = screenPos;
                StartControlPoint = t.position;
            }
            else
            {
                //Kiszámítjuk a kontroll deltáját
                ControlDelte = t.position - StartControlPoint;

                //Az visszaadott newPos = starting player position + kontroll delta * multiplierrel
                Vector2 newPos = StartPlayerPoint + ControlDelte * RelativeControlMultiplier;
                
                //Raycastolunk uj pozickra
                Vector3 TargetPosition = RaycastFromScreenPointToControlLayer(newPos).point;

                TargetIndicator.position = TargetPosition;
                return TargetPosition;
            }
        }

        // With no touch the target is the current control point, so the ship holds still.
        TargetIndicator.position = transform.position + MovementOffset;
        return transform.position + MovementOffset;
    }
}
