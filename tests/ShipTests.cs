/*
 * Plays the hangar, shop, level and storage scenes of the Ships scene folder, and checks ship
 * ownership, switching between ships, buying a ship, how the chosen ship is built in a level,
 * resource storage and generator harvesting. Each test first puts goods into the store through
 * StoreInventory, then loads a scene and steps frames before it asserts on UI text, component
 * state or store balances. Press steps one frame after its button and Load steps two after its
 * scene, so the scene has updated before the next assertion. World's constructor boots the game on
 * a new temporary data folder before each test.
 */
using System.IO;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using AppContext = System.AppContext;
using DateTime = System.DateTime;
using Environment = System.Environment;

/// <summary>The ship and resource jobs, in the scenes under Scenes/Ships.</summary>
public class ShipTests : World
{
	public ShipTests()
	{
		// This runs after World's constructor has already booted the game with the top Scenes
		// folder, so the Ships folder applies only to what reads GAME_SCENES from then on.
		UseScenes("Ships");
	}

	static void Press(string button) { Find<Button>(button).Press(); Frames(1); }

	static void Load(string scene) { Application.LoadLevel(scene); Frames(2); }

	[Fact]
	public void TheHangarBrowsesTheOwnedShipsWithTheirPerksAndHitbox()
	{
		StoreInventory.GiveItem("ship_frog", 1);
		StoreInventory.GiveItem("ship_duck", 1);
		StoreInventory.GiveItem("ship_arrow", 1);
		Load("Hangar");
		Assert.Equal("39", GameObject.Find("CurrentShip").GetComponentInChildren<Text>().text);

		Press("Next");
		Assert.Equal(1, Object.FindObjectOfType<ShipOwnerAccount>().CurrentShip);
		Assert.Equal("47", GameObject.Find("CurrentShip").GetComponentInChildren<Text>().text);
		Assert.Equal("209 1", Find<Text>("PerkText").text);
		Press("Next");
		Assert.Equal("+2 hull, +2 speed", Find<Text>("PerkText").text);

		Press("Hitbox");
		Assert.True(Object.FindObjectOfType<ShipHitboxDisplay>().Hitbox.activeSelf);
		// With three ships owned, the index goes from 0 to 1 to 2, and this fourth Next wraps it
		// back to 0, so the first ship's text shows again.
		Press("Next");
		Assert.Equal("39", GameObject.Find("CurrentShip").GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void AShipArrowRefusedWithNoShipsOrTheGeneratorFocusedLeavesTheIndexWhereItWas()
	{
		StoreInventory.GiveItem("res_generator_red", 1);
		Load("Hangar");
		// Next is pressed before any ship is owned, and the index stays at 0, so the Next pressed
		// after the ships are given lands on 1.
		Press("Next");
		StoreInventory.GiveItem("ship_frog", 1);
		StoreInventory.GiveItem("ship_flee", 1);
		StoreInventory.GiveItem("ship_duck", 1);

		Press("Next");
		Assert.Equal("48", GameObject.Find("CurrentShip").GetComponentInChildren<Text>().text);

		// The same touch focuses the generator in the harvesting test. While the generator is
		// focused, Next is expected to leave the index at 1, and only the Next after Escape moves
		// it to 2.
		Host.Program.Run("touch 640 360");
		Wait(1.5f);
		Press("Next");
		Host.Program.Run("key Escape");
		Wait(1.5f);
		Press("Next");
		Assert.Equal(2, Object.FindObjectOfType<ShipOwnerAccount>().CurrentShip);
	}

	[Fact]
	public void AShipBoughtInTheShopIsOwnedAndCanBeChosen()
	{
		Localization.InitializeLocalization();
		StoreInventory.GiveItem("currency_credit", 45000);
		Load("Shop");
		ShipPurchaseGUI page = Object.FindObjectOfType<ShipPurchaseGUI>();
		// One forward switch moves the purchase page to the ship that Buy then adds to the store
		// as ship_flee.
		page.OnShipSwitchButtonClicked(true);
		Frames(2);
		Assert.True(Find<Button>("Buy").interactable);

		Press("Buy");
		Frames(1);
		Assert.Equal(1, StoreInventory.GetItemBalance("ship_flee"));
		// 45000 credits minus the 5000 left means the ship cost 40000.
		Assert.Equal(5000, StoreInventory.GetItemBalance("currency_credit"));
		Assert.Equal("50", GameObject.Find("Buy").GetComponentInChildren<Text>().text);
		page.OnShipSwitchButtonClicked(true);
		Frames(2);
		// With 5000 credits left, the next ship's Buy is expected to be disabled.
		Assert.False(Find<Button>("Buy").interactable);

		StoreInventory.GiveItem("ship_frog", 1);
		UpgradeShopPageGUI upgrades = Object.FindObjectOfType<UpgradeShopPageGUI>();
		upgrades.InitializeShopPage();
		// With frog and the bought ship owned, scrolling the upgrade page to its right end is
		// expected to select index 1. That index holds ship ID 1, the ID that AddShip(1) stores as
		// ship_flee in another test.
		upgrades.OnScrollRectValueChanged(new Vector2(1, 0));
		ShipOwnerAccount ships = Object.FindObjectOfType<ShipOwnerAccount>();
		Assert.Equal(1, ships.CurrentShip);
		Assert.Equal(1, ships.GetShipIDByIndex(ships.CurrentShip));
	}

	[Fact]
	public void TheShopOffersEveryShipOfTheList()
	{
		Load("Shop");
		ShipPurchaseGUI page = Object.FindObjectOfType<ShipPurchaseGUI>();
		// Three forward switches reach the fourth entry of the page, counting the one shown first,
		// and the Buy text then gives its price.
		for (int i = 0; i < 3; i++) page.OnShipSwitchButtonClicked(true);
		Frames(2);
		Assert.Equal("100000", GameObject.Find("Buy").GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void ShipsAddedAndRemovedByTheAccountAreKeptInTheStore()
	{
		StoreInventory.GiveItem("ship_frog", 1);
		Load("Hangar");
		ShipOwnerAccount ships = Object.FindObjectOfType<ShipOwnerAccount>();
		// Ship IDs map to store items: AddShip(1) raises ship_flee and RemoveShip(2) clears
		// ship_duck. The ship_frog given before loading counts as the third owned ship.
		ships.AddShip(2);
		ships.AddShip(1);
		Assert.Equal(3, ships.OwnedShipCount);
		Assert.Equal(1, StoreInventory.GetItemBalance("ship_flee"));

		Assert.True(ships.RemoveShip(2));
		Assert.Equal(0, StoreInventory.GetItemBalance("ship_duck"));
		Assert.Equal(2, ships.OwnedShipCount);
	}

	[Fact]
	public void TheChosenShipIsBuiltInALevelWithItsPerk()
	{
		StoreInventory.GiveItem("ship_frog", 1);
		StoreInventory.GiveItem("ship_duck", 1);
		Load("Hangar");
		ShipOwnerAccount ships = Object.FindObjectOfType<ShipOwnerAccount>();
		// Index 1 among frog and duck picks the duck, whose model the level then spawns as the
		// player's first child.
		ships.CurrentShip = 1;
		Assert.NotNull(ships.GetUpgradeByIndex(1));
		Load("Asteroids");

		GameObject player = GameObject.Find("player");
		Assert.Equal("duckGame(Clone)", player.transform.GetChild(0).name);
		// The sphere collider is expected on the player root with radius 1.5, and not on the
		// spawned model.
		Assert.Equal(1.5f, player.GetComponent<SphereCollider>().radius);
		Assert.Null(player.transform.GetChild(0).GetComponent<SphereCollider>());
		// The test expects the chosen ship's perk to appear as DropMagnet level 1.
		Assert.Equal(1, Object.FindObjectOfType<DropMagnet>().MagnetLevel);
	}

	[Fact]
	public void TheStorageShowsItsCapacitiesAndGoesIntoTheHaulOfALevel()
	{
		StoreInventory.GiveItem("currency_credit", 3200);
		StoreInventory.GiveItem("res_red", 1);
		// With res_red upgraded once, paid from the 3200 credits, the second storage row (sibling
		// index 1) is expected to show 0 of 150.
		StoreInventory.UpgradeGood("res_red");
		Load("Hangar");
		Press("Storage");
		Frames(2);
		Text[] rows = GameObject.Find("resourceStorageGUI").GetComponentsInChildren<Text>();
		Assert.Equal("0  /  150", System.Array.Find(rows, t => t.name == "Quantity" && t.transform.parent.GetSiblingIndex() == 1).text);

		ResourceStorageOwnerAccount storage = Object.FindObjectOfType<ResourceStorageOwnerAccount>();
		// Of the 400 red added, the level's haul is expected to carry 150 and storage to keep 0.
		// So the stored red moves into the haul, and whatever is above 150 is not kept.
		storage.ModResource(ResourceTypes.RED, 400);
		Load("Asteroids");
		ResourceHaul haul = GameObject.Find("player").GetComponent<ResourceOwner>().ResourceHaul;
		Assert.Equal(150, haul.GetResource(ResourceTypes.RED));
		Assert.Equal(100, haul.GetResourceCapacity(ResourceTypes.BLUE));
		Assert.Equal(0, storage.GetResource(ResourceTypes.RED));
	}

	[Fact]
	public void HarvestingAGeneratorFillsTheStorage()
	{
		// The last harvest time is set 18 minutes back so the generator has stock. The first touch
		// focuses the generator and the second harvests it, giving 50 red in storage and leaving
		// less than one unit in the generator.
		CustomPlayerPrefs.SetEntry("lastHarvestred", DateTime.Now.AddMinutes(-18).ToString());
		StoreInventory.GiveItem("currency_credit", 4000);
		StoreInventory.GiveItem("res_generator_red", 1);
		StoreInventory.UpgradeGood("res_generator_red");
		Load("Hangar");
		Host.Program.Run("touch 640 360");
		Wait(1.5f);
		Assert.True(Object.FindObjectOfType<GeneratorCameraHandler>().IsGeneratorFocused);

		Host.Program.Run("touch 640 360");
		Frames(3);
		Assert.Equal(50, Object.FindObjectOfType<ResourceStorageOwnerAccount>().GetResource(ResourceTypes.RED));
		Assert.True(GeneratorHandler.GetCurrentAmount(ResourceTypes.RED) < 1);
	}

	[Fact]
	public void TheUpgradeDisplayShowsALevelRowPerUpgrade()
	{
		StoreInventory.GiveItem("currency_credit", 400);
		StoreInventory.GiveItem("drop_magnet", 1);
		Load("Hangar");
		// Info is pressed directly and then three frames are stepped, two more than Press would
		// give, before the rows are counted.
		Find<Button>("Info").Press();
		Frames(3);
		ShipUpgradeRowGUI[] rows = Object.FindObjectsOfType<ShipUpgradeRowGUI>();
		Assert.Equal(8, rows.Length);
		Assert.Equal("0  /  5", rows[0].UpgradeText.text);
	}
}
