/*
 * Shows one PvP challenge as a clickable row and turns a click into the server call and local
 * changes that the challenge's status calls for. InitializeChallengeInfo must run first, because
 * it stores the challenge data and the other player, and every handler reads both later.
 * OnPanelPressed lowercases the status and routes it to the pending, rejected or done handler. The
 * done handler also serves accepted challenges once a result can be shown. Each handler posts a
 * form with the device ID, the stored Facebook profile ID and the challenge ID, then changes the
 * "currency_credit" balance, fame or the row itself.
 */
using System;
using System.Collections.Generic;
using Soomla.Profile;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Pvp/Challenge Info Row GUI")]
public class ChallengeInfoRowGUI : MonoBehaviour
{
    public PopupGUI NotificationPopupPrefab;
    /// <summary>
    /// Searched in order, and the first entry whose Name equals the challenge's job type supplies
    /// JobIcon's sprite; with no match the prefab sprite stays.
    /// </summary>
    public List<NameIconPair> JobIcons;

    private PvpChallengeData _ChallengeData;
    private UserProfile _OtherPlayer;

    public RawImage FriendImage;
    public Text FriendNameText;
    public Image JobIcon;
    public Image FameIcon;
    public RectTransform RewardHolder;

    public void InitializeChallengeInfo(PvpChallengeData ChallengeData, UserProfile OtherPlayer)
    {
        _ChallengeData = ChallengeData;
        _OtherPlayer = OtherPlayer;

        // A null OtherPlayer skips the avatar, name and fame icon, leaving them as set on the
        // prefab.
        if (OtherPlayer != null)
        {
            // The avatar arrives asynchronously, and on error the image is left untouched.
            WebCallUtils.CreateWebcall(OtherPlayer.AvatarLink, result =>
            {
                if (string.IsNullOrEmpty(result.error))
                {
                    Texture2D tex = new Texture2D(1024, 1024);
                    result.LoadImageIntoTexture(tex);
                    FriendImage.texture = tex;
                    FriendImage.color = Color.white;
                }
            });
            FriendNameText.text = OtherPlayer.FirstName + " " + OtherPlayer.LastName;
            // The fame icon shows only when the cooldown ratio for this player is exactly 1, the
            // same test that later decides whether fame is awarded.
            FameIcon.gameObject.SetActive(PvpUtils.CalculateCooldownRatioForUser(OtherPlayer.ProfileId) == 1.0f);
        }

        foreach (NameIconPair Pair in JobIcons)
        {
            if (Pair.Name == PvpUtils.IntToJobType(ChallengeData.Mission))
            {
                JobIcon.sprite = Pair.Icon;
                break;
            }
        }

        // A bet of zero or less hides the reward display, though its text is still set.
        RewardHolder.gameObject.SetActive(ChallengeData.Bet > 0);
        Text RewardText = RewardHolder.GetComponentInChildren<Text>();
        if (RewardText != null)
        {
            RewardText.text = ChallengeData.Bet.ToString();
        }
    }

