/*
 * Shows a recommended music track as a banner that slides down from above the canvas. Callers set
 * the resource id, name and artwork URL template before SetupScene. SetupScene then fills the
 * texts, records the time of the recommendation and starts a coroutine that downloads the artwork.
 * It slides the banner in and starts playback. Outside the tutorial path the banner slides back up
 * after four seconds and closes. During tutorial step 371 it stays open until Hide or CloseDialog
 * runs, and CloseDialog completes that step.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
using AppleMusic;
using System;
using System.Collections;
using System.Collections.Generic;

namespace StarChef
{
    public class RecommendedMusicPopupScene : DialogScene
    {
        public Text m_HeaderText;
        public Text mDescriptionText;
        public Image m_Artwork;

        private string m_MusicResourceId;
        private string m_MusicResourceName;
        private string m_MusicResourceArtworkURL;
        /// <summary>
        /// Hidden starting Y computed in SetupScene; Hide slides back to it.
        /// </summary>
        private float m_PosY;

        public string musicResourceId
        {
            set { m_MusicResourceId = value; }
            get { return m_MusicResourceId; }
        }

        public string musicResourceName
        {
            set { m_MusicResourceName = value; }
            get { return m_MusicResourceName; }
        }

        public string musicResourceArtworkURL
        {
            set { m_MusicResourceArtworkURL = value; }
            get { return m_MusicResourceArtworkURL; }
        }

        public override void SetupScene()
        {
            base.SetupScene();
            // The localized header is a fallback. Any non-null resource name, even an empty one,
            // replaces it on the next check.
            GameObject_Ext.SetText(m_HeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("REC_MSC_HD"));

            if (m_MusicResourceName != null)
            {
                GameObject_Ext.SetText(m_HeaderText, m_MusicResourceName);
            }

            GameObject_Ext.SetText(mDescriptionText, CLocalizationManager.Instance().GetLocalizedStringForKey("REC_MSC_DESC"));
            int currentTime = (int)SCGameTimeManager.Instance().GetCurrentTime();
            // Stores the current game time, truncated to int, each time the popup is set up.
            PlayerPrefsManager.Instance().SetAppleMusicDailyRecommendationsTime(currentTime);

            //{w} replace with width of m_Artwork.
            int width = (int)Mathf.Round(m_Artwork.GetComponent<RectTransform>().sizeDelta.x);
            // musicResourceArtworkURL must be set before SetupScene, because Replace is called on
            // it directly. The {h} and {w} placeholders both take the artwork width rounded to an
            // int, for example 199.6 becomes "200", and {f} becomes png.
            m_MusicResourceArtworkURL = m_MusicResourceArtworkURL.Replace("{h}", width.ToString());
            m_MusicResourceArtworkURL = m_MusicResourceArtworkURL.Replace("{w}", width.ToString()); //Yes, square image
            m_MusicResourceArtworkURL = m_MusicResourceArtworkURL.Replace("{f}", "png");
            Neuron.CCoroutineCreator.Instance().MakeCoroutine(DownloadArtwork());

            GameObject notificationDropDownGO = this.gameObject;
            Vector3 uiPos = notificationDropDownGO.transform.localPosition;

            RectTransform parentHolder = null;
            parentHolder = SCStarChefDelegate.Instance().LoadedCanvas.GetComponent<RectTransform>();
            // Places the banner above the canvas centre by half the canvas height plus a quarter
            // of its own height, and saves that Y for Hide. With a canvas 1000 high and a banner
            // 200 high, this gives 500 + 50 = 550.
            m_PosY = uiPos.y = parentHolder.rect.height / 2.0f + notificationDropDownGO.GetComponent<RectTransform>().rect.height / 4.0f;
            // The open position is half the banner's height below the start, so 550 - 100 = 450 in
            // the same example.
            float openPosition = (uiPos.y - (notificationDropDownGO.GetComponent<RectTransform>().rect.height / 2.0f));
            notificationDropDownGO.transform.localPosition = uiPos;


            // If no tutorial is running and step 371 is not done, this shows that step and leaves
            // the banner open after playback starts. Otherwise the banner closes itself.
            if (!SCTutorialManager.Instance().GetIsTutorialActive() && !SCTutorialManager.Instance().IsTutorialStepCompleted(371))
            {
                SCTutorialManager.Instance().ShowTutorialStep(371);
                LeanTween.moveLocalY(notificationDropDownGO, openPosition, 0.75f).setOnComplete(delegate()
                {
                    AppleMusicManager.Instance.Play();
                });
            }
            else
            {
                LeanTween.moveLocalY(notificationDropDownGO, openPosition, 0.75f).setOnComplete(delegate()
                {
                    AppleMusicManager.Instance.Play();
                    // After four seconds the banner slides back to uiPos.y, which the closure
                    // captured and which equals m_PosY, and then closes.
                    LeanTween.delayedCall(4.0f, delegate
                    {
                        LeanTween.moveLocalY(notificationDropDownGO, uiPos.y, 0.5f).setOnComplete(delegate()
                        {
                            CloseDialog();
                        });
                    });
                });
            }
        }

        public override void CloseDialog()
        {
            // Completes the tutorial only when 371 is the current step, so closing by any path
            // finishes the step shown in SetupScene.
            if (SCTutorialManager.Instance().GetIsTutorialActive() && SCTutorialManager.Instance().GetCurrentTutorialNumber() == 371)
            {
                SCTutorialManager.Instance().TutorialStepCompleted();
            }

            base.CloseDialog();
        }

        /// <summary>
        /// Will hide only  the notification.
        /// </summary>
        public void Hide()
        {
            // Slides back to the start Y saved in SetupScene over half a second, then runs
            // CloseDialog.
            LeanTween.moveLocalY(gameObject, m_PosY, 0.5f).setOnComplete(delegate()
            {
                CloseDialog();
            });
        }

        /// <summary>
        /// Yields until the request finishes; an empty URL downloads nothing and leaves the artwork
        /// unchanged.
        /// </summary>
        IEnumerator DownloadArtwork()
        {
            if (!string.IsNullOrEmpty(m_MusicResourceArtworkURL))
            {
                using (WWW www = new WWW(m_MusicResourceArtworkURL))
                {
                    yield return www;

                    // Looks the dialog up again instead of using this, so the sprite is applied
                    // only if a popup of this type is still registered when the download ends.
                    RecommendedMusicPopupScene recommendedMusicPopup = (RecommendedMusicPopupScene)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.RecommendedMusicPopupScene);


                    if (recommendedMusicPopup != null && string.IsNullOrEmpty(www.error))
                    {
                        Texture2D artwork = www.texture;
                        if (artwork != null)
                        {
                            Rect rec = new Rect(0, 0, artwork.width, artwork.height);
                            // The sprite covers the whole texture, with a centred pivot and 100
                            // pixels per unit.
                            Sprite spriteToUse = Sprite.Create(artwork, rec, new Vector2(0.5f, 0.5f), 100);
                            if (spriteToUse != null)
                            {
                                recommendedMusicPopup.m_Artwork.sprite = spriteToUse;
                            }
                        }
                    }

                    www.Dispose();
                }
            }
        }
    }
}
