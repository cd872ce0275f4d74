/*
 * Shows a Facebook deep-link reward and credits it when the player collects. The caller sets the
 * reward with SetRewardInfo before SetupScene, because SetupScene ends in UpdateUI, which fills
 * the icon, sparkle, mascot, amount and texts from the first reward item only. The collect button
 * runs ClaimRewards and then closes. ClaimRewards credits every item by its type, plays the
 * matching collect animation, marks the user's stored record for this reward as claimed and sends
 * analytics. A reward whose stored state is already 1 is not credited, though the dialog still
 * closes.
 */
namespace StarChef
{
    using Neuron;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class FBRewardClaimDialog : DialogScene
    {
        public GameObject mBG;
        public GameObject mIcon;
        public GameObject mMascot;
        public GameObject[] mSparkle;
        public UnityEngine.UI.Button mCollectButton;
        public UnityEngine.UI.Text mAmountText;
        public UnityEngine.UI.Text mCollectText;
        public UnityEngine.UI.Text mHeader3DText;
        public UnityEngine.UI.Text mHeaderText;
        public UnityEngine.UI.Text mDescriptionText;
        /// <summary>
        /// Cleared in Awake and set only through SetRewardInfo; while it is null, UpdateUI and
        /// ClaimRewards do nothing.
        /// </summary>
        private SCRewardInfo mRewardInfo;

        public override void Awake()
        {
            base.Awake();
            this.mRewardInfo = null;
            this.mCollectButton.onClick.AddListener(delegate {
                this.OnClickCollectButton();
            });
            this.mBG.AddComponent<Tag>().SetTag(9350);
            this.mIcon.AddComponent<Tag>().SetTag(9352);
        }

        public void ClaimRewards()
        {
            if (this.GetRewardInfo() != null)
            {
                List<SCRewardItemInfo> rewardItemInfos = this.GetRewardInfo().GetRewardItemInfos();
                SCUserFBRewardInfo userFBRewardInfoWithId = SCUserDetailsManager.Instance.GetUserFBRewardInfoWithId(this.GetRewardInfo().GetId());
                // State 1 is the value FBRewardErrorDialog treats as already claimed. Only other
                // states reach the crediting loop, which is followed by setting the claimed state.
                if (userFBRewardInfoWithId.GetState() != 1)
                {
                    // Holds the amount sent with the two analytics events after the loop. Only
                    // cash and coin items assign it, and each assignment replaces the previous
                    // one: items [cash 50, XP 10] send 50, [coins 20, cash 50] send 50, and [XP
                    // 10] alone sends 0.
                    int inAmount = 0;
                    for (int j = 0; j < rewardItemInfos.Count; j++)
                    {
                        SCRewardItemInfo info2 = rewardItemInfos[j];
                        // Types 1 to 4 credit cash, coins, XP and goodies. Any other type is
                        // skipped silently, but the reward is still marked claimed.
                        switch (info2.GetRewardType())
                        {
                            case 1:
                            {
                                UserInterfaceScene mUserInterfaceScene = SceneHandler.Instance().mUserInterfaceScene;
                                // The collect button's world position is the start point of the
                                // cash animation; the goodies case below passes no position.
                                Vector3 position = this.mCollectButton.transform.position;
                                // The balance is credited before the animation, so it changes even
                                // when no user interface scene exists to animate it.
                                SCUserDetailsManager.Instance.AddToCashCount(info2.GetAmount(), false, false);
                                if (mUserInterfaceScene != null)
                                {
                                    mUserInterfaceScene.ShowCashCollectingAnimation(position, info2.GetAmount(), null);
                                }
                                inAmount = info2.GetAmount();
                                SCEventManager.Instance.SendCashSourcesByLevel((int)SCEventCashSourcesByLevel.eSCEventCashSourcesByLevelAttributeSourceFacebookOffers, info2.GetAmount());
                                break;
                            }
                            case 2:
                            {
                                UserInterfaceScene sScene2 = SceneHandler.Instance().mUserInterfaceScene;
                                Vector3 v2 = this.mCollectButton.transform.position;
                                SCUserDetailsManager.Instance.AddToCoinsCount(info2.GetAmount(), false, false);
                                if (sScene2 != null)
                                {
                                    sScene2.ShowCoinsCollectingAnimation(v2, info2.GetAmount(), false, null);
                                }
                                inAmount = info2.GetAmount();
                                SCEventManager.Instance.SendCoinSourcesByLevelEvent((int)SCEventCoinSourcesByLevel.eSCEventCoinSourcesByLevelAttributeSourceFacebookOffer, info2.GetAmount());
                                break;
                            }
                            case 3:
                            {
                                UserInterfaceScene sScene3 = SceneHandler.Instance().mUserInterfaceScene;
                                Vector3 v3 = this.mCollectButton.transform.position;
                                SCUserDetailsManager.Instance.AddXP(info2.GetAmount());
                                if (sScene3 != null)
                                {
                                    sScene3.ShowXpCollectingAnimation(v3, info2.GetAmount(), false, 0f, false, null);
                                }
                                break;
                            }
                            case 4:
                            {
                                UserInterfaceScene sScene4 = SceneHandler.Instance().mUserInterfaceScene;
                                SCUserDetailsManager.Instance.AddToPurchasedGoodies(info2.GetAmount(), false);
                                if (sScene4 != null)
                                {
                                    sScene4.ShowGoodiesCollectionAnimation(info2.GetAmount(), null);
                                }
                                break;
                            }
                        }
                    }
                    // Marked claimed after all items are processed, whatever item types were
                    // present, and only on the path where the state was not 1.
                    userFBRewardInfoWithId.SetState((int) SCFBRewardState.eSCFBRewardStateClaimed);
                    SCEventManager.Instance.SendFBDeepLinkEvent((int)SCEventFBDeeplink.eSCEventFBDeepLinkRewardClaim, inAmount);
                    // Sends the current level, this reward's id and the same amount as the
                    // deep-link event.
                    SCEventManager.Instance.SendFacebookOfferInfo((int) SCUserDetailsManager.Instance.GetCurrentLevelNumber(), this.GetRewardInfo().GetId(), inAmount);
                }
            }
        }

        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(inObject);
        }

