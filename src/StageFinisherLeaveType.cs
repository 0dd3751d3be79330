/// <summary>
/// How the stage finisher ship leaves the level.
/// </summary>
public enum StageFinisherLeaveType
{
	Normal,
	Escape,
	DestroyPlayer
}
