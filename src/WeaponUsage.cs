using UnityEngine;

public abstract class WeaponUsage : MonoBehaviour
{
    /// <summary>
    /// Implementations receive every shot that Weapon.FireWeapon allows.
    /// </summary>
    public abstract void OnFireWeapon(Weapon WeaponRef);
    public abstract void OnFireWeaponWithCharge(float Charge);
}
