/*
 * Shows one Facebook friend with name, downloaded avatar and a fame icon filled by the cooldown
 * ratio, and opens a challenge form for that friend when invite is pressed.
 */
using Soomla.Profile;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Pvp/Friend Row GUI")]
public class FriendRowGUI : MonoBehaviour
{
    public SendChallengeFormGUI SendChallengeFormPrefab;
    private UserProfile _RepresentedUser;

    public RawImage FriendImage;
    public Text FriendNameText;
    public Image FameIcon;

    public void InitializeFriendRow(UserProfile RepresentedUser)
    {
        _RepresentedUser = RepresentedUser;
        FriendNameText.text = _RepresentedUser.FirstName + " " + _RepresentedUser.LastName;
        // The ratio sets how much of the icon is filled; a value of 1 fills it fully, the value
        // the fame checks elsewhere require.
        FameIcon.fillAmount = PvpUtils.CalculateCooldownRatioForUser(_RepresentedUser.ProfileId);

        WebCallUtils.CreateWebcall(_RepresentedUser.AvatarLink, result =>
        {
            if (string.IsNullOrEmpty(result.error))
            {
                Texture2D tex = new Texture2D(1024, 1024);
                result.LoadImageIntoTexture(tex);
                FriendImage.texture = tex;
                FriendImage.color = Color.white;
            }
            else
            {
                Debug.LogError("Error during call:\n" + result.error);
            }
        });
    }

    /// <summary>
    /// InitializeFriendRow must run first, since the form is given the stored user.
    /// </summary>
    public void OnInviteButtonPressed()
    {
        SendChallengeFormGUI Form = Instantiate(SendChallengeFormPrefab) as SendChallengeFormGUI;
        Form.InitializeChallengeForm(_RepresentedUser);
    }
}
