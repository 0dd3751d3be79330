/*
 * Switches an enemy between active and idle by driving up to three components found in its
 * children. Active means vulnerable, auto-firing and aiming; idle means invulnerable, not firing
 * and not aiming. A component is affected only if it was found and its serialized flag is set.
 * Update reapplies ToggleActivity every frame, so a ToggleActivityMode call that disagrees with
 * that field is overwritten on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/Enemy Controller/Enemy Activity Controller")]
public class EnemyActivityController : MonoBehaviour
{
    public bool ToggleActivity;

    [SerializeField]
    bool _ToggleInvulnerablity;
    Destructable _DestructableRef;

    [SerializeField]
    bool _ToggleAnimatedEnemyController;
    AnimatedEnemyController _AnimatedControllerRef;

    [SerializeField]
    bool _ToggleAimController;
    WeaponAimController _AimControllerRef;

    // Use this for initialization
    void Start()
    {
        // Only the first match of each type is used, and the lookups run once, so components added
        // later are not controlled.
        _DestructableRef = GetComponentInChildren<Destructable>();
        _AnimatedControllerRef = GetComponentInChildren<AnimatedEnemyController>();
        _AimControllerRef = GetComponentInChildren<WeaponAimController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_DestructableRef != null && _ToggleInvulnerablity)
        {
            _DestructableRef.ToggleInvulnerablity(!ToggleActivity);
        }

        if (_AnimatedControllerRef != null && _ToggleAnimatedEnemyController)
        {
            // Writing this every frame overrides any SetAutoFire or ToggleAutoFire call made on
            // the controller.
            _AnimatedControllerRef.AutoFire = ToggleActivity;
        }

        if (_AimControllerRef != null && _ToggleAimController)
        {
            _AimControllerRef.enabled = ToggleActivity;
        }
    }

    public void ToggleActivityMode(bool Enabled)
    {
        if (_DestructableRef != null && _ToggleInvulnerablity)
        {
            _DestructableRef.ToggleInvulnerablity(!Enabled);
        }

        if (_AnimatedControllerRef != null && _ToggleAnimatedEnemyController)
        {
            _AnimatedControllerRef.AutoFire = Enabled;
        }

        if (_AimControllerRef != null && _ToggleAimController)
        {
            _AimControllerRef.enabled = Enabled;
        }
    }
}
