using UnityEngine;

/// <summary>
/// Shop item resource extension - Relates to shop items.
/// Allows shop items to give out resource packages.
/// What these are spent on - if they are even spendable - is open to the ResourceStorageOwnerAccount implementation.
/// So at some point, support will be added to spend the resource packages on repairing a ship for example.
/// </summary>
[AddComponentMenu("Scripts/Shop/Shop Item Extensions/Shop Item Resource Extension")]
public class ShopItemResourceExtension : ShopItemExtension
{
	/// <summary>
	/// Resource type this item relates to.
	/// </summary>
	public ResourceTypes ResourceType;
	/// <summary>
	/// How much to add to the Resource Owner Account of the buyer when buying this item.
	/// </summary>
	public int Amount;
	
	/// <summary>
	/// Raises the shop item purchased event.
	/// </summary>
	public override void OnShopItemPurchased(ShopItem Item, CurrencyOwnerAccount Buyer)
	{
		ResourceStorageOwnerAccount Buyer2 = Buyer.GetComponent<ResourceStorageOwnerAccount>();
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();
		
		// Both accounts must sit on the buyer's object for the purchase to apply.
		if (Buyer2 != null && Buyer3 != null)
		{
		}
	}
	
	/// <summary>
	/// Raises the can be purchased event.
	/// </summary>
	/// <returns>
	/// Returns true as long as the buyer has a resource storage and a ship owner account. This might change.
	/// </returns>
	public override bool OnCanBePurchased(ShopItem Item, CurrencyOwnerAccount Buyer)
	{
		ResourceStorageOwnerAccount Buyer2 = Buyer.GetComponent<ResourceStorageOwnerAccount>();
		ShipOwnerAccount Buyer3 = Buyer.GetComponent<ShipOwnerAccount>();
		
		// Buyers without both a ship owner account and a resource storage account cannot buy this
		// item.
		if (Buyer3 == null || Buyer2 == null)
		{
			return false;
		}
		
		return true;
	}

	
	/// <summary>
	/// Gets the status. Returns false right now, no information about progress available.
	/// </summary>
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
		
		// Progress is only reported once the buyer owns at least one ship; the values stay 1/1.
		if (Buyer3.OwnedShipCount < 1)
		{
			return false;
		}
			
		
		return true;
	}
}
