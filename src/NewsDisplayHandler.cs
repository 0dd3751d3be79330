/*
 * Opens the news window only after an internet check passes: a request sets a pending flag and
 * asks the connection component to check, and the availability event uses up that flag to open the
 * window once.
 */
using UnityEngine;

[AddComponentMenu("Scripts/GUI/News/News Display Handler")]
public class NewsDisplayHandler : MonoBehaviour
{
    public NewsDisplayWindowGUI NewsDisplayWindowPrefab;

    /// <summary>
    /// Static, so all handlers share them; the event is hooked only once, and if no connection
    /// exists at Start, a later handler tries again.
    /// </summary>
    private static bool _AlreadySubscribed;
    private static bool _NeedToOpen;

    private void Start()
    {
        if (!_AlreadySubscribed)
        {
            WebConnection webConnection = FindObjectOfType<WebConnection>();
            if (webConnection != null)
            {
                webConnection.OnInternetAvailable += OnInternetAvailable;
                _AlreadySubscribed = true;
            }
        }
    }

    public void CreateNewsDisplayWindow()
    {
        WebConnection webConnection = FindObjectOfType<WebConnection>();
        if (webConnection != null)
        {
            _NeedToOpen = true;
            webConnection.CheckInternetConnection();
        }
    }

    private void OnInternetAvailable()
    {
        // Availability events that arrive with no pending request do nothing.
        if (_NeedToOpen)
        {
            HangarInspectUtils.ToggleNewsDisplay(NewsDisplayWindowPrefab.gameObject);
            _NeedToOpen = false;
        }
    }
}
