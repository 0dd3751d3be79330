// A job extension that reports its exact progress: the value, the target and the star steps, with an
// event raised when the progress changes, and an override of steps and target (as for PvP).

public delegate void OnJobStatusChangedEventHander(IExactJobProgress JobProgress);

public interface IExactJobProgress
{
	event OnJobStatusChangedEventHander OnJobStatusChanged;

	void GetExactProgress(out float Progress, out int Target, out int[] Steps, out bool ShouldRoundSteps);

	void SetSteps(int[] Steps, int Target);
}
