/*
 * A hidden window that lasts across scenes and asks the player to follow social pages or subscribe
 * to the newsletter. After each scene load it opens in the hangar scene when any job's best star
 * count equals its maximum, and while it is open it keeps the hangar rotation lock on. Subscribing
 * takes two presses: the first swaps to the email panel, and the second posts the address. When
 * that call returns, the window hides, the lock is released and a result popup appears, with an
 * item granted on success.
 */
using UnityEngine;
using Soomla.Store;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Popup/Social Request Window")]
public class SocialRequestWindowGUI : MonoBehaviour 
{
    public const string FacebookPage = "https://www.facebook.com/pages/Escape-Velocity/0000000000000000";
    public const string GooglePlusPage = "https://plus.google.com/+ExampleStudioGames/posts";
    public const string YoutubeChannelPage = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID";

    public RectTransform MainPanel;
    public RectTransform SubscribePanel;
    public InputField EmailInput;


    void Start()
    {
        GetComponent<Canvas>().enabled = false;
        // Survives scene loads so that OnLevelWasLoaded can open it later.
        DontDestroyOnLoad(gameObject);
    }

    void OnLevelWasLoaded()
    {
        //If in hangar, open when any job has been completed with all stars
        if (FindObjectOfType<HangarInspectGUI>() != null)
        {
            // The first job that meets the condition opens the window; the remaining jobs are not
            // checked.
            BaseJob[] jobs = FindObjectsOfType<BaseJob>();
            foreach (BaseJob job in jobs)
            {
                if (job.CurrentCompletion.BestStars == job.MaximumObtainableStars)
                {
                    GetComponent<Canvas>().enabled = true;
                    HangarShipInspector.ToggleRotationLock(true);
                    break;
                }
            }
        }
    }

    void Update()
    {
        if (GetComponent<Canvas>().enabled)
        {
            // Applied again every frame, so the lock stays on while the window shows even if other
            // code releases it.
            HangarShipInspector.ToggleRotationLock(true);
        }
    }


    public void OnFacebookButtonPressed()
    {
        Application.OpenURL(FacebookPage);
    }

    public void OnGoogleButtonPressed()
    {
        Application.OpenURL(GooglePlusPage);
    }

    public void OnYoutubeButtonPressed()
    {
        Application.OpenURL(YoutubeChannelPage);
    }

    public void OnNewsletterButtonPressed()
    {
        if (!SubscribePanel.gameObject.activeSelf)
        {
            MainPanel.gameObject.SetActive(false);
            SubscribePanel.gameObject.SetActive(true);
        }
        else
        {
            WWWForm form = new WWWForm();
            form.AddField("Email", EmailInput.text);
            form.AddField("Origin", "ingame");

            WebCallUtils.CreateWebcall(form, "https://gamestudio.example/ev_stats/ev_subscribe.php", delegate(WWW result)
            {
                MainPanel.gameObject.SetActive(true);
                SubscribePanel.gameObject.SetActive(false);
                GetComponent<Canvas>().enabled = false;
                HangarShipInspector.ToggleRotationLock(false);

                // A transport error shows a try-again message. A reply whose text contains
                // "error", in any letter case, is treated as an existing subscription. Any other
                // reply counts as success and grants one crystal pack.
                if (string.IsNullOrEmpty(result.error))
                {
                    if (result.text.ToLower().Contains("error"))
                    {
                        PopupGUI errorPopUp = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
                        errorPopUp.InitializePopup("You are already subscribed.");
                    }
                    else
                    {
                        PopupGUI successPopUp = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
                        successPopUp.InitializePopup("Thank you for subscribing. As a reward we give you 50 crystals.");
                        StoreInventory.GiveItem("currency_crystal_50_pack", 1);
                    }
                }
                else
                {
                    PopupGUI errorPopUp = Instantiate(Resources.Load<PopupGUI>("notificationPopup")) as PopupGUI;
                    errorPopUp.InitializePopup("There was an error. Please try again later.");
                }
            });
        }
    }

    public void OnCloseButtonPressed()
    {
        HangarShipInspector.ToggleRotationLock(false);
        GetComponent<Canvas>().enabled = false;
    }

    public void OnInputFieldValueChanged(string Value)
    {
        // Enables the first Button under the subscribe panel only while the address is non-empty.
        SubscribePanel.GetComponentInChildren<Button>().interactable = Value.Length > 0;
    }
}
