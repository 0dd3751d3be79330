// How the stage finisher ship leaves the level.
public enum StageFinisherLeaveType
{
	Normal,
	Escape,
	DestroyPlayer
}
