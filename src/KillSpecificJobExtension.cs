/*
 * Counts kills of one NPC ship type, matched by name, while this job is its owner's current job,
 * against a target drawn from the owner's fame. The count feeds reward calculation and
 * exact-progress queries. It is reset on each level load unless progression is cumulative, and it
 * is saved as XML attributes. SetSteps lets other extensions replace the star steps and the
 * target.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Job System/Job Extensions/Kill Specific Job Extension")]
public class KillSpecificJobExtension : BaseJobExtension, IExactJobProgress, ISaveableJob
{
    public NpcShipData TargetEnemy;
	
	public float FameKillModifierMin;
	public float FameKillModifierMax;
	
    private int _KillAmount;
	private int _CurrentKills;
	
	public event OnJobStatusChangedEventHander OnJobStatusChanged;
	
	void OnShipDestructed(NpcShipData ShipData)
	{
		if (TargetEnemy != null && ShipData.Name == TargetEnemy.Name)
		if (_JobRef.JobOwner.CurrentJob == _JobRef)
		{
			_CurrentKills++;
			if (OnJobStatusChanged != null)
			{
				OnJobStatusChanged(this);
			}
		}
	}
	
    protected override void OnInitializeJobExtension()
    {
        // The target is fame times a random factor, rounded and at least 1; for example, fame 10
        // and factor 0.8 give 8 kills, and fame 0 gives 1.
        _KillAmount = Mathf.Max(1, Mathf.RoundToInt(_JobRef.JobOwner.Fame * Random.Range(FameKillModifierMin, FameKillModifierMax)));
    }

    protected override string OnGetJobDescription()
    {
        if (TargetEnemy != null)
		{
			return Localization.GetLocalization(_LocalizedDescription,
				new LocalizationVariablePair("target", TargetEnemy.LocalizedName.ToString(), true),
				new LocalizationVariablePair("killAmount", _KillAmount.ToString()));
		}
		else
		{
			return string.Empty;	
		}
    }
	
	protected override void GetDataForRewardCalculation(out float CurrentAmount, out int RequiredAmount)
	{
		CurrentAmount = _CurrentKills;
		RequiredAmount = Mathf.Max(1, _KillAmount);
	}
	
	#region Unity Callbacks
	protected override void OnLevelLoaded(int Level)
	{
		if (FindObjectOfType<PlayerController>() != null 
		&& _JobRef.CumulativeProgression == false)
		{
			_CurrentKills = 0;
			if (OnJobStatusChanged != null)
			{
				OnJobStatusChanged(this);
			}
		}
	}
	#endregion

	#region IExactJobProgress implementation
	public void GetExactProgress (out float Progress, out int Target, out int[] Steps , out bool ShouldRoundSteps) 
	{
		Progress = _CurrentKills;
		Target = Mathf.Max(1, _KillAmount);
		Steps = _StarRewardRequirements;
		ShouldRoundSteps = true;
	}
	
	public void SetSteps(int[] Steps, int Target)
	{
		_StarRewardRequirements = Steps;
		_MaximumStarReward = Steps.Length;
		// A target of 0 or less becomes int.MaxValue; for example, a passed score of 0 sets a
		// target of int.MaxValue kills.
		_KillAmount = Target > 0 ? Target : int.MaxValue;
	}
	#endregion
	
	#region ISaveableJob Members
	public void GetSaveData (ref System.Xml.XmlWriter Writer)
	{
		Writer.WriteAttributeString("KillSpecificCurrent", _CurrentKills.ToString());
		Writer.WriteAttributeString("KillSpecificTarget", _KillAmount.ToString());
	}

	public void LoadData (System.Xml.XmlReader Reader)
	{
		// Each JobData element overwrites the values, so the last one wins. A missing or
		// unparseable attribute leaves the field at 0, and the clamp to 1 applies only when the
		// target parses.
		while (Reader.ReadToFollowing("JobData"))
		{
			int.TryParse(Reader.GetAttribute("KillSpecificCurrent"), out _CurrentKills);
			if (int.TryParse(Reader.GetAttribute("KillSpecificTarget"), out _KillAmount))
			{
				_KillAmount = Mathf.Max(1, _KillAmount);
			}
		}
	}
	#endregion
}
