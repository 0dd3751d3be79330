/*
 * A shop page variant with a row prefab field; its initialization hook is empty.
 */
using UnityEngine;

[AddComponentMenu("Scripts/GUI/Shop/Page/Item Shop Page GUI")]
public class ItemShopPageGUI : ShopPageGUI {
	public GameObject ShopItemRowPrefab;
	
	protected override void OnInitializeShopPage() {
		
	}
}
