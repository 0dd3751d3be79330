// Stand-in for the economy SDK's store entry point (Soomla.Store.SoomlaStore): initialising reads the
// game's catalogue (IStoreAssets) and the saved balances. It also holds the billing stand-in's
// switch, which only a test's own call may turn on. Written from what the game's scripts call.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		/// <summary>
		/// Billing stand-in: false (always, unless a test sets it) makes every market purchase answer
		/// unpaid; true makes it pay and give the item.
		/// </summary>
		internal static bool MarketPurchasesPay;

		/// <summary>
		/// Reads the catalogue from <paramref name="storeAssets"/> and the balances and upgrade levels
		/// from store.json in UnityEngine.Application.persistentDataPath. Calling it again reloads both.
		/// </summary>
		public static void Initialize(IStoreAssets storeAssets)
		{
			if (storeAssets == null)
			{
				throw new System.ArgumentNullException("storeAssets");
			}
			StoreInfo.SetStoreAssets(storeAssets);
			StoreStorage.Load(UnityEngine.Application.persistentDataPath);
			UnityEngine.Debug.Log("Store: initialised catalogue version " + storeAssets.GetVersion() + " with " + StoreInfo.Currencies.Count
				+ " currencies and " + StoreInfo.Categories.Count + " categories; balances in " + StoreStorage.FilePath);
		}
	}
}
