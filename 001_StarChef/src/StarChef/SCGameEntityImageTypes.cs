namespace StarChef
{
	/// <summary>
	/// Which of an entity's images to take: the outer look first, then the resource (preview) image.
	/// </summary>
	public enum SCGameEntityImageTypes
	{
		eSCGameEntityImageOuter = 0,
		eSCGameEntityImageResource = 1
	}
}
