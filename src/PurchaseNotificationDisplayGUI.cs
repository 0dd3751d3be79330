/*
 * Shows a temporary pop-up after a store purchase. A static factory loads and clones a prefab from
 * Resources, then one coroutine does the rest: it fills in the item's icon, name and counts, waits
 * until Start has run, fills the progress bar over FillTime seconds, plays the scale animation and
 * upgrade sound, switches the texts to their after-purchase state and destroys the object. For
 * items bought with a virtual currency, a second coroutine floats a "-amount" label upward while
 * fading it and shows the reduced balance, and a third plays a coin or crystal sound.
 * _InitialBalance is read in the first UpdateElements pass and reused by the floating label.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;

[AddComponentMenu("Scripts/GUI/Shop/Purchase Notification Display GUI")]
public class PurchaseNotificationDisplayGUI : MonoBehaviour 
{
	public AudioClip 	CoinSound;
	public AudioClip 	CrystalSound;
	public AudioClip 	UpgradeSound;

	private PurchasableVirtualItem				_RepresentedItem;
	/// <summary>
	/// Currency balance read on the first pass, before any cost is shown; FloatModificationText
	/// subtracts the price from it.
	/// </summary>
	private int									_InitialBalance;
	/// <summary>
	/// Set only in Start. UpdateDisplay waits on it because it is started from
	/// InitializePurchaseNotificationDisplay, which runs right after Instantiate and therefore
	/// before Start.
	/// </summary>
	private bool								_CanUpdate;

	/// <summary>
	/// Cached prefab shared by every notification. It is loaded on first use, and the load is tried
	/// again on later calls while it keeps returning null.
	/// </summary>
	private static PurchaseNotificationDisplayGUI _DisplayPrefab	= null;


	// Panels
	public RectTransform	CurrencyDisplayPanel;

	// Labels
	public Image			ItemIcon;
	public LocalizedLabelGUI	ItemName;
	public Text				CurrentText;
	public Text				PrevLevelText;
	public Text				NewLevelText;

	// Icons
	public Image			ProgressBar;

	// Characteristics
	public float FillTime = 1f;

	/// <summary>
	/// Third child (index 2) of CurrencyDisplayPanel, the text that floats and fades; children 0
	/// and 1 are read elsewhere as the currency icon and the balance text.
	/// </summary>
	private RectTransform _ModificationText;


	/// <summary>
	/// Creates the purchase notification.
	/// </summary>
	/// <param name="RepresentedItem">Represented item.</param>
	public static void CreatePurchaseNotification(PurchasableVirtualItem RepresentedItem)
	{
		if (_DisplayPrefab == null)
		{
			_DisplayPrefab = Resources.Load<PurchaseNotificationDisplayGUI>(@"Shop/purchaseNotificationDisplay");
		}

		// When the prefab cannot be loaded, no notification appears and nothing is logged.
		if (_DisplayPrefab != null)
		{
			
			PurchaseNotificationDisplayGUI displayGUI = Instantiate(_DisplayPrefab) as PurchaseNotificationDisplayGUI;

			displayGUI.InitializePurchaseNotificationDisplay(RepresentedItem);
		}
	}

	/// <summary>
	/// Initializes the purchase notification display.
	/// </summary>
	/// <param name="RepresentedItem">Represented item.</param>
	public void InitializePurchaseNotificationDisplay(PurchasableVirtualItem RepresentedItem)
	{
		_RepresentedItem = RepresentedItem;

		_ModificationText = CurrencyDisplayPanel.GetChild(2) as RectTransform;
		_ModificationText.gameObject.SetActive(false);

		// Stopping by name first means a second initialization restarts the sequence instead of
		// running two at once on the same object.
		StopCoroutine("UpdateDisplay");
		StartCoroutine("UpdateDisplay");

	}

	private void Start()
	{
		_CanUpdate = true;
	}

	private IEnumerator UpdateDisplay()
	{
		UpdateElements(true);

		while (!_CanUpdate) 
		{
			yield return new WaitForEndOfFrame();
		}

		StartCoroutine("FloatModificationText");

		while (ProgressBar.fillAmount < 1f)
		{
			// Each frame adds the elapsed fraction of FillTime. With FillTime 1 at 60 fps that is
			// about 0.017 per frame, so an empty bar fills in about one second.
			ProgressBar.fillAmount += Time.deltaTime / FillTime;
			yield return new WaitForEndOfFrame();
		}

		Animator animator = GetComponent<Animator>();

		if (animator != null)
		{
			animator.Play("purchaseNotificationScale");
		}

		if(UpgradeSound!=null)
		{
			GameObject soundObj = new GameObject("upgradeSound");
			// The temporary sound holder is destroyed after two seconds, whatever the clip length.
			Destroy(soundObj, 2f);
			AudioManager.PlaySoundOnTarget(this.gameObject, soundObj, UpgradeSound, false);
		}
		// Second pass switches the texts to the after-purchase state, hiding the level texts and
		// the progress bar.
		UpdateElements(false);

		// The notification stays for half again FillTime after the bar fills, 1.5 s with the
		// default, before removing itself.
		yield return new WaitForSeconds(FillTime * 1.5f);

		Destroy(this.gameObject);

	}

	private IEnumerator FloatModificationText()
	{
		// Only virtual-currency purchases have an amount to show; other purchase types leave the
		// floating label hidden.
		if(!(_RepresentedItem.PurchaseType is PurchaseWithVirtualItem))
			yield break;

		_ModificationText.gameObject.SetActive(true);
		Text modificationText = _ModificationText.GetComponent<Text>();

		if(modificationText == null)
			yield break;

		StopCoroutine("PlayCoinSounds");
		StartCoroutine("PlayCoinSounds");

		modificationText.text = "-" + (_RepresentedItem.PurchaseType as PurchaseWithVirtualItem).Amount;
		Text currencyBalance = CurrencyDisplayPanel.GetChild(1).GetComponent<Text>();
		// Shows the pre-purchase balance minus the price. For example, a balance of 500 and a cost
		// of 120 show "-120" and "380".
		currencyBalance.text = (_InitialBalance - (_RepresentedItem.PurchaseType as PurchaseWithVirtualItem).Amount).ToString();

		float moveTime = 0f;
		Color original = modificationText.color;
		Color targetColor = original;
		targetColor.a = 0;
		while (moveTime < FillTime)
		{
			// Rises a twentieth of the screen height per second, using integer division (54 on a
			// 1080-pixel screen), while the alpha falls linearly to zero over FillTime.
			_ModificationText.Translate(Vector3.up * (Screen.height/20) * Time.deltaTime);
			modificationText.color = Color.Lerp(original, targetColor, moveTime / FillTime);
			moveTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		// Only the label is removed here; the notification itself is destroyed later by
		// UpdateDisplay.
		Destroy(_ModificationText.gameObject);
	}

	private IEnumerator PlayCoinSounds()
	{
		yield return new WaitForEndOfFrame();

		GameObject soundObj = new GameObject("coinSound");
		Destroy(soundObj, 2f);
		AudioClip audioClip = null;

		PurchaseWithVirtualItem purchaseType = _RepresentedItem.PurchaseType as PurchaseWithVirtualItem;

		// Crystal purchases get CrystalSound; every other currency, and a non-virtual purchase
		// type, falls back to CoinSound.
		if (purchaseType != null && purchaseType.TargetItemId == "currency_crystal")
			audioClip = CrystalSound;
		else 
			audioClip = CoinSound;

		AudioManager.PlaySoundOnTarget(this.gameObject, soundObj, audioClip, false);

	}

	private void UpdateElements(bool IsFirstSet)
	{
		// Currency icon and balance are set only on the first pass; after that the balance text is
		// left to FloatModificationText.
		if (IsFirstSet) {
			Image currencyIcon = CurrencyDisplayPanel.GetChild(0).GetComponent<Image> ();
			Text currencyBalance = CurrencyDisplayPanel.GetChild(1).GetComponent<Text> ();

			string currencyID = string.Empty;

			if (_RepresentedItem.PurchaseType is PurchaseWithVirtualItem) {

				currencyID = (_RepresentedItem.PurchaseType as PurchaseWithVirtualItem).TargetItemId;
				currencyIcon.sprite = ShopScreenGUI.GetCurrencyIcon (currencyID);
	
				_InitialBalance = StoreInventory.GetItemBalance (currencyID);
				currencyBalance.text = _InitialBalance.ToString ();
				
			}
		}

		string itemID = string.Empty;

		// Upgrades show the icon of the good they upgrade rather than their own.
		if (_RepresentedItem is UpgradeVG) {
			itemID = (_RepresentedItem as UpgradeVG).GoodItemId;
		}
		else {
			itemID = _RepresentedItem.ItemId;
		}

		ItemIcon.sprite	= ShopManager.GetStoreItemIcon(itemID, true);
		// The item name is parsed as a localization ID, so a non-numeric name throws
		// FormatException here.
		ItemName.SetLocalization (int.Parse (_RepresentedItem.Name));

		// LifetimeVG items take the level/ownership branch; every other item shows a plain
		// balance.
		if (_RepresentedItem is LifetimeVG) {
			UpdateAdditionalsForUpgradeable(IsFirstSet);
		}
		else {
			UpdateAdditionalsForOtherItems(IsFirstSet);
		}

	}

	private void UpdateAdditionalsForUpgradeable(bool IsFirstSet)
	{
		UpgradeVG upgradeable = _RepresentedItem as UpgradeVG;

		if (upgradeable != null)
		{
			// First pass shows the step from the current level to the next, e.g. 2 and 3; the
			// second pass hides that and keeps only the current level.
			int currentLevel = StoreInventory.GetGoodUpgradeLevel(upgradeable.GoodItemId);

			CurrentText.text = currentLevel.ToString();
			if (IsFirstSet)
			{
				PrevLevelText.text = currentLevel.ToString();
				NewLevelText.text = (currentLevel + 1).ToString();
			}
			else
			{
				PrevLevelText.gameObject.SetActive(false);
				NewLevelText.gameObject.SetActive(false);
				// The progress bar is hidden through its parent object, not directly.
				ProgressBar.transform.parent.gameObject.SetActive(false);
			}
		}
		else
		{
			// Ownership shows "1" for a positive balance and "x" otherwise, with the first pass
			// showing the change from "x" to "1".
			CurrentText.text = StoreInventory.GetItemBalance(_RepresentedItem.ItemId) > 0 ? "1" : "x";
			if (IsFirstSet)
			{
				PrevLevelText.text = "x";
				NewLevelText.text = "1";
			}
			else
			{
				PrevLevelText.gameObject.SetActive(false);
				NewLevelText.gameObject.SetActive(false);
				ProgressBar.transform.parent.gameObject.SetActive(false);
			}
		}
	}

	private void UpdateAdditionalsForOtherItems(bool IsFirstSet)
	{
		VirtualCurrencyPack currencyPack = _RepresentedItem as VirtualCurrencyPack;

		if (currencyPack != null)
		{
			// Currency packs show the balance of the currency they grant, not of the pack itself.
			CurrentText.text = StoreInventory.GetItemBalance(currencyPack.CurrencyItemId).ToString();
		}
		else
		{
			CurrentText.text = _RepresentedItem.GetBalance().ToString();
		}

		PrevLevelText.gameObject.SetActive(false);
		NewLevelText.gameObject.SetActive(false);
		ProgressBar.transform.parent.gameObject.SetActive(false);
	}

}
