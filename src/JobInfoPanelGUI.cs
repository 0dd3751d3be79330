/*
 * Fills one job entry in a list: the title from the job's descriptions, its icon, a bar of best
 * stars over the maximum, and star markers. InitializeJobInfoPanel stores the job and index and
 * adds the caller's handlers. The public click methods then raise those handlers with this panel
 * as sender. The stars are drawn a frame later, after CalculateStarProgression has run on the job.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Job/Job Info Panel GUI")]
public class JobInfoPanelGUI : MonoBehaviour 
{
	private BaseJob _JobRef;
	private int _JobIndex;
	private bool _CanBeFinished;

	public  RectTransform StarIcon;

	public Text JobTitle;
	public Image JobIcon;
	public Image JobProgressBar;
	public Button SkipButton;
	public RectTransform LastStar;

	public BaseJob JobRef
	{
		get
		{
			return _JobRef;
		}
	}
	public int JobIndex
	{
		get
		{
			return _JobIndex;
		}
	}

	public bool CanBeFinished
	{
		get
		{
			return _CanBeFinished;
		}
	}
	
	/* user events */
	public delegate void JobInfoPanelClickedEventHandler(JobInfoPanelGUI sender);
	private event JobInfoPanelClickedEventHandler _OnJobInfoPanelClicked;

	public delegate void JobInfoPanelSkipButtonClickedEventHandler(JobInfoPanelGUI sender);
	private event JobInfoPanelSkipButtonClickedEventHandler _OnJobInfoSkipButtonClicked;

	/* user methods */
	public void InitializeJobInfoPanel(BaseJob JobRef, int JobIndex, JobInfoPanelClickedEventHandler OnJobInfoPanelClicked, JobInfoPanelSkipButtonClickedEventHandler OnJobInfoSkipButtonClicked) 
	{
		_JobRef = JobRef;
		_JobIndex = JobIndex;
		// Handlers are added with +=, so a second initialization adds to the existing ones.
		_OnJobInfoPanelClicked += OnJobInfoPanelClicked;
		_OnJobInfoSkipButtonClicked += OnJobInfoSkipButtonClicked;

		StartCoroutine(SetupPanel());
	}

	private IEnumerator SetupPanel()
	{
		string titleText = string.Empty;
		foreach(string description in _JobRef.GetJobDescriptions())
		{
			titleText += (description + " ");
		}
		JobTitle.text = titleText;
		JobIcon.sprite = _JobRef.GetIcon();

		yield return new WaitForEndOfFrame();

		_JobRef.CalculateStarProgression();

		// A maximum of zero is treated as one so the division below stays defined.
		float maximumObtainable = _JobRef.MaximumObtainableStars == 0 ? 1 : _JobRef.MaximumObtainableStars;
		float progressPercentage = _JobRef.CurrentCompletion.BestStars / maximumObtainable;

		// Any best result above zero swaps the skip button's first child for its second and marks
		// the job as finishable.
		if(_JobRef.CurrentCompletion.BestStars > 0)
		{
			SkipButton.transform.GetChild(0).gameObject.SetActive(false);
			SkipButton.transform.GetChild(1).gameObject.SetActive(true);
			_CanBeFinished = true;
		}

		JobProgressBar.fillAmount = progressPercentage;

		// Markers sit at i/max for i from 1 to max minus one, each 0.11 wide. With 3 stars they
		// centre at 0.333 and 0.667, and LastStar stands for the third.
		for(int i = 1; i < maximumObtainable; i++)
		{
			RectTransform star = Instantiate(StarIcon) as RectTransform;
			star.SetParent(JobProgressBar.rectTransform, false);
			star.anchorMin = new Vector2((i/maximumObtainable) - 0.055f, 0f);
			star.anchorMax = new Vector2((i/maximumObtainable)  + 0.055f, 1f);

			if(_JobRef.CurrentCompletion.BestStars >= i)
			{
				star.GetChild(0).gameObject.SetActive(true);
			}
		}

		if(_JobRef.CurrentCompletion.BestStars >= maximumObtainable)
        {
            LastStar.GetChild(0).gameObject.SetActive(true);
        }

	}

	/* Delegate methods */

	public void OnInfoPanelPressed()
	{
		if(_OnJobInfoPanelClicked != null)
		{
			_OnJobInfoPanelClicked(this);
		}
	}

	public void OnSkipButtonClicked()
	{
		if(_OnJobInfoSkipButtonClicked != null)
		{
			_OnJobInfoSkipButtonClicked(this);
		}
	}
}
