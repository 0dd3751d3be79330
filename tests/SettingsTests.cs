/*
 * Checks the settings window loaded as a JSON prefab over the Hangar: the music and sound
 * switches, the language flag, water quality, and the buttons to Credits and Tutorial. The
 * switches and quality are checked again after Restart. Press clicks without waiting, and Selected
 * reads a ButtonSelectable's state.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : World
{
	static readonly string SettingsScene = Path.Combine(AppContext.BaseDirectory, "Scenes", "Settings.json");

	static void OpenSettings()
	{
		Application.LoadLevel("Hangar");
		Frames(1);
		PrefabFile.LoadIntoScene(SettingsScene);
		Frames(2);
	}

	static void Press(string name) { GameObject.Find(name).GetComponent<Button>().Press(); }

	static bool Selected(string name) { return GameObject.Find(name).GetComponent<ButtonSelectable>().Selected; }

	[Fact]
	public void MusicAndSoundSwitchedOffStayOffAfterARestart()
	{
		OpenSettings();
		AudioSource music = Camera.main.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.True(Selected("Music") && Selected("Sound"));

		Press("Music");
		Press("Sound");
		Assert.True(music.mute);
		Press("Language");   // its click sound comes muted
		Frames(1);
		Assert.True(GameObject.Find("soundObject").GetComponent<AudioSource>().mute);

		Restart();
		OpenSettings();
		Assert.False(Selected("Music") || Selected("Sound"));
		Assert.False(AudioManager.AudioManagerRef.SoundsOn);
		// After the restart the main camera carries no AudioSource at all, not just a muted one.
		Assert.Null(Camera.main.GetComponent<AudioSource>());
	}

	[Fact]
	public void TheLanguageIconFollowsThePickAndWaterQualityIsKept()
	{
		OpenSettings();
		Image icon = GameObject.Find("Language").GetComponent<Image>();
		Assert.Equal("Flags/angol", icon.sprite.name);   // the oracle writes "Angol"

		Press("Language");
		Frames(1);
		Transform grid = GameObject.Find("ClientArea").transform;
		Assert.Equal(100f, ((RectTransform)grid).rect.height);   // two flags make one whole row
		grid.GetChild(1).GetComponent<Button>().Press();
		Assert.Equal("Flags/orosz", icon.sprite.name);

		// One press turns on high water quality, which must survive Restart.
		Press("Quality");
		Restart();
		Assert.True(WaterQualitySettings.UseHighQuality);
	}

	[Fact]
	public void CreditsAndTutorialAreReachedFromTheSettings()
	{
		OpenSettings();
		Press("Credits");
		Frames(1);
		Assert.Equal("Credits", Application.loadedLevelName);
		// Escape leaves Credits and returns to the Hangar within two frames.
		HostInput.PressKey(KeyCode.Escape);
		Frames(2);
		Assert.Equal("Hangar", Application.loadedLevelName);

		// The settings are loaded again because the Hangar was loaded afresh after Credits.
		PrefabFile.LoadIntoScene(SettingsScene);
		Frames(1);
		Press("Tutorial");
		Frames(1);
		Assert.Equal("Tutorial", Application.loadedLevelName);
	}
}
