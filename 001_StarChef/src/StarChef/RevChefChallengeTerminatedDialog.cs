/*
 * Shows the reward for a terminated chef challenge event and hands it out through a single claim
 * button. SetupScene reads the event id, fills the localized texts, shows the reward count and
 * picks the reward entity through FillRewardImage, which stores mEntityId. OnClaimButtonTapped
 * later uses both mEventId and mEntityId, so setup has to run before the claim button is tapped.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace StarChef
{
    public class RevChefChallengeTerminatedDialog : DialogScene
    {
        public const int ASSET_BUNDLE_ID = 15167;
        public Text mHeaderText;
        public Text mDesc1Text;
        public Text mDesc2Text;
        public Text mCollectRewardText;
        public Text mRewardCount;
        public Text mClaimText;
        public GameObject mChefChallengeAnim;
        public Image mRewardImage;
        public Button mClaimButton;
        /// <summary>
        /// Collectible entity chosen by FillRewardImage; used both for the shown image and for the
        /// collect animation.
        /// </summary>
        uint mEntityId;
        int mEventId;

        // Use this for initialization
        public new void Start()
		{
            // Clearing runtime listeners first leaves one claim handler added here.
            if(mClaimButton != null)
            {
                mClaimButton.onClick.RemoveAllListeners();
                mClaimButton.onClick.AddListener(OnClaimButtonTapped);
            }        
    }

        public override void SetupScene()
        {
            base.SetupScene();
            mEventId = SCRevChefChallengeEventManager.Instance().GetChefChallengeEventId();
            // The count uses the n0 format, so 12500 shows as "+12,500" with the current culture's
            // group separator and no decimals.
            GameObject_Ext.SetText(mHeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("EVNT_TERM_HDR"));            GameObject_Ext.SetText(mDesc1Text, CLocalizationManager.Instance().GetLocalizedStringForKey("EVNT_TERM_PR_DESC"));            GameObject_Ext.SetText(mDesc2Text, CLocalizationManager.Instance().GetLocalizedStringForKey("EVNT_TERM_SR_DESC"));            GameObject_Ext.SetText(mCollectRewardText, CLocalizationManager.Instance().GetLocalizedStringForKey("EVNT_TERM_COLL_TXT"));            GameObject_Ext.SetText(mClaimText, CLocalizationManager.Instance().GetLocalizedStringForKey("CLAIM"));            GameObject_Ext.SetText(mRewardCount, string.Format("+{0:n0}", SCRevChefChallengeConfigManager.Instance().GetTerminationRewardCount(mEventId)));            FillRewardImage(SCRevChefChallengeConfigManager.Instance().GetTerminationRewardType(mEventId));            SkeletonGraphic animation = mChefChallengeAnim.GetComponent<SkeletonGraphic>();            if (animation != null)
            {
                // The Spine skin comes from the event manager; this step is skipped when the
                // animation object has no SkeletonGraphic.
                animation.Skeleton.SetSkin(SCRevChefChallengeEventManager.Instance().GetRewardSkinName());
            }
        }

        public void FillRewardImage(SCChefChallengeTerminationRewardType rewardtype)
        {
            // Maps the reward type to a collectible entity; an unmatched type leaves mEntityId at
            // its previous value, which is zero on a fresh dialog.
            switch (rewardtype)
            {
                case SCChefChallengeTerminationRewardType.eRewardTypeCash:
                    mEntityId = (uint)SCGameEntityId.eSCGameEntityIdCollectibleCash;
                    break;
                case SCChefChallengeTerminationRewardType.eRewardTypeCoin:
                    mEntityId = (uint)SCGameEntityId.eSCGameEntityIdCollectibleCoins;
                    break;
                case SCChefChallengeTerminationRewardType.eRewardTypeGoodie:
                    mEntityId = (uint)SCGameEntityId.eSCGameEntityIdCollectibleGoodies;
                    break;
                default:
                    break;
            }

            SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity(mEntityId);
            // The image path is the folder for the entity's type and subtype, followed by "/" and
            // the entity's image name.
            string imagePath = SCGameEntityManager.Instance.GetImagePath(entity.GetEntityType(), (int)entity.GetEntitySubType());
            imagePath += "/" + entity.GetImageName();
            UIUtilities.FillImage(mRewardImage, imagePath);
        }

        public  void OnClaimButtonTapped()
        {
            SCUserInterfaceScene theScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            Vector3 position = mRewardImage.transform.position;
            // The collect animation starts at the reward image's on-screen position and uses the
            // same count shown in the dialog.
            theScene.ShowCollectiblesCollectingAnimation(position, mEntityId, SCRevChefChallengeConfigManager.Instance().GetTerminationRewardCount(mEventId));
            CloseDialog();
        }
    }
}
