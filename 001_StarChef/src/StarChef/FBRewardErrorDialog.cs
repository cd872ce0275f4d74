/*
 * Tells the player why a Facebook deep-link reward cannot be collected. SetRewardInfo must come
 * before SetupScene, which hides both mascots, blanks the header, description and amount texts,
 * and then calls UpdateUI. UpdateUI shows the first item's amount and icon and then chooses one
 * message: already claimed when the user's stored state is 1, otherwise expired when the reward
 * reports it cannot be given. Each message shows its own mascot and description texts and sends
 * two analytics events. If neither case applies, only the amount and icon appear, and both buttons
 * just close the dialog.
 */
namespace StarChef
{
    using Neuron;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class FBRewardErrorDialog : DialogScene
    {
        public GameObject mBG;
        public GameObject mMascotBaker;
        public GameObject mCashIcon;
        public GameObject mCoinsIcon;
        public GameObject mGoodiesIcon;
        public GameObject mIcon;
        public GameObject mNotAvailableIcon;
        public GameObject mMascotMing;
        public UnityEngine.UI.Button mOkButton;
        public UnityEngine.UI.Button mCloseButton;
        public UnityEngine.UI.Text mOkText;
        public UnityEngine.UI.Text mHeaderText;
        public UnityEngine.UI.Text mDescriptionClmd;
        public UnityEngine.UI.Text mDescriptionExprd1;
        public UnityEngine.UI.Text mDescriptionExprd2;
        public UnityEngine.UI.Text mAmountText;
        /// <summary>
        /// Cleared in Awake and set only by SetRewardInfo; UpdateUI draws nothing while it is null.
        /// </summary>
        private SCRewardInfo mRewardInfo;
        private bool mIsInitailized;

        public override void Awake()
        {
            base.Awake();
            this.mRewardInfo = null;
            this.mOkButton.onClick.AddListener(delegate {
                this.OnClickOkButton();
            });
            this.mCloseButton.onClick.AddListener(delegate {
                this.OnClickCloseButton();
            });
        }

        public void OnClickCloseButton()
        {
            base.CloseDialog();
        }

        public void OnClickOkButton()
        {
            base.CloseDialog();
        }

        public override void SetupScene()
        {
            base.SetupScene();
            // Each widget is null-checked before it is reset, so a layout may omit mascots or
            // texts here. UpdateUI's message branches use the header and matching description
            // texts directly, so those must be assigned.
            GameObject inObject = null;
            UnityEngine.UI.Text inText = null;
            inObject = this.mMascotBaker;
            if (inObject != null)
            {
                inObject.SetIsVisible(false);
            }
            inObject = this.mMascotMing;
            if (inObject != null)
            {
                inObject.SetIsVisible(false);
            }
            inText = this.mHeaderText;
            if (inText != null)
            {
                inText.SetText(string.Empty);
            }
            inText = this.mDescriptionClmd;
            if (inText != null)
            {
                inText.SetText(string.Empty);
            }
            inText = this.mDescriptionExprd1;
            if (inText != null)
            {
                inText.SetText(string.Empty);
            }
            inText = this.mDescriptionExprd2;
            if (inText != null)
            {
                inText.SetText(string.Empty);
            }
            inText = this.mAmountText;
            if (inText != null)
            {
                inText.SetText(string.Empty);
            }
            // Runs after the resets, so only the branch UpdateUI picks turns a mascot on and fills
            // its texts.
            this.UpdateUI();
        }

        public SCRewardInfo GetRewardInfo()
        {
            return this.mRewardInfo;
        }

        public void SetRewardInfo(SCRewardInfo inRewardInfo)
        {
            this.mRewardInfo = inRewardInfo;
        }

        public void UpdateUI()
        {
            if ((this.GetRewardInfo() != null) && (this.GetRewardInfo().GetRewardItemInfos().Count > 0))
            {
                Dictionary<int, List<string>> graphicsInfos = this.GetRewardInfo().GetGraphicsInfos();
                SCRewardItemInfo info = this.GetRewardInfo().GetRewardItemInfos()[0];
                SCUserFBRewardInfo userFBRewardInfoWithId = SCUserDetailsManager.Instance.GetUserFBRewardInfoWithId(this.GetRewardInfo().GetId());
                GameObject inObject = this.mIcon;
                UnityEngine.UI.Text inText = this.mHeaderText;
                UnityEngine.UI.Text txt = this.mAmountText;
                if (txt != null)
                {
                    txt.SetText(CUtilities.CStringWithFormat("%d", new object[] { info.GetAmount() }));
                }
                List<string> icons = SCFacebookHandler.Instance.GetIcons(info);
                if ((icons.Count > 0) && (inObject != null))
                {
                    inObject.SetGraphics(icons);
                    inObject.SetIsVisible(true);
                }
                // The claimed check comes first, so a reward that was claimed and can no longer be
                // given shows the claimed message, not the expired one.
                if (userFBRewardInfoWithId.GetState() == 1)
                {
                    // ClaimRewards passes the reward id as the second argument. This branch sends
                    // a fixed 1, the expired branch sends 0, and both send 0 as the amount.
                    SCEventManager.Instance.SendFacebookOfferInfo((int) SCUserDetailsManager.Instance.GetCurrentLevelNumber(), 1, 0);
                    SCEventManager.Instance.SendFBDeepLinkEvent((int)SCEventFBDeeplink.eSCEventFBDeepLinkRewardAlreadyClaimed, 1);
                    if (this.mMascotMing != null)
                    {
                        this.mMascotMing.SetIsVisible(true);
                    }
                    inText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_RWD_ERR_CLMD_HEAD", string.Empty));
                    this.mDescriptionClmd.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_RWD_ERR_CLMD_DESC", string.Empty));
                }
                else if (!this.GetRewardInfo().CanReward())
                {
                    // Reached only when the state is not 1 and CanReward is false. A reward that
                    // is neither claimed nor expired gets no header or description.
                    SCEventManager.Instance.SendFacebookOfferInfo((int) SCUserDetailsManager.Instance.GetCurrentLevelNumber(), 0, 0);
                    SCEventManager.Instance.SendFBDeepLinkEvent((int)SCEventFBDeeplink.eSCEventFBDeepLinkRewardExpired, 1);
                    if (this.mMascotBaker != null)
                    {
                        this.mMascotBaker.SetIsVisible(true);
                    }
                    inText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_RWD_ERR_EXPD_HEAD", string.Empty));
                    this.mDescriptionExprd1.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_RWD_ERR_EXPD_OOPS", string.Empty));
                    this.mDescriptionExprd2.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SG_FAIL_RWD_DLG_HDR", string.Empty));
                }
            }
        }
    }
}
