/*
 * Turns a set of UI elements to face the main camera as it moves around them, and logs a
 * leaderboard's scores once at start.
 */
using UnityEngine;

public class LeaderboardGUI : MonoBehaviour
{
    public RectTransform[]          FlippableElements;

    private void Start()
    {
        Social.LoadScores("Leaderboard01", scores =>
        {
            if (scores.Length > 0)
            {
                Debug.Log("Got " + scores.Length + " scores");
                string myScores = "Leaderboard:\n";
                foreach (UnityEngine.SocialPlatforms.IScore score in scores)
                {
                    myScores += "\t" + score.userID + " " + score.formattedValue + " " + score.date + "\n";
                }
                Debug.Log(myScores);
            }
            else
            {
                Debug.Log("No scores loaded");
            }
        });
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// LateUpdate runs after all Update calls, so camera moves made in Update are already applied.
    /// </summary>
    private void LateUpdate()
    {
        // This holds the camera's position; the offset from this object is formed in the next
        // statement.
        Vector3 direction       = Camera.main.transform.position;

        //Check to see if the GameObject is in front of the camera or behind it.
        float directionToCamera = Vector3.Cross(this.transform.right, direction - this.transform.position).y;

        // The y of the cross product tells which side of the object's right axis the camera is on.
        // With right (1,0,0) and the camera 5 units along +z, y is 0·0 − 1·5 = −5, so the elements
        // are turned 180° about Y.
        if (directionToCamera < 0)
        {
            foreach (var element in FlippableElements)
            {
                element.localEulerAngles = new Vector3(0, -180, 0);
            }
        }
        else
        {
            foreach (var element in FlippableElements)
            {
                element.localEulerAngles = Vector3.zero;
            }
        }
    }
}
