/*
 * Shows the community event status dialog. SetupScene applies text-config keys to the description,
 * okay label and title, choosing the title key by the iPad check. When an event is active but the
 * player is not eligible, it replaces the title and description with localized not-eligible text.
 * The okay handler plays the tap sound and closes the dialog.
 */
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class CommunityEventStatusDialog : DialogScene
	{
		public Text m_TitleText;

		public Text m_DescText;

		public Text m_OkayText;

		public override void SetupScene()
		{
			base.SetupScene();
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescText, "chty_van_status_desc", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OkayText, "chty_van_status_okay", false, false, false);
			if (!SCUtilities.IsDeviceIPad())
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_TitleText, "chty_van_status_title_ip", false, false, false);
			}
			else
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_TitleText, "chty_van_status_title", false, false, false);
			}
			// This override comes after the config calls above, so its title and description are
			// the last text written.
			if (SCCommunityEventManager.Instance().HasAnyActiveCommunityEventButNotEligible())
			{
				string localizedTitle = CLocalizationManager.Instance().GetLocalizedStringForKey("COMM_EVNT_BOARD_NT_ELIG_HEAD", string.Empty);
				GameObject_Ext.SetText(m_TitleText, localizedTitle);
				string localizedDesc = CLocalizationManager.Instance().GetLocalizedStringForKey("COMM_EVNT_BOARD_NT_ELIG_DESC", string.Empty);
				GameObject_Ext.SetText(m_DescText, localizedDesc);
			}
		}

		public void OnOkayButtonClick(GameObject inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			CloseDialog();
		}
	}
}
