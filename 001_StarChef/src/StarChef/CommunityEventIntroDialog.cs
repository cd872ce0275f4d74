/*
 * Builds the community event intro dialog from the current event. SetupScene gets the event info
 * from SCCommunityEventManager, finds its config by id, and looks up the sink item's game entity
 * so its name can be localized. It starts loading the intro and sink item icons and applies
 * text-config keys to every label. It then overwrites the count, header and three descriptions
 * with text built from the event names, the sink item name and the sink item count. The button
 * notifies the tutorial handler, then closes.
 */
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class CommunityEventIntroDialog : DialogScene
	{
		public Image m_IntroIcon;

		public Image m_SinkItemIcon;

		public Text m_HeaderText;

		public Text m_Desc1Text;

		public Text m_Desc2Text;

		public Text m_Desc3Text;

		public Text m_ButtonText;

		public Text m_CommunityGoalText;

		public Text m_SinkItemCountText;

		public override void SetupScene()
		{
			base.SetupScene();
			SCCommunityEventInfo communityEventInfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
			SCCommunityEventConfig communityEventConfigWithId = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(communityEventInfo.GetId());
			// Requires a current event whose id has a config and whose sink item id, cast to uint,
			// maps to a game entity.
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)communityEventConfigWithId.GetSinkItemId());
			string localizedSinkItemName = CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetEntityName(), string.Empty);
			// The abbreviated name becomes the header and the second argument of the second
			// description. The full CMNTY_EVNT_NAME text appears only in the first description.
			string localizedCommEvntName = CLocalizationManager.Instance().GetLocalizedStringForKey(communityEventConfigWithId.GetTextKey("CMNTY_EVNT_ABR_NAME"), string.Empty);
			communityEventInfo.LoadIntroIcon(m_IntroIcon, delegate(Texture2D texObj)
			{
				if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			}, "gen_texture/CommunityEventIntroDialog/");
			communityEventInfo.LoadSinkItemIcon(m_SinkItemIcon, delegate(Texture2D texObj)
			{
				if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			}, "gen_texture/CommunityEventIntroDialog/");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "chty_intr_sce_hdr", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Desc1Text, "chty_intr_sce_desc1", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Desc2Text, "chty_intr_sce_desc2", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Desc3Text, "chty_intr_sce_desc3", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_CommunityGoalText, "chty_intr_sce_comm_goal", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_SinkItemCountText, "chty_intr_sce_comm_num", true, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ButtonText, "chty_intr_sce_btn", false, false, false);
			// The sink item count text is written before the icon is centred against it, so the
			// alignment uses the final string.
			GameObject_Ext.SetText(m_SinkItemCountText, SCUtilities.GetThousandsSeparatedStringFromInt(communityEventConfigWithId.GetSinkItemCount()));
			UIUtilities.AlignHorizontalCenter(m_SinkItemIcon.gameObject, m_SinkItemCountText);
			GameObject_Ext.SetText(m_HeaderText, localizedCommEvntName);
			string inWStr = CLocalizationManager.Instance().GetLocalizedStringForKey("CHTY_INTRO_DESC_1", string.Empty);
			inWStr = CUtilities.CStringWithFormat(inWStr, CLocalizationManager.Instance().GetLocalizedStringForKey(communityEventConfigWithId.GetTextKey("CMNTY_EVNT_NAME"), string.Empty));
			GameObject_Ext.SetText(m_Desc1Text, inWStr);
			inWStr = CLocalizationManager.Instance().GetLocalizedStringForKey("CHTY_INTRO_DESC_2", string.Empty);
			// The localized sink item name fills the first slot and the abbreviated event name the
			// second, in the order CStringWithFormat receives them.
			inWStr = CUtilities.CStringWithFormat(inWStr, localizedSinkItemName, localizedCommEvntName);
			GameObject_Ext.SetText(m_Desc2Text, inWStr);
			inWStr = CLocalizationManager.Instance().GetLocalizedStringForKey("CHTY_INTRO_DESC_3", string.Empty);
			inWStr = CUtilities.CStringWithFormat(inWStr, localizedSinkItemName);
			GameObject_Ext.SetText(m_Desc3Text, inWStr);
		}

		public void OnIntroButtonClick(GameObject inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			// The tutorial callback runs before CloseDialog, while this dialog is still open.
			SCTutorialManager.Instance().GetTutorialHandler().CommunityTruckIntroDialogCallback();
			CloseDialog();
		}

		public void ShowStarGlowAnimation()
		{
		}
	}
}
