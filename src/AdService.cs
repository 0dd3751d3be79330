using GoogleMobileAds.Api;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdService : MonoBehaviour
{
    public const string MEDIATOR_SERVICE_URL = "http://mediator.example/ev_stats/ad_mediator.php";
    public const string UNITY_ADS_GAME_ID = "YOUR_UNITY_ADS_GAME_ID";
    public float AdChance;

	[SerializeField]
    private AvailableAdServices _service;

    public AvailableAdServices Service
    {
        get
        {
            return _service;
        }
        set
        {
            _service = value;
            InitializeService();
        }
    }

    public event AdResultEventHandler OnAdResult;
    private InterstitialAd _interstitial;

    // Use this for initialization
    void Start()
    {
		InitializeService();
    }

	private void InitializeService()
	{
		switch (Service)
		{
		case AvailableAdServices.UNITY_ADS:
			InitializeUnityAds();
			break;

		case AvailableAdServices.MEDIATED:
		    StartCoroutine(MediateAdService());
			break;
		}
	}

    /// <summary>
    /// Contacts a server service to have it mediate which ad service will display.
    /// </summary>
    private IEnumerator MediateAdService()
    {
        WWW serviceMediatorCall = new WWW(MEDIATOR_SERVICE_URL);
		
        yield return serviceMediatorCall;
		
        if (serviceMediatorCall.error != null)
        {
            Debug.Log("webcall failed, fallback to default service");
            // Any web error falls back to AdMob. Setting Service then re-runs InitializeService.
            Service = AvailableAdServices.GOOGLE_ADMOB;
        }
        else
        {
            // A reply of MEDIATED decides nothing: it falls back to AdMob, as unrecognised text does.
            AvailableAdServices mediated = ParseAdServices(serviceMediatorCall.text);
            Service = mediated == AvailableAdServices.MEDIATED ? AvailableAdServices.GOOGLE_ADMOB : mediated;
        }
    }

    public static AvailableAdServices ParseAdServices(string service)
    {
        // Matching ignores case. Any text that is not recognised also falls back to GOOGLE_ADMOB.
        if (service.ToUpper() == "GOOGLE_ADMOB" || service.ToUpper() == "GOOGLE" || service.ToUpper() == "ADMOB")
            return AvailableAdServices.GOOGLE_ADMOB;
        if (service.ToUpper() == "UNITY_ADS" || service.ToUpper() == "UNITY")
            return AvailableAdServices.UNITY_ADS;
        if (service.ToUpper() == "MEDIATED")
            return AvailableAdServices.MEDIATED;
		return AvailableAdServices.GOOGLE_ADMOB;
    }

    private void InitializeUnityAds()
    {
        Advertisement.Initialize(UNITY_ADS_GAME_ID, false);
    }

    private void InitializeUnityAds(string gameID)
    {
        Advertisement.Initialize(gameID, false);
    }

    private void InitializeAdMob()
    {
        // Subscribes to the events of the interstitial that ShowAd has just created.
        _interstitial.AdFailedToLoad += HandleAdFailedToLoad;
        _interstitial.AdClosed += HandleAdClosed;      
    }

    /// <summary>
    /// Provides a random value to display an ad
    /// </summary>
    public void RandomAdShowing()
    {
        print("Post initialization");
        // Ads are rolled for only while the no_ads item balance is zero.
        if (Soomla.Store.StoreInventory.GetItemBalance("no_ads") == 0)
        {
            print("No ads not purchased");
            float adChanceSpawner = UnityEngine.Random.Range(0f, 1f);
            // AdChance works as a probability from 0 to 1. For example, 0.25 shows an ad on about
            // a quarter of calls.
            if (adChanceSpawner <= AdChance)
            {
                print("Show AD automatically" + adChanceSpawner + " " + AdChance);
                ShowAd();
            }
            else
            {
                print("Not now " + adChanceSpawner + " " + AdChance);
            }
        }
        else
        {
            print("No ads blocking ad showing");
        }
    }

    public void HandleAdFailedToLoad(object sender, System.EventArgs args)
    {
        // The interstitial will not load, so ShowInterstitial stops waiting for it.
        StopCoroutine("ShowInterstitial");
        HandleResult(UnityEngine.Advertisements.ShowResult.Failed);
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
		// A closed AdMob ad is reported as Finished, in terms of the Unity Ads result.
		HandleResult(UnityEngine.Advertisements.ShowResult.Finished);
    }

    /// <summary>
    /// Shows an ad
    /// </summary>
    public void ShowAd()
    {
        print("Show AD called");
        if (Service == AvailableAdServices.UNITY_ADS)
        {
            print("Show Unity AD");

            StartCoroutine(ShowUnityAd());
        }
        else if (Service == AvailableAdServices.GOOGLE_ADMOB)
        {
            Debug.Log("Show AdMob AD");

            // A new interstitial is created and loaded on every call; the earlier one is
            // destroyed first.
            if (_interstitial != null)
            {
                _interstitial.Destroy();
            }
            _interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");
            InitializeAdMob();
            AdRequest fullscreenRequest = new AdRequest.Builder().Build();
            _interstitial.LoadAd(fullscreenRequest);

            StartCoroutine("ShowInterstitial");
        }
        else 
        {
            print("No definite service for ad display");
        }
    }

    /// <summary>
    /// Processes the result of an Ad
    /// </summary>
    /// <param name="adResult"></param>
    public void HandleResult(UnityEngine.Advertisements.ShowResult adResult)
    {
        Debug.Log("Ad display result: " + adResult.ToString());

        if (OnAdResult != null)
        {
            OnAdResult(adResult);
        }
    }

    /// <summary>
    /// Process to show a unity ad
    /// </summary>
    IEnumerator ShowUnityAd()
    {
        // Polls every 0.3 seconds until the default placement is ready. There is no timeout.
        while (!Advertisement.isReady(null))
        {
            Debug.Log("-interstitial not yet loaded");
            yield return new WaitForSeconds(0.3f);
        }

        ShowOptions ShowAdOptions = new ShowOptions();
        // pause asks Unity Ads to pause the game while the ad is shown.
        ShowAdOptions.pause = true;
        ShowAdOptions.resultCallback = delegate(UnityEngine.Advertisements.ShowResult result)
        {
            HandleResult(result);
        };

        Advertisement.Show(null, ShowAdOptions);
    }

    /// <summary>
    /// Process to show an interstitial
    /// </summary>
    IEnumerator ShowInterstitial()
    {
        // Polls every 0.3 seconds with no timeout; a failed load stops it (HandleAdFailedToLoad).
        while (!_interstitial.IsLoaded())
        {
            Debug.Log("-interstitial not yet loaded");
            yield return new WaitForSeconds(0.3f);
        }
        Debug.Log("InterstitialAd loaded");

        _interstitial.Show();
    }
}
