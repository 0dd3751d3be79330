/*
 * Shows one PvP event in a panel. InitializeEventInfoPanel stores the event and fills in its name,
 * description, icon, duration text and entry fee, then asks the server for the top nine
 * leaderboard rows. Update keeps the duration text current until the event ends. The button
 * handlers open the reward or leaderboards window for the event, charge the entry fee on the first
 * entry and load the event's level, or claim a prize after the event has ended and then move the
 * surrounding PvpEventWindowGUI to its next panel. Every method reads the stored event, so
 * InitializeEventInfoPanel has to run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml.Serialization;

[AddComponentMenu("Scripts/GUI/Pvp/Pvp Event Info Panel GUI")]
public class PvpEventInfoPanelGUI : MonoBehaviour
{
    /// <summary>
    /// The prefabs below are instantiated by the button handlers; RewardNotificationWindow displays
    /// the item given by a successful prize claim.
    /// </summary>
    public PvpEventRewardWindow RewardWindowPrefab;
    public LeaderboardsWindowGUI LeaderboardsWindowPrefab;
    public PurchaseNotificationDisplayGUI RewardNotificationWindow;
    public PvpLeaderboardPlayerRowGUI PlayerRowPrefab;

    private PvpEventData _Event;
    public LocalizedLabelGUI EventNameLabel;
    public LocalizedLabelGUI EventDescriptionLabel;
    public Image EventIcon;
    public Text EventDurationText;
    public Text EntryFeeText;
    public RectTransform LeaderboardsHolder;
    /// <summary>
    /// The children of this holder are the event's action buttons; once the event has ended,
    /// SetupPanel flips the active state of each one.
    /// </summary>
    public RectTransform HandlerButtonHolder;
    public Button ClaimRewardButton;

    public void InitializeEventInfoPanel(PvpEventData EventData)
    {
        // Save the event data
        _Event = EventData;

        SetupPanel();
    }

    /// <summary>
    /// Runs every frame. While the event has not ended, it shows a countdown to the end date if the
    /// event has started, and otherwise shows the start date. After the end date the text is no
    /// longer changed, so "Closed" from SetupPanel stays in place.
    /// </summary>
    private void Update()
    {
        if(_Event.EndDate > DateTime.Now)
        {
            if(_Event.StartDate < DateTime.Now)
            {
                EventDurationText.text = CustomPlayerPrefs.TimeSpanToString(_Event.EndDate - DateTime.Now);
            }
            else
            {
                EventDurationText.text = _Event.StartDate.ToString();
            }
        }
    }

    private void SetupPanel()
    {
        // Setup description
        BaseJob currentJob = PvpUtils.CreateJobForEvent(_Event.EventID, PvpUtils.IntToJobType(_Event.MissionType));
        EventNameLabel.TextComponent.text = _Event.EventID;
        // Only the first description is used, and every occurrence of int.MaxValue's decimal text
        // in it is shown as "x".
        EventDescriptionLabel.TextComponent.text = currentJob.GetJobDescriptions()[0].Replace(int.MaxValue.ToString(), "x");
        // The icon sprite is loaded from Resources using the job type name followed by the
        // "JobExtension" suffix.
        EventIcon.sprite = Resources.Load<Sprite>(PvpUtils.IntToJobType(_Event.MissionType) + "JobExtension");

        // Setup time
        if (_Event.EndDate > DateTime.Now)
        {
            // This matches the choice made in Update, so the text is correct before the first
            // frame.
            EventDurationText.text = (_Event.StartDate < DateTime.Now ? CustomPlayerPrefs.TimeSpanToString(_Event.EndDate - DateTime.Now) : _Event.StartDate.ToString());
        }
        else
        {
            Debug.LogWarning("Time elapsed since closure: " + (DateTime.Now - _Event.EndDate));
            EventDurationText.text = "Closed";
            // Flipping each child swaps which buttons are visible: any button the prefab shows is
            // hidden, and any hidden button is shown.
            foreach(RectTransform child in HandlerButtonHolder)
            {
                child.gameObject.SetActive(!child.gameObject.activeSelf);
            }
        }

        // Setup entry fee
        EntryFeeText.text = _Event.EntryFee.ToString();

        // Setup leaderboards
        SetupLeaderboardsPanel();

        // Destroy the job
        GameObject.Destroy(currentJob.gameObject);
    }

    private void SetupLeaderboardsPanel()
    {
        WWWForm newForm = new WWWForm();
        newForm.AddField("EventID", _Event.EventID);
        newForm.AddField("Offset", 0);
        // Nine rows are requested; the resize at the end of the callback gives each row one ninth
        // of the parent's height, so a full page fills the parent.
        newForm.AddField("Limit", 9);

        WebCallUtils.CreateWebcall("GET_EVENT_RESULTS", newForm, "http://eventserver.example/ev_stats/ev_event.php", delegate(WWW result)
        {
            if(!string.IsNullOrEmpty(result.error))
            {
                Debug.LogError("There was an error in the call:\n" + result.error);
                return;
            }

            string text = result.text;
            // The rows are in the text after the first ':', so a response with no ':' is rejected.
            string[] rawResultArray = text.Split(':');
            if(rawResultArray.Length < 2)
            {
                Debug.LogError("Invalid result: " + text);
                return;
            }

            // Split the raw result any way
            string[] subResultArray = rawResultArray[1].Split(';');
            // If that part contains no ';', no rows are created at all.
            if(subResultArray.Length > 1)
            {
                foreach(string row in subResultArray)
                {
                    if(string.IsNullOrEmpty(row))
                    {
                        continue;
                    }

                    // Each row is made of comma-separated key=value fields, and only the values
                    // are read, by position. For example, "a=3,b=Ann,c=120" gives 3, "Ann" and
                    // 120. The first value is passed to the row as its placing number.
                    string userID = row.Split(',')[0].Split('=')[1];
                    string userName = row.Split(',')[1].Split('=')[1];
                    string userScore = row.Split(',')[2].Split('=')[1];

                    PvpLeaderboardPlayerRowGUI newRow = Instantiate(PlayerRowPrefab) as PvpLeaderboardPlayerRowGUI;
                    newRow.transform.SetParent(LeaderboardsHolder, false);
                    // The prefab's AspectRatioFitter is removed, so it no longer controls the size
                    // of the row.
                    Destroy(newRow.GetComponent<AspectRatioFitter>());
                    newRow.InitializePanel(int.Parse(userID), userName, int.Parse(userScore));
                }

            }

            // Resize the holder
            RectTransform parentRect = (LeaderboardsHolder.parent as RectTransform);
            // Holder height is parent height / 9 times the number of rows. For example, a 450-unit
            // parent holding 6 rows gives 50 * 6 = 300.
            LeaderboardsHolder.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (parentRect.rect.height / 9f) * LeaderboardsHolder.childCount);
        });
    }

    public void OnRewardsButtonPressed()
    {
        // Returns early while any reward window exists in the scene, so only one can be open at a
        // time.
        if (FindObjectOfType<PvpEventRewardWindow>() != null)
        {
            return;
        }

        PvpEventRewardWindow newWindow = Instantiate(RewardWindowPrefab) as PvpEventRewardWindow;
        newWindow.InitializeRewardWindow(_Event.EventID);
    }

    public void OnLeaderboardsButtonPressed()
    {
        // Same single-instance check as the reward window, here for leaderboards windows.
        if(FindObjectOfType<LeaderboardsWindowGUI>() != null)
        {
            return;
        }

        LeaderboardsWindowGUI newGUI = Instantiate(LeaderboardsWindowPrefab) as LeaderboardsWindowGUI;
        newGUI.InitializeLeaderboardsWindow(_Event.EventID);
    }

    public void OnEnterEventButtonPressed()
    {
        // first check if the player entered this event before and if so don't subtract the entry fee
        int entryTimes = PlayerPrefs.GetInt(_Event.EventID + "_event_entry_times");

        // if possible charge the entry fee
        if(entryTimes > 0 || EVShopAssets.CREDIT_CURRENCY.GetBalance() >= _Event.EntryFee)
        {
            // The fee is charged only on the first entry. Later entries go through even when the
            // credit balance is below the fee.
            if(entryTimes == 0)
            {
                Debug.LogWarning("Entered event for the first time, substract the entry fee");
                Soomla.Store.StoreInventory.TakeItem("currency_credit", _Event.EntryFee);
            }

            // The counter is incremented on every entry, so any later call finds it above zero.
            PlayerPrefs.SetInt(_Event.EventID + "_event_entry_times", entryTimes + 1);

            // Go to the specified job
            BaseJob newJob = PvpUtils.CreateJobForEvent(_Event.EventID, PvpUtils.IntToJobType(_Event.MissionType));
            // A new job is created for the event, and its LevelToLoad scene is loaded.
            LoadingUtils.LoadLevel(newJob.LevelToLoad);
        }
        else
        {
            PopupGUI popup = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
            popup.InitializePopup("You do not possess the necessary amount of credits to execute the desired action.");
        }
    }

    public void OnClaimRewardButtonPressed()
    {
        // The button stays disabled until the server answers, so repeated presses do not send a
        // second claim while the first is pending.
        ClaimRewardButton.interactable = false;
        if(_Event.EndDate < DateTime.Now)
        {
            WWWForm newForm = new WWWForm();
            newForm.AddField("EventID", _Event.EventID);
            // The server identifies the player by the stored Facebook profile ID.
            newForm.AddField("PlayerID", Soomla.Profile.SoomlaProfile.GetStoredUserProfile(Soomla.Profile.Provider.FACEBOOK).ProfileId);

            WebCallUtils.CreateWebcall("COLLECT_PRIZE", newForm, "http://eventserver.example/ev_stats/ev_event.php", delegate(WWW result)
            {
                // reactivate the button
                ClaimRewardButton.interactable = true;

                if(!string.IsNullOrEmpty(result.error))
                {
                    Debug.LogError("There was an error in the web call:\n" + result.error);
                    return;
                }
                // Any response containing "null", in any letter case, means no prize was awarded.
                if(result.text.ToLower().Contains("null"))
                {
                    PopupGUI popup = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
                    popup.InitializePopup("Sorry, but you did not receive any rewards for your preformance in the event.");

                    return;
                }

                try
                {
                    // The item ID is the text after the first '='. For example, "prize=abc" gives
                    // "abc". An unknown ID, or an item that is not purchasable, ends up in one of
                    // the catch blocks below.
                    Soomla.Store.PurchasableVirtualItem rewardItem = (Soomla.Store.PurchasableVirtualItem)Soomla.Store.StoreInfo.GetItemByItemId(result.text.Split('=')[1]);
                    PurchaseNotificationDisplayGUI newRewardDisplay = Instantiate(RewardNotificationWindow) as PurchaseNotificationDisplayGUI;
                    newRewardDisplay.InitializePurchaseNotificationDisplay(rewardItem);
                    rewardItem.Give(1);
                }
                catch(Soomla.Store.VirtualItemNotFoundException e)
                {
                    Debug.LogError(e.Message);
                }
                catch(InvalidCastException e)
                {
                    Debug.LogError(e.Message);
                }

                // These two lines run whether or not the item was given: this panel is destroyed
                // and the window slides on to the next event.
                Destroy(this.gameObject);
                FindObjectOfType<PvpEventWindowGUI>().OnEventSlideButtonPressed(true);
            });
        }
        else
        {
            Debug.LogError("Error, somehow the button was pressed even when the event did not end.");
        }
    }
}
