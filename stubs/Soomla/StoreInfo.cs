// Stand-in for the economy SDK's catalogue (Soomla.Store.StoreInfo): the items, currencies,
// categories and upgrade chains read from the game's IStoreAssets when the store is initialised.
// Written from what the game's scripts call.
using System.Collections.Generic;

namespace Soomla.Store
{
	/// <summary>
	/// Builds the catalogue in SetStoreAssets and answers lookups from it: currencies, packs and
	/// goods go into an id map where a null item is skipped and a null or repeated id is logged and
	/// left out, and null categories are dropped. The new map, lists and upgrade chains replace the
	/// old ones before CheckReferences runs, since its Find reads the new map. Each good's chain
	/// starts at a level whose PrevItemId is empty or not among that good's levels and follows
	/// NextItemId; levels the walk misses, as with a loop or a break, are appended in catalogue
	/// order. Chain lookups return copies.
	/// </summary>
	public static class StoreInfo
	{
		static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();
		static Dictionary<string, List<UpgradeVG>> upgradeChains = new Dictionary<string, List<UpgradeVG>>();

		/// <summary>The catalogue's categories, in the catalogue's order (the catalogue's own objects).</summary>
		public static List<VirtualCategory> Categories { get; private set; } = new List<VirtualCategory>();

		/// <summary>The catalogue's currencies, in the catalogue's order.</summary>
		public static List<VirtualCurrency> Currencies { get; private set; } = new List<VirtualCurrency>();

		/// <summary>The item with this id; throws VirtualItemNotFoundException when there is none.</summary>
		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem item;
			if (itemId == null || !items.TryGetValue(itemId, out item))
			{
				throw new VirtualItemNotFoundException("itemId", itemId);
			}
			return item;
		}

		/// <summary>
		/// The upgrade levels of a good, first level first (following the NextItemId links); empty
		/// when the good has none. A new list on each call.
		/// </summary>
		public static List<UpgradeVG> GetUpgradesForVirtualGood(string goodItemId)
		{
			List<UpgradeVG> chain;
			if (goodItemId != null && upgradeChains.TryGetValue(goodItemId, out chain))
			{
				return new List<UpgradeVG>(chain);
			}
			return new List<UpgradeVG>();
		}

		/// <summary>The first upgrade level of a good, or null when it has none.</summary>
		public static UpgradeVG GetFirstUpgradeForVirtualGood(string goodItemId)
		{
			List<UpgradeVG> chain = GetUpgradesForVirtualGood(goodItemId);
			return chain.Count > 0 ? chain[0] : null;
		}

		internal static void SetStoreAssets(IStoreAssets storeAssets)
		{
			Dictionary<string, VirtualItem> newItems = new Dictionary<string, VirtualItem>();
			List<VirtualCurrency> currencies = new List<VirtualCurrency>();
			List<VirtualCategory> categories = new List<VirtualCategory>();
			List<UpgradeVG> upgrades = new List<UpgradeVG>();

			foreach (VirtualCurrency currency in storeAssets.GetCurrencies() ?? new VirtualCurrency[0])
			{
				if (AddItem(newItems, currency))
				{
					currencies.Add(currency);
				}
			}
			foreach (VirtualCurrencyPack pack in storeAssets.GetCurrencyPacks() ?? new VirtualCurrencyPack[0])
			{
				AddItem(newItems, pack);
			}
			foreach (VirtualGood good in storeAssets.GetGoods() ?? new VirtualGood[0])
			{
				if (AddItem(newItems, good) && good is UpgradeVG)
				{
					upgrades.Add((UpgradeVG)good);
				}
			}
			foreach (VirtualCategory category in storeAssets.GetCategories() ?? new VirtualCategory[0])
			{
				if (category != null)
				{
					categories.Add(category);
				}
			}

			items = newItems;
			Currencies = currencies;
			Categories = categories;
			upgradeChains = BuildUpgradeChains(upgrades);
			CheckReferences(categories);
		}

