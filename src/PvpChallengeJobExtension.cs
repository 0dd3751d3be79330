/*
 * Runs one player-versus-player challenge. At initialization it fetches the challenge by ID, sets
 * the opponent's score as the target of the first IExactJobProgress extension on this object,
 * takes the job and loads its level. In the level it subscribes to the player's destruction and
 * refetches the opponent's score after three seconds, retrying until a non-negative score arrives.
 * When the player is destroyed, it posts this run's progress with the device and profile IDs and
 * destroys the job object.
 */
using UnityEngine;

using Soomla;
using Soomla.Profile;
	
[AddComponentMenu("Scripts/Job System/Job Extensions/Pvp Challenge Job Extension")]
public class PvpChallengeJobExtension : BaseJobExtension
{
	public string ChallengeID;
	
	void OnPlayerDestroyed(Destructable source)
	{
		//Check for cancelling
		if (this == null) return;
		
		//Get the result of the job
		float jobResult = 0f;
		
		// Progress comes from the first extension implementing IExactJobProgress; if there is
		// none, 0 is sent.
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
		
		//Set the result
		WWWForm form = new WWWForm();
		
		form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
		form.AddField("ChallengeValue", jobResult.ToString());
		form.AddField("ChallengeID", ChallengeID);
		form.AddField("PlayerID", SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK).ProfileId);
		
		WebCallUtils.CreateWebcall("SET_CHALLENGE_VALUE", form, "http://stats-server.example/ev_stats/ev_challenge.php", null);
		
		// Destroy takes effect at the end of the frame, so the CancelInvoke below still runs and
		// stops any pending refetch.
		Destroy(gameObject);
		
		//Also kill the get-routine.
		CancelInvoke("GetChallenge");
	}
	
	void GetChallenge()
	{
		//Get the opponent's score from DB
		string playerID = SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK).ProfileId;
		
		WWWForm form = new WWWForm();
		
		form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
		form.AddField("PlayerID", playerID);
		form.AddField("ChallengeID", ChallengeID);
		
		WebCallUtils.CreateWebcall("GET_CHALLENGES", form, "http://stats-server.example/ev_stats/ev_challenge.php", (result) =>
		{
			if (!string.IsNullOrEmpty(result.error))
			{
				Debug.LogError("There was an error in the webcall.\n" + result.error);
				// Failed calls are retried every three seconds, with no limit.
				Invoke("GetChallenge", 3f);
				return;
			}
			
			// Strips the OK! marker, takes the part after the first colon and parses its first
			// semicolon-separated entry; for example, OK!:x;y yields x.
			string[] splitValuesChallenge = result.text.Replace("OK!", string.Empty).Split(':');
								
			string[] splitValuesPairs = splitValuesChallenge[1].Split(';');
			PvpChallengeData challengeData = new PvpChallengeData(splitValuesPairs[0]);
			
			// The score taken is the other side's: the opponent score if this player is the
			// challenger, otherwise the challenger's score.
			int opponentScore = (challengeData.Challenger == playerID) ? challengeData.OpponentScore : challengeData.ChallengerScore;
			
			if (opponentScore >= 0)
			{
				BaseJobExtension[] jobComponents = GetComponents<BaseJobExtension>();
				foreach (BaseJobExtension component in jobComponents)
				{
					if (component is IExactJobProgress)
					{
						Debug.LogWarning("Found extension, set other player's score to " + opponentScore);
						(component as IExactJobProgress).SetSteps(new int[]{ 100 }, opponentScore);
						break;
					}
				}
			}
			else
			{ Invoke("GetChallenge", 3f); }
		});
	}
	
	protected override void OnLevelLoaded (int Level)
	{
		_JobRef.JobOwner.TakeJob(_JobRef, -1);
		//Subscribe to destroy events
		PlayerDeathHandler deathHandler = FindObjectOfType<PlayerDeathHandler>();
		if (deathHandler != null)
		{
			Destructable playerDestructable = deathHandler.GetComponent<Destructable>();
			if (playerDestructable != null)
			{
				playerDestructable.OnDestroyed += OnPlayerDestroyed;
				Invoke("GetChallenge", 3f);
			}
		}
	}
	
	protected override void OnInitializeJobExtension ()
	{
		//Get the opponent's score from DB
		string playerID = SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK).ProfileId;
		
		WWWForm form = new WWWForm();
		
		form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
		form.AddField("PlayerID", playerID);
		form.AddField("ChallengeID", ChallengeID);
		
		WebCallUtils.CreateWebcall("GET_CHALLENGES", form, "http://stats-server.example/ev_stats/ev_challenge.php", (result) =>
		{
			if (!string.IsNullOrEmpty(result.error))
			{
				Debug.LogError("There was an error in the webcall.\n" + result.error);
				// The level still loads; there the opponent's score is fetched again.
				_JobRef.JobOwner.TakeJob(_JobRef, -1);
				LoadingUtils.LoadLevel(_JobRef.LevelToLoad);
				return;
			}
			
			string[] splitValuesChallenge = result.text.Replace("OK!", string.Empty).Split(':');
			
			string[] splitValuesPairs = splitValuesChallenge[1].Split(';');
			PvpChallengeData challengeData = new PvpChallengeData(splitValuesPairs[0]);
			
			// No negative-score check is made here; the refetch after level load can replace this
			// value once a non-negative score arrives.
			int opponentScore = (challengeData.Challenger == playerID) ? challengeData.OpponentScore : challengeData.ChallengerScore;
			
			BaseJobExtension[] jobComponents = GetComponents<BaseJobExtension>();
			foreach (BaseJobExtension component in jobComponents)
			{
				if (component is IExactJobProgress)
				{
					Debug.LogWarning("Found extension, set other player's score to " + opponentScore);
					(component as IExactJobProgress).SetSteps(new int[]{ 100 }, opponentScore);
					break;
				}
			}
			
			_JobRef.JobOwner.TakeJob(_JobRef, -1);
			LoadingUtils.LoadLevel(_JobRef.LevelToLoad);
		});
	}

	protected override string OnGetJobDescription ()
	{
		return string.Empty;
	}
}
