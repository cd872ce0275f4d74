/*
 * Store tabs are numbered 0 to 6, pack types have None as 0, and player tiers rank from
 * non-monetizer (0) to superwhale (4) by in-app purchase.
 */
using UnityEngine;

namespace StarChef
{	
	public enum SCInAppTabNames
	{
		eSCInAppTabCash = 0,
		eSCInAppTabCoins,
		eSCInAppTabTrade,
		eSCInAppTabChefHats,
		eSCInAppTabOfferPacks,
		eSCInAppTabStarterPack,
		eSCInAppTabComboOfferPack,
	};
	
	public enum SCIAPPackType
	{
		eSCIAPPackTypeNone = 0,
		eSCIAPPackTypeCash,
		eSCIAPPackTypeCoins,
		eSCIAPPackTypeOffer,
		eSCIAPPackTypePersonal,
		eSCIAPPackTypeGeneralOff,
		eSCIAPPackTypeStarter,
		eSCIAPPackTypeBooster,
		eSCIAPPackTypeComboOffer,
		eSCIAPPackTypePILSubscription,
	};
	
	public enum SCPlayerTypeBasedOnIAP
	{
		eSCPlayerNonMonetizer = 0,
		eSCPlayerMinow,
		eSCPlayerDolphin,
		eSCPlayerWhale,
		eSCPlayerSuperwhale,
	};
}
