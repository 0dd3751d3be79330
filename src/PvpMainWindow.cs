/*
 * Requests the player's Facebook contacts at most once per run and caches them in a static field,
 * and its challenges button opens a PvpChallengeWindow. The contacts callback is subscribed only
 * while a request is pending, and it is removed on success or when the window is destroyed. The
 * class is marked Obsolete.
 */
using UnityEngine;
using Soomla.Profile;
using Soomla.Store;
using send = Soomla.Profile.SoomlaProfile;

[AddComponentMenu("Scripts/GUI/Pvp/Main Pvp Window GUI")]
[System.Obsolete("This class is no longer needed, becuase its functionality was added straight to the hangar gui.")]
public class PvpMainWindow : MonoBehaviour 
{
	public PvpChallengeWindow ChallengeWindowPrefab;

	// prevent the social page data from being dumped by the garbage collector
	private static SocialPageData<UserProfile> _SocialPageData;

	/// <summary>
	/// The request is sent only when nothing is cached yet and the player is logged in to Facebook.
	/// If the window is destroyed before the reply arrives, the cache stays empty, and the next
	/// call asks again.
	/// </summary>
	public void InitializePvpWindow()
	{
		// get the social contacts
		if(_SocialPageData == null && Soomla.Profile.SoomlaProfile.IsLoggedIn(Provider.FACEBOOK))
		{
			ProfileEvents.OnGetContactsFinished += OnGetContactsFinished;
			Soomla.Profile.SoomlaProfile.GetContacts(Provider.FACEBOOK);
		}
	}

	private void OnGetContactsFinished(Provider provider, SocialPageData<UserProfile> socialPageData, string status)
	{
		// Replies from other providers are ignored, and the handler stays subscribed while it
		// waits for the Facebook reply.
		if(provider == Provider.FACEBOOK)
		{
			_SocialPageData = socialPageData;
			ProfileEvents.OnGetContactsFinished -= OnGetContactsFinished;
		}
	}

	// ------------ onPressed functions -------------
	public void OnChallengesButtonPressed()
	{
		PvpChallengeWindow newWindow = Instantiate(ChallengeWindowPrefab) as PvpChallengeWindow;
		newWindow.InitializeChallengeWindow();
	}

	public void OnLeaderboardsButtonPressed()
	{

	}

	public void OnEventsButtonPressed()
	{

	}

	public void OnCloseButtonPressed()
	{
		GameObject.Destroy(this.gameObject);
	}

	private void OnDestroy()
	{
		// Unsubscribing here stops the static event from calling a destroyed window.
		ProfileEvents.OnGetContactsFinished -= OnGetContactsFinished;
	}
}
