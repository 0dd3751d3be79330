/*
 * Job goal of collecting an amount of one resource type. On initialization the target is rolled
 * from the owner's fame. With RandomResource, the type is drawn from the resources produced by
 * upgrade weapons the player owns, and the target is divided by that type's enum value plus one.
 * After a level with a PlayerController loads, it can reset the count and, if this is the owner's
 * current job, subscribes to the player's pickups; each matching pickup adds its amount and raises
 * OnJobStatusChanged. Progress feeds the star calculation and the exact progress display, and is
 * saved as two attributes on the job's JobData element.
 */
using UnityEngine;
using Soomla.Store;
using System.Xml;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Job System/Job Extensions/Collect Resources Job Extension")]
public class CollectResourcesJobExtension : BaseJobExtension, IExactJobProgress, ISaveableJob
{
    public event OnJobStatusChangedEventHander  OnJobStatusChanged;

    /// <summary>
    /// Set in the inspector, or replaced by a random choice when RandomResource is set. It stays as
    /// the fallback when no owned weapon produces anything.
    /// </summary>
    public ResourceTypes                        RequiredResource;
    public bool                                 RandomResource;
    public float                                FameCollectionModifierMin;
    public float                                FameCollectionModifierMax;
    
    private int                                 _RequiredAmount;
    private int                                 _CollectedAmount;

    /// <summary>
    /// Builds its candidates from store items in the "Upgrades" category. It skips items that are
    /// not UpgradeVG, and upgrades where neither the upgrade nor its base good has a balance.
    /// </summary>
    private ResourceTypes                       GetRandomResourceRequirement()
    {
        List<ResourceTypes> possibleRequirements                    = new List<ResourceTypes>();
        List<string> upgradeableWeapons                             = ShopManager.GetItemsIDsInCategory("Upgrades");

        for (int i = 0; i < upgradeableWeapons.Count; i++)
        {
            UpgradeVG weaponUpgrade                                 = StoreInfo.GetItemByItemId(upgradeableWeapons[i]) as UpgradeVG;
            if (weaponUpgrade == null)
            {
                continue;
            }

            if (StoreInventory.GetItemBalance(weaponUpgrade.ItemId) == 0
                && StoreInventory.GetItemBalance(weaponUpgrade.GoodItemId) == 0)
            {
                continue;
            }

            int upgradeLevel                                        = StoreInventory.GetGoodUpgradeLevel(weaponUpgrade.GoodItemId);
            UpgradeableWeapon prefab                                = UpgradeableWeaponPrefabList.GetUpgradeableWeaponPrefab(weaponUpgrade.GoodItemId);

            if (prefab != null)
            {
                // The upgrade level is clamped to the prefab's last weapon level: level 5 on a
                // prefab with 3 levels uses index 2.
                int weaponIndex                                     = (upgradeLevel > prefab.WeaponLevels.Length - 1 ? prefab.WeaponLevels.Length - 1 : upgradeLevel);
                GameObject weaponLevel                              = prefab.WeaponLevels[weaponIndex];

                if (weaponLevel != null)
                {
                    DamageFunctionality resourceProducer            = weaponLevel.GetComponent<DamageFunctionality>();

                    // Only weapon levels that produce a positive amount of some resource become
                    // candidates.
                    if (resourceProducer != null && resourceProducer.ProductionPacket.Amount > 0)
                    {
                        possibleRequirements.Add(resourceProducer.ProductionPacket.ResourceType);
                    }
                }
            }
        }

        if (possibleRequirements.Count > 0)
        {
            // A type produced by several owned weapons appears once per weapon, so it is drawn
            // more often. The integer Random.Range excludes its upper bound.
            return possibleRequirements[Random.Range(0, possibleRequirements.Count)];
        }
        
        return RequiredResource;
    }

    private void                                OnResourcePickedUp              (ResourceOwner picker, ResourcePickup pickup)
    {
        // Pickups of other types are ignored, and the packet's amount is added as it is.
        if (pickup.Packet.ResourceType == RequiredResource)
        {
            _CollectedAmount    += pickup.Packet.Amount;

            if (OnJobStatusChanged != null)
            {
                OnJobStatusChanged(this);
            }
        }
    }

