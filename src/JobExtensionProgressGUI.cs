/*
 * Shows a job extension's progress: an icon, a fill bar scaled so the highest star threshold
 * counts as full, a marker and label at the current amount, and a star at every other threshold.
 * InitializeJobExtensionProgressGUI subscribes to the job's status event and draws once. Each
 * later event redraws through UpdateGUI, and OnDestroy unsubscribes from the stored job. Stars and
 * their required-amount labels are built on the first draw; later draws only switch them on or
 * off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Job/Job Extension Progress GUI")]
public class JobExtensionProgressGUI : MonoBehaviour 
{
	private IExactJobProgress _JobProgress;

	public RectTransform StarIcon;
	public Image ExtensionIcon;
	public RectTransform LastStar;
	public RectTransform ProgressBarTransform;
	public RectTransform StarProgressHolder;

	public Text ProgressInfoText;
	public RectTransform CurrentProgressDisplay;
	public RectTransform RequiredAmountProto;

	public void InitializeJobExtensionProgressGUI(IExactJobProgress JobProgress)
	{
		// Subscribing here makes every later status change redraw this GUI, and OnDestroy removes
		// the handler through the stored reference.
		JobProgress.OnJobStatusChanged += OnJobChanged;
		_JobProgress = JobProgress;

		UpdateGUI(JobProgress);
	}

	void OnDestroy()
	{
		_JobProgress.OnJobStatusChanged -= OnJobChanged;
	}

	private void UpdateGUI(IExactJobProgress JobProgress)
	{
		float finalProgress;
		int requiredAmount;
		int[] starTresholds;
		bool needsToRoundUp;
		JobProgress.GetExactProgress(out finalProgress, out requiredAmount, out starTresholds, out needsToRoundUp); 

		// With no thresholds there is nothing to scale against, so the whole GUI object is
		// destroyed instead of drawn.
		if((starTresholds == null) || (starTresholds.Length < 1))
		{
			Debug.LogWarning("Destroy the gui");
			Destroy(this.gameObject);
			return;
		}

		// This is the amount that fills the bar, taken from the highest threshold, which can
		// exceed 100. Example: requiredAmount 200 and thresholds {50, 100, 150} give 300.
		float requiredAmountForAllStars = requiredAmount * (starTresholds[starTresholds.Length-1] / 100f);

		// Set the extension icon.
		Sprite extensionIconSprite = (((JobProgress as BaseJobExtension).GetExtensionIcon() == null) ? 
				(JobProgress as BaseJobExtension).GetComponent<BaseJob>().BaseIcon : (JobProgress as BaseJobExtension).GetExtensionIcon());
		ExtensionIcon.sprite = extensionIconSprite;

		// Set the progress bar.
		Image progressBarImage = ProgressBarTransform.GetComponent<Image>();
		if(progressBarImage != null)
		{
			progressBarImage.fillAmount = (finalProgress / requiredAmountForAllStars);

			RectTransform progressUnderDog = ProgressBarTransform.GetChild(0) as RectTransform;	// The rect trans that's supposed to move with the progress bar.
			if(progressUnderDog != null)
			{
				// Slides the child along the bar to the filled edge, so a width of 400 at fill
				// 0.25 puts it at x 100.
				progressUnderDog.anchoredPosition = new Vector2(ProgressBarTransform.rect.width * progressBarImage.fillAmount, 0f);

				// Set the current progress display
				if(progressBarImage.fillAmount < 1f)
				{
					CurrentProgressDisplay.position =new Vector3(progressUnderDog.position.x, CurrentProgressDisplay.position.y); 
					Text currentProgressDisplayText =CurrentProgressDisplay.GetComponentInChildren<Text>(); 
					if(currentProgressDisplayText != null)
					{
						currentProgressDisplayText.text = FormatFloatForDisplay(finalProgress);
					}
				}
				else
				{
					CurrentProgressDisplay.gameObject.SetActive(false);
				}
			}
		}

		// Set the progress info test.
		if(ProgressInfoText != null)
		{
			// Any int.MaxValue amount in the description is shown as ???.
			ProgressInfoText.text = (JobProgress as BaseJobExtension).GetJobDescription().Replace(int.MaxValue.ToString(), "???");
		}


		// Set the stars.
		for(int i = 0; i < starTresholds.Length-1; i++)
		{
			RectTransform star = null;
			// Reuses the star already at index i. Only a newly created star gets its anchors and
			// label, so these are fixed by the first draw.
			if(StarProgressHolder.childCount > i)
			{
				star = StarProgressHolder.GetChild(i) as RectTransform;
			}
			if(star == null)
			{
				star = Instantiate(StarIcon) as RectTransform;
				star.SetParent(StarProgressHolder, false);
				// Threshold as a fraction of the bar: with the example above, 50 gives 0.5 / 1.5 =
				// 0.333.
				float tresholdAsPercentage = (((float)starTresholds[i]) / 100f) / (requiredAmountForAllStars / requiredAmount);
				star.anchorMin = new Vector2(tresholdAsPercentage, 0f);
				star.anchorMax = new Vector2(tresholdAsPercentage, 1f);

				float requiredAmountForCurStar = requiredAmount * (((float)starTresholds[i]) / 100f);
				// Rounding up turns 33.3 into 34 for the label.
				if(needsToRoundUp)
				{
					requiredAmountForCurStar = Mathf.Ceil(requiredAmountForCurStar);
				}
				StartCoroutine(CreateRequiredAmountDisplayForStar(star, FormatFloatForDisplay(requiredAmountForCurStar)));
			}

			RectTransform activator = star.GetChild(0) as RectTransform;
			// The star lights once progress reaches its threshold: 120 of 200 is 0.6, enough for
			// 50 but not for 100.
			activator.gameObject.SetActive((((finalProgress / requiredAmount) >= (((float)starTresholds[i]) / 100f))) ? true : false);
		}

		// The final threshold is drawn by LastStar rather than by the loop, which stops one short
		// of it.
		if((finalProgress / requiredAmount) >= starTresholds[starTresholds.Length-1] / 100f)
		{
			LastStar.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			LastStar.GetChild(0).gameObject.SetActive(false);
		}
	}

	private string FormatFloatForDisplay(float FloatToDisplay)
	{
		int rounded;
		// A value whose text parses as an int, such as 3, is shown bare; anything else, such as
		// 2.5, gets two decimals and becomes 2.50.
		if(int.TryParse(FloatToDisplay.ToString(), out rounded))
		{
			return rounded.ToString();
		}
		return FloatToDisplay.ToString("0.00");
	}

	private IEnumerator CreateRequiredAmountDisplayForStar(RectTransform Star, string TextToDisplay)
	{
		// Waits a frame so the new star's anchors have been laid out before its world x is copied.
		// The label is placed under this object's second child.
		yield return new WaitForEndOfFrame();

		RectTransform requiredAmount = Instantiate(RequiredAmountProto) as RectTransform;
		requiredAmount.SetParent(this.transform.GetChild(1), false);
		requiredAmount.position = new Vector3(Star.position.x, requiredAmount.position.y);
		requiredAmount.gameObject.SetActive(true);
		requiredAmount.GetComponentInChildren<Text>().text = TextToDisplay;
	}

	private void OnJobChanged(IExactJobProgress JobProgress)
	{
		UpdateGUI(JobProgress);
	}

}
