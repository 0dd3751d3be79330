/*
 * Drives a WeaponUser from outside calls and from its own per-frame loop. One-off shots go through
 * UseSpecificWeapon or UseWeapon. Update fires the primary slot every frame while AutoFire is set,
 * and separately fires every weapon index held in AutoFireIndices. Every weapon call is skipped
 * when WeaponUserRef is not assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatedEnemyController : MonoBehaviour
{
    [SerializeField]
    WeaponUser WeaponUserRef;
    public bool AutoFire = false;
    /// <summary>
    /// Indices into WeaponUserRef.AvailableWeapons that Update fires every frame, whether or not
    /// AutoFire is set.
    /// </summary>
    public List<int> AutoFireIndices = new List<int>();

    public void SetAutoFire(bool autoFire)
    {
        AutoFire = autoFire;
    }

    public void ToggleAutoFire()
    {
        AutoFire = !AutoFire;
    }

    public void ToggleDestruction()
    {
        // Destroys the DestructionParent of the first Destructable found on this object or its
        // children; if none is found, nothing happens.
        Destructable D = GetComponentInChildren<Destructable>();

        if (D != null)
        {
            Destroy(D.DestructionParent);
        }
    }

    /// <summary>
    /// Adding or removing the index flips it in or out of the per-frame list, so calling twice with
    /// the same index restores the previous state; nothing changes when WeaponUserRef is
    /// unassigned.
    /// </summary>
    public void ToggleSpecificWeapon(int WeaponIndex)
    {
        if (WeaponUserRef != null)
        {
            if (AutoFireIndices.Contains(WeaponIndex))
            {
                AutoFireIndices.Remove(WeaponIndex);
            }
            else
            {
                AutoFireIndices.Add(WeaponIndex);
            }
        }
    }

    public void UseSpecificWeapon(int WeaponIndex)
    {
        if (WeaponUserRef != null)
        {
            WeaponUserRef.UseWeapon(WeaponUserRef.AvailableWeapons[WeaponIndex]);
        }
    }

    public void UseWeapon(WeaponSlots slot)
    {
        print("Animated Weapon use");
        if (WeaponUserRef != null)
        {
            WeaponUserRef.UseWeaponSlot(slot);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (WeaponUserRef != null)
        {
            if (AutoFire && WeaponUserRef != null)
            {
                WeaponUserRef.UseWeaponSlot(WeaponSlots.PRIMARY);
            }
            foreach (int AFI in AutoFireIndices)
            {
                WeaponUserRef.UseWeapon(WeaponUserRef.AvailableWeapons[AFI]);
            }
        }
    }
}
