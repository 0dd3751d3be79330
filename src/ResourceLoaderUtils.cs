using UnityEngine;
using System;
using Soomla.Store;

/// <summary>
/// The price and purchase of a full resource load before a mission. A bought load is the
/// "ResourceFillAmount" entry, which the resource storage turns into full stock and hands to the ship's
/// haul when the next level loads (and then clears).
/// </summary>
public static class ResourceLoaderUtils
{
	public const int CREDITS_PER_RESOURCE = 1;

	private const string FILL_AMOUNT_KEY = "ResourceFillAmount";

	/// <summary>
	/// Credits for the missing units of every resource; 0 when a full load is already bought or there is
	/// no storage.
	/// </summary>
	public static int GetCurrentCost()
	{
		ResourceStorageOwnerAccount storage = UnityEngine.Object.FindObjectOfType<ResourceStorageOwnerAccount>();
		if (storage == null || CustomPlayerPrefs.GetFloat(FILL_AMOUNT_KEY, 0f) >= 1f)
		{
			return 0;
		}

		int missing = 0;
		foreach (ResourceTypes resourceType in Enum.GetValues(typeof(ResourceTypes)))
		{
			missing += Mathf.Max(0, storage.GetCapacity(resourceType) - storage.GetResource(resourceType));
		}
		return missing * CREDITS_PER_RESOURCE;
	}

	/// <summary>
	/// Asks to buy the full load for its price; a load that costs nothing or that the player can't pay
	/// gets an info popup instead.
	/// </summary>
	public static void CalculateResourceLoad(GameObject InfoPopupPrefab, GameObject PopupPrefab)
	{
		int cost = GetCurrentCost();

		if (cost <= 0)
		{
			PopupGUI info = (UnityEngine.Object.Instantiate(InfoPopupPrefab) as GameObject).GetComponent<PopupGUI>();
			info.InitializePopup(211);
		}
		else if (StoreInventory.GetItemBalance(EVShopAssets.CREDIT_CURRENCY_ID) < cost)
		{
			PopupGUI info = (UnityEngine.Object.Instantiate(InfoPopupPrefab) as GameObject).GetComponent<PopupGUI>();
			info.InitializePopup(31, new LocalizationVariablePair[] { new LocalizationVariablePair("currencyType", StoreInfo.GetItemByItemId(EVShopAssets.CREDIT_CURRENCY_ID).Name, true) }, null, null);
		}
		else
		{
			PopupGUI confirm = (UnityEngine.Object.Instantiate(PopupPrefab) as GameObject).GetComponent<PopupGUI>();
			confirm.InitializePopup(210, new LocalizationVariablePair[] { new LocalizationVariablePair("cost", cost.ToString()) }, () => BuyResourceLoad(cost), null);
		}
	}

	private static void BuyResourceLoad(int Cost)
	{
		PlayerPrefs.SetFloat(FILL_AMOUNT_KEY, 1f);
		CustomPlayerPrefs.SetEntry(FILL_AMOUNT_KEY, 1f);
		PlayerPrefs.Save();
		CustomPlayerPrefs.Save();

		// Paid last: the board's balance handler then shows the load as bought.
		StoreInventory.TakeItem(EVShopAssets.CREDIT_CURRENCY_ID, Cost);
	}
}
