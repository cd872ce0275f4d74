/*
 * Runs the share prompt shown for a star rating and uses an FBShareDialog for its widgets. Awake
 * wires the share and close buttons. SetupScene lets the panel reset itself, then shows the
 * current star rating's icon and fills the texts with the cash reward for that rating. Sharing
 * looks up the rating details and their Facebook story config, builds the Open Graph story
 * properties, publishes them and disables the share button. The dialog closes after every share
 * tap, even when details or story config are missing and nothing is published.
 */
namespace StarChef
{
    using Neuron;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;

    public class FBStarUpShareDialog : DialogScene
    {
        public FBShareDialog mfbShareDialog;
        private bool mIsInitailized;

        public override void Awake()
        {
            base.Awake();
            this.mfbShareDialog.mShareButton.onClick.AddListener(delegate {
                this.OnClickShareButton();
            });
            this.mfbShareDialog.mCloseButton.onClick.AddListener(delegate {
                base.CloseDialog();
            });
        }

        public void OnClickShareButton()
        {
            SCStarRating starRatingDetails = SCStarRatingConfigManager.Instance().GetStarRatingDetails(SCUserDetailsManager.Instance.GetStarRating());
            if (starRatingDetails != null)
            {
                SCFBStoryInfo fBStoryInfo = SCShareConfigManager.Instance.GetFBStoryInfo(starRatingDetails.GetFBStoryID());
                if (fBStoryInfo != null)
                {
                    // Title, description and caption are localized from the rating's keys;
                    // description and caption both use the designation description key.
                    Dictionary<string, object> inProperties = new Dictionary<string, object>();
                    inProperties.Add(CFacebookHandler.kFBGraphStoryObjectTitle, CLocalizationManager.Instance().GetLocalizedStringForKey(starRatingDetails.GetChefDesignationKey(), string.Empty));
                    inProperties.Add(CFacebookHandler.kFBGraphStoryObjectType, fBStoryInfo.GetObjectType());
                    inProperties.Add(CFacebookHandler.kFBGraphStoryObjectDescription, CLocalizationManager.Instance().GetLocalizedStringForKey(starRatingDetails.GetChefDesignationDescriptionKey(), string.Empty));
                    inProperties.Add(CFacebookHandler.kFBGraphStoryObjectCaption, CLocalizationManager.Instance().GetLocalizedStringForKey(starRatingDetails.GetChefDesignationDescriptionKey(), string.Empty));
                    string lastPathComponent = starRatingDetails.GetIconPath();
                    // The shared image is addressed by a fixed public share prefix plus the value
                    // CUtilities.LastPathComponent returns for the local icon path, so only that
                    // part of the local path reaches the story.
                    lastPathComponent = "http://www.studio-share.example/sc/share/" + CUtilities.LastPathComponent(lastPathComponent);
                    inProperties.Add(CFacebookHandler.kFBGraphStoryObjectImagePath, lastPathComponent);
                    inProperties.Add(CFacebookHandler.kFBGraphStoryActionType, fBStoryInfo.GetActionType());
                    inProperties.Add(CFacebookHandler.kFBGraphStoryActionProperty, fBStoryInfo.GetActionProperty());
                    // Reward amount and type travel with the story. The cash amount is looked up
                    // for the current rating, which is the same value SetupScene shows.
                    inProperties.Add(SCFacebookHandler.kSCFBOGShareRewardAmount, SCShareConfigManager.Instance.GetStarUpShareCash((int) SCUserDetailsManager.Instance.GetStarRating()));
                    inProperties.Add(SCFacebookHandler.kSCFBOGShareRewardType, (int)SCFBShareRewardType.eSCFBShareRewardTypeCash);
                    inProperties.Add(CFacebookHandler.kFBShareLink, SCGameVariablesConfigManager.Instance().GetFBShareLink());
                    inProperties.Add(SCFacebookHandler.kSCFBOGShareSource, 2);
                    inProperties.Add(CFacebookHandler.kFBGraphStoryActionGraphPath, fBStoryInfo.GetActionGraphPath());
                    inProperties.Add(SCFacebookHandler.kSCFBOGShareStoryID, fBStoryInfo.GetID());
                    SCFacebookHandler.Instance.PublishOpenGraphStory(inProperties, null, null, null);
                    this.mfbShareDialog.SetShareButtonActive(false);
                }
            }
            base.CloseDialog();
        }

        public override void SetupScene()
        {
            base.SetupScene();
            this.mfbShareDialog.SetupScene();
            // The star icon is shown only when rating details exist; otherwise it stays hidden
            // from FBShareDialog.SetupScene.
            SCStarRating starRatingDetails = SCStarRatingConfigManager.Instance().GetStarRatingDetails(SCUserDetailsManager.Instance.GetStarRating());
            if (starRatingDetails != null)
            {
                this.mfbShareDialog.mStarUp.SetImagePath(starRatingDetails.GetIconPath());
                this.mfbShareDialog.mStarUp.gameObject.SetIsVisible(true);
            }
            UnityEngine.UI.Text inText = null;
            inText = this.mfbShareDialog.mDescriptionText1;
            inText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_SHR_STR_DESC_1_NEW", string.Empty));
            object[] args = new object[] { SCShareConfigManager.Instance.GetStarUpShareCash((int) SCUserDetailsManager.Instance.GetStarRating()) };
            // Built from the same rating-based cash value that OnClickShareButton sends as the
            // story's reward amount.
            string str3 = CUtilities.CStringWithFormat("+%d", args);
            inText = this.mfbShareDialog.mDescriptionText2;
            inText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_SHR_STR_DESC_2", string.Empty));
            // Replaces the plain localized text set by FBShareDialog.SetupScene with the formatted
            // cash value, a space and that same localized text.
            this.mfbShareDialog.mGetRewardDesc.SetText(str3 + " " + CLocalizationManager.Instance().GetLocalizedStringForKey("FB_GET_REWARD_DESC", string.Empty));
            // Turns back on the icon background that FBShareDialog.SetupScene hid.
            this.mfbShareDialog.mIconBG.SetActive(true);
        }
    }
}
