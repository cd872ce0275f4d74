/*
 * Shows the workshop slot whose upgrade finishes soonest and lets the player pay to finish it at
 * once. SetupScene picks that slot and shows its entity's image. Each frame, Update derives the
 * remaining seconds and the cash cost from the slot and closes the dialog when time runs out. The
 * tap handlers read remainingTime and cashRequired as Update last computed them, with an optional
 * tap-twice confirmation before SpeedUpButtonTapped spends cash and upgrades the entity.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class WorkshopUpgradeProgressDialog : DialogScene
    {
        public Text mHeaderText;
        public Text mDescText;
        public Button mSpeedUpBtn;
        public Text mSpeedUpText;
        public Text mTimeRemaining;
        public Image mApplianceImage;
        public Button mCloseBtn;
        public GameObject mSubscriptionPanel;
        public mWorkShopSubscriptionPanelTags mSubscription;
        /// <summary>
        /// Seconds left, recomputed every frame. The tap handlers act only while it is positive.
        /// </summary>
        private double remainingTime;
        /// <summary>
        /// Cash cost to skip the remaining time. It is forced to 0 while the free skip reward is
        /// active.
        /// </summary>
        private int cashRequired;
        /// <summary>
        /// Marks the first tap of the confirmation sequence. The second tap clears it and performs
        /// the speed-up.
        /// </summary>
        private bool mHasTappedOnceOnSpeedUp;
        private SCWorkshopSlotInfo slotInfo;

        // Use this for initialization
        void Start()
        {
            mCloseBtn.onClick.AddListener(delegate ()
            {
                this.CloseDialog();
            });

            mSpeedUpBtn.onClick.AddListener(delegate ()
            {
              this.OnSpeedUpButtonTapped();
            });

            mHasTappedOnceOnSpeedUp = false;
        }

        public override void SetupScene()
        {
            base.SetupScene();
            mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WRKSP_UPD_PRGS_HDR"));
            mDescText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WRKSP_UPD_PRGS_DESC"));

            // Update reads slotInfo every frame, so SetupScene has to run before the dialog's
            // first Update.
            slotInfo = SCWorkshopManager.Instance().GetSlotInfoWithMinimumDuration();
            var entity = SCGameEntityManager.Instance.GetGameEntity((uint)slotInfo.GetUpgradingEntityId());
            // Subtype-1 appliances load through LoadEntityImageToElement from the wrkspprogress/
            // folder. Other entities use the workshop manager's image path.
            if (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance && entity.GetEntitySubType() == 1)
            {               
                mApplianceImage.color = Color.clear;
                LoadEntityImageToElement(entity, mApplianceImage, false, "wrkspprogress/");
            }
            else
            {
                var imagePath = SCWorkshopManager.Instance().GetWorkshopEntityImagePathForID(entity.GetEntityID());
                UIUtilities.FillImageFromResources(mApplianceImage, imagePath);
            }          
        }

        void Update()
        {
            var currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            // For example, a duration of 3600 with 600 seconds elapsed leaves 3000. The elapsed
            // time is truncated to int before the subtraction.
            remainingTime = slotInfo.GetUpgradeDuration() - (int)(currentTime - slotInfo.GetUpgradeStartTime());
            // The dialog closes itself once the upgrade time has passed.
            if (remainingTime <= 0)
            {
                CloseDialog();
            }
            else
            {
                cashRequired = (int)(SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)remainingTime, SCTimeLinearType.eSCPurposeGeneral));
                var time = SCUtilities.GetShortStringForTime(remainingTime, false);

                // Each label is reassigned only when its string changes, so the text is not
                // rewritten every frame.
                if (mTimeRemaining.text != time)
                {
                    mTimeRemaining.SetText(time);
                }
             
                // The n0 format adds group separators and no decimals, for example 12345 becomes
                // "12,345" in an English culture.
                string cashStr = string.Format("{0:n0}", cashRequired);
                if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                {
                    cashStr = CLocalizationManager.Instance().GetLocalizedStringForKey("FREE");
                    cashRequired = 0;
                }
                if (mSpeedUpText.text != cashStr)
                {
                    mSpeedUpText.SetText(cashStr);
                }
            }
        }

        /// <summary>
        /// Confirmation is needed only when the player preference requires it, the free reward is
        /// off and the player can afford the cost. The first tap shows TAP_TO_CONFIRM and animates
        /// the button, and the second tap performs the speed-up. In every other case, including too
        /// little cash, the call goes straight to SpeedUpButtonTapped.
        /// </summary>
        public void OnSpeedUpButtonTapped()
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            if (remainingTime > 0)
            {
                if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && !SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() && SCUserDetailsManager.Instance.GetCashCount() >= cashRequired)
                {
                    if (mHasTappedOnceOnSpeedUp)
                    {
                        mHasTappedOnceOnSpeedUp = false;
                        SpeedUpButtonTapped();
                    }
                    else
                    {
                        mHasTappedOnceOnSpeedUp = true;
                        SCUtilities.ShowFlyingTextForObject(mSpeedUpBtn.gameObject, "TAP_TO_CONFIRM", false);
                        AnimationManager.Instance().LoadGuideAnimationForElement(mSpeedUpBtn.gameObject, "guide/button_resize_anim", true);
                    }
                }
                else
                {
                    SpeedUpButtonTapped();
                }
            }
        }

        /// <summary>
        /// With enough cash, a VIP money-back refund may be queued, then the cost is spent and the
        /// entity moves to its next level. Without enough cash, the cash shop opens. The dialog
        /// closes in both cases.
        /// </summary>
        public void SpeedUpButtonTapped()
        {
            if (remainingTime > 0)
            {
                if (SCUserDetailsManager.Instance.GetCashCount() >= cashRequired)
                {
                    // Money back applies only to a paid speed-up. A cost of 0 skips it.
                    if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.mSpeedUpTimeMoneyBack) && cashRequired > 0)
                    {
                        var totalValue = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), cashRequired);
                        SCUserInterfaceScene usrScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        var collectible = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 7) as List<SCGameEntity>; 
                        // When no collectible of this kind exists, no refund is shown, but the
                        // speed-up still goes ahead.
                        if (collectible.Count > 0)
                        {
                            var collectibleEntity = collectible[0];
                            if (collectibleEntity != null)
                            {
                                var collectibleEntityID = collectibleEntity.GetEntityID();
                                SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected((uint)collectibleEntityID, totalValue, false);
                                SCVIPManager.Instance.SetIsVIPRewardCollected(false);
                                usrScene.ShowVIPMoneyBackDialog((uint)collectibleEntityID, totalValue, false);
                            }
                        }
                    }
                    SCUserDetailsManager.Instance.SpendCash(cashRequired, true);
                    if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                    {
                        // While the free reward is active, each speed-up counts toward the event's
                        // free skip tally.
                        SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();
                    }
                    SCWorkshopManager.Instance().UpgradeMachineEntityToNextLevel(slotInfo.GetUpgradingEntityId(), true);
                }
                else
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
                }
                CloseDialog();
            }
        }

        public override void CloseDialog()
        {
            base.CloseDialog();
        }
    }
}
