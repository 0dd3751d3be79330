/*
 * Awards three stars once the Tutorial level has been loaded while this job is its owner's current
 * job, and saves that started flag as an XML attribute.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Job System/Job Extensions/Tutorial Job Extension")]
public class TutorialJobExtension : BaseJobExtension, ISaveableJob
{	
	private bool _HasBeenStarted;
	
	#region Unity Callbacks
	protected override void OnLevelLoaded (int Level)
	{
		if (Application.loadedLevelName == "Tutorial" && _JobRef.JobOwner.CurrentJob == _JobRef)
		{
			_HasBeenStarted = true;
		}
	}
	#endregion
	
	protected override bool OnGetStarReward (out int Reward)
	{
		if (_HasBeenStarted)
		{
			Reward = 3;
			return true;
		}
		else
		{
			Reward = 0;
			return false;
		}
	}
	#region Override Implementation
	protected override void OnInitializeJobExtension()
    {
    }

    protected override string OnGetJobDescription()
    {
        return Localization.GetLocalization(_LocalizedDescription) + "\n";
    }
    #endregion
	
	#region ISaveableJob Members
	public void GetSaveData (ref System.Xml.XmlWriter Writer)
	{
		// bool.ToString writes True or False, and loading lower-cases before comparing, so either
		// casing reads back; a missing attribute reads as not started.
		Writer.WriteAttributeString("TutorialProgress", _HasBeenStarted.ToString());
	}

	public void LoadData (System.Xml.XmlReader Reader)
	{
		while (Reader.ReadToFollowing("JobData"))
		{
			string tutorialProgress = Reader.GetAttribute("TutorialProgress");
			_HasBeenStarted = tutorialProgress != null && tutorialProgress.ToLower() == "true";
		}
	}
	#endregion
}
