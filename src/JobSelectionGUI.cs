using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System.Collections.Generic;

[AddComponentMenu("Scripts/GUI/Job/Job Selection GUI")]
public class JobSelectionGUI : MonoBehaviour
{
    /*
     *  Implementation for JobSelectionGUI class that is responsible from drawing job selection UI and handling events for it. 
     *  Switch between jobs are handled in this class.
     */

    #region References
    public GameObject JobInfoPanelPrefab;
    public GameObject PopupPrefab;
    public JobFinishDisplayGUI FinishDisplayPrefab;
    public GameObject InfoPopupPrefab;

    // A reference to job panels are held by this RectTransform
    public RectTransform JobHolder;

    // Fame text
    public Text FameText;

    // Currency panel
    public Text CurrencyPanelText;

    // Cost of reloading jobs
    public Text FillCostText;

    // Last job info panel which we are switching out
    JobInfoPanelGUI _LastInfoPanel;
    #endregion

    #region Panel Related Variables
    /// <summary>
    /// Found lazily on first use and then cached statically, so it is only looked up again after
    /// the static is reset.
    /// </summary>
    static JobOwnerAccount _OwnerAccount;

    // Keep the current jobs in a dictionary
    private static Dictionary<int, GameObject> _CurrentJobs = new Dictionary<int, GameObject>();

    /// <summary>
    /// Parallel to _CurrentJobs with the same slot keys; both are static, so they survive this
    /// component being destroyed and rebuilt, and must be added to and removed from together.
    /// </summary>
    private static Dictionary<int, int> _CurrentJobIDs = new Dictionary<int, int>();
    #endregion

    void OnDestroy()
    {
        StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
    }

    // Initialize job selection screen
    public void InitializeJobSelection()
    {
        // Subscribe to currency changed event 
        StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;

        // Initialize balances 
        onCurrencyBalanceChanged(null, 0, 0);

        // Create job panels
        for (int index = 0; index < 3; ++index)
        {
            var refGroup = Vector2.zero;
            // Slot index 0 takes the top third of the holder: index 0 spans y 0.667 to 1, index 1
            // spans 0.333 to 0.667, index 2 spans 0 to 0.333.
            refGroup.y = 0.6666667f - index * 0.33333334f;
            var maxPos = Vector2.one;
            maxPos.y = 1f - index * 0.33333334f;
            var instObj = CreateJobPanelWithAnchors(refGroup, maxPos);
            if (_OwnerAccount == null)
            {
                _OwnerAccount = FindObjectOfType(typeof(JobOwnerAccount)) as JobOwnerAccount;
            }

            

            // First localize fame using localization templates
            var localization = FameText.GetComponent<LocalizedLabelGUI>();
            if (localization != null)
            {
                // Set the variables
                localization.SetVariables(new LocalizationVariablePair[] { new LocalizationVariablePair("value", _OwnerAccount.Fame.ToString()) });
            }
            else
            {
                // Instead of the localization template, just put the value.
                FameText.text = "Fame\n" + _OwnerAccount.Fame;
            }

            // Fill the cost
            var fillCost = ResourceLoaderUtils.GetCurrentCost();
            FillCostText.text = fillCost > 0 ? fillCost.ToString() : "-";

            // A slot the account emptied without the board (a job that removed itself) drops the
            // cached job, so a new one is rolled for it.
            if (_OwnerAccount.GetActiveJob(index) == null)
            {
                _CurrentJobs.Remove(index);
                _CurrentJobIDs.Remove(index);
            }

            int newJobID = 0;
            // Try create a new job 
            if (_OwnerAccount.GetActiveJob(index) != null)
            {
                // A job already held by the owner account for this slot is reused, so reopening
                // the screen shows the same jobs instead of rolling new ones.
                if (_CurrentJobs.ContainsKey(index))
                {
                    _CurrentJobs[index] = _OwnerAccount.GetActiveJob(index).gameObject;
                }
                else
                {
                    _CurrentJobs.Add(index, _OwnerAccount.GetActiveJob(index).gameObject);
                }

                if (_CurrentJobIDs.ContainsKey(index))
                {
                    _CurrentJobIDs[index] = _OwnerAccount.GetActiveJobID(index);
                }
                else
                {
                    _CurrentJobIDs.Add(index, _OwnerAccount.GetActiveJobID(index));
                }
            }
            else if (index == 0 && TutorialManager.GetCurrentTutorial() != -1 && !PlayerPrefs.HasKey("TutorialDone"))
            {
                // Job ID 1 is handed out only here, once, for the first slot while a tutorial is
                // running; CanTakeJob rejects it for every random pick.
                newJobID = 1;

                // Written to both stores so this branch cannot run again on later openings.
                PlayerPrefs.SetInt("TutorialDone", 1);
                CustomPlayerPrefs.SetEntry("TutorialDone", true);
            }
            else
            {
                // Rerolls until CanTakeJob accepts an ID. If every prefab is rejected (already
                // shown, ID 1, missing, or fame too low) this loop never ends.
                do
                {
                    newJobID = Random.Range(0, JobPrefabList.PrefabListLength);
                }
                while (!CanTakeJob(newJobID));
            }

            GameObject obj;
            BaseJob job;

            // A fresh job is created and registered only when the slot has no cached job; a cached
            // one is just rebound to the new panel.
            if (!_CurrentJobs.ContainsKey(index))
            {
                obj = Instantiate(JobPrefabList.GetJob(newJobID).gameObject) as GameObject;
                job = obj.GetComponent<BaseJob>();

                job.InitializeJob(_OwnerAccount);
                _OwnerAccount.TakeJob(job, newJobID);
                _CurrentJobs.Add(index, obj);
                _CurrentJobIDs.Add(index, newJobID);
            }
            else
            {
                obj = _CurrentJobs[index];
                job = obj.GetComponent<BaseJob>();
            }

            // Initialize job info panel.
           
            instObj.GetComponent<JobInfoPanelGUI>().InitializeJobInfoPanel(job, index, OnJobInfoPanelClicked, OnJobInfoPanelSkipClicked);

            
        }
    }

