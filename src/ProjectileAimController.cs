/*
 * Moves the object forward along its own facing on every aim step the base class runs, speeding up
 * by Acceleration per second.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Weapon System/Projectile Aim Controller")]
public class ProjectileAimController : WeaponAimController
{
    public float MaxSpeed = 0f;
    public float Acceleration = 0f;

    private float _CurrentSpeed = 0f;

    protected override void OnUpdateRotation()
    {
        // The clamp keeps the speed between 0 and MaxSpeed, so a MaxSpeed of 0 leaves the
        // projectile still.
        _CurrentSpeed = Mathf.Clamp((_CurrentSpeed + Acceleration * Time.deltaTime), 0f, MaxSpeed);

        _WeaponTransform.Translate(Vector3.forward * _CurrentSpeed * Time.deltaTime);
    }
}
