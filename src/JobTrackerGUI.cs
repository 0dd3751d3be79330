/*
 * Shows progress entries for job extensions, but only when the extension's job has an owner and is
 * either that owner's current job or has a PvP challenge extension. Only extensions that implement
 * IExactJobProgress get an entry, and each entry also spawns an info screen.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Job/Job Tracker GUI")]
public class JobTrackerGUI : MonoBehaviour
{
    public JobExtensionProgressGUI JobProgressPrefab;
    public JobInfoScreenGUI JobInfoScreenPrefab;

    public RectTransform ClientArea;

    public float HeightPerInfo = 0.33f;
    

    public void AddProgressForJob(BaseJobExtension Extension)
    {
        BaseJob temp = Extension.GetComponent<BaseJob>();
        if (temp == null || temp.JobOwner == null)
        {
            Debug.LogWarning("The job is not valid");
            return;
        }
        if (temp.JobOwner.CurrentJob != temp && Extension.GetComponent<PvpChallengeJobExtension>() == null)
        {
            Debug.LogWarning("The job is not the current, and it is not a pvp job.");
            return;
        }

        Debug.LogWarning("Create progress for "+Extension.GetType()+" of " + Extension.name);
        IExactJobProgress progress = Extension as IExactJobProgress;
        if (progress != null)
        {
            JobExtensionProgressGUI currentInfo = Instantiate(JobProgressPrefab) as JobExtensionProgressGUI;
            currentInfo.transform.SetParent(ClientArea, false);

            // The new entry is parented first, so childCount already counts it; for example, 0.33
            // × a 1000 px screen × 3 children gives a height of 990 px.
            ClientArea.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, HeightPerInfo * Screen.height * ClientArea.childCount);

            currentInfo.InitializeJobExtensionProgressGUI(progress);

            JobInfoScreenGUI infoScreen = Instantiate(JobInfoScreenPrefab) as JobInfoScreenGUI;
            infoScreen.InitializeInfoScreen(progress);
        }
    }
} 
