/*
 * Presents a Facebook native ad inside a dialog and routes its two buttons. SetupScene applies
 * configured text styles and hides the rating stars. SetupWithNativeAd then fills the texts, icon
 * and cover from the ad and stores it, and the close and install handlers wired in Awake both act
 * on that stored ad. Install reports the click to two analytics events and runs the ad's call to
 * action, while close may unload the ad for its placement. With no ad set, either button only
 * closes the dialog and unloads unused assets.
 */
namespace StarChef
{
    using Neuron;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class FBNativeAdDialog : DialogScene
    {
        public UnityEngine.UI.Button mCloseButton;
        public UnityEngine.UI.Image mCoverImage;
        public UnityEngine.UI.Image mIcon;
        public GameObject[] mStar;
        public GameObject mPrivacyIcon;
        public UnityEngine.UI.Button mInstallButton;
        public UnityEngine.UI.Text mBodyText;
        public UnityEngine.UI.Text mInstallButtonText;
        public UnityEngine.UI.Text mSocialContextText;
        public UnityEngine.UI.Text mTitleText;
        public UnityEngine.UI.Text mSponseredText;
        /// <summary>
        /// Set only by SetupWithNativeAd and null until then, in which case both button handlers
        /// skip all ad work.
        /// </summary>
        private CFBNativeAd mCurrentNativeAd;

        public override void Awake()
        {
            base.Awake();
            this.mCloseButton.onClick.AddListener(delegate {
                this.OnClickCloseButton();
            });
            this.mInstallButton.onClick.AddListener(delegate {
                this.OnClickInstallButton();
            });
        }

        public void OnClickCloseButton()
        {
            if (this.mCurrentNativeAd != null)
            {
                SCNativeAdInfo nativeAdInfoWithPlacementId = SCAdConfigManager.Instance.GetNativeAdInfoWithPlacementId(this.mCurrentNativeAd.placementID);
                // The placement's ad is unloaded only when config exists for it and both its
                // per-day and per-hour limits are zero or more; a missing config or a negative
                // limit leaves the ad loaded.
                if (((nativeAdInfoWithPlacementId != null) && (nativeAdInfoWithPlacementId.GetCountPerDayLmt() >= 0)) && (nativeAdInfoWithPlacementId.GetCountPerHourLmt() >= 0))
                {
                    CFacebookHandler.SharedManager().UnloadNativeAdWithPlacementID(this.mCurrentNativeAd.placementID);
                }
            }
            base.CloseDialog();
            // Both button paths call Unity's Resources.UnloadUnusedAssets after CloseDialog,
            // asking the engine to free loaded assets that nothing references any more.
            Resources.UnloadUnusedAssets();
        }

        public void OnClickInstallButton()
        {
            if (this.mCurrentNativeAd != null)
            {
                SCEventManager.Instance.SendAdInteractionsEvent((int)SCEventAdInteractions.eSCEventAdInteractionsAttributeFANClicks, 1);
                SCEventManager.Instance.SendFANClick_ApsalarEvent();
                this.mCurrentNativeAd.CallToAction();
            }
            base.CloseDialog();
            Resources.UnloadUnusedAssets();
        }

        public override void SetupScene()
        {
            base.SetupScene();
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mBodyText, "fnad_body", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mInstallButtonText, "fnad_inst", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mSocialContextText, "fnad_soc_ctx", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mTitleText, "fnad_title", false, false, false);
            DynamicTextImage.AddDynamicTextImageToText(this.mSponseredText, 1, true);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mSponseredText, "fnad_spnsd", false, false, false);
            // Every star is hidden here, and this class never shows one again.
            for (int i = 0; i < this.mStar.Length; i++)
            {
                this.mStar[i].SetIsVisible(false);
            }
        }

        public void SetupWithNativeAd(CFBNativeAd inNativeAd)
        {
            // A null ad is ignored, leaving any previously stored ad and its texts in place.
            if (inNativeAd != null)
            {
                this.mCurrentNativeAd = inNativeAd;
                // Dynamic text images are attached before SetText. The body passes 0 as the second
                // argument, while the social context and title pass 1, as the sponsored text does
                // in SetupScene.
                DynamicTextImage.AddDynamicTextImageToText(this.mBodyText, 0, true);
                this.mBodyText.SetText(inNativeAd.GetBodyText());
                this.mInstallButtonText.SetText(inNativeAd.GetInstallText());
                DynamicTextImage.AddDynamicTextImageToText(this.mSocialContextText, 1, true);
                this.mSocialContextText.SetText(inNativeAd.GetSocialContextText());
                DynamicTextImage.AddDynamicTextImageToText(this.mTitleText, 1, true);
                this.mTitleText.SetText(inNativeAd.GetTitleText());
                this.mIcon.UseTexture(inNativeAd.GetIconTexture());
                this.mCoverImage.UseTexture(inNativeAd.GetCoverTexture());
            }
        }
    }
}
