/*
 * Job goal of destroying a number of ships. The target is rolled from the owner's fame on
 * initialization. Kills are counted in OnShipDestructed only while this job is the owner's current
 * job, and each kill raises OnJobStatusChanged. Progress feeds the star calculation and the exact
 * progress display, and is saved as two attributes on the JobData element.
 */
using UnityEngine;
using System.Xml;

[AddComponentMenu("Scripts/Job System/Job Extensions/Kill Job Extension")]
public class KillJobExtension : BaseJobExtension, IExactJobProgress, ISaveableJob
{
    public event OnJobStatusChangedEventHander  OnJobStatusChanged;

    public float                                FameKillModifierMin;
    public float                                FameKillModifierMax;
    
    private int                                 _KillAmount;
    private int                                 _CurrentKills;

    private void                                OnShipDestructed                (NpcShipData ShipData)
    {
        // Ship destructions that happen while another job is current are ignored.
        if (_JobRef.JobOwner.CurrentJob == _JobRef)
        {
            _CurrentKills++;

            if (OnJobStatusChanged != null)
            {
                OnJobStatusChanged(this);
            }
        }
    }

    protected override void                     OnInitializeJobExtension        ()
    {
        // Only the target is rolled here. The kill count is not reset; it goes back to 0 only on a
        // level load when progression is not cumulative. Example: fame 40 and a modifier drawn as
        // 0.25 need 10 kills.
        _KillAmount                                             = Mathf.Max(1, Mathf.RoundToInt(_JobRef.JobOwner.Fame * Random.Range(FameKillModifierMin, FameKillModifierMax)));
    }
    
    protected override string                   OnGetJobDescription             ()
    {
        return Localization.GetLocalization(_LocalizedDescription,
            new LocalizationVariablePair("killAmount", _KillAmount.ToString()));
    }

    protected override void                     GetDataForRewardCalculation     (out float CurrentAmount, out int RequiredAmount)
    {
        CurrentAmount                                           = _CurrentKills;
        RequiredAmount                                          = Mathf.Max(1, _KillAmount);
    }

    /// <summary>
    /// Unlike the other goals, no event subscription is made here: a destroyed enemy's NpcShipData
    /// calls OnShipDestructed.
    /// </summary>
    protected override void                     OnLevelLoaded                   (int Level)
    {
        if (FindObjectOfType<PlayerController>() != null)
        {
            if (!_JobRef.CumulativeProgression)
            {
                _CurrentKills                                   = 0;

                if (OnJobStatusChanged != null)
                {
                    OnJobStatusChanged(this);
                }
            }
        }
    }

    public void                                 GetExactProgress                (out float Progress, out int Target, out int[] Steps, out bool ShouldRoundSteps)
    {
        Progress                                                = _CurrentKills;
        Target                                                  = Mathf.Max(1, _KillAmount);
        Steps                                                   = _StarRewardRequirements;
        ShouldRoundSteps                                        = true;
    }

    public void                                 SetSteps                        (int[] Steps, int Target)
    {
        _StarRewardRequirements                                 = Steps;
        _MaximumStarReward                                      = Steps.Length;
        // A target of 0 or less becomes int.MaxValue, and the step count becomes the maximum star
        // reward.
        _KillAmount                                             = Target > 0 ? Target : int.MaxValue;
    }

    public void                                 GetSaveData                     (ref XmlWriter Writer)
    {
        Writer.WriteAttributeString("KillCurrent",              _CurrentKills.ToString());
        Writer.WriteAttributeString("KillTarget",               _KillAmount.ToString());
    }

    public void                                 LoadData                        (XmlReader Reader)
    {
        while (Reader.ReadToFollowing("JobData"))
        {
            int.TryParse(Reader.GetAttribute("KillCurrent"), out _CurrentKills);

            // A parsed target is raised to at least 1. A missing target leaves 0 from TryParse,
            // which GetDataForRewardCalculation and GetExactProgress raise to 1 when they read it.
            if (int.TryParse(Reader.GetAttribute("KillTarget"), out _KillAmount))
            {
                _KillAmount                                     = Mathf.Max(1, _KillAmount);
            }
        }
    }
}
