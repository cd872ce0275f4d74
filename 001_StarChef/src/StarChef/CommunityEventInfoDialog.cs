/*
 * Shows the community event info dialog. SetupScene applies text-config keys to the header,
 * description and okay label. It picks the header key by whether SCUtilities.IsDeviceIPad reports
 * an iPad. The close handler plays the tap sound and closes the dialog. The setters overwrite the
 * header or description, either with raw text or with a key resolved through CLocalizationManager.
 */
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class CommunityEventInfoDialog : DialogScene
	{
		public Image m_IntroIcon;

		public Text m_HeaderText;

		public Text m_DescriptionText;

		public Text m_OkayText;

		public override void SetupScene()
		{
			base.SetupScene();
			// Non-iPad devices get the key ending in _ip, and iPads get the key without that
			// suffix.
			if (!SCUtilities.IsDeviceIPad())
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "chty_info_sce_hdr_ip", false, false, false);
			}
			else
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "chty_info_sce_hdr", false, false, false);
			}
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescriptionText, "chty_info_sce_desc", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OkayText, "chty_info_sce_okay", false, false, false);
		}

		public void OnCloseButtonClick(GameObject inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			CloseDialog();
		}

		public void SetHeaderText(string inWStr)
		{
			GameObject_Ext.SetText(m_HeaderText, inWStr);
		}

		public void SetDescriptionText(string inWStr)
		{
			GameObject_Ext.SetText(m_DescriptionText, inWStr);
		}

		public void SetHeaderTextKey(string inKey)
		{
			string localizedStr = CLocalizationManager.Instance().GetLocalizedStringForKey(inKey, string.Empty);
			GameObject_Ext.SetText(m_HeaderText, localizedStr);
		}

		public void SetDescriptionTextKey(string inKey)
		{
			string localizedStr = CLocalizationManager.Instance().GetLocalizedStringForKey(inKey, string.Empty);
			GameObject_Ext.SetText(m_DescriptionText, localizedStr);
		}
	}
}
