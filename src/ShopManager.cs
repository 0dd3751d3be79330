using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GoogleAnalyticsHandler;
using System;

/// <summary>
/// Builds the rows of one Soomla category into its tab and rebuilds them whenever store balances,
/// upgrades or purchases change.
/// </summary>
public class ShopManager : MonoBehaviour
	
{
	public GameObject ShopItemRowPrefab;
	public List<ShopPageGUI> Tabs;
    
	public string CurrentCategory;

    void Start()
    {
        // The page opens on the "Hard Currency" category.
        InitializeShopPage("Hard Currency");
		// Store event handlers are added in Start and removed in OnDestroy.
		Soomla.Store.StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
		Soomla.Store.StoreEvents.OnGoodUpgrade += OnGoodUpgrade;
		Soomla.Store.StoreEvents.OnItemPurchased += OnItemPurchased;


	}

	void OnDestroy()
	{
		Soomla.Store.StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
		Soomla.Store.StoreEvents.OnGoodUpgrade -= OnGoodUpgrade;
		Soomla.Store.StoreEvents.OnItemPurchased -= OnItemPurchased;
	}

	public void OnGoodUpgrade(Soomla.Store.VirtualGood good, Soomla.Store.UpgradeVG currentUpgrade)
	{
		if ((UnityEngine.Object)this != (UnityEngine.Object)null)
		{
			InitializeShopPage(CurrentCategory);
		}
	}

	public void OnItemPurchased(Soomla.Store.PurchasableVirtualItem item, string info)
	{
		GoogleAnalytics.LogEvent(new EventHitBuilder()
		                         .SetEventCategory("Shop")
		                         .SetEventAction("ItemPurchase")
		                         .SetEventLabel(item.ItemId));

		if ((UnityEngine.Object)this != (UnityEngine.Object)null)
		{
			InitializeShopPage(CurrentCategory);
			HandleArsenalAchievement();
		}
	}

	private void HandleArsenalAchievement()
	{
		bool success = true;
		// Every item in the upgrades category is cast to UpgradeVG; any other item type there
		// throws an InvalidCastException.
		foreach (string itemId in GetItemsIDsInCategory(EVShopAssets.UPGRADES_CATEGORY.Name))
		{
			Soomla.Store.PurchasableVirtualItem virtualItem = (Soomla.Store.PurchasableVirtualItem)Soomla.Store.StoreInfo.GetItemByItemId(itemId);
			Soomla.Store.UpgradeVG vg = (Soomla.Store.UpgradeVG)virtualItem;

			int level = Soomla.Store.StoreInventory.GetGoodUpgradeLevel(vg.GoodItemId);
			// The achievement needs level 1 or higher on every upgraded good; an empty category
			// counts as complete.
			if (level < 1)
				{
				success = false;
			}
		}

		// unlock Arsenal achievement
		if (success)
		{
			print("Arsenal achievement unlocked");
			// Reports full progress on every purchase while all upgrades are owned, not only on
			// the first.
			Social.ReportProgress(Achievements.ACHIEVEMENT_ARSENAL_ID, 100.0, (bool reported) =>
			                      {
			});
		}
		else
			print("NONO ARSENAL");
	}



	public void onCurrencyBalanceChanged(Soomla.Store.VirtualCurrency virtualCurrency, int balance, int amountAdded) {

		GoogleAnalytics.LogEvent(new EventHitBuilder()
		                         .SetEventCategory("Hangar")
		                         .SetEventAction("CurrencyChange")
		                         .SetEventLabel(virtualCurrency.ItemId + " AmountAdded: " + amountAdded));



        // The Unity object comparison detects a destroyed manager, since the event handler can
        // still fire after destruction.
        if ((UnityEngine.Object)this != (UnityEngine.Object)null)
        {
            InitializeShopPage(CurrentCategory);
        }
    }
    

    
    
    /// <summary>
    /// Gets the client area for given shop page.
    /// </summary>
    /// <returns>
    /// The client area for category.
    /// </returns>
    /// <param name='category'>
    /// Category.
    /// </param>
    public RectTransform GetClientAreaForCategory(string category)
    {
        
        foreach (ShopPageGUI current in Tabs)
        {
            if (current.RepresentedCategory == category)
            {
                return current.ClientArea;
            }
        }
        
        return null;
    }
    
    RectTransform ClientArea
    {
        get
        {
            return GetClientAreaForCategory(CurrentCategory);
        }
    }

