using UnityEngine;

[AddComponentMenu("Scripts/Job System/Job Extensions/Fame Limited Job Extension")]
[RequireComponent(typeof(BaseJob))]
public class FameLimitedJobExtension : MonoBehaviour
{
    public int                                  MinimumRequiredFame;
    public int                                  MaximumAllowedFame;

    public bool                                 CanBeTakenByPlayer          (JobOwnerAccount Account)
    {
        if (Account != null)
        {
            // Fame must be strictly above the minimum; a minimum of 0 or less removes the lower
            // limit.
            bool IsHighEnough                   = Account.Fame > MinimumRequiredFame || !(MinimumRequiredFame > 0);
            // A maximum not above the minimum (0/0: no limits) removes the upper limit; otherwise
            // fame must be strictly below it.
            bool IsLowEnough                    = Account.Fame < MaximumAllowedFame || MaximumAllowedFame <= MinimumRequiredFame;

            return IsHighEnough && IsLowEnough ;
        }

        return false;
    }
}
