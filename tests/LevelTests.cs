using System.IO;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using AppContext = System.AppContext;
using Environment = System.Environment;

/// <summary>
/// Playing a level, in the scene under Scenes/Level: the player's frog (base gun and what else it owns),
/// a drone ahead, a gunner up right firing at the start point, a turret to the right of the start point
/// (aiming at the ship within 45° of its heading), a lurker waiting for its crater piece,
/// the scenery, the pause controller and the HUD (score, multiplier, drone icons, weapon list and icons,
/// pause menu, in-game menu with credits, drone purchase).
/// </summary>
public class LevelTests : World
{
	public LevelTests()
	{
		UseScenes("Level");
	}

	static GameObject Player { get { return GameObject.Find("player"); } }

	static int Held(ResourceTypes type) { return Player.GetComponent<ResourceOwner>().ResourceHaul.GetResource(type); }

	/// <summary>Owns the frog and the given weapons, then starts the level.</summary>
	static void Play(params string[] weapons)
	{
		StoreInventory.GiveItem("ship_frog", 1);
		StoreInventory.GiveItem("wpn_base", 1);
		foreach (string weapon in weapons) StoreInventory.GiveItem(weapon, 1);
		Application.LoadLevel("Asteroids");
		// The HUD's weapon list is set up a tenth of a second in.
		Frames(2);
		Wait(0.2f);
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.05f, expected + " != " + actual);
	}

	/// <summary>A finger on the screen where the world point is seen, held for the frames.</summary>
	static void TouchAt(Vector3 world, int frames)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		HostInput.TouchAt(p.x, p.y, frames);
	}

	/// <summary>Steers the ship to a world point (the game runs slowed while the finger is down).</summary>
	static void SteerTo(Vector3 world)
	{
		TouchAt(world, 90);
		Frames(92);
	}

	/// <summary>Picks the primary weapon by the weapon list's scroll position, as a drag would.</summary>
	static void Equip(string weapon)
	{
		WeaponUser user = Player.GetComponent<WeaponUser>();
		int index = user.AvailableWeapons.FindIndex(w => w.Name == weapon);
		Find<ScrollRect>("view").verticalNormalizedPosition = 1f - (float)index / (user.AvailableWeapons.Count - 1);
		Assert.Equal(weapon, user.PrimarySlot.Name);
	}

	[Fact]
	public void TheShipFollowsTheFingerWithinTheScreenAndSwitchesSteeringMode()
	{
		Play();
		SteerTo(new Vector3(-25f, 0f, -14f));
		Near(new Vector3(-25f, 0f, -14f), Player.transform.position);

		// A finger at the screen's left edge: the ship stops 5 units inside it.
		HostInput.TouchAt(0f, 360f, 60);
		Frames(62);
		Assert.Equal(-46.3f, Player.transform.position.x, 1);

		HostInput.PressGUI("Switch Control(DIRECT)");
		Frames(1);
		Assert.False(Player.GetComponent<DirectPlayerController>().enabled);
		Assert.True(Player.GetComponent<RelativePlayerController>().enabled);

		// The relative controller's autofire reaches the weapons too.
		bool fired = false;
		Player.GetComponent<WeaponUser>().PrimarySlot.OnWeaponUsedEventHandler += weapon => fired = true;
		Wait(0.5f);
		Assert.True(fired);
	}

	[Fact]
	public void HitsFillTheEnemysHaulWhichTheShipPicksUpAndPaysItsSecondaryShotsWith()
	{
		Play("wpn_multi");
		WeaponUser user = Player.GetComponent<WeaponUser>();
		Assert.Equal("Base", user.PrimarySlot.Name);
		Assert.Equal("Multi", user.SecondarySlot.Name);

		// The base gun fires by itself; three hits take the drone and leave its haul behind.
		Wait(1f);
		Assert.Null(GameObject.Find("enemy"));
		ResourcePickup drop = Object.FindObjectOfType<ResourcePickup>();
		Assert.Equal(3, drop.Packet.Amount);

		SteerTo(drop.transform.position);
		Assert.Equal(3, Held(ResourceTypes.BLUE));

		// A second finger on the secondary control fires the multi gun, one blue a shot.
		TouchAt(Player.transform.position, 20);
		TouchAt(GameObject.Find("secondaryControl").transform.position, 15);
		Frames(20);
		Assert.Equal(2, Held(ResourceTypes.BLUE));
		Assert.NotNull(GameObject.Find("multiBullet(Clone)"));
	}

	[Fact]
	public void RocketsHomeLasersBurnWhileFiredAndABombChargesBeforeItFlies()
	{
		ResourceStorageOwnerAccount storage = Object.FindObjectOfType<ResourceStorageOwnerAccount>();
		storage.ModResource(ResourceTypes.RED, 100);
		storage.ModResource(ResourceTypes.GREEN, 100);
		storage.ModResource(ResourceTypes.ORANGE, 100);
		Play("wpn_rocket", "wpn_laser", "wpn_bomb");
		Find<AnimatedEnemyController>("gunner").AutoFire = false;
		Destructable gunner = Find<Destructable>("gunner");

		Equip("Laser");
		SteerTo(new Vector3(20f, 0f, -5f));
		Assert.Equal(Player.GetComponentInChildren<LaserUsage>().gameObject, Find<ObjectBinder>("laserBeam(Clone)").ObjectToBind);
		Wait(1f);
		int hp = gunner.HP;
		Wait(1f);
		Assert.InRange(gunner.HP, hp - 5, hp - 4);

		// Fired at once, the bomb leaves when fully charged (a second) and hits for its damage and the charge.
		hp = gunner.HP;
		int orange = Held(ResourceTypes.ORANGE);
		Equip("Bomb");
		Wait(0.9f);
		Assert.Null(GameObject.Find("bomb(Clone)"));
		Wait(1.3f);
		Assert.Equal(hp - 20, gunner.HP);
		Assert.Equal(orange - 4, Held(ResourceTypes.ORANGE));

		Equip("Rocket");
		Frames(2);
		Assert.Equal("gunner", Object.FindObjectOfType<ProjectileAimController>().Target.name);
		hp = gunner.HP;
		Wait(1f);
		Assert.True(gunner.HP < hp);
	}

	[Fact]
	public void TheWeaponListShowsWhatEachShotCostsAndATappedRowMovesOnToTheNextWeapon()
	{
		Play("wpn_multi");
		WeaponInfoRowGUI[] rows = Object.FindObjectsOfType<WeaponInfoRowGUI>();
		Assert.Equal(new[] { "∞", "0" }, System.Array.ConvertAll(rows, r => r.ShotCountText.text));
		Assert.Equal(new[] { "0", "1" }, System.Array.ConvertAll(rows, r => r.UsedText.text));
		Assert.False(rows[0].UsedIcon.gameObject.activeSelf);
		Assert.Equal(1f, Find<Image>("BaseIcon").color.a);
		Assert.Equal(0.33f, Find<Image>("MultiIcon").color.a);

		// At full speed the rows can't be pressed; slowed down by a finger, a tap scrolls to the next weapon.
		Button row = rows[0].GetComponent<Button>();
		row.Press();
		Frames(30);
		WeaponUser user = Player.GetComponent<WeaponUser>();
		Assert.Equal("Base", user.PrimarySlot.Name);
		TouchAt(Player.transform.position, 60);
		Frames(30);
		row.Press();
		Frames(30);
		Assert.Equal("Multi", user.PrimarySlot.Name);
		Assert.Equal(1, CustomPlayerPrefs.GetInt("PrimarySlot", 0));

		Find<Toggle>("autofire").Press();
		Assert.False(Player.GetComponent<PlayerController>().PrimaryAutoFire);
		Assert.False(CustomPlayerPrefs.GetBool("PrimaryAutoFire", true));
	}

	[Fact]
	public void AHitTargetShowsItsHealthDiesOnceAndAMineKeepsBurningIt()
	{
		Object.FindObjectOfType<ResourceStorageOwnerAccount>().ModResource(ResourceTypes.PURPLE, 100);
		Play("wpn_mine");
		Find<AnimatedEnemyController>("gunner").AutoFire = false;
		Destructable enemy = Find<Destructable>("enemy");
		HealthBarGUI bar = Object.FindObjectOfType<HealthBarGUI>();
		PlayerController controller = Player.GetComponent<PlayerController>();
		controller.PrimaryAutoFire = false;
		Wait(0.6f);
		int hp = enemy.HP;
		Player.GetComponent<WeaponUser>().UseWeaponSlot(WeaponSlots.PRIMARY);
		Wait(0.6f);
		Assert.Equal(hp - 1, enemy.HP);
		Assert.Equal((hp - 1) / 3f, bar.ProgressBar.fillAmount, 3);

		// Hits after the last one find it dead: it is scored, dropped and released once.
		enemy.Damage(enemy.HP);
		enemy.Damage(1);
		Frames(1);
		Assert.Null(GameObject.Find("enemy"));
		Assert.True(bar == null);
		Assert.Equal(200UL, Player.GetComponent<SessionTrecker>().ScorePoints);
		Assert.Single(Object.FindObjectsOfType<CurrencyPickup>());
		Assert.Single(Object.FindObjectsOfType<ResourcePickup>());

		// A mine left behind: whatever comes over it takes the hit, then the burn every half second until three have passed.
		Equip("Mine");
		Player.GetComponent<WeaponUser>().UseWeaponSlot(WeaponSlots.PRIMARY);
		Frames(1);
		Transform mine = System.Array.Find(Object.FindObjectsOfType<ContinousDamageFunctionality>(), f => f.IsControlledObject).transform;
		SteerTo(new Vector3(-20f, 0f, -15f));
		Wait(1f);
		Destructable gunner = Find<Destructable>("gunner");
		gunner.transform.position = mine.position;
		Frames(2);
		Assert.Equal(47, gunner.HP);
		Assert.True(mine == null);
		Wait(1.1f);
		Assert.Equal(41, gunner.HP);
		Wait(3f);
		Assert.Equal(32, gunner.HP);
		Assert.Null(gunner.GetComponent<ContinousDamage>());
	}

	[Fact]
	public void DestroyedEnemiesScoreTimesTheFameMultiplierOnTheBoard()
	{
		CustomPlayerPrefs.SetEntry("HighScore", "300");
		Play();
		Text board = Find<Text>("score");
		GameObject marker = GameObject.Find("hud").transform.Find("highScore").gameObject;
		Assert.Equal("0", board.text);
		Assert.False(marker.activeSelf);
		// Fame 10 gives a lifetime multiplier of 2 (the whole part of its logarithm).
		Assert.Equal("2x", Find<Text>("text").text);

		Wait(1f);
		Assert.Null(GameObject.Find("enemy"));
		Assert.Equal("200", board.text);
		Assert.False(marker.activeSelf);

		// Out of the gunner's line, the lurker killed, three pieces of scenery pass: a session multiplier of 1 more.
		SteerTo(new Vector3(-25f, 0f, -15f));
		Wait(2.5f);
		Destructable lurker = Find<Destructable>("lurker");
		lurker.Damage(lurker.HP);
		Wait(15f);
		Assert.Equal("3x", Find<Text>("text").text);
		Destructable gunner = Find<Destructable>("gunner");
		gunner.Damage(gunner.HP);
		Frames(1);
		Assert.Equal("500", board.text);
		Assert.True(marker.activeSelf);
	}

	[Fact]
	public void TheDroneDropsCrystalsWhichTheMagnetPullsToTheShip()
	{
		StoreInventory.GiveItem("drop_magnet", 1);
		StoreInventory.GiveItem("drop_magnet_2", 1);
		Play();
		DropMagnet magnet = Object.FindObjectOfType<DropMagnet>();
		Assert.Equal(2, magnet.MagnetLevel);
		Assert.Equal(5f, magnet.GetComponent<SphereCollider>().radius);

		// The drone's only drop (weight 1) lies five units to a side of where it was.
		Wait(1f);
		CurrencyPickup crystals = Object.FindObjectOfType<CurrencyPickup>();
		Vector3 side = crystals.transform.position - new Vector3(0f, 0f, 10f);
		Assert.Equal(5f, side.magnitude, 3);

		// Just beyond the magnet's reach of the ship it is pulled in and taken.
		TouchAt(crystals.transform.position + side.normalized * 5.5f, 90);
		for (int frame = 0; frame < 92 && crystals != null; frame++) Frames(1);
		Assert.True(crystals == null);
		Assert.Equal(5, StoreInventory.GetItemBalance("currency_crystal"));
		Assert.Equal("5", GameObject.Find("resourcePickupHolder").GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void TheSceneryChainsItsPiecesAndTheLurkerComesWithItsOwnCrater()
	{
		Play();
		SceneryManager scenery = Object.FindObjectOfType<SceneryManager>();
		RootLevelGenerator[] pieces = scenery.GetComponentsInChildren<RootLevelGenerator>();
		Assert.Equal(3, pieces.Length);
		Near(pieces[0].RootLevelEndPoint.position, pieces[1].transform.position);
		Near(pieces[1].RootLevelEndPoint.position, pieces[2].transform.position);
		Transform asteroid = pieces[1].transform.Find("asteroid");
		Assert.Equal(1, asteroid.childCount);
		// The rock sits on the asteroid's surface.
		Bounds surface = asteroid.GetComponent<BoxCollider>().bounds;
		Assert.True(new Bounds(surface.center, surface.size * 1.01f).Contains(asteroid.GetChild(0).position));
		Assert.False(new Bounds(surface.center, surface.size * 0.99f).Contains(asteroid.GetChild(0).position));

		// The lurker hides until the crater, put at the end of the first piece, has slid up to the ship's line.
		DecorationGenerator crater = System.Array.Find(Object.FindObjectsOfType<DecorationGenerator>(), d => d.name == "crater(Clone)");
		Assert.Equal(2, crater.transform.childCount);
		// They sit on its mesh (its unit box), not on the larger box collider it has.
		foreach (Transform rock in crater.transform) Assert.True(new Bounds(crater.transform.position, Vector3.one * 1.01f).Contains(rock.position));
		Assert.Null(GameObject.Find("lurker"));
		Wait(3f);
		GameObject lurker = GameObject.Find("lurker");
		Assert.NotNull(lurker);
		Assert.Equal(Vector3.zero, scenery.SlideSpeed);
		Assert.Equal(-10f, crater.transform.position.z, 0);
		// Its health grows with the fame multiplier: 5 and a fifth.
		Assert.Equal(6, lurker.GetComponent<Destructable>().MaxHP);

		Destructable doomed = lurker.GetComponent<Destructable>();
		doomed.Damage(doomed.HP);
		Frames(2);
		Assert.Equal(new Vector3(0f, 0f, -20f), scenery.SlideSpeed);
		Wait(2.5f);
		Assert.True(pieces[0] == null);
		pieces = scenery.GetComponentsInChildren<RootLevelGenerator>();
		Assert.True(pieces[pieces.Length - 1].RootLevelEndPoint.position.z >= scenery.ChainAhead - 1f);
	}

	[Fact]
	public void TheGunnerFiresTheSlotItIsToldToATurretAimsOnceTheShipIsInItsArcAndAGoneLurkerLeavesTheSceneryMoving()
	{
		Play();
		AnimatedEnemyController gunner = Find<AnimatedEnemyController>("gunner");
		gunner.AutoFire = false;
		WeaponUser user = gunner.GetComponent<WeaponUser>();
		user.SecondarySlot = Object.Instantiate(user.PrimarySlot);
		int secondaryShots = 0;
		user.SecondarySlot.OnWeaponUsedEventHandler += weapon => secondaryShots++;
		gunner.UseWeapon(WeaponSlots.SECONDARY);
		Assert.Equal(1, secondaryShots);

		// The ship a quarter turn to the turret's side is beyond its arc; moved to 30° ahead of it, the turret turns to it.
		Transform turret = GameObject.Find("turret").transform;
		Frames(2);
		turret.position = Player.transform.position + new Vector3(-8.66f, 0f, -15f);
		Wait(1f);
		Assert.Equal(30f, turret.eulerAngles.y, 0);

		// The lurker gone before its crater arrives (its handler with it): the scenery keeps sliding past the crater.
		Object.Destroy(System.Array.Find(Object.FindObjectsOfType<DecorationGenerator>(), d => d.name == "crater(Clone)").GetComponent<EnemySpecificEnvironmentHandler>());
		Frames(1);
		Assert.Equal(new Vector3(0f, 0f, -20f), Object.FindObjectOfType<SceneryManager>().SlideSpeed);
		Wait(2f);
		Assert.Equal(new Vector3(0f, 0f, -20f), Object.FindObjectOfType<SceneryManager>().SlideSpeed);
	}

	[Fact]
	public void AShipWithOneGunAndNoAnimatedModelListsItAtTheTopAndEndsItsRunOnce()
	{
		Play();
		Assert.Equal(1f, Find<ScrollRect>("view").verticalNormalizedPosition);

		Object.DestroyImmediate(Player.GetComponentInChildren<Animator>());
		Wait(1f);
		HostInput.PressKey(KeyCode.Escape);
		Wait(0.5f);
		// Escape pressed again while the ship leaves changes nothing: the credits shown are those paid.
		HostInput.PressKey(KeyCode.Escape);
		Wait(0.7f);
		CustomPlayerPrefs.Load();
		Assert.Equal("200", CustomPlayerPrefs.GetString("HighScore", ""));
		Wait(2.5f);
		Assert.Null(GameObject.Find("player"));
		Assert.Equal(Find<Text>("credit").text, StoreInventory.GetItemBalance("currency_credit").ToString());
	}

	[Fact]
	public void ADestroyedShipSpendsItsDroneThenARevivePaidInCrystalsThenTheRunEnds()
	{
		StoreInventory.GiveItem("currency_crystal", 150);
		Play();
		Find<AnimatedEnemyController>("gunner").AutoFire = false;
		Destructable ship = Player.GetComponent<Destructable>();
		PlayerDeathHandler death = Player.GetComponent<PlayerDeathHandler>();
		Transform droidIcons = GameObject.Find("droids").transform;
		Assert.Equal(1, droidIcons.childCount);

		ship.Damage(ship.MaxHP);
		Frames(1);
		Assert.NotNull(GameObject.Find("PlayerDeathFlame"));
		Assert.False(Player.GetComponent<DirectPlayerController>().enabled);
		Assert.Equal(0, death.Droids);
		Assert.Equal(0, droidIcons.childCount);
		Wait(3.1f);
		Assert.Null(GameObject.Find("PlayerDeathFlame"));
		Assert.Equal(ship.MaxHP, ship.HP);
		Assert.True(Player.GetComponent<DirectPlayerController>().enabled);
		ship.Damage(5);
		Assert.Equal(ship.MaxHP, ship.HP);
		Wait(3f);

		// No drone left: the purchase dialog offers a revive for 100 crystals.
		ship.Damage(ship.MaxHP);
		Frames(1);
		Canvas dialog = Find<Canvas>("droidPurchase");
		Assert.True(dialog.enabled);
		Assert.Equal("100", Find<Text>("price").text);
		Assert.Equal("150", Find<Text>("balance").text);
		Find<Button>("buy").Press();
		Frames(2);
		Assert.False(dialog.enabled);
		Assert.Equal(50, StoreInventory.GetItemBalance("currency_crystal"));
		Assert.Equal(ship.MaxHP, ship.HP);
		Wait(3f);

		// The next costs 200, which can't be paid; when the time is up the run ends.
		ship.Damage(ship.MaxHP);
		Frames(1);
		Assert.Equal("200", Find<Text>("price").text);
		Find<Button>("buy").Press();
		Assert.True(dialog.enabled);
		Wait(5.2f);
		Assert.False(dialog.enabled);
		Assert.Equal(50, StoreInventory.GetItemBalance("currency_crystal"));
		Wait(3f);
		Assert.Null(GameObject.Find("player"));
	}

	[Fact]
	public void DestroyingTheGunnerEndsTheRunWithTheHighScoreThenTheHangar()
	{
		Play();
		Wait(1f);
		Destructable gunner = Find<Destructable>("gunner");
		gunner.Damage(gunner.HP);
		Frames(1);
		Assert.False(Player.GetComponent<DirectPlayerController>().enabled);
		Assert.Null(Object.FindObjectOfType<GamePauseController>());
		Assert.Null(Object.FindObjectOfType<DropMagnet>());

		Wait(1.1f);
		Assert.Equal("400", Find<Text>("score").text);
		CustomPlayerPrefs.Load();
		Assert.Equal("400", CustomPlayerPrefs.GetString("HighScore", ""));
		Wait(2f);
		Assert.Null(GameObject.Find("player"));

		Find<Button>("hangar").Press();
		Wait(4f);
		Assert.Equal("Hangar", Application.loadedLevelName);
	}

	[Fact]
	public void AFingerSlowsTheGameLiftingItSpeedsUpAgainAndEscapeEndsARunThatCanRestart()
	{
		Play();
		CanvasGroup pauseMenu = Find<CanvasGroup>("pauseMenu");
		TouchAt(Player.transform.position, 30);
		Frames(25);
		Assert.Equal(0.1f, Time.timeScale, 3);
		Assert.Equal(0.9f, pauseMenu.alpha, 3);
		Assert.True(pauseMenu.interactable);

		// Twenty steps of a fortieth of a second each, whatever the time scale.
		Frames(7);
		Assert.True(Time.timeScale < 0.5f);
		Frames(21);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, pauseMenu.alpha);
		Assert.False(GameObject.Find("ingameMenu").transform.Find("canvas").gameObject.activeSelf);

		HostInput.PressKey(KeyCode.Escape);
		Wait(1.2f);
		Assert.False(Player.GetComponent<DirectPlayerController>().enabled);
		Wait(2.5f);
		Assert.Null(GameObject.Find("player"));

		Find<Button>("restart").Press();
		Frames(2);
		Assert.Equal("Asteroids", Application.loadedLevelName);
		Assert.Equal(10, Player.GetComponent<Destructable>().HP);
		Assert.Equal("0", Find<Text>("score").text);
	}
}
