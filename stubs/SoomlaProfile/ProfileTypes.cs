// Stand-in for the economy SDK's social types (Soomla.Profile): the providers, a user's profile, a page
// of social data and the profile events, with the members the game's scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Profile
{
	public enum Provider
	{
		FACEBOOK
	}

	public class UserProfile
	{
		public string ProfileId;
		public string FirstName;
		public string LastName;
		public string AvatarLink;
	}

	public class SocialPageData<T>
	{
		public List<T> PageData;
	}

	/// <summary>Static events raised by SoomlaProfile; handlers are dropped when the world is emptied (a new run).</summary>
	public static class ProfileEvents
	{
		/// <summary>Login finished: (the player's profile, payload).</summary>
		public static event Action<UserProfile, string> OnLoginFinished;

		/// <summary>Contacts fetched: (provider, the contacts, payload).</summary>
		public static event Action<Provider, SocialPageData<UserProfile>, string> OnGetContactsFinished;

		/// <summary>The player rated the game.</summary>
		public static event Action OnUserRatingEvent;

		static ProfileEvents()
		{
			EngineLoop.Resetting += () =>
			{
				OnLoginFinished = null;
				OnGetContactsFinished = null;
				OnUserRatingEvent = null;
			};
		}

		internal static void RaiseLoginFinished(UserProfile profile, string payload)
		{
			Action<UserProfile, string> handlers = OnLoginFinished;
			if (handlers != null) handlers(profile, payload);
		}

		internal static void RaiseGetContactsFinished(Provider provider, SocialPageData<UserProfile> page, string payload)
		{
			Action<Provider, SocialPageData<UserProfile>, string> handlers = OnGetContactsFinished;
			if (handlers != null) handlers(provider, page, payload);
		}

		internal static void RaiseUserRating()
		{
			Action handlers = OnUserRatingEvent;
			if (handlers != null) handlers();
		}
	}
}
