/*
 * Copies the session score into a field each frame and, when the player's Destructable reports
 * destruction, passes the stored email and that score to DalbeMexJobWindowGUI.OnPlayerFinishedJob.
 * The email comes from SetEmail. The score loop starts at initialization, and the death
 * subscription is made on each level load.
 */
using UnityEngine;
using System.Collections;

public class DalbeMexJobExtension : BaseJobExtension
{
	private string _PlayerEmail;
	private ulong _PlayerScore;
	
	private PlayerDeathHandler _DHandler;
	
	#region Event Handler
	void OnPlayerDestroyed(Destructable source)
	{
		// A destroyed Unity component compares equal to null, so an event arriving after
		// destruction does nothing.
		if (this != null)
			DalbeMexJobWindowGUI.OnPlayerFinishedJob(_PlayerEmail, _PlayerScore);
	}
	#endregion
	
	#region Methods
	public void SetEmail(string Email)
	{
		_PlayerEmail = Email;
	}
	#endregion
	
	#region Coroutines
	IEnumerator CheckScore()
	{
		SessionTrecker tracker = FindObjectOfType<SessionTrecker>();
		
		while(enabled)
		{
			if (tracker != null)
			{
				_PlayerScore = tracker.ScorePoints;
				yield return new WaitForEndOfFrame();
			}
			else
			{
				// While the tracker is still missing, the loop waits a second between searches;
				// once a search succeeds it goes straight on without waiting.
				if ((tracker = FindObjectOfType<SessionTrecker>()) == null)
				yield return new WaitForSeconds(1f);
			}
		}
	}
	#endregion
	
	#region Overrides
	protected override void OnInitializeJobExtension ()
	{
		StartCoroutine(CheckScore());
	}

	protected override string OnGetJobDescription ()
	{
		return string.Empty;
	}
	
	protected override void OnLevelLoaded (int Level)
	{
		var player = FindObjectOfType<PlayerController>();
		if (player != null)
		{
			_DHandler = (player as PlayerController).GetComponent<PlayerDeathHandler>();
			if (_DHandler != null)
			{
				var destruct = (player as PlayerController).GetComponent<Destructable>();
				if (destruct != null)
				{
					destruct.OnDestruction += OnPlayerDestroyed;
					destruct.OnDestroyed += OnPlayerDestroyed;
				}
			}
		}
		else
		{
			// Without a player controller, the job is dropped from its owner and this object is
			// destroyed.
			_JobRef.JobOwner.RemoveJob(_JobRef);
			Destroy(gameObject);
		}
	}
	#endregion
}
