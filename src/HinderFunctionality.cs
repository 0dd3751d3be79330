/*
 * Copies the HinderProperty reference from a template onto a spawned copy; Charge is ignored and
 * nothing else is copied.
 */
using UnityEngine;

public class HinderFunctionality : WeaponFunctionaity
{
    public HinderProperty HinderProperty;

    void Start()
    {
        
    }

    public override void InitializeWeaponFunctionality(WeaponFunctionaity WeaponFunctionalityCopy, float Charge)
    {
        if(WeaponFunctionalityCopy != null && WeaponFunctionalityCopy is HinderFunctionality)
        {
            (WeaponFunctionalityCopy as HinderFunctionality).HinderProperty = this.HinderProperty;
        }
    }

    public override void UnsubscribeFromEvents()
    {
        
    }
}
