using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The script that maintains all ship-related data for a player
/// 
/// </summary>
[AddComponentMenu("Scripts/Account/Ship Owner Account")]
[RequireComponent(typeof(PlayerAccount))]
public class ShipOwnerAccount : MonoBehaviour
{
    /// <summary>
    /// An index of ship IDs which point to the player's own saved ship data
    /// </summary>
    [SerializeField]
    private List<int> _OwnedShips
    {
        // The owned-ship list is rebuilt on every access, so adding to or removing from the
        // returned list changes nothing that is kept.
        get
        {
            List<int> toReturn = new List<int>();
            ShipPrefabList shipPrefabList = FindObjectOfType<ShipPrefabList>();

            Ship[] allShips = null;
            if(shipPrefabList != null){
                allShips = FindObjectOfType<ShipPrefabList>().PrefabList;
            }

            if (allShips == null)
                return toReturn;

            int currentIndex = 0;
            foreach (Ship ship in allShips)
            {
				if (ship == null) {
					Debug.LogError("Ship is null");
					continue;
				}

				if (Soomla.Store.StoreInventory.GetItemBalance(ship.Name) > 0)
                {
                    toReturn.Add(currentIndex);
                }
                // currentIndex advances for every non-null ship, owned or not, so a recorded index
                // is the ship's position in PrefabList.
                currentIndex++;
            }

            return toReturn;

        }
    }

    private int _CurrentShip;

    private Dictionary<int, ShipUpgrade> _ShipUpgrades = new Dictionary<int, ShipUpgrade>();

    void Start()
    {

    }

    void OnDestroy()
    {
        // The current ship index is persisted when the component is destroyed.
        PlayerPrefs.SetInt("CurrentShipIndex", _CurrentShip);
        CustomPlayerPrefs.SetEntry("CurrentShipIndex", _CurrentShip);
    }

