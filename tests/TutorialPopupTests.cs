/*
 * Checks that a tutorial message spawned while Time.timeScale is 0 still slides from off-screen
 * left to x 0 within three seconds. It then fires its own button's click about two seconds later,
 * with its text taken from Localization.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialPopupTests : World
{
	[Fact]
	public void ATutorialMessageSlidesInAndClosesItselfWhileTheGameIsPaused()
	{
		Localization.InitializeLocalization();
		Time.timeScale = 0f;
		TutorialPopupGUI popup = ((GameObject)Object.Instantiate(Resources.Load("Tutorial/TutorialMessage"))).GetComponent<TutorialPopupGUI>();
		popup.MessageText.text = Localization.GetLocalization(170);
		bool closed = false;
		popup.TutorialPopupButtonRef.onClick.AddListener(() => closed = true);
		RectTransform window = (RectTransform)popup.GetComponentInChildren<TutorialMessageMover>().transform;
		Frames(1);
		Assert.True(window.anchoredPosition.x < -900f);

		Wait(3);
		Assert.Equal(0f, window.anchoredPosition.x);
		Assert.False(closed);
		// Closing is expected between 3 and 5.1 seconds after spawning.
		Wait(2.1f);
		Assert.True(closed);
		Assert.Equal("170", popup.MessageText.text);
	}
}
