using UnityEngine;
using System;

/// <summary>
/// Handles functionality for pvp, including determining what happens when pvp is won/lost, and allowing the account to execute pvp functions.
/// </summary>
public static class PvpUtils
{
	/// <summary>
	/// Cooldown time in minutes for Fame Points
	/// </summary>
	public const double FAME_COOLDOWN_TIME = 6 * 60;

	#region Fame Cooldown
	public static DateTime GetLastChallengeTimeForUser(string UserID)
	{
		DateTime lastChallengeTime;
		
		// The stored value is keyed directly by user ID. A missing or empty value counts as twice
		// the cooldown ago, so the cooldown is already over.
		if (!string.IsNullOrEmpty(CustomPlayerPrefs.GetString(UserID, string.Empty)))
		{
			// If the stored text fails to parse, the time becomes DateTime.MinValue, which also
			// counts as an expired cooldown.
			DateTime.TryParse(CustomPlayerPrefs.GetString(UserID, string.Empty), out lastChallengeTime);
			Debug.LogWarning("Last challenge time for " + UserID + " -> " + lastChallengeTime );
		}
		else
		{
			lastChallengeTime = DateTime.Now.Subtract(TimeSpan.FromMinutes(FAME_COOLDOWN_TIME * 2));
		}	
	
		return lastChallengeTime;
	}
	
	/// <summary>
	/// Calculates how long the player will have to wait to extract Fame Points from this enemy
	/// </summary>
	/// <returns>
	/// Time left
	/// </returns>
	public static TimeSpan CalculateCooldownForUser(string UserID)
	{
		// Calculate time left based on the player's last challenge time and the current time
		return GetLastChallengeTimeForUser(UserID) + TimeSpan.FromMinutes(FAME_COOLDOWN_TIME) - DateTime.Now;
	}
	
	/// <summary>
	/// Calculates the progress ratio 
	/// </summary>
	/// <returns>
	/// 0 to 1 where 1 CD time has passed and 0 CD time just started
	/// </returns>
	public static float CalculateCooldownRatioForUser(string UserID)
	{
		// Calculate time left based on the player's last challenge time and the current time
		TimeSpan timeDiff = CalculateCooldownForUser(UserID);
		
		// If the time has passed already, then return 1
		if(timeDiff.TotalMinutes < 0)
		{
			return 1.0f;
		}
		
		Debug.LogWarning("Cooldown " + timeDiff);
		// With 4 of 360... with 240 of 360 minutes left, the ratio is 1 minus 0.667, which gives
		// 0.333.
		return 1.0f - Mathf.Clamp01((float)(timeDiff.TotalMinutes / FAME_COOLDOWN_TIME));
	}
	#endregion
	
	#region Server Conversion Methods
	/// <summary>
	/// Converts the job type to an integer.
	/// </summary>
	/// <returns>
	/// The job type.
	/// </returns>
	/// <param name='JobType'>
	/// Job type.
	/// </param>
	public static int JobTypeToInt(string JobType)
	{
		// The match ignores case. It returns -1 for unknown types and must stay the inverse of
		// IntToJobType.
		switch(JobType.ToLower())
		{
			case "collectresources":
				return 0;
				
			case "useresources":
				return 1;
				
			case "survival":
				return 2;
				
			case "kill":
				return 3;
				
			case "getscore":
				return 4;
				
			case "killspecific":
				return 5;
				
			default:
				return -1;
		}
	}
	
	/// <summary>
	/// Converts the type of integer to a job type.
	/// </summary>
	/// <returns>
	/// The job type.
	/// </returns>
	/// <param name='JobType'>
	/// Job type.
	/// </param>
	public static string IntToJobType(int JobType)
	{
		switch(JobType)
		{
			case 0:
				return "CollectResources";
				
			case 1:
				return "UseResources";
				
			case 2:
				return "Survival";
				
			case 3:
				return "Kill";
				
			case 4:
				return "GetScore";
				
			case 5:
				return "KillSpecific";
				
			default:
				return string.Empty;
		}
	}
	
