/*
 * Keeps resource amounts for the player and hands them to the player ship's ResourceOwner when a
 * level loads. On each level load it first restores amounts saved in CustomPlayerPrefs, either as
 * one fill fraction of capacity or as a count per type. Each amount is capped at a capacity worked
 * out from the store's upgrade levels. If the scene has a PlayerController with a ResourceOwner,
 * capacities are pushed to its haul, every stored amount is added to it, and storage and its saved
 * keys are cleared.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Resource storage owner account.
/// 
/// This script is maintains a character's resources and materials.
/// 
/// </summary>
[RequireComponent(typeof(PlayerAccount))]
[AddComponentMenu("Scripts/Account/Resource Storage Owner Account")]
public class ResourceStorageOwnerAccount : MonoBehaviour {    
    /// <summary>
    /// A type's capacity is BaseResourceCapacity plus ResourceCapacityPerUpgrade times that type's
    /// upgrade level, e.g. 100 + 50 × 2 = 200.
    /// </summary>
    public int BaseResourceCapacity;
    public int ResourceCapacityPerUpgrade;

    /// <summary>
    /// Amounts held between scenes until they go to the player's haul; a type with no entry reads
    /// as zero in GetResource.
    /// </summary>
    private Dictionary<ResourceTypes, int> _StoredResources = new Dictionary<ResourceTypes, int>{};

    void OnLevelWasLoaded(int Level)
    {
		HandleLoadResource ();

		PlayerController player = FindObjectOfType<PlayerController> ();
		if (player == null)
			return;

		ResourceOwner resourceOwner = player.GetComponent<ResourceOwner> ();
		if(resourceOwner != null){
			List<string> resourceUpgrades = ShopManager.GetItemsIDsInCategory("Resources");
			for(int i = 0; i < resourceUpgrades.Count; ++i){
				Soomla.Store.UpgradeVG upgrade = Soomla.Store.StoreInfo.GetItemByItemId(resourceUpgrades[i]) as Soomla.Store.UpgradeVG;

				if (upgrade == null)
					continue; //not a resource

				int upgradeLevel = Soomla.Store.StoreInventory.GetGoodUpgradeLevel(upgrade.GoodItemId);

				// Capacity goes to the enum value at the item's position in the Resources
				// category, so that category's order must match ResourceTypes; items that are not
				// UpgradeVG are skipped but still use up a position.
				resourceOwner.ResourceHaul.SetCapacity((ResourceTypes) i, BaseResourceCapacity + ResourceCapacityPerUpgrade * upgradeLevel);

			}
			foreach(KeyValuePair<ResourceTypes, int> resource in _StoredResources){
				resourceOwner.ResourceHaul.AddResource(new ResourcePacket(resource.Key, resource.Value));
			}

			// The saved keys are deleted here, so the next level load does not restore and add the
			// same amounts again.
			ClearStorage();
		}



    }
	private void HandleLoadResource(){
		List<string> resourceUpgrades = ShopManager.GetItemsIDsInCategory("Resources");
		int[] resourceUpgradeLevels = new int[resourceUpgrades.Count];
		// Reads resourceUpgrades[i] for each enum value, so the Resources category needs at least
		// as many items as ResourceTypes has values.
		for(int i = 0; i < Enum.GetValues(typeof(ResourceTypes)).Length; ++i){ //for each resource
			
			Soomla.Store.UpgradeVG upgrade = Soomla.Store.StoreInfo.GetItemByItemId(resourceUpgrades[i]) as Soomla.Store.UpgradeVG;
			if (upgrade != null)
				resourceUpgradeLevels[i] = Soomla.Store.StoreInventory.GetGoodUpgradeLevel(upgrade.GoodItemId);
			
		}

		for(int i = 0; i < Enum.GetValues(typeof(ResourceTypes)).Length; ++i){ //for each resource
			float fillOld = 0.0f;
			fillOld = CustomPlayerPrefs.GetFloat("ResourceFillAmount", 0.0f);
			// A saved fill fraction takes precedence over the per-type counts and applies to every
			// type: with capacity 200 and fraction 0.25, each type is set to 50.
			if (fillOld > 0.0f)
				SetResource((ResourceTypes) i, Mathf.RoundToInt((BaseResourceCapacity + ResourceCapacityPerUpgrade * resourceUpgradeLevels[i]) * fillOld));
			else{
				int storedResource = CustomPlayerPrefs.GetInt("ResourceFill_" + ((ResourceTypes) i).ToString().ToLower(), 0);
				if (storedResource > 0)
					SetResource((ResourceTypes) i, storedResource);
			}
		}
	}

    public void ClearStorage()
    {
        // Treats indexes 0 to Count-1 as ResourceTypes values, zeroing each and deleting its
        // per-type key in both stores.
        for (int loopCount = 0; loopCount < _StoredResources.Count; ++loopCount)
        {
            _StoredResources[(ResourceTypes)loopCount] = 0;
            
            PlayerPrefs.DeleteKey("ResourceFill_" + ((ResourceTypes)loopCount).ToString().ToLower());
            CustomPlayerPrefs.DeleteKey("ResourceFill_" + ((ResourceTypes)loopCount).ToString().ToLower());
        }

        if (PlayerPrefs.HasKey("ResourceFillAmount"))
        {
            PlayerPrefs.DeleteKey("ResourceFillAmount");
            CustomPlayerPrefs.DeleteKey("ResourceFillAmount");
            PlayerPrefs.Save();
        }
    }

    public void ModResource(ResourceTypes ResourceType, int Amount)
    {
        if (!_StoredResources.ContainsKey(ResourceType))
        {
            _StoredResources.Add(ResourceType, Amount);
        }
        else
        {
            _StoredResources[ResourceType] += Amount;
        }
        // Caps from above only, so a negative Amount can take the total below zero.
        _StoredResources[ResourceType] = Mathf.Min(_StoredResources[ResourceType], GetCapacity(ResourceType));
    }

    public void SetResource(ResourceTypes ResourceType, int Amount)
    {
        _StoredResources[ResourceType] = Amount;
        _StoredResources[ResourceType] = Mathf.Min(_StoredResources[ResourceType], GetCapacity(ResourceType));
    }

    public int GetResource(ResourceTypes ResourceType)
    {
        if (_StoredResources.ContainsKey(ResourceType))
        {
            return _StoredResources[ResourceType];
        }
        return 0;
    }

    public int GetCapacity(ResourceTypes ResourceType)
    {
		List<string> resourceUpgrades = ShopManager.GetItemsIDsInCategory("Resources");
		int[] resourceUpgradeLevels = new int[resourceUpgrades.Count];
		// Levels are read from the store on every call, so the capacity reflects upgrades bought
		// since the last call.
		for(int i = 0; i < Enum.GetValues(typeof(ResourceTypes)).Length; ++i){ //for each resource
			
			Soomla.Store.UpgradeVG upgrade = Soomla.Store.StoreInfo.GetItemByItemId(resourceUpgrades[i]) as Soomla.Store.UpgradeVG;
			if (upgrade != null)
				resourceUpgradeLevels[i] = Soomla.Store.StoreInventory.GetGoodUpgradeLevel(upgrade.GoodItemId);
			
		}

		for(int i = 0; i < Enum.GetValues(typeof(ResourceTypes)).Length; ++i){ //for each resource
			if (i == (int) ResourceType)
				return Mathf.RoundToInt(BaseResourceCapacity + ResourceCapacityPerUpgrade * resourceUpgradeLevels[i]);
		}
		// Returned when ResourceType is outside the range of enum positions.
		return 0;
    }
}
