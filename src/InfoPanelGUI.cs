/*
 * Shows one upgrade track as text and a fill bar: the level of the store good named by
 * WatchedField against a fixed maximum of 5, plus a shop button that is hidden at the maximum. A
 * redraw requested while the panel is inactive is held until OnEnable, because a coroutine cannot
 * start on an inactive object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Soomla;
using Soomla.Store;

[AddComponentMenu("Scripts/GUI/Inspect/Info Panel GUI")]
public class InfoPanelGUI : MonoBehaviour
{
	public LocalizedLabelGUI InfoText;

	public RectTransform ProgressBar;

	public Button ShopButton;

	public string ShopCategory;

	public string WatchedField;
	
	private int _ShipIndex;
	private bool _RedrawOnEnable;

	private void OnEnable()
	{
		if ( _RedrawOnEnable )
		{
			RedrawForShip(_ShipIndex);
			_RedrawOnEnable = false;
		}
	}

	public void InitializePanel(int ShipIndex)
	{
		_ShipIndex = ShipIndex;
		StartCoroutine(SetTextAndProgress());
	}

	public void RedrawForShip(int ShipIndex)
	{
		_ShipIndex = ShipIndex;

		if ( !gameObject.activeInHierarchy )
		{
			_RedrawOnEnable = true;
		}
		else
		{
			StartCoroutine(SetTextAndProgress());
		}
	}

	private int GetCurrentLevel()
	{
		return StoreInventory.GetGoodUpgradeLevel(WatchedField);
	}

	private int GetMaxLevel()
	{
		return 5;
	}

	private IEnumerator SetTextAndProgress()
	{
		ShipOwnerAccount accRef = FindObjectOfType<ShipOwnerAccount>();
		if ( accRef == null )
		{
			yield break;
		}

		float currentValue = GetCurrentLevel();

		float maxValue = GetMaxLevel();

		// Example: level 3 gives the values 3 and 5, a fill of 0.6 and a visible shop button. At
		// level 5 the fill is 1 and the button is hidden.
		InfoText.SetLocalization(InfoText.LocalizationNumber, new LocalizationVariablePair("current", currentValue.ToString()), new LocalizationVariablePair("maximum", maxValue.ToString()));

		if ( currentValue == maxValue )
		{
			ShopButton.gameObject.SetActive(false);
		}
		else
		{
			ShopButton.gameObject.SetActive(true);
		}

		yield return new WaitForEndOfFrame();

		Transform progress = ProgressBar.GetChild(0);
		if ( progress != null )
		{
			float progressPercentage = currentValue / maxValue;
			
			
			Image progressImage = progress.GetComponent<Image>();
			if ( progressImage != null )
			{
				progressImage.fillAmount = progressPercentage;
			}
		}
	}

	public void OnShopButtonClicked()
	{
		// Set before the load so the shop scene can open at this panel's category.
		ShopScreenGUI.DefaultScreen = ShopCategory;
		LoadingUtils.LoadLevel("Shop");
	}
}
