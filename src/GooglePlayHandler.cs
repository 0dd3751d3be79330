/*
 * Sets up the Google Play Games platform at start and signs the player in. Start activates the
 * platform and, if an earlier sign-in stored a flag in PlayerPrefs, authenticates straight away.
 * AuthenticatePlayer disables the main menu's start button while sign-in is pending, enables it
 * again in each callback path, and loads CustomPlayerPrefs once signed in. A debug button can also
 * trigger sign-in by hand.
 */
using UnityEngine;

public class GooglePlayHandler : MonoBehaviour
{
    /// <summary>
    /// A value above 0 under this key triggers auto sign-in. PlayerPrefs.GetInt returns 0 for a
    /// missing key, so a first launch does not sign in automatically.
    /// </summary>
    public static string AutoAuthenticateKey    = "GoogleAuthenticated";
    public              bool ShowDebugGUI       = false;
    
    private void Start()
    {
        InitializeGooglePlayGamesPlatform();

        AutoAuthenticationCheck();
    }

    private void OnLevelWasLoaded(int level)
    {
        // Player prefs are reloaded whenever the scene with build index 1 loads.
        if (level == 1)
        {
            CustomPlayerPrefs.Load();
        }
    }

    private void OnGUI()
    {
        if (ShowDebugGUI)
        {
            if (GUI.Button(new Rect(0, 0, 300, 300), "Authenticate"))
            {
                AuthenticatePlayer();
            }
        }
    }

    private void AutoAuthenticationCheck()
    {
        if (PlayerPrefs.GetInt(AutoAuthenticateKey) > 0)
        {
            GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("MainMenu").SetEventAction("GoogleAutoAuthentication"));

            AuthenticatePlayer();
        }
    }

    public static void InitializeGooglePlayGamesPlatform()
    {
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();

        // InitializeInstance has to come before Activate. Activate makes Play Games the
        // Social.Active platform, so the Social calls below go through it.
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    public void AuthenticatePlayerButton()
    {
        GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("MainMenu").SetEventAction("GoogleAuthenticationButton"));

        AuthenticatePlayer();
    }
    
    public void AuthenticatePlayer()
    {
        // Logs whether the user was already signed in before this attempt.
        print("Authentication attempt: " + Social.localUser.authenticated);

        // Looked up once; the callbacks use this captured reference.
        MainMenuGUI mainMenu = FindObjectOfType<MainMenuGUI>();
        if (mainMenu != null)
        {
            mainMenu.ToggleStartButton(false);
        }

        Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    print("Successful Authentication");

                    ActiveGooglePlayButton gplayButton = FindObjectOfType<ActiveGooglePlayButton>();
                    if (gplayButton != null)
                    {
                        gplayButton.OnPlayerAutchenticated();
                    }

                    CustomPlayerPrefs.Load();

                    // The flag is stored only after a successful sign-in, so the next Start signs
                    // in automatically.
                    SaveAuthenticationState();

                    if (mainMenu != null)
                    {
                        mainMenu.ToggleStartButton(true);
                    }
                }
                else
                {
                    print("Unsucessful Authentication");
                    // On failure, a second sign-in goes directly through the Play Games instance.
                    // This path notifies the button whatever the result and loads prefs only if
                    // signed in, but it does not store the auto-sign-in flag.
                    GooglePlayGames.PlayGamesPlatform.Instance.localUser.Authenticate((authenticated) =>
                    {
                        ActiveGooglePlayButton gplayButton = FindObjectOfType<ActiveGooglePlayButton>();
                        if (gplayButton != null)
                        {
                            gplayButton.OnPlayerAutchenticated();
                        }

                        if (authenticated)
                        {
                            Debug.LogWarning("Load player data");
                            CustomPlayerPrefs.Load();
                        }

                        if (mainMenu != null)
                        {
                            mainMenu.ToggleStartButton(true);
                        }
                    });
                }
            });
    }

    public void SaveAuthenticationState()
    {
        PlayerPrefs.SetInt(AutoAuthenticateKey, 1);
    }
}
