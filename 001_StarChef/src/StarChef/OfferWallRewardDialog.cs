/*
 * Shows the reward for a completed offer and credits it when OK is tapped. The amount comes from
 * the offers handler and is raised by a staff bonus percentage. SetupScene sets the texts, a cash
 * icon and the amount, and hides the TV, the mystery gift and the close control. It wires OK to
 * credit the reward through the user interface scene and then close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StarChef;
namespace StarChef
{
	public class OfferWallRewardDialog : DialogScene
	{
		public OfferWallRewardDialogTags m_Reward;

		public override void SetupScene()
		{
			base.SetupScene ();
			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_Reward.m_Header, "vid_ad_end_hdr");
			m_Reward.m_Header.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey("OFR_WAL_HEAD"));
			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_Reward.m_Desc, "vid_ad_end_dec");
			m_Reward.m_Desc.SetText (CLocalizationManager.Instance().GetLocalizedStringForKey("VID_AD_END_DESC"));
			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_Reward.m_PlayText, "vid_ad_end_ply");
			SCTextConfigManager.Instance().ApplyTextToTextComponent (m_Reward.m_CashText, "vid_ad_end_csh",true);

			m_Reward.m_Glow.SetActive(true);
			if(m_Reward.m_Glow.GetComponent<Image>() != null)
			{
				// The glow is left active but gets no sprite and a clear colour, so it draws
				// nothing.
				m_Reward.m_Glow.GetComponent<Image>().sprite = null;
				m_Reward.m_Glow.GetComponent<Image>().color = Color.clear;
			}

			List<string> tempList = new List<string>();
			tempList.Add("assets/images/ui_graphics/gameplay_scene/coin_pack_0003.png");
			m_Reward.m_CashIcon.SetGraphics(tempList);
			m_Reward.m_CashIcon.SetActive(true);

            int staffBonus = SCWorkshopManager.Instance().GetBonusPerForEntityWithId(10115);
            int actualAmountEarned = SCTapjoyHandler.Instance.GetOffersRewardAmount();
            // The bonus is a percentage of the earned amount: 40 earned with a 15 percent bonus
            // rounds 6.0 to 6, and 46 is shown.
            int bonusAmount = Mathf.RoundToInt(actualAmountEarned * (staffBonus / 100.0f));
            // Any positive bonus adds at least 1: 3 earned at 10 percent rounds 0.3 to 0, so 1 is
            // used instead.
            bonusAmount = (staffBonus > 0 && bonusAmount == 0)? 1 : bonusAmount;

            actualAmountEarned = actualAmountEarned + bonusAmount;

            if(staffBonus > 0)
            {
                // The green font material marks an amount that includes a bonus.
                m_Reward.m_CashText.SetTextMaterial("Materials/UI_Green_FontMat");
            }

            m_Reward.m_CashText.SetText(actualAmountEarned.ToString());

			m_Reward.m_Tv.SetActive(false);
			if(m_Reward.m_MysteryGift != null)
			{
				m_Reward.m_MysteryGift.SetIsVisible(false);
			}
			// With close hidden, the dialog can only be left through OK, which credits the reward
			// before closing.
			m_Reward.m_CloseControl.SetActive(false);
			if(m_Reward.m_OkControl != null && m_Reward.m_OkControl.GetComponent<Button>() != null)
			{
				Button tempObtnOkControl = m_Reward.m_OkControl.GetComponent<Button>();
				tempObtnOkControl.onClick.RemoveAllListeners();
				tempObtnOkControl.onClick.AddListener(() => {
					SCAudioManager.SC_PLAY_SFX("tap");
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().CreditOfferWallReward();
					CloseDialog();});
			}
		}
	}
}
