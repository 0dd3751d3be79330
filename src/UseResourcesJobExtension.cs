/*
 * Counts how much of one resource type the player's weapons spend, against a target derived from
 * fame, and can pick that resource at random from weapons the player owns. After each level load
 * with a player, the counter resets unless progression is cumulative. After a short delay, every
 * available weapon is subscribed to if this is the current job. Spent amounts raise
 * OnJobStatusChanged, feed reward calculation and exact-progress queries, and are saved with the
 * target as XML attributes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
    
using Soomla;
using Soomla.Store;

[AddComponentMenu("Scripts/Job System/Job Extensions/Use Resources Job Extension")]
public class UseResourcesJobExtension : BaseJobExtension, IExactJobProgress, ISaveableJob
{
    public ResourceTypes ResourceToUse;
    public bool RandomResource;

    public float FameUseModifierMin;
    public float FameUseModifierMax;

    private int _RequiredAmount;
    private int _UsedAmount;
	
	public event OnJobStatusChangedEventHander OnJobStatusChanged;

    #region Unity Callbacks
    void OnWeaponFired(Weapon WeaponRef)
    {
        if (WeaponRef.UsageCost.ResourceType == ResourceToUse)
        {
            // Adds the weapon's per-use cost, not one per shot; for example, three shots costing 5
            // each add 15.
            _UsedAmount += WeaponRef.UsageCost.Amount;
			if (OnJobStatusChanged != null)
            {
                OnJobStatusChanged(this);
            }
        }
    }
    #endregion

    #region Methods
    ResourceTypes GetRandomResourceRequirement()
    {
        // Collects the resource type of each owned upgradeable weapon with a positive usage cost.
        // Duplicates stay in the list, so types used by more weapons are more likely to be drawn.
        List<ResourceTypes> possibleRequirements = new List<ResourceTypes>();
        List<string> upgrades = ShopManager.GetItemsIDsInCategory("Upgrades");

        for (int i = 0; i < upgrades.Count; i++)
        {
            UpgradeVG upgrade = StoreInfo.GetItemByItemId(upgrades[i]) as UpgradeVG;
            if (upgrade != null)
            {
                //Ignore anything which the player doesn't have
                if (StoreInventory.GetItemBalance(upgrade.ItemId) == 0
                    && StoreInventory.GetItemBalance(upgrade.GoodItemId) == 0)
                {
                    continue;
                }
                int currentLevel = StoreInventory.GetGoodUpgradeLevel(upgrade.GoodItemId);
                UpgradeableWeapon weapon = UpgradeableWeaponPrefabList.GetUpgradeableWeaponPrefab(upgrade.GoodItemId);
                if (weapon != null)
                {
                    // Clamps the upgrade level to the last defined weapon level; for example,
                    // level 7 with five levels uses index 4.
                    int level = currentLevel > (weapon.WeaponLevels.Length - 1) ? (weapon.WeaponLevels.Length - 1) : currentLevel;
                    GameObject weaponLevel = weapon.WeaponLevels[level];
                    if (weaponLevel != null)
                    {
                        Weapon w = weaponLevel.GetComponent<Weapon>();
                        if (w != null && w.UsageCost.Amount > 0)
                        {
                            possibleRequirements.Add(w.UsageCost.ResourceType);
                        }
                    }
                }
            }
        }
        if (possibleRequirements.Count > 0)
        {
            return possibleRequirements[Random.Range(0, possibleRequirements.Count)];
        }
        // With no candidates, the inspector-set resource is kept.
        return ResourceToUse;
    }
    #endregion

    #region Implementation
    protected override void OnInitializeJobExtension()
    {
        _UsedAmount = 0;
        _RequiredAmount = Mathf.Max(1, Mathf.RoundToInt(_JobRef.JobOwner.Fame * Random.Range(FameUseModifierMin, FameUseModifierMax)));
        if (RandomResource)
        {
            ResourceToUse = GetRandomResourceRequirement();
            // Divides the target by one plus the resource's enum value; for example, 12 with value
            // 2 gives 4. The result is not clamped again, so 1 with value 3 rounds to 0, and the
            // reward and progress getters then clamp it to 1.
            _RequiredAmount = Mathf.RoundToInt(_RequiredAmount / (float)(1 + (int)ResourceToUse));
        }
    }

    protected override string OnGetJobDescription()
    {
        return Localization.GetLocalization(_LocalizedDescription,
            new LocalizationVariablePair("requiredAmount", _RequiredAmount.ToString()),
            new LocalizationVariablePair("requiredResource", LocalizationUtils.GetResourceLocalizationID(ResourceToUse).ToString(), true));
    }
	
	protected override void GetDataForRewardCalculation(out float CurrentAmount, out int RequiredAmount)
	{
		CurrentAmount = _UsedAmount;
		RequiredAmount = Mathf.Max(1, _RequiredAmount);
	}

    protected override void OnLevelLoaded(int Level)
    {
        PlayerController playerController = FindObjectOfType<PlayerController>();
        if (playerController != null)
        {
			if (_JobRef.CumulativeProgression == false)
			{
				_UsedAmount = 0;
				if (OnJobStatusChanged != null)
				{
					OnJobStatusChanged(this);
				}
			}
            StartCoroutine(SubscribeToWeaponEvents(playerController));	
		}
    }

    IEnumerator SubscribeToWeaponEvents(PlayerController Controller)
    {
        yield return new WaitForSeconds(0.25f);
        if (_JobRef.JobOwner.CurrentJob == _JobRef)
        {
            //Search deeper for the weapon interface
            WeaponUser weaponUser = Controller.GetComponentInChildren<WeaponUser>();
            if (weaponUser != null)
            {
                //Subscribe to all weapons for listening to usage events
                Weapon[] weapons = weaponUser.AvailableWeapons.ToArray();
                foreach (Weapon weapon in weapons)
                {
                    weapon.OnWeaponUsedEventHandler += OnWeaponFired;
                }
            }
        }
    }
	#endregion
	
	#region IExactJobProgress implementation
	public void GetExactProgress (out float Progress, out int Target, out int[] Steps , out bool ShouldRoundSteps) 
	{
		Progress = _UsedAmount;
		Target = Mathf.Max(1, _RequiredAmount);
		Steps = _StarRewardRequirements;
		ShouldRoundSteps = true;
	}
	#endregion
	
	public void SetSteps(int[] Steps, int Target){
		_StarRewardRequirements = Steps;
		_MaximumStarReward = Steps.Length;
		// A target of 0 or less becomes int.MaxValue.
		_RequiredAmount = Target > 0 ? Target : int.MaxValue;
	}
	
	#region ISaveableJob Members
	public void GetSaveData (ref System.Xml.XmlWriter Writer)
	{
		Writer.WriteAttributeString("UseResourceCurrent", _UsedAmount.ToString());
		Writer.WriteAttributeString("UseResourceTarget", _RequiredAmount.ToString());
	}

	public void LoadData (System.Xml.XmlReader Reader)
	{
		while (Reader.ReadToFollowing("JobData"))
		{
			// The last JobData element wins; a missing or unparseable attribute sets the field to
			// 0.
			int.TryParse(Reader.GetAttribute("UseResourceCurrent"), out _UsedAmount);
			int.TryParse(Reader.GetAttribute("UseResourceTarget"), out _RequiredAmount);
		}
	}
	#endregion
}
