/// <summary>
/// How a job combines the star rewards of its extensions.
/// </summary>
public enum JobExtensionRewardRelation
{
	LOWEST,
	HIGHEST,
	AVERAGE,
	ADDITIVE
}
