/*
 * Builds one row of the shop list from a store item ID looked up through Soomla's StoreInfo,
 * showing a front panel (name, icon, price or MAX) and a back panel (description, upgrade
 * progress, weapon stat comparison). SetItem resolves the ID, and HandleUpgrades can replace an
 * upgrade with the upgrade level matching the player's current level, so _Item may differ from the
 * ID passed in. InitializeShopItemRow must run first: it starts UpdateElements at once, or defers
 * it to OnEnable while the object is inactive. UpdateElements starts the two panel coroutines.
 * Clicking the panel flips the sides, and the purchase button buys through the market, virtual
 * currency or an upgrade call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

[AddComponentMenu("Scripts/GUI/Shop/Advanced Shop Item Row GUI")]
public class AdvancedShopItemRowGUI : MonoBehaviour {
	public PopupGUI PopupPrefab;
	
	private ShopItem _RepresentedItem;
	/// <summary>
	/// Set when initialization happens on an inactive object, because Unity cannot start a
	/// coroutine there; OnEnable consumes and clears it.
	/// </summary>
	private bool _ShouldUpdateOnNextEnable;
	/// <summary>
	/// True while SwapPanels runs, so further clicks cannot start an overlapping flip.
	/// </summary>
	private bool _IsSwapLocked;

	public Image ItemIcon;
	public LocalizedLabelGUI NameLabel;
	public LocalizedLabelGUI AdditionalInfoLabel;
	public Button PurchaseButton;
	public Text PriceText;
	public Image CurrencyIcon;
	public Image ProgressBar;
	public RectTransform BasicInfo;
	public RectTransform AdditionalInfo;
    public RectTransform WeaponInfoPanel;
    public Text UsedResourceText;
    public Text GeneratedResourceText;
    public Image UsedResourceIcon;
    public Image GeneratedResourceIcon;
    public Text DamageText;

	/// <summary>
	/// The item the row shows and buys. It is null when SetItem found no item for the ID, and
	/// UpdateElements then destroys the row.
	/// </summary>
	private PurchasableVirtualItem _Item;
	/// <summary>
	/// Set by HandleUpgrades when the player holds none of the base good; read only to log after a
	/// market purchase.
	/// </summary>
	private bool Unlock;

    /// <summary>
    /// Seconds for each of the two flip phases, so a full swap takes twice this.
    /// </summary>
    public float AnimTime = 0.5f;

	/// <summary>
	/// Static helpers test a given item; the instance overloads below test _Item and need SetItem
	/// to have found one.
	/// </summary>
	public static bool IsMarketPurchase(PurchasableVirtualItem item) {
		return (item.PurchaseType is PurchaseWithMarket);
	}
	
	public bool IsMarketPurchase() {
		return (_Item.PurchaseType is PurchaseWithMarket);
	}

	public static bool IsVirtualItemPurchase(PurchasableVirtualItem item) {
		return (item.PurchaseType is PurchaseWithVirtualItem);
	}
	
	public bool IsVirtualItemPurchase() {
		return (_Item.PurchaseType is PurchaseWithVirtualItem);
	}
	
	public static bool IsUpgradeItem (PurchasableVirtualItem item) {
		return (item is UpgradeVG);
	}
	
	public bool IsUpgradeItem () {
		return (_Item is UpgradeVG);
	}

	/// <summary>
	/// Direct casts, so each throws InvalidCastException when PurchaseType is of the other kind.
	/// </summary>
	public static PurchaseWithMarket GetPurchaseWithMarket(PurchasableVirtualItem item) {
		return (PurchaseWithMarket)item.PurchaseType;
	}
	
	public static PurchaseWithVirtualItem GetPurchaseWithVirtualItem(PurchasableVirtualItem item) {
		return (PurchaseWithVirtualItem)item.PurchaseType;
	}

	public void InitializeShopItemRow(string storeItemID) {
		SetItem(storeItemID);
		
		if (gameObject.activeInHierarchy) {
			StartCoroutine(UpdateElements());
		} else {
			_ShouldUpdateOnNextEnable = true;
		}
	}

	public void SetItem(string storeItemID) {
		PurchasableVirtualItem tempItem = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(storeItemID);
		if(tempItem == null){
			// No item found. Abort.
			_Item = null;
			return;
		}

		_Item = tempItem;

		HandleUpgrades();
	}

	/// <summary>
	/// Returns the display level, one above the stored upgrade level of the base good: stored level
	/// 2 gives "3". Other items get an empty string, which int.Parse rejects, so both callers use
	/// it only for upgrade items.
	/// </summary>
	string GetUpgradeLevel(){
		if (_Item is UpgradeVG) {
			UpgradeVG upg = _Item as UpgradeVG;
			
			return (StoreInventory.GetGoodUpgradeLevel(upg.GoodItemId) + 1).ToString();
		}
		return string.Empty;
	}

	/// <summary>
	/// For an upgrade, _Item becomes the upgrade at the current level's index. With three upgrades
	/// and stored level 1, upgradeLevels[1], the second upgrade, is chosen. At level 3 the index is
	/// past the list and _Item keeps its earlier value.
	/// </summary>
	void HandleUpgrades(){
		if (_Item is UpgradeVG) {
			UpgradeVG upg = _Item as UpgradeVG;
			
			PurchasableVirtualItem pvi = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(upg.GoodItemId);
			// If the base good is not owned, fall back to the base good and mark Unlock; the level
			// lookup below can still overwrite _Item.
			if(StoreInventory.GetItemBalance(pvi.ItemId) <= 0){
				_Item = pvi;
				Unlock = true;
			}

			List<UpgradeVG> upgradeLevels = StoreInfo.GetUpgradesForVirtualGood (upg.GoodItemId);
			int level = StoreInventory.GetGoodUpgradeLevel (upg.GoodItemId);


			if (level < upgradeLevels.Count) {
				_Item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId (upgradeLevels[level].ID);
			}
		}
	}
	
	/// <summary>
	/// Fills the front panel; UpdateElements passes _Item.ID as storeItemID.
	/// </summary>
	public IEnumerator UpdateBasePanel(string storeItemID)
	{
		if (_Item != null) {
            if (IsUpgradeItem())
            {
                // At display level 1, before any upgrade, the base good's name is shown; later
                // levels show the upgrade's own name. Names hold localization IDs, hence
                // int.Parse.
                if (int.Parse(GetUpgradeLevel()) > 1)
                {
                    NameLabel.SetLocalization (int.Parse (_Item.Name));
                }
                else
                {
                    PurchasableVirtualItem BaseVG = (PurchasableVirtualItem)StoreInfo.GetItemByItemId((_Item as UpgradeVG).GoodItemId);
                    NameLabel.SetLocalization(int.Parse(BaseVG.Name));
                }
            }
            else
            {
                NameLabel.SetLocalization (int.Parse (_Item.Name));
            }
		
			UpgradeVG upgrade = StoreInfo.GetItemByItemId(storeItemID) as UpgradeVG;
			// Upgrades use the base good's icon, so every level of one good shares an icon.
			if(upgrade != null) {
				ItemIcon.sprite = ShopManager.GetStoreItemIcon(upgrade.GoodItemId, true);
			} else {
				ItemIcon.sprite = ShopManager.GetStoreItemIcon (storeItemID, true);
			}
			ItemIcon.gameObject.SetActive(true);
				

			if (!IsItemMaxed (_Item)) {
				PurchaseButton.interactable = true;

				// Market prices arrive as one formatted string with the currency included, so the
				// currency icon is hidden.
				if (IsMarketPurchase (_Item)) {
					Debug.LogWarning ("Price of "+ _Item.Name+" is "+ GetPurchaseWithMarket (_Item).MarketItem.MarketPriceAndCurrency);
					PriceText.text = GetPurchaseWithMarket (_Item).MarketItem.MarketPriceAndCurrency;
					CurrencyIcon.sprite = ShopManager.GetCurrencyIcon ("dollar");
					CurrencyIcon.gameObject.SetActive(false);
				} else {
					// A virtual price shows the amount, with the icon of the currency it is paid
					// in.
					PriceText.text = GetPurchaseWithVirtualItem (_Item).Amount.ToString ();
						CurrencyIcon.sprite = ShopManager.GetCurrencyIcon (GetPurchaseWithVirtualItem (_Item).TargetItemId);
				}
			} else {
				// A maxed upgrade cannot be bought again, so the button is disabled and the price
				// reads MAX.
				PurchaseButton.interactable = false;
				PriceText.text = "MAX";
				CurrencyIcon.sprite = null; 
				CurrencyIcon.gameObject.SetActive(false);
			}
		} else {
			print ("No virtual item found");
		}
		
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Compares the stats of the current weapon level with the next. Only levels 1 to 4 are read,
	/// because both WeaponLevels[currentLevel - 1] and WeaponLevels[currentLevel] are indexed. For
	/// example, level 2 compares WeaponLevels[1] with WeaponLevels[2].
	/// </summary>
	IEnumerator UpdateWeaponInfo()
	{
        int currentLevel = 0;

        if (_Item is UpgradeVG) {
            currentLevel = StoreInventory.GetGoodUpgradeLevel((_Item as UpgradeVG).GoodItemId);
        }

		yield return new WaitForEndOfFrame();

        if (currentLevel > 0 && currentLevel < 5) {
            UpgradeableWeapon upgradeableWeapon = UpgradeableWeaponPrefabList.GetUpgradeableWeaponPrefab((_Item as UpgradeVG).GoodItemId);
            if(upgradeableWeapon != null) {
                GameObject weaponObj = upgradeableWeapon.WeaponLevels[currentLevel - 1];
                Weapon weapon = weaponObj.GetComponent<Weapon>();
                DamageFunctionality damFunc = weaponObj.GetComponent<DamageFunctionality>();

                GameObject nextWeaponObj = upgradeableWeapon.WeaponLevels[currentLevel];
                Weapon nextWeapon = nextWeaponObj.GetComponent<Weapon>();
                DamageFunctionality nextDamFunc = nextWeaponObj.GetComponent<DamageFunctionality>();

                if(weapon.UsageCost.Amount > 0) {
                    UsedResourceIcon.gameObject.SetActive(true);
                    // The sprite path comes from the resource type's name in lower case.
                    UsedResourceIcon.sprite = Resources.Load<Sprite>("Icons/Resource/" + weapon.UsageCost.ResourceType.ToString().ToLower() + "_sign");
                    
                    // The label's current text acts as a template: each "x" becomes the current
                    // value and each "y" the absolute change to the next level. A cost of 3 then 5
                    // gives 3 and 2.
                    string usedText = UsedResourceText.text;
                    usedText = usedText.Replace("x", weapon.UsageCost.Amount.ToString());
                    usedText = usedText.Replace("y", Mathf.Abs(weapon.UsageCost.Amount - nextWeapon.UsageCost.Amount).ToString());

                    UsedResourceText.text = usedText;
                }
                else {
                    UsedResourceIcon.gameObject.SetActive(false);
                    UsedResourceText.text = "None";
                }

                GeneratedResourceIcon.sprite = Resources.Load<Sprite>("Icons/Resource/" + damFunc.ProductionPacket.ResourceType.ToString().ToLower() + "_sign");

                string generatedText = GeneratedResourceText.text;
                generatedText = generatedText.Replace("x", damFunc.ProductionPacket.Amount.ToString());
                generatedText = generatedText.Replace("y", Mathf.Abs(damFunc.ProductionPacket.Amount - nextDamFunc.ProductionPacket.Amount).ToString());
                GeneratedResourceText.text = generatedText;

                string damageText = DamageText.text;
                damageText = damageText.Replace("x", damFunc.Damage.ToString());
                damageText = damageText.Replace("y", Mathf.Abs(damFunc.Damage - nextDamFunc.Damage).ToString());
                DamageText.text = damageText;
            }
            else {
                // Without weapon data the stats panel is hidden, and the description label's lower
                // anchor moves to 0.33 of the row.
                AdditionalInfoLabel.GetComponent<RectTransform>().anchorMin = new Vector2(AdditionalInfoLabel.GetComponent<RectTransform>().anchorMin.x, 0.33f);
                WeaponInfoPanel.gameObject.SetActive(false);
            }
		}
		else {
            AdditionalInfoLabel.GetComponent<RectTransform>().anchorMin = new Vector2(AdditionalInfoLabel.GetComponent<RectTransform>().anchorMin.x, 0.33f);
            WeaponInfoPanel.gameObject.SetActive(false);
		}
	}
	
	void OnEnable() {
		if (_ShouldUpdateOnNextEnable) {
			StartCoroutine(UpdateElements());
			_ShouldUpdateOnNextEnable = false;
		}
	}
	/// <summary>
	/// Fill is the stored level over the number of upgrades, so 2 of 4 gives 0.5. At level 0, or
	/// for a non-upgrade item, the bar's parent is hidden and the description label's top anchor is
	/// raised to 0.833.
	/// </summary>
	private void SetProgress()
	{

		VirtualGood item = _Item as VirtualGood;
		if (item != null) {
			if (IsUpgradeItem()) {
				UpgradeVG upg = _Item as UpgradeVG;
				
				int level = StoreInventory.GetGoodUpgradeLevel (upg.GoodItemId);
				if (level > 0) {
					int maxLevel = GetMaxLevel (upg);
					ProgressBar.fillAmount = (float)level / (float)maxLevel;
					return;
				}
			}
		}
		ProgressBar.transform.parent.gameObject.SetActive (false);
		((RectTransform)AdditionalInfoLabel.transform).anchorMax = new Vector2(((RectTransform)AdditionalInfoLabel.transform).anchorMax.x, 0.833f);

	}

	/// <summary>
	/// Decides from _Item: true only for an upgrade whose stored level equals its number of
	/// upgrades.
	/// </summary>
	private bool IsItemMaxed(PurchasableVirtualItem item) {
		VirtualGood vItem = _Item as VirtualGood;
		if (vItem != null) {
			if (IsUpgradeItem()) {
				UpgradeVG upg = _Item as UpgradeVG;
				return StoreInventory.GetGoodUpgradeLevel (upg.GoodItemId) == GetMaxLevel (upg);
			}
		}
		return false;
	}

	/// <summary>
	/// The VirtualGood overload counts upgrades by the good's own ID; the UpgradeVG overload uses
	/// its base good's ID.
	/// </summary>
	private int GetMaxLevel(VirtualGood item) {
		return StoreInfo.GetUpgradesForVirtualGood (item.ID).Count;
	}

	private int GetMaxLevel(UpgradeVG item) {
		return StoreInfo.GetUpgradesForVirtualGood (item.GoodItemId).Count;
	}

	/// <summary>
	/// The description follows the same rule as the name: the base good's text at display level 1,
	/// otherwise the upgrade's own. A negative localization ID leaves the label unchanged.
	/// </summary>
	private IEnumerator UpdateAdditionalInfoPanel()
	{
		if (_Item is UpgradeVG) {
			if (int.Parse(GetUpgradeLevel()) > 1)
			{
				int descriptionLocalization = int.Parse(_Item.Description);
				
				if (descriptionLocalization >= 0) {
					AdditionalInfoLabel.SetLocalization(descriptionLocalization);
				}
			}
			else
			{
				PurchasableVirtualItem BaseVG = (PurchasableVirtualItem)StoreInfo.GetItemByItemId((_Item as UpgradeVG).GoodItemId);
				int descriptionLocalization = int.Parse(BaseVG.Description);
				
				if (descriptionLocalization >= 0) {
					AdditionalInfoLabel.SetLocalization(descriptionLocalization);
				}
			}
		}
		else
		{
			int descriptionLocalization = int.Parse(_Item.Description);
			
			if (descriptionLocalization >= 0) {
				AdditionalInfoLabel.SetLocalization(descriptionLocalization);
			}
		}
		
		SetProgress ();
		
		StartCoroutine(UpdateWeaponInfo());
		
		yield return new WaitForEndOfFrame();
	}

	IEnumerator UpdateElements() {
		// An unknown item leaves nothing to show, so the row removes itself.
		if (_Item == null) {
			Destroy(gameObject);
			StopAllCoroutines();
			yield break;
		}
		
		// Both panels start filling in the same frame.
		StartCoroutine(UpdateBasePanel(_Item.ID));
		StartCoroutine(UpdateAdditionalInfoPanel());

		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Chooses between three paths: a market purchase, a not-affordable popup, or a virtual
	/// purchase. Exceptions are caught and printed.
	/// </summary>
	public void OnPurchaseButtonClicked() {
		// Try to purchase item if possible
		if (IsMarketPurchase ()) {
			print("initialize real money purcase ");
			try {
				StoreInventory.BuyItem(_Item.ID);
				if(Unlock){
					print(">>>Item Unlock");
				}
			} catch (Exception ex) {
				print("Exception occured during pay: "+ex.ToString());
			}
		} else if (!StoreInventory.CanAfford (_Item.ID)) {
			// The popup gets the name of the paying currency as the "currencyType" variable.
			PopupGUI popup = Instantiate (PopupPrefab) as PopupGUI;
			if(popup != null) {
				VirtualCurrency vc = StoreInfo.GetItemByItemId (GetPurchaseWithVirtualItem (_Item).TargetItemId) as VirtualCurrency;
				popup.InitializePopup (
					31, 
					new LocalizationVariablePair[] { new LocalizationVariablePair("currencyType",vc.Name, true ) },
					null,
					null);
			}
		} else {
			try {
				PurchaseNotificationDisplayGUI.CreatePurchaseNotification (_Item);
				if( _Item is UpgradeVG){
					print("The item is an upgrade VG");
					// Gives one base good if none is held, so that the good is owned before
					// UpgradeGood is called.
					if(StoreInventory.GetItemBalance((_Item as UpgradeVG).GoodItemId) < 1){
						StoreInventory.GiveItem((_Item as UpgradeVG).GoodItemId, 1);
					}
					StoreInventory.UpgradeGood((_Item as UpgradeVG).GoodItemId);
				}else{
					StoreInventory.BuyItem(_Item.ID);
				}
			} catch (Exception ex) {
				print ("Exception occured during pay: "+ex.ToString());
			}
		}
	}

	public void OnPanelClicked() {
		if (!_IsSwapLocked) {
			StartCoroutine(SwapPanels());
		}
	}
	
	/// <summary>
	/// Flips in two timed phases. The visible side turns edge-on, the active states swap, and then
	/// the newly shown side turns face-on. From the front, Basic goes from 0 to 90 while
	/// Additional, reading 270, becomes -90 and heads to 0. Flipping back, Basic goes from 90 to 0
	/// and Additional from 0 to -90.
	/// </summary>
	private IEnumerator SwapPanels() {
		_IsSwapLocked = true;
		
		float basicRotation = BasicInfo.localEulerAngles.x;
		float basicTarget = Mathf.Abs(90 - basicRotation);
		
		// Euler x reads between 0 and 360, so values above 0 are shifted down; 270 becomes -90.
		float additionalRotation = AdditionalInfo.localEulerAngles.x > 0 ? AdditionalInfo.localEulerAngles.x - 360 : AdditionalInfo.localEulerAngles.x;
		float additionalTarget = -(additionalRotation + 90);

        float time = 0;
        while(time < AnimTime) {
            time += Time.deltaTime;
            // Clamping makes the last step land exactly on the target.
            time = Mathf.Clamp(time, 0, AnimTime);

			if(BasicInfo.gameObject.activeSelf) {
				BasicInfo.localEulerAngles = new Vector3(Mathf.Lerp(basicRotation, basicTarget, time/AnimTime), 0);
			}

			if(AdditionalInfo.gameObject.activeSelf) {
				AdditionalInfo.localEulerAngles = new Vector3(Mathf.Lerp(additionalRotation, additionalTarget, time/AnimTime), 0);
			}

            yield return new WaitForEndOfFrame();
        }

		BasicInfo.gameObject.SetActive(!BasicInfo.gameObject.activeSelf);
		AdditionalInfo.gameObject.SetActive(!AdditionalInfo.gameObject.activeSelf);

        time = 0;
        while(time < AnimTime) {
            time += Time.deltaTime;
            time = Mathf.Clamp(time, 0, AnimTime);

			if(BasicInfo.gameObject.activeSelf) {
				BasicInfo.localEulerAngles = new Vector3(Mathf.Lerp(basicRotation, basicTarget, time/AnimTime), 0);
			}

			if(AdditionalInfo.gameObject.activeSelf) {
				AdditionalInfo.localEulerAngles = new Vector3(Mathf.Lerp(additionalRotation, additionalTarget, time/AnimTime), 0);
			}

            yield return new WaitForEndOfFrame();
        }

		_IsSwapLocked = false;
	}
}
