namespace StarChef
{
	/// <summary>
	/// Tags of the game screen's own controls that the tutorials highlight; the same numbers are
	/// passed as they stand where the highlights are added.
	/// </summary>
	public enum UserInterfaceIDs
	{
		NEWS_LETTER_BUTTON			= 2005,
		SOCIAL_NONIDLE_ANIM_CONTROL	= 4717,
		SOCIAL_BUTTON				= 5649,
		STORE_SWIPE_ELEMENT			= 51011,
	}
}
