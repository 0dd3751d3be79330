// Stand-in for the economy SDK's store items (Soomla.Store): currencies, currency packs, goods
// (lifetime, single-use, upgrades) and categories, with their give/take/balance and purchase
// behaviour. Written from what the game's scripts call and from the game's own item subclass.
using System.Collections.Generic;

namespace Soomla.Store
{
	/// <summary>Anything the store keeps a balance of, known by its item id.</summary>
	public abstract class VirtualItem
	{
		public readonly string Name;
		public readonly string Description;
		public readonly string ItemId;

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}

		protected VirtualItem(JSONObject jsonItem)
		{
			Name = StringField(jsonItem, "name");
			Description = StringField(jsonItem, "description");
			ItemId = StringField(jsonItem, "itemId");
		}

		/// <summary>The item id.</summary>
		public string ID
		{
			get { return ItemId; }
		}

		public virtual JSONObject toJSONObject()
		{
			JSONObject json = new JSONObject();
			json.AddField("itemId", ItemId);
			json.AddField("name", Name);
			json.AddField("description", Description);
			return json;
		}

		/// <summary>Gives <paramref name="amount"/> and raises the balance event.</summary>
		public int Give(int amount)
		{
			return Give(amount, true);
		}

		/// <summary>Gives <paramref name="amount"/>; returns the balance after it.</summary>
		public abstract int Give(int amount, bool notify);

		/// <summary>Takes <paramref name="amount"/> (a balance never goes below 0); returns the balance after it.</summary>
		public abstract int Take(int amount, bool notify);

		public abstract int GetBalance();

		internal static string StringField(JSONObject json, string name)
		{
			JSONObject value = json[name];
			return value == null ? null : value.str;
		}

