/*
 * Offers to extend the current catering event's time for a cash price. SetupScene works out the
 * price from the configured extension length and fills the header, description, price and button
 * labels. The extend button goes through OnExtendTimeButtonTappped, which may ask for a confirming
 * second tap, and then through ExtendTimeButtonTappped, which charges the cash and asks the user
 * interface scene to extend the event.
 */
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
    public class CateringExtendTimeDialog : DialogScene
    {
        public Text                         mHeaderText = null;
        public Text                         mCashText = null;
        public Text                         mTimeText = null;
        public Text                         mDescText = null;
        public Button                       mExtendTimeButton = null;
        public Button                       mCloseButton = null;

        /// <summary>
        /// Price in cash worked out in SetupScene. The tap handlers compare it with the player's
        /// cash and spend it.
        /// </summary>
        private int                         mCashValue;
        private bool                        mHasTappedOnce;

        public override void Awake()
        {
            base.Awake();
            
            mCashValue = 0;
            mHasTappedOnce = false;
        }

        void Start()
        {
            // Listeners are added in Start, so button clicks only reach this dialog after its
            // first frame.
            mExtendTimeButton.onClick.AddListener(OnExtendTimeButtonTappped);
            mCloseButton.onClick.AddListener(OnCloseButtonTapped);

        }

        public override void SetupScene ()
        {
            base.SetupScene ();
            
            // The configured extension value is passed through GetHoursInSeconds, and the
            // resulting seconds drive both the price and the time text in the description.
            double cookingDuration = SCGameVariablesConfigManager.Instance().GetCatTimeExtensionVal();
            double coolDownDuration_Sec = SCGameTimeManager.Instance().GetHoursInSeconds(cookingDuration);

            // Uses the general time-to-cash rate, unlike the catering cooldown speed-up, and
            // truncates both the seconds and the cash to integers.
            mCashValue = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)coolDownDuration_Sec, SCTimeLinearType.eSCPurposeGeneral);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "cat_ext_tim_head");
			mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CAT_EXT_TIM_HEAD"));
            
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescText, "cat_ext_tim_desc");
            string formatDescStr = CLocalizationManager.Instance().GetLocalizedStringForKey("CAT_EXT_TIM_DESC");
            string localizedTimeStr = SCUtilities.GetShortStringForTime(coolDownDuration_Sec);
            // The localized description is a format string that receives the short time string for
            // the extension length.
            mDescText.SetText(Neuron.CUtilities.CStringWithFormat(formatDescStr, localizedTimeStr));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mCashText, "cat_ext_tim_cash", true);
            mCashText.SetText(mCashValue.ToString());
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mTimeText, "cat_ext_tim_time");
            mTimeText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CAT_EXT_TIM_OK"));
            
        }

        public void OnExtendTimeButtonTappped()
        {
            // The confirming second tap is asked for only when the player's preference requires it
            // and the player can afford the price. Otherwise the action runs at once, and it opens
            // the cash store when cash is short.
            if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() &&
                SCUserDetailsManager.Instance.GetCashCount() >= mCashValue)
            {
                if (mHasTappedOnce)
                {
                    mHasTappedOnce = false;
                    ExtendTimeButtonTappped();
                }

                else
                {
                    mHasTappedOnce = true;
                    SCUtilities.ShowFlyingTextForObject(mExtendTimeButton.gameObject, "TAP_TO_CONFIRM");
                    AnimationManager.Instance().LoadGuideAnimationForElement(mExtendTimeButton.gameObject, "guide/button_resize_anim");
                }
            }

            else
            {
                ExtendTimeButtonTappped();
            }
        }

        /// <summary>
        /// The cash is checked again at this point, because this method can also be reached after a
        /// first tap that armed the confirmation.
        /// </summary>
        public void ExtendTimeButtonTappped()
        {
            if (SCUserDetailsManager.Instance.GetCashCount() >= mCashValue)
            {
                SCUserDetailsManager.Instance.SpendCash(mCashValue, true);
                // Reports the cash spent as a cash-sink event with category 21 and the amount
                // spent.
                SCEventManager.Instance.SendCashSinksByLevelEvent(21, mCashValue);
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ExtendCateringEventTime();
                CloseDialog();
            }
            else
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
            }
        }

        public void OnCloseButtonTapped()
        {
            CloseDialog();
        }
    };
};
