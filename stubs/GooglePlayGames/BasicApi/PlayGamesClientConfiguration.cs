// Stand-in for Google Play Games for Unity: GooglePlayGames.BasicApi.PlayGamesClientConfiguration, the settings the
// platform is set up with, made by its Builder.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		readonly bool mEnableSavedGames;

		PlayGamesClientConfiguration(Builder builder)
		{
			mEnableSavedGames = builder.mEnableSavedGames;
		}

		public class Builder
		{
			internal bool mEnableSavedGames;

			public Builder EnableSavedGames()
			{
				mEnableSavedGames = true;
				return this;
			}

			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(this); }
		}
	}
}
