/*
 * Adds Score to the session's points when the Destructable on this object reaches zero HP, scaled
 * by the rounded fame multiplier plus the session multiplier.
 */
using UnityEngine;

[RequireComponent(typeof(Destructable))]
public class ScoreOnDestroy : MonoBehaviour
{
    public int Score;
    public SessionTrecker Tracker;

    void Start()
    {
        Tracker = FindObjectOfType<SessionTrecker>();
        GetComponent<Destructable>().OnDestruction += GiveScore;
    }

    void GiveScore(Destructable scource)
    {
        if (scource != null && Tracker != null)
        {
            JobOwnerAccount JO = FindObjectOfType<JobOwnerAccount>();
            int MultiplierFromFame = 0;

            if (JO != null)
            {
                MultiplierFromFame = Mathf.RoundToInt(SessionTrecker.GetLifetimeScoreMultiplier(JO.Fame, true));
            }

            // The combined multiplier is at least 1: with Score 50 and both multipliers 0 it adds
            // 50; with multipliers 2 and 3 it adds 250.
            Tracker.ScorePoints += (ulong)(Score * Mathf.Max(1, MultiplierFromFame + Tracker.ScoreMultiplier));
        }
    }
}
