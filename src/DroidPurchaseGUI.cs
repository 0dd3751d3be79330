/*
 * Offers a respawn after death, paid with crystals or by watching an ad, while a bar counts down
 * TimeToPurchase seconds. Each outcome reports true or false to
 * PlayerDeathHandler.OnPurchaseDroidDialogDone, and a timeout counts as refusal. The canvas stays
 * hidden until InitializeDroidPurchase, and each crystal purchase multiplies the price for the
 * next one.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections;
using Soomla.Store;

[AddComponentMenu("Scripts/GUI/Game Session/Droid Purchase GUI")]
public class DroidPurchaseGUI : MonoBehaviour {
	public float TimeToPurchase = 0;
	public int StartingPrice = 0;
	public float MultiplierPerDroid = 0;
	private int _CurrentPrice = 0;
	public Text CurrentBalanceText;
	public Text CurrentPriceText;
	public Image ProgressBar;
	public Button AdButton;
	public AdService AdSource;

	void Start () {
		_CurrentPrice = StartingPrice;
		GetComponent<Canvas> ().enabled = false;
	}

	public void InitializeDroidPurchase()
	{
		int coins = StoreInventory.GetItemBalance ("currency_crystal");
		CurrentBalanceText.text = coins.ToString ();
		CurrentPriceText.text = _CurrentPrice.ToString ();

		Button button = GetComponentInChildren<Button> ();
		if (button != null)
		{
			button.interactable = coins >= _CurrentPrice;
		}

		GetComponent<Canvas> ().enabled = true;

		StartCoroutine (UpdateProgressBar ());
	}

	private void CalculateCurrentPrice()
	{
		// Compounds per purchase: 100 at multiplier 1.5 becomes 150, then 225.
		_CurrentPrice = Mathf.RoundToInt (_CurrentPrice * MultiplierPerDroid);
	}

	private IEnumerator UpdateProgressBar()
	{
		Time.timeScale = 1;
		ProgressBar.fillAmount = 1;

		while(ProgressBar.fillAmount > 0)
		{
			// Time scale is forced back to 1 every frame so the countdown keeps running even if
			// the game was paused or slowed meanwhile.
			if(Time.timeScale != 1)
			{
				Time.timeScale = 1;
			}
			// The fill drops by 1/TimeToPurchase per second, so a full bar empties in
			// TimeToPurchase seconds.
			ProgressBar.fillAmount -= Time.deltaTime / TimeToPurchase;
			yield return new WaitForEndOfFrame();
		}

		GetComponent<Canvas> ().enabled = false;

		//Refuse payment and call respawn
		PlayerDeathHandler deathHandler = FindObjectOfType<PlayerDeathHandler>();
		if(deathHandler != null)
		{
			deathHandler.OnPurchaseDroidDialogDone(false);
		}
	}

	#region Buttons
	public void OnPurchaseButtonClicked()
	{
		//First check if the money is still enough
		if(StoreInventory.GetItemBalance ("currency_crystal") >= _CurrentPrice)
		{
			PlayerDeathHandler deathHandler = FindObjectOfType<PlayerDeathHandler>();
			if(deathHandler != null)
			{
				StoreInventory.TakeItem ("currency_crystal", _CurrentPrice);

				deathHandler.OnPurchaseDroidDialogDone(true);

				CalculateCurrentPrice();

				GetComponent<Canvas> ().enabled = false;
				// Stops the countdown so it cannot report a refusal after the purchase.
				StopAllCoroutines();
			}
		}
	}
	
	public void WatchAdButtonClicked(){
		print("Watch Ads button clicked");
		GetComponent<Canvas>().enabled = false;
		this.AdSource.OnAdResult += OnAdResult;
		// Stops the countdown so a timeout cannot report while the ad plays; the result arrives
		// through OnAdResult.
		StopAllCoroutines ();
		AdSource.ShowAd ();
	}
	
	public void OnAdResult(ShowResult adresult){
		// Unsubscribes first so each ad produces one report. Only a finished ad counts as success;
		// skipped or failed ones count as refusal.
		AdSource.OnAdResult -= OnAdResult;
		PlayerDeathHandler deathHandler = FindObjectOfType<PlayerDeathHandler>();
		if(adresult == ShowResult.Finished) {
			deathHandler.OnPurchaseDroidDialogDone(true);
		}else{
			deathHandler.OnPurchaseDroidDialogDone(false);
		}
		StopAllCoroutines ();
	}
	#endregion
}
