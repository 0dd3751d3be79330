// Stand-in for the economy SDK's storage (Soomla.Store): the balances of currencies and goods and the
// upgrade level of each good, kept in the file store.json under the data folder
// (UnityEngine.Application.persistentDataPath), read when the store is initialised and written on
// every change. Written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Soomla.Store
{
	/// <summary>Currency balances.</summary>
	public static class VirtualCurrencyStorage
	{
		public static int GetBalance(VirtualItem item)
		{
			return StoreStorage.GetBalance(item.ItemId);
		}

		/// <summary>Adds to the balance and, with notify, raises OnCurrencyBalanceChanged; returns the balance.</summary>
		public static int Add(VirtualItem item, int amount, bool notify = true)
		{
			return Change(item, amount, notify);
		}

		internal static int Remove(VirtualItem item, int amount, bool notify)
		{
			return Change(item, -amount, notify);
		}

		static int Change(VirtualItem item, int delta, bool notify)
		{
			int before = GetBalance(item);
			int after = StoreStorage.ClampedSum(item.ItemId, before, delta);
			StoreStorage.SetBalance(item.ItemId, after);

			VirtualCurrency currency = item as VirtualCurrency;
			if (notify && currency != null)
			{
				StoreEvents.RaiseCurrencyBalanceChanged(currency, after, after - before);
			}
			return after;
		}
	}

	/// <summary>
	/// Goods balances and upgrade levels. A lifetime good's balance stays within 0 and 1. An upgrade
	/// keeps no balance of its own: adding one makes it its good's current level, removing it drops
	/// the good to the level below it, and its balance is 1 while the good's level is at or above it.
	/// </summary>
	public static class VirtualGoodsStorage
	{
		internal static int GetBalance(VirtualItem item)
		{
			UpgradeVG upgrade = item as UpgradeVG;
			if (upgrade != null)
			{
				VirtualGood good = GoodOf(upgrade);
				return good != null && GetUpgradeLevel(good) >= LevelOf(upgrade) ? 1 : 0;
			}
			return StoreStorage.GetBalance(item.ItemId);
		}

		/// <summary>Adds to the balance and, with notify, raises OnGoodBalanceChanged (OnGoodUpgrade for an upgrade); returns the balance.</summary>
		public static int Add(VirtualItem item, int amount, bool notify = true)
		{
			UpgradeVG upgrade = item as UpgradeVG;
			if (upgrade != null)
			{
				if (amount > 0)
				{
					SetUpgradeLevel(GoodOf(upgrade), LevelOf(upgrade), notify);
				}
				return GetBalance(upgrade);
			}
			return Change(item, amount, notify);
		}

		internal static int Remove(VirtualItem item, int amount, bool notify)
		{
			UpgradeVG upgrade = item as UpgradeVG;
			if (upgrade != null)
			{
				VirtualGood good = GoodOf(upgrade);
				if (amount > 0 && GetBalance(upgrade) > 0)
				{
					SetUpgradeLevel(good, LevelOf(upgrade) - 1, notify);
				}
				return GetBalance(upgrade);
			}
			return Change(item, -amount, notify);
		}

		/// <summary>The good's level: 0 with no upgrade, else the position of its current upgrade in the chain.</summary>
		internal static int GetUpgradeLevel(VirtualGood good)
		{
			int count = StoreInfo.GetUpgradesForVirtualGood(good.ItemId).Count;
			return Math.Min(StoreStorage.GetUpgradeLevel(good.ItemId), count);
		}

		static int Change(VirtualItem item, int delta, bool notify)
		{
			int before = GetBalance(item);
			int after = StoreStorage.ClampedSum(item.ItemId, before, delta);
			if (item is LifetimeVG && after > 1)
			{
				after = 1;
			}
			StoreStorage.SetBalance(item.ItemId, after);

			VirtualGood good = item as VirtualGood;
			if (notify && good != null)
			{
				StoreEvents.RaiseGoodBalanceChanged(good, after, after - before);
			}
			return after;
		}

		static void SetUpgradeLevel(VirtualGood good, int level, bool notify)
		{
			if (good == null || level < 0)
			{
				return;
			}
			StoreStorage.SetUpgradeLevel(good.ItemId, level);

			if (notify)
			{
				List<UpgradeVG> chain = StoreInfo.GetUpgradesForVirtualGood(good.ItemId);
				StoreEvents.RaiseGoodUpgrade(good, level > 0 && level <= chain.Count ? chain[level - 1] : null);
			}
		}

		static VirtualGood GoodOf(UpgradeVG upgrade)
		{
			VirtualGood good = StoreInfo.GetItemByItemId(upgrade.GoodItemId) as VirtualGood;
			if (good == null)
			{
				UnityEngine.Debug.LogError("Store: upgrade " + upgrade.ItemId + " names " + upgrade.GoodItemId + ", which is not a good");
			}
			return good;
		}

		// 1 for the first level of the chain, 2 for the second, ...
		static int LevelOf(UpgradeVG upgrade)
		{
			return StoreInfo.GetUpgradesForVirtualGood(upgrade.GoodItemId).IndexOf(upgrade) + 1;
		}
	}

	/// <summary>The store's data file: { "balances": { itemId: n }, "upgradeLevels": { goodItemId: level } }.</summary>
	internal static class StoreStorage
	{
		internal const string FileName = "store.json";

		sealed class Data
		{
			public Dictionary<string, int> balances { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, int> upgradeLevels { get; set; } = new Dictionary<string, int>();
		}

		static string path;
		static Data data = new Data();

		internal static string FilePath
		{
			get { return path; }
		}

		internal static void Load(string dataFolder)
		{
			path = Path.Combine(string.IsNullOrEmpty(dataFolder) ? "." : dataFolder, FileName);
			data = new Data();
			if (!File.Exists(path))
			{
				return;
			}
			try
			{
				Data read = JsonSerializer.Deserialize<Data>(File.ReadAllText(path));
				if (read != null)
				{
					data.balances = read.balances ?? new Dictionary<string, int>();
					data.upgradeLevels = read.upgradeLevels ?? new Dictionary<string, int>();
				}
			}
			catch (Exception e) when (e is JsonException || e is IOException)
			{
				// The unreadable file is kept beside, as the next change writes a new one.
				File.Copy(path, path + ".unreadable", true);
				UnityEngine.Debug.LogError("Store: cannot read " + path + " (" + e.Message + "); starting with empty balances, the file is kept as " + FileName + ".unreadable");
			}
		}

		internal static int GetBalance(string itemId)
		{
			int balance;
			return data.balances.TryGetValue(itemId, out balance) ? balance : 0;
		}

		internal static void SetBalance(string itemId, int balance)
		{
			data.balances[itemId] = balance;
			Save();
		}

		internal static int GetUpgradeLevel(string goodItemId)
		{
			int level;
			return data.upgradeLevels.TryGetValue(goodItemId, out level) ? level : 0;
		}

		internal static void SetUpgradeLevel(string goodItemId, int level)
		{
			data.upgradeLevels[goodItemId] = level;
			Save();
		}

		// before + delta, kept within 0 and int.MaxValue.
		internal static int ClampedSum(string itemId, int before, int delta)
		{
			long sum = (long)before + delta;
			if (sum < 0)
			{
				UnityEngine.Debug.LogWarning("Store: taking " + (-delta) + " " + itemId + " from a balance of " + before + "; the balance stays at 0");
				return 0;
			}
			return (int)Math.Min(sum, int.MaxValue);
		}

		static void Save()
		{
			if (path == null)
			{
				return;
			}
			string folder = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(folder);
			string temporary = path + ".tmp";
			File.WriteAllText(temporary, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
			File.Move(temporary, path, true);
		}
	}
}
