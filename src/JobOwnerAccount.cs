using UnityEngine;

/// <summary>
/// Job owner account.
/// 
/// Purpose:
/// - Maintain player's list of filled missions
/// - Manage the current job the player selects
/// - Borrow JobSelectionGUI data to determine available missions
/// 
/// User Notes:
/// - Attach to an object with a PlayerAccount component in the Hangar scene
/// - BaseJob is the superclass for all jobs. JobSelectionGUI contains list of BaseJobs that can be accepted
/// </summary>
[RequireComponent(typeof(PlayerAccount))]
[AddComponentMenu("Scripts/Account/Job Owner Account")]
public class JobOwnerAccount : MonoBehaviour {
    /// <summary>
    /// Fixed number of job slots. Both slot arrays and every save/load loop are sized by this, so
    /// stored keys run from Job_0 to Job_2.
    /// </summary>
    public const int MAX_ACTIVE_JOBS = 3;

    /// <summary>
    /// An array of BaseJob objects. Contains all jobs not yet completed or resigned.
    /// </summary>
    private BaseJob[] _ActiveJobs = new BaseJob[MAX_ACTIVE_JOBS];
    
    /// <summary>
    /// Job ID list for saving purchases, indexed in the same order as ActiveJobs
    /// </summary>
    private int[] _ActiveJobIDs = new int[MAX_ACTIVE_JOBS];
    
    /// <summary>
    /// Current job selected by the player for their next level run
    /// </summary>
    private BaseJob _CurrentJob;

    /// <summary>
    /// Set after the first LoadJobs so later Hangar loads keep the in-memory jobs instead of
    /// reloading them from prefs.
    /// </summary>
    private bool _JobsAlreadyLoaded = false;
    /// <summary>
    /// Player fame
    /// </summary>
    private int _Fame = 10;

	void Start()
	{

	}
    void OnLevelWasLoaded(int level)
    {
        if (Application.loadedLevelName == "Hangar")
        {
            // Fame is reread from prefs on every Hangar load, with 10 used when nothing has been
            // saved yet.
            _Fame = CustomPlayerPrefs.GetInt("PlayerFame", 10);
				
            if (!_JobsAlreadyLoaded)
            {
                LoadJobs(); //attempt to load active jobs file
            }

            // Saving right after loading matters because LoadJobs deletes the job keys it reads.
            // Without this, the jobs would survive only in memory.
            SaveJobs();
        }
    }

    /// <summary>
    /// Takes all active jobs and saves their current state to player prefs
    /// </summary>
    public void SaveJobs()
    {
        for (int loopCount = 0; loopCount < MAX_ACTIVE_JOBS; loopCount++)
        {
            if (_ActiveJobs[loopCount] != null)
            {
                // Each job is written twice, once to PlayerPrefs and once to CustomPlayerPrefs.
                // Loading reads only CustomPlayerPrefs. The keys of empty slots are deleted, so a
                // finished or removed job is not restored.
                PlayerPrefs.SetInt("Job_" + loopCount + "_ID", _ActiveJobIDs[loopCount]);
                CustomPlayerPrefs.SetEntry("Job_" + loopCount + "_ID", _ActiveJobIDs[loopCount]);

                PlayerPrefs.SetString("Job_" + loopCount, _ActiveJobs[loopCount].SaveJobToString());
                CustomPlayerPrefs.SetEntry("Job_" + loopCount, _ActiveJobs[loopCount].SaveJobToString());
            }
            else
            {
                PlayerPrefs.DeleteKey("Job_" + loopCount + "_ID");
                CustomPlayerPrefs.DeleteKey("Job_" + loopCount + "_ID");

                PlayerPrefs.DeleteKey("Job_" + loopCount);
                CustomPlayerPrefs.DeleteKey("Job_" + loopCount);
            }
        }
        PlayerPrefs.Save();
        CustomPlayerPrefs.Save();
       
    }

