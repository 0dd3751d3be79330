// Stand-in for the economy SDK's inventory (Soomla.Store.StoreInventory): balances, gives, takes,
// purchases and upgrades by item id, on top of the catalogue and the storage. Written from what the
// game's scripts call.
namespace Soomla.Store
{
	public static class StoreInventory
	{
		/// <summary>The balance of the item (0 for a currency pack; 0 or 1 for an upgrade level).</summary>
		public static int GetItemBalance(string itemId)
		{
			return StoreInfo.GetItemByItemId(itemId).GetBalance();
		}

		/// <summary>Gives the item for free (a pack gives its currency).</summary>
		public static void GiveItem(string itemId, int amount)
		{
			StoreInfo.GetItemByItemId(itemId).Give(amount, true);
		}

		/// <summary>Takes the item; a balance never goes below 0.</summary>
		public static void TakeItem(string itemId, int amount)
		{
			StoreInfo.GetItemByItemId(itemId).Take(amount, true);
		}

		/// <summary>
		/// Buys one of the item: see PurchasableVirtualItem.Buy (a price in a currency that cannot be
		/// paid throws InsufficientFundsException; a market price answers unpaid).
		/// </summary>
		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = Purchasable(itemId);
			if (item != null)
			{
				item.Buy(string.Empty);
			}
		}

		/// <summary>Whether the price of the item can be paid now (always true for a market price).</summary>
		public static bool CanAfford(string itemId)
		{
			PurchasableVirtualItem item = Purchasable(itemId);
			return item != null && item.CanAfford();
		}

		/// <summary>Buys the good's next upgrade level; at the highest level nothing happens.</summary>
		public static void UpgradeGood(string goodItemId)
		{
			VirtualGood good = StoreInfo.GetItemByItemId(goodItemId) as VirtualGood;
			if (good == null)
			{
				UnityEngine.Debug.LogError("Store: " + goodItemId + " is not a good and has no upgrades");
				return;
			}

			System.Collections.Generic.List<UpgradeVG> chain = StoreInfo.GetUpgradesForVirtualGood(goodItemId);
			int level = VirtualGoodsStorage.GetUpgradeLevel(good);
			if (level >= chain.Count)
			{
				UnityEngine.Debug.LogWarning("Store: " + goodItemId + " has no upgrade above level " + level);
				return;
			}
			chain[level].Buy(string.Empty);
		}

		/// <summary>The good's upgrade level: 0 with no upgrade, n when its n-th upgrade is current.</summary>
		public static int GetGoodUpgradeLevel(string goodItemId)
		{
			VirtualGood good = StoreInfo.GetItemByItemId(goodItemId) as VirtualGood;
			return good == null ? 0 : VirtualGoodsStorage.GetUpgradeLevel(good);
		}

		// The three Refresh calls tell the inventory that the storage was changed directly. This
		// inventory keeps no copy of its own (it reads the storage on every call), and the storage has
		// already raised the matching event, so there is nothing left to do.

		public static void RefreshOnGoodUpgrade(VirtualGood good, UpgradeVG upgradeVG)
		{
		}

		public static void RefreshOnGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
		{
		}

		public static void RefreshOnCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
		{
		}

		static PurchasableVirtualItem Purchasable(string itemId)
		{
			PurchasableVirtualItem item = StoreInfo.GetItemByItemId(itemId) as PurchasableVirtualItem;
			if (item == null)
			{
				UnityEngine.Debug.LogError("Store: " + itemId + " cannot be bought");
			}
			return item;
		}
	}
}
