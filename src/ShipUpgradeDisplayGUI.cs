using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;

[AddComponentMenu("Scripts/GUI/Inspect/Ship Upgrade Display GUI")]
public class ShipUpgradeDisplayGUI : MonoBehaviour
{
	public GameObject ResourceRow;
	public RectTransform RowClientArea;

	public void InitializeShipUpgradeDisplay()
	{
		StartCoroutine(SetupRows());
	}

	private IEnumerator SetupRows()
	{
		// Waits a frame so the client area's layout is settled before rows are built and measured.
		yield return new WaitForEndOfFrame();

		List<string> categoryItems = ShopManager.GetItemsIDsInCategory("Upgrades");
		
		for(int i = 0; i < categoryItems.Count; i++)
		{
			UpgradeVG upgrade = StoreInfo.GetItemByItemId(categoryItems[i]) as UpgradeVG;

			// Items in the category that are not upgrades are skipped without a row.
			if(upgrade == null)
				continue;

			GameObject row = Instantiate(ResourceRow) as GameObject;
			row.transform.SetParent(RowClientArea, false);

			ShipUpgradeRowGUI rowGUI = row.GetComponent<ShipUpgradeRowGUI>();
			if(rowGUI != null)
			{	
				rowGUI.InitializeRow(upgrade);
			}
		}

		// The following is just more GUI cosmetics. Smaller panel name tabs.
		int smallestFontSize = int.MaxValue;
		// Each row's best-fit size is only known after its text has been laid out, so the new rows
		// are measured a frame later.
		yield return new WaitForEndOfFrame();
		ShipUpgradeRowGUI[] rows = RowClientArea.GetComponentsInChildren<ShipUpgradeRowGUI>();
		
		// Find the smallest fontsize used among the rows.
		foreach(ShipUpgradeRowGUI row in rows)
		{
			int fontSize = row.NameText.TextComponent.cachedTextGeneratorForLayout.fontSizeUsedForBestFit;
			smallestFontSize = Mathf.Min(smallestFontSize, fontSize);
		}
		
		//Set all the rows to the same font size. 
		foreach(ShipUpgradeRowGUI row in rows)
		{
			// Best fit is turned off so the fixed size sticks; otherwise each row would shrink its
			// own text again.
			row.NameText.TextComponent.resizeTextForBestFit = false;
			row.NameText.TextComponent.fontSize = smallestFontSize;
		}
	}
}
