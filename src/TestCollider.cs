/*
 * Each public method forwards to one static TutorialManager call: create the manager, finish the
 * current stage, reset the stages, or skip the tutorial.
 */
using UnityEngine;

/// <summary>
/// Helper component exposing tutorial controls
/// </summary>
public class TestCollider : MonoBehaviour
{
    public void Test()
    {
        TutorialManager.CreateManager();
    }

    public void Test2()
    {
        TutorialManager.SetCurrentTutorialStageFinished();
    }

    public void ResetTutorial()
    {
        TutorialManager.ResetTutorialStages();
    }

    public void SkipTutorial()
    {
        TutorialManager.SkipTutorial();
    }
}
