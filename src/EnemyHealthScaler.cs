/*
 * Raises the Destructable's MaxHP once at Start from two bonuses, one from the player's Fame
 * through SessionTrecker's lifetime multiplier and one from the current session score multiplier,
 * then heals to the new maximum. A missing JobOwnerAccount counts as Fame 0, and a missing
 * SessionTrecker counts as multiplier 0.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Enemy Controller/Enemy Health Scaler")]
[RequireComponent(typeof(Destructable))]
public class EnemyHealthScaler : MonoBehaviour
{
    public float LifetimeMultiplierModifier = 0.1f;
    public float SessionMultiplierModifier = 0.33f;

    void Start()
    {
        Destructable D = GetComponent<Destructable>();

        if (D != null)
        {
            float lifetime = 0;
            float session = 0;

            JobOwnerAccount JO = FindObjectOfType<JobOwnerAccount>();
            int Fame = 0;

            if (JO != null)
            {
                Fame = JO.Fame;
            }

            lifetime = (D.MaxHP) * (SessionTrecker.GetLifetimeScoreMultiplier(Fame, true) * LifetimeMultiplierModifier);

            SessionTrecker Tracker = FindObjectOfType<SessionTrecker>();
            int Multiplier = 0;

            if (Tracker != null)
            {
                Multiplier = Tracker.ScoreMultiplier;
            }

            // With MaxHP 100, a lifetime multiplier of 2 and a session multiplier of 3: lifetime =
            // 100 × 0.2 = 20, session = 100 × 0.99 = 99, and the new MaxHP is 219.
            session = D.MaxHP * (Multiplier * SessionMultiplierModifier);

            D.MaxHP = Mathf.RoundToInt(D.MaxHP + lifetime + session);
            // Healing by the full new maximum works because HP is clamped to MaxHP, so it lands
            // exactly at the maximum.
            D.Heal(D.MaxHP);
        }
    }
}
