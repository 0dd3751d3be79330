/*
 * Drives the shop scene from the Shop scene folder through its tab buttons and item rows. It
 * checks store balances, shown prices, purchase notices and popups, logged purchase events, and
 * the way back to the hangar. The helpers wrap the usual steps: OpenShop loads the scene and steps
 * two frames, Tap presses a named button and steps two frames, Row finds an item row by its
 * shopItem name, and InShop reaches objects under the Shop object by path. Balances are set up
 * through StoreInventory before the scene loads, and market purchases stay unpaid unless
 * SoomlaStore.MarketPurchasesPay is turned on. A few tests skip the tabs and call legacy rows or
 * the store directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The shop jobs, in the shop scene under Scenes/Shop.</summary>
public class ShopTests : World
{
	public ShopTests()
	{
		UseScenes("Shop");
	}

	static void OpenShop()
	{
		Application.LoadLevel("Shop");
		Frames(2);
	}

	static void Tap(string name)
	{
		GameObject.Find(name).GetComponent<Button>().Press();
		Frames(2);
	}

	static AdvancedShopItemRowGUI Row(int index)
	{
		// FindObjectsOfType returns only active objects, so only rows of the tab that is showing
		// can match, and First throws when none is named so.
		return Object.FindObjectsOfType<AdvancedShopItemRowGUI>().First(r => r.name == "shopItem" + index);
	}

	static GameObject InShop(string path)
	{
		// Transform.Find also reaches inactive children, which GameObject.Find skips, so hidden
		// tabs and rows can still be checked or switched on.
		return GameObject.Find("Shop").transform.Find(path).gameObject;
	}

	static string Shown(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	[Fact]
	public void TheStoreStartsWithTheGamesCatalogue()
	{
		// The start hands EVShopAssets to the store; a shop tab lists the goods of its category.
		Assert.Equal(EVShopAssets.UPGRADES_CATEGORY.GoodItemIds, ShopManager.GetItemsIDsInCategory(EVShopAssets.UPGRADES_CATEGORY.Name));
	}

	[Fact]
	public void TheShopOpensOnTheRequestedTabShowsBalancesAndSwitchesTabs()
	{
		StoreInventory.GiveItem("currency_crystal", 120);
		// This is set before the scene loads, since the shop is expected to open on this tab.
		ShopScreenGUI.DefaultScreen = "Upgrades";
		OpenShop();
		Assert.True(InShop("Tabs/Upgrades").activeSelf);
		Assert.False(InShop("Tabs/HardCurrency").activeSelf);
		// Row(1) here is in Upgrades, and after the tap, Row(0) is in SoftCurrency, because only
		// the active tab's rows are found.
		Assert.Equal("800", Row(1).PriceText.text);
		Assert.Equal("120", Shown("Crystals"));
		Assert.Equal("0", Shown("Credits"));

		Tap("SoftCurrencyButton");
		Assert.True(InShop("Tabs/SoftCurrency").activeSelf);
		Assert.False(InShop("Tabs/Upgrades").activeSelf);
		Assert.Equal(5, InShop("Tabs/SoftCurrency/Rows").transform.childCount);
		Assert.Equal("100", Row(0).PriceText.text);
		// The tab marker slides, so its anchor is read after a second has passed, and the last
		// argument compares to three decimal places.
		Wait(1);
		Assert.Equal(0.25f, InShop("TabMarker").GetComponent<RectTransform>().anchorMin.x, 3);
	}

	[Fact]
	public void ACreditPackBoughtWithCrystalsChangesBothBalancesAndIsAnnounced()
	{
		StoreInventory.GiveItem("currency_crystal", 500);
		OpenShop();
		Tap("SoftCurrencyButton");
		Row(1).PurchaseButton.Press();
		Frames(2);

		var notice = Object.FindObjectOfType<PurchaseNotificationDisplayGUI>();
		// The notice shows the 150 crystals spent and, three seconds later, the credit balance it
		// counts up to.
		Assert.Equal("-150", notice.CurrencyDisplayPanel.GetChild(2).GetComponent<Text>().text);
		Assert.Equal(350, StoreInventory.GetItemBalance("currency_crystal"));
		Assert.Equal(1200, StoreInventory.GetItemBalance("currency_credit"));
		Wait(3);
		Assert.Equal("1200", notice.CurrentText.text);
		Assert.Equal("350", Shown("Crystals"));
		Assert.Equal("1200", Shown("Credits"));
		Wait(1);
		// Unity's == reports a destroyed object as null, which Assert.Null on the reference would
		// not, so this checks the notice is gone about four seconds after the purchase.
		Assert.True(notice == null);
	}

	[Fact]
	public void MarketPurchasesAnswerUnpaidAndOwnedNoAdsIsNoLongerOffered()
	{
		OpenShop();
		// On the tab the shop opens to by default, row 1 is a market product, and unpaid it only
		// logs a refusal and gives no crystals.
		string log = Logged(() => { Row(1).PurchaseButton.Press(); Frames(1); });
		Assert.Contains("currency_crystal_min_pack (product currency_crystal_min_pack) was not paid", log);
		Assert.Equal(0, StoreInventory.GetItemBalance("currency_crystal"));

		// The finally puts the flag back even when an assertion throws.
		SoomlaStore.MarketPurchasesPay = true;
		try
		{
			Row(0).PurchaseButton.Press();
			Frames(2);
			Assert.Equal(1, StoreInventory.GetItemBalance("no_ads"));
			Assert.Equal(5, InShop("Tabs/HardCurrency/Rows").transform.childCount);
			// Once no_ads is owned, the tab is expected to still hold five rows, with row 0 priced
			// at $4.99.
			Assert.Equal("$4.99", Row(0).PriceText.text);
		}
		finally
		{
			SoomlaStore.MarketPurchasesPay = false;
		}
	}

	[Fact]
	public void AWeaponUpgradeChargesItsLevelAndOffersTheNext()
	{
		StoreInventory.GiveItem("currency_credit", 1000);
		OpenShop();
		Tap("UpgradesButton");
		Assert.Equal("800", Row(1).PriceText.text);
		Row(1).PurchaseButton.Press();
		Frames(2);

		Assert.Equal(1, StoreInventory.GetGoodUpgradeLevel("wpn_base"));
		Assert.Equal(1, StoreInventory.GetItemBalance("wpn_base"));
		// 1000 minus the 800 charged leaves 200, and the same row then prices the next level at
		// 2600.
		Assert.Equal(200, StoreInventory.GetItemBalance("currency_credit"));
		Assert.Equal("2600", Row(1).PriceText.text);
	}

	[Fact]
	public void WithoutEnoughCurrencyAPopupNamesItAndNothingIsBought()
	{
		// 99 crystals is one short of the 100 shown on row 0 of SoftCurrency.
		StoreInventory.GiveItem("currency_crystal", 99);
		OpenShop();
		Tap("SoftCurrencyButton");
		Row(0).PurchaseButton.Press();
		Frames(1);

		Assert.Equal("31 61", Object.FindObjectOfType<PopupGUI>().MessageText.text);
		Assert.Equal(99, StoreInventory.GetItemBalance("currency_crystal"));
		Assert.Equal(0, StoreInventory.GetItemBalance("currency_credit"));
		Assert.Null(Object.FindObjectOfType<PurchaseNotificationDisplayGUI>());
	}

	[Fact]
	public void AfterLeavingAndReenteringTheShopAPurchaseIsHandledOnce()
	{
		StoreInventory.GiveItem("currency_credit", 10000);
		// Each other upgrade good starts at its first level, so buying wpn_base_1 is the purchase
		// the Arsenal achievement is expected on.
		foreach (string good in new[] { "drop_magnet", "wpn_laser", "wpn_mine", "wpn_multi", "wpn_bomb", "wpn_shield", "wpn_rocket" })
			StoreInventory.GiveItem(good + "_1", 1);
		OpenShop();
		// Going to the hangar and back loads the shop a second time. The assertions then check
		// that the purchase event and the achievement each show on one log line only.
		Tap("HangarButton");
		Wait(1);
		OpenShop();
		Tap("UpgradesButton");

		string log = Logged(() => { Row(1).PurchaseButton.Press(); Frames(2); });
		// Char 10 is the newline, so each element is one logged line.
		Assert.Single(log.Split((char)10), l => l.Contains("Shop / ItemPurchase / wpn_base_1"));
		Assert.Single(log.Split((char)10), l => l.Contains("Arsenal achievement unlocked"));
	}

	[Fact]
	public void AFamePackRaisesFame()
	{
		StoreInventory.GiveItem("currency_credit", 600);
		// The pack is bought straight through the store with no scene loaded: 600 credits minus
		// its 500 leaves 100.
		StoreInventory.BuyItem("small_fame_pack");

		Assert.Equal(13, Object.FindObjectOfType<JobOwnerAccount>().Fame);
		Assert.Equal(100, StoreInventory.GetItemBalance("currency_credit"));
	}

	[Fact]
	public void TheShopIsLeftForTheHangarByButtonOrEscape()
	{
		OpenShop();
		Tap("HangarButton");
		Wait(1);
		Assert.Equal("Hangar", Application.loadedLevelName);

		OpenShop();
		// Escape comes from HostInput rather than a button, and a second is run for the hangar to
		// load.
		HostInput.PressKey(KeyCode.Escape);
		Wait(1);
		Assert.Equal("Hangar", Application.loadedLevelName);
	}

	[Fact]
	public void ALegacyShopItemGivesItsCurrencyForItsPrice()
	{
		OpenShop();
		var account = Object.FindObjectOfType<CurrencyOwnerAccount>();
		var row = Object.FindObjectOfType<ShopItemRowGUI>();
		// The first legacy prefab is priced 100, and with no crystals held its button is expected
		// to start disabled.
		row.InitializeShopItemRow(ShopItemPrefabList.GetShopItemPrefab(0));
		Frames(2);
		Assert.Equal("100", row.PurchaseButton.GetComponentInChildren<Text>().text);
		Assert.False(row.PurchaseButton.interactable);

		account.ModCurrency("currency_crystal", 150);
		// RecheckButtons refreshes the button for the new 150 crystals before it is pressed. 150
		// minus 100 leaves 50, and the item gives 500 credits.
		row.RecheckButtons();
		row.PurchaseButton.Press();

		Assert.Equal(50, account.GetCurrencyAmount("currency_crystal"));
		Assert.Equal(500, account.GetCurrencyAmount("currency_credit"));
	}

	[Fact]
	public void ALegacyUpgradeRowInitialisedWhileHiddenIsFilledInWhenShown()
	{
		OpenShop();
		// The row is inactive, hence InShop. It is initialised while hidden, shown afterwards, and
		// its price is expected two frames later.
		GameObject hidden = InShop("LegacyRows/legacyUpgradeRow");
		ShopItemRowGUI row = hidden.GetComponent<ShopItemRowGUI>();
		row.InitializeShopItemRow(ShopItemPrefabList.GetShopItemPrefab(0));
		hidden.SetActive(true);
		Frames(2);
		Assert.Equal("100", row.PurchaseButton.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void ALegacyCapacityItemIsNotOfferedForAResourceTheShipHasNoCapacityFor()
	{
		StoreInventory.GiveItem("ship_frog", 1);
		OpenShop();
		// The ship prefab list is loaded by hand, and the item asks for RED capacity, which the
		// owned frog ship is expected to lack.
		Object.Instantiate(Resources.Load("Ships/shipPrefabList"));
		ShopItem item = new GameObject("capacityItem").AddComponent<ShopItem>();
		item.RequiredCurrency = "currency_crystal";
		item.gameObject.AddComponent<ShopItemCapacityModifierExtension>().ResourceType = ResourceTypes.RED;
		Assert.False(item.CanBePurchased(Object.FindObjectOfType<CurrencyOwnerAccount>()));
	}

	[Fact]
	public void ARunEarnsCreditsForItsTimeAndScore()
	{
		Application.LoadLevel("Asteroids");
		Frames(1);
		// Score is set directly on the tracker, and three seconds of play run before the credits
		// are counted.
		Object.FindObjectOfType<SessionTrecker>().ScorePoints = 12000;
		Wait(3);
		Tap("CalculateCredits");
		Wait(2.5f);

		// 3 seconds at 3.33 credits each, and 12 for 12000 points
		Assert.Equal(22, StoreInventory.GetItemBalance("currency_credit"));
		Assert.Equal("22", Shown("Credits"));
		// The score display is expected to read 0 once the count has run.
		Assert.Equal("0", Shown("Score"));
	}
}
