/*
 * Dialog that rewards chef hats when the day's calendar goal is met. Awake stores the hat image's
 * starting local position, and SetupScene moves the hat back there each time it runs. SetupScene
 * then reads the reward amount for the current day and the hat type for the event before it fills
 * the icon, the date block, the texts and the star glow. The collect button, wired up in Start,
 * marks the day complete, schedules a tick 0.5 seconds later, grants the hats with a fly-out
 * animation and closes. CloseDialogForcefully does the same thing without the tick.
 */
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace StarChef
{
    public class ChefsChallengeGoalCompletedScene : DialogScene
    {
        public const int ASSET_BUNDLE_ID = 15094;
        public GameObject mGoalCmpltdStarGlow;
        public GameObject mGoalCmpltdDateBlock;
        public Image mGoalCmpltdChefHat;
        public GameObject mGoalCmpltdButton;
        public Text mGoalCmpltdUpStringTxt;
        public Text mGoalCmpltdUpStringTxt1;
        public Text mGoalCmpltdCollectTxt;
        public Text mGoalCmpltdColTxt;
        public Text mGoalCmpltdDateTxt;

        public GameObject mGoalCmpltdDtDateBlock;
        public GameObject mGoalCmpltdDtDateBlockOutline;

        /// <summary>
        /// Reward amount and hat type are read in SetupScene and used later by the text and by the
        /// collection step.
        /// </summary>
        int mChefHatAmount;
        int mChefHatId;
        /// <summary>
        /// Starting local position of the hat image. The collection animation starts from the hat's
        /// current position, so this lets each showing start from the same place.
        /// </summary>
        Vector3 mCmpltdChefHatPos;

        void Start()
        {
            this.mGoalCmpltdButton.GetComponent<Button>().onClick.AddListener(OnClickGoalCompletedButton);
        }


        public override void Awake()
        {
            base.Awake();
            mCmpltdChefHatPos = mGoalCmpltdChefHat.transform.localPosition;
        }

        public override void SetupScene()
        {
            base.SetupScene();

            mGoalCmpltdChefHat.transform.localPosition = mCmpltdChefHatPos;

            // The hat amount must be set before SetUpTextInfo, which shows it as "+amount". For
            // example, 5 is shown as "+5".
            mChefHatAmount = SCDailyCalendarEventManager.Instance.GetDailyCalendarChefHatRewardCountForDay(SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber());
            mChefHatId = SCDailyCalendarEventConfigManager.Instance.GetCalendarEventChefHatType(SCDailyCalendarEventManager.Instance.GetDailyCalendarEventId());

            string chefHatFilePath = null;

            // Hat type 1 uses the standard icon, and any other type, such as 2, uses the premium
            // icon.
            if (mChefHatId == 1)
            {
                chefHatFilePath = "assets/images/ui_graphics/gameplay_scene/chef_hat_standard_icon.png";
            }
            else
            {
                chefHatFilePath = "assets/images/ui_graphics/gameplay_scene/chef_hat_premium_icon.png";
            }

            UIUtilities.FillImage(mGoalCmpltdChefHat, chefHatFilePath, null, "gen_texture/", true);

            SetUpDateBlockSchema();
            SetUpTextInfo();
            SetStarGlow();
        }

        /// <summary>
        /// Writes the current day number into the date block and colours its text, its fill and its
        /// outline with the calendar defaults.
        /// </summary>
        public void SetUpDateBlockSchema()
        {
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mGoalCmpltdDateTxt, "dl_cal_gl_cmpltd_date_txt", false, false, false);
            GameObject_Ext.SetText(mGoalCmpltdDateTxt, SCDailyCalendarEventManager.Instance.GetDailyCalendarDayNumber().ToString());
            mGoalCmpltdDateTxt.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_ACTIVE_TXT);
            mGoalCmpltdDtDateBlock.GetComponent<Image>().color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_DAILY_CALENDAR_NORMAL_ACTIVE);
            mGoalCmpltdDtDateBlockOutline.GetComponent<Image>().color = UIUtilities.ConvertToUnityColor(SCDefaults.SC_DAILY_CALENDAR_DATEBLOCK_OULINE);
        }

        public void SetUpTextInfo()
        {
            if (SCUtilities.IsDeviceIPad())
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mGoalCmpltdUpStringTxt, "dl_cal_gl_cmpltd_up_strng_txt", false, false, false);
            }
            else
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mGoalCmpltdUpStringTxt, "dl_cal_gl_cmpltd_up_strng_txt_ip", false, false, false);
            }
            GameObject_Ext.SetText(mGoalCmpltdUpStringTxt, CLocalizationManager.Instance().GetLocalizedStringForKey("DL_CAL_GL_COMPLTD_UP_STRNG_TXT", string.Empty));

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mGoalCmpltdUpStringTxt1, "dl_cal_gl_cmpltd_up_strng1_txt", false, false, false);
            GameObject_Ext.SetText(mGoalCmpltdUpStringTxt1, CLocalizationManager.Instance().GetLocalizedStringForKey("CONGRATS", string.Empty));

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mGoalCmpltdCollectTxt, "dl_cal_gl_cmpltd_col_btn_txt", false, false, false);
            GameObject_Ext.SetText(mGoalCmpltdCollectTxt, CLocalizationManager.Instance().GetLocalizedStringForKey("BTN_COLLECT", string.Empty));

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mGoalCmpltdColTxt, "dl_cal_gl_cmpltd_col_txt", false, false, false);
            GameObject_Ext.SetText(mGoalCmpltdColTxt, "+" + mChefHatAmount);
        }

        public void SetStarGlow()
        {
            GameObject_Ext.RemoveAllChilds(mGoalCmpltdStarGlow);
            AnimationManager.Instance().LoadAnimationForElement(mGoalCmpltdStarGlow, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null);
        }

        /// <summary>
        /// The day is marked complete first. The tick is only scheduled here and runs 0.5 seconds
        /// later, after this dialog has closed.
        /// </summary>
        public void OnClickGoalCompletedButton()
        {
            SCDailyCalendarEventManager.Instance.SetDayGoalComplete();
            Neuron.CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new Neuron.CSelector(SCUserInterfaceManager.Instance().GetUserInterfaceScene().AddTickAfterDayGoalCompletion), SCUserInterfaceManager.Instance().GetUserInterfaceScene(), 0.5f);
            CollectChefHats();
            CloseDialog();
        }

        /// <summary>
        /// Adds the hats to the user's balance and reports them with source 3. It then starts the
        /// collection animation from the hat image's world position and size, so the animation
        /// begins where the icon sits on screen.
        /// </summary>
        public void CollectChefHats()
        {
            SCUserDetailsManager.Instance.AddChefHats(mChefHatId, mChefHatAmount);
            SCEventManager.Instance.SendChefHatSourcesByLevelEvent(3, mChefHatAmount);

            RectTransform chStd = (RectTransform)mGoalCmpltdChefHat.GetComponent<RectTransform>();
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefHatsCollectionAnimation(
                mGoalCmpltdChefHat.transform.position, chStd.sizeDelta, mChefHatId, mChefHatAmount, null);
        }

        /// <summary>
        /// Grants the same reward as the button path but schedules no tick, so the day still counts
        /// as complete and the hats are still collected.
        /// </summary>
        public void CloseDialogForcefully()
        {
            SCDailyCalendarEventManager.Instance.SetDayGoalComplete();
            CollectChefHats();
            CloseDialog();
        }
    }

}
