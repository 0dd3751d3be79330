// Stand-in for the game engine's Social facade and its UnityEngine.SocialPlatforms interfaces: every call
// hands on to the active platform (Social.Active, which a platform stand-in sets when it is activated).
// With none activated a local default answers: never signed in, reports fail, no scores, and each call
// is logged. Written from what the game's scripts call.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		/// <summary>The platform calls go to; the local default until a platform sets itself here.</summary>
		public static ISocialPlatform Active
		{
			get { return active ?? (active = new LocalSocialPlatform()); }
			set { active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { Active.LoadScores(leaderboardID, callback); }

		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public partial interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadScores(string leaderboardID, Action<IScore[]> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}

	public partial interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public partial interface IScore
	{
		string userID { get; }
		string formattedValue { get; }
		DateTime date { get; }
	}

	/// <summary>The default when no platform is activated: nobody signs in and nothing is reported.</summary>
	sealed class LocalSocialPlatform : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }

		public bool authenticated { get { return false; } }

		public void Authenticate(Action<bool> callback)
		{
			Debug.Log("Social: no platform is active; sign-in failed");
			if (callback != null) callback(false);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Social: no platform is active; score " + score + " for " + board + " not reported");
			if (callback != null) callback(false);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Social: no platform is active; progress " + progress + " for " + achievementID + " not reported");
			if (callback != null) callback(false);
		}

		public void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			Debug.Log("Social: no platform is active; no scores for " + leaderboardID);
			if (callback != null) callback(new IScore[0]);
		}

		public void ShowLeaderboardUI() { Debug.Log("Social: no platform is active; no leaderboard to show"); }

		public void ShowAchievementsUI() { Debug.Log("Social: no platform is active; no achievements to show"); }
	}
}
