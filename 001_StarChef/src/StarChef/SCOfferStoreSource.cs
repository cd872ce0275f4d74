namespace StarChef
{
	/// <summary>
	/// Where an offer pack came from. Packs sent by a SegTar campaign carry 1 with the campaign's
	/// message id as their source id, which a purchase reports back as converted.
	/// </summary>
	public enum SCOfferStoreSource
	{
		eFTUE = 1
	}
}
