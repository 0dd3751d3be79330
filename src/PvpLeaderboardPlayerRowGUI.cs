/*
 * Fills one leaderboard row with a placing, a name and a score. If the player is logged in to
 * Facebook and the name parses as a number, the name is treated as a Facebook user ID and looked
 * up through the Graph API; the text stays empty until the reply arrives. The font helpers let
 * several rows share one size: GetSmallestFontSize reads the sizes that best-fit chose, and
 * SetFontSizes applies a single size to all three texts.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook;

[AddComponentMenu("Scripts/GUI/Pvp/Pvp Leaderboard Player Row GUI")]
public class PvpLeaderboardPlayerRowGUI : MonoBehaviour
{
    public Text PlacingText;
    public Text PlayerNameText;
    public Text PlayerScoreText;

    public void InitializePanel(int Placing, string PlayerName, int PlayerScore)
    {
        // A placing of 3 is shown as "3.".
        PlacingText.text = Placing.ToString() + ".";

        ulong facebookID;
        if(FB.IsLoggedIn && ulong.TryParse(PlayerName, out facebookID))
        {
            PlayerNameText.text = string.Empty;

            FB.API("/" + facebookID, HttpMethod.GET, delegate(FBResult result)
            {
                if(!string.IsNullOrEmpty(result.Error))
                {
                    Debug.LogError("There was an error in the fb.api call, still displaying the id of the user so the row is not empty. Error:\n" + result.Error);
                    PlayerNameText.text = PlayerName;
                    return;
                }

                // The formatted reply is split into properties at commas and into key and value at
                // colons. For example, "name":"Ann" gives Ann once the quotes are stripped. If no
                // key contains "name", the text stays empty.
                string[] properties = FacebookUtils.FormatFacebookResponse(result.Text).Split(',');
                foreach(string prop in properties)
                {
                    string[] rsubResult = prop.Split(':');
                    if(rsubResult[0].Contains("\"name\""))
                    {
                        PlayerNameText.text = rsubResult[1].Replace("\"", string.Empty);
                        return;
                    }
                }

            }, null);
        }
        else
        {
            PlayerNameText.text = PlayerName;
        }

        // The score is set right away and does not wait for the name lookup.
        PlayerScoreText.text = PlayerScore.ToString();
    }

    public int GetSmallestFontSize()
    {
        return Mathf.Min(new int[]
        {
            GetBestFitFontSize(PlacingText),
            GetBestFitFontSize(PlayerNameText),
            GetBestFitFontSize(PlayerScoreText)
        });
    }

    private int GetBestFitFontSize(Text text)
    {
        // Returns the size the text generator picked during its last best-fit layout, so the value
        // reflects the most recently generated text.
        return text.cachedTextGenerator.fontSizeUsedForBestFit;
    }

    public void SetFontSizes(int FontSize)
    {
        // Zero or negative sizes are ignored. Otherwise best-fit is turned off so that the fixed
        // size is kept.
        if(FontSize > 0)
        {
            PlacingText.resizeTextForBestFit = false;
            PlacingText.fontSize = FontSize;

            PlayerNameText.resizeTextForBestFit = false;
            PlayerNameText.fontSize = FontSize;

            PlayerScoreText.resizeTextForBestFit = false;
            PlayerScoreText.fontSize = FontSize;
        }
    }
}
