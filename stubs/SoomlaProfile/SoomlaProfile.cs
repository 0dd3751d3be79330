// Stand-in for the economy SDK's social part (Soomla.Profile.SoomlaProfile): its Facebook provider hands
// on to the Facebook stand-in, so logging in succeeds as the local player (player.json), the stored
// profile is that player while logged in, and the contacts are the player's contacts once the
// "user_friends" permission is granted. Likes and invites are recorded in facebook.json and logged, not
// sent; the rating page only logs and reports the rating. Events are raised at once. Written from what
// the game's scripts call.
using System.Collections.Generic;
using System.Linq;
using Facebook;

namespace Soomla.Profile
{
	public static class SoomlaProfile
	{
		public static void Initialize()
		{
			UnityEngine.Debug.Log("Profile: initialised with the Facebook provider; " + (FB.IsLoggedIn ? "logged in" : "not logged in"));
		}

		public static bool IsLoggedIn(Provider provider)
		{
			return FB.IsLoggedIn;
		}

		/// <summary>Logs in with the basic profile permission and raises OnLoginFinished.</summary>
		public static void Login(Provider provider, string payload)
		{
			FB.Login("public_profile", result => ProfileEvents.RaiseLoginFinished(GetStoredUserProfile(provider), payload));
		}

		public static void Logout(Provider provider)
		{
			FB.Logout();
		}

		/// <summary>The logged-in player's profile; null while logged out.</summary>
		public static UserProfile GetStoredUserProfile(Provider provider)
		{
			return FB.IsLoggedIn ? ToProfile(LocalAccount.Read()) : null;
		}

		/// <summary>
		/// Raises OnGetContactsFinished with the player's contacts (none without the "user_friends"
		/// permission); while logged out it only logs.
		/// </summary>
		public static void GetContacts(Provider provider)
		{
			FacebookSession session = FacebookSession.Read();
			if (!session.loggedIn)
			{
				UnityEngine.Debug.LogWarning("Profile: cannot get contacts, not logged in");
				return;
			}
			SocialPageData<UserProfile> page = new SocialPageData<UserProfile> { PageData = new List<UserProfile>() };
			if (session.permissions.Contains("user_friends"))
			{
				page.PageData.AddRange(LocalAccount.Read().contacts.Select(ToProfile));
			}
			UnityEngine.Debug.Log("Profile: " + page.PageData.Count + " contacts");
			ProfileEvents.RaiseGetContactsFinished(provider, page, string.Empty);
		}

		public static void Invite(Provider provider, string inviteMessage, string dialogTitle, string payload, Reward reward)
		{
			Record(session => session.invites, inviteMessage, "invite");
		}

		public static void Like(Provider provider, string pageId, Reward reward)
		{
			Record(session => session.likes, pageId, "like");
		}

		/// <summary>Opens the game's rating page; the stand-in logs it and reports the player's rating.</summary>
		public static void OpenAppRatingPage()
		{
			UnityEngine.Debug.Log("Profile: app rating page opened");
			ProfileEvents.RaiseUserRating();
		}

		static void Record(System.Func<FacebookSession, List<string>> list, string entry, string what)
		{
			FacebookSession session = FacebookSession.Read();
			if (!session.loggedIn)
			{
				UnityEngine.Debug.LogWarning("Profile: not logged in; no " + what + ": " + entry);
				return;
			}
			list(session).Add(entry);
			session.Write();
			UnityEngine.Debug.Log("Profile: " + what + " on Facebook (recorded, not sent): " + entry);
		}

		static UserProfile ToProfile(LocalPerson person)
		{
			return new UserProfile { ProfileId = person.profileId, FirstName = person.firstName, LastName = person.lastName, AvatarLink = person.avatarLink };
		}
	}
}