    protected override void                     OnInitializeJobExtension        ()
    {
        // Example: fame 200 and a modifier drawn as 0.5 give a target of 100. The float
        // Random.Range can return either bound, and Mathf.Max keeps the target at least 1.
        _RequiredAmount                                         = Mathf.Max(1, Mathf.RoundToInt(_JobRef.JobOwner.Fame * Random.Range(FameCollectionModifierMin, FameCollectionModifierMax)));
        _CollectedAmount                                        = 0;

        if (RandomResource)
        {
            RequiredResource                                    = GetRandomResourceRequirement();
            // This division comes after the Max(1). A target of 100 with enum value 2 gives
            // round(100 / 3) = 33, but a target of 1 gives 0, which GetDataForRewardCalculation
            // and GetExactProgress raise to 1 when they read it.
            _RequiredAmount                                     = Mathf.RoundToInt((float)_RequiredAmount / (1 + (int)RequiredResource));
        }
    }

    protected override string                   OnGetJobDescription             ()
    {
        return Localization.GetLocalization(_LocalizedDescription, new LocalizationVariablePair("requiredAmount", _RequiredAmount.ToString()), new LocalizationVariablePair("requiredResource", LocalizationUtils.GetResourceLocalizationID(RequiredResource).ToString(), true));
    }

    protected override void                     GetDataForRewardCalculation     (out float CurrentAmount, out int RequiredAmount)
    {
        CurrentAmount                                           = _CollectedAmount;
        RequiredAmount                                          = Mathf.Max(1, _RequiredAmount);
    }

    protected override void                     OnLevelLoaded                   (int Level)
    {
        // Only levels that contain a PlayerController count. Other scenes leave the progress
        // untouched.
        if (FindObjectOfType<PlayerController>() != null)
        {
            if (!_JobRef.CumulativeProgression)
            {
                _CollectedAmount                                = 0;

                if (OnJobStatusChanged != null)
                {
                    OnJobStatusChanged(this);
                }
            }

            if (_JobRef.JobOwner.CurrentJob == _JobRef)
            {
                // Subscribes to the ResourceOwner on the newly loaded player, so pickups are
                // counted only while this is the owner's current job.
                FindObjectOfType<PlayerController>().GetComponent<ResourceOwner>().OnResourcePickup += OnResourcePickedUp;
            }
        }
    }

    public void                                 GetExactProgress                (out float Progress, out int Target, out int[] Steps, out bool ShouldRoundSteps)
    {
        Progress                                                = _CollectedAmount;
        Target                                                  = Mathf.Max(1, _RequiredAmount);
        // Steps are the raw percentage thresholds that GetStarReward also uses.
        Steps                                                   = _StarRewardRequirements;
        ShouldRoundSteps                                        = true;
    }

    public void                                 SetSteps                        (int[] Steps, int Target)
    {
        _StarRewardRequirements                                 = Steps;
        _MaximumStarReward                                      = Steps.Length;
        // The step count becomes the maximum star reward. A target of 0 or less becomes
        // int.MaxValue, so any realistic amount stays far below every threshold.
        _RequiredAmount                                         = Target > 0 ? Target : int.MaxValue;
    }

    public void                                 GetSaveData                     (ref XmlWriter Writer)
    {
        // These attributes go on the JobData element that BaseJob has open.
        Writer.WriteAttributeString("CollectResourceCurrent",   _CollectedAmount.ToString());
        Writer.WriteAttributeString("CollectResourceTarget",    _RequiredAmount.ToString());
    }

    public void                                 LoadData                        (XmlReader Reader)
    {
        // Reads every JobData element in the string, so the last one wins. A missing attribute
        // makes TryParse store 0.
        while (Reader.ReadToFollowing("JobData"))
        {
            int.TryParse(Reader.GetAttribute("CollectResourceCurrent"), out _CollectedAmount);
            int.TryParse(Reader.GetAttribute("CollectResourceTarget"), out _RequiredAmount);
        }
    }
}
