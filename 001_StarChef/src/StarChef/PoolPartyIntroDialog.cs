/*
 * Shows the pool party introduction dialog. SetupScene fills four texts from text config keys and
 * starts the star glow animation. The okay button plays the tap sound, removes the pool party
 * tutorial through the tutorial handler and then closes, so the dismissal also ends that tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class PoolPartyIntroDialog : DialogScene
	{
		public GameObject m_StarGlowAnim;

		public Image m_MascotImage;

		public Text m_HeaderText;

		public Text m_Desc1Text;

		public Text m_Desc2Text;

		public Text m_ButtonText;

		public override void SetupScene()
		{
			base.SetupScene();
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "pp_intro_dlg_hdr", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Desc1Text, "pp_intro_dlg_desc_1", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Desc2Text, "pp_intro_dlg_desc_2", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ButtonText, "pp_intro_dlg_ctrl", false, false, false);
			// The glow object is optional. A prefab without it still gets its texts set, and only
			// the animation is skipped.
			if (m_StarGlowAnim != null)
			{
				AnimationManager.Instance().LoadAnimationForElement(m_StarGlowAnim, "ui/star_glow_anim", null, null, true, 1, null);
			}
		}

		public void OnOkayButtonClick(GameObject inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			SCTutorialManager.Instance().GetTutorialHandler().RemovePoolPartyTutorial();
			CloseDialog();
		}
	}
}
