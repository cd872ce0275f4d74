/*
 * Shows a recommended music track with a name, artwork and a play button. The three resource
 * properties must be set before SetupScene, and the artwork URL must be non-null there. SetupScene
 * fills the texts, stores the current game time via PlayerPrefsManager, and resolves the artwork
 * URL template to the Image's width. It then starts DownloadArtwork as a coroutine. The coroutine
 * downloads the image and sets it as a sprite on the dialog instance that SceneHandler returns.
 * Play passes the resource id to AppleMusicManager and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using Neuron;

namespace StarChef
{
    public class RecommendedMusicDialog : DialogScene
    {
        public Text m_HeaderText;
        public Text m_NameText;
        public Text mDescriptionText;
        public Text m_PlayButtonText;
		public Image m_Artwork;

        private string m_MusicResourceId;
        private string m_MusicResourceName;
        private string m_MusicResourceArtworkURL;

        #region Public
        public string musicResourceId
        {
            get { return m_MusicResourceId; }
            set { m_MusicResourceId = value; }
        }

        public string musicResourceName
        {
            get { return m_MusicResourceName; }
            set { m_MusicResourceName = value; }
        }

        public string musicResourceArtworkURL
        {
            get { return m_MusicResourceArtworkURL; }
            set { m_MusicResourceArtworkURL = value; }
        }
        #endregion
		
        public override void SetupScene()
        {
            base.SetupScene();

            m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("REC_MSC_HD"));
            // With a null name, the name text keeps whatever it already shows.
            if (m_MusicResourceName != null)
            {
                m_NameText.SetText(m_MusicResourceName);
            }
            mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("REC_MSC_DESC"));
            m_PlayButtonText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLAY"));

            int currentTime = (int)SCGameTimeManager.Instance().GetCurrentTime();
            // The time of showing is saved, recording when the last daily recommendation was
            // displayed.
            PlayerPrefsManager.Instance().SetAppleMusicDailyRecommendationsTime(currentTime);

            // Only the width is read, and it fills both size placeholders, so the requested
            // artwork is square. A width of 299.6 rounds to 300, turning "{w}x{h}.{f}" into
            // "300x300.png".
            int artworkSize = (int)Mathf.Round(m_Artwork.GetComponent<RectTransform>().sizeDelta.x);

            m_MusicResourceArtworkURL = m_MusicResourceArtworkURL.Replace("{h}", artworkSize.ToString());
            m_MusicResourceArtworkURL = m_MusicResourceArtworkURL.Replace("{w}", artworkSize.ToString());
            m_MusicResourceArtworkURL = m_MusicResourceArtworkURL.Replace("{f}", "png");

            CCoroutineCreator.Instance().MakeCoroutine(DownloadArtwork());
        }

        IEnumerator DownloadArtwork()
        {
            // An empty URL ends the coroutine without a request.
            if (string.IsNullOrEmpty(m_MusicResourceArtworkURL) == false)
            {
                using (WWW www = new WWW(m_MusicResourceArtworkURL))
                {
                    yield return www;
                    // The sprite goes to the instance SceneHandler returns for this dialog type.
                    // If that lookup yields null, the download is discarded.
                    RecommendedMusicDialog recommendedMusicDlg = (RecommendedMusicDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.RecommendedMusicDialog);
                    if (recommendedMusicDlg != null)
                    {
						// On a download error the artwork keeps its previous sprite.
						if(string.IsNullOrEmpty(www.error))
						{
							Texture2D tex = www.texture as Texture2D;
	                        if(tex != null)
	                        {
	                            Rect rec = new Rect( 0, 0, tex.width, tex.height );
	                            // The sprite covers the whole texture, with a centred pivot and
	                            // 100 pixels per unit.
	                            Sprite s = Sprite.Create( tex, rec, new Vector2(0.5f, 0.5f), 100.0f );
	
	                            if (s != null)
	                            {
	                                recommendedMusicDlg.m_Artwork.sprite = s;
	                            }
	                        }
						}
                    }
					www.Dispose();
                }
            }
        }

        public void OnCloseButtonClick()
        {
            CloseDialog();
        }

        public void OnPlayButtonClick()
        {
            // Playback uses only the resource id; the name and artwork are for display.
            AppleMusic.AppleMusicManager.Instance.PlayResourceWithId(m_MusicResourceId);

            CloseDialog();
        }
    }
}
