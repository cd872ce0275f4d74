/*
 * Shows a cross-promotion dialog for another game, with a download button and a close button.
 * Start rebinds both buttons. SetupScene localizes the texts, records the view once for a positive
 * promotion message id, and fills the background from a promo image in the documents directory
 * when that file exists. Tapping download marks the store link as visited and hides the promotion
 * button on the main interface. It then opens a store URL, records a conversion for a positive
 * message id, and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Neuron;
using SegTar;
namespace StarChef
{
    /// <summary>
    /// Remy cross promotion dialog.
    /// </summary>
    public class RemyCrossPromotionDialog : DialogScene
    {
        /// <summary>
        /// The m title text.
        /// </summary>
        public Text mHeaderText;

        /// <summary>
        /// The m download now button.
        /// </summary>
        public Button mDownLoadNowBtn;

        /// <summary>
        /// The m download now btn text.
        /// </summary>
        public Text mDownLoadNowBtnText;


        /// <summary>
        /// The m close button.
        /// </summary>
        public Button mCloseButton;

        /// <summary>
        /// The background image.
        /// </summary>
        public Image mBgImage;

        /// <summary>
        /// The buttons are rebound in Start after clearing listeners, so each tap triggers exactly
        /// one handler.
        /// </summary>
        private void Start()
        {
            if (mDownLoadNowBtn != null)
            {
                mDownLoadNowBtn.onClick.RemoveAllListeners();
                mDownLoadNowBtn.onClick.AddListener(OnVistButtonTapped);
            }
            if (mCloseButton != null)
            {
                mCloseButton.onClick.RemoveAllListeners();
                mCloseButton.onClick.AddListener(OnCloseButtonTapped);
            }
        }

        public override void SetupScene()
        {
            base.SetupScene();
            mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("REMY_PRMO_HDR"));
            mDownLoadNowBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("REMY_VST_TXT"));
            int msgId = SCUserDetailsManager.Instance.GetRemyCrossPromoSegMsgId();
            // The view is reported only for a positive message id and only once. The viewed flag
            // is set after both events, so later openings send nothing.
            if (msgId > 0 && SCUserDetailsManager.Instance.HasViewedRemyCrossPromotion() == false)
            {
                SegTarEventsManager.Instance.SegtarViewed(msgId);
                SCEventManager.Instance.SendRemyCrossPromotionViewedEvent(msgId);
                SCUserDetailsManager.Instance.SetHasViewedRemyCrossPromotion(true);
            }
            // Existence is checked on the full documents path, but FillImage receives the relative
            // path. Without the file, the background keeps its prefab image.
            string bgpath = CPathUtilities.GetApplicationDocumentsDirectory() + "/assets/images/ui_graphics/cross_promo/promo.png";
            if (CPathUtilities.IsFileExistsAtPath(bgpath))
            {
                UIUtilities.FillImage(mBgImage, "assets/images/ui_graphics/cross_promo/promo.png", (Texture2D texObj) =>
                {
                    // Each loaded texture name is added to the inherited list at most once; null
                    // lists or textures are skipped.
                    if (mLoadedTextureNames != null && texObj != null && mLoadedTextureNames.Contains(texObj.name) == false)
                    {
                        mLoadedTextureNames.Add(texObj.name);
                    }
                }, "gen_texture/RemyCrossPromotionDialog/");
            }
        }

        /// <summary>
        /// The coroutine waits for the download and puts it on the background as a full,
        /// centre-pivoted sprite. On an error it keeps the current image. The request is disposed
        /// in both cases.
        /// </summary>
        IEnumerator FetchCrossPromoBGImage(string inURL)
        {
            WWW imageFetcher = new WWW(inURL);
            yield return imageFetcher;

            if (string.IsNullOrEmpty(imageFetcher.error))
            {
                Texture2D tex = imageFetcher.texture as Texture2D;
                if (tex != null)
                {
                    Rect rec = new Rect(0, 0, tex.width, tex.height);
                    Sprite s = Sprite.Create(tex, rec, new Vector2(0.5f, 0.5f), 100.0f);
                    if (s != null)
                    {
                        mBgImage.sprite = s;
                    }
                }
            }
            imageFetcher.Dispose();
        }

        public void OnCloseButtonTapped()
        {
            CloseDialog();
        }

        public void OnVistButtonTapped()
        {
            SCAudioManager.SC_PLAY_SFX("tap");
            SCUserDetailsManager.Instance.SetHasVisitedRemyStoreLink(true);
            UserInterfaceScene uis = SceneHandler.Instance().mUserInterfaceScene;
            // The interface scene must exist here, because its promotion button is hidden without
            // a null check.
            uis.mRemyCrossPromoBtn.gameObject.SetActive(false);
            string strPlayStoreLink = string.Empty;
            // The URL stored in user details is preferred, with the config value as fallback. If
            // both are empty, no URL opens but the rest still runs.
            strPlayStoreLink = SCUserDetailsManager.Instance.GetRemyCrossPromoPlayStoreURL();
            if (string.IsNullOrEmpty(strPlayStoreLink))
            {
                strPlayStoreLink = SCGameVariablesConfigManager.Instance().GetRemyPlayStoreLink();
            }

            if (string.IsNullOrEmpty(strPlayStoreLink) == false)
            {
                Application.OpenURL(strPlayStoreLink);
            }

            // Unlike the view report, the conversion has no once-only flag, so each tap with a
            // positive id reports again.
            int msgId = SCUserDetailsManager.Instance.GetRemyCrossPromoSegMsgId();
            if (msgId > 0)
            {
                SCEventManager.Instance.SendRemyCrossPromotionConvertedEvent(msgId);
                SegTarEventsManager.Instance.SegtarConverted(msgId);
            }
            // The dialog closes whether or not a store link was opened.
            CloseDialog();
        }
    }
}
