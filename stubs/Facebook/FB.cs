// Stand-in for the social network's SDK (Facebook: FB, FBResult, HttpMethod): nobody is logged in here,
// so a login request and graph calls answer with an error, and a feed post is logged, not sent. Written
// from what the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}

	public delegate void FacebookDelegate(FBResult result);

	public class FBResult
	{
		public string Text { get; private set; }
		public string Error { get; private set; }

		internal FBResult(string text, string error)
		{
			Text = text;
			Error = error;
		}
	}

	public static class FB
	{
		public static bool IsLoggedIn { get { return false; } }

		public static void Login(string scope, FacebookDelegate callback)
		{
			Debug.Log("FB.Login (" + scope + "): no account to log in with");
			if (callback != null) callback(new FBResult(string.Empty, "login not available"));
		}

		public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
		{
			Debug.Log("FB.API " + method + " " + query + ": not logged in");
			if (callback != null) callback(new FBResult(string.Empty, "not logged in"));
		}

		public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
			string picture, string mediaSource, string actionName, string actionLink, string reference,
			Dictionary<string, string[]> properties, FacebookDelegate callback)
		{
			Debug.Log("FB.Feed: " + linkName + " / " + linkCaption + " / " + linkDescription);
			if (callback != null) callback(new FBResult(string.Empty, IsLoggedIn ? null : "not logged in"));
		}
	}
}
