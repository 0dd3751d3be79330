/*
 * Base class for the components that give a job its goal, description and star rating. BaseJob
 * calls InitializeJobExtension, which stores the job reference before the subclass's
 * OnInitializeJobExtension runs, so subclasses can already reach the owner through _JobRef there.
 * GetStarReward either takes a fixed rating from OnGetStarReward or compares the subclass's
 * current and required amounts against the percentage thresholds in _StarRewardRequirements. After
 * each scene load, OnLevelLoaded lets the subclass reset or subscribe, and then the extension is
 * handed to a JobTrackerGUI if the scene has one.
 */
using UnityEngine;

[RequireComponent(typeof(BaseJob))]
public abstract class BaseJobExtension : MonoBehaviour
{
    protected BaseJob                           _JobRef;

    [SerializeField]
    protected int                               _LocalizedDescription;
    [SerializeField]
    protected Sprite                            _ExtensionIcon;
    [SerializeField]
    protected int                               _MaximumStarReward;
    /// <summary>
    /// Percent of the required amount needed for each star, with index 0 for the first star. Stars
    /// beyond the array's length, up to _MaximumStarReward, get thresholds spread out by
    /// GetStarReward.
    /// </summary>
    [SerializeField]
    protected int[]                             _StarRewardRequirements;

    protected abstract void                     OnInitializeJobExtension        ();
    protected abstract string                   OnGetJobDescription             ();

    public void                                 InitializeJobExtension          (BaseJob Job)
    {
        _JobRef                                             = Job;
        OnInitializeJobExtension();
    }
    
    public Sprite                               GetExtensionIcon                () { return _ExtensionIcon; }
    public string                               GetJobDescription               () { return OnGetJobDescription(); }

    public void                                 SetLocalization                 (int LocalizationID) { _LocalizedDescription = LocalizationID; }

    public int                                  GetStarReward                   ()
    {
        int reward                                          = 0;
        // A subclass that returns true from OnGetStarReward bypasses the threshold logic; the base
        // version returns false.
        if (OnGetStarReward(out reward))
        {
            return reward;
        }
        else
        {
            float current;
            int overall;
            GetDataForRewardCalculation(out current, out overall);

            // Progress as a fraction of the goal: 45 collected of 100 gives 0.45.
            float value                                     = current / overall;

            // Stars are tried from the highest down, so the first threshold met gives the best
            // rating. With [30, 60, 100] and 0.45, the 1.0 and 0.6 thresholds fail and 0.3 passes,
            // returning 1.
            for (int i = _MaximumStarReward - 1; i >= 0; i--)
            {
                float star                                  = 1;
                if (_StarRewardRequirements.Length > i)
                {
                    star                                    = _StarRewardRequirements[i] / 100f;
                }
                else
                {
                    // With no thresholds at all, lastFilled is -1 and lastReward is 0. For a
                    // maximum of 2, each step is 0.5, so star 1 needs 0.5 and star 2 needs 1.0.
                    int lastFilled                          = _StarRewardRequirements.Length - 1;
                    int starsLeft                           = _MaximumStarReward - _StarRewardRequirements.Length;
                    
                    int lastReward                          = 0;
                    if (_StarRewardRequirements.Length > 0)
                    {
                        lastReward                          = _StarRewardRequirements[lastFilled];
                    }

                    star                                    = (1 - lastReward / 100f) / starsLeft;
                    // Missing thresholds are spread evenly between the last given one (or 0) and
                    // 100%; for [50] with max 3, star 3 (i=2) needs 0.5 + 0.5/2·2 = 1.0.
                    star                                    = lastReward / 100f + star * (i - lastFilled);
                }

                if (value >= star)
                {
                    return i + 1;
                }
            }

            // Below the first threshold, or with a _MaximumStarReward of 0, the rating is 0.
            return 0;
        }
    }

    /// <summary>
    /// Unity message sent after a scene loads. The subclass hook runs before the tracker lookup, so
    /// any counter reset is already done when the tracker receives this extension.
    /// </summary>
    private void                                OnLevelWasLoaded                (int Level)
    {
        OnLevelLoaded(Level);

        JobTrackerGUI jobTracker                            = FindObjectOfType<JobTrackerGUI>();
        if (jobTracker != null)
        {
            jobTracker.AddProgressForJob(this);
        }
    }

    protected virtual bool                      OnGetStarReward                 (out int Reward)
    {
        Reward                                              = 0;
        return false;
    }

    protected virtual void                      GetDataForRewardCalculation     (out float CurrentAmount, out int RequiredAmount)
    {
        CurrentAmount                                       = 0;
        RequiredAmount                                      = 0;
    }

    protected virtual void                      OnLevelLoaded                   (int Level){ }
}
