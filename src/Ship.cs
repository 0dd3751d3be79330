using UnityEngine;

/// <summary>
/// One ship of the game: its store item id and name, the models shown in the hangar and flown in a
/// level, its perk, and the levels and weapons it starts with. Held by the ship prefab list.
/// </summary>
[AddComponentMenu("Scripts/Ships/Ship")]
public class Ship : MonoBehaviour
{
	/// <summary>
	/// The ship's store item id ("ship_frog"); its balance says whether the player owns the ship.
	/// </summary>
	public string Name;
	public int LocalizedName;

	public GameObject HangarPrefab;
	public GameObject GamePrefab;

	/// <summary>
	/// A perk component on the ship prefab, or none.
	/// </summary>
	public ShipPerk Perk;

	public ResourcePacket[] MaximumResourceCapacity;

	public WeaponUpgradeStatus[] InitialWeapons;

	public int InitialDropMagnetLevel;
	public int MaxDropMagnetLevel;
	public int InitialManeuverabilityLevel;
	public int MaxManeuverabilityLevel;
}
