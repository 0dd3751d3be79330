using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialPopupGUI : MonoBehaviour 
{
	public Text MessageText;

	public Button TutorialPopupButtonRef;
	public float CloseTime = 5f;

	void Start()
	{
		StartCoroutine(CloseTimer());
	}

	private IEnumerator CloseTimer()
	{
		float time = 0f;

		while(time < CloseTime)
		{
			// Dividing by timeScale counts unscaled seconds, so the popup still closes when the
			// game is slowed; a timeScale of 0 would make this infinite.
			time += Time.deltaTime * (1/Time.timeScale);
			yield return new WaitForEndOfFrame();
		}

		// Closing goes through the button's own handler so it behaves exactly like a tap.
		TutorialPopupButtonRef.onClick.Invoke();
	}

}
