using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    /// <summary>
    /// Twin of WorkshopUpgradeProgressDialog for the academy: shows the training that ends
    /// soonest with a live countdown and a cash speed-up price, and closes itself when the
    /// training is done.
    /// </summary>
    public class AcademyTrainingProgressDialog : DialogScene
    {
        public Text mHeaderText;
        public Text mDescText;
        public Button mSpeedUpBtn;
        public Text mSpeedUpText;
        public Text mTimeRemaining;
        public Image mCharacterImage;
        public Button mCloseBtn;
        private double remainingTime;
        private int cashRequired;
        private SCAcademySlotInfo slotInfo;

        void Start()
        {
            mCloseBtn.onClick.AddListener(delegate ()
            {
                this.CloseDialog();
            });

            mSpeedUpBtn.onClick.AddListener(delegate ()
            {
                this.SpeedUpButtonTapped();
            });
        }

        public override void SetupScene()
        {
            base.SetupScene();
            mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ACADEMY_SCENE_HEADER"));
            mDescText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ACDMY_TRAINED"));

            slotInfo = SCAcademyManager.Instance().GetSlotInfoWithMinimumDuration();
            if (slotInfo != null)
            {
                UIUtilities.FillImageFromResources(mCharacterImage, SCAcademyManager.Instance().GetAcademyProfileImagePathForID((uint)slotInfo.GetUpgradingEntityId()));
            }
        }

        void Update()
        {
            if (slotInfo == null || slotInfo.GetUpgradingEntityId() <= 0)
            {
                CloseDialog();
                return;
            }
            var currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            remainingTime = slotInfo.GetUpgradeDuration() - (int)(currentTime - slotInfo.GetUpgradeStartTime());
            if (remainingTime <= 0)
            {
                CloseDialog();
            }
            else
            {
                cashRequired = (int)(SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)remainingTime, SCTimeLinearType.eSCPurposeGeneral));
                string cashStr = string.Format("{0:n0}", cashRequired);
                if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                {
                    cashStr = CLocalizationManager.Instance().GetLocalizedStringForKey("FREE");
                    cashRequired = 0;
                }
                mTimeRemaining.SetText(SCUtilities.GetShortStringForTime(remainingTime, false));
                mSpeedUpText.SetText(cashStr);
            }
        }

        public void SpeedUpButtonTapped()
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            if (remainingTime > 0 && slotInfo != null)
            {
                if (SCUserDetailsManager.Instance.GetCashCount() >= cashRequired)
                {
                    SCUserDetailsManager.Instance.SpendCash(cashRequired, true);
                    if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
                    {
                        SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();
                    }
                    SCAcademyManager.Instance().UpgradeCharacterEntityToNextLevel(slotInfo.GetUpgradingEntityId());
                }
                else
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
                }
                CloseDialog();
            }
        }
    }
}
