/*
 * Fills one upgrade row with the localized name, the current and maximum level, and an icon. For
 * an owned level it also shows the weapon's cost, production and damage. If the level is zero or
 * the weapon data is not found, the row's button is disabled and its info icon hidden.
 * OnToggleButtonPressed swaps the base and additional panels.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Inspect/Ship Upgrade Row GUI")]
public class ShipUpgradeRowGUI : MonoBehaviour 
{
	private UpgradeVG _Upgrade;

	public GameObject BasePanel;
	public GameObject AdditionalsPanel;

	public Image UpgradeIcon;
	public LocalizedLabelGUI NameText;
	public Text UpgradeText;

	public Text UsedText;
	public Image UsedIcon;
	public Text GeneratedText;
	public Image GeneratedIcon;
	public Text DamageText;

	public void InitializeRow(UpgradeVG RepresentedUpgrade)
	{
		_Upgrade = RepresentedUpgrade;
		StartCoroutine(SetRow());
	}

	private IEnumerator SetRow()
	{
		VirtualItem baseItem = StoreInfo.GetItemByItemId(_Upgrade.GoodItemId);
		// The item's name is parsed as an integer localization key.
		NameText.SetLocalization(int.Parse(baseItem.Name));

		int currentLevel = 0;
		int maxLevel = StoreInfo.GetUpgradesForVirtualGood(_Upgrade.GoodItemId).Count;
		currentLevel = StoreInventory.GetGoodUpgradeLevel(_Upgrade.GoodItemId);
		UpgradeText.text = currentLevel + "  /  " + maxLevel;

		yield return new WaitForEndOfFrame();

		// Icons are looked up by lower-cased item id, and a missing one leaves the current sprite.
		Sprite icon = Resources.Load<Sprite>("Icons/StoreItems/" + _Upgrade.GoodItemId.ToLower());
		if(icon != null)
		{
			UpgradeIcon.sprite = icon;
		}


		if(currentLevel > 0)
		{
			UpgradeableWeapon upgradeableWeapon = UpgradeableWeaponPrefabList.GetUpgradeableWeaponPrefab(_Upgrade.GoodItemId);

			if(upgradeableWeapon != null)
			{
				// Levels start at 1 while the list starts at 0, so level 2 reads index 1.
				GameObject weaponObj = upgradeableWeapon.WeaponLevels[currentLevel-1];
				Weapon weapon = weaponObj.GetComponent<Weapon>();
				DamageFunctionality damFunc = weaponObj.GetComponent<DamageFunctionality>();

				if(weapon != null && damFunc != null)
				{
					UsedText.text = weapon.UsageCost.Amount.ToString();
					
					// A cost below one hides the cost icon.
					if(weapon.UsageCost.Amount < 1)
					{
						UsedIcon.enabled = false;
					}
					else
					{
						UsedIcon.enabled = true;
						UsedIcon.sprite = Resources.Load<Sprite>("Icons/Resource/" + weapon.UsageCost.ResourceType.ToString().ToLower() + "_sign");
					}
					
					GeneratedText.text = damFunc.ProductionPacket.Amount.ToString();
					GeneratedIcon.sprite = Resources.Load<Sprite>("Icons/Resource/" + damFunc.ProductionPacket.ResourceType.ToString().ToLower() + "_sign");
					
					DamageText.text = damFunc.Damage.ToString();

					// Ending here skips the disabling below.
					yield break;
				}
			}
		}

		GetComponent<Button>().interactable = false;
		BasePanel.transform.GetChild("infoIcon").gameObject.SetActive(false);
	}

	public void OnToggleButtonPressed()
	{
		// Both panels flip, so one that starts shown and one that starts hidden swap places.
		BasePanel.SetActive(!BasePanel.activeSelf);
		AdditionalsPanel.SetActive(!AdditionalsPanel.activeSelf);
	}

	
}
