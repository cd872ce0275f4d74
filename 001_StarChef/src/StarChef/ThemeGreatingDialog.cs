/*
 * Shows a themed reward greeting whose texts come from the text config in SetupScene. Both the OK
 * button and the alternate theme button lead to OnCloseButtonTapped, which restores the game's own
 * music before closing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class ThemeGreatingDialog : DialogScene
	{
		public Text m_HeaderText;
		public Text m_DescriptionText;
		public Button m_OkButton;
		public Text m_OkButtonText;
        public GameObject mHalloweenTheme;
		public GameObject mChineseTheme;
		public Button m_ChineseThemeBtn;
		public Text m_ChineseThemeBtnText;


		public ThemeGreatingDialog ()
		{
		}

		/// <summary>
		/// RemoveAllListeners runs before AddListener so the close handler is bound only once; a
		/// null button is skipped.
		/// </summary>
		void Start()
		{
			if(m_OkButton!=null)
			{
				m_OkButton.onClick.RemoveAllListeners();
				m_OkButton.onClick.AddListener(OnCloseButtonTapped);
			}
			if(m_ChineseThemeBtn!=null)
			{
				m_ChineseThemeBtn.onClick.RemoveAllListeners();
				m_ChineseThemeBtn.onClick.AddListener(OnCloseButtonTapped);
			}
		}

		public override void SetupScene()
		{
			base.SetupScene();
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "gift_for_you_hdr");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescriptionText, "spl_rwd_desc");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OkButtonText, "spl_rwd_clct");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ChineseThemeBtnText, "spl_rwd_clct");
		}
			
		public void OnCloseButtonTapped()
		{
			// When theme music is enabled, Apple Music is paused if it is playing and the game
			// music resumes. In every case the dialog then closes.
			if(PlayerPrefsManager.Instance().IsThemeMusicEnabled())
			{
				if(AppleMusic.AppleMusicManager.Instance.GetPlaybackState() == AppleMusic.AppleMusicPlaybackState.AppleMusicPlaybackStatePlaying)
				{
					AppleMusic.AppleMusicManager.Instance.Pause();
				}
                SCAudioManager.SC_RESUME_MUSIC();
			}

			CloseDialog();
		}
	}
}
