/*
 * Loads the language settings scene from its JSON prefab file and picks the second language. It
 * then checks that the title and job texts, the title's font and the closing of the picker follow
 * that pick, and that the pick is still shown after a restart.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : World
{
	static readonly string SettingsScene = Path.Combine(AppContext.BaseDirectory, "Scenes", "LanguageSettings.json");

	[Fact]
	public void PickingALanguageRelabelsTheScreenAndIsKeptAfterARestart()
	{
		PrefabFile.LoadIntoScene(SettingsScene);
		Frames(2);
		Text title = GameObject.Find("Title").GetComponent<Text>();
		Text job = GameObject.Find("JobText").GetComponent<Text>();
		Assert.Equal("182", title.text);
		Assert.Equal("10 5 69", job.text);

		// the picker's second button is the second language of the list
		GameObject.Find("ClientArea").transform.GetChild(1).GetComponent<Button>().Press();

		Assert.Equal("orosz 182", title.text);
		Assert.Equal("orosz 10 5 orosz 69", job.text);
		Assert.Equal("Font/orosz", title.font.name);
		// GameObject.Find returns null once the picker window is gone or inactive, so a language
		// pick closes it.
		Assert.False(GameObject.Find("LanguageSelection") != null);

		Restart();
		// The scene is loaded again after the restart, so the texts come from the language that
		// was kept and not from a live object.
		PrefabFile.LoadIntoScene(SettingsScene);
		Frames(2);
		Assert.Equal("orosz 182", GameObject.Find("Title").GetComponent<Text>().text);
	}
}
