using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests : World
{
	static string Scene(string name) { return Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".json"); }

	/// <summary>What the game and the server log while the action runs.</summary>
	static string Logged(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}

	[Fact]
	public void TheDeviceReportAndACheckpointReachTheServer()
	{
		bool online = false;
		string log = Logged(() =>
		{
			PrefabFile.LoadIntoScene(Scene("WebConnectionDebug"))[0].GetComponent<WebConnection>().OnInternetAvailable += () => online = true;
			Wait(0.3f);
			HostInput.PressGUI("CHECKPOINT");
			Wait(0.3f);
		});

		Assert.True(online);
		Assert.Contains("POST /ev_stats/api_1.php Service=DEVICE_INFO", log);
		Assert.Contains("POST /ev_stats/api_1.php Service=CHECKPOINT", log);
		Assert.Contains("WWW returned: OK \n WWW error: ", log);
	}

	[Fact]
	public void ASupportMessageIsSentAndAcknowledged()
	{
		Localization.InitializeLocalization();
		SupportMessageWindowGUI window = PrefabFile.LoadIntoScene(Scene("SupportWindow"))[0].GetComponent<SupportMessageWindowGUI>();
		window.InitializeWindow(null);
		window.EmailInputField.text = "pilot@example.org";
		window.ComplaintInputField.text = "My ship does not turn.";
		GameObject.Find("SendButton").GetComponent<Button>().Press();
		Wait(0.2f);

		PopupGUI popup = UnityEngine.Object.FindObjectOfType<PopupGUI>();
		Assert.Equal("92", popup.MessageText.text);
		popup.OkButton.Press();
		Assert.Equal(1f, window.MainCanvasGroup.alpha);
		Assert.Equal("pilot@example.org", CustomPlayerPrefs.GetString("SupportEmailAddress", ""));

		// the older form sends its message from its own fields when it starts
		string log = Logged(() =>
		{
			GiftCodeUtils form = new GameObject("giftCodeUtils").AddComponent<GiftCodeUtils>();
			form.email = "pilot@example.org";
			form.message = "Hello";
			Wait(0.2f);
		});
		Assert.Contains("POST /ev_stats/api1.php Service=SUPPORT_MESSAGE", log);
		Assert.Contains("serviceCall:OK", log);
	}
}
