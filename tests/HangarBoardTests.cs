/*
 * Tests the hangar's holo boards and the promo panel by loading prefab scenes from JSON files into
 * the running game. Board handlers switch their boards on a timer or by button, passing over any
 * board that another handler already shows. The promo appears once the Hangar's loading screen is
 * closed, and stays until its link is opened.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

public class HangarBoardTests : World
{
	/// <summary>
	/// Scene files lie in a Scenes folder beside the test assembly.
	/// </summary>
	static string Scene(string name) { return Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".json"); }

	static bool Shown(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void BoardsSwitchOnTheirTimerOrByHandPassingTheOneShownNextToThem()
	{
		Application.LoadLevel("Hangar");
		Frames(1);
		PrefabFile.LoadIntoScene(Scene("HoloBoards"));
		Frames(1);
		Assert.True(Shown("News") && Shown("Pvp"));

		Wait(2);
		Assert.Equal(2, Array.FindAll(Object.FindObjectsOfType<Image>(), i => i.name == "On" && i.enabled).Length);
		Wait(2.1f);
		Assert.True(Shown("Events"));   // Jobs is the side boards' index

		// the side boards have no timer (switch time 0); a press passes index 2, shown by the other
		GameObject.Find("SideNext").GetComponent<Button>().Press();
		Assert.True(Shown("Shop") && !Shown("Pvp"));
	}

	[Fact]
	public void ABoardPressedWhenTheOtherHandlersShowEveryBoardStaysShown()
	{
		HoloBoardHandler[] handlers = new HoloBoardHandler[2];
		for (int i = 0; i < 2; i++)
		{
			handlers[i] = new GameObject("Boards" + i).AddComponent<HoloBoardHandler>();
			handlers[i].HoloBoardHolder = handlers[i].transform;
			new GameObject("Board" + i).transform.SetParent(handlers[i].transform);
		}
		// With one board per handler there is no other board to pass to, so each press must leave
		// its own board shown.
		Frames(1);
		handlers[0].OnNextButtonPressed();
		handlers[1].OnPrevButtonPressed();
		Assert.True(Shown("Board0") && Shown("Board1"));
	}

	[Fact]
	public void ThePromoShowsInTheHangarUntilItsLinkIsOpened()
	{
		PrefabFile.LoadIntoScene(Scene("FocPromo"));
		Frames(1);
		Assert.False(Object.FindObjectOfType<Canvas>().enabled);
		Wait(3.2f);
		Assert.Equal("Hangar", Application.loadedLevelName);
		Object.FindObjectOfType<LoadingScreenGUI>().CloseButton.Press();
		FoCPromoGUI promo = Object.FindObjectOfType<FoCPromoGUI>();
		Assert.True(promo.GetComponent<Canvas>().enabled);

		GameObject.Find("PromoButton").GetComponent<Button>().Press();
		Frames(1);
		Assert.True(promo == null);

		// Restart keeps the saved state, so a promo whose link was opened must not come back.
		Restart();
		PrefabFile.LoadIntoScene(Scene("FocPromo"));
		Wait(3.2f);
		Assert.Null(Object.FindObjectOfType<FoCPromoGUI>());
	}
}
