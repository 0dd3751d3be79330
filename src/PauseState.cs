/// <summary>
/// Whether the game is paused; UNPAUSED is 0, so a game that starts running raises no change.
/// </summary>
public enum PauseState
{
	UNPAUSED,
	PAUSED
}