		internal static int IntField(JSONObject json, string name)
		{
			JSONObject value = json[name];
			return value == null ? 0 : (int)value.Number;
		}
	}

	/// <summary>An item that can be bought, and how it is paid for.</summary>
	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public readonly PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}

		protected PurchasableVirtualItem(JSONObject jsonItem)
			: base(jsonItem)
		{
			PurchaseType = PurchaseType.FromJSONObject(jsonItem["purchase"]);
		}

		public override JSONObject toJSONObject()
		{
			JSONObject json = base.toJSONObject();
			json.AddField("purchase", PurchaseType == null ? null : PurchaseType.ToJSONObject());
			return json;
		}

		/// <summary>Whether the buyer can pay the price (always true for a market price).</summary>
		public bool CanAfford()
		{
			return PurchaseType.CanAfford();
		}

		/// <summary>Whether this item may be bought now, apart from paying for it.</summary>
		protected abstract bool canBuy();

		/// <summary>
		/// Buys one: refused with a log line when canBuy() says no; a price in a virtual item that
		/// cannot be paid throws InsufficientFundsException; a market price goes to billing.
		/// </summary>
		public void Buy(string payload)
		{
			if (!canBuy())
			{
				UnityEngine.Debug.LogWarning("Store: " + ItemId + " cannot be bought now");
				return;
			}
			PurchaseType.Buy(this, payload);
		}
	}

	/// <summary>A good: its balance is kept by the store.</summary>
	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		protected VirtualGood(JSONObject jsonItem)
			: base(jsonItem)
		{
		}

		public override int Give(int amount, bool notify)
		{
			return VirtualGoodsStorage.Add(this, amount, notify);
		}

		public override int Take(int amount, bool notify)
		{
			return VirtualGoodsStorage.Remove(this, amount, notify);
		}

		public override int GetBalance()
		{
			return VirtualGoodsStorage.GetBalance(this);
		}
	}

	/// <summary>A good owned once: its balance is 0 or 1, and it can be bought only while not owned.</summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		protected override bool canBuy()
		{
			return GetBalance() < 1;
		}
	}

	/// <summary>A good that can be bought any number of times.</summary>
	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		protected override bool canBuy()
		{
			return true;
		}
	}

	/// <summary>
	/// One level of the upgrade chain of the good GoodItemId, linked to its neighbours by
	/// PrevItemId and NextItemId. Giving it makes it the good's current level; its balance is 1 while
	/// the good's level is at or above it. It can be bought only while the good is owned and it is
	/// the next level.
	/// </summary>
	public class UpgradeVG : LifetimeVG
	{
		public readonly string GoodItemId;
		public readonly string NextItemId;
		public readonly string PrevItemId;

		public UpgradeVG(string goodItemId, string nextItemId, string prevItemId, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			GoodItemId = goodItemId;
			NextItemId = nextItemId;
			PrevItemId = prevItemId;
		}

		public override JSONObject toJSONObject()
		{
			JSONObject json = base.toJSONObject();
			json.AddField("goodItemId", GoodItemId);
			json.AddField("nextItemId", NextItemId);
			json.AddField("prevItemId", PrevItemId);
			return json;
		}

		protected override bool canBuy()
		{
			VirtualGood good = StoreInfo.GetItemByItemId(GoodItemId) as VirtualGood;
			if (good == null || good.GetBalance() < 1)
			{
				UnityEngine.Debug.LogWarning("Store: upgrade " + ItemId + " needs " + GoodItemId + " to be owned");
				return false;
			}

			List<UpgradeVG> chain = StoreInfo.GetUpgradesForVirtualGood(GoodItemId);
			int level = VirtualGoodsStorage.GetUpgradeLevel(good);
			if (level >= chain.Count || chain[level] != this)
			{
				UnityEngine.Debug.LogWarning("Store: upgrade " + ItemId + " is not the next level of " + GoodItemId + " (now at level " + level + ")");
				return false;
			}
			return true;
		}
	}

	/// <summary>A currency: its balance is kept by the store.</summary>
	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId)
			: base(name, description, itemId)
		{
		}

		public override int Give(int amount, bool notify)
		{
			return VirtualCurrencyStorage.Add(this, amount, notify);
		}

		public override int Take(int amount, bool notify)
		{
			return VirtualCurrencyStorage.Remove(this, amount, notify);
		}

		public override int GetBalance()
		{
			return VirtualCurrencyStorage.GetBalance(this);
		}
	}

	/// <summary>
	/// A pack of CurrencyAmount of the currency CurrencyItemId. It keeps no balance of its own:
	/// giving or taking one gives or takes that much currency.
	/// </summary>
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public readonly int CurrencyAmount;
		public readonly string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}

		public override JSONObject toJSONObject()
		{
			JSONObject json = base.toJSONObject();
			json.AddField("currencyAmount", CurrencyAmount);
			json.AddField("currencyItemId", CurrencyItemId);
			return json;
		}

		/// <summary>Gives amount × CurrencyAmount of the currency; returns the currency's balance.</summary>
		public override int Give(int amount, bool notify)
		{
			return StoreInfo.GetItemByItemId(CurrencyItemId).Give(amount * CurrencyAmount, notify);
		}

		/// <summary>Takes amount × CurrencyAmount of the currency; returns the currency's balance.</summary>
		public override int Take(int amount, bool notify)
		{
			return StoreInfo.GetItemByItemId(CurrencyItemId).Take(amount * CurrencyAmount, notify);
		}

		/// <summary>A pack holds no balance: always 0.</summary>
		public override int GetBalance()
		{
			return 0;
		}

		protected override bool canBuy()
		{
			return true;
		}
	}

	/// <summary>A named group of item ids, as the catalogue lists them.</summary>
	public class VirtualCategory
	{
		public readonly string Name;

		/// <summary>The catalogue's own list: changes to it change the category.</summary>
		public readonly List<string> GoodItemIds;

		public VirtualCategory(string name, List<string> goodItemIds)
		{
			Name = name;
			GoodItemIds = goodItemIds ?? new List<string>();
		}
	}
}
