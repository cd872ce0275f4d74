/*
 * Dialog that announces an upcoming chef challenge. Start fills the header, description, time and
 * OK labels from text config keys and makes the OK button close the dialog. Update then refreshes
 * the time label every frame with the time left until the next event starts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class ChefChallengeCommingSoonDialog : DialogScene
    {
        public const int ASSET_BUNDLE_ID = 15090;
        public Text             mDescription;

        public Text             mOkText;

        public Text             mHeaderText;
        public Text             mTimeText;

        public Button           mOkButton;

        void Start() 
        {
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "dly_cal_cmng_soon_hdr");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescription, "dly_cal_cmng_soon_desc");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mTimeText,    "dly_cal_cmng_soon_time");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mOkText,      "dly_cal_cmng_soon_ok");
            mOkButton.onClick.AddListener(OkButtonTapped);
        }

        void Update() 
        {
            // This runs every frame so the countdown stays current. The target is the start date
            // of the event that follows the coming-soon period, converted to local time before its
            // difference from game time is taken.
            double inCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
            double inComeBackTime = SCDailyCalendarEventConfigManager.Instance.GetCalendarEventStartDate(SCDailyCalendarEventConfigManager.Instance.GetEventIdForEventAfterComingSoon());

            double timeFromCurrentGameTime = SCUtilities.GetTimeDifferenceInSeconds(SCUtilities.GetLocalTime(inComeBackTime), inCurrentTime);

            mTimeText.SetText(SCUtilities.GetShortStringForTime(timeFromCurrentGameTime, false));
        }

        public void OkButtonTapped()
        {
            CloseDialog();
        }
    }
}
