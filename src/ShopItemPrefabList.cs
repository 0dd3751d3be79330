using UnityEngine;

/// <summary>
/// Shop item prefab list.
/// Stores all instances of level prefabs that can be loaded.
/// </summary>
[AddComponentMenu("Scripts/Shop/Shop Item Prefab List")]
public class ShopItemPrefabList : BasePrefabList<ShopItem>
{	
	public static ShopItem GetShopItemPrefab(int ShopItemPrefabID)
	{
		return GetPrefab(ShopItemPrefabID, GetResourcePath());
	}
	
	/// <summary>
	/// Linear search by Name; returns the first match, or null when none matches.
	/// </summary>
	public static ShopItem GetShopItemPrefab(string ShopItemName)
	{
		ShopItem[] Prefabs = GetPrefabList(GetResourcePath());
		
		foreach (ShopItem CurrentShopItem in Prefabs)
		{
			if (CurrentShopItem.Name == ShopItemName)
				return CurrentShopItem;
		}
		
		return null;
	}
	
	private static string GetResourcePath()
	{
		return "Shop/shopItemPrefabList";
	}
	
	public static int PrefabListLength
	{
		get
		{
			return GetPrefabListLength(GetResourcePath());
		}
	}
}
