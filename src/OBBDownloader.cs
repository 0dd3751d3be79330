/*
 * Checks at startup that the main OBB expansion file is present before loading the first game
 * scene. When GooglePlayDownloader finds it, loadLevel loads the file through WWW and then the
 * scene. When it is missing, DownloadOBB only logs and hides the splash object. A separate
 * coroutine can download the file, write it into the expansion directory and start loadLevel, and
 * UpdateProgress mirrors that download's progress into ProgressFill.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class OBBDownloader : MonoBehaviour
{
    #region Variables
    WWW _WWW;
    bool _DownloadStarted = false;

    private string _ExpPath;
    private string _MainPath;

    public UnityEngine.UI.Image ProgressFill;

    public GameObject Splash;
    #endregion

    // Use this for initialization
    void Start()
    {
        string tempPath;
        tempPath = GooglePlayDownloader.GetExpansionFilePath();
        print(">>##>>" + GooglePlayDownloader.GetMainOBBPath(tempPath));
        tempPath = GooglePlayDownloader.GetExpansionFilePath();
        // A missing expansion directory is fatal and stops startup with an exception.
        if (tempPath == null)
            throw new System.Exception("No external drive found");
        string mainpath = GooglePlayDownloader.GetMainOBBPath(tempPath);
        if (mainpath == null)
            DownloadOBB();

        else
        {
            print("OBB available on" + mainpath);
            StartCoroutine(loadLevel());
        }

    }
    /// <summary>
    /// Set once the load starts, so several loadLevel runs load the file and scene only once.
    /// </summary>
    public bool _LevelLoading = false;

    public void InitiateReinstall()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Welsato.Escape_Velocity");
    }

    void DownloadOBB()
    {
        print("OBB file missingDownload OBB file from outside source");
        Splash.SetActive(false);
    }

    IEnumerator UpdateProgress()
    {
        while (true)
        {
            if (_WWW != null)
            {
                // Polls every quarter second; until _WWW exists, the bar is left unchanged.
                ProgressFill.fillAmount = _WWW.progress;
            }
            yield return new WaitForSeconds(0.25f);
        }
    }

    IEnumerator FetchOBBFromWelsato()
    {
        print(">>>>LOAD FILE");
        const string uri = "http://downloads.example/obb/currentversion.obb";
        _WWW = new WWW(uri);
        print(">>>>YIELD FOR WWW");

        yield return _WWW;
        print(">>>>WWW RETURNED");

        // A failed download ends the coroutine without writing a file or loading a level.
        if (_WWW.error != null)
        {
            yield break;
        }

        string expPath = GooglePlayDownloader.GetExpansionFilePath();
        File.WriteAllBytes(expPath + "/main.12." + "com.Welsato.Escape_Velocity" + ".obb", _WWW.bytes);

        StartCoroutine(loadLevel());

    }

    protected IEnumerator loadLevel()
    {
        print("####LoadLevel");
        string mainPath;
        // Polls every half second until GetMainOBBPath returns a path, and throws if the expansion
        // directory disappears in the meantime.
        do
        {
            print("Waiting for obb download");
            string expPath = GooglePlayDownloader.GetExpansionFilePath();
            if (expPath == null)
                throw new System.Exception("ExpPath == null");

            yield return new WaitForSeconds(0.5f);
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

        } while (mainPath == null);

        print("####LoadLevel1");
        if (!_LevelLoading)
        {
            print("####LoadLevel2");
            _LevelLoading = true;
            string filePath = "file://" + mainPath;
            print("#### " + mainPath);
                // Version 0 is passed to the cache lookup. A load error throws instead of going on
                // to the scene.
                WWW www = WWW.LoadFromCacheOrDownload(filePath, 0);
            yield return www;
            print("#### Loaded the obb file (error:" + www.error + ")s");

            if (www.error != null)
                throw new System.Exception("wwww error " + www.error);
            print("#### Load level MainMenu");

            Application.LoadLevel("Hangar");

        }

    }
}
