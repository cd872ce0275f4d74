namespace StarChef
{
	/// <summary>
	/// Tags of views that DialogScene treats apart: the order mystery dialog does not pause the map.
	/// </summary>
	public enum SCViewTags
	{
		DialogOrderMystery = 5203
	}
}