    /// <summary>
    /// Loads all active jobs from player prefs
    /// </summary>
    public void LoadJobs()
    {
        // Cached jobs are cleared first so the selection list is rebuilt against the jobs being
        // restored.
        JobSelectionGUI.ClearCachedJobs();

        for (int loopCount = 0; loopCount < MAX_ACTIVE_JOBS; loopCount++)
        {
            // Any job already held in a slot is destroyed before that slot is refilled from prefs.
            if (GetActiveJob(loopCount) != null)
            {
                RemoveJob(GetActiveJob(loopCount));
            }

            int JobID = -1;
            JobID = CustomPlayerPrefs.GetInt("Job_" + loopCount + "_ID", -1);
            // An ID of -1 means the slot was never saved. Such slots are left empty and no keys
            // are deleted for them.
            if (JobID > -1)
            {
                BaseJob job = JobPrefabList.GetJob(JobID);
                if (job != null)
                {
                    // Fame still at its default of 10 is taken as not yet read, so it is refreshed
                    // here. A real fame of exactly 10 is simply read again.
                    if (_Fame == 10)
                    {
                        _Fame = CustomPlayerPrefs.GetInt("PlayerFame", 10);
                    }

                    BaseJob NewJob = Instantiate(job) as BaseJob;
                    NewJob.InitializeJob(this);
                    _ActiveJobs[loopCount] = NewJob;
                    _ActiveJobIDs[loopCount] = JobID;

                    // The job instance has to survive scene changes, since the account holds it
                    // across the level run.
                    DontDestroyOnLoad(NewJob.gameObject);
                  
                    string Data = string.Empty;
                    Data = CustomPlayerPrefs.GetString("Job_" + loopCount, string.Empty);
                    _ActiveJobs[loopCount].LoadJobFromString(Data);
                }

                // The keys are deleted even when the ID has no prefab, which drops unknown jobs
                // for good. Valid jobs are written back later by SaveJobs.
                PlayerPrefs.DeleteKey("Job_" + loopCount + "_ID");
                CustomPlayerPrefs.DeleteKey("Job_" + loopCount + "_ID");

                PlayerPrefs.DeleteKey("Job_" + loopCount);
                CustomPlayerPrefs.DeleteKey("Job_" + loopCount);
            }
        }
        PlayerPrefs.Save();

        _JobsAlreadyLoaded = true;
    }

    /// <summary>
    /// Modifies the fame level of the player and saves it
    /// </summary>
    public void ModFame(int ModifyValue)
    {
        // No clamp is applied, so a negative ModifyValue can take fame below zero.
        _Fame += ModifyValue;

        PlayerPrefs.SetInt("PlayerFame", _Fame);
        CustomPlayerPrefs.SetEntry("PlayerFame", _Fame);
        PlayerPrefs.Save();
        CustomPlayerPrefs.Save();
    }

    public void ClearCurrentJob()
    {
        _CurrentJob = null;
    }
		
    /// <summary>
    /// Adds a job to to the active list.
    /// </summary>
    public void TakeJob(BaseJob Job, int JobID)
    {
        // The job becomes current even when every slot is full and it is not stored.
        _CurrentJob = Job;
        if (CanTakeJob())
        {
            int nextAvailableSlot = GetLowestFreeJobSlot();
            _ActiveJobs[nextAvailableSlot] = Job;
            _ActiveJobIDs[nextAvailableSlot] = JobID;

            DontDestroyOnLoad(Job.gameObject);
            SaveJobs(); //call save after every accept / remove change
        }
    }

    /// <summary>
    /// Removes a job from the active job list.
    /// </summary>
    /// <returns>True if the job exists in the list and has been successfully removed.</returns>
    public bool RemoveJob(BaseJob Job)
    {       
        for (int loopCount = 0; loopCount < MAX_ACTIVE_JOBS; ++loopCount)
        {
            BaseJob ActiveJob = GetActiveJob(loopCount);
            // Jobs are matched by hash code. The default object hash makes this effectively a
            // reference match.
            if (ActiveJob != null && Job.GetHashCode() == ActiveJob.GetHashCode())
            {
                _ActiveJobs[loopCount] = null;
                Destroy(ActiveJob.gameObject);

                SaveJobs(); //call save after every accept / remove change
                CustomPlayerPrefs.Save();
                return true;
            }
        }
        return false;
    }

