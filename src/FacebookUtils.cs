using System;
using UnityEngine;
using Facebook;
using Soomla.Profile;
using System.Text.RegularExpressions;

/// <summary>
/// This is used to interface with Soomla Profile system and the facebook sdk
/// </summary>
public static class FacebookUtils
{
    static bool _IsFacebookAllowed;
    static bool _AlreadyRatedTheGame = false;
    static bool _AlreadyLikedThePage = false;
    static bool _AlreadyInitialized = false;
    static Provider _Provider = Provider.FACEBOOK;

    /// <summary>
    /// Reads the stored flags only on the first call; later calls leave the in-memory state
    /// untouched.
    /// </summary>
    public static void Initialize()
    {
        if (_AlreadyInitialized == false)
        {
            _AlreadyInitialized = true;

            // Facebook is allowed by default when nothing has been stored yet.
            _IsFacebookAllowed = CustomPlayerPrefs.GetBool("isFacebookAllowed", true);
            _AlreadyRatedTheGame = CustomPlayerPrefs.GetBool("alreadyRatedTheGame", false);
            _AlreadyLikedThePage = CustomPlayerPrefs.GetBool("alreadyLikedThePage", false);
        }
    }

    public static string FormatFacebookResponse(string FacebookText)
    {
        Regex regToWorkWith = new Regex(@"\\U([0-9A-F]{4})", RegexOptions.IgnoreCase);
        string text = regToWorkWith.Replace(FacebookText, delegate(System.Text.RegularExpressions.Match match)
        {
            return ((char)int.Parse(match.Groups[1].Value, System.Globalization.NumberStyles.HexNumber)).ToString();
        });
        return text;
    }
        
    /// <summary>
    /// Stores the opt-out in both CustomPlayerPrefs and plain PlayerPrefs, then saves so the choice
    /// survives a restart.
    /// </summary>
    public static void DisableFacebook()
    {
        if (_IsFacebookAllowed == true)
        {
            _IsFacebookAllowed = false;
            CustomPlayerPrefs.SetEntry("isFacebookAllowed", false);
            PlayerPrefs.SetString("isFacebookAllowed", false.ToString());
            PlayerPrefs.Save();
        }
    }

