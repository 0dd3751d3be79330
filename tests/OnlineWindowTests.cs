/*
 * Exercises the online windows built from JSON prefab scenes: the news browser, gift code
 * redeeming, support messages and the newsletter sign-up. Each test loads its scene through
 * LoadScene and opens the window with a button. It waits for the game server's answer, then checks
 * the window's state and the PopupGUI that reports the result. GameServer.GameServerHost is
 * changed in place to test an empty news list and a stopped server.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class OnlineWindowTests : World
{
	static void LoadScene(string name) { PrefabFile.LoadIntoScene(Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".json")); }

	/// <summary>
	/// Unlike the other test classes' Press helpers, this one waits no frame, so callers add Frames
	/// or Wait themselves.
	/// </summary>
	static void Press(string button) { GameObject.Find(button).GetComponent<Button>().Press(); }

	[Fact]
	public void TheNewsLoadAndBrowse()
	{
		LoadScene("News");
		Frames(1);
		Press("NewsButton");
		Wait(0.2f);
		Text text = GameObject.Find("newsDisplayWindow/Holder").GetComponentInChildren<Text>();
		Assert.StartsWith("2026-12-01 Winter update\nNew ships", text.text);
		Assert.Equal(Color.white, GameObject.Find("newsDisplayWindow/Holder").GetComponentInChildren<RawImage>().color);

		Press("NextButton");
		// Next stays disabled while the next item loads. It is enabled again once that item is
		// shown, with the old one removed so the holder keeps one child.
		Assert.False(GameObject.Find("NextButton").GetComponent<Button>().interactable);
		Wait(1f);
		text = GameObject.Find("newsDisplayWindow/Holder").GetComponentInChildren<Text>();
		Assert.StartsWith("2026-11-15 Events are here\n", text.text);
		Assert.Equal(1, GameObject.Find("newsDisplayWindow/Holder").transform.childCount);
		Assert.True(GameObject.Find("NextButton").GetComponent<Button>().interactable);

		Press("CloseButton");
		Frames(1);
		Assert.Null(GameObject.Find("newsDisplayWindow"));
	}

	[Fact]
	public void WithNoNewsTheWindowOpensEmptyWithoutBrowsing()
	{
		// The server's news is cleared before the scene loads, so the window starts with an empty
		// list.
		GameServer.GameServerHost.Data.News.Clear();
		LoadScene("News");
		Frames(1);
		string log = Logged(() =>
		{
			Press("NewsButton");
			Wait(0.2f);
			Press("NextButton");
			Wait(0.5f);
		});
		// Pressing Next on an empty list must not log any exception.
		Assert.DoesNotContain("Exception", log);
		Assert.Equal(0, GameObject.Find("newsDisplayWindow/Holder").transform.childCount);
	}

	[Fact]
	public void AGiftCodeIsRefused()
	{
		LoadScene("CodeRedeem");
		Frames(1);
		Press("CodeRedeemButton");
		Wait(0.2f);
		Assert.Null(Object.FindObjectOfType<PopupGUI>());   // the game is up to date: no update prompt

		CodeRedeemWindowGUI window = Object.FindObjectOfType<CodeRedeemWindowGUI>();
		// A nine-character code keeps Send disabled, and ten characters enable it. The handler is
		// called by hand with the same value the field holds.
		window.OnInputFieldValueChanged("ABCDE1234");
		Assert.False(window.SendButton.interactable);
		window.CodeInputField.text = "ABCDE12345";
		window.OnInputFieldValueChanged("ABCDE12345");
		window.SendButton.Press();
		// Sending hides the main panel until the answer arrives. Closing the refusal popup shows
		// it again at full opacity.
		Assert.False(window.MainHolder.gameObject.activeSelf);
		Wait(0.2f);

		PopupGUI refused = Object.FindObjectOfType<PopupGUI>();
		Assert.Equal("91", refused.MessageText.text);
		refused.OkButton.Press();
		Assert.True(window.MainHolder.gameObject.activeSelf);
		Assert.Equal(1f, window.MainCanvasGroup.alpha);
	}

	[Fact]
	public void AFailedRedeemCallGivesTheWindowBack()
	{
		LoadScene("CodeRedeem");
		Frames(1);
		Press("CodeRedeemButton");
		Wait(0.2f);
		CodeRedeemWindowGUI window = Object.FindObjectOfType<CodeRedeemWindowGUI>();
		window.CodeInputField.text = "ABCDE12345";
		window.OnInputFieldValueChanged("ABCDE12345");

		// With the server stopped the redeem call fails. Afterwards the main panel is shown again
		// and the secondary one stays hidden.
		GameServer.GameServerHost.Stop();
		window.SendButton.Press();
		Wait(0.2f);

		Assert.True(window.MainHolder.gameObject.activeSelf);
		Assert.False(window.SecondaryHolder.gameObject.activeSelf);
	}

	[Fact]
	public void ASupportMessageIsSentAndAcknowledged()
	{
		LoadScene("CodeRedeem");
		Frames(1);
		Press("CodeRedeemButton");
		Wait(0.2f);
		Press("SupportButton");
		SupportMessageWindowGUI support = Object.FindObjectOfType<SupportMessageWindowGUI>();
		support.EmailInputField.text = "pilot@example.org";
		support.ComplaintInputField.text = "My ship does not turn.";
		Press("SupportSendButton");
		Wait(0.2f);

		PopupGUI thanks = Object.FindObjectOfType<PopupGUI>();
		Assert.Equal("92", thanks.MessageText.text);
		thanks.OkButton.Press();
		Press("BackButton");
		Frames(1);
		// Compared with == because Unity's operator reports a destroyed component as null while
		// the C# reference remains.
		Assert.True(support == null);
		Assert.Equal(1f, Object.FindObjectOfType<CodeRedeemWindowGUI>().MainCanvasGroup.alpha);
		Assert.Equal("pilot@example.org", CustomPlayerPrefs.GetString("SupportEmailAddress", ""));
	}

	[Fact]
	public void TheNewsletterSignUpGivesFiftyCrystalsOnce()
	{
		Soomla.Store.SoomlaStore.Initialize(new EVShopAssets());
		LoadScene("Social");
		Frames(1);
		SocialRequestWindowGUI window = Object.FindObjectOfType<SocialRequestWindowGUI>();
		int crystals = Soomla.Store.StoreInventory.GetItemBalance("currency_crystal");
		// Signs up twice in a row: the first time earns the reward and the second is told it is
		// already subscribed, so the balance rises by 50 only once.
		for (int signUp = 0; signUp < 2; signUp++)
		{
			window.GetComponent<Canvas>().enabled = true;   // as the Hangar shows it after a job with all stars
			Press("NewsletterButton");
			window.EmailInput.text = "pilot@example.org";
			window.OnInputFieldValueChanged(window.EmailInput.text);
			Press("SubscribeButton");
			Wait(0.2f);
			// A sign-up hides the window's canvas but leaves MainPanel active, ready for the next
			// opening.
			Assert.False(window.GetComponent<Canvas>().enabled);
			Assert.True(window.MainPanel.gameObject.activeSelf);
			PopupGUI popup = Object.FindObjectOfType<PopupGUI>();
			Assert.Equal(signUp == 0 ? "Thank you for subscribing. As a reward we give you 50 crystals." : "You are already subscribed.", popup.MessageText.text);
			popup.OkButton.Press();
			Frames(1);
		}
		Assert.Equal(crystals + 50, Soomla.Store.StoreInventory.GetItemBalance("currency_crystal"));
	}
}
