/*
 * Shows the splash for LifeTime seconds, then does one of three things: spawns another splash
 * screen, prepares the named level, or simply hides the canvas. To prepare the level it first
 * makes sure the expansion file exists; if the file is missing, it is downloaded, with a retry
 * every two seconds on error, and written to the expansion path while a progress bar polls the
 * request. Loading waits until the main expansion path resolves, loads its asset bundle,
 * initializes the audio options and switches level. A flag keeps that load from running twice.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// Controls the splash screen display and switches to the loaded level after a certain amount of seconds
/// </summary>
[AddComponentMenu("Scripts/GUI/Misc/Splash Screen GUI")]
public class SplashScreenGUI : MonoBehaviour
{
	public float LifeTime; 
    public string LevelToLoad;
    public GameObject AdditionalSplashSceen;

    private bool downloadStarted = false;
    public GameObject DownloadHolder;
    public Image DownloadProgress;

    private WWW _WWW;

    public GameObject UpdatePopup;

	void Start ()
	{      
        print("SPLASH START: ");
        StartCoroutine(UpdateSplashScreen());
	}

    private IEnumerator UpdateSplashScreen() 
    {
        print("UPDATESPLASHSCREEN ");
        yield return new WaitForSeconds(LifeTime);

        if (AdditionalSplashSceen != null)
        {
            print("Instantiate additional spalsh screens");
            Instantiate(AdditionalSplashSceen);
            // Destroying this object also stops its coroutines, which hands control to the new
            // splash screen.
            Destroy(gameObject);
        }
        else if (LevelToLoad != string.Empty) 
        {
            print("Android loading screen stuff");
            string expPath = GooglePlayDownloader.GetExpansionFilePath();
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            if (mainPath == null)
            {
                print("Missing OBB");
                StartCoroutine(FetchOBBFromWelsato());

                if (DownloadProgress != null)
                {
                    DownloadHolder.SetActive(true);
                    StartCoroutine(UpdateProgess());
                }
            }
            else
            {
                print("OBB FOUND");
                StartCoroutine(loadLevel());
            }

        } 
        else 
            GetComponent<Canvas>().enabled = false;
    }

    protected IEnumerator UpdateProgess()
    {
        while (true)
        {
            if (DownloadProgress != null && _WWW != null)
            {
                // Maps download progress onto 0.04 to 0.971 of the bar; halfway gives 0.04 + 0.5 *
                // 0.931 = 0.5055.
                DownloadProgress.fillAmount = 0.04f + _WWW.progress * 0.931f;
            }
            yield return new WaitForSeconds(0.2f);
        }

    }

    protected IEnumerator loadLevel() 
    {
        print("LOADLEVEL");

        string mainPath;
        
        //WAITING FOR OBB
        do
        {
            print("WAIT to download: " + LevelToLoad);
            string expPath = GooglePlayDownloader.GetExpansionFilePath();
            
            // A missing expansion directory throws instead of being polled.
            if (expPath == null)
                throw new Exception("ExpPath == null");
            
            // Checks every half second until the main expansion file path resolves.
            yield return new WaitForSeconds(0.5f);
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

        } while (mainPath == null);


        // Only the first run that reaches this point loads the bundle and the level.
        if (!downloadStarted)
        {
            print("LOAD LEVEL: " + LevelToLoad);
            downloadStarted = true;


            string uri = "file://" + mainPath;
            WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
            yield return www;
            print("WWW returned");
            if (www.error != null)
                throw new Exception("wwww error " + www.error);
            if (www.assetBundle != null)
                www.assetBundle.LoadAll();
            else
                print("AssetBundles are not in the www");

            AudioOptions.InitializeAudioOptions();
            
            Application.LoadLevel(LevelToLoad);
        }
    }


    private IEnumerator FetchOBBFromWelsato()
    {
        print("FetchOBBFromWelsato");
        string obb = "main.27.com.Welsato.Escape_Velocity.obb";
        string uri = "https://www.gamestudio.example/obb/" + obb;
        _WWW = new WWW(uri);
        yield return _WWW;

        if (_WWW.error != null)
        {
            print("[OBB] Error in download: " + _WWW.error);
            // Tries again after a while, so the download goes on once the connection is back.
            yield return new WaitForSeconds(2.0f);
            // Each retry replaces _WWW, so the progress bar follows the newest request.
            StartCoroutine(FetchOBBFromWelsato());
        }
        else
        {
            string expPath = GooglePlayDownloader.GetExpansionFilePath();
            // The whole file is held in memory and written in one call under the expansion path.
            File.WriteAllBytes(expPath + "/" + obb, _WWW.bytes);
            print("[OBB] FILE WRITTEN on " + expPath + "/" + obb);

            //test (LOADING ASSETS)
            uri = expPath + "/" + obb;
            WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
            yield return www;
            Resources.LoadAll(expPath + "/" + obb);

            UpdatePopup.gameObject.SetActive(true);
            StartCoroutine(loadLevel());
        }
    }

    public void RestartButton()
    {
        Debug.LogWarning("Restart called");
        // This only quits the application; nothing here starts it again.
        Application.Quit();
    }
}
