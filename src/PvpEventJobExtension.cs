/*
 * Submits a player-versus-player event result when the player is destroyed, but only when it beats
 * the best value stored locally for the event. Initialization gives the first IExactJobProgress
 * extension a single step of 100 and a target of int.MaxValue, then takes the job. Each level load
 * takes the job again and subscribes to the player's destruction, or destroys this object when no
 * PlayerDeathHandler exists.
 */
using UnityEngine;

using Soomla;
using Soomla.Profile;

[AddComponentMenu("Scripts/Job System/Job Extensions/Pvp Event Job Extension")]
public class PvpEventJobExtension : BaseJobExtension
{
	public string EventID;
	
	#region Event Handler
	void OnPlayerDestroyed(Destructable source)
	{
		//Check for cancelling
		if (this == null) return;
		Debug.LogWarning("Get event job progress");
		//Get the result of the job
		float jobResult = 0f;
		BaseJobExtension[] jobComponents = GetComponents<BaseJobExtension>();
		foreach (BaseJobExtension component in jobComponents)
		{
			if (component is IExactJobProgress)
			{
				int target;
				int[] steps;
				bool shouldRoundSteps;
				(component as IExactJobProgress).GetExactProgress(out jobResult, out target, out steps, out shouldRoundSteps);
				break;
			}
		}
		
		Debug.LogWarning("Current progress: " + jobResult);
		
		//Check if we have a new highscore
		if (jobResult > PlayerPrefs.GetFloat(EventID + "_progress", 0f))
		{
			Debug.LogWarning("Progress is eligible for commit, call the api");
			
			WWWForm form = new WWWForm();
			
			form.AddField("EventID", EventID);
			form.AddField("Value", Mathf.RoundToInt(jobResult));
			form.AddField("PlayerID", SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK).ProfileId);
					
			WebCallUtils.CreateWebcall("SUBMIT_EVENT_RESULT", form, "http://stats-server.example/ev_stats/ev_event.php", (result) =>
			{
				if (!string.IsNullOrEmpty(result.error))
				{
					Debug.LogError("There was an error in the webcall:\n" + result.error);
					return;
				}
				// The best is updated only after a successful call, using the unrounded value
				// captured when the call was made. A failed submit therefore leaves the old best
				// in place, so any later run beating it sends again.
				PlayerPrefs.SetFloat(EventID + "_progress", jobResult);
				
				Debug.LogWarning("Result of the call: " + result.text);
			});
					
		}
	}
	#endregion
	
	#region Override
	protected override void OnLevelLoaded (int Level)
	{
		_JobRef.JobOwner.TakeJob(_JobRef, -1);
		//Subscribe to destroy events
		PlayerDeathHandler deathHandler = FindObjectOfType<PlayerDeathHandler>();
		if (deathHandler != null)
		{
			Destructable playerDestructable = deathHandler.GetComponent<Destructable>();
			if (playerDestructable != null)
			playerDestructable.OnDestroyed += OnPlayerDestroyed;
		}
		else
		{ Destroy(gameObject); }
	}
	
	protected override void OnInitializeJobExtension ()
	{
		BaseJobExtension[] jobComponents = GetComponents<BaseJobExtension>();
		foreach (BaseJobExtension component in jobComponents)
		{
			if (component is IExactJobProgress)
			{ 
				(component as IExactJobProgress).SetSteps(new int[]{ 100 }, int.MaxValue);
				break;
			}
		}
		
		_JobRef.JobOwner.TakeJob(_JobRef, -1);
	}

	protected override string OnGetJobDescription ()
	{
		return string.Empty;
	}
	#endregion
}
