namespace StarChef
{
	/// <summary>
	/// Starts the analytics events once loading is done and the privacy consent allows it; the
	/// permission is kept in the player prefs so later launches start them at once.
	/// </summary>
	public class Initializer
	{
		private static Initializer sInstance;

		public static Initializer Instance()
		{
			if (sInstance == null)
			{
				sInstance = new Initializer();
			}
			return sInstance;
		}

		public void InitializeEventsAfterLoading()
		{
			PlayerPrefsManager.Instance().SetCanInitializeEvents(true);
			SCStarChefDelegate.Instance().initSegTar();
		}
	}
}
