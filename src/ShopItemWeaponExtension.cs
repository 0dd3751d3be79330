using UnityEngine;

/// <summary>
/// Shop item weapon extension - Relates to shop items.
/// Upgrades the corresponding weapon when bought.
/// </summary>
[AddComponentMenu("Scripts/Shop/Shop Item Extensions/Shop Item Weapon Extension")]
public class ShopItemWeaponExtension : ShopItemExtension
{
	/// <summary>
	/// The corresponding weapon ID
	/// </summary>
	public int RepresentedWeapon;
	
	/// <summary>
	/// Raises the shop item purchased event.
	/// </summary>
	public override void OnShopItemPurchased(ShopItem Item, CurrencyOwnerAccount Buyer)
	{
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();
		
		if (Buyer3 != null)
		{
			ShipUpgrade ship = Buyer3.GetUpgradeByIndex(Buyer3.CurrentShip);
			if (ship != null)
			{
				WeaponUpgradeStatus weapon = ship.GetUpgradeForWeapon(RepresentedWeapon);
				
				// If the owner already knows about the upgrade in question, increase by 1
				if (weapon != null)
				{
					weapon.UpgradeLevel++;
				}
				else
				{
					
					bool HasFoundWeapon = false;
					// First purchase of an untracked weapon: take its maximum level from the ship
					// prefab's initial weapons if listed.
					Ship ShipPrefab = ShipPrefabList.GetShipPrefab(Buyer3.GetShipIDByIndex(Buyer3.CurrentShip));
					if (ShipPrefab != null)
					{
						foreach (WeaponUpgradeStatus DefaultWeaponUpgrade in ShipPrefab.InitialWeapons)
						{
							if (DefaultWeaponUpgrade.WeaponID == RepresentedWeapon)
							{
								// Registered at level 0, so the first purchase adds the entry
								// without raising it above 0.
								ship.AddUpgradeForWeapon(RepresentedWeapon, 0, DefaultWeaponUpgrade.MaximumLevel);
								HasFoundWeapon = true;
								break;
							}
						}
					}
					
					
					if (!HasFoundWeapon)
					{
						// Weapons not in the prefab's initial list are added without an explicit
						// maximum.
						ship.AddUpgradeForWeapon(RepresentedWeapon, 0);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Raises the can be purchased event.
	/// </summary>
	/// <returns>
	/// Checks for the current upgrade level of the given weapon.
	/// If the upgrade level is already at the maximum, it returns false.
	/// If the shipownercccount doesn't have upgrades data about the weapon yet, this will return true.
	/// </returns>
	public override bool OnCanBePurchased(ShopItem Item, CurrencyOwnerAccount Buyer)
	{
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();

		if (Buyer3 == null)
		{
			return false;
		}
		
		ShipUpgrade upgrade = Buyer3.GetUpgradeByIndex(Buyer3.CurrentShip);
		
		if (upgrade == null)
		{
			return false;
		}
		
		WeaponUpgradeStatus weapon = upgrade.GetUpgradeForWeapon(RepresentedWeapon);
		
		// An untracked weapon is always purchasable; a tracked one only below its maximum level.
		if (weapon != null && weapon.UpgradeLevel >= weapon.MaximumLevel)
		{
			return false;
		}
		
		return true;
	}

	
	/// <summary>
	/// Gets the extended progress status on which upgrade of the corresponding ship weapon it is.
	/// </summary>
	/// <returns>
	/// true if the progress contains valid information that should be displayed to the user; false otherwise.
	/// </returns>
	/// <param name='CurrentProgress'>
	/// The current progress. In this case is the upgrade level.
	/// </param>
	/// <param name='MaximumProgress'>
	/// The maximum possible clamp value. This is the actual clamp of upgrades.
	/// Generally, this part of the implementation can be considered complete, apart from startup code to initialize the maximum weapon upgrades
	/// in the player save location (to 0) as well as the ship definitions accordingly (to clamp values).
	/// </param>
	public override bool GetProgressStatus(ShopItem Item, CurrencyOwnerAccount Buyer, out int CurrentProgress, out int MaximumProgress)
	{
		CurrentProgress = 1;
		MaximumProgress = 1;
		
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();
		
		if (Buyer3 == null)
		{
			return false;
		}

		ShipUpgrade upgrade = Buyer3.GetUpgradeByIndex(Buyer3.CurrentShip);
		
		if (upgrade == null)
		{
			return false;
		}
		WeaponUpgradeStatus weapon = upgrade.GetUpgradeForWeapon(RepresentedWeapon);
		
		
		// Untracked weapons report no progress until their first purchase creates an entry.
		if (weapon != null)
		{
			CurrentProgress = weapon.UpgradeLevel;
			MaximumProgress = weapon.MaximumLevel;
			return true;
		}
		
		return false;
	}
}
