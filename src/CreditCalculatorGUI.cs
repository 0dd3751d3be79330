/*
 * Shows the session score counting down to zero while the credit reward counts up over
 * _AnimationLength seconds. The reward is granted as "currency_credit" once, at the start of the
 * animation, before any counting is shown, and only when it is above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Soomla.Store;

[AddComponentMenu("Scripts/GUI/Game Session/Credit Calculator GUI")]
public class CreditCalculatorGUI : MonoBehaviour {
	public Text ScoreText;
	public Text CreditText;
	[SerializeField] private float _AnimationLength = 2f;
	public float CreditModifier = 1;

	public void InitializeCreditCalculator()
	{
		SessionTrecker sessionTracker = FindObjectOfType<SessionTrecker>();
		if (sessionTracker != null) {
			ScoreText.text = sessionTracker.ScorePoints.ToString ();
			CreditText.text = "0";

			StartCoroutine (AnimateCalculation ((int)sessionTracker.ScorePoints));
		}
	}

	/// <summary>
	/// Requires a SessionTrecker in the scene. Elapsed session seconds times 3.33, plus score
	/// divided by 1000, is scaled by CreditModifier and rounded; 60 s and 5000 points at modifier 1
	/// give round(199.8 + 5) = 205.
	/// </summary>
	private int GetCreditReward(int ScorePoints)
	{
		float playedTime = Time.time - FindObjectOfType<SessionTrecker>().StartTime;
		float minutes = playedTime * 3.33F;
		float score = ScorePoints / 1000f;

		return Mathf.RoundToInt((minutes + score) * CreditModifier);
	}

	private IEnumerator AnimateCalculation(int ScorePoints)
	{
		float animTime = 0;
		int creditReward = GetCreditReward (ScorePoints);
		if (creditReward > 0)
		{
			StoreInventory.GiveItem ("currency_credit", creditReward);
		}

		while(animTime < _AnimationLength)
		{
			animTime += Time.deltaTime;

			// The score falls linearly and is clamped at zero, since the last frame can overshoot
			// _AnimationLength.
			ScoreText.text = Mathf.Clamp(ScorePoints * (1 - (animTime / _AnimationLength)), 0, float.PositiveInfinity).ToString("0");
			CreditText.text = (creditReward * Mathf.Min(1, animTime / _AnimationLength)).ToString("0");

			yield return new WaitForEndOfFrame ();
		}
	}
}
