/*
 * Checks the installed game version against a version returned by a web call and prompts the
 * player when they differ. On Start it initializes localization and takes the version from a
 * GoogleAnalyticsV3 component's bundleVersion if one is in the scene. It then sends a web call
 * tagged CURRENT_VERSION that carries the device identifier. When the call returns, OnWebcallDone
 * compares the response text with that version: a match sets the up-to-date flag, and a mismatch
 * logs a warning and spawns a popup. Both values are static, so all instances share them and other
 * code reads them through the static properties.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/Utilities/APK Version Check")]
public class APKVersionCheck : MonoBehaviour {
    /// <summary>
    /// Stays "1.0" when no GoogleAnalyticsV3 is found in Start.
    /// </summary>
    static string _CurrentGameVersion = "1.0";
    /// <summary>
    /// Only written after an error-free response, so it stays false while the call is pending or
    /// after a failed call.
    /// </summary>
    static bool _IsGameUpToDate = false;

    public PopupGUI NotificationPopupPrefab;


    void Start() {
        Localization.InitializeLocalization();

        GoogleAnalyticsV3 googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();
        if(googleAnalytics != null) {
            _CurrentGameVersion = googleAnalytics.bundleVersion;
        }

        OnWebcallFinishedEventHandler finishHandler = new OnWebcallFinishedEventHandler(OnWebcallDone);
        const string webcallID = "CURRENT_VERSION";

        Dictionary<string, string> additionalData = new Dictionary<string, string>();
        additionalData.Add("DeviceUID", SystemInfo.deviceUniqueIdentifier);

        WebCallUtils.CreateWebcall(webcallID, additionalData, "http://versioncheck.example/ev_stats/api_1.php", finishHandler);
    }


    void OnWebcallDone(WWW Webcall) {
        // On error the flag is left unchanged and no popup is shown.
        if(!string.IsNullOrEmpty(Webcall.error)) {
            Debug.LogError("Error during webcall:\n" + Webcall.error);
            return;
        }

        // This is an exact string comparison, so "1.2" against a response of "1.2\n" counts as out
        // of date.
        _IsGameUpToDate = Webcall.text == _CurrentGameVersion;
        if(Webcall.text != _CurrentGameVersion) {
            Debug.LogWarning("Current version is invalid!");

            PopupGUI newPopup = Instantiate(NotificationPopupPrefab) as PopupGUI;
            if(newPopup != null) {
                // The two pairs fill the CurrentVersion and StoreVersion variables of the popup
                // text, and OnPopupAccepted is passed as the callback that opens the store page.
                newPopup.InitializePopup(7,
                    new LocalizationVariablePair[] { new LocalizationVariablePair("CurrentVersion", _CurrentGameVersion.ToString()), new LocalizationVariablePair("StoreVersion", Webcall.text) },
                    OnPopupAccepted,
                    null
                );
            }
        }
    }

    void OnPopupAccepted() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
    }

    public static string CurrentGameVersion {
        get {
            return _CurrentGameVersion;
        }
    }

    public static bool IsGameUpToDate {
        get {
            return _IsGameUpToDate;
        }
    }
}
