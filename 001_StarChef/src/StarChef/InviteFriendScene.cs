/*
 * Sets up the invite-friend dialog: it styles and localizes the header and the two option labels,
 * shows the Facebook option only when Facebook is enabled, and binds the Facebook, mail and close
 * buttons. The mail option goes out only when the device has a network connection; otherwise a
 * no-internet alert is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace StarChef{
	public class InviteFriendScene : DialogScene {

		public InviteFriendSceneTags m_Invite;

		/// <summary>
		/// Each label gets its text-config style first and its localized string after. Listeners
		/// are cleared before binding, so repeated setups leave one handler per button, and a
		/// control without a Button component stays unbound.
		/// </summary>
		public override void SetupScene(){
			base.SetupScene();

			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Invite.m_HeaderText, "cc_header");
			m_Invite.m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CC_CONTROLS_01"));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Invite.m_FBText, "tut_ingr_str_ok");
			m_Invite.m_FBText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CC_CONTROLS_02"));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Invite.m_MailText, "tut_ingr_str_ok");
			m_Invite.m_MailText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("EMAIL"));
			
			// The Facebook elements are switched on first and hidden again when Facebook is
			// disabled, so every setup sets their state whatever it was before.
			m_Invite.m_FBControl.SetActive(true);
			m_Invite.m_FBIcon.SetActive(true);
			m_Invite.m_FBText.gameObject.SetActive(true);

			if (!SCGameStateManager.Instance.IsFacebookEnabled()) {
				m_Invite.m_FBControl.SetActive(false);
				m_Invite.m_FBIcon.SetActive(false);
				m_Invite.m_FBText.gameObject.SetActive(false);		
			}

			if(m_Invite.m_FBControl != null && m_Invite.m_FBControl.GetComponent<UnityEngine.UI.Button>() != null){
				Button _button = m_Invite.m_FBControl.GetComponent<UnityEngine.UI.Button>();
				_button.onClick.RemoveAllListeners();
				_button.onClick.AddListener(()=> { SCFacebookFriend.Instance.AddFacebookFriend(); });
			}
			
			if(m_Invite.m_MailControl != null && m_Invite.m_MailControl.GetComponent<UnityEngine.UI.Button>() != null){
				Button _button = m_Invite.m_MailControl.GetComponent<UnityEngine.UI.Button>();
				_button.onClick.RemoveAllListeners();
				_button.onClick.AddListener(()=> { SendMail(); });
			}

			if(m_Invite.m_CloseControl != null && m_Invite.m_CloseControl.GetComponent<UnityEngine.UI.Button>() != null){
				Button _button = m_Invite.m_CloseControl.GetComponent<UnityEngine.UI.Button>();
				_button.onClick.RemoveAllListeners();
				// Calls DialogScene's CloseDialog directly and skips any override.
				_button.onClick.AddListener(()=> { base.CloseDialog(); });
			}


		}

		public void SendMail(){
			CInAppMailManager _mailManager = CInAppMailManager.Instance;
			
			if(SCNetworkInterface.Instance().IsConnectedToNetwork())
			{
				_mailManager.InviteFriendByMail();
			}
			else
			{
				SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
			}
		}

	}
}
