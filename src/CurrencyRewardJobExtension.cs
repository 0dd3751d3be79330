/*
 * Job extension that pays a currency amount instead of setting a goal. The base amount is fixed at
 * initialization and can be scaled by the owner's fame. Reading CurrencyReward can further scale
 * it by the job's best star count. BaseJob leaves this type out of the star rating, and the
 * description shows both the earned payout and the largest possible one.
 */
using UnityEngine;
using Soomla.Store;

[AddComponentMenu("Scripts/Job System/Job Extensions/Currency Reward Job Extension")]
public class CurrencyRewardJobExtension : BaseJobExtension
{
    public string                               RewardType;
    public int                                  RewardAmount;
    
    public bool                                 ScalesWithFame;
    public float                                FameScalingAmount;
    public bool                                 ScalesWithStars;
    public float                                StarScalingAmount;

    private int                                 _CurrencyReward;

    public int CurrencyReward
    {
        get
        {
            if (ScalesWithStars)
            {
                _JobRef.CalculateStarProgression();
                // Stars are recalculated first so that BestStars is current. Example: a base of
                // 100, a StarScalingAmount of 0.5 and 2 best stars pay 100.
                return Mathf.RoundToInt(_CurrencyReward * (StarScalingAmount * _JobRef.CurrentCompletion.BestStars));
            }
            else
            {
                return _CurrencyReward;
            }
        }
    }

    protected override void                     OnInitializeJobExtension        ()
    {
        _CurrencyReward                                         = RewardAmount;

        if (ScalesWithFame)
        {
            // Fame scaling example: 50 with a FameScalingAmount of 0.1 and fame 20 gives 100.
            _CurrencyReward                                     = Mathf.RoundToInt(_CurrencyReward * (FameScalingAmount * _JobRef.JobOwner.Fame));
        }
    }

    protected override string                   OnGetJobDescription             ()
    {
        EVShopAssets shopAssets                                 = new EVShopAssets();

        VirtualCurrency reward                                  = null;
        // RewardType is matched against the ItemId of each currency in the shop assets, and the
        // first match supplies the display name.
        foreach (var currency in shopAssets.GetCurrencies())
        {
            if (currency.ItemId == RewardType)
            {
                reward                                          = currency;
                break;
            }
        }

        _JobRef.CalculateStarProgression();

        // "current" shows 0 until a star has been earned. "maximum" applies the star scaling at
        // MaximumObtainableStars, or shows the unscaled amount when stars do not scale.
        return Localization.GetLocalization(_LocalizedDescription, 
            new LocalizationVariablePair("type", reward.Name, true), 
            new LocalizationVariablePair("current", _JobRef.CurrentCompletion.BestStars == 0 ? "0" : CurrencyReward.ToString()), 
            new LocalizationVariablePair("maximum", ScalesWithStars ? Mathf.RoundToInt(_CurrencyReward * (StarScalingAmount * _JobRef.MaximumObtainableStars)).ToString() : Mathf.RoundToInt(_CurrencyReward).ToString()));
    }
}