	/// <summary>
	/// Upgrades share the icon of the good they upgrade; other items use their own item ID.
	/// </summary>
	public static string GetItemIconBaseName(Soomla.Store.PurchasableVirtualItem item)
	{
		if (item is Soomla.Store.UpgradeVG) {
			return (item as Soomla.Store.UpgradeVG).GoodItemId;
		}
		return item.ItemId;
	}


	/// <summary>
	/// Gets the fallback icon.
	/// </summary>
	/// <returns>
	/// The fallback icon.
	/// </returns>
	public static Sprite GetFallbackIcon()
	{
		return Resources.Load<Sprite>("Icons/fallback");
	}
	
	public static Sprite GetCurrencyIcon(string CurrencyType)
	{
		// Icon names are lower-cased, so resource files must use lower-case names.
		Sprite Icon = Resources.Load<Sprite>("Icons/Currency/" + CurrencyType.ToLower());
		
		if (Icon == null)
		{
			return GetFallbackIcon();
		}
		
		return Icon;
	}
	
	
	/// <summary>
	/// With withFallback false a missing icon returns null, letting callers detect its absence.
	/// </summary>
	public static Sprite GetStoreItemIcon(string ItemIcon, bool withFallback = true)
	{
		Sprite Icon = Resources.Load<Sprite>("Icons/StoreItems/" + ItemIcon.ToLower());
		
		if (Icon == null && withFallback)
		{
			return GetFallbackIcon();
		}
		
		return Icon;
	}

