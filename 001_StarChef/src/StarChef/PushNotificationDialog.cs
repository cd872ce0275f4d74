using UnityEngine;
using UnityEngine.UI;
using Neuron;
namespace StarChef
{
	/// <summary>
	/// Push notification game object holds the Ui and the texts for push notification dialo.
	/// </summary>
	public class PushNotificationDialog : DialogScene
	{

		/// <summary>
		/// The push notif dialog game object.
		/// </summary>
		public PushNotificationDialogTags m_PushNotif;
		/// <summary>
		/// Setups the scene.
		/// </summary>
		public override void SetupScene ()
		{
			base.SetupScene();
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_PushNotif.m_DescriptionText, "push_desc");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_PushNotif.m_AllowText, "push_allow");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_PushNotif.m_DontAllowText, "push_dont_allow");
            SCTextConfigManager.Instance().ApplyTextToTextComponent( m_PushNotif.m_HeaderText, "push_hdr" ); 
			// Both the object and its Button component are checked, so a missing control leaves
			// that action unhooked instead of throwing.
			if((m_PushNotif.m_AllowControl != null) && (m_PushNotif.m_AllowControl.GetComponent<Button>() != null))
			{
				Button button = m_PushNotif.m_AllowControl.GetComponent<Button>();
				button.onClick.RemoveAllListeners();
				button.onClick.AddListener( ()=> 
				{
					SCAudioManager.SC_PLAY_SFX("tap"); 
					// This singleton call is required to setup the local notifications
					NotificationInterface.SharedInstance();
					SCUtilities.RegisterPushNotification();
					// Setting this to false after registering keeps the device from being offered
					// this prompt again.
					SCDeviceProfileManager.Instance.SetCanRegisterPushNotification(false);
					PushNotificationMethodCompletion();
				});
			}
			
			if((m_PushNotif.m_DontAllowControl != null) && (m_PushNotif.m_DontAllowControl.GetComponent<Button>() != null))
			{
				Button button = m_PushNotif.m_DontAllowControl.GetComponent<Button>();
				button.onClick.RemoveAllListeners();
				button.onClick.AddListener( ()=> 
				{
					SCAudioManager.SC_PLAY_SFX("tap"); 
					// Declining is stored as a separate blocked flag; the can-register flag is
					// left as it was.
					SCDeviceProfileManager.Instance.SetHasBlockedPushNotification(true);
					PushNotificationMethodCompletion();
				});
			}
		}

		/// <summary>
		/// Pushes the notification method completion.
		/// </summary>
		void PushNotificationMethodCompletion()
		{
			CloseDialog();
		}

	}
}
