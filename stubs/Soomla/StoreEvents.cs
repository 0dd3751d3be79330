// Stand-in for the economy SDK's store events (Soomla.Store.StoreEvents): static events the game
// subscribes to, raised by the store when balances, upgrade levels and purchases change. Written from
// the handlers the game's scripts attach.
using System;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		/// <summary>A currency's balance changed: (currency, balance now, amount added; negative when taken).</summary>
		public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;

		/// <summary>A good's balance changed: (good, balance now, amount added; negative when taken).</summary>
		public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;

		/// <summary>A good's upgrade level changed: (good, its current upgrade; null at level 0).</summary>
		public static event Action<VirtualGood, UpgradeVG> OnGoodUpgrade;

		/// <summary>An item was bought and given: (item, payload).</summary>
		public static event Action<PurchasableVirtualItem, string> OnItemPurchased;

		/// <summary>A market purchase ended unpaid: nothing was given or charged.</summary>
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;

		internal static void RaiseCurrencyBalanceChanged(VirtualCurrency currency, int balance, int amountAdded)
		{
			Action<VirtualCurrency, int, int> handlers = OnCurrencyBalanceChanged;
			if (handlers != null) handlers(currency, balance, amountAdded);
		}

		internal static void RaiseGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
		{
			Action<VirtualGood, int, int> handlers = OnGoodBalanceChanged;
			if (handlers != null) handlers(good, balance, amountAdded);
		}

		internal static void RaiseGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade)
		{
			Action<VirtualGood, UpgradeVG> handlers = OnGoodUpgrade;
			if (handlers != null) handlers(good, currentUpgrade);
		}

		internal static void RaiseItemPurchased(PurchasableVirtualItem item, string payload)
		{
			Action<PurchasableVirtualItem, string> handlers = OnItemPurchased;
			if (handlers != null) handlers(item, payload);
		}

		internal static void RaiseMarketPurchaseCancelled(PurchasableVirtualItem item)
		{
			Action<PurchasableVirtualItem> handlers = OnMarketPurchaseCancelled;
			if (handlers != null) handlers(item);
		}
	}
}
