namespace StarChef
{
	/// <summary>
	/// Tags of the alerts whose answer SCMainScene.OnAlertFinishWithTag handles: 121 opens the
	/// store for a new version, 123 retries the server time, 125 checks the connection again,
	/// 127 retries after maintenance, 1000 saves and quits.
	/// </summary>
	public enum SC_CALLBACK_TYPE
	{
		SCC_GET_NEW_APP_VERSION = 121,
		SCC_HAS_TIME_DIFFERENCE = 123,
		SCC_NO_INTERNET_DIALOG_FOR_LOCAL_SAVE = 125,
		SCC_UNDER_SERVER_MAINTENANCE = 127,
		EXIT_GAME_WINDOW = 1000
	}
}
