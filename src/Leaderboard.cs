/*
 * Static helpers report score and fame to the platform's leaderboards. Instance methods open the
 * leaderboard and achievements screens and log each opening to analytics. Reports are sent only
 * when the local user is signed in, and their results arrive later in a callback that only logs
 * them.
 */
using UnityEngine;

public class Leaderboard : MonoBehaviour
{
    public static string SCORE_LEADERBOARD_ID = "YOUR_SCORE_LEADERBOARD_ID";
    public static string FAME_LEADERBOARD_ID = "YOUR_FAME_LEADERBOARD_ID";

    public static void SubmitScore(long score)
    {
        print(">>SubmitScore");
        SubmitLeaderboard(SCORE_LEADERBOARD_ID, score);
    }

    public static void SubmitFame(long currentFame)
    {
        SubmitLeaderboard(FAME_LEADERBOARD_ID, currentFame);
    }

    /// <summary>
    /// A value from a user who is not signed in is dropped, not queued.
    /// </summary>
    private static void SubmitLeaderboard(string leaderboard, long value)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(value, leaderboard, (success) =>
            {
                if (success)
                {
                    print("SUCCESS -- Score (" + value + ") submitted");
                }
                else
                {
                    print("FAILURE -- Score (" + value + ") not submitted");
                }
            });
        }
        else
        {
            print("User not authenticated - Submit not sent");
        }
    }

    public void ShowLeaderboard()
    {
        print("SOCIAL -- Show leaderboard");
        GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Hangar").SetEventAction("ShowLeaderboardUI"));

        // The score load runs asynchronously and only logs the entries. The native leaderboard UI
        // opens right after, without waiting for it.
        Social.LoadScores(SCORE_LEADERBOARD_ID, scores =>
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
                Debug.Log("No scores loaded: " + SCORE_LEADERBOARD_ID);
            }
        });

        Social.ShowLeaderboardUI();
    }

    public void ShowAchievements()
    {
        GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Hangar").SetEventAction("ShowAchievementsUI"));

        Social.ShowAchievementsUI();
    }
}
