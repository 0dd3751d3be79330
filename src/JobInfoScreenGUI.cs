/*
 * Shows job progress as stars, one StarHolder child per percentage threshold, matched by index.
 * Reached stars are fully opaque and the rest quarter-alpha, and a newly reached star plays a
 * scale-and-flash animation using the shared "starFlash" child. It refreshes on each
 * OnJobStatusChanged until destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[AddComponentMenu("Scripts/GUI/Game Session/Job Info Screen GUI")]
public class JobInfoScreenGUI : MonoBehaviour {
	public RectTransform StarHolder;

	private IExactJobProgress _JobProgress;
	private RectTransform _StarFlashTrans;

	public void InitializeInfoScreen(IExactJobProgress JobProgress)
	{
		JobProgress.OnJobStatusChanged += OnJobChanged;
		_JobProgress = JobProgress;
		_StarFlashTrans = GUIUtils.GetChild(StarHolder, "starFlash");
		_StarFlashTrans.gameObject.SetActive(false);
        
		UpdateGUI(JobProgress);
	}

	void OnDestroy()
	{
		_JobProgress.OnJobStatusChanged -= OnJobChanged;
	}

	/// <summary>
	/// Updates this GUI with the specified job progress.
	/// </summary>
	private void UpdateGUI(IExactJobProgress JobProgress)
	{
		float currentProgress;
		int totalProgress;
		int[] percentageThresholds;
		bool showExactProgress;
		JobProgress.GetExactProgress(out currentProgress, out totalProgress, out percentageThresholds, out showExactProgress);

		// No thresholds, or a job that also carries a PvpChallengeJobExtension, removes the screen
		// entirely; the cast expects the progress object to be a BaseJobExtension.
		if(percentageThresholds == null || percentageThresholds.Length < 1 || ((JobProgress as BaseJobExtension).GetComponent<PvpChallengeJobExtension>() != null))
		{
			Destroy(gameObject);
			return;
		}

		for(int s = 0; s < percentageThresholds.Length; s++)
		{
			RectTransform star = StarHolder.GetChild(s) as RectTransform;
			Image starImage = star.GetComponent<Image>();

			Color starColor = starImage.color;
			// Progress is compared as a fraction against threshold/100. For example, 7 of 10 meets
			// a 50 threshold (0.7 ≥ 0.5) but not 75. StarHolder needs at least as many children as
			// there are thresholds.
			starColor.a = currentProgress / totalProgress >= percentageThresholds[s] / 100.0f ? 1 : 0.25f;

			// Only a rise in alpha is applied and animated, so a lit star is never dimmed again
			// and unchanged refreshes do not flash.
			if(starColor.a > starImage.color.a)
			{
				starImage.color = starColor;

				StartCoroutine(ScaleStar(star));
			}
		}
	}

	/// <summary>
	/// Grows the star to 2x while the flash grows ten times faster, then shrinks the star back
	/// while fading the flash by how far the star is above 1x. Stars reached together share the one
	/// flash object.
	/// </summary>
	private IEnumerator ScaleStar(RectTransform StarTransform)
	{
		float scaleSpeed = 4;

		_StarFlashTrans.gameObject.SetActive(true);
		_StarFlashTrans.GetComponent<Image>().color = Color.white;
		_StarFlashTrans.localScale = Vector3.one;
		_StarFlashTrans.position = StarTransform.position;

		while(StarTransform.localScale.x < 2)
		{
			_StarFlashTrans.localScale += Vector3.one * 10 * scaleSpeed * Time.deltaTime;
			StarTransform.localScale += Vector3.one * scaleSpeed * Time.deltaTime;

			yield return new WaitForEndOfFrame();
		}

		while(StarTransform.localScale.x > 1)
		{
			_StarFlashTrans.GetComponent<Image>().color = new Color(1, 1, 1, StarTransform.localScale.x - 1);
			StarTransform.localScale -= Vector3.one * scaleSpeed * Time.deltaTime;

			yield return new WaitForEndOfFrame();
		}

		StarTransform.localScale = Vector3.one;
		_StarFlashTrans.gameObject.SetActive(false);
	}

	private void OnJobChanged (IExactJobProgress JobProgress)
	{
		UpdateGUI (JobProgress);
	}
}
