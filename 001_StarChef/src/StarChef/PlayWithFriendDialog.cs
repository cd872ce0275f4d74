/*
 * Runs a dialog that invites the player to connect a Facebook account for a cash bonus. SetupScene
 * styles each text component through SCTextConfigManager, then overwrites most of them with
 * localized strings. It also wires the connect and close buttons and starts two sparkle
 * animations. The connect button only starts the login. FacebookLoginDidComplete grants the reward
 * at most once per logged-in flag and closes the dialog. Both the displayed and the granted cash
 * come from GetFBLoginCashRewardCount, so the player is credited the number shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// Play with friend dialog.
	/// </summary>
	public class PlayWithFriendDialog : DialogScene
	{
		/// <summary>
		/// The play game object holds the graphics and texts for Play with friends.
		/// </summary>
        public PlayWithFriendDialogTags m_Play;

		/// <summary>
		/// Setups the scene.
		/// </summary>
		public override void SetupScene()
		{
			base.SetupScene();
            // Each text gets its style key first and its localized string second. The keys do not
            // match the texts they style, so changing one key can restyle elements in other
            // dialogs that share it.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Play.m_ConnectText, "new_recipe_scene_ok");
            m_Play.m_ConnectText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLAY_WITH_FRIENDS_LOGIN"));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Play.m_CashText, "pwf_login_cash_value", true);
            // The reward count is shown with a leading plus, so a configured reward of 50 reads
            // "+50".
            m_Play.m_CashText.SetText("+" + SCFestiveRewardConfigManager.Instance.GetFBLoginCashRewardCount());
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Play.m_FBBonusText, "reminder_ui_header_txt");
            m_Play.m_FBBonusText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLY_FRND_GIFT_REWARDS"));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Play.m_DescriptionText, "daily_login_msg_text");
            m_Play.m_DescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLAY_WITH_FRIENDS_DESC1"));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Play.m_AlertText, "soc_scene_profile_desc");
            m_Play.m_AlertText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLAY_WITH_FRIENDS_ALERT"));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Play.m_HeaderText, "play_with_friends_hdr");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Play.mExchangeText, "ply_frnd_exchange");
            m_Play.mExchangeText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLY_FRND_EXCHANGE"));
            // The exchange, save, multiple-devices and spam lines all share the
            // "ply_frnd_exchange" style, so they always look alike.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Play.mSaveGameText, "ply_frnd_exchange");
            m_Play.mSaveGameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLY_FRND_SAVE"));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Play.mMultipleDevicesText, "ply_frnd_exchange");
            m_Play.mMultipleDevicesText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLY_FRND_MULTIPLE"));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Play.mWontSpamText, "ply_frnd_exchange");
            m_Play.mWontSpamText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PLY_FRND_SPAM"));

            // If the object or its Button is missing, the wiring is skipped without an error, and
            // tapping does nothing.
            if (m_Play.m_FBConnectControl != null && m_Play.m_FBConnectControl.GetComponent<Button>() != null)
			{
				Button button = m_Play.m_FBConnectControl.GetComponent<Button>();
				// Clearing the listeners first means a repeated SetupScene on the same dialog
				// still gives one login call per tap, not one per setup.
				button.onClick.RemoveAllListeners();
				button.onClick.AddListener( ()=> 
				{ 
					SCAudioManager.SC_PLAY_SFX("tap");
                    SCFacebookFriend.Instance.LoginToFacebook();
				});
			}

			if (m_Play.m_CloseControl != null && m_Play.m_CloseControl.GetComponent<Button>() != null)
			{
				Button button = m_Play.m_CloseControl.GetComponent<Button>();
				button.onClick.RemoveAllListeners();
				button.onClick.AddListener( ()=> 
				{ 
					SCAudioManager.SC_PLAY_SFX("tap");
					OnCloseButtonTapped( );
				});
			}
            
			// Both sparkles use the same animation and asset folder, so they differ only in their
			// placement in the layout.
			AnimationManager.Instance().LoadAnimationForElement( m_Play.m_SparkleAnim1, "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null );
			AnimationManager.Instance().LoadAnimationForElement( m_Play.m_SparkleAnim2, "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null );
		}

        /*
         *  Called by facebook callback after the login is compleeted successfully
         */
        public void FacebookLoginDidComplete()
        {
            // The logged-in flag guards the payout. It is set before the cash is added, so a later
            // call with the flag already set only closes the dialog.
            if (SCUserDetailsManager.Instance.GetIsLoggedInToFB() == false)
            {
                SCUserDetailsManager.Instance.SetIsLoggedInToFB(true);
                // The configured count is cast to int because AddToCashCount takes an int.
                SCUserDetailsManager.Instance.AddToCashCount((int)SCFestiveRewardConfigManager.Instance.GetFBLoginCashRewardCount(), true, false);
                SCEventManager.Instance.SendFacebookLoginEvents(2);
            }
            
            // The dialog closes whether or not a reward was granted.
            CloseDialog();
        }

        void OnCloseButtonTapped()
		{
            CloseDialog();
		}
	}
}
