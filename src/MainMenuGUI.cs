/*
 * Handles the main menu buttons: settings roll-out, play, quit, code redeem, Google Play sign-in
 * and Facebook login. Most buttons log an analytics event and then load a scene or toggle a
 * window. The settings button drives the same alternating rollState animation as the hangar's
 * stats buttons, with its direction tracked in _LastRollState.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Soomla;
using Soomla.Profile;

[AddComponentMenu("Scripts/GUI/Inspect/Main Menu Inspector GUI")]
public class MainMenuGUI : MonoBehaviour
{
	public string PlaySceneName;

	public CodeRedeemWindowGUI CodeRedeemWindowPrefab;

	public Button SettingsButtonRef;
	public Button ShopButtonRef;
	public Button ShareButtonRef;
	public Button PlayButtonRef;
	public Button GoogleButtonRef;
	public Button MediaButtonRef;

	private int _LastRollState;

	private void Start()
	{
		Localization.InitializeLocalization();
	}

	IEnumerator RollStatsButtons()
	{
		// Uses the first Animator found under this menu. Without one, a settings click only logs
		// its analytics event.
		Animator animator = GetComponentInChildren<Animator>();
		if ( animator != null )
		{
			animator.SetInteger("rollState", _LastRollState > 0 ? -1 : 1);
			_LastRollState = animator.GetInteger("rollState");
			
			yield return new WaitForSeconds(1.0f);
			
			animator.SetInteger("rollState", 0);
		}
	}

	public void HandleSettingsButtonClicked()
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("MainMenu")
		                                                .SetEventAction("ToggleSettings"));

		StopCoroutine("RollStatsButtons");
		StartCoroutine("RollStatsButtons");
	}
	
	public void HandleShopButtonClicked()
	{
		print("HandleShopButtonClicked");
	}
	
	public void HandleShareButtonClicked()
	{
		print("HandleShareButtonClicked");
	}

	//PlayButton
	public void HandlePlayButtonClicked()
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("MainMenu")
		                                                .SetEventAction("Play"));

		LoadingUtils.LoadLevel("Hangar");
	}

	public void HandleQuitButtonClicked()
	{
		// Removes the whole hierarchy this menu sits in, then calls ToggleRotationLock(false) on
		// HangarShipInspector.
		Destroy(transform.root.gameObject);
		HangarShipInspector.ToggleRotationLock(false);
	}

	public void HandleCodeRedeemButtonClicked()
	{
		// Acts as a toggle: creates and initializes the window when none exists, and otherwise
		// closes the open one through its own close handler.
		CodeRedeemWindowGUI codeRedeemWindow = FindObjectOfType<CodeRedeemWindowGUI>();
		if ( codeRedeemWindow == null )
		{
			codeRedeemWindow = Instantiate(CodeRedeemWindowPrefab) as CodeRedeemWindowGUI;

			if ( codeRedeemWindow != null )
			{
				codeRedeemWindow.InitializeRedeemWindow();
			}
		}
		else
		{
			codeRedeemWindow.OnCloseButtonPressed();
		}
	}

	public void OnGooglePlayButtonPressed()
	{
		GooglePlayHandler gpHandler = FindObjectOfType<GooglePlayHandler>();
		if ( gpHandler != null )
		{
			gpHandler.AuthenticatePlayerButton();
		}
	}

	public void OnFacebookButtonClicked()
	{
        FacebookUtils.Initialize();

		Provider myprovider = Provider.FACEBOOK;

		// The same button logs in when logged out and logs out otherwise.
		if (! SoomlaProfile.IsLoggedIn(myprovider) ) 
		{
			// The handler is added once, however many login attempts are made.
			ProfileEvents.OnLoginFinished -= OnLoginFinished;
			ProfileEvents.OnLoginFinished += OnLoginFinished;

			SoomlaProfile.Login(myprovider,string.Empty);
		} 
		else 
		{
			SoomlaProfile.Logout(myprovider);
		}
	}

	private static void OnLoginFinished(UserProfile arg1, string arg2) 
	{
		// Logs the login event whatever profile or message arrives.
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
		                                                .SetEventCategory("Facebook")
		                                                .SetEventAction("Login"));
	}

	public void ToggleStartButton(bool isEnabled)
	{
		if ( PlayButtonRef != null )
		{
			if ( isEnabled )
			{
				// Enabling cancels any pending timed lock and enables the button at once.
				// Disabling locks the button for five seconds, after which it re-enables itself.
				StopCoroutine("ToggleStartButtonAsync");
				PlayButtonRef.interactable = isEnabled;
			}
			else
			{
				StopCoroutine("ToggleStartButtonAsync");
				StartCoroutine("ToggleStartButtonAsync");
			}
		}
	}

	private IEnumerator ToggleStartButtonAsync()
	{
		PlayButtonRef.interactable = false;
		yield return new WaitForSeconds(5.0f);
		PlayButtonRef.interactable = true;
	}
}
