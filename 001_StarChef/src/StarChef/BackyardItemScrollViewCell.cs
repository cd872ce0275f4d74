/*
 * Holds the widgets of one backyard item cell in a selectable scroll view and remembers the index
 * given by SetItemIndex, so that a buy tap is reported to the delegate with that index.
 */
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class BackyardItemScrollViewCell : SelectableView
    {
        public Button mItemBgButton;
        public Button mItemBgSpecialButton;
        public GameObject mItemElements;
        public GameObject mItemGoodiesImage;
        public Image mItemImage;
        public GameObject mItemCoinImage;
        public Button mItemBuy;
        public Text mItemName;
        public Text mItemSoilLimit;
        public Text mItemSoilMaxLimit;
        public Text mItemGoodiesCount;
        public Text mItemBuyText;
        public Text mItemCoinsCount;
        public GameObject mItemNewIcon;
        public Text mItemUnlock;
        public Text mItemCount;
        public GameObject mCountHolder;
        public GameObject mItemSteamTable;

        public Text mItemCountCenter;
        public GameObject mItemSteamTableCenter;
        public GameObject mCountHolderCenter;

        public GameObject mMaxLimitRecahed;

        public bool mIsShowingMaxLimitText;

        private int mItemIndex;

        public BackyardItemScrollViewCell()
        {

        }

        public void Awake()
        {
            // Starts with the max-limit marker hidden and fills the NEW label with its localized
            // text.
            mMaxLimitRecahed.SetActive(false);
            GameObject_Ext.SetText (mItemNewIcon.GetComponent<Text>(), CLocalizationManager.Instance().GetLocalizedStringForKey("NEW"));
        }
        
        public int GetItemIndex()
        {
            return mItemIndex;
        }

        public void SetItemIndex(int inIndex)
        {
            mItemIndex = inIndex;
        }

        /// <summary>
        /// Reports this cell and its stored index to the delegate inherited from SelectableView;
        /// SetItemIndex must run first, otherwise index 0 is sent.
        /// </summary>
        public void OnBuyButtonClick()
        {
            mDelegate.SelectedObject(this, mItemIndex);
        }
    }

}
