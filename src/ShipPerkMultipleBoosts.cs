using UnityEngine;

/// <summary>
/// A ship perk of several boosts, named by a description written out in full rather than by a text id.
/// </summary>
[AddComponentMenu("Scripts/Ships/Ship Perk Multiple Boosts")]
public class ShipPerkMultipleBoosts : ShipPerk
{
	public string PerkDescription;
}
