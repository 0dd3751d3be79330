/*
 * Shows a loading screen with a random protip that persists into the next scene. Once that scene
 * loads, the screen pauses the game with Time.timeScale 0, swaps its top text and enables the
 * close button. The close button resumes time and destroys the screen.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Misc/Loading Screen GUI")]
public class LoadingScreenGUI : MonoBehaviour
{
    public int[] LocalizedProtips;

    public LocalizedLabelGUI LoadingScreenTopText;
    public Button CloseButton;
    public LocalizedLabelGUI ProtipText;
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        SetProtip();
    }

    void OnLevelWasLoaded(int Level)
    {
        Time.timeScale = 0f;

        LoadingScreenTopText.SetLocalization(182);
        CloseButton.interactable = true;
    }

    void SetProtip()
    {
        if (ProtipText != null)
        {
            if (LocalizedProtips.Length > 0)
            {
                // Random.Range with int bounds excludes the upper bound, so every array index can
                // be picked. The chosen number is passed as text for the protiptext variable.
                string random = LocalizedProtips[Random.Range(0, LocalizedProtips.Length)].ToString();
                ProtipText.SetVariables(new LocalizationVariablePair("protiptext", random, true));

            }
        }
    }
    public void OnCloseButtonPressed()
    {
        Time.timeScale = 1f;
        Destroy(gameObject);
    }
}
