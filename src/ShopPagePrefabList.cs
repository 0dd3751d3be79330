using UnityEngine;

/// <summary>
/// Shop page prefab list.
/// Stores all instances of level prefabs that can be loaded.
/// </summary>
[AddComponentMenu("Scripts/Shop/Shop Page Prefab List")]
public class ShopPagePrefabList : BasePrefabList<ShopPage>
{	
	public static ShopPage GetShopPagePrefab(int ShopPagePrefabID)
	{
		return GetPrefab(ShopPagePrefabID, GetResourcePath());
	}
	
	private static string GetResourcePath()
	{
		return "Shop/shopPagePrefabList";
	}
	
	public static int PrefabListLength
	{
		get
		{
			return GetPrefabListLength(GetResourcePath());
		}
	}
}
