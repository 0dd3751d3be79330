// Stand-in for the Google Play Games plugin's utilities (GooglePlayGames.OurUtils.Misc): the argument
// check that the game's copy of the plugin's UnsupportedAppStateClient uses.
using System;

namespace GooglePlayGames.OurUtils
{
	public static class Misc
	{
		/// <summary>Returns the value; throws ArgumentNullException for null.</summary>
		public static T CheckNotNull<T>(T value)
		{
			if (value == null) throw new ArgumentNullException();
			return value;
		}
	}
}
