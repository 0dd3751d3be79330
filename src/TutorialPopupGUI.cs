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
			// Unscaled seconds, so the popup still closes when the game is slowed or paused.
			time += Time.unscaledDeltaTime;
			yield return new WaitForEndOfFrame();
		}

		// Closing goes through the button's own handler so it behaves exactly like a tap.
		TutorialPopupButtonRef.onClick.Invoke();
	}

}
