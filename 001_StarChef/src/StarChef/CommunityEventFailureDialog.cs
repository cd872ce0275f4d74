/*
 * Shows the community event failure dialog. SetupScene applies text-config keys to the header,
 * description and button labels. It then asks the current event info to load the disabled van icon
 * into m_DisabledVanIcon. The tap handler plays the tap sound and closes the dialog, and four
 * setters let callers overwrite the header or description with raw or localized text.
 */
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class CommunityEventFailureDialog : DialogScene
	{
		public Image m_DisabledVanIcon;

		public Text m_HeaderText;

		public Text m_DescText;

		public Text m_OkayText;

		public override void SetupScene()
		{
			base.SetupScene();
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "chty_fail_sce_better_luck", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescText, "chty_fail_sce_com", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OkayText, "chty_fail_sce_okay", false, false, false);

			SCCommunityEventInfo communityEventInfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
			// The callback ignores a null list, a null texture and names already recorded, so each
			// texture name is added to the inherited mLoadedTextureNames list at most once.
			communityEventInfo.LoadDisabledVanIcon(m_DisabledVanIcon, delegate(Texture2D texObj)
			{
				if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			}, "gen_texture/CommunityEventFailureDialog/");
		}

		public void OnOkButtonClick(GameObject inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			CloseDialog();
		}

		public void SetHeaderText(string inWStr)
		{
			GameObject_Ext.SetText(m_HeaderText, inWStr);
		}

		public void SetDescriptionText1(string inWStr)
		{
			GameObject_Ext.SetText(m_DescText, inWStr);
		}

		/// <summary>
		/// Resolves the key through CLocalizationManager first, while SetHeaderText writes its
		/// string unchanged.
		/// </summary>
		public void SetHeaderTextKey(string inKey)
		{
			string localizedStr = CLocalizationManager.Instance().GetLocalizedStringForKey(inKey, string.Empty);
			GameObject_Ext.SetText(m_HeaderText, localizedStr);
		}

		public void SetDescriptionText1Key(string inKey)
		{
			string localizedStr = CLocalizationManager.Instance().GetLocalizedStringForKey(inKey, string.Empty);
			GameObject_Ext.SetText(m_DescText, localizedStr);
		}
	}
}
