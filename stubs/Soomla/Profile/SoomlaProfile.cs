// Stand-in for the social SDK's profile part (Soomla.Profile): the social providers, user profiles, contact
// pages and the profile events. Nobody logs in here, so no profile is stored, and the calls that need a
// logged-in user are logged and do nothing; opening the rating page is logged and reported. Written from
// what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Profile
{
	public enum Provider
	{
		FACEBOOK
	}

	public partial class UserProfile
	{
		public string ProfileId;
		public string FirstName;
		public string LastName;
		public string AvatarLink;
	}

	public class SocialPageData<T>
	{
		public List<T> PageData = new List<T>();
	}

	public static partial class ProfileEvents
	{
		public static event Action<Provider, SocialPageData<UserProfile>, string> OnGetContactsFinished;
		public static event Action OnUserRatingEvent;

		internal static void UserRating()
		{
			if (OnUserRatingEvent != null) OnUserRatingEvent();
		}
	}

	public static partial class SoomlaProfile
	{
		public static bool IsLoggedIn(Provider provider)
		{
			return false;
		}

		/// <summary>The profile stored when the user logged in with the provider; null while nobody has.</summary>
		public static UserProfile GetStoredUserProfile(Provider provider)
		{
			return null;
		}

		public static void GetContacts(Provider provider)
		{
			Debug.Log("SoomlaProfile.GetContacts " + provider + ": not logged in");
		}

		public static void Invite(Provider provider, string inviteMessage, string dialogTitle, string payload, object reward)
		{
			Debug.Log("SoomlaProfile.Invite " + provider + ": not logged in");
		}

		public static void Like(Provider provider, string pageId, object reward)
		{
			Debug.Log("SoomlaProfile.Like " + provider + " " + pageId + ": not logged in");
		}

		public static void OpenAppRatingPage()
		{
			Debug.Log("SoomlaProfile.OpenAppRatingPage");
			ProfileEvents.UserRating();
		}
	}
}
