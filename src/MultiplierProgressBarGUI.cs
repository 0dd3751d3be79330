/*
 * Shows the session score multiplier as text and animates a fill bar toward the next multiplier
 * step. On Start it finds the SessionTrecker, subscribes to its multiplier-change event and writes
 * the initial text, or disables itself if no tracker exists. Each change event restarts the
 * UpdateProgress coroutine. That coroutine either eases the bar up to the new progress, or fills
 * it to full, plays the pop animation, refreshes the text, empties the bar and eases it back up.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Game Session/Multiplier Progress Bar GUI")]
public class MultiplierProgressBarGUI : MonoBehaviour {

    private SessionTrecker _Tracker;

    public Image ProgressBar;
    public Text MultiplierText;

	// Use this for initialization
	void Start () {
        _Tracker = FindObjectOfType<SessionTrecker>();
        if(_Tracker != null)
        {
            _Tracker.OnMultiplierChanged += OnMultiplierChanged;

            ProgressBar.fillAmount = 0.0f;

            // The displayed value is the rounded lifetime multiplier from the account's fame plus
            // the session multiplier, never below 1. For example, a lifetime value of 1.6 rounds
            // to 2, and with a session multiplier of 1 the text is "3x".
            int MathMultiplier = (int)Mathf.RoundToInt(SessionTrecker.GetLifetimeScoreMultiplier(FindObjectOfType<JobOwnerAccount>().Fame, true));
            MultiplierText.text = Mathf.Max(1, MathMultiplier + _Tracker.ScoreMultiplier) + "x";
        }
        else
        {
            gameObject.SetActive(false);
        }       
    }

    private void OnMultiplierChanged()
    {
        if(_Tracker == null)
        {
            return;
        }

        // Stopping the previous animation first keeps a single coroutine writing to fillAmount.
        StopAllCoroutines();
        StartCoroutine(UpdateProgress());
    }

    private IEnumerator UpdateProgress()
    {
        // Progress is the natural log of cleared waves minus the whole multiplier steps already
        // earned. For example, 5 cleared waves give ln 5 ≈ 1.61, and with a multiplier of 1 the
        // bar targets 0.61.
        float actual = Mathf.Log(_Tracker.ClearedWaveCount);
        float progress = actual - _Tracker.ScoreMultiplier;

        // When progress is not above the current fill, a multiplier step is taken as passed, so
        // the else branch runs the full-fill and reset sequence. With progress 0 the loop below
        // exits at once.
        if (progress > ProgressBar.fillAmount || progress == 0)
        {
            // Lerp by deltaTime only approaches the target, so the loop stops at 99% of it.
            while (ProgressBar.fillAmount < progress * 0.99f)
            {
                ProgressBar.fillAmount = Mathf.Lerp(ProgressBar.fillAmount, progress, Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            while (ProgressBar.fillAmount < 0.99f)
            {
                ProgressBar.fillAmount = Mathf.Lerp(ProgressBar.fillAmount, 1.0f, 3.0f * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }

            Animator textAnimator = MultiplierText.GetComponent<Animator>();
            if (textAnimator != null)
            {
                textAnimator.SetTrigger("PlayPopAnimation");
            }

            int multiplier = (int)Mathf.RoundToInt(SessionTrecker.GetLifetimeScoreMultiplier(FindObjectOfType<JobOwnerAccount>().Fame, true));
            MultiplierText.text = Mathf.Max(1, multiplier + _Tracker.ScoreMultiplier) + "x";
            ProgressBar.fillAmount = 0.0f;
            while (ProgressBar.fillAmount < progress * 0.99f)
            {
                ProgressBar.fillAmount = Mathf.Lerp(ProgressBar.fillAmount, progress, Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }
        }
    }
}
