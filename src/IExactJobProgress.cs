public delegate void OnJobStatusChangedEventHander(IExactJobProgress JobProgress);

/// <summary>
/// A job extension that reports its exact progress (the value, the target and the star steps) and
/// raises OnJobStatusChanged when it changes; SetSteps overrides the steps and target (as for PvP).
/// </summary>
public interface IExactJobProgress
{
	event OnJobStatusChangedEventHander OnJobStatusChanged;

	void GetExactProgress(out float Progress, out int Target, out int[] Steps, out bool ShouldRoundSteps);

	void SetSteps(int[] Steps, int Target);
}
