/*
 * Drives the ship page of the shop. On enable it spawns a hangar model for each ship ID in the
 * store's "Ships" category, spaced ShipSpace apart under one parent, and on disable it destroys
 * them. A horizontal ScrollRect, whose content is one screen width per ship, moves that parent as
 * it scrolls. Dragging or the prev/next buttons change _CurrentItem, and UpdatePanel then
 * refreshes the name, perk, price and purchase button. Releasing a drag or pressing a button
 * animates the scroll position to snap onto the selected ship. Ship prefabs are matched to store
 * IDs by name through the scene's ShipPrefabList.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Scripts/GUI/Shop/Page/Ship Purchase GUI")]
public class ShipPurchaseGUI : ShopPageGUI
{
	public Vector3	 InitialPosition;
	public Vector3	 InitialRotation;

	/// <summary>
	/// Index into the "Ships" category list, clamped to 0 through count minus 1 wherever it is
	/// changed.
	/// </summary>
	private int _CurrentItem = 0;
	public Transform _ShipParent;

	
	// SET
	private Soomla.Store.PurchasableVirtualItem _Item;

	public Button PrevShipButton;
	public Button NextShipButton;

	public LocalizedLabelGUI	ShipNameText;
	public LocalizedLabelGUI  ShipPerkText;

	// Hitbox info
	public  LocalizedLabelGUI  DropMagnetInfo;
	public  LocalizedLabelGUI  ManeuverInfo;

	public  RectTransform DropMagnetInfoPanel;
	public  RectTransform ManeuverInfoPanel;

	public  Button ShipPurchaseButton;

	public RectTransform ScrollRectContent;

	/// <summary>
	/// Scroll changes pick a new ship only while this is set. Button switches clear it, so the snap
	/// animation after a button press cannot change the selection.
	/// </summary>
	private bool _IsRectBeingDragged = false;

	public float ShipSpace = 30.0f;
	public float ShipSnapSpeed = 3.0f;

	private void OnEnable()
	{
		CreateShips();

		StartCoroutine(UpdatePanel());
	}

	private void OnDisable()
	{
		DestroyShips();
	}

	private void CreateShips()
	{
		print ("Create ships from the category ships");
		int count = ShopManager.GetItemsIDsInCategory ("Ships").Count;

		if(_ShipParent == null)
		{
			_ShipParent = new GameObject(@"shipParent").transform;
			ShipOwnerAccount account = FindObjectOfType<ShipOwnerAccount>();
			float lerpValue = 0.0f;

			if (account != null)
			{
				lerpValue = account.CurrentShip;
			}

			ScrollRect rect = ScrollRectContent.parent.GetComponent<ScrollRect>();

			if (rect != null)
			{
				// The scroll rect's position, when present, overrides the owner's current ship, so
				// the models start where the scroll view already is.
				lerpValue = rect.horizontalNormalizedPosition;
			}

			// Same formula as OnScrollRectValueChanged. With the parent turned 180 degrees, ship i
			// (local x = -i × ShipSpace) lands at InitialPosition.x when the value is i / (count -
			// 1). Example: 4 ships, ShipSpace 30, value 2/3 gives a parent offset of -60 and ship
			// 2 at +60.
			_ShipParent.position = new Vector3(InitialPosition.x - ShipSpace * lerpValue * (count - 1), InitialPosition.y, InitialPosition.z);
			_ShipParent.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);

		}

		Vector3 pos = Vector3.zero;
		List<string> items = ShopManager.GetItemsIDsInCategory ("Ships");
		int i = -1;

		foreach (string itemString in items)
		{
			i++;

			Ship shipPrefab = GetShipPrefab(itemString);

			if (shipPrefab != null)
			{
				// Ships without a prefab are skipped but still use up an index, so the remaining
				// positions stay aligned with the category order.
				pos.x = i * -ShipSpace;
				GameObject shipObject = Instantiate(shipPrefab.HangarPrefab, pos, Quaternion.identity) as GameObject;
				shipObject.transform.SetParent(_ShipParent, false);
				shipObject.transform.localEulerAngles = InitialRotation;
			}
			else
			{
				Debug.LogError("Ship == null: " + itemString);
			}
		}
	}

	private static Ship GetShipPrefab(string shipStoreID)
	{
		// Expects a ShipPrefabList in the scene; the first ship whose Name equals the store ID is
		// returned.
		Ship[] prefabs = FindObjectOfType<ShipPrefabList>().PrefabList;

		foreach (Ship ship in prefabs)
		{
			if (ship != null && ship.Name == shipStoreID)
				return ship;
		}

		return null;
	}

	public static Ship GetShipPrefab(int shipIndex)
	{
		List<string> items = ShopManager.GetItemsIDsInCategory ("Ships");
		int i = -1;
		
		foreach (string itemString in items)
		{
			i++;
			if (i == shipIndex)
				return GetShipPrefab(itemString);
		} 

		// Indices past the end of the category return null.
		return null;
	}

	private void DestroyShips()
	{
		if (_ShipParent != null)
		{
			Destroy(_ShipParent.gameObject);
		}
	}

	private bool GetShipPrefabID(out ShopItem Item, out int PrefabID)
	{
		Item = null;
		PrefabID = 0;

		return true;
	}

	private string GetShipPrice(string ShipStoreId)
	{
		Soomla.Store.PurchasableVirtualItem item = Soomla.Store.StoreInfo.GetItemByItemId(ShipStoreId) as Soomla.Store.PurchasableVirtualItem;

		if (item == null)
		{
			// IDs with no purchasable store item are labeled free. Otherwise virtual-currency
			// prices show the amount, market prices show the store's price string, and any other
			// purchase type shows "?".
			return "Free!";
		}
		else
		{
			Soomla.Store.PurchaseWithVirtualItem currency = item.PurchaseType as Soomla.Store.PurchaseWithVirtualItem;

			if (currency != null)
			{
				return currency.Amount.ToString();
			}
			else
			{
				Soomla.Store.PurchaseWithMarket golden = item.PurchaseType as Soomla.Store.PurchaseWithMarket;

				if (golden != null)
				{
					return golden.MarketItem.MarketPriceAndCurrency;
				}

			}
		}

		return "?";
	}

	private IEnumerator UpdatePanel()
	{
		ShopItem Item;
		int PrefabID;

		if (GetShipPrefabID(out Item, out PrefabID))
		{
			// The buttons disable at the ends of the list; with 4 ships, Next is off at index 3.
			NextShipButton.interactable = (_CurrentItem < GetShipCount() - 1);
			PrevShipButton.interactable = (_CurrentItem > 0); 

			Ship prefab = GetShipPrefab(_CurrentItem);

			ShipNameText.SetLocalization(	prefab.LocalizedName);

			if (prefab.Perk != null)
			{
				ShipPerkText.gameObject.SetActive(true);
				ShipPerkText.SetLocalization(prefab.Perk.LocalizedName, prefab.Perk.GetLocalizationVariable());
			}
			else
			{
				ShipPerkText.gameObject.SetActive(false);
			}
			
			Text shipPurchaseText = ShipPurchaseButton.GetComponentInChildren<Text>();
			Image shipPurchaseIcon = ShipPurchaseButton.transform.GetChild(1).GetComponent<Image>();

			shipPurchaseText.text = GetShipPrice(GetShipPrefab(_CurrentItem).Name);
			// The price icon is always the credit currency icon, whatever the item's purchase
			// type.
			shipPurchaseIcon.sprite = ShopManager.GetCurrencyIcon("currency_credit");

			//
			// Here item purchase disabling
			//
			if (Soomla.Store.StoreInventory.GetItemBalance(GetShipPrefab(_CurrentItem).Name) > 0)
			{
				// Owned ships hide the button frame and icon, show localization string 50 and
				// block buying. Unowned ships are buyable only when the store says the player can
				// afford them.
				ShipPurchaseButton.GetComponent<Image>().enabled = false;
				shipPurchaseIcon.gameObject.SetActive(false);
				shipPurchaseText.text = Localization.GetLocalization(50);
				ShipPurchaseButton.interactable = false;
			}
			else
			{
				ShipPurchaseButton.GetComponent<Image>().enabled = true;
				shipPurchaseIcon.gameObject.SetActive(true);
				ShipPurchaseButton.interactable = Soomla.Store.StoreInventory.CanAfford(GetShipPrefab(_CurrentItem).Name);
			}
			
			// All updates happen on the first step; the trailing yield only makes this a
			// coroutine.
			yield return new WaitForEndOfFrame();
		}
	}

	private IEnumerator FocusCurrentShip(float delay)
	{
		yield return new WaitForSeconds(delay);

		ScrollRect scrollRect = ScrollRectContent.parent.GetComponent<ScrollRect>();

		if (scrollRect != null)
		{
			// Target is the selected index as a fraction of the last index; item 3 of 5 ships
			// gives 0.75.
			float targetPercentage = (float)_CurrentItem / (float)(ShopManager.GetItemsIDsInCategory("Ships").Count - 1);

			while (Mathf.Abs(scrollRect.horizontalNormalizedPosition - targetPercentage) > 0.001f)
			{
				// Each frame closes a ShipSnapSpeed × deltaTime share of the remaining gap, so the
				// motion slows near the target and stops within 0.001.
				scrollRect.horizontalNormalizedPosition = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, targetPercentage, ShipSnapSpeed * Time.deltaTime);
				
				yield return new WaitForEndOfFrame();
			}
		}
	}

	// Protected
	protected override void OnInitializeShopPage()
	{
		// One screen width per ship gives each ship a full page of scroll content.
		ScrollRectContent.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width * (ShopManager.GetItemsIDsInCategory("Ships").Count));
	}


	//!
	//! Called when the Toggle Hitbox Button is pressed
	//!
	public void OnToggleHitboxButtonClicked()
	{
		if (_ShipParent != null)
		{
			// Child order matches _CurrentItem only while every ship ID had a prefab, since
			// CreateShips skips missing ones.
			Transform currentShip = _ShipParent.GetChild(_CurrentItem);

			if (currentShip != null && currentShip.GetComponent<ShipHitboxDisplay>() != null)
			{
				currentShip.GetComponent<ShipHitboxDisplay>().enabled = !currentShip.GetComponent<ShipHitboxDisplay>().enabled;
			}
		}
	}

	//!
	//! Called when a Ship is purchased
	//!
	public void OnPurchaseButtonClicked()
	{
		print ("OnPurchaseButtonClicked activated");
		Ship prefab = GetShipPrefab(_CurrentItem);

		if (prefab != null)
		{
			try {
				Debug.LogError ("Ships of type " + prefab.Name + ": " + Soomla.Store.StoreInventory.GetItemBalance (prefab.Name));
				// The ship prefab's Name is also the store item ID. The panel is refreshed
				// afterward so the owned state shows.
				Soomla.Store.StoreInventory.BuyItem (prefab.Name);
				StartCoroutine (UpdatePanel ());
			} catch (System.Exception e) {
				throw e;
			}
		}
		else
		{
			Debug.LogError ("no shpip prefab for current item: " + _CurrentItem);
		}
	}

	//!
	//! Called when a Scrollview position changes
	//!
	public void OnScrollRectValueChanged(Vector2 Value)
	{
		int count = GetShipCount();

		if (count > 0)
		{
			// Rounds the normalized position to the nearest ship; 0.4 with 4 ships gives 1.2, so
			// ship 1.
			int newCurrentItem = Mathf.RoundToInt(Value.x * (count - 1));

			// The models follow the scroll on every change, whether or not a drag is active.
			_ShipParent.position = new Vector3(InitialPosition.x - ShipSpace * Value.x * (count - 1), InitialPosition.y, InitialPosition.z);

			if (_CurrentItem != newCurrentItem && _IsRectBeingDragged)
			{
				// Any object named "visibleCollider" is removed when the selection changes.
				Destroy(GameObject.Find(@"visibleCollider"));

				_CurrentItem = newCurrentItem;
				_CurrentItem = Mathf.Max(0, Mathf.Min(_CurrentItem, count - 1));

				StartCoroutine(UpdatePanel());
			}
		}
	}

	private int GetShipCount()
	{
		return ShopManager.GetItemsIDsInCategory("Ships").Count;
	}
	
	//!
	//! Called when a button in order to switch a ship is pressed
	//!
	public void OnShipSwitchButtonClicked(bool nextShip)
	{
		// Stops any running snap or panel update before moving the selection.
		StopAllCoroutines();

		_IsRectBeingDragged = false;

		_CurrentItem = nextShip ? _CurrentItem + 1 : _CurrentItem - 1;
		// Clamping means Next on the last ship keeps it selected; with 4 ships, 3 + 1 stays 3.
		_CurrentItem = Mathf.Max(0, Mathf.Min(_CurrentItem, GetShipCount() - 1));

		StartCoroutine(UpdatePanel());
		StartCoroutine(FocusCurrentShip(0f));
	}

	//!
	//! Called when a drag event starts or ends
	//!
	public void OnDragEvent(bool IsStarting)
	{
		if (IsStarting)
		{
			StopAllCoroutines();

			_IsRectBeingDragged = true;
		}
		else
		{
			// On release the view waits one second, then snaps to whichever ship the drag left
			// selected.
			StartCoroutine(FocusCurrentShip(1f));
		}
	}


}
