/*
 * Form for challenging one Facebook contact. InitializeChallengeForm shows the friend's name and
 * downloaded avatar and whether a fame reward applies. The bet toggles select 0%, 10%, 25% or 50%
 * of the current credit balance. OnChallengePressed sends the challenge, and only after the server
 * accepts it does it record the challenge date, deduct the bet and create the job. The avatar
 * texture belongs to this form and is destroyed with it.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

[AddComponentMenu("Scripts/GUI/Pvp/Send Challenge Form GUI")]
public class SendChallengeFormGUI : MonoBehaviour
{
    private Soomla.Profile.UserProfile _ChallengedUser;
    /// <summary>
    /// Job class name sent to the server as a mission number. It starts as "CollectResources" and
    /// is replaced by OnJobTypeToggleSelected.
    /// </summary>
    private string _JobTypeClassName;
    private Texture2D _FriendTexture;

    public RawImage FriendImage;
    public Text FriendNameText;
    public Image FameRewardIcon;
    public ToggleGroup BetToggleGroup;
    public RectTransform BetRewardHolder;

    public void InitializeChallengeForm(Soomla.Profile.UserProfile ChallengedUser)
    {
        // save the user
        _ChallengedUser = ChallengedUser;

        // load the first job as default
        _JobTypeClassName = "CollectResources";

        // set the name of the user
        FriendNameText.text = _ChallengedUser.FirstName + " " + _ChallengedUser.LastName;

        // set the reward
        FameRewardIcon.gameObject.SetActive((PvpUtils.CalculateCooldownRatioForUser(_ChallengedUser.ProfileId) == 1f));

        WebCallUtils.CreateWebcall(_ChallengedUser.AvatarLink, delegate(WWW result) 
        {
            if(!string.IsNullOrEmpty(result.error))
            {
                Debug.LogError("Error during webcall:\n" + result.error);
            }
            else
            {
                // set the picture of the user
                _FriendTexture = new Texture2D(1024, 1024);
                result.LoadImageIntoTexture(_FriendTexture);

                FriendImage.texture = _FriendTexture;
                // White tint shows the avatar with its own colours.
                FriendImage.color = Color.white;
            }
        });
    }

    private int GetBetAmount()
    {
        int selectedToggle = 0;
        // Counts toggles in child order up to the first one that is on. If none is on, the count
        // ends at the number of toggles, which falls through to a bet of 0.
        foreach(Toggle toggle in BetToggleGroup.GetComponentsInChildren<Toggle>())
        {
            if(toggle.isOn)
            {
                break;
            }
            selectedToggle++;
        }

        int credit = StoreInventory.GetItemBalance("currency_credit");
        switch(selectedToggle)
        {
            case 1:
                // With 200 credits, toggles 1, 2 and 3 give 20, 50 and 100. Toggle 0, or any other
                // index, gives 0.
                return Mathf.RoundToInt(credit * 0.1f);
            case 2:
                return Mathf.RoundToInt(credit * 0.25f);
            case 3:
                return Mathf.RoundToInt(credit * 0.5f);
        }

        return 0;
    }

    //----------------- onPressed handlers -----------------
    public void OnChallengePressed()
    {
        int bet = GetBetAmount();
        if(StoreInventory.GetItemBalance("currency_credit") < bet)
        {
            PopupGUI popup = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
            popup.InitializePopup("You do not possess the necessary amount of credit to execute the desired action.");
            return;
        }

        WWWForm newForm = new WWWForm();
        newForm.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
        // The challenger is identified by the stored Facebook profile ID and the device's unique
        // identifier.
        newForm.AddField("Challenger", Soomla.Profile.SoomlaProfile.GetStoredUserProfile(Soomla.Profile.Provider.FACEBOOK).ProfileId);
        newForm.AddField("Opponent", _ChallengedUser.ProfileId);
        newForm.AddField("Mission", PvpUtils.JobTypeToInt(_JobTypeClassName));
        newForm.AddField("Bet", bet);

        WebCallUtils.CreateWebcall("CHALLENGE", newForm, "http://eventserver.example/ev_stats/ev_challenge.php", delegate(WWW result)
        {
            if(!string.IsNullOrEmpty(result.error))
            {
                Debug.LogError("Error during webcall:\n" + result.error);
            }
            else
            {
                string resultText = result.text;
                string[] rawResultArray = resultText.Split(':');

                // A reply containing ':' is taken as success, and the text after the first ':' is
                // the challenge ID.
                if(rawResultArray.Length > 1)
                {
                    // Store the last challenge date for this opponent
                    if(PvpUtils.CalculateCooldownRatioForUser(_ChallengedUser.ProfileId) == 1f)
                    {
                        PlayerPrefs.SetString(_ChallengedUser.ProfileId, System.DateTime.Now.ToString());
                        CustomPlayerPrefs.SetEntry(_ChallengedUser.ProfileId, System.DateTime.Now.ToString());
                        CustomPlayerPrefs.Save();
                        Debug.LogWarning("Set the last challenge date for " + _ChallengedUser.ProfileId + " to " + System.DateTime.Now);
                    }

                    // Deduct the bet from the challanger's credits
                    StoreInventory.TakeItem("currency_credit", bet);

                    string challengeID = rawResultArray[1];
                    // create the job instance
                    PvpUtils.CreateJobForChallenge(challengeID, Soomla.Profile.SoomlaProfile.GetStoredUserProfile(Soomla.Profile.Provider.FACEBOOK).ProfileId, _ChallengedUser.ProfileId, _JobTypeClassName);
                }
                else if(resultText.Contains("DUPLICATED_CHALLENGE"))
                {
                    PopupGUI popup = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
                    popup.InitializePopup("You already have an ongoing match with this player.");
                }
            }
        });
    }

    public void OnCancelPressed()
    {
        GameObject.Destroy(this.gameObject);
    }

    private void OnDestroy()
    {
        // Frees the avatar texture that this form created.
        Destroy(_FriendTexture);
    }

    public void OnJobTypeToggleSelected(string className)
    {
        _JobTypeClassName = className;
    }

    public void OnBetToggleChanged(bool value)
    {
        int betAmount = GetBetAmount();

        // The reward holder and each of its children are visible only while the bet is above zero.
        // The first Text found in the holder shows the bet amount.
        BetRewardHolder.gameObject.SetActive((betAmount > 0));
        foreach(RectTransform child in BetRewardHolder)
        {
            child.gameObject.SetActive((betAmount > 0));
        }

        Text rewardText = BetRewardHolder.GetComponentInChildren<Text>();
        if(rewardText != null)
        {
            rewardText.text = betAmount.ToString();
        }
    }
}
