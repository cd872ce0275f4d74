/*
 * Shows the success dialog at the end of the calendar event, with an optional Facebook share.
 * mCanShareOnFB follows the checkbox and starts on when a Facebook session is already open. The
 * share button posts a feed story when sharing is allowed, sends completion gifts to friends
 * either way, and closes the dialog half a second later.
 */
using Neuron;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class ChefChallengeShareYourSuccess : DialogScene
    {
        public const int ASSET_BUNDLE_ID = 15104;
        public Text mHeader;
        public Text mDescription;
        public Text mTimeLineShare;
        public Text mShareText;
        public Button mFBButton;
        public Button mShareButton;
        public Button mCloseButton;
        public Toggle mFBCheckBox;

        /// <summary>
        /// Set in SetupScene when a session is open, and copied from the toggle by
        /// OnCheckBoxTapped.
        /// </summary>
        bool mCanShareOnFB;

        void Start()
        {
            // The close listener is added once in Start; the Facebook and share buttons are wired
            // in SetupScene.
            mCloseButton.onClick.AddListener(() => { CloseDialog(); });
        }

        public override void SetupScene()
        {
            base.SetupScene();
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeader, "dl_cal_succ_dia_upstrng1");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescription, "dl_cal_succ_dia_upstrng2");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mTimeLineShare, "dl_cal_succ_dia_share_txt");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mShareText, "dl_cal_succ_dia_collect_txt");

            mFBButton.onClick.AddListener(OnFBButtonTapped);
            mShareButton.onClick.AddListener(OnShareButtonTapped);

            // With a null checkbox, sharing stays off even when a session is open.
            if (CFacebookHandler.SharedManager().IsSessionOpen() && mFBCheckBox != null)
            {
                mFBCheckBox.isOn = true;
                mCanShareOnFB = true;
            }
        }

        public override void OnDestroy()
        {
            mFBButton.onClick.RemoveListener(OnFBButtonTapped);
            mShareButton.onClick.RemoveListener(OnShareButtonTapped);
            LeanTween.cancel(gameObject);
            base.OnDestroy();
        }

        public void OnCheckBoxTapped()
        {
            if (mFBCheckBox.isOn)
            {
                mCanShareOnFB = true;
            }
            else
            {
                mCanShareOnFB = false;
            }
        }

        public void OnFBButtonTapped()
        {
            SCFacebookFriend.Instance.LoginToFacebook();
        }

        public void OnShareButtonTapped()
        {
            // Without share permission a login is started. mCanShareOnFB is not changed here, so
            // the share below runs only if it was already on.
            if (!mCanShareOnFB)
            {
                SCFacebookFriend.Instance.LoginToFacebook();
            }

            if (mCanShareOnFB)
            {
                ShareSuccessOnFacebook();
                SCEventManager.Instance.SendDailyCalendarFBShareEvent();
            }

            // Gifts are sent whether or not a story was shared. The 0.5 s close is tied to this
            // gameObject and is cancelled in OnDestroy.
            SCDailyCalendarEventManager.Instance.SendCalendarEventCompletionGiftToFriends();
            LeanTween.delayedCall(gameObject, 0.5f, () => { CloseDialog(); });
        }

        /// <summary>
        /// Builds the feed dialog parameters from the localized header and description keys, the
        /// configured share link, a fixed image address and an empty caption.
        /// </summary>
        void ShareSuccessOnFacebook()
        {
            string fbShareHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("DL_CAL_FB_SHARE_HDR");
            string imageCaptionText = string.Empty;
            string fbShareDescText = CLocalizationManager.Instance().GetLocalizedStringForKey("DL_CAL_FB_SHARE_DESC_MYST_BOX");
            string fbShareImageUrl = "http://www.gamestudio.example/share_images/mystery_box.jpg";

            Dictionary<string, object> fbShareParams = new Dictionary<string, object>();

            fbShareParams.Add(CFacebookHandler.kFBShareLink, SCGameVariablesConfigManager.Instance().GetFBShareLink());
            fbShareParams.Add(CFacebookHandler.kFBShareName, fbShareHeaderText);
            fbShareParams.Add(CFacebookHandler.kFBShareCaption, imageCaptionText);
            fbShareParams.Add(CFacebookHandler.kFBShareDescription, fbShareDescText);
            fbShareParams.Add(CFacebookHandler.kFBShareImageURL, fbShareImageUrl);

            CFacebookHandler.SharedManager().ShareUsingFeedDialog(fbShareParams, this, null, null);
        }
    }
}
