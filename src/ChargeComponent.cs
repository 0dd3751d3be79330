using UnityEngine;

public delegate void ChargeStartedEventHandler();
public delegate void ChargeReleasedEventHandler();

/// <summary>
/// Component provides weapon with ability to use power over charge time
/// </summary>
public class ChargeComponent : WeaponFunctionaity
{
    public override void InitializeWeaponFunctionality(WeaponFunctionaity WeaponFunctionalityCopy, float Charge)
    {
        
    }

    public override void UnsubscribeFromEvents()
    {
        
    }
}
