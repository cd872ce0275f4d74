namespace StarChef
{
	/// <summary>
	/// Where a game to sync was found: 1 by the Play Games id, 2 by the Facebook id, as
	/// SCGameSyncManager passes them to GameExists and SyncGame.
	/// </summary>
	public enum SC_GAME_SYNC_TYPE
	{
		GAMECENTER = 1,
		FACEBOOK = 2
	}
}
