// Stand-in for the economy SDK's purchase types (Soomla.Store): paying with a virtual item (a
// currency) and paying on the market, whose billing here is a stand-in that answers unpaid unless a
// test turns payment on. Written from what the game's scripts call.
using System.Globalization;

namespace Soomla.Store
{
	/// <summary>How a purchasable item is paid for.</summary>
	public abstract class PurchaseType
	{
		internal abstract bool CanAfford();

		/// <summary>Charges for <paramref name="item"/> and gives it, or refuses.</summary>
		internal abstract void Buy(PurchasableVirtualItem item, string payload);

		internal abstract JSONObject ToJSONObject();

		internal static PurchaseType FromJSONObject(JSONObject json)
		{
			if (json == null)
			{
				return null;
			}
			if (json["type"] != null && json["type"].str == "market")
			{
				return new PurchaseWithMarket(json["productId"].str, json["price"].Number);
			}
			return new PurchaseWithVirtualItem(json["itemId"].str, (int)json["amount"].Number);
		}
	}

	/// <summary>Paid with Amount of the virtual item TargetItemId (a currency).</summary>
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public readonly string TargetItemId;
		public readonly int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}

		internal override bool CanAfford()
		{
			return StoreInfo.GetItemByItemId(TargetItemId).GetBalance() >= Amount;
		}

		internal override void Buy(PurchasableVirtualItem item, string payload)
		{
			VirtualItem target = StoreInfo.GetItemByItemId(TargetItemId);
			int balance = target.GetBalance();
			if (balance < Amount)
			{
				UnityEngine.Debug.LogWarning("Store: cannot buy " + item.ItemId + ": it costs " + Amount + " " + TargetItemId + ", the balance is " + balance);
				throw new InsufficientFundsException(TargetItemId);
			}

			target.Take(Amount, true);
			item.Give(1, true);
			StoreEvents.RaiseItemPurchased(item, payload);
		}

		internal override JSONObject ToJSONObject()
		{
			JSONObject json = new JSONObject();
			json.AddField("type", "virtualItem");
			json.AddField("itemId", TargetItemId);
			json.AddField("amount", Amount);
			return json;
		}
	}

	/// <summary>
	/// Paid with real money on the market. Billing is a stand-in: unless a test has turned payment on
	/// (SoomlaStore.MarketPurchasesPay), the purchase answers unpaid: nothing is given or charged and
	/// OnMarketPurchaseCancelled is raised.
	/// </summary>
	public class PurchaseWithMarket : PurchaseType
	{
		public readonly MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price)
		{
			MarketItem = new MarketItem(productId, price);
		}

		internal override bool CanAfford()
		{
			// Whether real money can be paid is the market's answer, given at purchase time.
			return true;
		}

		internal override void Buy(PurchasableVirtualItem item, string payload)
		{
			if (!SoomlaStore.MarketPurchasesPay)
			{
				UnityEngine.Debug.Log("Store: market purchase of " + item.ItemId + " (product " + MarketItem.ProductId + ") was not paid; nothing given");
				StoreEvents.RaiseMarketPurchaseCancelled(item);
				return;
			}

			UnityEngine.Debug.Log("Store: market purchase of " + item.ItemId + " (product " + MarketItem.ProductId + ") paid");
			item.Give(1, true);
			StoreEvents.RaiseItemPurchased(item, payload);
		}

		internal override JSONObject ToJSONObject()
		{
			JSONObject json = new JSONObject();
			json.AddField("type", "market");
			json.AddField("productId", MarketItem.ProductId);
			json.AddField("price", MarketItem.Price);
			return json;
		}
	}

	/// <summary>A market product: its id, its catalogue price and the price text shown to the player.</summary>
	public class MarketItem
	{
		public readonly string ProductId;
		public readonly double Price;

		/// <summary>
		/// The price as the player sees it. There is no market to ask for a local price, so it is the
		/// catalogue price written as dollars, e.g. "$4.99".
		/// </summary>
		public readonly string MarketPriceAndCurrency;

		internal MarketItem(string productId, double price)
		{
			ProductId = productId;
			Price = price;
			MarketPriceAndCurrency = "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
		}
	}
}
