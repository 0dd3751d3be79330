/*
 * Tracks idle resource generators, recording for each resource type the last harvest time and the
 * level bought of its matching "Resource Generator" store upgrade. From these it computes how much
 * has built up since the last harvest. InitializeGenerators must run first, because the other
 * methods read the static dictionary it builds. HarvestResource credits the built-up amount to the
 * scene's ResourceStorageOwnerAccount, then SetHarvestDate restarts the clock and saves it to both
 * PlayerPrefs and CustomPlayerPrefs.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;
using System;

public static class GeneratorHandler
{
    /// <summary>
    /// Per type, holds "lastHarvest" as a DateTime and, when a matching upgrade exists,
    /// "maxCapacity", "currentProduction" and "currentLevel" as ints.
    /// </summary>
    private static Dictionary<ResourceTypes, Dictionary<string, object>> _ResourceGeneratorStatuses;

    public const int GENERATED_PER_UPGRADE = 100;
    public const int CAPACITY_PER_UPGRADE = 500;
    /// <summary>
    /// Minutes per production cycle; each upgrade level yields GENERATED_PER_UPGRADE per cycle.
    /// </summary>
    public const double PRODUCTION_TIME = 36.0;

    public static void InitializeGenerators()
    {
        // Rebuilding replaces earlier statuses, so repeated calls start fresh rather than adding
        // duplicate keys.
        _ResourceGeneratorStatuses = new Dictionary<ResourceTypes, Dictionary<string, object>>();

        for (int i = 0; i < Enum.GetValues(typeof(ResourceTypes)).Length; i++)
        {
            // Casting the index assumes the enum's values run from 0 to count minus 1.
            SetupForResource((ResourceTypes)i);
        }
    }

    static void SetupForResource(ResourceTypes ResourceType)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        // A missing stored date defaults to now, so a new generator starts empty. The date is then
        // written back to both stores.
        data["lastHarvest"] = DateTime.Parse(CustomPlayerPrefs.GetString("lastHarvest" + ResourceType.ToString().ToLower(), DateTime.Now.ToString()));
        PlayerPrefs.SetString("lastHarvest" + ResourceType.ToString().ToLower(), data["lastHarvest"].ToString());
        CustomPlayerPrefs.SetEntry("lastHarvest" + ResourceType.ToString().ToLower(), data["lastHarvest"].ToString());
        List<string> upgradeNames = ShopManager.GetItemsIDsInCategory("Resource Generator");

        for (int i = 0; i < upgradeNames.Count; i++)
        {
            // Item ids match when they contain the lowercased type name. If several match, the
            // last one processed sets the values.
            if (!upgradeNames[i].ToString().Contains(ResourceType.ToString().ToLower()))
                continue;

            UpgradeVG sourceItem = StoreInfo.GetItemByItemId(upgradeNames[i]) as UpgradeVG;
            if (sourceItem == null)
                continue;

            int upgradeLevel = StoreInventory.GetGoodUpgradeLevel(sourceItem.GoodItemId);
            // Example: level 2 gives a capacity of 1000 and production of 200 per cycle.
            data["maxCapacity"] = upgradeLevel * CAPACITY_PER_UPGRADE;
            data["currentProduction"] = upgradeLevel * GENERATED_PER_UPGRADE;
            data["currentLevel"] = upgradeLevel;
        }

        _ResourceGeneratorStatuses.Add(ResourceType, data);
    }

    public static double GetCurrentAmount(ResourceTypes ResourceType)
    {
        if (_ResourceGeneratorStatuses.ContainsKey(ResourceType))
        {
            Dictionary<string, object> data = _ResourceGeneratorStatuses[ResourceType];
            if (data.ContainsKey("currentProduction"))
            {
                DateTime lastHarvestDate = (DateTime)data["lastHarvest"];
                // Elapsed time in cycles, so 72 minutes gives 2.
                double timeSinceLastHarvest = (DateTime.Now - lastHarvestDate).TotalMinutes / PRODUCTION_TIME;

                // Continuing the level 2 example, 2 cycles times 200 gives 400, under the 1000
                // cap. Level 0 gives 0.
                return Math.Min((int)data["maxCapacity"], timeSinceLastHarvest * (GENERATED_PER_UPGRADE * (int)data["currentLevel"]));
            }
        }
        // -1 means the type has no matching upgrade data.
        return -1;
    }

    public static int GetMaxCapacity(ResourceTypes ResourceType)
    {
        if (_ResourceGeneratorStatuses.ContainsKey(ResourceType) && _ResourceGeneratorStatuses[ResourceType].ContainsKey("maxCapacity"))
            return (int)_ResourceGeneratorStatuses[ResourceType]["maxCapacity"];

        return -1;
    }

    public static double HarvestResource(ResourceTypes ResourceType)
    {

        double storedAmount = GetCurrentAmount(ResourceType);

        if (storedAmount >= 0)
        {
            ResourceStorageOwnerAccount ownerAccount = UnityEngine.Object.FindObjectOfType<ResourceStorageOwnerAccount>();
            if (ownerAccount != null)
            {
                ownerAccount.ModResource(ResourceType, (int)storedAmount);
                SetHarvestDate(ResourceType);
            }
        }
        // The amount is returned even when no owner account exists and nothing was credited.
        return storedAmount;
    }

    static void SetHarvestDate(ResourceTypes ResourceType)
    {
        string prefString = "ResourceFill_" + ResourceType.ToString().ToLower();
        // Must run before lastHarvest is reset below, or GetCurrentAmount would read close to
        // zero. It adds the harvested amount to a running fill total.
        PlayerPrefs.SetInt(prefString, PlayerPrefs.GetInt(prefString) + (int)GetCurrentAmount(ResourceType));
        CustomPlayerPrefs.SetEntry(prefString,
            CustomPlayerPrefs.GetEntry<int>(prefString) + (int)GetCurrentAmount(ResourceType));
        _ResourceGeneratorStatuses[ResourceType]["lastHarvest"] = DateTime.Now;
        PlayerPrefs.SetString("lastHarvest" + ResourceType.ToString().ToLower(), DateTime.Now.ToString());
        CustomPlayerPrefs.SetEntry("lastHarvest" + ResourceType.ToString().ToLower(), DateTime.Now.ToString());
        PlayerPrefs.Save();
        CustomPlayerPrefs.Save();
    }
}
