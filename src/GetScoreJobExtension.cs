/*
 * Job goal of reaching a score. The target is rolled from the owner's fame, scaled by the lifetime
 * score multiplier and a random modifier. After a level with a PlayerController loads, it can
 * reset the progress and, if this is the owner's current job, subscribes to the player's score
 * changes. Each change copies the session's score into the progress and raises OnJobStatusChanged.
 * Progress feeds the star calculation and the exact progress display, and is saved as two
 * attributes on the JobData element.
 */
using UnityEngine;
using System.Xml;

[AddComponentMenu("Scripts/Job System/Job Extensions/Get Score Job Extension")]
public class GetScoreJobExtension : BaseJobExtension, IExactJobProgress, ISaveableJob
{
    public event OnJobStatusChangedEventHander  OnJobStatusChanged;

    public float                                FameScoreModifierMin;
    public float                                FameScoreModifierMax;

    private int                                 _RequiredAmount;
    private int                                 _CurrentAmount;

    private void                                OnScoreChanged                              ()
    {
        SessionTrecker session                  = FindObjectOfType<SessionTrecker>();

        // Without a SessionTrecker in the scene, the progress keeps its value and no event is
        // raised.
        if (session != null)
        {
            // Progress is replaced by the session's ScorePoints converted to int, not added to.
            _CurrentAmount                      = (int)session.ScorePoints;

            if (OnJobStatusChanged != null)
            {
                OnJobStatusChanged(this);
            }
        }
    }

    protected override void                     OnInitializeJobExtension                    ()
    {
        _CurrentAmount                          = 0;
        // Example: a multiplier of 2, fame 100 and a modifier drawn as 0.5 give a target of 100.
        // The target is at least 1.
        _RequiredAmount                         = Mathf.Max(1, Mathf.RoundToInt( SessionTrecker.GetLifetimeScoreMultiplier(_JobRef.JobOwner.Fame, true) * _JobRef.JobOwner.Fame * Random.Range(FameScoreModifierMin, FameScoreModifierMax) ));
    }

    protected override string                   OnGetJobDescription                         ()
    {
        return Localization.GetLocalization(_LocalizedDescription,
            new LocalizationVariablePair("requiredAmount", _RequiredAmount.ToString()));
    }

    protected override void                     GetDataForRewardCalculation                 (out float CurrentAmount, out int RequiredAmount)
    {
        CurrentAmount                           = _CurrentAmount;
        // A target of 0, such as from a missing save attribute, is read as 1.
        RequiredAmount                          = Mathf.Max(1, _RequiredAmount);
    }

    protected override void                     OnLevelLoaded                               (int Level)
    {
        if (FindObjectOfType<PlayerController>() != null)
        {
            if (!_JobRef.CumulativeProgression)
            {
                _CurrentAmount                  = 0;

                if (OnJobStatusChanged != null)
                {
                    OnJobStatusChanged(this);
                }
            }

            if (_JobRef.JobOwner.CurrentJob == _JobRef)
            {
                // Subscribes on the newly loaded player's SessionTrecker, so score changes count
                // only while this is the owner's current job.
                FindObjectOfType<PlayerController>().GetComponent<SessionTrecker>().OnScoreChanged += OnScoreChanged;
            }
        }
    }

    public void                                 GetExactProgress                            (out float Progress, out int Target, out int[] Steps, out bool ShouldRoundSteps)
    {
        Progress                                = _CurrentAmount;
        Target                                  = Mathf.Max(1, _RequiredAmount);
        Steps                                   = _StarRewardRequirements;
        ShouldRoundSteps                        = true;
    }

    public void                                 SetSteps                                    (int[] Steps, int Target)
    {
        _StarRewardRequirements                 = Steps;
        _MaximumStarReward                      = Steps.Length;
        // A target of 0 or less becomes int.MaxValue, and the step count becomes the maximum star
        // reward.
        _RequiredAmount                         = Target > 0 ? Target : int.MaxValue;
    }

    public void                                 GetSaveData                                 (ref XmlWriter Writer)
    {
        Writer.WriteAttributeString("GetScoreCurrent", _CurrentAmount.ToString());
        Writer.WriteAttributeString("GetScoreTarget", _RequiredAmount.ToString());
    }

    public void                                 LoadData                                    (XmlReader Reader)
    {
        while (Reader.ReadToFollowing("JobData"))
        {
            // The last JobData element wins. A missing attribute makes TryParse store 0.
            int.TryParse(Reader.GetAttribute("GetScoreCurrent"), out _CurrentAmount);
            int.TryParse(Reader.GetAttribute("GetScoreTarget"), out _RequiredAmount);
        }
    }
}
