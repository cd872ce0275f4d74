/*
 * Declares enums for the order now scene: primary recipe and crop tabs, seven sub-tabs, fixed
 * control IDs, the order state, and two item maximums.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
    public enum OrderNowPrimaryTab
    {
        eRecipeTab = 0,
        eCropTab    = 1
    }
    public enum OrderNowTabs
    {
        eAppetizerTab,
        eDessertTab,
        eMainCourseTab,
        eBeveragesTab,
        eSubStationTab,
        eCropsTab,
        eTreeBushTab
    }
    public enum OrderNowSceneTags
    {
        eSCOrderNowSceneClose           = 10433, 
        eSCOrderNowSceneFindControl     = 10430,
        eSCOrderNowSceneFreeService     = 10494,
        eSCOrderNowSceneFreeServiceText = 11493
    }
    public enum OrderNowState
    {
        eOrderNowStateNone = 0,
        eOrderNowStatePlaceOrder,
        eOrderNowStateOrderPlaced,
        eOrderNowStateOrderDelivered,
        eOrderNowStateShortBreak,
        eOrderNowStateNormalBreak
    }
    /// <summary>
    /// Holds two count constants, 6 and 7. As enum members, they need a cast to int before use in
    /// arithmetic.
    /// </summary>
    public enum OrderNowSceneCountTags
    {
        eSCOrderNowSceneEvenTabMaxCount = 6,
        eSCOrderNowSceneOddTabMaxCount  = 7
    }
}
