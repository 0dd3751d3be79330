/*
 * Times how long the player survives in a level against a target drawn from the owner's fame. On
 * each level with a player, the elapsed time is reset unless progression is cumulative. The
 * per-frame timer runs only while this job is the owner's current job and raises
 * OnJobStatusChanged every frame. The time feeds reward calculation and exact-progress queries and
 * is saved with the target as XML attributes.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Job System/Job Extensions/Survival Job Extension")]
public class SurvivalJobExtension : BaseJobExtension, IExactJobProgress, ISaveableJob
{
    public float FameSurvivalModifierMin;
    public float FameSurvivalModifierMax;

    private int _SurvivalAmount;
    private float _CurrentSurvivalTime;
	
	public event OnJobStatusChangedEventHander OnJobStatusChanged;

    #region Coroutines
    IEnumerator JobTimer()
    {
        while (enabled)
        {
            // Adds each frame's delta time, so progress is in seconds; the loop ends once the
            // component is disabled.
            _CurrentSurvivalTime += Time.deltaTime;
            if (OnJobStatusChanged != null)
            {
                OnJobStatusChanged(this);
            }
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion

    #region Unity Callbacks
    protected override void OnInitializeJobExtension()
    {
        // The target is fame times a random factor, rounded, with no lower bound; for example,
        // fame 20 and factor 1.5 give 30 seconds, and fame 0 gives 0.
        _SurvivalAmount = Mathf.RoundToInt(_JobRef.JobOwner.Fame * Random.Range(FameSurvivalModifierMin, FameSurvivalModifierMax));
    }
    #endregion

    #region BaseStoryExtension
    protected override string OnGetJobDescription()
    {
        return Localization.GetLocalization(_LocalizedDescription,
            new LocalizationVariablePair("survivalAmount", LocalizationUtils.GetLocalizationVariableForRussian(_LocalizedDescription, _SurvivalAmount)));
    }
	
	protected override void GetDataForRewardCalculation(out float CurrentAmount, out int RequiredAmount)
	{
        CurrentAmount = _CurrentSurvivalTime;
		RequiredAmount = _SurvivalAmount;
	}
    #endregion

    #region Unity Callbacks
    protected override void OnLevelLoaded(int Level)
    {
        if (FindObjectOfType<PlayerController>() != null)
        {
            if (_JobRef.CumulativeProgression == false)
            {
                _CurrentSurvivalTime = 0;
                if (OnJobStatusChanged != null)
                {
                    OnJobStatusChanged(this);
                }
            }
            if (_JobRef.JobOwner.CurrentJob == _JobRef)
            {
                // Stopping first leaves a single timer running across successive level loads; both
                // calls use the name the timer was started with.
                StopCoroutine("JobTimer");
                StartCoroutine("JobTimer");
            }
        }
        else
        {
            StopCoroutine("JobTimer");
        }
    }
    #endregion

    #region IExactJobProgress implementation
    public void GetExactProgress (out float Progress, out int Target, out int[] Steps , out bool ShouldRoundSteps) 
    {
        Progress = _CurrentSurvivalTime;
        Target = _SurvivalAmount;
        Steps = _StarRewardRequirements;
        // Progress here is fractional seconds, and steps are reported as not to be rounded.
        ShouldRoundSteps = false;
    }

    public void SetSteps(int[] Steps, int Target)
    {
        _StarRewardRequirements = Steps;
        _MaximumStarReward = Steps.Length;
        _SurvivalAmount = Target > 0 ? Target : int.MaxValue;
    }
    #endregion

    #region ISaveableJob Members
    public void GetSaveData (ref System.Xml.XmlWriter Writer)
    {
        Writer.WriteAttributeString("SurviveCurrent", _CurrentSurvivalTime.ToString());
        Writer.WriteAttributeString("SurviveTarget", _SurvivalAmount.ToString());
    }

    public void LoadData (System.Xml.XmlReader Reader)
    {
        while (Reader.ReadToFollowing("JobData"))
        {
            // The last JobData element wins; a missing or unparseable attribute sets the field to
            // 0.
            float.TryParse(Reader.GetAttribute("SurviveCurrent"), out _CurrentSurvivalTime);
            int.TryParse(Reader.GetAttribute("SurviveTarget"), out _SurvivalAmount);
        }
    }
    #endregion
}
