/*
 * Builds the PvP window's two tabs: one lists the player's Facebook friends as rows to challenge,
 * the other lists challenges fetched from the server. Opening starts with a Facebook permission
 * check. Once user_friends is granted, the contact list is requested, and OnGetContactsFinished
 * caches it and builds both tabs. The cached contacts also supply the other player for each
 * challenge row, and refresh rebuilds both tabs from that cache while fetching the challenges
 * again.
 */
using System.Collections.Generic;
using Facebook;
using Soomla;
using Soomla.Profile;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Pvp/Pvp Challenge Window GUI")]
public class PvpChallengeWindow : MonoBehaviour
{
    public ChallengeInfoRowGUI ChallengeInfoPrefab;
    public FriendRowGUI FriendRowPrefab;
    /// <summary>
    /// Static, so the contact list outlives this window and is shared by every instance; it stays
    /// null until a Facebook contact fetch finishes.
    /// </summary>
    private static SocialPageData<UserProfile> _SocialPageData;

    public RectTransform TabSelectionButtonHolder;
    public RectTransform TabHolder;

    public void InitializeChallengeWindow()
    {
        Debug.LogWarning("Initialize");
        // Nothing happens unless the player is logged in to Facebook.
        if (SoomlaProfile.IsLoggedIn(Provider.FACEBOOK))
        {
            FB.API("me/permissions", HttpMethod.GET, delegate (FBResult result)
            {
                // The raw reply is split on '}' so that each piece holds one permission entry. The
                // first piece mentioning user_friends decides, and the permission counts as
                // granted only if that same piece contains "granted".
                string[] Permissions = result.Text.Split('}');
                bool FriendsPermissionGranted = false;
                foreach (string Permission in Permissions)
                {
                    if (Permission.ToLower().Contains("user_friends"))
                    {
                        FriendsPermissionGranted = Permission.ToLower().Contains("granted");
                        break;
                    }
                }

                if (FriendsPermissionGranted)
                {
                    Debug.LogWarning("Player logged in, get their contact list.");
                    ProfileEvents.OnGetContactsFinished += OnGetContactsFinished;
                    SoomlaProfile.GetContacts(Provider.FACEBOOK);
                }
                else
                {
                    PopupGUI DescriptionPopup = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
                    // Pressing OK asks Facebook to log in with user_friends, and contacts are
                    // requested whatever the login result is.
                    DescriptionPopup.InitializePopup("Facebook requires friends permission to display the list.", () =>
                    {
                        FB.Login("user_friends", delegate (FBResult fbresult)
                        {
                            // The handler is subscribed before the request so the finish event
                            // isn't missed.
                            ProfileEvents.OnGetContactsFinished += OnGetContactsFinished;
                            SoomlaProfile.GetContacts(Provider.FACEBOOK);
                        });
                    });
                }
            });
        }
    }

    private void OnGetContactsFinished(Provider provider, SocialPageData<UserProfile> socialPageData, string status)
    {
        Debug.LogWarning("Get contacts finished");

        if (provider == Provider.FACEBOOK)
        {
            Debug.LogWarning("Provider is facebook");
            _SocialPageData = socialPageData;
            // Unsubscribing here means each later fetch must subscribe again, as both request
            // paths do; a result for another provider leaves the handler subscribed.
            ProfileEvents.OnGetContactsFinished -= OnGetContactsFinished;
            Debug.LogWarning("Length of friendlist: " + _SocialPageData.PageData.Count);
            Debug.LogWarning("Setup panels");
            SetupSendRequestsTab();
            SetupPendingRequestsTab();
        }
    }

