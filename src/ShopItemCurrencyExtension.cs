using UnityEngine;

/// <summary>
/// Shop item currency extension - Relates to shop items.
/// Allows shop items to give out currency or Ship Tech
/// </summary>
[AddComponentMenu("Scripts/Shop/Shop Item Extensions/Shop Item Currency Extension")]
public class ShopItemCurrencyExtension : ShopItemExtension
{
	/// <summary>
	/// Which currency to give to the purchaser when he buys this item.
	/// </summary>
	public string PurchasedCurrency;
	/// <summary>
	/// How much currency to give to the purchaser.
	/// IMPORTANT: this number can be negative but must not reach zero. 
	/// In this case the currency will be reduced by amount, but will not (be possible to) go below 0.
	/// </summary>
	public int Amount;
	
	/// <summary>
	/// Raises the shop item purchased event.
	/// </summary>
	public override void OnShopItemPurchased(ShopItem Item, CurrencyOwnerAccount Buyer)
	{
		// What happens when you purchased this Shop Item?
		Buyer.ModCurrency(PurchasedCurrency, Amount);
	}

	
	/// <summary>
	/// Raises the can be purchased event.
	/// </summary>
	/// <returns>
	/// Always returns true, money is always purchasable in theory.
	/// Since being able to purchase money is up to the item asking for money as required currency.
	/// </returns>
	public override bool OnCanBePurchased(ShopItem Item, CurrencyOwnerAccount Buyer)
	{
		// Affordability is checked by ShopItem against RequiredCurrency, so this extension adds no
		// condition of its own.
		return true;
	}
	
	
	/// <summary>
	/// Gets the status. Since no progress information can be provided for now, this just returns false at all times.
	/// </summary>
	/// <returns>
	/// Always returns false, no relevant progress information for the GUI is available for ShopItemCurrencyExtensions.
	/// </returns>
	public override bool GetProgressStatus(ShopItem Item, CurrencyOwnerAccount Buyer, out int CurrentProgress, out int MaximumProgress)
	{
		// Out parameters must be assigned even though this extension never reports progress.
		CurrentProgress = 1;
		MaximumProgress = 1;
		return false;
	}
}
