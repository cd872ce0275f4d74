/*
 * Native ad network types and the ad info ids for each placement.
 */
using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// None is 0, so an unset field of this type reads as no network.
	/// </summary>
	public enum SCNativeAdType
	{
		eSCNativeAdTypeNone = 0,
		eSCNativeAdTypeFacebook = 1,
		eSCNativeAdTypeInMobi = 2,
		eSCNativeAdTypeMoPub = 3,
	}
	
	/// <summary>
	/// Declaration order is not numeric order. The ids cover every number from 6 to 33 exactly
	/// once; ChefStore3 is 18, after the interstitial ids 10 to 17. The next unused id is therefore
	/// 34.
	/// </summary>
	public enum SCNativeAdInfoIds
	{
		eSCNativeAdInfoIdChefStore1 = 6,
		eSCNativeAdInfoIdChefStore2 = 7,
		eSCNativeAdInfoIdChefStore3 = 18,
		eSCNativeAdInfoIdFoodTruck1 = 8,
		eSCNativeAdInfoIdFoodTruck2 = 9,
		eSCNativeAdInfoIdFoodTruck3 = 19,
		eSCNativeAdInfoIdFoodTruck4 = 20,
		eSCNativeAdInfoIdFoodTruck5 = 21,
		eSCNativeAdInfoIdFoodTruck6 = 22,
		eSCNativeAdInfoIdStarUp1 = 23,
		eSCNativeAdInfoIdStarUp2 = 24,
		eSCNativeAdInfoIdStarUp3 = 25,
		eSCNativeAdInfoIdMenuCard1 = 26,
		eSCNativeAdInfoIdOrderWheel1 = 27,
		eSCNativeAdInfoIdChefCircle1 = 28,
		eSCNativeAdInfoIdChefCircle2 = 29,
		eSCNativeAdInfoIdChefCircle3 = 30,
		eSCNativeAdInfoIdGifts1 = 31,
		eSCNativeAdInfoIdGifts2 = 32,
		eSCNativeAdInfoIdGifts3 = 33,
		eSCNativeAdAsInterstitialOnLaunch = 10,
		eSCNativeAdAsInterstitialAchievementClaim = 11,
		eSCNativeAdAsInterstitialRestaurantReturn = 12,
		eSCNativeAdAsInterstitialNonIAP = 13,
		eSCNativeAdAsInterstitialLevel16to25 = 14,
		eSCNativeAdAsInterstitialLevel26to35 = 15,
		eSCNativeAdAsInterstitialLevel36to45 = 16,
		eSCNativeAdAsInterstitialLevel46Above = 17,
	}
}
