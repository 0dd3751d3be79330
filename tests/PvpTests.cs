/*
 * Plays PvP challenges, events, leaderboards and social posts with two players. Each has a data
 * folder whose player.json names the other as a contact. As switches between them by saving prefs,
 * pointing GAME_DATA_DIR at the other folder and restarting, so each side's credits come from its
 * own folder while the game server is shared. Hangar tops up credits and logs in, Survive plays a
 * mission from start to end, and AnnChallengesBen sends the challenge several tests start from.
 */
using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The PvP and social jobs (H1-H7) in the scenes under Scenes/Pvp: Ann (this test's data folder) and Ben
/// (a folder inside it) take turns on one game server.
/// </summary>
public class PvpTests : World
{
	readonly string Ann;
	readonly string Ben;

	public PvpTests()
	{
		UseScenes("Pvp");
		Ann = DataDir;
		Ben = Path.Combine(DataDir, "ben");
		Player(Ann, "1001", "Ann", "1002", "Ben");
		Player(Ben, "1002", "Ben", "1001", "Ann");
	}

	static void Player(string dir, string id, string name, string friendId, string friendName)
	{
		Directory.CreateDirectory(dir);
		// The JSON is built by concatenation, so ids and names must not contain quotes or
		// backslashes.
		File.WriteAllText(Path.Combine(dir, "player.json"), "{ \"profileId\": \"" + id + "\", \"firstName\": \"" + name
			+ "\", \"contacts\": [ { \"profileId\": \"" + friendId + "\", \"firstName\": \"" + friendName + "\" } ] }");
	}

	/// <summary>Ends the run and starts the game on the other player's data folder.</summary>
	void As(string dir)
	{
		// Saves the prefs first so the outgoing player's values are on disk before the game
		// restarts on the other folder.
		PlayerPrefs.Save();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Restart();
	}

	static void Press(string button) { GameObject.Find(button).GetComponent<Button>().Press(); Frames(2); }

	static PopupGUI Popup() { return Object.FindObjectOfType<PopupGUI>(); }

	/// <summary>
	/// Closes the open PopupGUI; this throws if no popup is shown.
	/// </summary>
	static void Ok() { Popup().OkButton.Press(); Frames(2); }

	static int Credits { get { return StoreInventory.GetItemBalance("currency_credit"); } }

	/// <summary>In the hangar, logged in to Facebook.</summary>
	static void Hangar(int credits)
	{
		// Credits are added to the balance, not set, so Hangar(0) keeps the current balance.
		StoreInventory.GiveItem("currency_credit", credits);
		Application.LoadLevel("Hangar");
		Frames(2);
		// Presses Facebook only when not logged in, so calling Hangar again after a mission
		// doesn't press it a second time.
		if (!Soomla.Profile.SoomlaProfile.IsLoggedIn(Soomla.Profile.Provider.FACEBOOK)) Press("Facebook");
	}

	/// <summary>The mission: survives for the given time, dies, escapes and is back in the hangar.</summary>
	static void Survive(float seconds)
	{
		Assert.Null(Object.FindObjectOfType<HangarInspectGUI>());
		Object.FindObjectOfType<LoadingScreenGUI>().OnCloseButtonPressed();
		Wait(seconds);
		// After the given seconds of play, Damage(3) destroys the player's ship.
		Object.FindObjectOfType<Destructable>().Damage(3);
		Wait(1);
		// Declining the droid purchase lets the death lead out of the mission. Four seconds later
		// the loading screen back to the hangar is closed.
		Object.FindObjectOfType<PlayerDeathHandler>().OnPurchaseDroidDialogDone(false);
		Wait(4);
		Object.FindObjectOfType<LoadingScreenGUI>().OnCloseButtonPressed();
		Assert.Equal("Hangar", Application.loadedLevelName);
	}

	/// <summary>Ann challenges Ben to a survival mission with the given bet toggle and plays it.</summary>
	void AnnChallengesBen(string bet, float seconds)
	{
		Hangar(500);
		Press("PvpChallenges");
		// The first opening asks for the friends permission, and that popup must be closed before
		// the friends tab can be used.
		Assert.Equal("Facebook requires friends permission to display the list.", Popup().MessageText.text);
		Ok();
		Press("FriendsTabButton");
		Assert.Equal("Ben ", Object.FindObjectOfType<FriendRowGUI>().FriendNameText.text);
		Press("Invite");
		Press("Survival");
		GameObject.Find(bet).GetComponent<Toggle>().Press();
		// The toggle's name carries the percentage: Bet10 gives 500 * 10 / 100 = 50 credits, and
		// Bet25 gives 125.
		Assert.Equal((500 * int.Parse(bet.Substring(3)) / 100).ToString(), Object.FindObjectOfType<SendChallengeFormGUI>().BetRewardHolder.GetComponentInChildren<Text>().text);
		Press("Challenge");
		Assert.Equal("Metropolis", Application.loadedLevelName);
		Survive(seconds);
	}


	[Fact]
	public void AChallengeWithABetIsAcceptedPlayedOnBothSidesAndCollected()
	{
		AnnChallengesBen("Bet10", 3);
		// Ann staked 50: 500 - 50 = 450.
		Assert.Equal(450, Credits);

		As(Ben);
		Hangar(300);
		Press("PvpChallenges");
		Ok();
		ChallengeInfoRowGUI row = Object.FindObjectOfType<ChallengeInfoRowGUI>();
		Assert.Equal("Ann ", row.FriendNameText.text);
		Assert.Equal("50", row.RewardHolder.GetComponentInChildren<Text>().text);
		row.GetComponent<Button>().Press();
		Assert.Equal("Do you want to accept the request?", Popup().MessageText.text);
		Ok();
		// Accepting takes the same 50 from Ben: 300 - 50 = 250.
		Assert.Equal(250, Credits);
		Survive(5);

		// Ben scored more; accepting started his fame cooldown with Ann, so the win gives no fame
		Press("PvpChallenges");
		row = Object.FindObjectOfType<ChallengeInfoRowGUI>();
		Assert.False(row.FameIcon.gameObject.activeSelf);
		row.GetComponent<Button>().Press();
		Assert.Equal("You won!\nRewards:\n100 credits.", Popup().MessageText.text);
		// The 100 credits of the reward are added: 250 + 100 = 350.
		Assert.Equal(350, Credits);
		Assert.Equal(10, Object.FindObjectOfType<JobOwnerAccount>().Fame);

		As(Ann);
		Hangar(0);
		Press("PvpChallenges");
		Object.FindObjectOfType<ChallengeInfoRowGUI>().GetComponent<Button>().Press();
		Assert.Equal("Sorry, Ben is the winner. Better luck next time.", Popup().MessageText.text);
		// A loss pays nothing, so Ann stays at 450.
		Assert.Equal(450, Credits);
		// The challenge was played with the board's slots free, and is not restored as a job of the list.
		Assert.Null(Object.FindObjectOfType<JobOwnerAccount>().GetActiveJob(0));
	}

	[Fact]
	public void ARejectedChallengeRefundsTheBetOnceToTheChallenger()
	{
		AnnChallengesBen("Bet25", 1);
		// Bet25 takes 125 of the 500, leaving 375.
		Assert.Equal(375, Credits);

		// Ben cannot cover the bet and rejects; the rejected challenge is not listed to him again
		As(Ben);
		Hangar(0);
		Press("PvpChallenges");
		Ok();
		Object.FindObjectOfType<ChallengeInfoRowGUI>().GetComponent<Button>().Press();
		// Ben holds 0 credits, less than the 125 bet, so accepting is refused with this popup.
		Assert.StartsWith("You do not possess the necessary amount of credit", Popup().MessageText.text);
		Ok();
		Press("Refresh");
		Assert.Null(Object.FindObjectOfType<ChallengeInfoRowGUI>());
		Assert.Equal(0, Credits);

		As(Ann);
		Hangar(0);
		Press("PvpChallenges");
		Object.FindObjectOfType<ChallengeInfoRowGUI>().GetComponent<Button>().Press();
		Frames(1);
		// Opening the rejected challenge refunds the 125: 375 + 125 = 500. A later Refresh shows
		// no row and gives no second refund.
		Assert.Equal(500, Credits);
		Assert.Null(Object.FindObjectOfType<ChallengeInfoRowGUI>());
		Press("Refresh");
		Assert.Null(Object.FindObjectOfType<ChallengeInfoRowGUI>());
		Assert.Equal(500, Credits);
	}

	[Fact]
	public void AnAcceptedChallengeIsPlayedWhenTheNetworkIsDown()
	{
		AnnChallengesBen("Bet10", 1);

		As(Ben);
		Hangar(300);
		Press("PvpChallenges");
		Ok();
		Object.FindObjectOfType<ChallengeInfoRowGUI>().GetComponent<Button>().Press();
		// The server URL is pointed at port 1 on the loopback address before the accept popup is
		// confirmed, so the accept call can't reach the server; the mission still loads.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1/");
		Ok();
		Wait(0.5f);
		Assert.Equal("Metropolis", Application.loadedLevelName);
	}

	[Fact]
	public void AnEventIsEnteredForItsFeeAndTheScoreReachesItsLeaderboard()
	{
		Application.LoadLevel("Hangar");
		Frames(2);
		Press("PvpEvents");
		// Events need a login, and this hangar was loaded without Hangar, so no login was made.
		Assert.Equal("This feature requires facebook login.", Popup().MessageText.text);
		Ok();

		Hangar(50);
		Press("PvpEvents");
		Assert.Equal(2, Object.FindObjectOfType<PvpEventWindowGUI>().EventInfoHolder.childCount);
		Assert.Equal("100", GameObject.Find("Fee").GetComponent<Text>().text);
		Press("Enter");
		// Hangar(50) leaves 50 credits, below the 100 fee. Adding 450 makes 500, and entering
		// leaves 400.
		Assert.StartsWith("You do not possess the necessary amount of credits", Popup().MessageText.text);
		Ok();

		StoreInventory.GiveItem("currency_credit", 450);
		Press("Enter");
		Assert.Equal(400, Credits);
		Assert.Equal("Asteroids", Application.loadedLevelName);
		Survive(3);

		Press("PvpEvents");
		PvpLeaderboardPlayerRowGUI top = Object.FindObjectOfType<PvpLeaderboardPlayerRowGUI>();
		Assert.Equal("1.", top.PlacingText.text);
		Assert.Equal("Ann", top.PlayerNameText.text);
		Assert.Equal("4", top.PlayerScoreText.text);
	}

	[Fact]
	public void AnEventScoreThatCouldNotBeSentIsSentAfterTheNextRun()
	{
		Hangar(100);
		Press("PvpEvents");
		Press("Enter");
		string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1/");   // the network is down
		Survive(3);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server);

		Press("PvpEvents");
		Press("Enter");
		Survive(3);
		Press("PvpEvents");
		Assert.Equal("4", Object.FindObjectOfType<PvpLeaderboardPlayerRowGUI>().PlayerScoreText.text);
	}

	[Fact]
	public void EqualEventScoresAreBothRankedAndThePrizeIsClaimedAfterTheEnd()
	{
		// Each player enters with exactly the 100 fee, so both are at 0 credits before any prize.
		Hangar(100);
		Press("PvpEvents");
		Press("Enter");
		Survive(3);

		As(Ben);
		Hangar(100);
		Press("PvpEvents");
		Press("Enter");
		Survive(3);
		Press("PvpEvents");
		Press("Leaderboard");
		RectTransform rows = Object.FindObjectOfType<LeaderboardsWindowGUI>().ClientArea;
		Assert.Equal(2, rows.childCount);
		Assert.Equal("4", rows.GetChild(0).GetComponent<PvpLeaderboardPlayerRowGUI>().PlayerScoreText.text);
		// Equal scores still give two rows, the second ranked 2.
		Assert.Equal("2.", rows.GetChild(1).GetComponent<PvpLeaderboardPlayerRowGUI>().PlacingText.text);
		Press("LeaderboardsClose");

		// two prizes and a NULL place fill two of the window's four rows
		Press("Rewards");
		PvpEventRewardWindow prizes = Object.FindObjectOfType<PvpEventRewardWindow>();
		Assert.True(prizes.GetComponent<Canvas>().enabled);
		Assert.Equal(2, prizes.ItemRowHolder.childCount);
		Press("RewardsClose");

		// Ben ranks second of the two (Ann submitted first) and collects once the event is over
		Press("EventsClose");
		GameServer.GameServerHost.EndEvent("102");
		Press("PvpEvents");
		Object.FindObjectOfType<PvpEventWindowGUI>().OnEventSlideButtonPressed(true);
		Assert.Equal("Closed", GameObject.Find("Duration").GetComponent<Text>().text);
		Press("Claim");
		// Ben spent his whole 100 on the fee, so the 200 he holds after claiming come from the
		// prize.
		Assert.Equal(200, Credits);
	}

	[Fact]
	public void APlayGamesScoreIsReportedOnlyOnceSignedIn()
	{
		Application.LoadLevel("Hangar");
		Frames(2);
		// A score submitted before signing in isn't kept; after sign-in only the later 1500 is on
		// the leaderboard.
		Leaderboard.SubmitScore(2000);
		ButtonSelectable button = GameObject.Find("GooglePlay").GetComponent<ButtonSelectable>();
		Assert.False(button.Selected);

		Press("GooglePlay");
		Assert.True(button.Selected);
		Leaderboard.SubmitScore(1500);
		IScore[] scores = null;
		// scores is read right after the call, so the test needs the callback to have run
		// synchronously.
		Social.LoadScores(Leaderboard.SCORE_LEADERBOARD_ID, s => scores = s);
		Assert.Equal("1500", Assert.Single(scores).formattedValue);

		// the next start signs in on its own
		Restart();
		Assert.True(Social.localUser.authenticated);
	}

	[Fact]
	public void AFacebookPostAndAPageLikeAreMadeOnlyWhenLoggedIn()
	{
		FacebookUtils.Initialize();
		// Before any Facebook login, SafePost refuses and returns false.
		Assert.False(FacebookUtils.SafePost("Title", "Caption", "Message"));

		Application.LoadLevel("Hangar");
		Frames(2);
		Press("Facebook");
		PopupGUI confirmation = Resources.Load<PopupGUI>("confirmationPopup");
		string log = Logged(() =>
		{
			Assert.True(FacebookUtils.SafePost("Title", "Caption", "I just increased my multiplier."));
			// The first page like asks through the confirmation popup and returns true. After Ok,
			// a second request returns false, so the like is asked for only once.
			Assert.True(FacebookUtils.SafeLikePage(confirmation, null, "Would you like the game's facebook page?"));
			Ok();
			Assert.False(FacebookUtils.SafeLikePage(confirmation, null, "Would you like the game's facebook page?"));
		});
		// The post and the like are only recorded in the log, and the test matches the exact
		// logged text.
		Assert.Contains("Facebook: posted to the feed (recorded, not sent): linkName=Title, linkCaption=Caption, linkDescription=I just increased my multiplier.", log);
		Assert.Contains("Profile: like on Facebook (recorded, not sent): pages/Sample-Page/100000000000000", log);
	}
}