		static bool AddItem(Dictionary<string, VirtualItem> newItems, VirtualItem item)
		{
			if (item == null)
			{
				return false;
			}
			if (item.ItemId == null || newItems.ContainsKey(item.ItemId))
			{
				UnityEngine.Debug.LogWarning("Store: item id " + (item.ItemId ?? "null") + " is not unique in the catalogue; the later item is left out");
				return false;
			}
			newItems.Add(item.ItemId, item);
			return true;
		}

		// Each good's levels in chain order: from the level without a previous level along NextItemId.
		static Dictionary<string, List<UpgradeVG>> BuildUpgradeChains(List<UpgradeVG> upgrades)
		{
			Dictionary<string, List<UpgradeVG>> byGood = new Dictionary<string, List<UpgradeVG>>();
			foreach (UpgradeVG upgrade in upgrades)
			{
				string goodId = upgrade.GoodItemId ?? string.Empty;
				if (!byGood.ContainsKey(goodId))
				{
					byGood[goodId] = new List<UpgradeVG>();
				}
				byGood[goodId].Add(upgrade);
			}

			Dictionary<string, List<UpgradeVG>> chains = new Dictionary<string, List<UpgradeVG>>();
			foreach (KeyValuePair<string, List<UpgradeVG>> entry in byGood)
			{
				Dictionary<string, UpgradeVG> byId = new Dictionary<string, UpgradeVG>();
				foreach (UpgradeVG upgrade in entry.Value)
				{
					byId[upgrade.ItemId] = upgrade;
				}

				List<UpgradeVG> chain = new List<UpgradeVG>();
				UpgradeVG current = entry.Value.Find(u => string.IsNullOrEmpty(u.PrevItemId) || !byId.ContainsKey(u.PrevItemId));
				while (current != null && !chain.Contains(current))
				{
					chain.Add(current);
					UpgradeVG next;
					current = !string.IsNullOrEmpty(current.NextItemId) && byId.TryGetValue(current.NextItemId, out next) ? next : null;
				}
				if (chain.Count != entry.Value.Count)
				{
					UnityEngine.Debug.LogWarning("Store: the upgrade links of " + entry.Key + " do not form one chain; unlinked levels are put last");
					foreach (UpgradeVG upgrade in entry.Value)
					{
						if (!chain.Contains(upgrade))
						{
							chain.Add(upgrade);
						}
					}
				}
				chains[entry.Key] = chain;
			}
			return chains;
		}

		static void CheckReferences(List<VirtualCategory> categories)
		{
			foreach (VirtualItem item in items.Values)
			{
				VirtualCurrencyPack pack = item as VirtualCurrencyPack;
				if (pack != null && !(Find(pack.CurrencyItemId) is VirtualCurrency))
				{
					UnityEngine.Debug.LogWarning("Store: pack " + pack.ItemId + " names currency " + pack.CurrencyItemId + ", which is not a currency of the catalogue");
				}
				UpgradeVG upgrade = item as UpgradeVG;
				if (upgrade != null && !(Find(upgrade.GoodItemId) is VirtualGood))
				{
					UnityEngine.Debug.LogWarning("Store: upgrade " + upgrade.ItemId + " names good " + upgrade.GoodItemId + ", which is not a good of the catalogue");
				}
				PurchasableVirtualItem purchasable = item as PurchasableVirtualItem;
				PurchaseWithVirtualItem price = purchasable == null ? null : purchasable.PurchaseType as PurchaseWithVirtualItem;
				if (price != null && Find(price.TargetItemId) == null)
				{
					UnityEngine.Debug.LogWarning("Store: " + item.ItemId + " is priced in " + price.TargetItemId + ", which is not in the catalogue");
				}
			}
			foreach (VirtualCategory category in categories)
			{
				foreach (string id in category.GoodItemIds)
				{
					if (Find(id) == null)
					{
						UnityEngine.Debug.LogWarning("Store: category " + category.Name + " lists " + id + ", which is not in the catalogue");
					}
				}
			}
		}

		static VirtualItem Find(string itemId)
		{
			VirtualItem item;
			return itemId != null && items.TryGetValue(itemId, out item) ? item : null;
		}
	}
}
