/*
 * Connects the in-game menu. Escape and ToggleIngameMenu call PlayerDeathHandler.EscapeWithDroids,
 * and unpausing hides MenuCanvas. The remaining buttons start the credit calculation, restart the
 * current scene or load the Hangar scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class IngameMenu : MonoBehaviour {
	public GameObject MenuCanvas;
	public GamePauseController PauseController;
	public CreditCalculatorGUI CalculatorGUI;

	// Use this for initialization
	private void Start () {
		if(PauseController != null)
		{
			PauseController.OnGamePauseChanged += OnGamePauseChanged;
		}
	}

	public void OnGamePauseChanged(PauseState pauseState)
	{
		if(pauseState == PauseState.UNPAUSED && MenuCanvas != null)
		{
			MenuCanvas.SetActive(false);
		}
	}

	// Update is called once per frame
	private void Update () {
		 if (Input.GetKeyDown(KeyCode.Escape))
         {
             ToggleIngameMenu();
         }
	}

	#region Button Methods
	public void ToggleIngameMenu()
	{
		PlayerDeathHandler playerHandler = FindObjectOfType<PlayerDeathHandler>();
		if(playerHandler != null)
		{
			playerHandler.EscapeWithDroids();
		}
	}

	public void CalculateCredits()
	{
		if(CalculatorGUI != null)
		{
			CalculatorGUI.InitializeCreditCalculator();
		}
	}

	public void RestartSession()
	{
		GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Ingame").SetEventAction("Restart"));

		// Time scale is global, so it is reset before loading; otherwise a paused scale would
		// carry into the reloaded scene.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void BackToHangar()
	{
		Time.timeScale = 1;
		LoadingUtils.LoadLevel ("Hangar");
	}
	#endregion
}
