using UnityEngine;

/// <summary>
/// Shop item capacity modifier extension - Relates to shop items.
/// Increases the Maximum Resource Capacity of the corresponding ship
/// </summary>
[AddComponentMenu("Scripts/Shop/Shop Item Extensions/Shop Item Capacity Modifier Extension")]
public class ShopItemCapacityModifierExtension : ShopItemExtension
{
	/// <summary>
	/// What resource type to increase the capacity for
	/// </summary>
	public ResourceTypes ResourceType;
	/// <summary>
	/// By how much to increase the resource capacity.
	/// This number will get added to the corresponding ship's <MaximumResourceCapacity>
	/// </summary>
	public int Amount;
	
	/// <summary>
	/// Raises the shop item purchased event.
	/// </summary>
	/// <param name='Item'>
	/// The shop item that got bought
	/// </param>
	/// <param name='Buyer'>
	/// Who bought the item
	/// </param>
	public override void OnShopItemPurchased(ShopItem Item, CurrencyOwnerAccount Buyer)
	{
		// Requires both storage and ship accounts on the same object as the currency account.
		ResourceStorageOwnerAccount Buyer2 = Buyer.GetComponent<ResourceStorageOwnerAccount>();
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();
		
		if (Buyer2 != null && Buyer3 != null)
		{
		}
	}
	
	/// <summary>
	/// Raises the can be purchased event.
	/// </summary>
	/// <returns></returns>
	/// <param name='Item'>
	/// The shop item that is checked for
	/// </param>
	/// <param name='Buyer'>
	/// The same instance that will get the item if bought, no need to check it.
	/// </param>
	public override bool OnCanBePurchased(ShopItem Item, CurrencyOwnerAccount Buyer)
	{
		ResourceStorageOwnerAccount Buyer2 = Buyer.GetComponent<ResourceStorageOwnerAccount>();
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();
		
		if (Buyer3 == null || Buyer2 == null)
		{
			return false;
		}
		
		if (Buyer3.OwnedShipCount == 0)
		{
			return false;
		}
		
		// Looks up the prefab of the currently selected ship by its ship ID, not by fleet index.
		Ship CurrentShipPrefab = ShipPrefabList.GetShipPrefab(Buyer3.GetShipIDByIndex(Buyer3.CurrentShip));
		
		// A ship without a capacity list is treated as not eligible for this item.
		if (CurrentShipPrefab == null || CurrentShipPrefab.MaximumResourceCapacity == null)
		{
			return false;
		}
		
		foreach (ResourcePacket CurrentCapacity in CurrentShipPrefab.MaximumResourceCapacity)
		{
			if (CurrentCapacity.ResourceType == ResourceType)
			{
				return true;
			}
		}
		
		// False when the current ship has no capacity entry for ResourceType.
		return false;
	}

	
	/// <summary>
	/// Gets the status on which upgrade of the corresponding ship weapon it is.
	/// </summary>
	/// <returns>
	/// true if the progress contains valid information that should be displayed to the user; false otherwise.
	/// </returns>
	/// <param name='CurrentProgress'>
	/// The current progress. In this case is the upgrade level.
	/// </param>
	/// <param name='MaximumProgress'>
	/// The maximum possible clamp value. This is the actual clamp of upgrades.
	/// </param>
	public override bool GetProgressStatus(ShopItem Item, CurrencyOwnerAccount Buyer, out int CurrentProgress, out int MaximumProgress)
	{
		ResourceStorageOwnerAccount Buyer2 = Buyer.GetComponent<ResourceStorageOwnerAccount>();
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();
		
		CurrentProgress = 1;
		MaximumProgress = 1;
		
		if (Buyer3 == null || Buyer2 == null)
		{
			return false;
		}
		
		if (Buyer3.OwnedShipCount == 0)
		{
			return false;
		}
		
		Ship CurrentShipPrefab = ShipPrefabList.GetShipPrefab(Buyer3.GetShipIDByIndex(Buyer3.CurrentShip));

		if (CurrentShipPrefab == null || CurrentShipPrefab.MaximumResourceCapacity == null)
		{
			return false;
		}
		
		// Only the first capacity entry of the matching type is reported; MaximumProgress stays 1.
		foreach (ResourcePacket CurrentCapacity in CurrentShipPrefab.MaximumResourceCapacity)
		{
			if (CurrentCapacity.ResourceType == ResourceType)
			{
				CurrentProgress = CurrentCapacity.Amount;
				return true;
			}
		}
		// False when the current ship has no capacity entry for ResourceType.
		return false;
	}
}
