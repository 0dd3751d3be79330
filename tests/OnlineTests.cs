/*
 * Checks the game's traffic with the test game server: a device report and a checkpoint, the old
 * support form's message, and the hangar's event marker. The first two tests read the log captured
 * by Logged for the requests that were made. The third loads the Hangar before and after ending
 * event 102 on the server.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class OnlineTests : World
{
	static string Scene(string name) { return Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".json"); }


	[Fact]
	public void TheDeviceReportAndACheckpointReachTheServer()
	{
		bool online = false;
		string log = Logged(() =>
		{
			// The handler is attached to the first loaded object's WebConnection right after
			// loading, before any wait.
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
	public void TheOldSupportFormSendsItsMessageWhenItStarts()
	{
		string log = Logged(() =>
		{
			GiftCodeUtils form = new GameObject("giftCodeUtils").AddComponent<GiftCodeUtils>();
			form.email = "pilot@example.org";
			form.message = "Hello";
			// The form sends as it starts, so the fields are set in the same frame the component
			// is added and only a short wait follows.
			Wait(0.2f);
		});

		Assert.Contains("POST /ev_stats/api1.php Service=SUPPORT_MESSAGE", log);
		Assert.Contains("serviceCall:OK", log);
	}

	[Fact]
	public void TheHangarsEventMarkerFollowsTheServersEvents()
	{
		UseScenes("Ships");
		Application.LoadLevel("Hangar");
		Wait(0.2f);
		Assert.True(GameObject.Find("hangarGUI").transform.GetChild("flash").gameObject.activeSelf);   // WinterCup runs

		// After event 102 ends on the server, the reloaded Hangar must switch the marker off even
		// when it starts active.
		GameServer.GameServerHost.EndEvent("102");
		Application.LoadLevel("Hangar");
		Frames(1);
		GameObject flash = GameObject.Find("hangarGUI").transform.GetChild("flash").gameObject;
		flash.SetActive(true);   // as a scene may hold it, before the hangar asks
		Wait(0.2f);
		Assert.False(flash.activeSelf);
	}
}
