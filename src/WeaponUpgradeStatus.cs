using UnityEngine;

/// <summary>
/// Status of particular weapon upgrade
/// </summary>
[System.Serializable]
public class WeaponUpgradeStatus
{
    /// <summary>
    /// ID of weapon
    /// </summary>
    [SerializeField]
    private int _WeaponID;

    /// <summary>
    /// Upgrade level of weapon
    /// </summary>
    [SerializeField]
    private int _UpgradeLevel;

    /// <summary>
    /// Max level of weapon upgrade
    /// </summary>
    private int _MaximumLevel;

    /// <summary>
    /// Constructor that initializes itself with given weapon id and upgrade level zero
    /// </summary>
    public WeaponUpgradeStatus(int WeaponID)
    {
        // When the prefab is missing, the level and the maximum keep their default of zero.
        _WeaponID = WeaponID;
        UpgradeableWeapon UpgradeReference = UpgradeableWeaponPrefabList.GetUpgradeableWeaponPrefab(WeaponID);
        if(UpgradeReference != null)
        {
            _UpgradeLevel = 0;
            // The maximum equals the number of levels, so a level can reach WeaponLevels.Length,
            // one past the last index.
            _MaximumLevel = UpgradeReference.WeaponLevels.Length;
        }
    }

    /// <summary>
    /// Constructor that initializes itself with given weapon id and upgrade level
    /// </summary>
    /// <param name="WeaponID">ID of weapon</param>
    /// <param name="UpgradeLevel">Upgrade level of weapon</param>
    public WeaponUpgradeStatus(int WeaponID, int UpgradeLevel)
    {
        _WeaponID = WeaponID;
        
        // Stored without clamping, unlike the setter.
        _UpgradeLevel = UpgradeLevel;

        UpgradeableWeapon UpgradeReference = UpgradeableWeaponPrefabList.GetUpgradeableWeaponPrefab(WeaponID);
        if (UpgradeReference != null)
        {
            _MaximumLevel = UpgradeReference.WeaponLevels.Length;
        }
    }

    /// <summary>
    /// Read only access to id of weapon
    /// </summary>
    public int WeaponID
    {
        get
        {
            return _WeaponID;
        }
    }

    /// <summary>
    /// Access to upgrade level of current weapon, clamped to the available levels
    /// </summary>
    public int UpgradeLevel
    {
        get
        {
            return _UpgradeLevel;
        }
        set
        {
            UpgradeableWeapon UpgradeReference = UpgradeableWeaponPrefabList.GetUpgradeableWeaponPrefab(_WeaponID);

            if(UpgradeReference != null)
            {
                // Clamped to 0 through WeaponLevels.Length; with 3 levels a value of 5 becomes 3.
                // When the prefab is missing the new value is dropped.
                _UpgradeLevel = Mathf.Max(0, Mathf.Min(value, UpgradeReference.WeaponLevels.Length));
            }
        }
    }

    /// <summary>
    /// Read only query for maximum level that weapon could be upgraded
    /// </summary>
    public int MaximumLevel
    {
        get
        {
            return _MaximumLevel;
        }
    }
}
