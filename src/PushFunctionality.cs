/*
 * Adds a push effect to projectiles. The weapon's copy passes its settings into each projectile's
 * copy, scaled by charge. When the projectile's trigger meets any collider, it adds a Push to the
 * hit object and destroys the projectile.
 */
using UnityEngine;

public class PushFunctionality : WeaponFunctionaity
{
    public float ForceMagnitude;
    public Vector3 PushDirection;
    public float PushLength;
    public bool IsForcedObject;
    public float NearenoughPosition;
    public float PushSpeed;
    public Vector3 PushEndPosition;

    void Start()
    {
     
    }

    public override void InitializeWeaponFunctionality(WeaponFunctionaity WeaponFunctionalityCopy, float Charge)
    {
        // Charge scales the copy's settings, for example PushLength 4 and PushSpeed 2 with Charge
        // 0.5 become 6 and 2.5; every copy has IsForcedObject cleared.
        if(WeaponFunctionalityCopy != null && WeaponFunctionalityCopy is PushFunctionality)
        {
            (WeaponFunctionalityCopy as PushFunctionality).ForceMagnitude = ForceMagnitude;
            (WeaponFunctionalityCopy as PushFunctionality).PushDirection = PushDirection;
            (WeaponFunctionalityCopy as PushFunctionality).PushLength = PushLength * (1 + Charge);
            (WeaponFunctionalityCopy as PushFunctionality).PushEndPosition = PushEndPosition;
            (WeaponFunctionalityCopy as PushFunctionality).PushSpeed = PushSpeed + Charge;
            (WeaponFunctionalityCopy as PushFunctionality).NearenoughPosition = NearenoughPosition;
            (WeaponFunctionalityCopy as PushFunctionality).IsForcedObject = false;
        }
    }

    void OnTriggerEnter(Collider other)
	{
        // An object with IsForcedObject set ignores trigger contacts and keeps its game object.
        if (IsForcedObject)
        {
            return;
        }

        Push Enemy = other.gameObject.AddComponent("Push") as Push;
		
		InitializeEnemyPush (Enemy, other.gameObject.transform.position);

        DestroyWeaponFunctionality();
	}

	void InitializeEnemyPush(Push EnemyRef, Vector3 OtherPosition)
	{
		EnemyRef.ForceMagnitude = ForceMagnitude;
		EnemyRef.PushDirection = PushDirection;
		EnemyRef.PushLength = PushLength;
		// The stored end position is an offset, so a hit object at (10,0,0) with offset (0,0,5)
		// moves toward (10,0,5).
		EnemyRef.PushEndPosition = PushEndPosition + OtherPosition;
		EnemyRef.PushSpeed = PushSpeed;
		EnemyRef.NearenoughPosition = NearenoughPosition;
		EnemyRef.Initialized = true;
	}

    public override void UnsubscribeFromEvents()
    {

    }
}
