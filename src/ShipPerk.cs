using UnityEngine;

/// <summary>
/// What a perk boost raises on the player's ship.
/// </summary>
public enum ShipPerkBoostTypes
{
	HULL,
	SPEED,
	DROP_MAGNET
}

[System.Serializable]
public class ShipPerkBoost
{
	public ShipPerkBoostTypes BoostType;
	public int Amount;

	/// <summary>
	/// Hull adds hit points, speed adds to the movement speed, drop magnet adds magnet levels.
	/// </summary>
	public void ApplyTo(PlayerController Player)
	{
		switch (BoostType)
		{
		case ShipPerkBoostTypes.HULL:
			Destructable hull = Player.GetComponent<Destructable>();
			if (hull != null)
				hull.MaxHP += Amount;
			break;
		case ShipPerkBoostTypes.SPEED:
			Player.MovementSpeed += Amount;
			break;
		case ShipPerkBoostTypes.DROP_MAGNET:
			DropMagnet magnet = Object.FindObjectOfType<DropMagnet>();
			if (magnet != null)
				magnet.MagnetLevel += Amount;
			break;
		}
	}
}

/// <summary>
/// A ship's perk: passive boosts given to the player's ship when a level starts, with the text that
/// names it (a text id with one variable, the amount of the first boost).
/// </summary>
[AddComponentMenu("Scripts/Ships/Ship Perk")]
public class ShipPerk : MonoBehaviour
{
	public string Name;
	public int LocalizedName;

	public ShipPerkBoost[] Boosts;

	/// <summary>
	/// The first boost's amount, for the text's "amount" variable.
	/// </summary>
	public LocalizationVariablePair GetLocalizationVariable()
	{
		return new LocalizationVariablePair("amount", Boosts[0].Amount.ToString());
	}

	/// <summary>
	/// Gives the boosts to the player's ship in the scene.
	/// </summary>
	public void SetupPlayer()
	{
		PlayerController player = FindObjectOfType<PlayerController>();
		if (player == null)
			return;

		foreach (ShipPerkBoost boost in Boosts)
			boost.ApplyTo(player);
	}
}
