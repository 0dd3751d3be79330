/*
 * Fetches an event's results from the server and lists the players as ranked rows, highest score
 * first. Rows are built in one pass, then every row is set to the smallest font size any row
 * reported. The content area is then resized, so scrolling is on only when the list overflows its
 * parent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Pvp/Leaderboards window GUI")]
public class LeaderboardsWindowGUI : MonoBehaviour
{
    public PvpLeaderboardPlayerRowGUI PlayerRowPrefab;

    public RectTransform ClientArea;

    /// <summary>
    /// Set by InitializeLeaderboardsWindow, which must run before DrawPlayers reads it.
    /// </summary>
    private string _EventID;

    public void InitializeLeaderboardsWindow(string EventID)
    {
        _EventID = EventID;
        DrawPlayers();
    }

    private void DrawPlayers()
    {
        WWWForm Form = new WWWForm();
        Form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
        Form.AddField("EventID", _EventID);
        WebCallUtils.CreateWebcall("GET_EVENT_RESULTS", Form, "http://game-stats.example/ev_stats/ev_event.php", result =>
        {
            if (string.IsNullOrEmpty(result.error))
            {
                // A reply without "OK!" is dropped silently; the player list is the part after the
                // first ':' with entries separated by ';'.
                if (result.text.Contains("OK!"))
                {
                    string[] PlayerList1 = result.text.Split(':');
                    if (PlayerList1.Length < 2)
                    {
                        Debug.LogError("Invalid result: " + result.text);
                        return;
                    }
                    string[] PlayerList2 = PlayerList1[1].Split(';');
                    SortedList<int, string> SortedPlayerList = GetPlayerList(PlayerList2);
                    int SmallestFontSize = int.MaxValue;
                    int Rank = 1;
                    // Reverse turns the ascending list into descending score order, so Rank 1 is
                    // the highest score and equal scores get consecutive ranks.
                    foreach (KeyValuePair<int, string> PlayerData in SortedPlayerList.Reverse())
                    {
                        PvpLeaderboardPlayerRowGUI Row = Instantiate(PlayerRowPrefab) as PvpLeaderboardPlayerRowGUI;
                        Row.transform.SetParent(ClientArea, false);
                        Row.InitializePanel(Rank, PlayerData.Value, PlayerData.Key);
                        SmallestFontSize = Mathf.Min(SmallestFontSize, Row.GetSmallestFontSize());
                        Rank++;
                    }
                    foreach (PvpLeaderboardPlayerRowGUI Row in ClientArea.GetComponentsInChildren<PvpLeaderboardPlayerRowGUI>())
                    {
                        Row.SetFontSizes(SmallestFontSize);
                    }

                    // Content height is the child count times the first row's height, so 12 rows
                    // of 40 units give 480, and scrolling is enabled only when that exceeds the
                    // parent's height.
                    if (ClientArea.childCount > 0)
                    {
                        ClientArea.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ClientArea.childCount * (ClientArea.GetChild(0) as RectTransform).rect.height);
                        ClientArea.GetComponentInParent<ScrollRect>().vertical = ClientArea.rect.height > (ClientArea.parent as RectTransform).rect.height;
                    }
                }
            }
            else
            {
                Debug.LogError("There was an error in the webcall.\n" + result.error);
            }
        });
    }

    /// <summary>
    /// Each entry is split on ',' and the text after '=' in fields 1 and 2 becomes name and score,
    /// so "x=3,n=Ann,s=40" adds 40 with "Ann". Empty entries are skipped, and an array of one
    /// element yields an empty list.
    /// </summary>
    private SortedList<int, string> GetPlayerList(string[] playerDatas)
    {
        // Equal scores are kept: the comparer never calls two keys equal.
        SortedList<int, string> List = new SortedList<int, string>(Comparer<int>.Create((a, b) => a < b ? -1 : 1));
        if (playerDatas.Length > 1)
        {
            foreach (string PlayerData in playerDatas)
            {
                if (string.IsNullOrEmpty(PlayerData))
                {
                    continue;
                }
                string[] Fields = PlayerData.Split(',');
                string Name = Fields[1].Split('=')[1];
                int Score = int.Parse(Fields[2].Split('=')[1]);
                List.Add(Score, Name);
            }
        }
        return List;
    }

    public void OnCloseButtonPressed()
    {
        Destroy(gameObject);
    }
}
