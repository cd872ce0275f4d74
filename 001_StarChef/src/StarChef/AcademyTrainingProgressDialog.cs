/*
 * Shows the academy training that ends soonest and turns the game clock into its remaining seconds
 * and cash price every frame. Update does nothing until SetupScene has picked the slot, and it
 * closes the dialog once the time is up or the slot holds no trainee. Update writes the time and
 * price fields, and the tap handlers read them, so a tap acts on the last frame's values.
 * OnSpeedUpButtonTapped may ask for a confirming second tap before SpeedUpButtonTapped charges the
 * price, applies any VIP money-back and finishes the training. With too little cash it opens the
 * cash store instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    /// <summary>
    /// The academy's twin of WorkshopUpgradeProgressDialog: shown when every training slot is
    /// busy, it holds the trainee whose training ends soonest, with a live countdown and a cash
    /// speed-up price. Closes itself when the timer runs out.
    /// </summary>
    public class AcademyTrainingProgressDialog : DialogScene
    {
        public Text mHeaderText;
        public Text mDescText;
        public Button mSpeedUpBtn;
        public Text mSpeedUpText;
        public Text mTimeRemaining;
        public Image mTraineeImage;
        public Button mCloseBtn;
        private double remainingTime;
        private int cashRequired;
        /// <summary>
        /// Set by a first tap when confirmation is needed and cleared by the confirming tap; only
        /// Start sets it false, so the pending state lasts while the dialog stays open.
        /// </summary>
        private bool mHasTappedOnceOnSpeedUp;
        private SCAcademySlotInfo slotInfo;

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
            mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ACDMY_TRN_PRGS_HDR"));
            mDescText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ACDMY_TRN_PRGS_DESC"));

            // The slot whose training ends first; its upgrading entity ID picks the trainee
            // picture, and Update keeps reading the same slot object.
            slotInfo = SCAcademyManager.Instance().GetSlotInfoWithMinimumDuration();
            UIUtilities.FillImage(mTraineeImage, SCAcademyManager.Instance().GetAcademyProfileImagePathForID((uint)slotInfo.GetUpgradingEntityId()));
        }

        void Update()
        {
            if (slotInfo == null)
            {
                return;
            }
            var currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            // Elapsed time is cast to int before subtracting; e.g. duration 600, start 100.0 and
            // now 130.7 give 600 - 30 = 570 seconds left.
            remainingTime = slotInfo.GetUpgradeDuration() - (int)(currentTime - slotInfo.GetUpgradeStartTime());
            // The slot is freed when the training ends (or another path finished it).
            if (remainingTime <= 0 || slotInfo.GetUpgradingEntityId() <= 0)
            {
                CloseDialog();
            }
            else
            {
                // The price comes from the remaining seconds through the general time-to-cash
                // conversion, so it drops as the countdown runs.
                cashRequired = (int)(SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)remainingTime, SCTimeLinearType.eSCPurposeGeneral));
                var time = SCUtilities.GetShortStringForTime(remainingTime, false);
                // The label is written only when the string differs, so an unchanged time leaves
                // it alone each frame.
                if (mTimeRemaining.text != time)
                {
                    mTimeRemaining.SetText(time);
                }

                // The n0 format adds group separators and no decimals, e.g. 12345 becomes "12,345"
                // in an English culture.
                string cashStr = string.Format("{0:n0}", cashRequired);
                // A free speed-up (first training of the tutorial chef, or the event reward) costs
                // nothing, as on the academy list item.
                if (SCAcademyManager.Instance().CanUpgradeCharacterForFreeWithEntityId(slotInfo.GetUpgradingEntityId()) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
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

        public void OnSpeedUpButtonTapped()
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            // Taps after the countdown has reached zero do nothing.
            if (remainingTime > 0)
            {
                // A paid, affordable speed-up needs a second tap from players who asked for
                // double-tap confirmation; the first tap only shows a prompt.
                if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && cashRequired > 0 && SCUserDetailsManager.Instance.GetCashCount() >= cashRequired)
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

        public void SpeedUpButtonTapped()
        {
            if (remainingTime > 0)
            {
                if (SCUserDetailsManager.Instance.GetCashCount() >= cashRequired)
                {
                    int entityId = slotInfo.GetUpgradingEntityId();
                    // Money-back applies only to a paid speed-up: the VIP share of the price is
                    // placed on the first collectible the list call returns, and the money-back
                    // dialog shows it.
                    if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.mSpeedUpTimeMoneyBack) && cashRequired > 0)
                    {
                        var totalValue = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), cashRequired);
                        SCUserInterfaceScene usrScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        List<SCGameEntity> collectible = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 7);
                        if (collectible.Count > 0 && collectible[0] != null)
                        {
                            uint collectibleEntityID = collectible[0].GetEntityID();
                            SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(collectibleEntityID, totalValue, false);
                            SCVIPManager.Instance.SetIsVIPRewardCollected(false);
                            usrScene.ShowVIPMoneyBackDialog(collectibleEntityID, totalValue, false);
                        }
                    }
                    // The price is charged before the training is finished, using the value from
                    // the last Update.
                    SCUserDetailsManager.Instance.SpendCash(cashRequired, true);
                    // The event's free speed-up is counted only when the character's own free
                    // upgrade did not cover it.
                    if (SCAcademyManager.Instance().CanUpgradeCharacterForFreeWithEntityId(entityId) == false && SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                    {
                        SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();
                    }
                    // The analytics cash-sink event records the price under the academy speed-up
                    // attribute, so a free speed-up records zero.
                    SCEventManager.Instance.SendCashSinksByLevelEvent((int)SCEventCashSinksByLevel.eSCEventCashSinksByLevelAttributeSinkAcademyUpgradeSpeedUp, cashRequired);
                    // This finishes the training at once. The freed slot then no longer matches on
                    // the next frame's checks.
                    SCAcademyManager.Instance().UpgradeCharacterEntityToNextLevel(entityId);
                }
                else
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
                }
                // The dialog closes whether the training finished or the store opened.
                CloseDialog();
            }
        }
    }
}