	/// <summary>
	/// These values are localization IDs passed to SetLocalization, and -1 is returned for unknown
	/// types.
	/// </summary>
	private static int GetLocalizationbyType(string JobType)
	{
		switch(JobType.ToLower())
		{
			case "collectresources":
				return 10;

			case "useresources":
				return 45;
		
			case "survival":
				return 13;
			
			case "kill":
				return 12;
			
			case "getscore":
				return 43;
			
			case "killspecific":
				return 16;
			
			default:
				return -1;
		}	}
	#endregion
	#region Job Creator
	/// <summary>
	/// Creates a BaseJob extension based on the username of the enemy they are fighting.
	/// </summary>
	/// <returns>
	/// The job for pvp
	/// </returns>
	/// <param name='ChallengeID'>
	/// The id of the challenge.
	/// </param>
	/// <param name='Challenger'>
	/// The name of the challenger.
	/// </param>
	/// <param name='ChallengedUser'>
	/// The name of the enemy.
	/// </param>
	/// <param name='JobType'>
	/// Job type.
	/// </param>
	public static BaseJob CreateJobForChallenge(string ChallengeID, string Challenger, string ChallengedUser, string JobType)
	{		
		JobOwnerAccount profile = MonoBehaviour.FindObjectOfType(typeof(JobOwnerAccount)) as JobOwnerAccount;
		
		string fromUser = Challenger;
		string toUser = ChallengedUser;
		
		GameObject newObject = new GameObject("challengeJob_" + fromUser + "-" + toUser);
		
		// Add our new BaseJob, and add it's extension from the JobType
		// Load the localizations from the match type
		// Load the specified icon based upon the mission type
		// Add it's localization
		BaseJob job = newObject.AddComponent<BaseJob>();
		// The extension is added by type name, so JobType must match an existing class name minus
		// its JobExtension suffix. Otherwise GetComponent returns null on the next line.
		newObject.AddComponent(JobType + "JobExtension");
		newObject.GetComponent<BaseJobExtension>().SetLocalization(GetLocalizationbyType(JobType));
		
		// The icon's resource path is the job type name itself.
		job.BaseIcon = Resources.Load<Sprite>(JobType);
		
		PvpChallengeJobExtension pvpJobType = newObject.AddComponent<PvpChallengeJobExtension>();
		pvpJobType.ChallengeID = ChallengeID;
		
		job.InitializeJob(profile);
		// The job object survives the scene load into the mission map.
		MonoBehaviour.DontDestroyOnLoad(newObject);
		
		int challengeID;
		
		// If the ID is not numeric, LevelToLoad keeps its default value.
		if (int.TryParse(ChallengeID, out challengeID))
			job.LevelToLoad = GetMapFromChallengeID(challengeID);
		
		return job;
	}
	
	public static BaseJob CreateJobForEvent(string EventID, string JobType)
	{		
		JobOwnerAccount profile = MonoBehaviour.FindObjectOfType(typeof(JobOwnerAccount)) as JobOwnerAccount;
		
		GameObject newObject = new GameObject("eventJob_" + EventID);
		
		// Add our new BaseJob, and add it's extension from the JobType
		// Load the localizations from the match type
		// Load the specified icon based upon the mission type
		// Add it's localization
		BaseJob job = newObject.AddComponent<BaseJob>();
		BaseJobExtension jobExt = newObject.AddComponent(JobType + "JobExtension") as BaseJobExtension;
		jobExt.SetLocalization(GetLocalizationbyType(JobType));
		
		job.BaseIcon = Resources.Load<Sprite>(JobType);		
		
		PvpEventJobExtension pvpJobType = newObject.AddComponent<PvpEventJobExtension>();
		pvpJobType.EventID = EventID;
		
		job.InitializeJob(profile);
		MonoBehaviour.DontDestroyOnLoad(newObject);
		
		int challengeID;
		
		if (int.TryParse(EventID, out challengeID))
			job.LevelToLoad = GetMapFromChallengeID(challengeID);
		
		return job;
	}
	
	private static string GetMapFromChallengeID(int ChallengeID)
	{
		string[] maps = new string[]{"Asteroids", "Metropolis", "Waterworld"};
		
		// A negative ID gives a negative remainder and an out-of-range index. IDs 0, 1, 2, 3 map
		// to Asteroids, Metropolis, Waterworld, Asteroids.
		return maps[ChallengeID % maps.Length];
	}
	#endregion
}
