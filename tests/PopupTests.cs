/*
 * Checks the popup prefabs loaded from Resources. A confirmation runs the callback of the pressed
 * button and destroys itself, and an outdated bundle version makes APKVersionCheck show a
 * notification.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests : World
{
	[Fact]
	public void AConfirmationCallsBackTheChosenButtonAndCloses()
	{
		// Localization is set up before InitializePopup fills the message for id 44.
		Localization.InitializeLocalization();
		string answer = null;
		PopupGUI popup = Object.Instantiate(Resources.Load<PopupGUI>("confirmationPopup"));
		popup.InitializePopup(44, () => answer = "ok", () => answer = "cancel");
		Frames(1);
		Assert.Equal("44", popup.MessageText.text);

		popup.CancelButton.Press();
		Frames(1);

		Assert.Equal("cancel", answer);
		Assert.True(popup == null);
	}

	[Fact]
	public void AnOutdatedGameIsToldSoInANotification()
	{
		Wait(1);   // the check at the start has found the game up to date
		Assert.Null(Object.FindObjectOfType<PopupGUI>());
		// Lowering the reported bundle version to 1.0 lets the newly added check find the game
		// outdated. Its message then holds both 1.0 and 1.1.3.
		Object.FindObjectOfType<GoogleAnalyticsV3>().bundleVersion = "1.0";
		new GameObject("check").AddComponent<APKVersionCheck>().NotificationPopupPrefab = Resources.Load<PopupGUI>("notificationPopup");
		Wait(0.5f);

		PopupGUI popup = Object.FindObjectOfType<PopupGUI>();
		Assert.Equal("7 1.0 1.1.3", popup.MessageText.text);
		popup.OkButton.Press();
		Frames(1);
		Assert.True(popup == null);
	}
}
