/*
 * Shows a fixed information dialog about the pool party. SetupScene fills the three texts from
 * text config keys, looks up the entity type for id 7001 and loads that item's picture into the
 * recipe callout icon. The close handler plays the tap sound and closes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class PoolPartyInfoDialog : DialogScene
	{
		public Image m_RecipeCalloutIcon;

		public Text m_HeaderText;

		public Text m_DescriptionText;

		public Text m_ButtonText;

		public override void SetupScene()
		{
			base.SetupScene();
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "pp_info_dlg_hdr", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescriptionText, "pp_info_dlg_desc", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ButtonText, "pp_info_dlg_ctrl", false, false, false);
			SCGameEntityTypes gameEntityType = SCGameEntity.GetGameEntityType(7001u);
			// The type looked up on the line above is passed with the same id 7001, so the icon
			// loader gets a matching type and id.
			SCGameObjectManager.Instance.FillItemForElement(m_RecipeCalloutIcon, gameEntityType, 7001, true, null, "gen_texture/", true);
		}

		public void OnCloseDialog(GameObject inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			CloseDialog();
		}
	}
}
