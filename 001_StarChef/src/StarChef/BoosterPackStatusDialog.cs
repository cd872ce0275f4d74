/*
 * Shows the status of a booster pack the player already owns: its boost type, header, description
 * and the active time left, with sparkle animations playing in turn behind it. SetupScene fills
 * the labels from the pack info and starts the sparkle loop. Update then keeps the countdown
 * current each frame, closes the dialog once the pack is no longer active, and swaps the single OK
 * button for an extend-and-OK pair when an extension becomes available. The extend button closes
 * this dialog and opens the purchase dialog for the pack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class BoosterPackStatusDialog : DialogScene
    {
        public GameObject mPackUnlimitedIcon;
        public GameObject mPackBoostIcon;
        public GameObject mBoosterAnim;
        public GameObject mStarGlowAnim;

        public Text mPackTimeText;
        public Text mBoostPercentText;
        public Text mHeaderText;
        public Text mUnlimitedText;
        public Text mDescriptionText;
        public Text mTimeDescriptionText;
        public Button mOKBtn;
        public Text mOkBtnText;

        public GameObject mExtendButtonHolder;
        public Button mExtendBtn;
        public Button mOkBtn2;
        public Text mExtendText;
        public Text mOk2Text;

        public List<GameObject> mSparkleAnimList;
        /// <summary>
        /// Pack shown by the dialog; it is cleared in Awake and set by SetupScene, and Update does
        /// nothing while it is null.
        /// </summary>
        private SCUserBoosterPackInfo mBoosterPackInfo;
        /// <summary>
        /// Index of the sparkle object currently playing; UpdateSparkleAnimation advances it and
        /// wraps it to the list length.
        /// </summary>
        private int mSparkleIndex;
        /// <summary>
        /// Makes the switch to the extend buttons happen only once; it is never reset, so those
        /// buttons stay until the dialog closes.
        /// </summary>
        bool isShowingExtend = false;

        void Start()
        {
            this.mOKBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnCloseButtonTapped));
            this.mOkBtn2.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnCloseButtonTapped));
            this.mExtendBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnExtendButtonTapped));
        }

        public void SetBoosterPackInfo(SCUserBoosterPackInfo inPackInfo)
        {
            mBoosterPackInfo = inPackInfo;
        }

        // Update is called once per frame
        void Update()
        {
            if (mBoosterPackInfo != null)
            {
                if (mBoosterPackInfo.IsActive())
                {
                    // Time left is the purchase time plus the active duration, minus the current
                    // time.
                    double timeLeft = (mBoosterPackInfo.GetPurchasedTime() + mBoosterPackInfo.GetActiveDuration()) - SCGameTimeManager.Instance().GetCurrentTime();
                    string timeStr = SCUtilities.GetShortStringForTime(timeLeft);
                    // The time text is rewritten only when the formatted value changes, not on
                    // every frame.
                    if (mPackTimeText.text != timeStr)
                        mPackTimeText.SetText(timeStr);

                    // The extend buttons appear once the time left falls within the extension
                    // display window, and only if the pack can be extended. For example, with 1800
                    // in that window they appear when 1800 or less remains. The guide animation
                    // starts only if the button is not already animating.
                    if (!isShowingExtend && mBoosterPackInfo.CanExtend() && timeLeft <= mBoosterPackInfo.GetDisplayDurationExt())
                    {
                        isShowingExtend = true;
                        this.mOKBtn.gameObject.SetActive(false);
                        this.mExtendButtonHolder.SetActive(true);
                        if (!this.mExtendBtn.gameObject.IsAnimating())
                            AnimationManager.Instance().LoadGuideAnimationForElement(this.mExtendBtn.gameObject, "guide/button_resize_anim", true);

                        this.mExtendText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("EXTND"));
                        this.mOk2Text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK"));
                    }
                }
                else
                {
                    // A pack that is no longer active has nothing to show, so the dialog closes
                    // directly through the base class.
                    base.CloseDialog();
                }
            }
        }

        public override void Awake()
        {
            base.Awake();
            mBoosterPackInfo = null;
            mSparkleIndex = 0;
        }

        public void SetupScene(SCUserBoosterPackInfo inBoosterPackInfo)
        {
            base.SetupScene();

            SetBoosterPackInfo(inBoosterPackInfo);
            if (mBoosterPackInfo != null)
            {
                // The unlimited icon and text belong to the goodies type. The boost icon and
                // percent text belong only to the cook time type, with the percent taken from
                // GetMultiplier, so 50 shows as 50%.
                mPackUnlimitedIcon.SetActive(mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies));
                mPackBoostIcon.SetActive(mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeCookTime));
                int i;
                for (i = 0; i < mSparkleAnimList.Count; ++i)
                {
                    mSparkleAnimList[i].SetActive(false);
                }

                SCTextConfigManager.Instance().ApplyTextToTextComponent(mPackTimeText, "boost_sts_tme");
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mBoostPercentText, "boost_sts_prcnt");
                mBoostPercentText.SetText(string.Format("{0}%", mBoosterPackInfo.GetMultiplier()));
                mBoostPercentText.gameObject.SetActive(mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeCookTime));
                mHeaderText.text = string.Empty;
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "boost_sts_head");
                mHeaderText.SetText(mBoosterPackInfo.GetStatusHeader());
                mUnlimitedText.text = string.Empty;
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mUnlimitedText, "boost_sts_unlmtd");
                mUnlimitedText.gameObject.SetActive(mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies));

                SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "boost_sts_desc");
                mDescriptionText.SetText(mBoosterPackInfo.GetActiveDescription());
                mTimeDescriptionText.text = string.Empty;
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mTimeDescriptionText, "boost_sts_tme_desc");

                AnimationManager.Instance().LoadBoosterAnimation(mBoosterAnim, mBoosterPackInfo.GetIconPath());
                mOkBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK"));

                // When the mystery booster pack reports that the PIL benefit has been added, the
                // time text gets that benefit's text material.
                if (SCUserDetailsManager.Instance.GetMysteryBoosterPackInfo().IsPILBenefitAddedToBooster())
                {
                    SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(mPackTimeText,
                       TelraRaBenifitType.eEnhancedDailyBonus, SCDefaults.SC_UI_DESC_01_FONT_MATERIAL);
                }
            }

            // Starts the sparkle loop even without a pack; with the index at 0, the first call
            // hides item 0 and plays item 1.
            UpdateSparkleAnimation(null);
        }

        public void OnCloseButtonTapped()
        {
            base.CloseDialog();
        }

        /// <summary>
        /// Closes this dialog first, then asks the interface scene to open the booster purchase
        /// dialog.
        /// </summary>
        public void OnExtendButtonTapped()
        {
            base.CloseDialog();
            var scene = SceneHandler.Instance().mUserInterfaceScene;
            scene.ShowBoosterPackDialog(false);
        }

        /// <summary>
        /// Each run hides the current sparkle, moves to the next one with wrapping (with three
        /// sparkles the order is 0, 1, 2, 0), shows it, and plays it once with this method as the
        /// end callback. The sparkles therefore keep playing in turn for as long as each animation
        /// reaches its end.
        /// </summary>
        public void UpdateSparkleAnimation(object inObject)
        {
            mSparkleAnimList[mSparkleIndex].SetActive(false);
            mSparkleIndex = (mSparkleIndex + 1) % mSparkleAnimList.Count;
            mSparkleAnimList[mSparkleIndex].SetActive(true);
            AnimationManager.Instance().LoadAnimationForElement(mSparkleAnimList[mSparkleIndex], "ui/sparkle_anim",
                string.Empty, "assets/images/ui_graphics/level_up", false, 1, new AnimationDidEndSelector(UpdateSparkleAnimation));
        }
    }
}
