// Stand-in for Google Play Games for Unity: GooglePlayGames.BasicApi.PlayGamesClientConfiguration, the settings the
// platform is set up with, made by its Builder. There is no Play Games service here to use them, so none is kept.
namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames()
			{
				return this;
			}

			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}
