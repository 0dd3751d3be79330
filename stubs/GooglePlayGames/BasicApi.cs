// Stand-in for the Google Play Games plugin's basic API (GooglePlayGames.BasicApi): the client
// configuration and its builder, and the cloud-save client interfaces that the game's copy of the
// plugin's UnsupportedAppStateClient implements. Written from what the game's scripts use.
namespace GooglePlayGames.BasicApi
{
	/// <summary>The platform's configuration; the stand-in keeps no cloud saves, so there is nothing in it to read.</summary>
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames()
			{
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}

	/// <summary>Receives the result of a cloud-save call.</summary>
	public interface OnStateLoadedListener
	{
	}

	/// <summary>A cloud-save client.</summary>
	public interface AppStateClient
	{
		void LoadState(int slot, OnStateLoadedListener listener);

		void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
	}
}