    /// <summary>
    /// The challenges tab is TabHolder's first child, holding "requestHolder". Existing rows are
    /// destroyed, then each non-empty ';'-separated entry after "OK!" and the first ':' becomes a
    /// PvpChallengeData and a row.
    /// </summary>
    private void SetupPendingRequestsTab()
    {
        WWWForm Form = new WWWForm();
        Form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
        Form.AddField("PlayerID", SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK).ProfileId);
        WebCallUtils.CreateWebcall("GET_CHALLENGES", Form, "http://game-stats.example/ev_stats/ev_challenge.php",
        result =>
        {
            if (string.IsNullOrEmpty(result.error))
            {
                Debug.LogWarning("Webcall done, result: " + result.text);
                if (result.text.Contains("OK!"))
                {
                    RectTransform ContentTab = TabHolder.GetChild(0) as RectTransform;
                    if (ContentTab != null)
                    {
                        RectTransform ContentHolder = GUIUtils.GetChild(ContentTab, "requestHolder");
                        if (ContentHolder != null)
                        {
                            foreach (RectTransform Child in ContentHolder)
                            {
                                Destroy(Child.gameObject);
                            }
                            int AddedElements = 0;
                            string Text = result.text.Replace("OK!", string.Empty).Split(':')[1];
                            string[] Lines = Text.Split(';');
                            foreach (string Challenge in Lines)
                            {
                                if (string.IsNullOrEmpty(Challenge))
                                {
                                    continue;
                                }

                                PvpChallengeData Data = new PvpChallengeData(Challenge);
                                ChallengeInfoRowGUI ChallengeRow = Instantiate(ChallengeInfoPrefab) as ChallengeInfoRowGUI;
                                ChallengeRow.transform.SetParent(ContentHolder, false);
                                UserProfile OtherPlayer = null;
                                if (_SocialPageData != null)
                                {
                                    // The other player is the first contact whose ID equals
                                    // Challenger or Opponent; with no match or no cached contacts
                                    // it stays null.
                                    foreach (UserProfile Player in _SocialPageData.PageData)
                                    {
                                        if (Data.Challenger == Player.ProfileId)
                                        {
                                            OtherPlayer = Player;
                                            break;
                                        }
                                        else if (Data.Opponent == Player.ProfileId)
                                        {
                                            OtherPlayer = Player;
                                            break;
                                        }
                                    }
                                }
                                ChallengeRow.InitializeChallengeInfo(Data, OtherPlayer);
                                AddedElements++;
                            }
                            if (AddedElements > 0)
                            {
                                // Holder height is the first row's height times the rows added, so
                                // 5 rows of 80 units give 400.
                                ContentHolder.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (ContentHolder.GetChild(0) as RectTransform).rect.height * AddedElements);
                            }
                        }
                    }
                }
            }
            else
            {
                Debug.LogError("Error during call:\n" + result.error);
            }
        });
    }

    /// <summary>
    /// The friends tab is TabHolder's second child, holding "friendRowHolder". Old rows are cleared
    /// and one FriendRowGUI is added per cached contact; without cached contacts the holder is only
    /// emptied.
    /// </summary>
    private void SetupSendRequestsTab()
    {
        Debug.LogWarning("Setup send requests tab");

        RectTransform ContentTab = TabHolder.GetChild(1) as RectTransform;
        if (ContentTab != null)
        {
            Debug.LogWarning("Challenge friends tab not null");
            RectTransform ContentHolder = GUIUtils.GetChild(ContentTab, "friendRowHolder");
            if (ContentHolder != null)
            {
                foreach (RectTransform Child in ContentHolder)
                {
                    Destroy(Child.gameObject);
                }
                Debug.LogWarning("Friend row holder not null");
                int AddedElements = 0;
                IEnumerable<UserProfile> PlayerSource = new List<UserProfile>();
                if (_SocialPageData != null)
                {
                    PlayerSource = _SocialPageData.PageData;
                }                

                foreach (UserProfile Contact in PlayerSource)
                {
                    Debug.LogWarning("Add row for " + Contact.ProfileId);
                    FriendRowGUI FriendRow = Instantiate(FriendRowPrefab) as FriendRowGUI;
                    FriendRow.transform.SetParent(ContentHolder, false);
                    FriendRow.InitializeFriendRow(Contact);
                    AddedElements++;
                }
                if (AddedElements > 0)
                {
                    ContentHolder.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (ContentHolder.GetChild(0) as RectTransform).rect.height * AddedElements);
                }
            }
        }
    }

    /// <summary>
    /// Activates the tab whose name, ignoring case, is TabName plus "tab", so "Friends" shows a tab
    /// named "FriendsTab". The selection button at the same index is disabled for the shown tab, so
    /// buttons must be in the same order as the tabs.
    /// </summary>
    public void OnTabSelectionButtonPressed(string TabName)
    {
        int Index = 0;
        foreach (RectTransform Tab in TabHolder)
        {
            Tab.gameObject.SetActive(Tab.name.ToLower() == TabName.ToLower() + "tab");
            RectTransform SelectionButtonRect = TabSelectionButtonHolder.GetChild(Index) as RectTransform;
            SelectionButtonRect.GetComponent<Button>().interactable = !Tab.gameObject.activeSelf;
            Index++;
        }
    }

    public void OnCloseButtonPressed()
    {
        HangarInspectUtils.TogglePvpChallengeWindow(null);
    }

    private void OnDestroy()
    {
        // Removes the handler in case the window is destroyed while a contact fetch is still
        // pending.
        ProfileEvents.OnGetContactsFinished -= OnGetContactsFinished;
    }

    /// <summary>
    /// Contacts aren't fetched again; the friends tab is rebuilt from the cache and the challenges
    /// are requested again.
    /// </summary>
    public void OnRefreshButtonPressed()
    {
        SetupSendRequestsTab();
        SetupPendingRequestsTab();
    }
}
