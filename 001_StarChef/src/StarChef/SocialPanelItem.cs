/*
 * Holds the UI references for one friend or gift entry in a horizontally scrolling social list. It
 * forwards profile requests to the PlayerInfoLoader on its profile image. The static
 * UpdateSocialPanels walks the list's children and works out which columns are in view from the
 * scroll position and grid cell size. In-view items load full player info; the others load only
 * default info.
 */
using UnityEngine;
using UnityEngine.UI;


namespace StarChef
{
    public class SocialPanelItem : ListItem
    {
        /// <summary>
        /// UpdateSocialPanels reads the y component as the item's column in the grid.
        /// </summary>
        public Vector2 m_Index;
        public int m_InfoIndex;

        public SCFriendInfo m_FriendInfo;
        public SCFriendRequestAndGiftInfo m_FriendRequestAndGiftInfo;

        public LTDescr mTweenId;

        public GameObject mRotatingItem;
        public GameObject mSceneObj;

        public Image mProfilePane;
        public Image mProfileImage;
        public Image mStar;
        public Image mLevelPanel;

        public Image mNewImage;
        public Image mDoneImage;
        public Image mGiftImage;
        public Image mHelpRequestBg;

        public Button mPanelControl;
        public Button mSendGiftControl;

        public Text mHelpStatusBtnText;

        public Image mGiftStatusIcon;

        public Button mCollectGiftControl;
        public GameObject mCollectGiftControlPanel;
        public Image mCollectGiftControlRecipeOrIngredientItem;
        public GameObject mCollectGiftControlCashItem;
        public GameObject mCollectGiftControlCoinItem;
        public GameObject mCollectGiftControlGoodyItem;
        public GameObject mCollectGiftControlChefHatItem;
        public GameObject mCollectGiftControlThankIcon;
        public GameObject mCollectGiftControlRibbonIcon;
        public GameObject mCollectGiftControlItemCountBg;
        public Text mCollectGiftControlItemCountText;

        public Text mProfileName;
        public Text mProfileRank;
        public Text mProfileLevel;

        public GameObject mHelpIconHolder;
        public GameObject mHelpIcon;

        public GameObject mNativeAdIcon;
        public Text mAdSponsoredText;

        public GameObject mRecentAdmirerNamePos;

        /// <summary>
        /// SetPlayerInfo, LoadPlayerInfo and SetDefaultInfo each do nothing when mProfileImage has
        /// no PlayerInfoLoader.
        /// </summary>
        public void SetPlayerInfo(string inUniqueId, string inFBId, string inGCId, string inRestaurantName)
        {
            PlayerInfoLoader playerInfoLoader = mProfileImage.GetComponent<PlayerInfoLoader>();

            if (playerInfoLoader != null)
            {
                playerInfoLoader.SetPlayerInfo(inUniqueId, inFBId, inGCId, inRestaurantName);
            }
        }

        public void LoadPlayerInfo(
            bool inLoadFBInfo,
            bool inLoadGCInfo,
            bool inLoadDefaultInfo,
            bool inLoadImmediately,
            bool inShouldRequestInfos)
        {
            PlayerInfoLoader playerInfoLoader = mProfileImage.GetComponent<PlayerInfoLoader>();

            if (playerInfoLoader != null)
            {
                playerInfoLoader.LoadPlayerInfo(inLoadFBInfo, inLoadGCInfo, inLoadDefaultInfo, inLoadImmediately, inShouldRequestInfos);
            }
        }

        public void SetDefaultInfo()
        {
            PlayerInfoLoader playerInfoLoader = mProfileImage.GetComponent<PlayerInfoLoader>();

            if (playerInfoLoader != null)
            {
                playerInfoLoader.SetDefaultInfo();
            }
        }

        public static void UpdateSocialPanels(ScrollRect inScrollRect)
        {
            GridLayoutGroup grid = inScrollRect.content.GetComponent<GridLayoutGroup>();

            // Counts the columns that fit in the view, rounded up. A sizeDelta width of 900, with
            // cells of 200 and spacing of 25, gives ceil(900 / 225) = 4.
            int visibleItemCount = (int)Mathf.Ceil(inScrollRect.GetComponent<RectTransform>().sizeDelta.x / (grid.cellSize.x + grid.spacing.x));

            // Finds the first column in view, minus one as a margin. A content x of -450 gives
            // |floor(-2)| - 1 = 1, so with 4 visible columns the check below covers columns 1 to 5
            // inclusive. At x = 0 the start is -1.
            int startIndex = (int)Mathf.Abs(Mathf.Floor(inScrollRect.content.localPosition.x / (grid.cellSize.x + grid.spacing.x))) - 1;

            int lastIndex = startIndex + visibleItemCount;

            for (int i = 0; i < inScrollRect.content.transform.childCount; ++i)
            {
                GameObject item = inScrollRect.content.transform.GetChild(i).gameObject;

                SocialPanelItem socialPanelItem = item.GetComponent<SocialPanelItem>();

                if (socialPanelItem != null)
                {
                    // Both branches activate the scene object. In-view items may load FB, GC and
                    // default info and send requests; the others load only default info, with no
                    // requests.
                    if (startIndex <= socialPanelItem.m_Index.y && socialPanelItem.m_Index.y <= lastIndex)
                    {
                        // Enable visible items
                        socialPanelItem.mSceneObj.SetActive(true);

                        socialPanelItem.LoadPlayerInfo(true, true, true, true, true);
                    }
                    else
                    {
                        socialPanelItem.mSceneObj.SetActive(true);

                        socialPanelItem.LoadPlayerInfo(false, false, true, true, false);
                    }
                }
            }
        }
    }
}