    /// <summary>
    /// Resets the static cache so the next InitializeJobSelection rolls or reloads jobs from the
    /// owner account.
    /// </summary>
    public static void ClearCachedJobs()
    {
        _CurrentJobs.Clear();
        _CurrentJobIDs.Clear();
    }

    /// <summary>
    /// Called when currency balance has been changed in the player's inventory.
    /// <param name="virtualCurrency">virtualCurrency is the currency that the balance got changed</param>
    /// <param name="balance">balance is the current balance of that currency</param>
    /// <param name="amountAdded">amountAdded is the amount added/subtracted from the virtualcurrency's balance</param>
    /// </summary>
    public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
        // Skip the event if we have been destroyed already
        if (this != null)
        {
            CurrencyPanelText.text = StoreInventory.GetItemBalance("currency_credit").ToString();

            var fillCost = ResourceLoaderUtils.GetCurrentCost();
            FillCostText.text = fillCost > 0 ? fillCost.ToString() : "-";
        }
    }

    private GameObject CreateJobPanelWithAnchors(Vector2 AnchorMin, Vector2 AnchorMax)
    {
        GameObject jobPanel = Instantiate(JobInfoPanelPrefab) as GameObject;
        jobPanel.transform.SetParent(JobHolder, false);

        RectTransform rTrans = jobPanel.GetComponent<RectTransform>();
        rTrans.anchorMin = AnchorMin;
        rTrans.anchorMax = AnchorMax;
        return jobPanel;
    }

    /// <summary>
    /// Rejects ID 1 (reserved for the tutorial), IDs already offered in another slot, missing
    /// prefabs and jobs whose fame limit the player fails.
    /// </summary>
    private bool CanTakeJob(int JobID)
    {

        if (JobID == 1)
        {
            return false;
        }

        // Check if we are already running this job
        if (_CurrentJobIDs.ContainsValue(JobID))
        {
            return false;
        }

        // Get the type of the random job
        var job = JobPrefabList.GetJob(JobID);

        if (job == null)
        {
            return false;
        }

        // Check if the random job type has a fame limit
        var fameJobExtension = job.GetComponent<FameLimitedJobExtension>();

        if (fameJobExtension != null)
        {
            // Return if it can be taken by the player or not (Fame value might not meet the requirement)
            return fameJobExtension.CanBeTakenByPlayer(_OwnerAccount);
        }
        else
        {
            // If it doesn't have a fame restriction, we can take it.
            return true;
        }
    }

    /// <summary>
    /// Switches the in-progress job with a new one.
    ///</summary>
    private void SwitchJobs()
    {
        // First slide the current one out
        var slidingPanel = _LastInfoPanel.GetComponent<SlidingPanelGUI>();

        if (slidingPanel != null)
        {
            slidingPanel.StartSlide(RectTransform.Edge.Right, true);
        }

        // Create a new job
        // Set the anchors
        var rTrans = _LastInfoPanel.GetComponent<RectTransform>();
        var newPanel = CreateJobPanelWithAnchors(rTrans.anchorMin, rTrans.anchorMax);

        var newPanelRTrans = newPanel.GetComponent<RectTransform>();
        // Starts the new panel one panel width to the right, off view, so the later slide brings
        // it into place.
        newPanelRTrans.localPosition = new Vector2(newPanelRTrans.rect.width, newPanelRTrans.localPosition.y);

        var jobInfoPanel = newPanel.GetComponent<JobInfoPanelGUI>();

        if (jobInfoPanel != null)
        {
            var oldIndex = _LastInfoPanel.JobIndex;

            // Unfinished jobs are removed without reward; finished ones show the fame popup first,
            // with the fame from before FinishJob, then grant progress.
            if (!_LastInfoPanel.CanBeFinished)
            {
                // The job is being dismissed, decrease the progress
                _OwnerAccount.RemoveJob(_LastInfoPanel.JobRef);
            }
            else
            {
                // Instantiate fame display
                var jobFamePopup = Instantiate(FinishDisplayPrefab) as JobFinishDisplayGUI;
                jobFamePopup.InitializeJobFinishDisplay(_OwnerAccount.Fame, _LastInfoPanel.JobRef.CurrentCompletion.BestStars);

                // The job is being finished, increase the progress
                _OwnerAccount.FinishJob(_LastInfoPanel.JobRef);

                // Localize fame using localization templates

                var localization = FameText.GetComponent<LocalizedLabelGUI>();
                if (localization != null)
                {
                    // Set the variables
                    localization.SetVariables(new LocalizationVariablePair[] { new LocalizationVariablePair("value", _OwnerAccount.Fame.ToString()) });
                }
                else
                {
                    // Instead of the localization template, just put the value.
                    FameText.text = "Fame: " + _OwnerAccount.Fame;
                }
            }

            // Both dictionaries are cleared for this slot before the reroll, so the outgoing job
            // ID does not block itself in CanTakeJob and the Add calls below do not hit a
            // duplicate key.
            if (_CurrentJobs.ContainsKey(oldIndex))
            {
                _CurrentJobs.Remove(oldIndex);
                _CurrentJobIDs.Remove(oldIndex);
            }

            GameObject randomJobObj = null;
            BaseJob randJob = null;

            int rand;
            do
            {
                // Get a random job type
                rand = Random.Range(0, JobPrefabList.PrefabListLength);
            }
            while (!CanTakeJob(rand));

            randomJobObj = Instantiate(JobPrefabList.GetJob(rand).gameObject) as GameObject;
            // Registered before the null check on BaseJob, so a prefab without that component
            // still occupies the slot.
            _CurrentJobs.Add(oldIndex, randomJobObj);
            _CurrentJobIDs.Add(oldIndex, rand);

            randJob = randomJobObj.GetComponent<BaseJob>();

            if (randJob != null)
            {
                randJob.InitializeJob(FindObjectOfType(typeof(JobOwnerAccount)) as JobOwnerAccount);

                // Initialize job info panel
                jobInfoPanel.InitializeJobInfoPanel(randJob, oldIndex, OnJobInfoPanelClicked, OnJobInfoPanelSkipClicked);

                _OwnerAccount.TakeJob(randJob, rand);

                // Runs after TakeJob so star progression is computed for a job already owned.
                randJob.CalculateStarProgression();

                // Slide in new job 
                slidingPanel = jobInfoPanel.GetComponent<SlidingPanelGUI>();

                if (slidingPanel != null)
                {
                    // Delayed by half a second so the old panel starts leaving first.
                    slidingPanel.StartSlide(RectTransform.Edge.Left, false, 0.5f);
                }
            }
        }
    }

    private void OnPopupOkClicked()
    {
        // Check if we can take a job
        if (StoreInventory.GetItemBalance("currency_crystal") >= _LastInfoPanel.JobRef.CancellationFee)
        {
            // Reduce the currency from the player's inventory
            StoreInventory.TakeItem("currency_crystal", _LastInfoPanel.JobRef.CancellationFee);

            // Refreshes the credit label, not the crystal balance just charged.
            CurrencyPanelText.text = StoreInventory.GetItemBalance("currency_credit").ToString();

            SwitchJobs();

            // Reset alpha of this canvas group..
            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();

            if (canvasGroup != null)
            {
                canvasGroup.alpha = 1.0f;
            }
        }
        else
        {
            var infoPopup = Instantiate(InfoPopupPrefab) as GameObject;

            // Start popup
            var popup = infoPopup.GetComponent<PopupGUI>();
            if (popup != null)
            {
                // Pass cancellation cost and info popup text to the display
                popup.InitializePopup(22, OnPopupCancelClicked, OnPopupCancelClicked);
            }
        }
    }

    private void OnPopupCancelClicked()
    {
        // Reset alpha of this canvas group..
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();

        if (canvasGroup != null)
        {
            canvasGroup.alpha = 1.0f;
        }
    }

    private void OnJobInfoPanelSkipClicked(JobInfoPanelGUI JobInfoPanel)
    {
        // Finished jobs are swapped out for free; unfinished ones need the paid confirmation
        // popup.
        if (JobInfoPanel.CanBeFinished)
        {
            _LastInfoPanel = JobInfoPanel;
            // The player just wants to skip the job, instantiate a new job and slide this out
            SwitchJobs();
        }
        else
        {
            // The player is skipping a job that cannot be skipped without losing fame, show popup
            var popupObj = Instantiate(PopupPrefab) as GameObject;

            // Start popup
            var popup = popupObj.GetComponent<PopupGUI>();
            if (popup != null)
            {
                LocalizationVariablePair[] variables = new LocalizationVariablePair[2]
                {
                    new LocalizationVariablePair("credit", LocalizationUtils.GetLocalizationVariableForRussian(18, JobInfoPanel.JobRef.CancellationFee)),
                    new LocalizationVariablePair("playerCredit", LocalizationUtils.GetLocalizationVariableForRussian(18, StoreInventory.GetItemBalance("currency_crystal")))
                };

                // Pass cancellation cost and info popup text to the display
                popup.InitializePopup(18, variables, OnPopupOkClicked, OnPopupCancelClicked);

                // Save to use in the other popup and extensions
                _LastInfoPanel = JobInfoPanel;

                CanvasGroup canvasGroup = GetComponent<CanvasGroup>();

                if (canvasGroup != null)
                {
                    // Dims the screen while the popup is open; each popup exit path sets it back
                    // to 1.
                    canvasGroup.alpha = 0.25f;
                }
            }
        }
    }

    private void OnJobInfoPanelClicked(JobInfoPanelGUI JobInfoPanel)
    {
        var jobOwner = FindObjectOfType(typeof(JobOwnerAccount)) as JobOwnerAccount;

        if (jobOwner != null)
        {
            
            BaseJob curJob = null;
            if (_CurrentJobs.ContainsKey(JobInfoPanel.JobIndex))
            {
                curJob = _CurrentJobs[JobInfoPanel.JobIndex].GetComponent<BaseJob>();
            }

            if (curJob != null)
            {
                // Marks this job as the current one before loading, which JobTrackerGUI relies on
                // when building progress entries.
                jobOwner.TakeJob(curJob, _CurrentJobIDs[JobInfoPanel.JobIndex]);
                // Lock the rotation of the hangar inspect
                HangarShipInspector.ToggleRotationLock(false);

                // An empty level name means the job has no fixed map, so one of three levels is
                // picked at random.
                if (curJob.LevelToLoad != string.Empty)
                {
                    LoadingUtils.LoadLevel(curJob.LevelToLoad);
                }
                else
                {
                    // Select a random level
                    string[] planetList = new string[3] {"Asteroids", "Waterworld", "Metropolis"};
                    LoadingUtils.LoadLevel(planetList[Random.Range(0, planetList.Length)]);
                }
            }
        }
    }

    public void OnFullLoadButtonClicked()
    {
        ResourceLoaderUtils.CalculateResourceLoad(InfoPopupPrefab, PopupPrefab);
    }

    public void OnCloseButtonClicked()
    {
        HangarInspectUtils.ToggleJobSelectionGUI(null);
    }
}