    private void HandlePendingAction()
    {
        PopupGUI Popup = null;
        // The local player may answer only a challenge whose Challenger is the other player; for
        // any other pending row a notice is shown.
        if (_ChallengeData.Challenger != _OtherPlayer.ProfileId)
        {
            Popup = Instantiate(NotificationPopupPrefab) as PopupGUI;
            Popup.InitializePopup("The request is currently pending.");
        }
        else if (StoreInventory.GetItemBalance("currency_credit") < _ChallengeData.Bet)
        {
            Popup = Instantiate(Resources.Load<PopupGUI>("confirmationPopup")) as PopupGUI;
            // With fewer credits than the bet, the only offer is to reject; declining this popup
            // sends nothing, and rejecting here changes no balance.
            Popup.InitializePopup("You do not possess the necessary amount of credit to execute the desired action. Do you want to reject the challenge?", () =>
            {
                WWWForm Form = new WWWForm();
                Form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
                Form.AddField("PlayerID", SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK).ProfileId);
                Form.AddField("ChallengeID", _ChallengeData.ChallengeID);
                Form.AddField("ResponseStatus", "rejected");
                WebCallUtils.CreateWebcall("HANDLE_CHALLENGE", Form, "http://game-stats.example/ev_stats/ev_challenge.php", null);
            });
        }
        else
        {
            Popup = Instantiate(Resources.Load<PopupGUI>("confirmationPopup")) as PopupGUI;
            // The buttons are relabelled before InitializePopup; the first callback runs on Yes,
            // the second on No.
            Popup.OkButton.GetComponentInChildren<Text>().text = "Yes";
            Popup.CancelButton.GetComponentInChildren<Text>().text = "No";
            Popup.InitializePopup("Do you want to accept the request?", () =>
            {
                WWWForm Form = new WWWForm();
                Form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
                Form.AddField("PlayerID", SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK).ProfileId);
                Form.AddField("ChallengeID", _ChallengeData.ChallengeID);
                Form.AddField("ResponseStatus", "accepted");
                WebCallUtils.CreateWebcall("HANDLE_CHALLENGE", Form, "http://game-stats.example/ev_stats/ev_challenge.php", null);

                // The current time is stored under the other player's profile ID in both
                // PlayerPrefs and CustomPlayerPrefs, but only when the ratio is exactly 1.
                if (PvpUtils.CalculateCooldownRatioForUser(_OtherPlayer.ProfileId) == 1.0f)
                {
                    PlayerPrefs.SetString(_OtherPlayer.ProfileId, DateTime.Now.ToString());
                    CustomPlayerPrefs.SetEntry(_OtherPlayer.ProfileId, DateTime.Now.ToString());
                    CustomPlayerPrefs.Save();
                    Debug.LogWarning("Set the last challenge date for " + _OtherPlayer.ProfileId + " to " + DateTime.Now);
                }

                // The bet is deducted locally right after the accept call is sent, without waiting
                // for the reply, and then the job for the challenge's mission is created.
                StoreInventory.TakeItem("currency_credit", _ChallengeData.Bet);

                PvpUtils.CreateJobForChallenge(_ChallengeData.ChallengeID, _ChallengeData.Challenger, _ChallengeData.Opponent, PvpUtils.IntToJobType(_ChallengeData.Mission));
            }, () =>
            {
                WWWForm Form = new WWWForm();
                Form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
                Form.AddField("PlayerID", SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK).ProfileId);
                Form.AddField("ChallengeID", _ChallengeData.ChallengeID);
                Form.AddField("ResponseStatus", "rejected");
                WebCallUtils.CreateWebcall("HANDLE_CHALLENGE", Form, "http://game-stats.example/ev_stats/ev_challenge.php", null);
            });
        }
    }

    /// <summary>
    /// Tells the server the player has seen the rejection, adds Bet credits to the local balance
    /// and destroys the row, so it can't be pressed twice.
    /// </summary>
    private void HandleRejectedAction()
    {
        WWWForm Form = new WWWForm();
        Form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
        Form.AddField("PlayerID", SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK).ProfileId);
        Form.AddField("ChallengeID", _ChallengeData.ChallengeID);
        WebCallUtils.CreateWebcall("PLAYER_NOTIFIED", Form, "http://game-stats.example/ev_stats/ev_challenge.php", null);

        StoreInventory.GiveItem("currency_credit", _ChallengeData.Bet);
        Destroy(gameObject);
    }

    private void HandleDoneAction()
    {
        string PlayerID = SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK).ProfileId;
        WWWForm Form = new WWWForm();
        Form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
        Form.AddField("PlayerID", PlayerID);
        Form.AddField("ChallengeID", _ChallengeData.ChallengeID);
        WebCallUtils.CreateWebcall("PLAYER_NOTIFIED", Form, "http://game-stats.example/ev_stats/ev_challenge.php", null);

        // The stored profile ID picks which score belongs to the player: with local ID "A",
        // Challenger "A", ChallengerScore 7 and OpponentScore 4, PlayerScore is 7 and
        // OpponentScore is 4, so the player wins.
        int PlayerScore = PlayerID == _ChallengeData.Challenger ? _ChallengeData.ChallengerScore : _ChallengeData.OpponentScore;
        int OpponentScore = PlayerID == _ChallengeData.Challenger ? _ChallengeData.OpponentScore : _ChallengeData.ChallengerScore;

        if (PlayerScore > OpponentScore)
        {
            PopupGUI SuccessPopup = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
            string RewardText = "Rewards:\n";
            if (_ChallengeData.Bet > 0)
            {
                // A win pays double the bet, so Bet 10 gives 20 credits; with Bet 0 the text omits
                // credits but GiveItem still runs with 0.
                RewardText += _ChallengeData.Bet * 2 + " credits.";
            }
            if (PvpUtils.CalculateCooldownRatioForUser(_OtherPlayer.ProfileId) == 1.0f)
            {
                RewardText += "1 Fame";
            }
            SuccessPopup.InitializePopup("You won!\n" + RewardText);

            StoreInventory.GiveItem("currency_credit", _ChallengeData.Bet * 2);

            JobOwnerAccount OwnerAccount = FindObjectOfType<JobOwnerAccount>();

            // Fame is added only when a JobOwnerAccount exists in the scene and the ratio is
            // exactly 1; a loss or a draw gives neither credits nor fame.
            if (OwnerAccount != null && PvpUtils.CalculateCooldownRatioForUser(_OtherPlayer.ProfileId) == 1.0f)
            {
                OwnerAccount.ModFame(1);
            }
        }
        else if (PlayerScore < OpponentScore)
        {
            PopupGUI FailPopup = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
            FailPopup.InitializePopup("Sorry, " + _OtherPlayer.FirstName + " is the winner. Better luck next time.");
        }
        else
        {
            PopupGUI DrawPopup = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
            DrawPopup.InitializePopup("The match was a draw.");
        }
        // Every outcome removes the row, so a result is shown once.
        Destroy(gameObject);
    }

    public void OnPanelPressed()
    {
        // ToLower makes the match case-insensitive; an unknown status only logs an error.
        switch (_ChallengeData.Status.ToLower())
        {
            case "pending": HandlePendingAction(); break;
            case "accepted":
                // If the other player is the challenger, the result is shown at once; otherwise it
                // waits until OpponentScore is above -1 or OpponentNotified is 1.
                if (_ChallengeData.Challenger == _OtherPlayer.ProfileId)
                {
                    HandleDoneAction();
                }
                else
                {
                    if (_ChallengeData.OpponentScore > -1 || _ChallengeData.OpponentNotified == 1)
                    {
                        HandleDoneAction();
                    }
                    else
                    {
                        PopupGUI Popup = Instantiate(NotificationPopupPrefab) as PopupGUI;
                        Popup.InitializePopup("The request was accepted, waiting for the other participant to finish it.");
                    }                    
                }
                break;
            case "rejected": HandleRejectedAction(); break;
            case "done": HandleDoneAction(); break;
            default: Debug.LogError("The status of the challenge (" + _ChallengeData.Status + ") is invalid."); break;
        }
    }
}
