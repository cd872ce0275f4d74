using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    /// <summary>
    /// The front face of an academy or workshop list item: the trainee, what training costs and
    /// the speed-up, set from the item's prefab.
    /// </summary>
    [System.Serializable]
    public class TraineeLevelInfo
    {
        public Image mTraineeImg;
        public Text mTraineeNameTxt;
        public Text mTrainToLevelTxt;
        public Text mTrainingCompletedTxt;
        public Text mFreeSpeedUpTxt;
        public Text mTutFreeTxt;
        public GameObject mProfilePicAnimGO;
        public GameObject mBadgesHolderGO;
        public GameObject[] mBadgeMedals;
        public GameObject mReadyToTrainHolder;
        public Text mCoinsTxt;
        public Image mCurrencyImg;
        public GameObject mOfferDetailHolder;
        public GameObject mOfferDetailCoinsPosHolder;
        public Text mOfferOriginalCoinsTxt;
        public Image mOfferCurrencyImg;
        public RectTransform mOfferStrikeImgTrans;
        public GameObject mSpeedUpToTrainHolder;
        public Text mRemTimeTxt;
        public Button mSpeedUpBtn;
        public Text mSpeedUpCashTxt;

        // Positions read at start, to put the moved pieces back.
        public Vector3 mReadyToTrainHolderOriginalPos;
        public Vector3 mTraineeImgOriginalPos;
    }
}
