using UnityEngine;

/// <summary>
/// The StoreID and the number of levels are read by the prefab list and by the upgrade status.
/// </summary>
[AddComponentMenu("Scripts/Weapon System/Upgradeable Weapon")]
public class UpgradeableWeapon : MonoBehaviour
{
    /// <summary>
    /// ID of weapon used by store
    /// </summary>
    public string StoreID;

    /// <summary>
    /// Prefabs of all upgrade levels of this weapon
    /// </summary>
    public GameObject[] WeaponLevels;
}
