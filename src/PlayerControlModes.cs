/// <summary>
/// How the player steers the ship; DIRECT is 0, which PlayerControlModeSwitcher relies on.
/// </summary>
public enum PlayerControlModes
{
	DIRECT,
	RELATIVE
}
