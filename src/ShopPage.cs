using UnityEngine;

/// <summary>
/// Shop page.
/// A shopping page contains information about which shop items to display. It is required for the shop to function, though it doesn't contain much code.
/// Open Item Issue: Credit items should be filtered from the shop if they have been bought, though there is no button to un-purchase them while developing.
/// </summary>
[AddComponentMenu("Scripts/Shop/Shop Page")]
public class ShopPage : MonoBehaviour
{
	/// <summary>
	/// The name of the shop page. Should never change and should be written after StoreInfo.asset.
	/// </summary>
	public string Name;
	/// <summary>
	/// Which items are in this shop page. Contains the indices into the same list for a shop item.
	/// </summary>
	public int[] ShopItems;
}
