/*
 * Drives the hangar scenes from Scenes/Menus: the hangar menu with its settings roll, sign-in,
 * quit and play buttons; the hangar's info windows; and the timed tutorial. Each hangar test
 * starts through OpenHangar, which gives a ship before loading the level. It then acts through
 * Press, which clicks a named button and waits one frame so the click has taken effect.
 * HangarShipInspector.IsCameraLocked is true while the menu is open and is checked again whenever
 * a window or menu closes.
 */
using System.IO;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using AppContext = System.AppContext;
using Environment = System.Environment;

/// <summary>The hangar's menu and windows (B1, B3) and the tutorial (B9), in the scenes under Scenes/Menus.</summary>
public class MenuTests : World
{
	public MenuTests()
	{
		UseScenes("Menus");
	}

	static void Press(string button) { GameObject.Find(button).GetComponent<Button>().Press(); Frames(1); }

	static bool Shown(string name) { return GameObject.Find(name) != null; }

	static HangarInspectGUI OpenHangar()
	{
		// Gives one ship_frog before the level loads, so the hangar opens with that ship owned.
		StoreInventory.GiveItem("ship_frog", 1);
		Application.LoadLevel("Hangar");
		Frames(2);
		return Object.FindObjectOfType<HangarInspectGUI>();
	}

	[Fact]
	public void TheHangarMenuRollsItsSettingsHoldsPlayWhileSigningInAndQuitsOrPlays()
	{
		OpenHangar().OnHangarMenuClicked();
		Frames(1);
		Assert.True(HangarShipInspector.IsCameraLocked);
		Animator roll = GameObject.Find("SettingsRoll").GetComponent<Animator>();
		Press("Settings");
		Assert.Equal(1, roll.GetInteger("rollState"));
		// Waits out the roll before the second press, which turns rollState from 1 to -1.
		Wait(1.1f);
		Press("Settings");
		Assert.Equal(-1, roll.GetInteger("rollState"));

		Button play = GameObject.Find("Play").GetComponent<Button>();
		Object.FindObjectOfType<MainMenuGUI>().ToggleStartButton(false);
		// ToggleStartButton(false) holds Play for about five seconds: it is still disabled at 4.9
		// s and enabled again by 5.1 s.
		Wait(4.9f);
		Assert.False(play.interactable);
		Wait(0.2f);
		Assert.True(play.interactable);
		Object.FindObjectOfType<MainMenuGUI>().ToggleStartButton(false);
		Press("Google");   // signed in at once: play is back
		Assert.True(play.interactable);

		Press("Quit");
		Assert.False(Shown("hangarMenuHolder") || HangarShipInspector.IsCameraLocked);

		Object.FindObjectOfType<HangarInspectGUI>().OnHangarMenuClicked();
		Frames(1);
		Press("Play");
		Frames(1);
		Assert.NotNull(Object.FindObjectOfType<LoadingScreenGUI>());
		Assert.False(Shown("hangarMenuHolder") || HangarShipInspector.IsCameraLocked);   // the lock goes with the scene
	}

	[Fact]
	public void HangarWindowsOpenOneAtATimeAndTheStatsRollClosesTheLastButTheJobBoard()
	{
		HangarInspectGUI hangar = OpenHangar();
		hangar.OnResourceStorageInfoPressed();
		// Opening the upgrade panel while the storage window is shown closes the storage window.
		// Toggling the same panel again closes it and releases the camera.
		hangar.OnToggleInfoPanelButtonClicked(0);
		Frames(1);
		Assert.True(Shown("shipUpgradeDisplayGUI") && !Shown("resourceStorageGUI"));
		hangar.OnToggleInfoPanelButtonClicked(0);
		Frames(1);
		Assert.False(Shown("shipUpgradeDisplayGUI") || HangarShipInspector.IsCameraLocked);

		hangar.OnJobsButtonClicked();
		Press("Stats");
		// Two presses of Stats roll it out and back, and the job board still stays open.
		Wait(1.1f);
		Press("Stats");
		Assert.True(Shown("jobSelectionGUI"));
		hangar.OnResourceStorageInfoPressed();
		Frames(1);
		Assert.True(Shown("resourceStorageGUI") && !Shown("jobSelectionGUI"));
		// With the storage window as the last one opened, the same two Stats presses close it and
		// unlock the camera.
		Wait(1.1f);
		Press("Stats");
		Wait(1.1f);
		Press("Stats");
		Assert.False(Shown("resourceStorageGUI") || HangarShipInspector.IsCameraLocked);
	}

	[Fact]
	public void TheTutorialShowsItsTimedMessagesUntilSkippedAndTheSkipIsKept()
	{
		Application.LoadLevel("Tutorial");
		Wait(1.1f);
		Assert.Equal("170", Object.FindObjectOfType<TutorialPopupGUI>().MessageText.text);
		// After six more seconds the next timed message, 171, replaces 170, and the finger helper
		// is spawned.
		Wait(6);
		Assert.Equal("171", Object.FindObjectOfType<TutorialPopupGUI>().MessageText.text);
		Assert.True(Shown("fingerMoveHelper(Clone)"));
		Assert.Equal(2, TutorialManager.GetCurrentTutorial());

		Press("Skip");
		Assert.Equal("Hangar", Application.loadedLevelName);
		Restart();
		// The skip is stored: after the restart the current tutorial reads -1.
		Assert.Equal(-1, TutorialManager.GetCurrentTutorial());
	}
}
