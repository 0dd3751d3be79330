/*
 * Holds a character's weapons and fires them by slot. Start hooks into every PlayerController's
 * slot activation, then builds the weapon list at once or after WeaponListInitDelay. The list
 * takes Weapon components in this hierarchy, inactive ones included, plus sibling weapons under
 * the parent, and fills empty slots from saved indices. Slot use goes through CanActivate before
 * UseWeapon fires the weapon and consumes its cost.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WeaponUser : MonoBehaviour
{
	public List<Weapon> AvailableWeapons;
	public Weapon PrimarySlot;
	public Weapon SecondarySlot;
    public ResourceOwner ResourceOwnerReference;
    /// <summary>
    /// When above zero, list building waits this many seconds; until then, slots left unassigned
    /// stay null and CanActivate reports them unusable.
    /// </summary>
    public float WeaponListInitDelay = 0f;

	void Start()
	{
		// Both steering modes' controllers hand their fire on, whichever of them is enabled.
		foreach(PlayerController PlayerControllerRef in GetComponents<PlayerController>())
		{
			PlayerControllerRef.OnWeaponSlotActivated += OnWeaponSlotActivated;
		}

        if(WeaponListInitDelay > 0)
        {
            // Invoke looks the method up by name, so this string must match InitializeWeaponList.
            Invoke("InitializeWeaponList", WeaponListInitDelay);
        }
        else
        {
            InitializeWeaponList();
        }
	}

    public void InitializeWeaponList()
    {
        AvailableWeapons.Clear();

        //getting all weapons attached as child and/or hidden inside
        GetComponentsInChildren<Weapon>(true, AvailableWeapons);

        //do the same for parent transform (weapons can be on a mounting point)
        if (transform.parent != null)
        {

            // Sibling weapons under the parent are added; this object itself is skipped, as its own
            // weapon is already listed.
            foreach (Transform ParentsChildTransform in transform.parent)
            {
                if (ParentsChildTransform != transform && ParentsChildTransform.GetComponent<Weapon>() != null)
                {
                    AvailableWeapons.Add(ParentsChildTransform.GetComponent<Weapon>());
                }
            }
        }

        // Saved indices default to the first and second list entries; slots already assigned are
        // kept.
        int PrimarySlotId = CustomPlayerPrefs.GetInt("PrimarySlot", 0);
        int SecondarySlotId = CustomPlayerPrefs.GetInt("SecondarySlot", 1);

        if (PrimarySlot == null && AvailableWeapons.Count > PrimarySlotId)
        {
            PrimarySlot = AvailableWeapons[PrimarySlotId];
        }


        // Example: with one weapon, index 1 is out of range, so the secondary falls back to index
        // 0 and both slots hold that weapon.
        if (SecondarySlot == null)
        {
            if (AvailableWeapons.Count > SecondarySlotId)
            {
                SecondarySlot = AvailableWeapons[SecondarySlotId];
            }
            else if (AvailableWeapons.Count > PrimarySlotId)
            {
                SecondarySlot = AvailableWeapons[PrimarySlotId];
            }
        }
    }

    void OnWeaponSlotActivated(WeaponSlots slot)
	{
		UseWeaponSlot(slot);
	}

    private bool IsResourceOwner()
    {
        return ResourceOwnerReference != null;
    }

    /// <summary>
    /// Unlike the instance overload, this checks any given object for a ResourceOwner component
    /// rather than the assigned reference.
    /// </summary>
    public static bool IsResourceOwner(GameObject subject)
    {
        return subject.GetComponent<ResourceOwner>() != null;
    }


    /// <summary>
    /// Performs no availability check of its own; UseWeaponSlot checks CanActivate before calling
    /// it.
    /// </summary>
    public void UseWeapon(Weapon weapon)
    {
        weapon.FireWeapon();
        if (ResourceOwnerReference != null)
        {
            ResourceOwnerReference.ConsumePacket(weapon.UsageCost);
        }
    }

    public void UseWeaponSlot(WeaponSlots slot)
    {
        if (CanActivate(slot))
        {
            switch (slot)
            {
                case WeaponSlots.PRIMARY:
                    UseWeapon(PrimarySlot);
                    break;
                case WeaponSlots.SECONDARY:
                    UseWeapon(SecondarySlot);
                    break;
            }
        }
    }

    /// <summary>
    /// Method for checking whether given weapon is actually in list of available ones
    /// </summary>
    /// <param name="weapon">Weapon to check</param>
    private bool IsWeaponAvailable(Weapon weapon)
    {
        foreach(Weapon CurrentWeapon in AvailableWeapons)
        {
            if(CurrentWeapon == weapon)
            {
                return true;
            }
        }

        return false;
    }

	/// <summary>
	/// Weapons not in AvailableWeapons are ignored. The stored value is the weapon's list index,
	/// written to both preference stores. InitializeWeaponList reads it back from
	/// CustomPlayerPrefs, so it restores the same weapon only while the list is built in the same
	/// order.
	/// </summary>
	public void SwitchWeapon(WeaponSlots slot, Weapon weapon)
	{
        if (IsWeaponAvailable(weapon))
        {
            switch (slot)
            {
                case WeaponSlots.PRIMARY:
                    PrimarySlot = weapon;
                    PlayerPrefs.SetInt("PrimarySlot", AvailableWeapons.IndexOf(weapon));
                    CustomPlayerPrefs.SetEntry("PrimarySlot", AvailableWeapons.IndexOf(weapon));
                    PlayerPrefs.Save();
                    break;
                case WeaponSlots.SECONDARY:
                    SecondarySlot = weapon;
                    PlayerPrefs.SetInt("SecondarySlot", AvailableWeapons.IndexOf(weapon));
                    CustomPlayerPrefs.SetEntry("SecondarySlot", AvailableWeapons.IndexOf(weapon));
                    PlayerPrefs.Save();
                    break;
            }
        }
	}

	/// <summary>
	/// A null slot or a weapon on cooldown is unusable. The cost is checked only when
	/// ResourceOwnerReference is set, so without one any ready weapon can fire.
	/// </summary>
	private bool CanActivate(Weapon weapon)
	{
        if (weapon == null || weapon.IsOnCooldown())
        {
            return false;
        }

        if (this.IsResourceOwner() && !ResourceOwnerReference.HasEnoughResource(weapon.UsageCost))
        {
            return false;
        }

        return true;
	}

	public bool CanActivate(WeaponSlots slot)
	{
        switch (slot)
		{
			case WeaponSlots.PRIMARY:
				return CanActivate(PrimarySlot);
			case WeaponSlots.SECONDARY:
				return CanActivate(SecondarySlot);
			// Slots other than PRIMARY and SECONDARY can never be activated.
			default:
				return false;
		}
	}

	public Weapon GetWeaponOnSlot(WeaponSlots slot)
	{
		if(slot == WeaponSlots.PRIMARY)
		{
			return PrimarySlot;
		}

		if(slot == WeaponSlots.SECONDARY)
		{
			return SecondarySlot;
		}

		// Slots other than PRIMARY and SECONDARY hold no weapon.
		return null;
	}
}
