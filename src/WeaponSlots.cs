/// <summary>
/// The two weapon slots of the player's ship.
/// </summary>
public enum WeaponSlots
{
	PRIMARY,
	SECONDARY
}
