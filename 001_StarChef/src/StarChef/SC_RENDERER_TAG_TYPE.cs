namespace StarChef
{
	/// <summary>
	/// Tags of whole-screen render elements; the first-play animation marks its element as a
	/// loading screen. The value lies apart from the tags of the game's controls.
	/// </summary>
	public enum SC_RENDERER_TAG_TYPE
	{
		SC_RENDERER_TAG_LOADING_SCREEN	= 90001,
	}
}
