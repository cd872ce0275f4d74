/*
 * Reminds the player to sign in with Facebook or the game service. SetupScene styles the labels,
 * shows the Play icons and hides the GC ones, then wires the close and login buttons, replacing
 * any earlier listeners. UpdateButtonStatus picks which login buttons show: it hides the alternate
 * GPGS button, and when Facebook is disabled it hides the Facebook and main GPGS buttons and shows
 * the alternate instead. The Facebook button closes after a one-second LeanTween delay tied to
 * this GameObject, which OnDestroy cancels; the GPGS buttons close at once. The two login-complete
 * callbacks also close the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// GPGSorFacebookReminderDialog
/// </summary>

namespace StarChef
{
	public class GPGSorFacebookReminderDialog : DialogScene 
	{
		/// <summary>
		/// Holds the dialog's texts, icons and buttons; SetupScene null-checks only the buttons.
		/// </summary>
		public GPGSorFacebookReminderDialogTags m_Reminder;
		
		public override void SetupScene()
		{
			base.SetupScene();

			// Cosmetic
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Reminder.m_HeaderText1, "fb_gpgs_rem_alt_head1");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Reminder.m_HeaderText2, "fb_gpgs_rem_alt_head2");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Reminder.m_DescText, "fb_gpgs_rem_alt_desc");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Reminder.m_FacebookLoginText, "fb_gpgs_rem_fb_txt");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Reminder.m_GPGSLoginText, "fb_gpgs_rem_gpgs_txt");
			// The alternate GPGS label shares its style key with the main GPGS label.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Reminder.m_GPGSLoginAltText, "fb_gpgs_rem_gpgs_txt");
			
			// Only the Play icons are shown here; the GC icons are always hidden.
			m_Reminder.m_PlayConnectIcon.SetActive(true);
			m_Reminder.m_PlayConnectAltIcon.SetActive(true);
			m_Reminder.m_GCConnectIcon.SetActive(false);
			m_Reminder.m_GCConnectAltIcon.SetActive(false);
			
			// Event Handler
			if (m_Reminder.m_CloseBtn != null && m_Reminder.m_CloseBtn.GetComponent<Button>() != null)
			{
				var lBtn = m_Reminder.m_CloseBtn.GetComponent<Button>();
				lBtn.onClick.RemoveAllListeners();
				lBtn.onClick.AddListener(delegate ()
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					CloseDialog();
				});
			}

			// Event Handler
			if (m_Reminder.m_FacebookLoginButton != null && m_Reminder.m_FacebookLoginButton.GetComponent<Button>() != null)
			{
				var lBtn = m_Reminder.m_FacebookLoginButton.GetComponent<Button>();
				lBtn.onClick.RemoveAllListeners();
				lBtn.onClick.AddListener(delegate ()
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					LoginToFacebook();
					// The close waits one second. The tween is tied to this GameObject so that
					// OnDestroy can cancel it.
					LeanTween.delayedCall(this.gameObject, 1.0f, CloseDialog);
				});
			}
			
			if (m_Reminder.m_GPGSLoginButton != null && m_Reminder.m_GPGSLoginButton.GetComponent<Button>() != null)
			{
				var lBtn = m_Reminder.m_GPGSLoginButton.GetComponent<Button>();
				lBtn.onClick.RemoveAllListeners();
				lBtn.onClick.AddListener(delegate ()
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					LoginToGPGS();
					// GPGS login closes right away, with no delay.
					CloseDialog();
				});
			}
			
			if (m_Reminder.m_GPGSLoginAltButton != null && m_Reminder.m_GPGSLoginAltButton.GetComponent<Button>() != null)
			{
				var lBtn = m_Reminder.m_GPGSLoginAltButton.GetComponent<Button>();
				lBtn.onClick.RemoveAllListeners();
				lBtn.onClick.AddListener(delegate ()
				{
					SCAudioManager.SC_PLAY_SFX("tap");
					LoginToGPGS();
					CloseDialog();
				});
			}
		}

		public override void OnDestroy()
		{
			// Cancels a pending delayed close so it cannot run on a destroyed dialog.
			LeanTween.cancel(this.gameObject);
			base.OnDestroy();
		}

		/// <summary>
		/// Unlike SetupScene, this dereferences every button and label without checks, so all of
		/// them must be assigned.
		/// </summary>
		public void UpdateButtonStatus()
		{
			// The alternate GPGS button is hidden by default and shown only in the
			// Facebook-disabled branch.
			m_Reminder.m_GPGSLoginAltButton.SetActive(false);
			m_Reminder.m_GPGSLoginAltText.gameObject.SetActive(false);

			if (!SCGameStateManager.Instance.IsFacebookEnabled())
			{
				m_Reminder.m_FacebookLoginButton.SetActive(false);
				m_Reminder.m_FacebookLoginText.gameObject.SetActive(false);
				m_Reminder.m_GPGSLoginButton.SetActive(false);
				m_Reminder.m_GPGSLoginText.gameObject.SetActive(false);
				
				m_Reminder.m_GPGSLoginAltButton.SetActive(true);
				m_Reminder.m_GPGSLoginAltText.gameObject.SetActive(true);
			}
		}

		public void LoginToFacebook()
		{
			SCFacebookFriend.Instance.LoginToFacebook();
		}

		public void LoginToGPGS()
		{
			SCGameCenterManager.Instance.LogInToGameCenter();
		}

		/// <summary>
		/// Either login callback closes the dialog, whichever button started the login.
		/// </summary>
		public void FacebookLoginDidComplete()
		{
			CloseDialog();
		}

		public void GPGSLoginDidComplete()
		{
			CloseDialog();
		}
	};
}
