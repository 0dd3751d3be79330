// Stand-in for the economy SDK's catalogue interface (Soomla.Store.IStoreAssets): what the game's
// catalogue class hands to the store when it is initialised. Written from what the game implements.
namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}
}
