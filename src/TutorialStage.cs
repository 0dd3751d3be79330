using UnityEngine;


[System.Serializable]
public class TutorialStage
{
    /// <summary>
    /// Localization id of the stage's message text. It is stored next to Finished in the saved
    /// prefs value.
    /// </summary>
    public int InformationLocalized;
    public bool Finished;
}
