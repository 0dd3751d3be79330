/*
 * Drives a redeem-code window. InitializeRedeemWindow starts an internet check, and once it
 * succeeds the support button is enabled; a ten-character code then enables sending. Pressing send
 * swaps MainHolder for SecondaryHolder and runs SendCode. SendCode posts the code with an MD5
 * signature and branches on the first semicolon-separated field of the reply. On success,
 * OnCodeAccepted checks a second MD5 signature over item id, code and a receive constant before it
 * grants the Soomla item and shows a purchase notification. Popups dim MainCanvasGroup and their
 * close callbacks restore it, while TogglePanels flips both holders, so toggles must come in pairs
 * to land back on the main panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;

[AddComponentMenu("Scripts/GUI/Code Redeem/Code Redeem Window GUI")]
public class CodeRedeemWindowGUI : MonoBehaviour
{
	/// <summary>
	/// Appended to the typed code before hashing the outgoing signature in SendCode.
	/// </summary>
	const string SEND_AUTHENTICATION = "SEND_SECRET_PLACEHOLDER";
	/// <summary>
	/// Appended to the item id and code when recomputing the signature that a success reply must
	/// carry.
	/// </summary>
	const string RECEIVE_AUTHENTICATION = "RECEIVE_SECRET_PLACEHOLDER";
	public PopupGUI ConfirmationPopupPrefab;
	public PopupGUI NotificationPopupPrefab;
	public PurchaseNotificationDisplayGUI PurchaseNotificationDisplayPerfab;
	public SupportMessageWindowGUI SupportMessageWindowPrefab;

	/// <summary>
	/// MainHolder and SecondaryHolder are expected to start in opposite active states; TogglePanels
	/// inverts both, so each call swaps which one is shown.
	/// </summary>
	public RectTransform MainHolder;
	public RectTransform SecondaryHolder;
	public CanvasGroup MainCanvasGroup;
	public LocalizedLabelGUI MessageLabel;
	public InputField CodeInputField;
	public Button SendButton;
	public Button SupportButton;

	/// <summary>
	/// Set only by OnInternetAvailable and read by OnInputFieldValueChanged, so the send button
	/// stays disabled until the check has succeeded.
	/// </summary>
	private bool _HasInternet = false;
	/// <summary>
	/// Kept so OnCloseButtonPressed can destroy an open support window together with this one.
	/// </summary>
	private SupportMessageWindowGUI _SupportWindow;

	/// <summary>
	/// Subscribes before starting the check so a report raised during CheckInternetConnection
	/// reaches the handler. With no WebConnection in the scene the flag stays false and sending
	/// stays disabled.
	/// </summary>
	public void InitializeRedeemWindow()
	{
		WebConnection connection = FindObjectOfType<WebConnection>();
		if(connection != null)
		{
			connection.OnInternetAvailable += OnInternetAvailable;
			connection.CheckInternetConnection();
		}
	}

	/// <summary>
	/// Covers the case where the window is destroyed before the check reports; the handler also
	/// removes itself once it fires.
	/// </summary>
	private void OnDestroy()
	{
		WebConnection connection = FindObjectOfType<WebConnection>();
		if(connection != null)
		{
			connection.OnInternetAvailable -= OnInternetAvailable;
		}
	}

	private void TogglePanels()
	{
		MainHolder.gameObject.SetActive(!MainHolder.gameObject.activeSelf);
		SecondaryHolder.gameObject.SetActive(!SecondaryHolder.gameObject.activeSelf);
	}

	/// <summary>
	/// Unsubscribes itself, so it runs once even if further availability events follow.
	/// </summary>
	private void OnInternetAvailable()
	{
		Debug.LogWarning("Internet is available.");

		_HasInternet = true;

		WebConnection connection = FindObjectOfType<WebConnection>();
		if(connection != null)
		{
			connection.OnInternetAvailable -= OnInternetAvailable;
		}

		// An outdated game gets an update prompt over a dimmed main group; when up to date no
		// popup is created and the null check skips it.
		PopupGUI popup = APKVersionCheck.IsGameUpToDate ? null : Instantiate(ConfirmationPopupPrefab) as PopupGUI;
		if(popup != null)
		{
			MainCanvasGroup.alpha = 0.5f;
			popup.InitializePopup(44, OnUpdatePopupOkClicked, OnUpdatePopupCancelClicked);
		}

		// _HasInternet is true at this point, so the support button is enabled and its label
		// recolored to the normal color.
		SupportButton.interactable = _HasInternet;
		Text buttonText = SupportButton.GetComponentInChildren<Text>();
		if(buttonText != null)
		{
			buttonText.color = SupportButton.interactable ? SupportButton.colors.normalColor : SupportButton.colors.disabledColor;
		}
	}

	#region Popup Callbacks
	private void OnUpdatePopupOkClicked()
	{
		// OK opens the app's store page; both update-popup buttons restore the dimmed main group.
		MainCanvasGroup.alpha = 1;

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
	}

	private void OnUpdatePopupCancelClicked()
	{
		MainCanvasGroup.alpha = 1;
	}

	private void OnNotificationPopupClosed()
	{
		MainCanvasGroup.alpha = 1;

		// Closing a result popup flips the panels back from the waiting state set by
		// OnSendButtonPressed.
		TogglePanels();
	}
	#endregion

	/// <summary>
	/// Reads retVals as status, item id, signature and, last, a localization id. Fewer than three
	/// fields, a non-success status or a signature mismatch grants nothing. Example:
	/// "success;ship_a;9f3c;7" gives item ship_a, signature 9f3c and localization id 7.
	/// </summary>
	private void OnCodeAccepted(string[] retVals)
	{
		if(retVals.Length > 2 && retVals[0].ToLower() == "success")
		{
			string itemID = retVals[1];
			string receivedSignature = retVals[2];
			// The check hashes the typed code, so CodeInputField.text must still hold the sent
			// code here; it is cleared only after the check.
			string computatedSignature = WebCallUtils.MD5Hash(itemID + CodeInputField.text + RECEIVE_AUTHENTICATION);
			if(receivedSignature == computatedSignature)
			{
				Soomla.Store.PurchasableVirtualItem itemToPurchase = null;
				try
				{
					itemToPurchase = Soomla.Store.StoreInfo.GetItemByItemId(itemID) as Soomla.Store.PurchasableVirtualItem;
				}
				catch(Soomla.Store.VirtualItemNotFoundException)
				{
					UnityEngine.Debug.LogWarning("The item '" + itemID + "' was not found!");
					TogglePanels();
				}
				if(itemToPurchase != null)
				{
					PurchaseNotificationDisplayGUI purchaseNotification = Instantiate(PurchaseNotificationDisplayPerfab) as PurchaseNotificationDisplayGUI;
					if(purchaseNotification != null)
					{
						purchaseNotification.InitializePurchaseNotificationDisplay(itemToPurchase);

						TogglePanels();

						CodeInputField.text = string.Empty;
						// Fills the notification's "redeemText" label asynchronously. The last
						// reply field goes out as a localization id with the current language, and
						// a reply containing "OK!" has that marker and every '|' removed before
						// display. For example, "OK!|Free ship|" shows "Free ship".
						RectTransform locLabelTrans = GUIUtils.GetChild(purchaseNotification.GetComponent<RectTransform>(), "redeemText");
						if(locLabelTrans != null)
						{
							LocalizedLabelGUI locLabel = locLabelTrans.GetComponent<LocalizedLabelGUI>();
							if(locLabel != null)
							{
								WWWForm args = new WWWForm();
								args.AddField("LocalizationID", retVals[retVals.Length - 1]);
								args.AddField("LanguageID", Localization.CurrentLanguageID);
								WebCallUtils.CreateWebcall("GET_LOCALIZATION", args, "http://game-server.example/ev_stats/Localization/Localization.php", delegate(WWW result)
								{
									if(String.IsNullOrEmpty(result.error) && result.text.Contains("OK!"))
									{
										locLabel.TextComponent.text = result.text.Replace("OK!", String.Empty).Replace("|", String.Empty);
									}
								});
							}
						}
					}

					// A currency pack adds CurrencyAmount to its linked currency and raises the
					// balance-changed event with the new balance; every other item is handled as a
					// virtual good.
					if(itemToPurchase is Soomla.Store.VirtualCurrencyPack)
					{
						Soomla.Store.VirtualCurrencyPack purchasedCurrencyPack = itemToPurchase as Soomla.Store.VirtualCurrencyPack;
                        Soomla.Store.VirtualCurrencyStorage.Add(Soomla.Store.StoreInfo.GetItemByItemId(purchasedCurrencyPack.CurrencyItemId), purchasedCurrencyPack.CurrencyAmount);
						Soomla.Store.StoreInventory.RefreshOnCurrencyBalanceChanged(Soomla.Store.StoreInfo.GetItemByItemId(purchasedCurrencyPack.CurrencyItemId) as Soomla.Store.VirtualCurrency, 
						                                                            Soomla.Store.VirtualCurrencyStorage.GetBalance(Soomla.Store.StoreInfo.GetItemByItemId(purchasedCurrencyPack.CurrencyItemId)), 
						                                                            purchasedCurrencyPack.CurrencyAmount);
					}
					else
					{
						// A good is granted one unit. If its first upgrade is not yet owned, that
						// upgrade is given too; otherwise an open hangar ship list is redrawn.
						Soomla.Store.VirtualGoodsStorage.Add(itemToPurchase, 1);

              Soomla.Store.StoreInventory.RefreshOnGoodBalanceChanged(itemToPurchase as Soomla.Store.VirtualGood, itemToPurchase.GetBalance(), 1);

						Soomla.Store.UpgradeVG firstUpgrade = Soomla.Store.StoreInfo.GetFirstUpgradeForVirtualGood(itemToPurchase.ItemId);
						if(firstUpgrade != null && firstUpgrade.GetBalance() < 1)
						{
							firstUpgrade.Give(1);
							Soomla.Store.StoreInventory.RefreshOnGoodUpgrade(itemToPurchase as Soomla.Store.VirtualGood, firstUpgrade);
						}
						else
						{
							HangarInspectGUI inspectionGUI = FindObjectOfType<HangarInspectGUI>();
							if(inspectionGUI != null)
							{
								inspectionGUI.DrawShipList();
							}
						}
					}
				}
			}
		}
	}

	private IEnumerator SendCode()
	{
		WWWForm form = new WWWForm();
		form.AddField("Service", "REDEEM_CODE");
		form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
		form.AddField("Code", CodeInputField.text);

		string signature = WebCallUtils.MD5Hash(CodeInputField.text + SEND_AUTHENTICATION);
		form.AddField("Signature", signature);

		WWW serviceCall = new WWW("http://game-server.example/ev_stats/api_1.php", form);
		yield return serviceCall;

		// A transport error flips the panels back, then throws inside the coroutine, which ends it
		// without a popup.
		if(!String.IsNullOrEmpty(serviceCall.error))
		{
			TogglePanels();
			throw new Exception("Failed to redeem code");
		}
		else
		{
			string[] retVals = serviceCall.text.Split(';');
			if(retVals.Length < 1)
			{
				yield break;
			}

			PopupGUI popup = null;
			// The status field is compared in lower case, so "SUCCESS" and "success" take the same
			// branch.
			switch(retVals[0].ToLower())
			{
				case "success":
					OnCodeAccepted(retVals);
					// OnCodeAccepted already toggled back when the item was found or missing. This
					// check returns to the main panel in the other cases, such as a signature
					// mismatch or an item that is not purchasable.
					if(SecondaryHolder.gameObject.activeSelf)
					{
						TogglePanels();
					}
					break;

				// Used and unrecognised codes each show a notification whose close callback
				// toggles the panels back.
				case "already_used":
					popup = Instantiate(NotificationPopupPrefab) as PopupGUI;
					if(popup != null)
					{
						MainCanvasGroup.alpha = 0.5f;
						popup.InitializePopup(90, OnNotificationPopupClosed);
					}
					break;

				default:
					popup = Instantiate(NotificationPopupPrefab) as PopupGUI;
					if(popup != null)
					{
						MainCanvasGroup.alpha = 0.5f;
						popup.InitializePopup(91, OnNotificationPopupClosed);
					}
					break;
			}
		}
	}

	#region Button Methods
	public void OnInputFieldValueChanged(string value)
	{
		// Sending needs a confirmed connection, an up-to-date game and exactly ten characters; a
		// nine-character code keeps the button disabled.
		SendButton.interactable = _HasInternet && APKVersionCheck.IsGameUpToDate && value.Length == 10;
		Text buttonText = SendButton.GetComponentInChildren<Text>();
		if(buttonText != null)
		{
			buttonText.color = SendButton.interactable ? SendButton.colors.normalColor : SendButton.colors.disabledColor;
		}
	}

	public void OnSendButtonPressed()
	{
		// Shows the secondary panel while waiting; SendCode and the popups it opens switch back.
		TogglePanels ();
		StartCoroutine (SendCode ());
	}

	public void OnCloseButtonPressed()
	{
		Destroy(gameObject);
		// The support window is a separate instantiated object, so it has to be destroyed
		// explicitly.
		if (_SupportWindow != null) {
			Destroy(_SupportWindow.gameObject);
		}
	}

	public void OnSupportButtonPressed()
	{
		SupportMessageWindowGUI newWindow = Instantiate(SupportMessageWindowPrefab) as SupportMessageWindowGUI;
		if(newWindow != null)
		{
			_SupportWindow = newWindow;
			MainCanvasGroup.alpha = 0.33F;
			// The close callback checks this != null because this window can be destroyed first
			// (Cancel leaves the support window open); Unity's equality treats destroyed objects
			// as null.
			newWindow.InitializeWindow(delegate ()
			{
				if (this != null)
					MainCanvasGroup.alpha = 1;
			});
		}
	}

	public void OnCancelButtonPressed()
	{
		// Stops a pending SendCode before the window goes away; unlike Close, this leaves any
		// support window open.
		StopAllCoroutines();
		Destroy(gameObject);
	}
	#endregion
}
