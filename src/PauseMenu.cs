/*
 * Fades the pause menu in as game time slows. Lerp(1, 0, timeScale) gives alpha 1 at timeScale 0
 * and alpha 0 at 1 or above, and the menu takes input only at 0.5 or below.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour 
{
    [SerializeField]
    private GamePauseController PauseController;

	[SerializeField]
    private CanvasGroup MenuGroup;


	// Use this for initialization
	void Start () 
    {
        PauseController.OnGamePauseChanged += GamePausedStateChanged;
	}

    void Update()
    {
        if (MenuGroup != null)
        {
            MenuGroup.alpha = Mathf.Lerp(1, 0, Time.timeScale);
            MenuGroup.interactable = Time.timeScale <= 0.5f;
        }
    }

    private void GamePausedStateChanged(PauseState pauseState)
    {
        if (MenuGroup != null)
        {
            MenuGroup.alpha = Mathf.Lerp(1, 0, Time.timeScale);
            MenuGroup.interactable = Time.timeScale <= 0.5f;
        }
    }
}
