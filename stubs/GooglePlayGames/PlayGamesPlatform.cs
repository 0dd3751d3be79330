// Stand-in for the Google Play Games plugin's platform (GooglePlayGames.PlayGamesPlatform): activating it
// makes it the engine's Social platform. Sign-in always succeeds as the local player (player.json, see
// Facebook.LocalAccount). Scores and achievements are recorded in googleplay.json in the data folder and
// logged, not sent: a board keeps the player's best score, an achievement its steps and progress.
// Callbacks are called at once. The platform is dropped when the world is emptied (a new run).
// Written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Facebook;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled;

		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		static PlayGamesPlatform()
		{
			EngineLoop.Resetting += () =>
			{
				if (Social.Active == instance) Social.Active = null;
				instance = null;
			};
		}

		/// <summary>Creates the platform (the stand-in has nothing to configure); a second call keeps it as it is.</summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (instance == null) instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Instance
		{
			get { return instance ?? (instance = new PlayGamesPlatform()); }
		}

		/// <summary>Makes the platform the engine's Social platform.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			Log("activated as the social platform");
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Record(callback, "score " + score + " for " + board, data =>
			{
				PlayGamesData.Score best;
				if (!data.scores.TryGetValue(board, out best) || score > best.value)
					data.scores[board] = new PlayGamesData.Score { value = score, date = DateTime.Now };
			});
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Record(callback, "progress " + progress + " for " + achievementID, data =>
			{
				PlayGamesData.Achievement a = data.AchievementFor(achievementID);
				a.progress = Math.Max(a.progress, progress);
			});
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			Record(callback, steps + " steps for " + achievementID, data => data.AchievementFor(achievementID).steps += steps);
		}

		/// <summary>The player's recorded best on the board (no other players are known here).</summary>
		public void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			PlayGamesData.Score best;
			IScore[] scores = user.authenticated && PlayGamesData.Read().scores.TryGetValue(leaderboardID, out best)
				? new IScore[] { new PlayGamesScore(LocalAccount.Read().profileId, best.value, best.date) }
				: new IScore[0];
			Log(scores.Length + " scores loaded for " + leaderboardID);
			if (callback != null) callback(scores);
		}

		public void ShowLeaderboardUI()
		{
			Log(user.authenticated
				? "leaderboards: " + string.Join(", ", PlayGamesData.Read().scores.Select(s => s.Key + " " + s.Value.value))
				: "not signed in; no leaderboards to show");
		}

		public void ShowAchievementsUI()
		{
			Log(user.authenticated
				? "achievements: " + string.Join(", ", PlayGamesData.Read().achievements.Select(a => a.Key + " steps " + a.Value.steps + " progress " + a.Value.progress))
				: "not signed in; no achievements to show");
		}

		void Record(Action<bool> callback, string what, Action<PlayGamesData> change)
		{
			if (!user.authenticated)
			{
				Log("not signed in; " + what + " not recorded");
				if (callback != null) callback(false);
				return;
			}
			PlayGamesData data = PlayGamesData.Read();
			change(data);
			data.Write();
			Log(what + " recorded (not sent)");
			if (callback != null) callback(true);
		}

		static void Log(string text)
		{
			Debug.Log("Play Games: " + text);
		}

		sealed class PlayGamesLocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				LocalAccount player = LocalAccount.Read();
				authenticated = true;
				Log("signed in as " + player.FullName + " (" + player.profileId + ")");
				if (callback != null) callback(true);
			}
		}

		sealed class PlayGamesScore : IScore
		{
			public PlayGamesScore(string userID, long value, DateTime date)
			{
				this.userID = userID;
				formattedValue = value.ToString();
				this.date = date;
			}

			public string userID { get; private set; }
			public string formattedValue { get; private set; }
			public DateTime date { get; private set; }
		}
	}

	/// <summary>googleplay.json: the best score per board and the steps and progress per achievement.</summary>
	sealed class PlayGamesData
	{
		internal const string FileName = "googleplay.json";

		internal sealed class Score
		{
			public long value { get; set; }
			public DateTime date { get; set; }
		}

		internal sealed class Achievement
		{
			public int steps { get; set; }
			public double progress { get; set; }
		}

		public Dictionary<string, Score> scores { get; set; } = new Dictionary<string, Score>();
		public Dictionary<string, Achievement> achievements { get; set; } = new Dictionary<string, Achievement>();

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, FileName); }
		}

		internal static PlayGamesData Read()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<PlayGamesData>(File.ReadAllText(FilePath)) : new PlayGamesData();
		}

		internal void Write()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true }));
		}

		internal Achievement AchievementFor(string id)
		{
			Achievement a;
			if (!achievements.TryGetValue(id, out a)) achievements[id] = a = new Achievement();
			return a;
		}
	}
}
