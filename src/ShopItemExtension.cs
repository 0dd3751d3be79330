using UnityEngine;

/// <summary>
/// Shop item extension.
/// Shop item extensions do the actual work of a shop item.
/// Such as adding either cash, weapons or ships to a player.
/// 
/// The shop item extensions can provide what they do themselves completely, but can't provide their own GUI.
/// 
/// Every shop item extension must be placed on the same corresponding gameobject as a shop item it is supposed to extend.
/// </summary>
[RequireComponent(typeof(ShopItem))]
public abstract class ShopItemExtension : MonoBehaviour
{
	/// <summary>
	/// Raises the shop item purchased event.
	/// This will be called whenever the user purchases the corresponding robotshop item.
	/// </summary>
	public abstract void OnShopItemPurchased(ShopItem Item, CurrencyOwnerAccount Buyer);
	
	/// <summary>
	/// Raises the can be purchased event.
	/// This will be asked on every robotshop item extension whenever the GUI of the shop is being drawn, so the extension can choose wether or not to allow the order.
	/// All extensions need to return true in order for this to be true.
	/// </summary>
	/// <returns>
	/// true if the item is available for purchase
	/// </returns>
	public abstract bool OnCanBePurchased(ShopItem Item, CurrencyOwnerAccount Buyer);
	
	/// <summary>
	/// Gets the status.
	/// This is being used to get quantitative data out of the shop item extensions - such as the corresponding ship's upgrade progress - in order to display it to the user.
	/// </summary>
	/// <returns>
	/// true if this extension has quantitative information to display.
	/// </returns>
	/// <param name='CurrentProgress'>
	/// The current progress, such as the current ship's upgrade level.
	/// </param>
	/// <param name='MaximumProgress'>
	/// The maximum possible progress, such as the maximum upgrade level for the corresponding upgrade.
	/// </param>
	public abstract bool GetProgressStatus(ShopItem Item, CurrencyOwnerAccount Buyer, out int CurrentProgress, out int MaximumProgress);
}
