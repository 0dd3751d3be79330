/*
 * A damage functionality whose spawned copy reacts when it first hits a damageable object with
 * another tag. It deals one immediate hit, attaches a ContinousDamage that keeps ticking on the
 * target, and then removes itself.
 */
using UnityEngine;

public class ContinousDamageFunctionality : DamageFunctionality
{
    public float DamageDuration;

    public float TickInterval;

    public override void InitializeWeaponFunctionality(WeaponFunctionaity WeaponFunctionalityCopy, float Charge)
    {
        // The base copy runs first, so damage, flags and packet are set before the duration and
        // tick interval.
        if (WeaponFunctionalityCopy != null && WeaponFunctionalityCopy is ContinousDamageFunctionality)
        {
            base.InitializeWeaponFunctionality(WeaponFunctionalityCopy, Charge);
            (WeaponFunctionalityCopy as ContinousDamageFunctionality).DamageDuration = this.DamageDuration;
            (WeaponFunctionalityCopy as ContinousDamageFunctionality).TickInterval = this.TickInterval;
        }
    }

    private void InitContinousDamage(GameObject Other)
    {
        ContinousDamage CurrentDamage = Other.AddComponent("ContinousDamage") as ContinousDamage;
        CurrentDamage.Damage = this.Damage;
        // The duration becomes an absolute end time, e.g. a duration of 3 at Time.time 20 ends at
        // 23; the first tick comes one interval after the hit.
        CurrentDamage.DamageDuration = Time.time + DamageDuration;
        CurrentDamage.DamageTimeInterval = TickInterval;
        CurrentDamage.NextDamage = Time.time + TickInterval;
    }

    void OnTriggerEnter(Collider other)
    {
        // Like a plain hit, only a spawned copy reacts, and only to something of another tag that
        // it can damage.
        if (!IsControlledObject || other.tag == this.tag || !Destructable.IsGameObjectDestructable(other.gameObject))
            return;

        this.ApplyDamage(other.gameObject);
        InitContinousDamage(other.gameObject);
        this.DestroyWeaponFunctionality();
    }
}
