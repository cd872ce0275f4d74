/*
 * Dialog that introduces the player to the day's calendar event. SetupScene hides the tutorial
 * arrow, fills the header with localized text taken from the current event's config, and loads a
 * lock-open animation into the mystery lock slots. Once the show animation has finished,
 * DialogShowComplete may start tutorial step 311 and then starts a looping star glow. Tapping the
 * mystery box opens the daily calendar scene, tells the tutorial handler, and closes this dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace StarChef
{
    public class ChefsChallengeBriefScene : DialogScene
    {
        public const int ASSET_BUNDLE_ID = 15093;
        public GameObject mCloseBtn;

        public GameObject mMysteryBox;

        public GameObject mHdrLine;
        public GameObject mHdrLine2;
        public GameObject mHdrDesign;
        public GameObject mStarGlow;
        public GameObject mTutorialArrow;

        public Text mHdrNameTxt;

        public GameObject[] mMysteryLockOpens;

        /// <summary>
        /// Runs the base setup first and then the three fill steps; SetupRemainingTimeUI has an
        /// empty body, so only the text and mystery box steps change anything.
        /// </summary>
        public override void SetupScene()
        {
            base.SetupScene();

            if (mTutorialArrow != null)
            {
                mTutorialArrow.SetActive(false);
            }

            SetupRemainingTimeUI();
            SetUpTextInfo();
            SetUpMysteryBox();
        }

        public void SetUpTextInfo()
        {
            // The event id picks which header key the config returns, and that key is then
            // localized.
            int calendarEventId = SCDailyCalendarEventManager.Instance.GetDailyCalendarEventId();

            if (SCUtilities.IsDeviceIPad())
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHdrNameTxt, "dl_cal_brf_hdr_name_txt", false, false, false);
            }
            else
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHdrNameTxt, "dl_cal_brf_hdr_name_txt_ip", false, false, false);
            }
            GameObject_Ext.SetText(mHdrNameTxt, CLocalizationManager.Instance().GetLocalizedStringForKey(SCDailyCalendarEventConfigManager.Instance.GetCalendarEventHeaderText(calendarEventId), string.Empty));

            mTutorialArrow.SetActive(false);
        }

        /// <summary>
        /// Fills the lock slots with the lock-open animation. With two blocks to collect, slots 0
        /// and 3 are skipped, so an array of four gets animations only in slots 1 and 2. With any
        /// other count, every slot is filled.
        /// </summary>
        public void SetUpMysteryBox()
        {
            int blockToCollectCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarBlockToCollectCount();

            for (int count = 0; count < mMysteryLockOpens.Length; count++)
            {
                GameObject mysteryLockOpen = mMysteryLockOpens[count];

                if (blockToCollectCount == 2 && (count == 0 || count == 3))
                {
                    continue;
                }

                // The slot is emptied before the new animation is loaded into it, so a repeated
                // setup does not stack a second animation on top of the first.
                GameObject_Ext.RemoveAllChilds(mysteryLockOpen);

                AnimationElement tEElement = AnimationManager.Instance().LoadAnimationForElement(mysteryLockOpen, "ui/daily_calendar_lock_open_anim", string.Empty, "assets/images/ui_graphics/calendar_scene", false, 1, null);
                Animator mEffectAnim = tEElement.animator;
            }
        }

        /// <summary>
        /// Maps a lock tag to a slot index. With two blocks, tag 1 gives 0, tag 3 gives 2, and any
        /// other tag gives 0. With four blocks the tag is returned as is. Any other block count
        /// gives 0.
        /// </summary>
        int GetIndexForLock(int lockTag)
        {
            int index = 0;

            int blockToCollectCount = SCDailyCalendarEventManager.Instance.GetDailyCalendarBlockToCollectCount();
            if (blockToCollectCount == 2)
            {
                if (lockTag == 1)
                {
                    index = 0;
                }
                else if (lockTag == 3)
                {
                    index = 2;
                }
            }
            else if (blockToCollectCount == 4)
            {
                index = lockTag;
            }

            return index;
        }

        public void SetupRemainingTimeUI()
        {
        }

        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(inObject);

            // The tutorial branch runs only while step 311 is incomplete, and while it runs the
            // close button stays hidden.
            if (!SCTutorialManager.Instance().IsTutorialStepCompleted(311u))
            {
                SCTutorialManager.Instance().ShowTutorialStep(311u);
                mCloseBtn.SetActive(false);
                if (mTutorialArrow != null)
                {
                    mTutorialArrow.SetActive(true);
                    AnimationManager.Instance().LoadAnimationForElement(mTutorialArrow, "ui/tutorial_arrow_anim", null, null, true, 1, null);

                    // Turns the arrow 180 degrees about the Z axis so that it points the opposite
                    // way.
                    mTutorialArrow.transform.localRotation = Quaternion.AngleAxis(180, Vector3.forward);
                }
            }

            GameObject_Ext.RemoveAllChilds(mStarGlow);

            if (mStarGlow != null)
            {
                AnimationManager.Instance().LoadAnimationForElement(mStarGlow, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null);
            }
        }

        public void HandleTouchEndEvent(object target)
        {
        }

        public void OnClickMysteryBox()
        {
            // Opens the calendar scene before the tutorial callback and before this dialog closes.
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyCalendarScene();
            SCTutorialManager.Instance().GetTutorialHandler().DailyCalendarBriefSceneCallback();
            CloseDialog();
        }
    }
}
