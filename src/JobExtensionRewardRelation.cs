// How a job combines the star rewards of its extensions.
public enum JobExtensionRewardRelation
{
	LOWEST,
	HIGHEST,
	AVERAGE,
	ADDITIVE
}
