/*
 * Dialog shown when a daily calendar chef challenge fails. SetupScene fills the labels, wires the
 * close button and shows one of two mystery box images based on the event's reward count. Once the
 * dialog has appeared, all daily calendar main scenes behind it are closed. Closing marks the
 * event completed and reports it as not attempted, and the talk-to-us path does the same after
 * opening a support page or mail window.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class ChefChallengeFailureScene : DialogScene
    {
        public const int ASSET_BUNDLE_ID = 15092;
        public Text             mHeaderText;

        public Text             mDescTextOne;
        public Text             mDescTextTwo;

        public Text             mTimeTextOne;
        public Text             mTimeTextTwo;

        public Image            mMysteryBoxOne;
        public Image            mMysteryBoxTwo;

        public Button           mCloseButton;

        /// <summary>
        /// Applies the header, description and time texts from config keys and hooks up the close
        /// button. SetupScene calls this.
        /// </summary>
        void Initilize() 
        {
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "dl_cal_fail_upstrng");

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescTextOne, "dl_cal_fail_dwnstrng1");

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescTextTwo, "dl_cal_fail_dwnstrng2");

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mTimeTextOne, "dl_cal_fail_dwnstrng3");

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mTimeTextTwo, "dl_cal_fail_dwnstrng4");
            
            mCloseButton.onClick.AddListener(OnCloseButtonTapped);
        }

        public override void SetupScene()
        {
            base.SetupScene();
            Initilize();
            
            mMysteryBoxOne.gameObject.SetActive(false);
            mMysteryBoxTwo.gameObject.SetActive(false);

            // A reward count of exactly 4 shows the second box image, and any other count shows
            // the first, so exactly one box ends up visible.
            if ( SCDailyCalendarEventConfigManager.Instance.GetDecorOrMystryRewardCount( SCDailyCalendarEventManager.Instance.GetDailyCalendarEventId() ) == 4 )
            {
                mMysteryBoxTwo.gameObject.SetActive(true);
            }
            else   
            {
                mMysteryBoxOne.gameObject.SetActive(true);
            }
        }

        public override void DialogShowComplete( object inObject )
        {
            base.DialogShowComplete(inObject);
            SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            userInterfaceScene.CloseAllDailyCalendarMainScenes();
        }

        public void OnTalkToUsButtonTapped()
        {
            ShowTalkToUsPage();
            UpdateEventCompletion();
            CloseDialog();
        }

        public void OnCloseButtonTapped()
        {
            UpdateEventCompletion();
            CloseDialog();
        }

        public void UpdateEventCompletion()
        {
            // Records the calendar event as completed and sends the not-attempted event. Both the
            // close and the talk-to-us handlers call this.
            SCDailyCalendarEventManager.Instance.CalendarEventCompleted();
            SCEventManager.Instance.SendDailyCalendarEventNotAttemptedEvent();
        }

        private void ShowTalkToUsPage()
        {
            // Without a network connection, only an alert is shown. With one, a game variable
            // chooses between the FAQ page shown through SCHelpshiftHandler and the in-app
            // talk-to-us mail window. The FAQ path first stops the music and resets the stored
            // unread message count to 0.
            if (SCNetworkInterface.Instance().IsConnectedToNetwork())
            {
                if (SCGameVariablesConfigManager.Instance().ShouldShowFreshDeskSupportPage())
                {
                    SCAudioManager.SC_STOP_MUSIC();
                    PlayerPrefs.SetInt("unread_msg_cnt", 0);
                    SCHelpshiftHandler.Instance().ShowFAQs(1);
                }
                else
                {
                    CInAppMailManager mailManager = CInAppMailManager.Instance;
                    mailManager.DisplayTalkToUsMailWindow();
                }

            }
            else
            {
                SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
            }
        }
    }
}
