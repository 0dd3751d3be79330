/*
 * Keeps the player's tutorial progress in one instance that is built on first access from a
 * Resources prefab and kept across scene loads. Each stage holds a localized-text id and a
 * finished flag. The current stage is the first unfinished one, and -1 means every stage is done.
 * Progress is stored per stage under "tutorialstage_" plus the index, as text such as "True,12".
 * It is written to both PlayerPrefs and CustomPlayerPrefs but read back only from
 * CustomPlayerPrefs. Each static helper except StartTutorialScene goes through TutorialManagerRef,
 * so the first call creates and loads the instance.
 */
using System.Text;
using System.Security.Cryptography;




using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    private static TutorialManager _TutorialManagerRef = null;
    /// <summary>
    /// Stage definitions. The accessor assigns the prefab's array reference here, and LoadStages
    /// then overwrites the stage objects in place.
    /// </summary>
    public TutorialStage[] TutorialStages = null;

    private TutorialManager()
    {
    }

    /// <summary>
    /// Lazy accessor. On first use it loads the TutorialManager prefab from Resources and adds a
    /// new TutorialManager to a fresh GameObject. It then gives that component the prefab's stage
    /// array, marks the object to survive scene loads and runs LoadStages. Later calls return the
    /// same instance without touching the prefab again.
    /// </summary>
    public static TutorialManager TutorialManagerRef
    {
        get
        {
            if (_TutorialManagerRef == null)
            {
                TutorialManager Prefab=Resources.Load<TutorialManager>("Tutorial/TutorialManager");
                GameObject TutorialManagerObj=new GameObject("TutorialManager");
                TutorialManager TutReference=TutorialManagerObj.AddComponent<TutorialManager>();
                Resources.UnloadUnusedAssets();
                TutReference.TutorialStages=Prefab.TutorialStages;
                DontDestroyOnLoad(TutorialManagerObj);
                if (TutReference != null)
                {
                    _TutorialManagerRef = TutReference;
                }
                else
                {
                    print("TutorialManager is null)");
                }
                _TutorialManagerRef.LoadStages();

            }
            return TutorialManager._TutorialManagerRef;
        }
    }


    /// <summary>
    /// Acts only on the frame Escape is released while no PauseMenu exists in the scene. It then
    /// calls EscapeWithDroids on the player's PlayerDeathHandler, provided both the player and the
    /// handler are found.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape) && FindObjectOfType<PauseMenu>()==null)
        {
            PlayerController PlayerRef=FindObjectOfType<PlayerController>();
            if(PlayerRef!=null)
            {
                PlayerDeathHandler PlayerDeathHandlerRef=PlayerRef.GetComponent<PlayerDeathHandler>();
                if(PlayerDeathHandlerRef!=null)
                {
                    PlayerDeathHandlerRef.EscapeWithDroids();
                }
            }
        }
    }

    public int StageCount
    {
        get
        {
            return this.TutorialStages.Length;
        }
    }

    /// <summary>
    /// Returns the index of the first stage whose Finished is false. Returns -1 when every stage is
    /// finished or the array is empty. For example, flags true, true, false, false give 2.
    /// </summary>
    public static int GetCurrentTutorial()
    {

        TutorialStage[] TutorialStagesRef = TutorialManagerRef.TutorialStages;
        for (int i = 0; i < TutorialStagesRef.Length; ++i)
        {
            if (TutorialStagesRef[i].Finished == false)
            {
                return i;
            }
        }
        return -1;
    }

    public static void CreateManager()
    {
        Debug.Log(GetCurrentTutorial());
    }

    /// <summary>
    /// Passes the -1 from GetCurrentTutorial straight through when no stage is left, so callers get
    /// -1 rather than a text id.
    /// </summary>
    public static int GetCurrentTutorialLocalizedText()
    {
        int i = GetCurrentTutorial();
        if (i >= 0)
        {
            return TutorialManagerRef.TutorialStages[i].InformationLocalized;
        }
        else
        {
            return i;
        }
    }

    /// <summary>
    /// Marks the first unfinished stage finished and saves. Repeated calls walk through the stages
    /// in array order, and a call does nothing once all stages are done.
    /// </summary>
    public static void SetCurrentTutorialStageFinished()
    {
        int i = GetCurrentTutorial();
        if (i >= 0)
        {
            TutorialManagerRef.TutorialStages[i].Finished = true;
            TutorialManagerRef.SaveStages();
        }
    }

    public static void SkipTutorial()
    {
        foreach (TutorialStage Stage in TutorialManagerRef.TutorialStages)
        {
            Stage.Finished = true;
        }
        TutorialManagerRef.SaveStages();
    }

    /// <summary>
    /// Reads the array from the singleton rather than from this instance. Writes nothing when that
    /// array is null or empty.
    /// </summary>
    public void SaveStages()
    {
        TutorialStage[] TutorialStages = TutorialManagerRef.TutorialStages;

        if(TutorialStages != null && TutorialStages.Length>0)
        {

        for (int i = 0; i < TutorialStages.Length; ++i)
        {
            // The value joins Finished and InformationLocalized with a comma. bool's ToString
            // gives "True" or "False", which LoadStages lowercases before comparing.
            PlayerPrefs.SetString("tutorialstage_" + i, TutorialStages[i].Finished + "," + TutorialStages[i].InformationLocalized);
            CustomPlayerPrefs.SetEntry("tutorialstage_" + i, TutorialStages[i].Finished + "," + TutorialStages[i].InformationLocalized);
        }

        PlayerPrefs.Save();
        CustomPlayerPrefs.Save();
        }
    }

    public static void ResetTutorialStages()
    {
        foreach (TutorialStage Stage in TutorialManagerRef.TutorialStages)
        {
            Stage.Finished = false;
        }
        TutorialManagerRef.SaveStages();
    }

    /// <summary>
    /// Overwrites each stage's fields with its stored value when one exists. Otherwise it stores
    /// the stage's current values as the default and marks that a PlayerPrefs save is needed.
    /// </summary>
    private void LoadStages()
    {
        if (this.StageCount > 0)
        {
            bool NeedSave=false;
            TutorialStage[] TutorialStagesRef = TutorialManagerRef.TutorialStages;
            for (int i = 0; i < TutorialStagesRef.Length; ++i)
            {
                if(TutorialStagesRef[i] == null)
                {
                    TutorialStagesRef[i] = new TutorialStage();
                }

                string TutorialStageString = "tutorialstage_" + i;
                string[] TutorialStageData = null;
                // Lowercases the stored text and splits it on commas, dropping empty parts, so
                // "True,12" becomes ["true","12"]. An empty stored value gives an empty array and
                // takes the else branch.
                TutorialStageData=CustomPlayerPrefs.GetString(TutorialStageString, string.Empty).ToLower().Split(new char[]
                {
                    ','
                }, System.StringSplitOptions.RemoveEmptyEntries
                );
                if (TutorialStageData != null && TutorialStageData.Length > 0)
                {
                    if (TutorialStagesRef[i] == null)
                    {
                        TutorialStagesRef[i] = new TutorialStage();
                    }
                    TutorialStagesRef[i].Finished = (TutorialStageData[0].ToLower()=="true");
                    if (TutorialStageData.Length > 1)
                    {
                        // int.Parse throws a FormatException if the second field is not a whole
                        // number.
                        TutorialStagesRef[i].InformationLocalized = int.Parse(TutorialStageData[1]);
                    }
                }
                else
                {
                    PlayerPrefs.SetString(TutorialStageString, TutorialStagesRef[i].Finished + "," + TutorialStagesRef[i].InformationLocalized);
                    CustomPlayerPrefs.SetEntry(TutorialStageString, TutorialStagesRef[i].Finished + "," + TutorialStagesRef[i].InformationLocalized);
                    TutorialStagesRef[i] = TutorialStagesRef[i];
                    NeedSave=true;
                }
            }
            // Flushes only PlayerPrefs; the CustomPlayerPrefs entries written above are not saved
            // in this method.
            if(NeedSave==true)
            {
                PlayerPrefs.Save();
            }
            TutorialManagerRef.TutorialStages=TutorialStagesRef;
            print("Loaded");
        }
    }

    public static void StartTutorialScene()
    {
        LoadingUtils.LoadLevel("Tutorial");
    }
}
