using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    /// <summary>
    /// The back face of an academy or workshop list item: the benefit of the next level and the
    /// upgrade or hire button, set from the item's prefab.
    /// </summary>
    [System.Serializable]
    public class TraineeLevelUpgradeInfo
    {
        /// <summary>
        /// One benefit line: its icon, the current benefit and what training adds.
        /// </summary>
        [System.Serializable]
        public class BenifitInfo
        {
            public GameObject mBenifitInfoHolder;
            public Image mBenifitTypeImg;
            public Text mCurrentBenifitTxt;
            public Text mTrainingBenifitTxt;
        }

        public Image mTraineeImg;
        public Text mTraineeNameTxt;
        public Text mTrainToLevelTxt;
        public BenifitInfo m1stLevelBenifitInfo;
        public BenifitInfo mAbove1stLevelBenifitInfo;
        public Text mUpgradeBenifitTxt;
        public Text mBonusTxt;
        public Text mIsBusyTxt;
        public Text mUpgradeEligiblityTxt;
        public Text mRequiredUpgradeTimeTxt;
        public GameObject mOfferRequiredUpgradeTimePosHolder;
        public Text mOfferOriginalTimeTxt;
        public RectTransform mOfferStrikeImgTrans;
        public GameObject mUpgradeBtn;
        public Text mAmtToUpgradeBtnTxt;
        public Image mUpgradeCurrencyImg;
        public Image mChefHatImg;
        public GameObject mHireBtn;
        public Text mHireBtnTxt;

        // Read at start, to put the moved time text back.
        public Vector3 mRequiredUpgradeTimeOriginalPos;
    }
}
