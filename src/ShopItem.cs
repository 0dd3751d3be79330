using UnityEngine;

/// <summary>
/// Shop item.
/// The center pillar of the shop system. This can be placed on any object you want, but need to be updated into the prefab list.
/// This needs at least one extension of the type Shop Item Extension to be functional - but it's already half-finished.
/// </summary>
[AddComponentMenu("Scripts/Shop/Shop Item")]
public class ShopItem : MonoBehaviour
{
	
	
	/// <summary>
	/// The name of the Shop Item
	/// </summary>
	public string Name;
	/// <summary>
	/// The localized Name. The corresponding string must be in the string table.
	/// </summary>
	public int LocalizedName;
	/// <summary>
	/// The icon. The image this item will have in the built-in GUI
	/// </summary>
	public Sprite Icon;
	/// <summary>
	/// The localized Description. The corresponding string must be in the string table.
	/// </summary>
	public int LocalizedDescription;
	/// <summary>
	/// The price of this item in the currency denoted in RequiredCurrency.
	/// </summary>
	public float Price;
	
	public bool CostsRealMoney;
	
	/// <summary>
	/// The currency required to purchase this item
	/// </summary>
	public string RequiredCurrency;
	/// <summary>
	/// Triggers all the Extensions of this Shops item to do what they do to the GameObject provided in Buyer
	/// </summary>
	public void OnPurchase(CurrencyOwnerAccount Buyer)
	{
		// Unaffordable purchases return before any extension runs, so nothing is granted and
		// nothing is charged.
		if (!Buyer.CanAffordItem(this))
		{
			return;
		}
		
		ShopItemExtension[] Extensions = GetComponents<ShopItemExtension>();
		
		foreach (ShopItemExtension Current in Extensions)
		{
			// Extensions run in component order on this object and all of them grant before the
			// price is taken.
			Current.OnShopItemPurchased(this, Buyer);
		}
		// Price is rounded to the nearest whole unit before charging, so a price of 2.6 costs 3.
		Buyer.ModCurrency(RequiredCurrency, -Mathf.RoundToInt(Price));
	}
	
	/// <summary>
	/// Asks all of the extensions of this shops item wether it should be available for purchase
	/// </summary>
	public bool CanBePurchased(CurrencyOwnerAccount Buyer)
	{
		if (Buyer == null)
		{
			return false;
		}
		
		// Compares against the unrounded Price, so a balance of 2 passes nothing priced at 2.4
		// even though buying it would charge 2.
		if (Buyer.GetCurrencyAmount(RequiredCurrency) < Price)
		{
			return false;
		}
		
		// Every extension must agree; with no extensions the item is purchasable whenever it is
		// affordable.
		ShopItemExtension[] Extensions = GetComponents<ShopItemExtension>();
		foreach (ShopItemExtension Current in Extensions)
		{
			if (!Current.OnCanBePurchased(this, Buyer))
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Retrieves quantitative information - such as the current and maximum level - on this shops item.
	/// The first extension to provide either progress information will stop the loop and return that progress information.
	/// </summary>
	public bool GetProgressStatus(CurrencyOwnerAccount Buyer, out int CurrentProgress, out int MaximumProgress)
	{
		// Defaults of 1/1 remain when the buyer is null or no extension reports progress.
		CurrentProgress = 1;
		MaximumProgress = 1;
		if (Buyer == null)
		{
			return false;
		}
		
		ShopItemExtension[] Extensions = GetComponents<ShopItemExtension>();
		foreach (ShopItemExtension Current in Extensions)
		{
			// The first extension that reports progress wins; later extensions are not asked.
			if (Current.GetProgressStatus(this, Buyer, out CurrentProgress, out MaximumProgress))
			{
				return true;
			}
		}
		return false;
	}
}
