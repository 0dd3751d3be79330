/*
 * Tracks whether the device can reach the internet and posts device statistics, from one object
 * kept across scene loads. Start runs a reachability check and sends a form describing the device.
 * The check looks at the connection type first: an unacceptable type raises OnInternetUnavailable
 * at once. Otherwise a Ping starts and Update polls it, raising OnInternetAvailable if the ping
 * completes within two seconds and OnInternetUnavailable if not. Requests run as coroutines that
 * yield on a WWW, and an optional debug overlay can trigger each action by hand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Parameterless signatures for the availability events raised after each check.
/// </summary>
public delegate void InternetAvailableEventHandler();
public delegate void InternetUnavailableEventHandler();

/// <summary>
/// This class handles connection to our own servers
/// </summary>
public class WebConnection : MonoBehaviour
{
	/// <summary>
	/// Address pinged by CheckInternetConnection; Unity's Ping takes an IP address string.
	/// </summary>
	private static string WELSATO_HU = "203.0.113.10";

    /// <summary>
    /// delegate event, will fire only if we realize net is present!
    /// </summary>
    public event InternetAvailableEventHandler OnInternetAvailable;
    /// <summary>
    /// Raised both when the connection type is rejected and when the ping misses its deadline.
    /// </summary>
    public event InternetUnavailableEventHandler OnInternetUnavailable;

    /// <summary>
    /// Seconds a ping may stay unanswered, compared with Time.time - pingStartTime in
    /// InternetUpdateCheck.
    /// </summary>
    [SerializeField]
    private const float waitingTime = 2.0f;
    /// <summary>
    /// Non-null only while a check is in flight; InternetUpdateCheck clears it once an outcome is
    /// reported.
    /// </summary>
    private Ping ping = null;
    private float pingStartTime = 0.0f;

    /// <summary>
    /// Result of the most recent completed check; false until a ping succeeds.
    /// </summary>
    [SerializeField]
	private bool InternetAvailabilityLastCheck = false;
    [SerializeField]
	private bool DebugGUI = false;

    /// <summary>
    /// When false, a carrier data connection counts as no internet and no ping is sent.
    /// </summary>
    [SerializeField]
    private bool allowCarrierDataNetwork = true;

    public void Start()
    {
        // Keeps this component alive across scene loads, so later checks and subscribers share the
        // same instance.
        DontDestroyOnLoad(gameObject);

        CheckInternetConnection();
        SendDeviceInformation();
    }

    public void Update()
    {
        InternetUpdateCheck();
    }

    /// <summary>
    /// Debug overlay shown when DebugGUI is set. It offers the current status, a manual check, the
    /// carrier-data toggle, a device-info post and a post of the fixed "tutorial_finished"
    /// checkpoint.
    /// </summary>
    private void OnGUI()
    {
        if (DebugGUI)
        {
            GUILayout.BeginVertical();
            GUILayout.Label("INTERNET AVAILABLE: " + this.InternetAvailabilityLastCheck);
            if (GUILayout.Button("Check"))
            {
                this.CheckInternetConnection();
            }
            this.allowCarrierDataNetwork = GUILayout.Toggle(this.allowCarrierDataNetwork, "Allow Carrier Data Network");
            if (GUILayout.Button("SEND INFO"))
            {
                SendDeviceInformation();
            }
            if (GUILayout.Button("CHECKPOINT"))
            {
                SendCheckpoint("tutorial_finished");
            }
            GUILayout.EndVertical();
        }
    }

    /// <summary>
    /// Gets the reference for the WebConnection class
    /// </summary>
    /// <returns>The web connection.</returns>
    public static WebConnection GetWebConnection()
    {
        // Returns an existing WebConnection from the scene and creates one on a new GameObject
        // only when none is found. A newly created one gets Start from Unity, which begins a check
        // and a device-info post.
        WebConnection sWebConnectionRef = GameObject.FindObjectOfType<WebConnection>();

		// Only create webconnection if it's completly missing!
		if( sWebConnectionRef == null )
		{
	        GameObject wcObj=new GameObject("WebConnection");
	        sWebConnectionRef = wcObj.AddComponent<WebConnection>();
		}
		
        return sWebConnectionRef;
    }

    /// <summary>
    /// Sends the device information.
    /// </summary>
    private void SendDeviceInformation()
    {

        // Runs the upload as a coroutine on this component, so the request is driven by this
        // object's lifetime.
        StartCoroutine(SendDeviceInformationAsync());
    }

    private IEnumerator SendDeviceInformationAsync()
    {
        // Posts the service name, the device's unique identifier and the semicolon-joined system
        // info as form fields.
        WWWForm l_wwwForm = new WWWForm();
        l_wwwForm.AddField("Service", "DEVICE_INFO");
        l_wwwForm.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
        l_wwwForm.AddField("DeviceInfo", SerializeSystemInfoToString());

        WWW l_www = new WWW("https://stats.example/ev_stats/api_1.php", l_wwwForm);
        print("www created yielding for answer");

        // Yielding the WWW suspends the coroutine until the request completes.
        yield return l_www;

        // Logs the reply only when error is null or empty.
        if (string.IsNullOrEmpty(l_www.error))
        {
            print(("WWW returned: " + l_www.text + " \nWWW error: " + l_www.error));
        }
    }

    private void SendCheckpoint(string Checkpoint)
    {
        StartCoroutine(SendCheckpointAsync(Checkpoint));
    }

    private IEnumerator SendCheckpointAsync(string Checkpoint)
    {
        WWWForm l_wwwForm = new WWWForm();
        l_wwwForm.AddField("Service", "CHECKPOINT");
        l_wwwForm.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
        l_wwwForm.AddField("Checkpoint", Checkpoint);

        // Same endpoint path as the device-info post, but it sends a Checkpoint field instead of
        // DeviceInfo. The reply and error are logged whatever the outcome.
        WWW l_www = new WWW("http://stats.example/ev_stats/api_1.php", l_wwwForm);
        print("www created yielding for answer");

        yield return l_www;

        print(("WWW returned: " + l_www.text + " \n WWW error: " + l_www.error));
    }

    /// <summary>
    /// Checks the Internet Connection.
    /// </summary>
    public void CheckInternetConnection()
    {
        // Despite its name, the flag is true when the connection type is acceptable. Local area
        // network always counts, carrier data only while allowCarrierDataNetwork is set, and any
        // other state never does.
        bool internetNotReachable = false;
        switch(Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                internetNotReachable = true;
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                internetNotReachable = this.allowCarrierDataNetwork;
                break;
            default:
                internetNotReachable = false;
                break;
        }
        
        if(!internetNotReachable)
        {
            InternetIsNotAvailable();
        }
        else
        {
            // Starts an asynchronous ping; InternetUpdateCheck decides the outcome from Update on
            // later frames.
            ping = new Ping(WELSATO_HU);
            pingStartTime = Time.time;
        }
    }

    /// <summary>
    /// Internets the update check.
    /// </summary>
    private void InternetUpdateCheck()
    {
        // Polled every frame. A finished ping reports available, and an unfinished one keeps
        // waiting while under waitingTime. Past that, unavailable is reported; for example, a ping
        // started at 10.0 and still pending at 12.1 is reported unavailable. After either report
        // the ping is dropped, so no second event fires for the same check.
        if (ping != null)
        {
            bool stopCheck = true;
            if (ping.isDone)
            {
                InternetAvailable();                
            }
            else if (Time.time - pingStartTime < waitingTime)
            {
                stopCheck = false;
            }
            else
            {
                InternetIsNotAvailable();
            }

            if (stopCheck)
            {
                ping = null;
            }
        }
    }

    /// <summary>
    /// Internets the is not available.
    /// </summary>
    private void InternetIsNotAvailable()
    {
        // Records the failure before raising the event, so handlers already see
        // InternetAvailabilityLastCheck as false.
        Debug.Log("No Internet :(");
        InternetAvailabilityLastCheck=false;

        // and tell them about it...
        if(OnInternetUnavailable!=null) OnInternetUnavailable();
    }

    /// <summary>
    /// Internet is available :)
    /// </summary>
    private void InternetAvailable()
    {
        // yeah, internet is available!
        Debug.Log("Internet is available! ;)");
        // Set before raising the event, so handlers already see InternetAvailabilityLastCheck as
        // true.
        InternetAvailabilityLastCheck=true;

        // and tell them about it...
        if(OnInternetAvailable!=null) OnInternetAvailable();

    }

    /// <summary>
    /// Serializes the system info to string.
    /// </summary>
    /// <returns>The system info to string.</returns>
    private string SerializeSystemInfoToString()
    {
        // Appends each key=value entry followed by a semicolon, giving text like
        // "deviceModel=A;deviceName=B;" with a trailing separator.
        string l_output = string.Empty;
        foreach (string item in SerializeSystemInfo())
        {
            l_output += item + ";";
        }

        return l_output;
    }

    /// <summary>
    /// Serializes all informations about thr device to a string.
    /// </summary>
    private List<string> SerializeSystemInfo()
    {
        print("serializeSystemInfo");
        // Entries are key=value pairs in a fixed order, each key being the SystemInfo property
        // name and each value that property's ToString.
        List<string> l_systemInfoList = new List<string> {
            "deviceModel" +"="+ SystemInfo.deviceModel.ToString(), 
            "deviceName" +"="+ SystemInfo.deviceName.ToString(), 
            "deviceType" +"="+ SystemInfo.deviceType.ToString(), 
            "deviceUniqueIdentifier" +"="+ SystemInfo.deviceUniqueIdentifier.ToString(), 
            "graphicsDeviceID" +"="+ SystemInfo.graphicsDeviceID.ToString(), 
            "graphicsDeviceName" +"="+ SystemInfo.graphicsDeviceName.ToString(), 
            "graphicsDeviceVendor" +"="+ SystemInfo.graphicsDeviceVendor.ToString(),
            "graphicsDeviceVendorID" +"="+ SystemInfo.graphicsDeviceVendorID.ToString(), 
            "graphicsDeviceVersion" +"="+ SystemInfo.graphicsDeviceVersion.ToString(), 
            "graphicsMemorySize" +"="+ SystemInfo.graphicsMemorySize.ToString(), 
            "graphicsPixelFillrate" +"="+ SystemInfo.graphicsPixelFillrate.ToString(), 
            "graphicsShaderLevel" +"="+ SystemInfo.graphicsShaderLevel.ToString(), 
            "maxTextureSize" +"="+ SystemInfo.maxTextureSize.ToString(), 
            "npotSupport" +"="+ SystemInfo.npotSupport.ToString(), 
            "operatingSystem" +"="+SystemInfo.operatingSystem.ToString(), 
            "processorCount" +"="+ SystemInfo.processorCount.ToString(), 
            "processorType" +"="+ SystemInfo.processorType.ToString(), 
            "supportedRenderTargetCount" +"="+ SystemInfo.supportedRenderTargetCount.ToString(), 
            "supports3DTextures" +"="+ SystemInfo.supports3DTextures.ToString(), 
            "supportsAccelerometer" +"="+ SystemInfo.supportsAccelerometer.ToString(), 
            "supportsComputeShaders" +"="+ SystemInfo.supportsComputeShaders.ToString(), 
            "supportsGyroscope" +"="+ SystemInfo.supportsGyroscope.ToString(), 
            "supportsImageEffects" +"="+ SystemInfo.supportsImageEffects.ToString(), 
            "supportsInstancing" +"="+ SystemInfo.supportsInstancing.ToString(), 
            "supportsLocationService" +"="+ SystemInfo.supportsLocationService.ToString(), 
            "supportsRenderTextures" +"="+ SystemInfo.supportsRenderTextures.ToString(), 
            "supportsRenderToCubemap" +"="+ SystemInfo.supportsRenderToCubemap.ToString(), 
            "supportsShadows" +"="+ SystemInfo.supportsShadows.ToString(), 
            "supportsSparseTextures" +"="+ SystemInfo.supportsSparseTextures.ToString(), 
            "supportsStencil" +"="+ SystemInfo.supportsStencil.ToString(), 
            "supportsVertexPrograms" +"="+ SystemInfo.supportsVertexPrograms.ToString(), 
            "supportsVibration" +"="+ SystemInfo.supportsVibration.ToString(), 
            "systemMemorySize" +"="+ SystemInfo.systemMemorySize.ToString() 
        };
        return l_systemInfoList;
    }

    /// <summary>
    /// Holds the same key set as SerializeSystemInfo, keyed for lookup. Each key is added once,
    /// which matters because Dictionary.Add throws on a duplicate key.
    /// </summary>
    private Dictionary<string,string> SerializeSystemInfoToDictionary()
    {
        print("serializeSystemInfo");
        Dictionary<string,string> l_systemInfoDict = new Dictionary<string, string>();

        l_systemInfoDict.Add("deviceModel", SystemInfo.deviceModel.ToString());
        l_systemInfoDict.Add("deviceName", SystemInfo.deviceName.ToString());
        l_systemInfoDict.Add("deviceType", SystemInfo.deviceType.ToString());
        l_systemInfoDict.Add("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier.ToString());
        l_systemInfoDict.Add("graphicsDeviceID", SystemInfo.graphicsDeviceID.ToString());
        l_systemInfoDict.Add("graphicsDeviceName", SystemInfo.graphicsDeviceName.ToString());
        l_systemInfoDict.Add("graphicsDeviceVendor", SystemInfo.graphicsDeviceVendor.ToString());
        l_systemInfoDict.Add("graphicsDeviceVendorID", SystemInfo.graphicsDeviceVendorID.ToString());
        l_systemInfoDict.Add("graphicsDeviceVersion", SystemInfo.graphicsDeviceVersion.ToString());
        l_systemInfoDict.Add("graphicsMemorySize", SystemInfo.graphicsMemorySize.ToString());
        l_systemInfoDict.Add("graphicsPixelFillrate", SystemInfo.graphicsPixelFillrate.ToString());
        l_systemInfoDict.Add("graphicsShaderLevel", SystemInfo.graphicsShaderLevel.ToString());
        l_systemInfoDict.Add("maxTextureSize", SystemInfo.maxTextureSize.ToString());
        l_systemInfoDict.Add("npotSupport", SystemInfo.npotSupport.ToString());
        l_systemInfoDict.Add("operatingSystem", SystemInfo.operatingSystem.ToString());
        l_systemInfoDict.Add("processorCount", SystemInfo.processorCount.ToString());
        l_systemInfoDict.Add("processorType", SystemInfo.processorType.ToString());
        l_systemInfoDict.Add("supportedRenderTargetCount", SystemInfo.supportedRenderTargetCount.ToString());
        l_systemInfoDict.Add("supports3DTextures", SystemInfo.supports3DTextures.ToString());
        l_systemInfoDict.Add("supportsAccelerometer", SystemInfo.supportsAccelerometer.ToString());
        l_systemInfoDict.Add("supportsComputeShaders", SystemInfo.supportsComputeShaders.ToString());
        l_systemInfoDict.Add("supportsGyroscope", SystemInfo.supportsGyroscope.ToString());
        l_systemInfoDict.Add("supportsImageEffects", SystemInfo.supportsImageEffects.ToString());
        l_systemInfoDict.Add("supportsInstancing", SystemInfo.supportsInstancing.ToString());
        l_systemInfoDict.Add("supportsLocationService", SystemInfo.supportsLocationService.ToString());
        l_systemInfoDict.Add("supportsRenderTextures", SystemInfo.supportsRenderTextures.ToString());
        l_systemInfoDict.Add("supportsRenderToCubemap", SystemInfo.supportsRenderToCubemap.ToString());
        l_systemInfoDict.Add("supportsShadows", SystemInfo.supportsShadows.ToString());
        l_systemInfoDict.Add("supportsSparseTextures", SystemInfo.supportsSparseTextures.ToString());
        l_systemInfoDict.Add("supportsStencil", SystemInfo.supportsStencil.ToString());
        l_systemInfoDict.Add("supportsVertexPrograms", SystemInfo.supportsVertexPrograms.ToString());
        l_systemInfoDict.Add("supportsVibration", SystemInfo.supportsVibration.ToString());
        l_systemInfoDict.Add("systemMemorySize", SystemInfo.systemMemorySize.ToString());

        return l_systemInfoDict;
    }
}
