/*
 * Sends HTTP requests through static calls that run as coroutines on one shared component, found
 * in the scene or created on first use and kept across scene loads. Each CreateWebcall overload
 * builds a request, some with a form carrying a Service field. The coroutine hands the finished
 * WWW to the callback when the download completes. Once the application starts quitting, running
 * requests stop and new ones are dropped. MD5Hash turns text into a hex digest string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public delegate void OnWebcallFinishedEventHandler(WWW Webcall);

[AddComponentMenu("Scripts/Utilities/Web Call Utils")]
public class WebCallUtils : MonoBehaviour
{
    /// <summary>
    /// MainApi is the default Url of every CreateWebcall overload.
    /// </summary>
    public const string MainApi = "http://stats.example/ev_stats/api_1.php";

    public const string ChallengeApi = "http://stats.example/ev_stats/ev_challenge.php";

    public const string EventApi = "http://stats.example/ev_stats/ev_event.php";

    public const string LocalizationApi = "http://stats.example/ev_stats/Localization/Localization.php";

    public const string EVStorePage = "https://play.google.com/store/apps/details?id=com.Welsato.Escape_Velocity";

    private static WebCallUtils _WebCallUtil;

    private static bool _ApplicationIsClosing;

    private static WebCallUtils WebCallUtil
    {
        get
        {
            if(_WebCallUtil == null)
            {
                // An instance already in the scene is reused before a new object is created.
                if((_WebCallUtil = GameObject.FindObjectOfType<WebCallUtils>() )== null)
                {
                    _WebCallUtil = new GameObject("webCallUtil").AddComponent<WebCallUtils>();
                }
            }

            return _WebCallUtil;
        }
    }

    private void Start()
    {
        // Kept across scene loads so that requests started before a level change still finish and
        // call back.
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    private void OnApplicationQuit()
    {
        _ApplicationIsClosing = true;
        this.StopAllCoroutines();
    }

    private IEnumerator Webcall(WWWForm Form, OnWebcallFinishedEventHandler Callback, string Url)
    {
        WWW webCall = new WWW(Url, Form);

        // Yielding on the WWW waits for the download to finish; the callback gets it whether or
        // not the request succeeded, so it must check for errors itself.
        yield return webCall;

        if (Callback != null)
        {
            Callback.Invoke(webCall);
        }
    }

    private IEnumerator Webcall(OnWebcallFinishedEventHandler Callback, string Url)
    {
        // Without a form, WWW sends a GET request.
        WWW webCall = new WWW(Url);

        yield return webCall;

        if (Callback != null)
        {
            Callback.Invoke(webCall);
        }
    }

    public static void CreateWebcall(string Url = MainApi, OnWebcallFinishedEventHandler Callback = null)
    {
        if (!WebCallUtils._ApplicationIsClosing)
        {
            WebCallUtil.StartCoroutine(WebCallUtil.Webcall(Callback, Url));
        }
    }

    public static void CreateWebcall(WWWForm Fields, string Url = MainApi, OnWebcallFinishedEventHandler Callback = null)
    {
        if (!WebCallUtils._ApplicationIsClosing)
        {
            WebCallUtil.StartCoroutine(WebCallUtil.Webcall(Fields, Callback, Url));
        }
    }

    public static void CreateWebcall(string Service, string Url = MainApi, OnWebcallFinishedEventHandler Callback = null)
    {
        if (!WebCallUtils._ApplicationIsClosing)
        {
            WWWForm ServiceForm = new WWWForm();

            ServiceForm.AddField("Service", Service);

            WebCallUtil.StartCoroutine(WebCallUtil.Webcall(ServiceForm, Callback, Url));
        }
    }

    public static void CreateWebcall(string Service, Dictionary<string, string> Fields, string Url = MainApi,
        OnWebcallFinishedEventHandler Callback = null)
    {
        if (!WebCallUtils._ApplicationIsClosing)
        {
            WWWForm ServiceForm = new WWWForm();

            ServiceForm.AddField("Service", Service);

            if (Fields != null)
            {
                foreach (KeyValuePair<string, string> pair in Fields)
                {
                    ServiceForm.AddField(pair.Key, pair.Value);
                }
            }

            WebCallUtil.StartCoroutine(WebCallUtil.Webcall(ServiceForm, Callback, Url));
        }
    }

    public static void CreateWebcall(string Service, WWWForm Fields, string Url = MainApi,
        OnWebcallFinishedEventHandler Callback = null)
    {
        if (!WebCallUtils._ApplicationIsClosing)
        {
            // The Service field is added to the caller's own form, so reusing that form adds the
            // field again.
            Fields.AddField("Service", Service);

            WebCallUtil.StartCoroutine(WebCallUtil.Webcall(Fields, Callback, Url));
        }
    }

    public static string MD5Hash(string Text)
    {
        UTF8Encoding encoder = new UTF8Encoding();
        byte[] stringBytes = encoder.GetBytes(Text);
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(stringBytes);

        string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, e.g. 10 becomes a and is padded to 0a,
            // so the 16-byte MD5 digest gives 32 characters.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
