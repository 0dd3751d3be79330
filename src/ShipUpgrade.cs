using System.Collections.Generic;

/// <summary>
/// The upgrades one owned ship has had: its manoeuvrability and magnet levels and a level per weapon.
/// </summary>
public class ShipUpgrade
{
	private int _ShipID;
	private List<WeaponUpgradeStatus> _Weapons = new List<WeaponUpgradeStatus>();

	public ShipUpgrade(int ShipID)
	{
		_ShipID = ShipID;
	}

	public ShipUpgrade(int ShipID, int InitialDropMagnet, int InitialManeuverability)
	{
		_ShipID = ShipID;
		MagnetLevel = InitialDropMagnet;
		MovementLevel = InitialManeuverability;
	}

	public int MovementLevel { get; set; }

	public int MagnetLevel { get; set; }

	/// <summary>
	/// The weapon's upgrade status, or null when the ship has none for it yet.
	/// </summary>
	public WeaponUpgradeStatus GetUpgradeForWeapon(int WeaponID)
	{
		foreach (WeaponUpgradeStatus weapon in _Weapons)
		{
			if (weapon.WeaponID == WeaponID)
				return weapon;
		}
		return null;
	}

	/// <summary>
	/// A weapon status takes its maximum level from the weapon's prefab and has no other, so the
	/// maximum given here is not kept.
	/// </summary>
	public void AddUpgradeForWeapon(int WeaponID, int Level, int MaximumLevel)
	{
		AddUpgradeForWeapon(WeaponID, Level);
	}

	public void AddUpgradeForWeapon(int WeaponID, int Level)
	{
		_Weapons.Add(new WeaponUpgradeStatus(WeaponID, Level));
	}
}
