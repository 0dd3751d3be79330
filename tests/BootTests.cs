/*
 * Tests the boot path: Landing hands over to the Hangar behind a loading screen that keeps the
 * game paused until its close button is pressed, and a scene switch keeps the player account and
 * its saved ship index.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : World
{
	[Fact]
	public void LandingLoadsTheHangarBehindTheLoadingScreen()
	{
		Wait(2.9f);
		Assert.Equal("Landing", Application.loadedLevelName);
		Wait(0.3f);
		Assert.Equal("Hangar", Application.loadedLevelName);
		var screen = Object.FindObjectOfType<LoadingScreenGUI>();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(screen.CloseButton.interactable);
		Assert.Matches("^216 21[78]$", screen.ProtipText.TextComponent.text);

		screen.CloseButton.Press();
		Frames(1);
		Assert.Equal(1f, Time.timeScale);
		// Unity's == reports a destroyed object as null, so this checks that the screen was
		// destroyed.
		Assert.True(screen == null);
	}

	[Fact]
	public void SceneSwitchKeepsThePlayerAccount()
	{
		var sceneObject = new GameObject("scenery");
		CustomPlayerPrefs.SetEntry("CurrentShipIndex", 2);
		Application.LoadLevel("Hangar");
		Frames(1);
		Assert.Equal("Hangar", Application.loadedLevelName);
		Assert.NotNull(Object.FindObjectOfType<PlayerAccount>());
		Assert.True(sceneObject == null);
		Assert.Equal(2, Object.FindObjectOfType<ShipOwnerAccount>().CurrentShip);
	}
}
