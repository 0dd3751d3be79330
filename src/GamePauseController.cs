using UnityEngine;
using System.Collections;

/// <summary>
/// Controls pausing of the game special scene by the player.
/// </summary>
public class GamePauseController : MonoBehaviour
{
	/// <summary>
	/// Event definition that allows receiving notifications whenever the game's pause
	/// state changes, e.g. the game was manually paused by the user or the tutorial code.
	/// </summary>
	public event GamePausedEventHandler OnGamePauseChanged;

	// Pause state handling
	private PauseState _GamePauseState;
	public PauseState GamePauseState
	{
		get { return this._GamePauseState; }
		set 
		{
			// Assigning the current value again raises no event, which is why HandlePause can
			// write every frame.
			if(value != this._GamePauseState)
			{
				this._GamePauseState = value;
				if(OnGamePauseChanged != null)
				{
					// Notify subscribers detailing the new pause state.
					OnGamePauseChanged(this._GamePauseState);
				}
			}
		}
	}

	// Amount of time to smoothly transition the game into and out of the paused state.
	[SerializeField]
	private float PauseTransitionLength = 0.5f;

	// Determines the "really slow, but not totally paused" value inside the mix of pause.
	[SerializeField]
	private float TimeScaleMin = 0.1f;

	// Determines the normal, unpaused time scale.
	[SerializeField]
	private float TimeScaleNormal = 1.0f;

	// Subscribe to the state change event.
	void Start()
	{
		// The event only fires when the state actually changes, so AdjustGameSpeed is called once
		// per change, not once per frame.
		this.OnGamePauseChanged += new GamePausedEventHandler(AdjustGameSpeed);
	}

	// Update is called once per frame
	void Update()
	{
		// The player can only pause the game while their input is not shielded.
		if(PlayerController.IsInputShielded() == false)
		{
			// While input is shielded the state keeps its last value, so a pause held during
			// shielding stays in effect.
			HandlePause();
		}
	}
	
	// Pauses and unpauses the game
	void HandlePause()
	{
		// player touches the screen to pause, and unpauses when they lift their fingers off.
		this.GamePauseState = (Input.touchCount > 0) ? PauseState.PAUSED : PauseState.UNPAUSED;
	}

	// Handle game speed
	void AdjustGameSpeed(PauseState pauseMode)
	{
		// Only adjust if we are actually changing a state, otherwise the game can appear hitchy.
		if( (pauseMode == PauseState.PAUSED && Time.timeScale <= this.TimeScaleMin + float.Epsilon)
			|| (pauseMode == PauseState.UNPAUSED && Time.timeScale >= this.TimeScaleNormal - float.Epsilon) )
		{
			// The epsilon margins treat a time scale already at its target as done, so repeated
			// touch frames don't restart the transition.
			return;
		}

		// Stop any transition that might already be in progress and start a new one.
		this.StopAllCoroutines();
		// Restarting the coroutine means a pause during an unpause begins lerping from the
		// boundary value, not from the current scale.
		this.StartCoroutine(AsyncAdjustGameSpeed(pauseMode));
	}

	// Shifts the time scale towards the requested end value.
	IEnumerator AsyncAdjustGameSpeed(PauseState pauseMode)
	{
		// lerp between states
		float currentTransitionState = 0.0f;
		// Twenty steps of 0.05 run the lerp from 0 up to just under 1. The assignment after the
		// loop sets the exact end value.
		while(currentTransitionState < 1.0f)
		{
			if(pauseMode == PauseState.UNPAUSED)
			{
				Time.timeScale = Mathf.Lerp(this.TimeScaleMin, this.TimeScaleNormal, currentTransitionState);
			}
			else
			{
				Time.timeScale = Mathf.Lerp(this.TimeScaleNormal, this.TimeScaleMin, currentTransitionState);
			}

			// Do 20 updates inbetween the transition to reduce the amount of processing being done.
			currentTransitionState += 0.05f;
			// The wait scales with the time scale because WaitForSeconds counts scaled time. At
			// the minimum scale of 0.1, 0.5 / 20 * 0.1 gives 0.0025 scaled seconds, which is
			// 0.025 real seconds per step.
			yield return new WaitForSeconds(this.PauseTransitionLength / 20.0f * Time.timeScale);
		}
		// Ensure we reach the boundaries of the transition scale.
		Time.timeScale = (pauseMode == PauseState.UNPAUSED) ? this.TimeScaleNormal : this.TimeScaleMin;
	}
}
