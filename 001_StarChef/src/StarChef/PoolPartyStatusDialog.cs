/*
 * Shows the running pool party's rating, guest happiness, served special recipe count and
 * remaining time. SetupScene fills the texts and icon states once from the user's pool party info;
 * Update then refreshes the remaining time every frame and closes the dialog once the party is no
 * longer active. On show it starts its tutorial if that has not been shown, and the OK button lets
 * the tutorial handler take the tap before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class PoolPartyStatusDialog : DialogScene
	{
		public Button[] 				m_RatingIcons		= null;
		public Button[] 				m_HappinessIcons	= null;
		public Text 					m_HeaderText		= null;
		public Text 					m_OkText			= null;
		public Text 					m_RatingText		= null;
		public Text 					m_HappinessText		= null;
		public Text 					m_RecipeServedText	= null;
		public Text 					m_RecipeServedCountText= null;
		public Text 					m_TimeRemainingText	= null;
		public Text 					m_TimeText			= null;
		
		public override void SetupScene()
		{
			base.SetupScene();
			
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			// Icons with an index below this level become interactable; a level of 2 lights icons
			// 0 and 1.
			int 				happinessLevel = poolPartyInfo.GetGuestHappinessLevel();
			SCPoolPartyRatingInfo ratingInfo = poolPartyInfo.GetRatingInfo();
			
			m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PP_STS_HD"));
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OkText, "pp_sts_ok_btn");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RatingText, "pp_sts_rating");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HappinessText, "pp_sts_hpns");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeServedText, "pp_sts_rcp_srvd");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_RecipeServedCountText, "pp_sts_rcp_srvd_cnt");
			
			m_RecipeServedCountText.SetText(string.Format("x{0:n0}", poolPartyInfo.GetServedSpecialRecipesCount()));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_TimeRemainingText, "pp_sts_tme_rem");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_TimeText, "pp_sts_tme");

			m_TimeText.SetText(SCUtilities.GetShortStringForTime(poolPartyInfo.GetRemainingPartyTime(), false));

			for ( int i=0; i<m_HappinessIcons.Length; i++ )
			{
				if ( i < happinessLevel )
				{
					m_HappinessIcons[i].interactable = true;
				}
				else
				{
					m_HappinessIcons[i].interactable = false;
				}
			}
			
			// Without rating info the rating icons keep whatever interactable state they already
			// had.
			if ( ratingInfo != null )
			{
				for ( int i=0; i<m_RatingIcons.Length; i++ )
				{
					if ( i < ratingInfo.GetRating() )
					{
						m_RatingIcons[i].interactable = true;
					}
					else
					{
						m_RatingIcons[i].interactable = false;
					}
				}
			}

		}

		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
			
			if ( !SCTutorialManager.Instance().GetTutorialHandler().HasShownPoolPartyStatusDialogTutorial() )
			{
				SCTutorialManager.Instance().GetTutorialHandler().ShowPoolPartyStatusDialogTutorial();
			}
		}
		
		public void OnOkButtonClick( GameObject inButton )
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			
			// The tutorial handler gets the first say on this tap; the dialog closes only when it
			// returns false.
			bool b = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(12310u);
			if ( b == false )
			{
				CloseDialog();
			}
		}
		
		private void Update()
		{
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			// Hiding the timer before closing means later frames fail this check, so CloseDialog
			// is not called again while the dialog goes away.
			if(m_TimeText.gameObject.activeSelf)
			{
				if(poolPartyInfo.IsActive())
				{
					m_TimeText.SetText(SCUtilities.GetShortStringForTime(poolPartyInfo.GetRemainingPartyTime(), false));
				}
				else
				{
					m_TimeText.gameObject.SetActive(false);
					CloseDialog();
				}
				
			}
		}
	}
}