    void OnLevelWasLoaded(int Level)
    {
        if (Application.loadedLevelName == "Tutorial")
            return;

        if (Application.loadedLevelName == "Hangar")
        {
            // The saved ship choice is reloaded only in the Hangar. Other scenes keep the value
            // held in memory.
            _CurrentShip = CustomPlayerPrefs.GetInt("CurrentShipIndex", 0);
        }

        if (FindObjectOfType<PlayerController>() != null)
        {
            Ship currentShip = ShipPrefabList.GetShipPrefab(GetShipIDByIndex(_CurrentShip));

            if (currentShip != null)
            {
                GameObject playerRoot = FindObjectOfType<DirectPlayerController>().gameObject;
				if (playerRoot != null)
                {
                    //create wrapper object representing root
                    GameObject playerModel = Instantiate(currentShip.GamePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    playerModel.transform.SetParent(playerRoot.transform);

                    SphereCollider prefabCollider = playerModel.GetComponent<SphereCollider>();
                    if (prefabCollider != null)
                    {
						SphereCollider rootCollider = playerRoot.GetComponent<SphereCollider>();

						if (rootCollider != null)
						{
							rootCollider.center = prefabCollider.center;
							// The root collider takes on the model's sphere, with the radius
							// scaled by the model's x scale. The model's own collider is then
							// removed so only one sphere remains.
							rootCollider.radius = prefabCollider.radius * playerModel.transform.localScale.x;
							Destroy(prefabCollider);
						}
	                }

					
					WeaponUser weaponUser = playerRoot.GetComponent<WeaponUser>();
					if (weaponUser != null)
					{
						List<string> upgrades = ShopManager.GetItemsIDsInCategory("Upgrades");
						for (int loopCount = 0; loopCount < upgrades.Count; ++loopCount)
						{
                            Soomla.Store.UpgradeVG upgrade = Soomla.Store.StoreInfo.GetItemByItemId(upgrades[loopCount]) as Soomla.Store.UpgradeVG;

                            if (upgrade == null)
                                continue; //not a valid upgrade!

                            // A weapon upgrade is skipped unless the player holds either the
                            // upgrade item or its good.
                            if (Soomla.Store.StoreInventory.GetItemBalance(upgrade.ItemId) == 0 && Soomla.Store.StoreInventory.GetItemBalance(upgrade.GoodItemId) == 0)
								continue;

                            int upgradeLevel = GetUpgradeLevel(upgrade.GoodItemId);

							UpgradeableWeapon upgradeableWeapon = UpgradeableWeaponPrefabList.GetUpgradeableWeaponPrefab(upgrade.GoodItemId);
							if (upgradeableWeapon != null)
							{
								// Level 1 maps to model 0. The index is clamped into the
								// WeaponLevels range, so level 0 also uses model 0 and levels past
								// the end use the last model.
								int upgradeIndex = Mathf.Max (0, Mathf.Min (upgradeLevel - 1, upgradeableWeapon.WeaponLevels.Length - 1));

								GameObject weaponLevelModel = upgradeableWeapon.WeaponLevels[upgradeIndex];
								if (weaponLevelModel != null)
								{
									GameObject upgradeModel = Instantiate(upgradeableWeapon.WeaponLevels[upgradeIndex]) as GameObject;
									// Weapon models are tagged Player and parented under the root
									// before InitializeWeaponList runs.
									upgradeModel.tag = "Player";
									upgradeModel.transform.SetParent(playerRoot.transform);
								}
							}
						}
                        weaponUser.InitializeWeaponList();
                    }
                    DropMagnet playerDropMagnet = FindObjectOfType<DropMagnet>();
                    if (playerDropMagnet != null)
                    {
                        playerDropMagnet.MagnetLevel = GetUpgradeLevel("drop_magnet");
                    }
                }

                if (currentShip.Perk != null)
                {
                    currentShip.Perk.SetupPlayer();
                }
            }
        }
    }

    private int GetUpgradeLevel(string UpgradeID)
    {
        return Soomla.Store.StoreInventory.GetGoodUpgradeLevel(UpgradeID);
    }

	/// <summary>
	/// Adds a ship to the player's inventory
	/// </summary>
	/// <param name="ShipID"> The unique ID of the ship to add</param>
	public void AddShip(int ShipID)
	{
		Soomla.Store.StoreInventory.GiveItem(ShipPrefabList.GetShipPrefab(ShipID).Name, 1);
		
		// The upgrade is keyed by the list index, which the list rebuilt from the store now holds.
		_ShipUpgrades[_OwnedShips.LastIndexOf(ShipID)] = new ShipUpgrade(ShipID);
	}

	public void AddShip(int ShipID, int InitialDropMagnet, int InitialManeuverability)
	{
		Soomla.Store.StoreInventory.GiveItem(ShipPrefabList.GetShipPrefab(ShipID).Name, 1);
		
		_ShipUpgrades[_OwnedShips.LastIndexOf(ShipID)] = new ShipUpgrade(ShipID, InitialDropMagnet, InitialManeuverability);
	}
	
	/// <summary>
	/// Removes a ship from the player's inventory
	/// </summary>
	/// <param name="ShipIndex"> The index of the ship to remove</param>
	/// <returns> True if the ship was successfully removed. False if it did not exist</returns>
	public bool RemoveShip(int ShipIndex)
	{
		if (ShipIndex >= 0 && ShipIndex < _OwnedShips.Count)
		{
			_ShipUpgrades.Remove (ShipIndex);
			string shipName = ShipPrefabList.GetShipPrefab(_OwnedShips[ShipIndex]).Name;
			Soomla.Store.StoreInventory.TakeItem(shipName, Soomla.Store.StoreInventory.GetItemBalance(shipName));
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the ID of a ship each player knows it by
	/// </summary>
	/// <param name="ShipIndex"> The index value of the ship to return the ID for</param>
	/// <returns> The ID of the ship in the player's ship list</returns>
	public int GetShipIDByIndex(int ShipIndex)
	{
		if (_OwnedShips.Count > ShipIndex)
		{
			return _OwnedShips[ShipIndex];
		}
		return -1;
	}

    public ShipUpgrade GetUpgradeByIndex(int ShipIndex)
    {
        if (_ShipUpgrades.ContainsKey(ShipIndex))
            return _ShipUpgrades[ShipIndex];

        if (ShipIndex >= 0 && ShipIndex < _OwnedShips.Count)
        {
            int shipID = GetShipIDByIndex(ShipIndex);
            Ship shipPrefab = ShipPrefabList.GetShipPrefab(shipID);
            if (shipPrefab != null)
            {
                _ShipUpgrades.Add(ShipIndex, new ShipUpgrade(shipID, shipPrefab.InitialDropMagnetLevel, shipPrefab.InitialManeuverabilityLevel));
                return _ShipUpgrades[ShipIndex];
            }
        }

        return null;
    }
	
	/// <summary>
	/// Updates the player character's preferred ship
	/// </summary>
	/// Setter adjusts the input value to within appropriate bounds
	/// <param name="ShipIndex"> The index of a ship owned by the player</param>
	public int CurrentShip
	{
		get
		{
			return _CurrentShip;
		}
		set
		{
			// The value is clamped to the range from 0 to the owned count minus 1. With no ships
			// owned, this gives 0.
			_CurrentShip = Mathf.Max (0, Mathf.Min(value, _OwnedShips.Count - 1));
            CustomPlayerPrefs.SetEntry("CurrentShipIndex", _CurrentShip);
		}
	}

	public int OwnedShipCount
	{
		get
		{
			return _OwnedShips.Count;
		}
	}
}