        public void OnClickCloseButton()
        {
            base.CloseDialog();
        }

        /// <summary>
        /// Claims first, then closes; the dialog closes even when there is no reward or its state
        /// was 1.
        /// </summary>
        public void OnClickCollectButton()
        {
            this.ClaimRewards();
            base.CloseDialog();
        }

        public override void SetupScene()
        {
            base.SetupScene();
            GameObject inObject = null;
            inObject = this.mIcon;
            // The icon starts with the clear colour, so it stays invisible unless UpdateUI finds
            // graphics for the first item and makes it opaque.
            inObject.SetColor(SCDefaults.SC_CLEAR_COLOR);
            for (int i = 0; i < this.mSparkle.Length; i++)
            {
                inObject = this.mSparkle[i];
                inObject.SetIsVisible(false);
            }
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
            // Nothing is shown for a missing reward or one with no items; the icon then stays
            // clear and all sparkles stay hidden.
            if ((this.GetRewardInfo() != null) && (this.GetRewardInfo().GetRewardItemInfos().Count > 0))
            {
                SCRewardItemInfo info = this.GetRewardInfo().GetRewardItemInfos()[0];
                List<string> icons = SCFacebookHandler.Instance.GetIcons(info);
                if (icons.Count > 0)
                {
                    this.mIcon.SetGraphics(icons);
                    // A colour built from four 1 components, which is fully opaque white and
                    // undoes the clear colour set in SetupScene.
                    this.mIcon.SetColor(CGeometry.CRectMake(1f, 1f, 1f, 1f));
                }
                // Requires mSparkle to hold at least one entry. Only the first sparkle is shown
                // and animated; the rest stay hidden from SetupScene.
                GameObject inObject = this.mSparkle[0];
                if (inObject != null)
                {
                    inObject.SetIsVisible(true);
                    AnimationManager.Instance().LoadAnimationForElement(inObject, "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null);
                    inObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
                }
                if (this.mMascot != null)
                {
                    this.mMascot.SetIsVisible(true);
                }
                if (this.mAmountText != null)
                {
                    // Shows the first item's amount with a plus sign, so 50 becomes "+50". Amounts
                    // of other items are not shown.
                    this.mAmountText.SetText(CUtilities.CStringWithFormat("+{0}", new object[] { info.GetAmount() }));
                }
                this.mHeader3DText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("GIFT_FOR_YOU", string.Empty));
                this.mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_DPLNK_RWD_HEAD", string.Empty));
                this.mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_DPLNK_RWD_DESC", string.Empty));
            }
        }
    }
}
