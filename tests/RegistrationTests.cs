/*
 * Fills in the old registration form of a JSON prefab scene and presses Start. It then checks the
 * console for the parsed user id, the button's text and the switch to LevelTest.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

public class RegistrationTests : World
{
	[Fact]
	public void TheOldFormRegistersThePlayerOnline()
	{
		PrefabFile.LoadIntoScene(Path.Combine(AppContext.BaseDirectory, "Scenes", "Registration.json"));
		Frames(1);
		MainMenu form = Object.FindObjectOfType<MainMenu>();
		form.NameInput.text = "Ada";
		form.EMailInput.text = "ada@example.org";
		// Console output goes to a StringWriter and is put back in finally, so a throwing press
		// doesn't leave later tests writing into it.
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			GameObject.Find("StartButton").GetComponent<Button>().Press();
			Frames(3);
		}
		finally { Console.SetOut(console); }

		Assert.Matches(@"Parsed user id: \d+", log.ToString());
		Assert.Equal("Start", form.StartButtonText.text);
		Assert.Equal("LevelTest", Application.loadedLevelName);
	}
}