    public void FinishJob(BaseJob Job)
    {
        for (int loopCount = 0; loopCount < MAX_ACTIVE_JOBS; ++loopCount)
        {
            BaseJob ActiveJob = GetActiveJob(loopCount);
            if (ActiveJob != null && Job.GetHashCode() == ActiveJob.GetHashCode())
            {
                // Star progression is worked out before BestStars is read, and BestStars is then
                // added to fame. For example, fame 14 plus 3 stars gives 17.
                ActiveJob.CalculateStarProgression();
                _Fame += ActiveJob.CurrentCompletion.BestStars;

                CurrencyRewardJobExtension CurrencyReward = ActiveJob.GetComponent<CurrencyRewardJobExtension>();
                if (CurrencyReward != null)
                {
                    // The currency reward is paid only if the job carries a
                    // CurrencyRewardJobExtension.
                    Soomla.Store.StoreInventory.GiveItem(CurrencyReward.RewardType, CurrencyReward.CurrencyReward);
                }

                // The slot is cleared before SaveJobs runs, which deletes the finished job's stored
                // keys.
                _ActiveJobs[loopCount] = null;
                Destroy(ActiveJob.gameObject);

                PlayerPrefs.SetInt("PlayerFame", _Fame);
                CustomPlayerPrefs.SetEntry("PlayerFame", _Fame);
                PlayerPrefs.Save();
                CustomPlayerPrefs.Save();

				print("SOCIAL -- Submit Fame");
				Leaderboard.SubmitFame(_Fame);
				// The achievement is incremented by the stars earned on this job, not by the fame
				// total.
				IncreaseFameAchievement(ActiveJob.CurrentCompletion.BestStars);

                GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Hangar").SetEventAction("FinishJob").SetEventLabel(ActiveJob.JobName).SetEventValue(ActiveJob.CurrentCompletion.BestStars));

                SaveJobs(); //call save after every accept / remove change
            }
        }
    }

	/// <summary>
	/// The result of the Play Games call comes back asynchronously through the callback and is only
	/// logged.
	/// </summary>
	static void IncreaseFameAchievement(int fameIncrement)
	{
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(Achievements.ACHIEVEMENT_STAR_PILOT_ID, fameIncrement, success =>
		{
			if(success)
				print("ACHIEVEMENT UNLOCKED");
			else
				print("ACHIEVEMENT UNLOCK FAILED");
		});
	}

    /// <summary>
    /// Gets one of the active jobs by its indexed position.
    /// </summary>
    public BaseJob GetActiveJob(int JobIndex)
    {
        // Indices past the end give null. A negative index is not checked and will throw.
        if (_ActiveJobs.Length > JobIndex)
        {
            return _ActiveJobs[JobIndex]; 
        }
        return null;
    }

    /// <summary>
    /// Gets one of the active jobs' IDs by the indexed position
    /// </summary>
    public int GetActiveJobID(int JobIndex)
    {
        if (_ActiveJobIDs.Length > JobIndex)
        {
            return _ActiveJobIDs[JobIndex]; 
        }
        return -1; 
    }

    /// <summary>
    /// Checks if there is a free slot to take a job in storage
    /// </summary>
    /// <returns>True if there is room to store a job</returns>
    private bool CanTakeJob()
    {
        // A free slot exists when the lowest-free search does not return -1.
        return (GetLowestFreeJobSlot() >= 0);
    }

    /// <summary>
    /// Gets the free job slot with the lowest index
    /// </summary>
    /// <returns>-1 if no slots free, index value otherwise</returns>
    private int GetLowestFreeJobSlot()
    {
        for (int loopCount = 0; loopCount < MAX_ACTIVE_JOBS; ++loopCount)
        {
            if (GetActiveJob(loopCount) == null)
            {
                return loopCount;
            }       
        }
        return -1;
    }

    public int Fame
    {
        get
        {
            return _Fame;
        }
    }

    public BaseJob CurrentJob
    {
        get
        {
            return _CurrentJob;
        }
    }
}
