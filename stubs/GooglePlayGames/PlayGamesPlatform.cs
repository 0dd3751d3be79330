// Stand-in for the games-service plugin's platform (GooglePlayGames.PlayGamesPlatform): achievement steps
// are recorded here, not sent, and only while the social platform's local user is signed in; a signed-out
// player's increment fails, as the service answers. Written from what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
	public partial class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;

		readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();

		public static PlayGamesPlatform Instance
		{
			get { return instance ?? (instance = new PlayGamesPlatform()); }
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			bool signedIn = Social.localUser.authenticated;
			if (signedIn)
			{
				int total;
				achievementSteps.TryGetValue(achievementID, out total);
				achievementSteps[achievementID] = total + steps;
			}
			Debug.Log("PlayGames: achievement " + achievementID + " +" + steps + (signedIn ? "" : " failed, not signed in"));
			if (callback != null) callback(signedIn);
		}
	}
}
