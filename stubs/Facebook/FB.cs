// Stand-in for the Facebook SDK (FB, FBResult, FacebookDelegate, HttpMethod): logging in succeeds as the
// local player (LocalAccount, player.json) and grants the permissions asked for; Graph queries are
// answered from that player and their contacts; feed posts are recorded and logged, not sent. The
// session (logged in, granted permissions) and the records (posts, and the likes and invites made
// through Soomla Profile) are kept in facebook.json in the data folder. Callbacks are called at once.
// Written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Facebook
{
	public enum HttpMethod
	{
		GET
	}

	public delegate void FacebookDelegate(FBResult result);

	/// <summary>A reply: Text holds the JSON answer, Error the error message (null on success).</summary>
	public class FBResult
	{
		internal FBResult(string text, string error)
		{
			Text = text;
			Error = error;
		}

		public string Text { get; private set; }

		public string Error { get; private set; }
	}

	public static class FB
	{
		public static bool IsLoggedIn
		{
			get { return FacebookSession.Read().loggedIn; }
		}

		/// <summary>Logs in as the local player and grants the comma-separated permissions of scope.</summary>
		public static void Login(string scope, FacebookDelegate callback)
		{
			FacebookSession session = FacebookSession.Read();
			session.loggedIn = true;
			foreach (string permission in ("public_profile," + scope).Split(',').Select(p => p.Trim()).Where(p => p.Length > 0))
			{
				if (!session.permissions.Contains(permission))
				{
					session.permissions.Add(permission);
				}
			}
			session.Write();
			LocalAccount player = LocalAccount.Read();
			UnityEngine.Debug.Log("Facebook: logged in as " + player.FullName + " (" + player.profileId + "), permissions " + string.Join(",", session.permissions));
			if (callback != null)
			{
				callback(new FBResult(JsonSerializer.Serialize(new { is_logged_in = true, user_id = player.profileId, granted_scopes = string.Join(",", session.permissions) }), null));
			}
		}

		internal static void Logout()
		{
			FacebookSession session = FacebookSession.Read();
			session.loggedIn = false;
			session.permissions.Clear();
			session.Write();
			UnityEngine.Debug.Log("Facebook: logged out");
		}

		/// <summary>
		/// Answers a Graph query: "me/permissions" (the granted permissions), "me" or "/{id}" (the player or
		/// one of their contacts). Anything else, or any query while logged out, answers an error.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
		{
			FacebookSession session = FacebookSession.Read();
			string path = query.Split('?')[0].Trim('/');
			FBResult result;
			if (!session.loggedIn)
			{
				result = new FBResult(null, "not logged in");
			}
			else if (path == "me/permissions")
			{
				result = new FBResult(JsonSerializer.Serialize(new { data = session.permissions.Select(p => new { permission = p, status = "granted" }) }), null);
			}
			else
			{
				LocalAccount account = LocalAccount.Read();
				LocalPerson person = path == "me" ? account : account.Find(path);
				result = person == null
					? new FBResult(null, "unknown object " + path)
					: new FBResult(JsonSerializer.Serialize(new { name = person.FullName, id = person.profileId, first_name = person.firstName, last_name = person.lastName }), null);
			}
			UnityEngine.Debug.Log("Facebook: " + method + " " + query + " -> " + (result.Error ?? result.Text));
			if (callback != null)
			{
				callback(result);
			}
		}

		/// <summary>Posts to the player's feed: records the arguments given (not empty) and logs them.</summary>
		public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
			string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
		{
			FacebookSession session = FacebookSession.Read();
			if (!session.loggedIn)
			{
				UnityEngine.Debug.LogWarning("Facebook: feed post refused, not logged in");
				if (callback != null) callback(new FBResult(null, "not logged in"));
				return;
			}
			Dictionary<string, string> post = new Dictionary<string, string>
			{
				{ "toId", toId }, { "link", link }, { "linkName", linkName }, { "linkCaption", linkCaption },
				{ "linkDescription", linkDescription }, { "picture", picture }, { "mediaSource", mediaSource },
				{ "actionName", actionName }, { "actionLink", actionLink }, { "reference", reference },
			}.Where(a => !string.IsNullOrEmpty(a.Value)).ToDictionary(a => a.Key, a => a.Value);
			session.posts.Add(post);
			session.Write();
			UnityEngine.Debug.Log("Facebook: posted to the feed (recorded, not sent): " + string.Join(", ", post.Select(a => a.Key + "=" + a.Value)));
			if (callback != null)
			{
				callback(new FBResult(JsonSerializer.Serialize(new { id = LocalAccount.Read().profileId + "_" + session.posts.Count }), null));
			}
		}
	}

	/// <summary>facebook.json: the session and what was posted, liked and sent as invites.</summary>
	internal sealed class FacebookSession
	{
		internal const string FileName = "facebook.json";

		public bool loggedIn { get; set; }
		public List<string> permissions { get; set; } = new List<string>();
		public List<Dictionary<string, string>> posts { get; set; } = new List<Dictionary<string, string>>();
		public List<string> likes { get; set; } = new List<string>();
		public List<string> invites { get; set; } = new List<string>();

		static string FilePath
		{
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, FileName); }
		}

		internal static FacebookSession Read()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<FacebookSession>(File.ReadAllText(FilePath)) : new FacebookSession();
		}

		internal void Write()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}
