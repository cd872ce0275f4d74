using UnityEngine;
using StarChef;
#if UNITY_IOS || UNITY_ANDROID
using Facebook.Unity;
#endif
using UnityEngine.UI;

namespace StarChef {
    public enum eSCVideo {
        eSCVideoAdNone = 0,
        eSCVideoAdVungle,
        eSCVideoAdSuperSonic = 4,
        eSCVideoAdFB = 5,
		eSCVideoAdAdMob = 6
    }

    public enum eSCInterstitialAd {
        eSCInterstitialAdNone = 0,
        eSCInterstitialAdChartboost,
        eSCInterstitialAdFacebook,
		eSCInterstitialAdTapjoy
    }

    public enum eSCFBOGStory {
        eSCFBOGStoryAddDishID = 1,
        eSCFBOGStoryBecomeHeadChefID = 2,
        eSCFBOGStoryBecomeSousChefID = 3,
        eSCFBOGStoryBecomeStarChefID = 4,
        eSCFBOGStoryBecomeStationChefID = 5,
        eSCFBOGStoryBecomeExecutiveChefID = 6,
        eSCFBOGStoryDiscoverRecipeID = 7,
        eSCFBOGStoryExploreCuisineID = 8,
        eSCFBOGStoryUnlockDecorID = 9,
        eSCFBOGStoryUnlockApplianceID = 10,
        eSCFBOGStoryReachLevelID = 11
    };

    public enum eSCPoolPartyGuestHappinessBubbleType {
        eSCPoolPartyGuestHappinessBubbleTypeNone = 0,
        eSCPoolPartyGuestHappinessBubbleTypeMusic,
        eSCPoolPartyGuestHappinessBubbleTypePlay
    }
}
