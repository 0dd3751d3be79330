/*
 * Carries a weapon's damage from a template component onto spawned copies and applies it to what
 * they touch. InitializeWeaponFunctionality arms a copy, and only armed copies react to triggers.
 * Plain copies damage on entry. Laser-type copies keep a list of overlapping objects that
 * WeaponFired damages on each shot. Each hit first gives the target's ResourceOwner the production
 * packet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DamageFunctionality : WeaponFunctionaity
{
    public ResourcePacket ProductionPacket;

    public int Damage;

    public bool IsLaserType;

    public List<GameObject> ObjectsInTrigger;

    public bool IsControlledObject;

    public override void InitializeWeaponFunctionality(WeaponFunctionaity WeaponFunctionalityCopy, float Charge)
    {
        // Charge is truncated to an int and added, e.g. base 10 with charge 7.9 gives 17. The copy
        // gets its own empty list and a new packet built from the template's, whose
        // ProductionPacket must be set because its fields are read.
        if(WeaponFunctionalityCopy != null && WeaponFunctionalityCopy is DamageFunctionality)
        {
            (WeaponFunctionalityCopy as DamageFunctionality).Damage = this.Damage + (int)Charge;
            (WeaponFunctionalityCopy as DamageFunctionality).IsLaserType = this.IsLaserType;
            (WeaponFunctionalityCopy as DamageFunctionality).IsControlledObject = true;
            (WeaponFunctionalityCopy as DamageFunctionality).ObjectsInTrigger = new List<GameObject>();
            (WeaponFunctionalityCopy as DamageFunctionality).ProductionPacket =
                new ResourcePacket(ProductionPacket.ResourceType, ProductionPacket.Amount);

            WeaponFunctionalityCopy.WeaponRef = this.WeaponRef;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!IsControlledObject) 
            return;

        if(!IsLaserType)
        {
            this.ApplyDamage(other.gameObject);
        }
        else
        {
            // Each object is listed once, so several colliders of one object don't multiply laser
            // damage.
            if(!ObjectsInTrigger.Contains(other.gameObject))
            {
                ObjectsInTrigger.Add(other.gameObject);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!IsControlledObject || !IsLaserType) return;

        if (ObjectsInTrigger.Contains(other.gameObject))
        {
            ObjectsInTrigger.Remove(other.gameObject);
        }
    }

    public void ApplyDamage(GameObject target)
    {        
        // Objects with this tag or either weapon-control tag are never damaged.
        if (target.tag == this.tag || target.tag == "PrimaryWeaponControl" || target.tag == "SecondaryWeaponControl") return;
                    
        Destructable Target = target.GetComponent<Destructable>();

        // An object that only carries a CameraAlignedCollider passes damage on to that collider's
        // Destructable.
        if(Target == null && target.GetComponent<CameraAlignedCollider>())
        {
            Target = target.GetComponent<CameraAlignedCollider>().DestructableReference;
        }

        if(Target != null)
        {
            var targetOwner = Target.gameObject.GetComponent<ResourceOwner>();

            if (targetOwner != null && ProductionPacket != null)
            {
                targetOwner.AddResource(ProductionPacket);
            }

            Target.Damage(this.Damage);
                      
        }
        else
        {
            return;
        }           
    }

    public void WeaponFired()
    {
        if (ObjectsInTrigger != null && ObjectsInTrigger.Count > 0)
        {
            // Walks backwards so that RemoveAt on destroyed entries, which compare equal to null,
            // doesn't skip the next item.
            for (int i = ObjectsInTrigger.Count - 1; i >= 0; i--)
            {
                if (ObjectsInTrigger[i] != null)
                {
                    ApplyDamage(ObjectsInTrigger[i]);
                }
                else
                {
                    ObjectsInTrigger.RemoveAt(i);
                }
            }
        }
    }

    public override void UnsubscribeFromEvents()
    {
        
    }
}
