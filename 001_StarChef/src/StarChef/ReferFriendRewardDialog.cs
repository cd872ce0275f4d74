/*
 * Presents and pays out a referral reward: either a welcome reward for a newly installed player or
 * a reward for referring others. mRewardType chooses between the two and must be set, for example
 * through SetRewardType, before SetupScene. The currency (cash, coins or goodies) comes separately
 * from SCReferralLinkManager's mReferRewardType. SetupScene hides the close button, picks the icon
 * and fills the header, description and amount from the manager. Collecting runs ClaimRewards and
 * then closes the dialog. ClaimRewards reads the amount, redeems it with the manager, credits the
 * player, and plays a collect animation when the interface scene exists.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;
using SegTar;
namespace StarChef
{
    /// <summary>
    /// Refer friend dialog.
    /// </summary>
    public class ReferFriendRewardDialog : DialogScene
    {
		/// <summary>
		/// The background image.
		/// </summary>
		public Image mBG;

		/// <summary>
		/// The reward for the referred.
		/// </summary>
        public Image mRewardIcon;

		/// <summary>
		/// The reward amount text.
		/// </summary>
        public Text mAmountText;

		/// <summary>
		/// The Refer dialogs title header.
		/// </summary>
        public Text mHeader;

		/// <summary>
		/// The description of the dialog.
		/// </summary>
        public Text mDescription;

		/// <summary>
		/// The btn text.
		/// </summary>
        public Text mCollectText;

		/// <summary>
		/// The mascot.
		/// </summary>
        public GameObject mMascot;

		/// <summary>
		/// The glow anim.
		/// </summary>
        public GameObject mRewardGlowAnim;

        /// <summary>
		/// The button that collects the reward.
		/// </summary>
        public Button mCollectButton;

        /// <summary>
		/// The close button.
		/// </summary>
        public Button mCloseButton;

        /// <summary>
        /// eWelcome selects the install reward; any other value takes the referrer branch in both
        /// SetupScene and ClaimRewards.
        /// </summary>
        public ReferRewardType mRewardType;

        /// <summary>
        /// Hooks up the buttons.
        /// </summary>
        public override void Awake()
        {

            base.Awake();
            // Listeners are added without clearing existing ones; Awake runs once per object, so
            // each button gets one handler.
            if(mCollectButton != null)
            {
                mCollectButton.onClick.AddListener(delegate { CollectButtonClicked();});
            }

            if(mCloseButton != null)
            {
                mCloseButton.onClick.AddListener(delegate{ OnCloseClicked();});
            }
        }

        /// <summary>
        /// Two enums are involved: this takes the currency enum, not ReferRewardType. Any unlisted
        /// currency falls back to the goodies icon, the same as the goodies case.
        /// </summary>
        public string GetImage(SCReferRewardType inRwdTpe)
        {
            string img = string.Empty;
            switch(inRwdTpe)
            {
                case SCReferRewardType.eSCRewardTypeCash:
                {
                    img = "assets/images/ui_graphics/gameplay_scene/cash_icon.png";
                    break;
                }

                case SCReferRewardType.eSCRewardTypeCoins:
                {
                    img = "assets/images/ui_graphics/gameplay_scene/coin_icon.png";
                    break;
                }

                case SCReferRewardType.eSCRewardTypeGoodies:
                {
                    img = "assets/images/ui_graphics/gameplay_scene/goodies_icon.png";
                    break;
                }

                default:
                {
                    img = "assets/images/ui_graphics/gameplay_scene/goodies_icon.png";
                    break;
                }
            }
            return img;
        }

        /// <summary>
        /// For now we are updating the details as per the referal type details.
        /// </summary>
        public override void SetupScene()
        {
            base.SetupScene();
            if(mCloseButton != null)
            {
                // With the close button hidden, the collect button is the visible way to dismiss
                // the dialog, so the reward is claimed on exit.
                mCloseButton.gameObject.SetActive(false);
            }

            string imgPath = GetImage(SCReferralLinkManager.Instance().mReferRewardType);

            Image_Ext.SetGraphics(mRewardIcon,imgPath);

            if (mRewardGlowAnim != null)
            {
                // The reward glow stays hidden in this dialog.
                mRewardGlowAnim.SetIsVisible(false);
            }

            if(mRewardType == ReferRewardType.eWelcome)
            {
                mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("RFER_FRND_RWD_WLCM_HEAD"));
                mDescription.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("RFER_FRND_RWD_WLCM_DESC"));
                // The amount shown here comes from the same manager call ClaimRewards uses, so the
                // display matches what is credited.
                mAmountText.SetText(SCReferralLinkManager.Instance().GetInstallReward().ToString());
            }
            else
            {
                mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("RFER_FRND_RWD_CNGRTS_HEAD"));
                string desc =  CLocalizationManager.Instance().GetLocalizedStringForKey("RFER_FRND_RWD_CNGRTS_DESC");
                // The referred-user count fills placeholder {0}. If the localized string reads
                // "{0} friends joined" and the count is 3, the result is "3 friends joined".
                string finalString =  string.Format(desc,SCReferralLinkManager.Instance().ReferUserCount());
                mDescription.SetText(finalString);
                mAmountText.SetText( SCReferralLinkManager.Instance().GetReferReward().ToString());
            }
            mCollectText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("RFER_FRND_RWD_TXT"));
        }

        public void SetRewardType(ReferRewardType rwdType)
        {
			mRewardType = rwdType;
        }

        
        /// <summary>
        /// Closes the dialog.
        /// </summary>
        public void OnCloseClicked()
        {
            CloseDialog();
        }

        public void CollectButtonClicked()
        {
            // Claiming happens before closing, so the collect animation starts from the button's
            // position while the dialog is still present.
            ClaimRewards();
            CloseDialog();
        }

        public void ClaimRewards()
        {
            int collectableAmount =  0;
            
            if(mRewardType ==  ReferRewardType.eWelcome)
            {
                collectableAmount = SCReferralLinkManager.Instance().GetInstallReward();
                 // The manager redeems the reward before any currency is added. The switch below
                 // then decides which balance receives the amount.
                 SCReferralLinkManager.Instance().RedeemReward(SCReferralLinkManager.ReferralRedeemType.eFirstInstallReward);
            }
            else
            {
                collectableAmount = SCReferralLinkManager.Instance().GetReferReward();
                SCReferralLinkManager.Instance().RedeemReward(SCReferralLinkManager.ReferralRedeemType.eReferredReward);
            }

            // The currency comes from the manager, not from mRewardType. A type outside the three
            // cases only logs a message and credits nothing.
            switch(SCReferralLinkManager.Instance().mReferRewardType)
            {
                case SCReferRewardType.eSCRewardTypeCash:
                {
                    UserInterfaceScene userInterface = SceneHandler.Instance().mUserInterfaceScene;

                    // The cash and coin branches use the collect button's world position as the
                    // animation's start. Unlike Awake, these branches need mCollectButton to be
                    // non-null.
                    Vector3 pos = mCollectButton.transform.position;

                    SCUserDetailsManager.Instance.AddToCashCount(collectableAmount, false, false);

                    // The balance is credited even without an interface scene; only the animation
                    // is skipped.
                    if(userInterface != null)
                    {
                        userInterface.ShowCashCollectingAnimation(pos,collectableAmount);
                    }

					// Cash and coin sources report different numeric codes (15 and 13). The
					// goodies branch sends no source event.
					SCEventManager.Instance.SendCashSourcesByLevel(15, collectableAmount);
                        
                    break;
                }

                case SCReferRewardType.eSCRewardTypeCoins:
                {
                    UserInterfaceScene userInterface = SceneHandler.Instance().mUserInterfaceScene;

                    Vector3 pos = mCollectButton.transform.position;

                    SCUserDetailsManager.Instance.AddToCoinsCount(collectableAmount, false, false);

                    if(userInterface != null)
                    {
                        userInterface.ShowCoinsCollectingAnimation(pos, collectableAmount);
                    }

                    SCEventManager.Instance.SendCoinSourcesByLevelEvent(13, collectableAmount);
                    break;
                }

                case SCReferRewardType.eSCRewardTypeGoodies:
                {
                    UserInterfaceScene userInterface = SceneHandler.Instance().mUserInterfaceScene;

                    // The goodies animation takes only the amount, so no button position is read
                    // in this branch.
                    SCUserDetailsManager.Instance.AddToPurchasedGoodies(collectableAmount, false);

                    if(userInterface != null)
                    {
                        userInterface.ShowGoodiesCollectionAnimation(collectableAmount);
                    }
                    break;
                }

                default:
                {
                    Debug.Log("Refer Reward Inavlid");
                    break;
                }
            }
        }
    }
}
