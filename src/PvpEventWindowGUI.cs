/*
 * Builds the PvP event browser. Two server calls, one for active events and one for the player's
 * past events, each parse a ';'-separated list and add a PvpEventInfoPanelGUI per event under
 * EventInfoHolder. The two answers can arrive in either order, and each one appends its panels and
 * re-applies visibility. Only the child at _CurrentPanelIndex is shown, and the slide buttons
 * change that index with wrap-around. The additional buttons are shown only when there is more
 * than one panel to slide between.
 */
using UnityEngine;
using System;

[AddComponentMenu("Scripts/GUI/Pvp/Pvp Event Window GUI")]
public class PvpEventWindowGUI : MonoBehaviour
{
    public PvpEventInfoPanelGUI EventInfoPanelPrefab;
    public RectTransform EventInfoHolder;
    public RectTransform AdditionalButtonHolder;

    /// <summary>
    /// Index of the child of EventInfoHolder that is visible. It counts across panels from both
    /// calls, because they share the holder.
    /// </summary>
    private int _CurrentPanelIndex = 0;

    public void InitializeEventWindow()
    {
        // Hidden until a callback finds more than one panel.
        AdditionalButtonHolder.gameObject.SetActive(false);

        WebCallUtils.CreateWebcall("GET_ACTIVE_EVENTS", "http://eventserver.example/ev_stats/ev_event.php", delegate(WWW result)
        {
            if(!string.IsNullOrEmpty(result.error))
            {
                Debug.LogError("There was an error in the webcall:\n" + result.error);
                return;
            }

            if(result.text.Contains("OK!"))
            {
                Debug.LogWarning("Result: " + result.text);
                // "OK!" is removed, and only the text between the first and second ':' is kept.
                // For example, "OK!:e1;e2;" gives "e1;e2;", which splits into "e1", "e2" and an
                // empty item that the loop skips.
                string rawResult = result.text.Replace("OK!", string.Empty).Split(':')[1];
                string[] events = rawResult.Split(';');
                foreach(string item in events)
                {
                    if(string.IsNullOrEmpty(item))
                    {
                        continue;
                    }

                    // Parsing each event string into its fields is left to the PvpEventData
                    // constructor.
                    PvpEventData newData = new PvpEventData(item);
                    PvpEventInfoPanelGUI newPanel = Instantiate(EventInfoPanelPrefab) as PvpEventInfoPanelGUI;
                    newPanel.transform.SetParent(EventInfoHolder, false);
                    newPanel.InitializeEventInfoPanel(newData);
                }

                // Called again after each batch, so that newly added panels are hidden except for
                // the current one.
                ActivateCurrentInfo();
            }

            // (De-)Activate the additional buttons
            AdditionalButtonHolder.gameObject.SetActive((this.EventInfoHolder.childCount > 1));
        });

        // Also collect all events for which the date has expired
        WWWForm form = new WWWForm();
        form.AddField("PlayerID", Soomla.Profile.SoomlaProfile.GetStoredUserProfile(Soomla.Profile.Provider.FACEBOOK).ProfileId);
        // The past-events call identifies the player by the stored Facebook profile ID. Its
        // callback repeats the parsing used for active events.
        WebCallUtils.CreateWebcall("GET_PAST_EVENTS", form, "http://eventserver.example/ev_stats/ev_event.php", delegate(WWW result) 
        {
            if(!string.IsNullOrEmpty(result.error))
            {
                Debug.LogError("There was an error in the webcall:\n" + result.error);
                return;
            }


            if(result.text.Contains("OK!"))
            {
                Debug.LogWarning("Result: " + result.text);
                string rawResult = result.text.Replace("OK!", string.Empty).Split(':')[1];
                string[] events = rawResult.Split(';');
                foreach(string item in events)
                {
                    if(string.IsNullOrEmpty(item))
                    {
                        continue;
                    }

                    PvpEventData newData = new PvpEventData(item);
                    PvpEventInfoPanelGUI newPanel = Instantiate(EventInfoPanelPrefab) as PvpEventInfoPanelGUI;
                    newPanel.transform.SetParent(EventInfoHolder, false);
                    newPanel.InitializeEventInfoPanel(newData);
                }

                ActivateCurrentInfo();
            }

            // (De-)Activate the additional buttons
            AdditionalButtonHolder.gameObject.SetActive((this.EventInfoHolder.childCount > 1));
        });
    }

    /// <summary>
    /// Activates only the child whose index equals _CurrentPanelIndex and deactivates every other
    /// child. If the index is past the last child, all of them are hidden.
    /// </summary>
    private void ActivateCurrentInfo()
    {
        for(int i = 0; i < EventInfoHolder.childCount; i++)
        {
            EventInfoHolder.GetChild(i).gameObject.SetActive((i == _CurrentPanelIndex));
        }
    }

    public void OnCloseButtonPressed()
    {
        HangarInspectUtils.TogglePvpEventWindow(null);
    }

    /// <summary>
    /// Steps the index and wraps around at both ends. With 3 panels, going next from index 2 gives
    /// 0, and going back from 0 gives 2.
    /// </summary>
    public void OnEventSlideButtonPressed(bool getNext)
    {
        if(getNext)
        {
            _CurrentPanelIndex++;
            if(_CurrentPanelIndex > (EventInfoHolder.childCount - 1))
            {
                _CurrentPanelIndex = 0;
            }
        }
        else
        {
            _CurrentPanelIndex--;
            if(_CurrentPanelIndex < 0)
            {
                _CurrentPanelIndex = EventInfoHolder.childCount - 1;
            }
        }

        ActivateCurrentInfo();
    }
}
