// The two weapon slots of the player's ship.
public enum WeaponSlots
{
	PRIMARY,
	SECONDARY
}
