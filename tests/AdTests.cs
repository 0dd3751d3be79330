/*
 * Xunit tests that run the Ads scenes in the World harness and judge ad behaviour by logged text
 * and scene state. They check which service a new AdService settles on, and that random ads show
 * until the no-ads item is owned. They check that an ad watched after the ship is destroyed
 * revives it only once. They also check that the splash scene reaches the Hangar whether the
 * expansion file exists, must be downloaded, or can only be fetched once the game server is back.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Ads and the expansion-file check (I1-I3), in the scenes under Scenes/Ads.</summary>
public class AdTests : World
{
	public AdTests()
	{
		// xUnit builds a new instance for each test, so every test starts with the Ads scene set.
		UseScenes("Ads");
	}


	static void Load(string scene) { Application.LoadLevel(scene); Frames(2); }

	[Fact]
	public void TheMediatorPicksTheServiceAndRandomAdsShowUnlessNoAdsIsOwned()
	{
		Wait(0.3f);
		AdService ads = GameObject.FindGameObjectWithTag("Adservice").GetComponent<AdService>();
		Assert.Equal(AvailableAdServices.UNITY_ADS, ads.Service);
		// With AdChance at 1 the Hangar load is expected to show an ad, so the log check does not
		// depend on chance; once NO_ADS_ID is owned, the same load must log the block and never
		// reach the show call.
		ads.AdChance = 1;

		string log = Logged(() => Load("Hangar"));
		Assert.Contains("Advertisement.Show: default -> Finished", log);

		StoreInventory.GiveItem(EVShopAssets.NO_ADS_ID, 1);
		log = Logged(() => Load("Hangar"));
		Assert.Contains("No ads blocking ad showing", log);
		Assert.DoesNotContain("Show AD called", log);
	}

	[Fact]
	public void AMediatorThatDecidesNothingOrCannotBeReachedLeavesAdMob()
	{
		Wait(0.3f);
		GameServer.GameServerHost.Data.AdService = "MEDIATED";
		AdService mediated = null;
		string log = Logged(() => { mediated = new GameObject("mediated").AddComponent<AdService>(); Wait(1); });
		Assert.Equal(AvailableAdServices.GOOGLE_ADMOB, mediated.Service);
		Assert.Single(Regex.Matches(log, "ad_mediator.php"));

		GameServer.GameServerHost.Stop();
		AdService unreachable = new GameObject("unreachable").AddComponent<AdService>();
		Wait(0.3f);
		Assert.Equal(AvailableAdServices.GOOGLE_ADMOB, unreachable.Service);
	}

	/// <summary>The level's ad service is AdMob's.</summary>
	static Destructable DieAndWatchAnAd()
	{
		Load("Asteroids");
		Destructable ship = Find<Destructable>("player");
		// Damage equal to MaxHP destroys the ship in one call, which must bring up the drone
		// purchase canvas that holds the WatchAd button.
		ship.Damage(ship.MaxHP);
		Frames(2);
		Assert.True(Find<Canvas>("droidPurchase").enabled);
		Find<Button>("WatchAd").Press();
		Frames(3);
		return ship;
	}

	[Fact]
	public void AnAdWatchedAfterDeathBringsTheShipBack()
	{
		Destructable ship = DieAndWatchAnAd();

		Assert.Equal(ship.MaxHP, ship.HP);
		Assert.True(ship.IsInvulnerable);
		Assert.True(Find<DirectPlayerController>("player").enabled);
		Assert.False(Find<Canvas>("droidPurchase").enabled);
	}

	[Fact]
	public void ALaterAdFromTheSameServiceDoesNotHealTheRevivedShip()
	{
		Destructable ship = DieAndWatchAnAd();
		Wait(3.5f);
		ship.Damage(1);

		AdService ads = Find<AdService>("ads");
		ads.AdChance = 1;
		ads.RandomAdShowing();
		Frames(3);
		Assert.Equal(ship.MaxHP - 1, ship.HP);
	}

	[Fact]
	public void WithTheExpansionFileTheSplashLoadsTheNextScene()
	{
		Directory.CreateDirectory(Path.Combine(DataDir, "obb"));
		File.WriteAllText(Path.Combine(DataDir, "obb", "main.27.com.example.game.obb"), "bundle");
		Load("Splash");
		Wait(2);
		Assert.Equal("Hangar", Application.loadedLevelName);
	}

	[Fact]
	public void WithoutTheExpansionFileItIsDownloadedTheRestartNoteShownAndTheNextSceneLoaded()
	{
		string log = Logged(() => { Load("Splash"); Wait(1.3f); });
		Assert.Contains("GET /obb/main.27.", log);
		Assert.Single(Directory.GetFiles(Path.Combine(DataDir, "obb"), "main.27.*.obb"));
		Assert.True(GameObject.Find("updatePopup").activeSelf);
		Wait(1);
		Assert.Equal("Hangar", Application.loadedLevelName);
	}

	[Fact]
	public void AFailedDownloadIsTriedAgainOnceTheServerAnswers()
	{
		// The port is read before the host stops, so the server can come back where the game
		// expects it; the splash must keep retrying through the two seconds without one.
		int port = new Uri(Environment.GetEnvironmentVariable("GAME_SERVER_URL")).Port;
		GameServer.GameServerHost.Stop();
		Load("Splash");
		Wait(2);
		GameServer.GameServerHost.Start(port);
		Wait(4);
		Assert.Equal("Hangar", Application.loadedLevelName);
	}
}