    #region commands
    /// <summary>
    /// Provides safe invite.
    /// </summary>
    /// <returns><c>false</c>, if user declined invite system or is not logged in, <c>true</c> otherwise.</returns>
    /// <param name="message">Message that will be sent to users.</param>
    public static bool SafeInvite(string message)
    {
        // The SafeX methods all check in the same order: opt-out, then any already-done flag, then
        // login. Each returns false without acting at the first failed check.
        if (_IsFacebookAllowed == false)
        {
            return false;
        }

        if (Soomla.Profile.SoomlaProfile.IsLoggedIn(_Provider))
        {
            // True only means the invite was requested, not that anyone received it.
            Soomla.Profile.SoomlaProfile.Invite(_Provider, message, null, string.Empty, null);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Provides safe post.
    /// </summary>
    /// <returns><c>false</c>, if user declined post system or is not logged in, <c>true</c> otherwise.</returns>
    /// <param name="title">Post title.</param>
    /// <param name="caption">Post caption.</param>
    /// <param name="message">Post message.</param>
    public static bool SafePost(string title, string caption, string message)
    {
        Debug.LogWarning("Post called");
        if (_IsFacebookAllowed == false)
        {
            Debug.LogWarning("  |_ facebook not allowed");
            return false;
        }

        if (Soomla.Profile.SoomlaProfile.IsLoggedIn(_Provider))
        {
            GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Facebook").SetEventAction("Post"));
            Debug.LogWarning("    |_ user logged in, post");

            string name = title;
            string cap = caption;

            // Arguments left empty or null fall back to the SDK's own defaults. Only the name,
            // caption and description come from the caller.
            FB.Feed( string.Empty, string.Empty, name, cap, message, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, null );

            return true;
        }
        else
        {
            Debug.LogWarning("Some error happened");
        }

        return false;
    }

    /// <summary>
    /// Provides safe like page.
    /// </summary>
    /// <returns>false is page already liked, <c>false</c>, if user declined page like system or is not logged in, <c>true</c> otherwise.</returns>
    /// <param name="Page">String representing the page to be liked, FORMAT: ://</param>
    public static bool SafeLikePage(string Page)
    {
        if (_IsFacebookAllowed == false)
        {
            return false;
        }

        if (_AlreadyLikedThePage == true)
        {
            return false;
        }
        
        if (Soomla.Profile.SoomlaProfile.IsLoggedIn(_Provider))
        {
            // An empty or null page falls back to a fixed page path.
            string fixedPage = string.IsNullOrEmpty(Page) ? "pages/Sample-Page/100000000000000" : Page;

            Soomla.Profile.SoomlaProfile.Like(_Provider, fixedPage, null);
            // The liked flag is kept only in memory, so unlike the rating it resets on the next
            // launch.
            _AlreadyLikedThePage = true;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Provides safe like page.
    /// </summary>
    /// <returns>false if page already liked, <c>false</c>, if user declined page like system or is not logged in, <c>true</c> otherwise.</returns>
    /// <param name="Page">Page, String representing the page to be liked, FORMAT: ://</param>
    public static bool SafeLikePage(PopupGUI ConfirmationPopup, string Page, string Message)
    {
        if (_IsFacebookAllowed == false)
        {
            return false;
        }

        if (_AlreadyLikedThePage == true)
        {
            return false;
        }
        
        if (Soomla.Profile.SoomlaProfile.IsLoggedIn(_Provider))
        {
            string fixedPage = string.IsNullOrEmpty(Page) ? "pages/Sample-Page/100000000000000" : Page;

            // Returns true once the popup is shown, whether or not the user confirms. The page
            // counts as liked only inside the confirm callback.
            PopupGUI poddi = GameObject.Instantiate(ConfirmationPopup) as PopupGUI;
            poddi.InitializePopup(Message, () =>
                {
                    Soomla.Profile.SoomlaProfile.Like(_Provider, fixedPage, null);
                    _AlreadyLikedThePage = true;
                }, null);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Provides safe like page.
    /// </summary>
    /// <returns>false if page already liked, <c>false</c>, if user declined page like system or is not logged in, <c>true</c> otherwise.</returns>
    /// <param name="Page">Page, String representing the page to be liked, FORMAT: ://</param>
    public static bool SafeLikePage(PopupGUI ConfirmationPopup, string Page, int Message)
    {
        if (_IsFacebookAllowed == false)
        {
            return false;
        }

        if (_AlreadyLikedThePage == true)
        {
            return false;
        }
        
        if (Soomla.Profile.SoomlaProfile.IsLoggedIn(_Provider))
        {
            string fixedPage = string.IsNullOrEmpty(Page) ? "pages/Sample-Page/100000000000000" : Page;

            PopupGUI poddi = GameObject.Instantiate(ConfirmationPopup) as PopupGUI;
            // Same as the string overload, but the message is passed as an int to InitializePopup.
            poddi.InitializePopup(Message, () =>
                {
                    Soomla.Profile.SoomlaProfile.Like(_Provider, fixedPage, null);
                    _AlreadyLikedThePage = true;
                }, null);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Provides safe rate game.
    /// </summary>
    /// <returns><c>false</c>, if user declined rate system or is not logged in, <c>true</c> otherwise.</returns>
    public static bool SafeRateGame()
    {
        if (_IsFacebookAllowed == false)
        {
            return false;
        }
        
        if (_AlreadyRatedTheGame == true)
        {
            return false;
        }

        if (Soomla.Profile.SoomlaProfile.IsLoggedIn(_Provider))
        {
            // The handler is subscribed once, however many calls get this far.
            ProfileEvents.OnUserRatingEvent -= OnUserRatingEvent;
            ProfileEvents.OnUserRatingEvent += OnUserRatingEvent;

            Soomla.Profile.SoomlaProfile.OpenAppRatingPage();
            
            return true;
        }

        return false;
    }

    private static void OnUserRatingEvent()
    {
        // The rated flag is set only when the rating event fires, not when the page opens,
        // so a user who leaves the page without rating can be asked again.
        _AlreadyRatedTheGame = true;
        CustomPlayerPrefs.SetEntry("alreadyRatedTheGame", true);
        PlayerPrefs.SetString("alreadyRatedTheGame", true.ToString());
        PlayerPrefs.Save();
    }
    #endregion

    #region Other methods

    public static bool IsFacebookAllowed { get { return _IsFacebookAllowed; } }

    public static bool AlreadyRatedTheGame { get { return _AlreadyRatedTheGame; } }
    #endregion
}
