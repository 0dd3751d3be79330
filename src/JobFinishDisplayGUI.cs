/*
 * Plays the end-of-job reward: each awarded star flies into a pool icon, adds one fame and
 * advances the multiplier bar. The next-multiplier label updates whenever the bar wraps.
 * InitializeJobFinishDisplay stores the starting fame and star count, draws the starting state,
 * then starts UpdateGUI, which waits until Start has set _CanUpdate. After the last star, a
 * multiplier rise may lead to a like or feedback popup or a post, and the object then destroys
 * itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Jobs/Job Finish Display GUI")]
public class JobFinishDisplayGUI : MonoBehaviour 
{
	public PopupGUI ConfirmationPopupPrefab;
	public SupportMessageWindowGUI SupportMessageWindowPrefab;

	private int _OriginalFame;
	private int _AwardedStars;
	private bool _CanUpdate = false;

	public RectTransform[] StarIcons;
	public RectTransform StarPoolIcon;

	public Image ProgressBar;
	public Text NextMultiplierText;

	public void InitializeJobFinishDisplay(int OriginalFame, int AwardedStars)
	{
		_OriginalFame = OriginalFame;
		_AwardedStars = AwardedStars;

		SetupDisplay();
		StartCoroutine("UpdateGUI");
	}

	void Start()
	{
		_CanUpdate = true;
	}

	private void SetupDisplay()
	{
		// Stars beyond the number of icons are neither lit nor animated.
		for(int i = 0; i < Mathf.Min(_AwardedStars, StarIcons.Length); i++)
		{
			Image image = StarIcons[i].GetComponent<Image>();
			image.color =  Color.white;
		}

		// The label shows the result of the true call plus one, and the gap between the false and
		// true results is used as the bar's fill.
		NextMultiplierText.text = (SessionTrecker.GetLifetimeScoreMultiplier(_OriginalFame, true) + 1) + "x";
		float actual = SessionTrecker.GetLifetimeScoreMultiplier(_OriginalFame, false);
		float progress = actual - SessionTrecker.GetLifetimeScoreMultiplier(_OriginalFame, true);
		ProgressBar.fillAmount = progress;
	}

	private IEnumerator UpdateGUI()
	{
		// Initialization can run right after instantiation, before Start, so the animation waits
		// for Start.
		while(!_CanUpdate)
		{
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(0.25f);

		float movementSpeed = 2.5f;
		bool multWasIncremented = false;

		for(int i = 0; i < Mathf.Min(_AwardedStars, StarIcons.Length) ; i++)
		{
			{ // Star movement.
				float time = 0f;
				Vector3 StarIconStartPos = StarIcons[i].position;
				// Time grows by 2.5 per second, so the star reaches its target in about 0.4
				// seconds; the loop ends once the star is within one unit.
				while(Vector3.Distance(StarIcons[i].position, StarPoolIcon.position) > 1)
				{
					time += Time.deltaTime * movementSpeed;
					StarIcons[i].position = Vector3.Slerp(StarIconStartPos, StarPoolIcon.position, time);
					yield return new WaitForEndOfFrame();
				}				
			}

			Destroy(StarIcons[i].gameObject);

			StartCoroutine("ScaleRectTrans", StarPoolIcon);

			{ // Mult & progress update.
				float time = 0f;
				float animTime = 0.66f;
				// Each star counts as one fame, so star i is scored at the starting fame plus i+1.
				float actual = SessionTrecker.GetLifetimeScoreMultiplier(_OriginalFame + (i+1), false);
				float progress = actual - SessionTrecker.GetLifetimeScoreMultiplier(_OriginalFame + (i+1), true);

				// A rise in fill is animated directly; otherwise the multiplier has wrapped to a
				// new level.
				if(progress > ProgressBar.fillAmount)
				{
					float startProgress = ProgressBar.fillAmount;
					while(time < animTime)
					{
						ProgressBar.fillAmount = Mathf.Lerp(startProgress, progress, time/animTime);
						time += movementSpeed * Time.deltaTime;
						yield return new WaitForEndOfFrame();
					}
				}
				else
				{
					multWasIncremented = true;
					float startProgress = ProgressBar.fillAmount;
					// The wrap splits 0.66 by the distance left: progress 0.25 gives 0.495 to
					// reach full and 0.165 to climb back to 0.25, both run at 2.5x speed.
					float firstAnimTime = animTime * (1 - progress);
					//first the progress will go to 100%
					while(time < firstAnimTime)
					{
						ProgressBar.fillAmount = Mathf.Lerp(startProgress, 1, time/firstAnimTime);
						time += movementSpeed * Time.deltaTime;
						yield return new WaitForEndOfFrame();
					}
					ProgressBar.fillAmount = 0f;
					NextMultiplierText.text = (SessionTrecker.GetLifetimeScoreMultiplier(_OriginalFame + (i+1), true) + 1) + "x";

					StartCoroutine("ScaleRectTrans", NextMultiplierText.GetComponent<RectTransform>());

					yield return new WaitForEndOfFrame();
					time = 0f;
					float secondAnimTime = animTime - firstAnimTime;

					//then from 0, it will go up to the progress from before
					while(time < secondAnimTime)
					{
						ProgressBar.fillAmount = Mathf.Lerp(0, progress, time/secondAnimTime);
						time += movementSpeed * Time.deltaTime;
						yield return new WaitForEndOfFrame();
					}
				}
				// Snaps to the exact value, since the lerp loops stop before t reaches 1.
				ProgressBar.fillAmount = progress;
			}

			// Pauses 0.4 seconds between stars.
			yield return new WaitForSeconds(1/movementSpeed);
		}

		if(multWasIncremented)
		{
			int random = UnityEngine.Random.Range(0, 100);
			// Roughly a third of rises try the like prompt; the rest post the new multiplier.
			if(random < 33)
			{
				if(!FacebookUtils.SafeLikePage(ConfirmationPopupPrefab, null, "Would you like the game's facebook page?"))
				{
					// The feedback popup is reached when the like prompt returns false, and is
					// shown only while the stored flag is unset.
					if(CustomPlayerPrefs.GetBool("dontDisplayFeedbackPopups", false) == false)
					{
						PopupGUI confirmation = Instantiate(ConfirmationPopupPrefab) as PopupGUI;
						confirmation.InitializePopup(
							"Do you like Escape Velocity? If you don't, we would appreciate your feedback.", 
							new OnPopupOkClickedEventHandler(()=>
								{
									PopupGUI rateConfirmation = Instantiate(ConfirmationPopupPrefab) as PopupGUI;
									rateConfirmation.InitializePopup(
										"We need your opinion. Rate out game, please.", 
										new OnPopupOkClickedEventHandler(()=>
											{
												Application.OpenURL("https://play.google.com/store/apps/details?id=com.Welsato.Escape_Velocity");
											}
										),
										null							
									);
									// Either answer records the flag in both stores so the
									// feedback popup is not offered again.
									PlayerPrefs.SetString("dontDisplayFeedbackPopups", "True");
									CustomPlayerPrefs.SetEntry("dontDisplayFeedbackPopups", true);
								}
							),
							new OnPopupCancelClickedEventHandler(()=>
								{
									SupportMessageWindowGUI support = Instantiate(SupportMessageWindowPrefab) as SupportMessageWindowGUI;
									support.InitializeWindow(null);
									PlayerPrefs.SetString("dontDisplayFeedbackPopups", "True");
									CustomPlayerPrefs.SetEntry("dontDisplayFeedbackPopups", true);
								}
							)
						);
					}
				}				
			}
			else
			{
				FacebookUtils.SafePost("Escape Velocity",
				                       "I increased my multiplier.",
				                       "I just increased my multiplier to " + SessionTrecker.GetLifetimeScoreMultiplier(_OriginalFame + _AwardedStars, true) + "."
				);
			}
		}

		// Destruction is delayed 0.4 seconds so the final pulse can play.
		Destroy(this.gameObject, 1/movementSpeed);
	}

	private IEnumerator ScaleRectTrans(RectTransform TransToScale)
	{
		// Grows at 7.5 per second to double size, then shrinks back, about 0.13 seconds each way,
		// and ends exactly at scale one.
		while(TransToScale.localScale.x < 2f)
		{
			TransToScale.localScale = TransToScale.localScale + Vector3.one * 7.5f * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		while(TransToScale.localScale.x > 1f)
		{
			TransToScale.localScale = TransToScale.localScale - Vector3.one * 7.5f * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		TransToScale.localScale = Vector3.one;
	}


}
