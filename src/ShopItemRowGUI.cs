/*
 * Shows one shop item as a row: name, icon, price with currency icon, and a purchase button
 * disabled when the CurrencyOwnerAccount cannot afford the item. An optional description or custom
 * info panel is revealed by a dropdown. Initialization takes either a prefab ID or a ShopItem; if
 * the row is inactive, the update waits for OnEnable. Buying broadcasts RecheckButtons through the
 * parent so every sibling row re-evaluates affordability. The dropdown animates the row's
 * LayoutElement minimum height and the parent's height together, using the base size and anchors
 * captured at the end of the element update. Subclasses extend the row through the three empty
 * virtual hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[System.Obsolete("Use advanced shop item row instead.")]
[AddComponentMenu("Scripts/GUI/Shop/Shop Item Row GUI")]
public class ShopItemRowGUI : MonoBehaviour 
{
	// UI Elements [Image]
	public Image			ItemIcon;

	// UI Elements [Text]
	public LocalizedLabelGUI	NameLabel;
	public LocalizedLabelGUI	DescriptionLabel;

	// UI Elements [Button]
	public Button			PurchaseButton;

	// UI Elements [General]
	public RectTransform 	TopItemHolder;
	public RectTransform	AdditionalInfoHolder;

	// UI Elements [Etc.]
	public Button			DropdownButton;

	/// <summary>
	/// The item the row shows and sells.
	/// </summary>
	protected	ShopItem 		_RepresentedItem;
	/// <summary>
	/// Row height recorded one frame after the elements update; the dropdown treats a minimum
	/// height at or below it as closed.
	/// </summary>
	private float			_BaseSize;
	/// <summary>
	/// Top holder anchors are saved so collapsing can restore them after expanding re-anchors the
	/// holder to the top-left.
	/// </summary>
	private Vector2			_TopBaseAnchorMin;
	private Vector2			_TopBaseAnchorMax;

	public float			DropdownSpeed = 3f;
	/// <summary>
	/// Set when the row is initialized while inactive, because a coroutine cannot be started on an
	/// inactive object.
	/// </summary>
	private bool			_ShouldUpdateOnNextEnable = false;

	public void InitializeShopItemRow(int RepresentedItem)
	{
		_RepresentedItem = ShopItemPrefabList.GetShopItemPrefab(RepresentedItem);

		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(UpdateElements());
		}
		else
		{
			_ShouldUpdateOnNextEnable = true;
		}
	
		OnInitializeShopItemRow();
	}

	public void InitializeShopItemRow(ShopItem shopItem)
	{
		_RepresentedItem = shopItem;

		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(UpdateElements(shopItem));
		}
		else
		{
			_ShouldUpdateOnNextEnable = true;
		}

		OnInitializeShopItemRow();
	}

	protected virtual void OnEnable()
	{
		if (_ShouldUpdateOnNextEnable)
		{
			StartCoroutine(UpdateElements());
			_ShouldUpdateOnNextEnable = false;
		}
	}

	public void OnPurchaseButtonClicked()
	{
		ShopItem item = _RepresentedItem;

		if (item != null)
		{
			CurrencyOwnerAccount account = FindObjectOfType<CurrencyOwnerAccount>();
			item.OnPurchase(account);

			// Reaches the parent and all its descendants, so every row under the same parent, this
			// one included, rechecks its button.
			transform.parent.BroadcastMessage(@"RecheckButtons", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnDropdownButtonClicked()
	{
		StopAllCoroutines();
		StartCoroutine(SlideDropdownPanel());
	}

	public void RecheckButtons()
	{
		ShopItem item = _RepresentedItem;

		if (item != null)
		{
			// Unlike the element update, which only disables the button, this also re-enables it
			// once the item becomes affordable.
			bool enoughCash = item.CanBePurchased(FindObjectOfType<CurrencyOwnerAccount>());

			PurchaseButton.interactable = enoughCash;
		}

		OnRecheckButtons();
	}
	
	private IEnumerator UpdateElements()
	{
		ShopItem item = _RepresentedItem;
		return UpdateElements(item);
	}

	private IEnumerator UpdateElements(ShopItem shopItem)
	{
		if (shopItem == null)
		{
			// A null item removes the whole row, and the coroutine ends before touching any UI.
			Destroy(gameObject);

			StopAllCoroutines();
			yield break;
		}

		NameLabel.SetLocalization(shopItem.LocalizedName);

		//Compatibility. Check for the custom info extension.
		ShopItemCustomDescriptionExtension customDescription = shopItem.GetComponent<ShopItemCustomDescriptionExtension>();
		if (customDescription != null && customDescription.CustomInfo != null)
		{
			//Destroy old custom info.
			for (int i = 0; i < AdditionalInfoHolder.childCount; i++)
			{
				// Destroy takes effect at the end of the frame, so childCount stays fixed while
				// this loop runs.
				Destroy(AdditionalInfoHolder.GetChild(i).gameObject);
			}

			//Create new custom info.
			GameObject newInfo = Instantiate(customDescription.CustomInfo) as GameObject;
			newInfo.transform.SetParent(AdditionalInfoHolder, false);
		}
		else if(shopItem.LocalizedDescription >= 0)
		{
			DescriptionLabel.SetLocalization(shopItem.LocalizedDescription);
			DropdownButton.gameObject.SetActive(true);
			AdditionalInfoHolder.gameObject.SetActive(false);
		}
		else
		{
			DropdownButton.gameObject.SetActive(false);
		}
		
		ItemIcon.sprite = shopItem.Icon;
		
		Text	priceText = PurchaseButton.GetComponentInChildren<Text>();
		Image	currencyIcon = PurchaseButton.transform.GetChild(1).GetComponent<Image>();


		Sprite iconImage = ShopScreenGUI.GetCurrencyIcon(shopItem.RequiredCurrency);
	
		
		priceText.text = shopItem.Price.ToString();

		if (iconImage != null)
		{
			currencyIcon.sprite = iconImage;
			currencyIcon.gameObject.SetActive(true);
		}
		else
		{
			currencyIcon.gameObject.SetActive(false);
			// Without a currency icon, the price text spans the full width and the middle half of
			// the height.
			priceText.rectTransform.anchorMin = new Vector2(0f, 0.25f);
			priceText.rectTransform.anchorMax = new Vector2(1f, 0.75f);
		}

		if (!shopItem.CanBePurchased(FindObjectOfType<CurrencyOwnerAccount>()))
		{
			PurchaseButton.interactable = false;
		}

		// Waits a frame so layout has sized the row before its height and anchors are captured.
		yield return new WaitForEndOfFrame();

		RectTransform trans = DropdownButton.GetComponent<RectTransform>();

		if (trans != null)
		{
			Vector2 anchor = new Vector2(0.5f, 0f);
			trans.ChangeAnchor(anchor, anchor);
		}

		_BaseSize = GetComponent<RectTransform>().sizeDelta.y;
		_TopBaseAnchorMin = TopItemHolder.anchorMin;
		_TopBaseAnchorMax = TopItemHolder.anchorMax;

		OnUpdateElements();
	}

	private IEnumerator SlideDropdownPanel()
	{
		// Get layout control elements
		LayoutElement layoutElement = gameObject.GetComponent<LayoutElement>();

		yield return new WaitForEndOfFrame();

		// Expanded height is 1.75 times the base height; 100 becomes 175.
		float dropDownRatio = 1.75f;

		if(layoutElement != null)
		{
			RectTransform parent = transform.parent as RectTransform;

			// If the panel is closed, drop
			if(layoutElement.minHeight <= _BaseSize)
			{
				float sizeY = TopItemHolder.rect.height;
				Vector2 anchor = new Vector2(0f, 1f);
				// Top-left anchoring keeps the top part in place while the row grows beneath it;
				// its height is restored afterward.
				TopItemHolder.ChangeAnchor(anchor, anchor);

				// Slide the thing down
				while(layoutElement.minHeight < _BaseSize * dropDownRatio)
				{
						// Grows by DropdownSpeed × 100 pixels per second (300 with the default),
						// so 100 to 175 takes about a quarter second. The parent grows by the same
						// step each frame.
						layoutElement.minHeight += DropdownSpeed * 100f * Time.deltaTime;
						parent.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parent.rect.height + DropdownSpeed * 100f * Time.deltaTime);
					yield return new WaitForEndOfFrame();
				}

				// Set the minimum height if it hasn't been reached, due to rounding
				layoutElement.minHeight = _BaseSize * dropDownRatio;

				AdditionalInfoHolder.gameObject.SetActive(true);

				TopItemHolder.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeY);
			}
			// Else, close
			else
			{
				AdditionalInfoHolder.gameObject.SetActive(false);

				// Slide the thing up
				while(layoutElement.minHeight > 0f)
				{
					// Shrinks the minimum height all the way to zero, with the parent shrinking by
					// the same step each frame.
					layoutElement.minHeight -= DropdownSpeed * 100f * Time.deltaTime;
					parent.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parent.rect.height - DropdownSpeed * 100f * Time.deltaTime);
					yield return new WaitForEndOfFrame();
				}
				
				// Restores the anchors saved during the element update and clears the size offset
				// set while expanded.
				TopItemHolder.ChangeAnchor(_TopBaseAnchorMin, _TopBaseAnchorMax);

				layoutElement.minHeight = 0f;
				TopItemHolder.sizeDelta = Vector2.zero;
			}
		}
	}

	protected virtual void OnInitializeShopItemRow()
	{
	}


	protected virtual void OnUpdateElements()
	{
	}


	protected virtual void OnRecheckButtons()
	{
	}
}
