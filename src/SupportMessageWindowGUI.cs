/*
 * Collects an email and a message, posts them with the device id and game version, and shows a
 * result popup. The email is remembered and prefilled next time. The owner passes a close callback
 * to InitializeWindow, and the back button fires it before the window destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public delegate void OnSupportWindowClosedEventHandler();

[AddComponentMenu("Scripts/GUI/Code Redeem/Support Message Window GUI")]
public class SupportMessageWindowGUI : MonoBehaviour {
	public PopupGUI NotificationPopupPrefab;
	public InputField EmailInputField;
	public InputField ComplaintInputField;
	public CanvasGroup MainCanvasGroup;

	private event OnSupportWindowClosedEventHandler _OnSupportWindowClosed;

	public void InitializeWindow(OnSupportWindowClosedEventHandler OnSupportWindowClosed)
	{
		EmailInputField.text = CustomPlayerPrefs.GetString("SupportEmailAddress", string.Empty);
		// Font size tracks screen height at 3%; 1080 px gives round(32.4) = 32.
		ComplaintInputField.textComponent.fontSize = Mathf.RoundToInt(Screen.height * 0.03f);
		ComplaintInputField.placeholder.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height * 0.03f);

		// Uses +=, so each further InitializeWindow call adds the callback again and it fires once
		// per call.
		_OnSupportWindowClosed += OnSupportWindowClosed;
	}

	#region Popup Callbacks
	private void OnNotificationPopupClosed()
	{
		MainCanvasGroup.alpha = 1;
	}
	#endregion

	private IEnumerator SendSupportMessage()
	{
		WWWForm form = new WWWForm();
		form.AddField("Service", "SUPPORT_MESSAGE");
		form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
		form.AddField("EMail", EmailInputField.text);
		form.AddField("Message", ComplaintInputField.text);
		form.AddField("Version", APKVersionCheck.CurrentGameVersion);

		WWW serviceCall = new WWW("https://game-server.example/ev_stats/api_1.php", form);
		yield return serviceCall;
		
		// A transport error throws inside the coroutine, ending it without a popup.
		if(!System.String.IsNullOrEmpty(serviceCall.error))
		{
			throw new System.Exception("Failed to send support message");
		}
		else
		{
			PopupGUI popup = null;
			// Only a reply of exactly "ok", in any case, counts as success; any other reply shows
			// the other notification. Both dim the window until dismissed.
			if(serviceCall.text.ToLower() == "ok")
			{
				popup = Instantiate(NotificationPopupPrefab) as PopupGUI;
				if(popup != null)
				{
					MainCanvasGroup.alpha = 0.5f;
					popup.InitializePopup(92, OnNotificationPopupClosed);
				}
			}
			else
			{
				popup = Instantiate(NotificationPopupPrefab) as PopupGUI;
				if(popup != null)
				{
					MainCanvasGroup.alpha = 0.5f;
					popup.InitializePopup(167, OnNotificationPopupClosed);
				}
			}
		}
	}

	#region Button Methods
	public void OnSendSupportMessageButtonPressed()
	{
		// Saves the email to CustomPlayerPrefs, which InitializeWindow reads back, and to
		// PlayerPrefs as well.
		CustomPlayerPrefs.SetEntry("SupportEmailAddress", EmailInputField.text);
		PlayerPrefs.SetString("SupportEmailAddress", EmailInputField.text);
		StartCoroutine(SendSupportMessage());
	}

	public void OnBackButtonPressed()
	{
		if(_OnSupportWindowClosed != null)
		{
			_OnSupportWindowClosed();
		}
		Destroy(gameObject);
	}
	#endregion
}
