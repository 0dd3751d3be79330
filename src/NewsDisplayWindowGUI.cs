/*
 * Shows news entries one at a time in a sliding panel. On first use it posts a request to the news
 * service, parses the reply into a static list that all windows share, and shows entry 0; later
 * windows reuse that list without another request. Next and Prev move the index with wraparound,
 * disable both buttons, and run a coroutine that slides the old panel out and the new one in,
 * enabling the buttons again when the slide ends. Closing destroys the window and releases the
 * hangar rotation lock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

[AddComponentMenu("Scripts/GUI/News/News Display Window GUI")]
public class NewsDisplayWindowGUI : MonoBehaviour
{

    public NewsInfoRowGUI NewsInfoRowPrefab;

    private int _CurrentDataIndex = 0;
    /// <summary>
    /// This cache stays null after a failed request, so the next InitializeNewsDisplay call fetches
    /// again.
    /// </summary>
    private static List<NewsData> _CurrentDatas;

    public RectTransform NewsInfoHolder;

    public Button NextButton;
    public Button PrevButton;


    public void InitializeNewsDisplay()
    {
        if (_CurrentDatas == null)
        {
            StartCoroutine("GetAllNewsData");
        }
        else
        {
            CreateFirstElement();
        }
    }

    private void ToggleButtons(bool isEnabled)
    {
        NextButton.interactable = isEnabled;
        PrevButton.interactable = isEnabled;
    }

    private void CreateFirstElement()
    {
        // An empty reply shows no panel and leaves both buttons disabled.
        if (_CurrentDatas.Count == 0)
        {
            ToggleButtons(false);
            return;
        }
        NewsInfoRowGUI newInfoRow = Instantiate(NewsInfoRowPrefab) as NewsInfoRowGUI;
        newInfoRow.transform.SetParent(NewsInfoHolder, false);
        newInfoRow.InitializeInfoRow(_CurrentDatas[0]);

        ToggleButtons(true);
    }



    /// <summary>
    /// Entries are separated by '|', fields by ';' and body lines by ','. For example
    /// "Title;line1,line2;img" gives the title "Title", the texts ["line1","line2"] and the
    /// ImageUrl "img". Pieces with fewer than three fields, such as an empty entry after a trailing
    /// '|', are dropped, and fields past the third are ignored.
    /// </summary>
    private void TextToDataList(string Text)
    {
        _CurrentDatas = new List<NewsData>();
        // Split string into line entries
        string[] lineStrings = Text.Split(new char[] { '|' });
        // foreach line entry make a news entry
        foreach (string line in lineStrings)
        {
            // split line string into smaller pieces
            string[] newsPieces = line.Split(new char[] { ';' });
            if (newsPieces.Length >= 3)
            {
                NewsData data = new NewsData();
                data.NewsTitle = newsPieces[0];
                data.NewsTexts = newsPieces[1].Split(new char[] { ',' });
                data.ImageUrl = newsPieces[2];
                _CurrentDatas.Add(data);
            }
        }

        //reverse sort news by title
        _CurrentDatas.Sort((NewsData x, NewsData y) =>
        {
            // Negating the comparison sorts titles in descending order, so "B" comes before "A".
            return -1 * x.NewsTitle.CompareTo(y.NewsTitle);
        });
    }

    private IEnumerator SwitchNews(bool increment)
    {
        // Finds the panel now on screen, if there is one; GetComponentInChildren also checks the
        // holder itself.
        SlidingPanelGUI slidingGUI = NewsInfoHolder.GetComponentInChildren<SlidingPanelGUI>();

        if (slidingGUI != null)
        {
            slidingGUI.StartSlide(increment ? RectTransform.Edge.Right : RectTransform.Edge.Left, true);

            // A destroyed Unity object compares equal to null, so this loop waits until the old
            // panel is gone.
            while (slidingGUI != null)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

        NewsInfoRowGUI infoPanel = Instantiate(NewsInfoRowPrefab) as NewsInfoRowGUI;

        if (infoPanel != null)
        {
            infoPanel.transform.SetParent(NewsInfoHolder, false);

            RectTransform newInfoTrans = infoPanel.GetComponent<RectTransform>();
            // Places the new panel one width to the left when incrementing and one width to the
            // right otherwise, so a width of 400 gives x = -400 or 400 before it slides in.
            newInfoTrans.localPosition = new Vector2(newInfoTrans.rect.width * (increment ? -1 : 1), newInfoTrans.localPosition.y);

            infoPanel.InitializeInfoRow(_CurrentDatas[_CurrentDataIndex]);


            slidingGUI = infoPanel.GetComponent<SlidingPanelGUI>();
            if (slidingGUI != null)
            {
                slidingGUI.StartSlide(increment ? RectTransform.Edge.Right : RectTransform.Edge.Left, false);

                while (!slidingGUI.MoveFinished)
                {
                    yield return new WaitForSeconds(0.1f);
                }

                //Allow button press here when old news panel is gone and new panel is here.
                ToggleButtons(true);
            }
        }
    }


    private IEnumerator GetAllNewsData()
    {
        WWWForm form = new WWWForm();
        form.AddField("Service", "GET_NEWS");
        form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);

        WWW webCall = new WWW("http://gamestudio.example/ev_stats/api_1.php", form);
        yield return webCall;

        // On failure the list stays null and no panel is shown.
        if (!string.IsNullOrEmpty(webCall.error))
        {
            Debug.LogError("There was an error during the call!\n" + webCall.error);
            yield break;
        }

        TextToDataList(webCall.text);
        CreateFirstElement();

    }





    public void OnNextButtonPressed()
    {
        ToggleButtons(false);

        // Next steps backward and Prev steps forward through the sorted list; with three entries,
        // Next from index 0 wraps to 2.
        _CurrentDataIndex--;

        if (_CurrentDataIndex < 0)
        {
            _CurrentDataIndex = _CurrentDatas.Count - 1;
        }

        StartCoroutine(SwitchNews(true));
    }

    public void OnPrevButtonPressed()
    {
        ToggleButtons(false);

        _CurrentDataIndex++;

        if (_CurrentDataIndex >= _CurrentDatas.Count)
        {
            _CurrentDataIndex = 0;
        }

        StartCoroutine(SwitchNews(false));
    }



    public void OnCloseButtonPressed()
    {
        // Destroy takes effect at the end of the frame, so the lock release below still runs.
        Destroy(gameObject);
        HangarShipInspector.ToggleRotationLock(false);
    }
}