	public void InitializeShopPage(string shopCategory)
    {
        if (ShopItemRowPrefab != null)
        {
            CurrentCategory = shopCategory;
            
            // Old rows are cleared before the new category is set up; Destroy takes effect at
            // frame end, so old children are still present in this frame.
            RemovePreviousItems();
            
            // A copy of the category's own list from StoreInfo, so the Add and Remove below leave
            // the shared list unchanged.
            List<string> CategoryItems = new List<string>(GetItemsIDsInCategory(shopCategory));

			// The "Resources" page also shows "Resource Generator" items, skipping any already
			// present.
			if (shopCategory == "Resources")
			{
				foreach (string ItemID in GetItemsIDsInCategory("Resource Generator"))
				{
					if (!CategoryItems.Contains(ItemID))
					{
						Debug.LogWarning("Also add item " + ItemID);
						
						CategoryItems.Add(ItemID);
					}
						
				}
			}
            
        
			// filter no ads so it does not appear if purchased already once
			if (CategoryItems.Contains("no_ads"))
			{
				// "no_ads" is hidden once its balance is positive, so it can only be bought once
				// through the shop.
				if (Soomla.Store.StoreInventory.GetItemBalance("no_ads") > 0)
				{
					CategoryItems.Remove("no_ads");
				}
			}

			ActivateTab(shopCategory);
            
            
            
            if (ClientArea != null)
            {
                for (int i = 0; i < CategoryItems.Count; i++)
                {
					print("Category item: " + CategoryItems[i]);

                    GameObject CurrentInstance = Instantiate(ShopItemRowPrefab) as GameObject;
					CurrentInstance.name = "shopItem" + i;

                    CurrentInstance.transform.SetParent(ClientArea.transform, false);
                    

                    AdvancedShopItemRowGUI CurrentItem = CurrentInstance.GetComponent<AdvancedShopItemRowGUI>();
                    
                    if (CurrentItem != null)
                    {
                        CurrentItem.InitializeShopItemRow(CategoryItems[i]);
                    }
					// Sizing is done once, from the first row, and assumes every row has the same
					// height.
					if(i == 0)
					{
						float ratio = 0.2f;//At least something to prevent errors
						RectTransform prefabRectTrans = CurrentInstance.GetComponent<RectTransform>();

						if (prefabRectTrans != null)
						{
							AspectRatioFitter ariPrefab = ShopItemRowPrefab.GetComponent<AspectRatioFitter>();
							if (ariPrefab != null)
							{
								// calculate ratio of row panel relative to the screen height
								ratio = (prefabRectTrans.rect.width / ariPrefab.aspectRatio) / Screen.height;
							}
						}
						
						// set client area spacing relative to screen height so there is a gap between each row
						((HorizontalOrVerticalLayoutGroup)ClientArea.GetComponent<VerticalLayoutGroup>()).spacing = Screen.height * 0.01f;

						// set the size of the client area so it fits all items with the maximum anchors set on the element
						ClientArea.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, CategoryItems.Count * Screen.height * ratio  + (CategoryItems.Count - 1) * Screen.height * 0.01f);
					}
                }
            }
        }
        else
        {
            // A missing row prefab is a setup error and stops page building.
            throw new System.Exception("Shop Manager prefab not set properly, some prefab prototypes are null");
        }
    }

	/// <summary>
	/// Get the item purchase details when the item actually has a purchase value
	/// </summary>
	/// <returns>The purchase with virtual item.</returns>
	public static Soomla.Store.PurchaseWithVirtualItem GetPurchaseWithVirtualItem(Soomla.Store.PurchasableVirtualItem item)
	{
		// Casts without a check; items paid with real money throw InvalidCastException.
		return (Soomla.Store.PurchaseWithVirtualItem)item.PurchaseType;
	}
    
	public void InitializeShopPage()
    {
        InitializeShopPage(CurrentCategory);
    }
    
    /// <summary>
    /// Removes the previous items.
    /// </summary>
    private void RemovePreviousItems()
    {
        if (ClientArea != null)
        {
            for (int i = 0; i < ClientArea.transform.childCount; i++)
            {
                Destroy(ClientArea.transform.GetChild(i).gameObject);
            }
        }
    }
    
    
    /// <summary>
    /// Gets the ship prefab the shop needs to give out or calls for ShopItemShipExtensions.
    /// </summary>
    /// <returns>
    /// The ship prefab.
    /// </returns>
    /// <param name='shipIndex'>
    /// Ship index.
    /// </param>
    public static Ship GetShipPrefab(int shipIndex)
    {
        ShipPrefabList list = GameObject.FindObjectOfType<ShipPrefabList>();
        
        Ship[] ShipPrefabs = list.PrefabList;
       
        // Only the upper bound is checked; a negative index throws.
        if (shipIndex < ShipPrefabs.Length)
        {
            return ShipPrefabs[shipIndex];
        }
        
        return null;
    }
    
    public static Ship GetShipPrefab(string shipID)
    {
        ShipPrefabList list = GameObject.FindObjectOfType<ShipPrefabList>();
        
        Ship[] ShipPrefabs = list.PrefabList;
        
        foreach (Ship Ship in ShipPrefabs)
        {
            if (Ship.Name == shipID)
                return Ship;
        }
        
        return null;
    }
    
    /// <summary>
    /// Gets the upgrade prefab the shop needs to give out or calls for ShopItemUpgradeExtensions and ShopItemWeaponExtensions alike.
    /// </summary>
    /// <returns>
    /// The ship prefab.
    /// </returns>
    /// <param name='upgradeIndex'>
    /// Upgrade index.
    /// </param>
    public static UpgradeableWeapon GetUpgradePrefab(int upgradeIndex)
    {
        UpgradeableWeaponPrefabList list = GameObject.FindObjectOfType<UpgradeableWeaponPrefabList>();

            UpgradeableWeapon[] UpgradePrefabs = list.PrefabList;
        
            // Only the upper bound is checked; a negative index throws.
            if (upgradeIndex < UpgradePrefabs.Length)
            {
                return UpgradePrefabs[upgradeIndex];
            }
        
        return null;
    }
    
    public static UpgradeableWeapon GetUpgradePrefab(string upgradeID)
    {
        UpgradeableWeaponPrefabList list = GameObject.FindObjectOfType<UpgradeableWeaponPrefabList>();

            UpgradeableWeapon[] UpgradePrefabs = list.PrefabList;
        
            foreach (UpgradeableWeapon Upgrade in UpgradePrefabs)
            {
                if (Upgrade.StoreID == upgradeID)
                    return Upgrade;
            }

        return null;
    }

	/// <summary>
	/// Returns the category's own list, not a copy, so callers that modify it change the store
	/// catalogue's list; an unknown name gives a new empty list.
	/// </summary>
	public static List<string> GetItemsIDsInCategory(string categoryName)
    {
		foreach (Soomla.Store.VirtualCategory category in Soomla.Store.StoreInfo.Categories)
		{
			if (category.Name == categoryName)
			{
				return category.GoodItemIds;
			}
		}
		return new List<string>();
	}
    
    /// <summary>
    /// Activates the shop tab designated by the national string constant TabToActivate
    /// </summary>
    private void ActivateTab(string TabToActivate)
    {
        foreach (ShopPageGUI Tab in Tabs)
        {
            if (Tab != null)
            {
                
                // Exactly the tabs whose category matches stay active; null entries in Tabs are
                // skipped.
                Tab.gameObject.SetActive(Tab.RepresentedCategory == TabToActivate);
            }
        }
    }
}
