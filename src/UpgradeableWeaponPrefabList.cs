using UnityEngine;

/// <summary>
/// This class is used to get and store prefab upgradeable weapon list
/// </summary>
[AddComponentMenu("Scripts/Weapon System/Upgradeable Weapon Prefab List")]
public class UpgradeableWeaponPrefabList : BasePrefabList<UpgradeableWeapon>
{
    /// <summary>
    /// Access to list length
    /// </summary>
    public static int PrefabListLength
    {
        // Each access reloads from the resource path, so loops that call this pay that cost on
        // every pass.
        get
        {
            return GetPrefabListLength(GetResourcePath());
        }
    }

    /// <summary>
    /// Get upgradeable weapon prefab with a given unique ID
    /// </summary>
    /// <param name="UpgradeableWeaponPrefabID">Unique ID</param>
    /// <returns>Matching filter upgradeable weapon prefab</returns>
    public static UpgradeableWeapon GetUpgradeableWeaponPrefab(int UpgradeableWeaponPrefabID)
    {
        // The integer ID is used as the index into the prefab list.
        return GetPrefab(UpgradeableWeaponPrefabID, GetResourcePath());
    }


    /// <summary>
    /// Get upgradeable weapon prefab with a given unique ID
    /// </summary>
    /// <param name="UpgradeStoreID">Unique ID</param>
    /// <returns>Matching filter upgradeable weapon prefab</returns>
    public static UpgradeableWeapon GetUpgradeableWeaponPrefab(string UpgradeStoreID)
    {
        // Linear scan that returns the first weapon whose StoreID matches, or null when none
        // matches.
        for(int i = 0; i < PrefabListLength; i++)
        {
            UpgradeableWeapon CurrentWeapon = GetPrefab(i, GetResourcePath());

            if(CurrentWeapon != null && CurrentWeapon.StoreID == UpgradeStoreID)
            {
                return CurrentWeapon;
            }
        }

        return null;
    }

    /// <summary>
    /// Gets the resource path.
    /// </summary>
    /// <returns>The resource path.</returns>
    static string GetResourcePath()
    {
        // Resource path shared by every lookup in this class.
        return "Weapons/upgradeableWeaponPrefabList";
    }
}
