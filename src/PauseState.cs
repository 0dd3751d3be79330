// Whether the game is paused; UNPAUSED is 0, so a game that starts running raises no change.
public enum PauseState
{
	UNPAUSED,
	PAUSED
}
