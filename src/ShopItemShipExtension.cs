using UnityEngine;

/// <summary>
/// Shop item ship extension - Relates to shop items.
/// Allows shop items to give out ships to the purchaser.
///
/// When a shop item of ShopItemShipExtension is purchased, a new ship will be constructed from prefab using the corresponding ship prefab list.
/// The ship will be initialized the same way GameObject.Instantiate does it.
///
/// The ship doesn't have upgrade or weapon information and therefor needs to contact the ShopItemUpgradeExtension and ShopItemWeaponExtension.
/// This is not yet implemented. At this time, purchasing a ship like a shop item with a ShopItemShipExtension will result in the weapon
/// and other upgrades that were on the ship at the time of construction being added as the new ship.
/// </summary>
[AddComponentMenu("Scripts/Shop/Shop Item Extensions/Shop Item Ship Extension")]
public class ShopItemShipExtension : ShopItemExtension
{
	/// <summary>
	/// The corresponding ship prefab.
	/// How does the game figure out which ship GameObject to add? Using ShipPrefabList, this ID is the index of a ship
	/// inside the ship prefab list.
	/// </summary>
	public int RepresentedShip;
	
	/// <summary>
	/// Raises the shop item purchased event by creating and initializing the new ship instance and adding it to the player's fleet.
	/// </summary>
	public override void OnShopItemPurchased(ShopItem Item, CurrencyOwnerAccount Buyer)
	{
		// Buyers without a ship owner account pay through ShopItem but receive no ship.
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();
		
		// what happens when you bought this item extension?
		if (Buyer3 != null)
		{
			Buyer3.AddShip(RepresentedShip);
		}
	}
	
	/// <summary>
	/// Raises the can be purchased event.
	/// </summary>
	/// <returns>
	/// if the owner doesn't share this ship in his fleet, the extension will return true; false otherwise
	/// </returns>
	public override bool OnCanBePurchased(ShopItem Item, CurrencyOwnerAccount Buyer)
	{
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();
		
		if (Buyer3 == null)
		{
			return false;
		}
		
		// If he doesn't own this ship, return true
		for (int i = 0; i < Buyer3.OwnedShipCount; i++)
		{
			if (Buyer3.GetShipIDByIndex(i) == RepresentedShip)
			{
				return false;
			}
		}
		
		return true;
	}
	
	
	/// <summary>
	/// Gets the status. Returns false at this time, since this extension can't provide quantitative information.
	/// </summary>
	public override bool GetProgressStatus(ShopItem Item, CurrencyOwnerAccount Buyer, out int CurrentProgress, out int MaximumProgress)
	{
		CurrentProgress = 1;
		MaximumProgress = 1;
		return false;
	}
}
