/*
 * Offer reward kinds and offer sources. The sources 1, 2 and 4 are separate bits, and All (-1) has
 * every bit set.
 */
namespace StarChef
{
	public enum SCOfferRewardType
	{
		eSCOfferRewardTypeCash = 1,
		eSCOfferRewardTypeCoins = 2,
		eSCOfferRewardTypeGoodies = 3,
	}
	
	public enum SCOfferSourceType
	{
		eSCOfferSourceNone = 0,
		eSCOfferSourceServer = 1,
		eSCOfferSourceGME = 2,
		eSCOfferSourceSEGTAR = 4,
		eSCOfferSourceAll = -1,
	}
}
