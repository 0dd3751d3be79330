using UnityEngine;

[AddComponentMenu("Scripts/GUI/Pvp/Pvp Event Reward Window")]
public class PvpEventRewardWindow : MonoBehaviour
{
    public RectTransform ItemRowHolder;
    public EventRewardItemRowGUI[] EventRewardItemRows;

    public void InitializeRewardWindow(string EventID)
    {
        // Deactivate the window while loading stuff
        GetComponent<Canvas>().enabled = false;

        // Create a form for the webcall
        WWWForm newForm = new WWWForm();
        newForm.AddField("EventID", EventID);

        WebCallUtils.CreateWebcall("GET_PRIZES", newForm, "http://eventserver.example/ev_stats/ev_event.php", delegate(WWW result)
        {
            if(!string.IsNullOrEmpty(result.error))
            {
                Debug.LogError("There was an error in the webcall:\n" + result.error);
                return;
            }

            Debug.LogWarning("Result of GET_PRIZESfor ID " + EventID + ": " + result.text);

            // Extract the text with the prizes
            string[] prizes = result.text.Split(',');
            int actualRewards = 0;
            for(int i = 0; i < EventRewardItemRows.Length; i++)
            {
                // get the sub value and delete all other characters that are not the actual item id
                string [] subValue = i < prizes.Length ? prizes[i].Split('=') : new string[0];
                string rewardID = subValue.Length > 1 ? subValue[1].Replace("NULL", string.Empty) : string.Empty;
                if (EventRewardItemRows[i].InitializeInfoRow(rewardID)) actualRewards++;
            }

            // resize the rect transform accordingly
            if(actualRewards > 0)
            {
                // The height is the number of rewarded rows times the first child's height. For
                // example, 3 rows of 80 give 240. All rows are treated as equally tall.
                ItemRowHolder.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (actualRewards * (ItemRowHolder.GetChild(0) as RectTransform).rect.height));
            }

            // Activate the UI again
            GetComponent<Canvas>().enabled = true;
        });
    }

    public void OnCloseButtonPressed()
    {
        GameObject.Destroy(gameObject);
    }
}
