namespace StarChef
{
	/// <summary>
	/// Where an offer pack came from. Packs sent by a SegTar campaign carry 4 (the interface's SEGTAR_OFFER_SOURCE)
	/// with the campaign's message id as their source id, which a purchase reports back as converted.
	/// </summary>
	public enum SCOfferStoreSource
	{
		eFTUE = 4
	}
}
