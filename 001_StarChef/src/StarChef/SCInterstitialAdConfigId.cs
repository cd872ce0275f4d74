/*
 * Ad placement config ids start at 1, so the default value 0 is not a named id.
 */
using UnityEngine;

namespace StarChef
{
	public enum SCInterstitialAdConfigId
	{
		eSCInterstitialAdConfigIdDailyBonus = 1,
		eSCInterstitialAdConfigIdIAP = 2,
		eSCInterstitialAdConfigIdSingerStage = 3,
		eSCInterstitialAdConfigIdWineCounter = 4,
		eSCInterstitialAdConfigIdRestaurantReturn = 5,
		eSCInterstitialAdConfigIdGiftBoxClaim = 6,
	}
}
