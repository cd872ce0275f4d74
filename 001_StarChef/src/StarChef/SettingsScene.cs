/*
 * Runs the settings dialog. SetupScene styles and localizes the labels and reflects the
 * SCDeviceProfileManager music and sound settings in the toggles. It wires the
 * manage-subscriptions, server-selection and restore-purchase buttons, and shows the subscription
 * controls only while SCTelraRaManager is active. UpdateButtonStatus re-reads the device profile,
 * the SCGameCenterManager authentication and the Facebook session, then rewrites the labels. The
 * toggle and login handlers call it after changing state, and UpdateLanguage and
 * FacebookLoginDidComplete call it as well. Most button handlers first pass the tap to the
 * tutorial handler with a fixed button ID, and do their own work only when it returns false.
 */
namespace StarChef
{
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	public class SettingsScene : DialogScene 
	{
		public Text mHeaderText;
		public Text mAboutText;
		public Text mAdvanceSettingsText;
		public Text mFacebookLoginText;
		public Text mAppleMusicText;
		public Text mMusticStateText;
		public Text mSoundStateText;
		public Text mAmbienceStateText;
		public Text mLocalNotifText;
		public Text mLanguageText;

		public Button mFacebookLoginButton;
		public Button mGCLoginButton;
		public Button mLanguageButton;
		public Button mFacebookIcon;
		public Button mAppleMusicButton;

		public Toggle mMusicToggle;
		public Toggle mSoundToggle;

		public Button mServerSelection;

		public Button mLocalNotifButton;
		public Button mManageSubscriptionsButton;
		public Text mManageSubscriptionsText;
		public Button mRestorePurchaseButton;
		public Text mRestorePurchaseBtnText;

		public VerticalLayoutGroup mVerticalLayoutGroup;
		public GameObject mPILButtonHolder;

		/// <summary>
		/// Closing by tapping outside is enabled unless the current tutorial number is 368, 369 or
		/// 370, in which case the inherited setting is left untouched.
		/// </summary>
		private void Start()
		{
			if (SCTutorialManager.Instance().GetCurrentTutorialNumber() != 368 && 
				SCTutorialManager.Instance().GetCurrentTutorialNumber() != 369 &&
				SCTutorialManager.Instance().GetCurrentTutorialNumber() != 370)
			{
				CanCloseDialogForOutsideTap = true;
			}
		}

		public override void SetupScene()
		{
			base.SetupScene();
			// The Apple Music button is optional on the prefab; when it is present it is always
			// hidden here.
			if (this.mAppleMusicButton != null)
			{
				this.mAppleMusicButton.gameObject.SetActive(false);
			}

			// Each label first gets its style through ApplyTextToTextComponent with a config key,
			// then receives its localized string.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "settings_scene_header", false, false, false);
			mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.SETTINGS, string.Empty));

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mAboutText, "settings_scene_long_button", false, false, false);
			mAboutText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.ABOUT, string.Empty));
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mAdvanceSettingsText, "settings_scene_long_button", false, false, false);
			mAdvanceSettingsText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.ADV_SETTINGS, string.Empty));
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mFacebookLoginText, "settings_scene_long_button", false, false, false);
			mFacebookLoginText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.LOGIN_TO_FB, string.Empty));
			if (this.mAppleMusicText != null)
			{
				mAppleMusicText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.APPLE_MUSIC, string.Empty));
			}
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mMusticStateText, "settings_scene_state", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mSoundStateText, "settings_scene_state", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mAmbienceStateText, "settings_scene_state", false, false, false);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mLocalNotifText, "settings_scene_notif", false, false, false);
			mLocalNotifText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.SETNG_NOTIF, string.Empty));

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mLanguageText, "settings_scene_state", false, false, false);
			mLanguageText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.LANGUAGE, string.Empty));

			// The toggle's isOn and the interactable state of its child Button both follow the
			// stored music setting. OnMusicToggleValueChanged ignores a toggle whose isOn already
			// equals the stored value, so this assignment does not flip the setting again.
			if (SCDeviceProfileManager.Instance.GetCanPlayMusic())
			{
				mMusticStateText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.ON, string.Empty));
				mMusicToggle.isOn = true;
				// Passing true to GetComponentInChildren lets it find the Button even if that
				// child is inactive.
				mMusicToggle.GetComponentInChildren<Button>(true).interactable = true;
			}
			else
			{
				mMusticStateText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.OFF, string.Empty));
				mMusicToggle.isOn = false;
				mMusicToggle.GetComponentInChildren<Button>(true).interactable = false;
			}

			// Same pattern as music, driven by the stored sound setting.
			if (SCDeviceProfileManager.Instance.GetCanPlaySound())
			{
				mSoundStateText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.ON, string.Empty));
				mSoundToggle.isOn = true;
				mSoundToggle.GetComponentInChildren<Button>(true).interactable = true;
			}
			else
			{
				mSoundStateText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.OFF, string.Empty));
				mSoundToggle.isOn = false;
				mSoundToggle.GetComponentInChildren<Button>(true).interactable = false;
			}
			
			// Shown here but overridden below by the TelraRa state, so the later SetActive
			// wins.
			mManageSubscriptionsButton.gameObject.SetActive (true);

			mManageSubscriptionsText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.MANAGE_SUBSCR, string.Empty));
			// Removing listeners before adding one means a repeated SetupScene leaves a single
			// handler on each button.
			mManageSubscriptionsButton.onClick.RemoveAllListeners();
			mManageSubscriptionsButton.onClick.AddListener(() =>
			                                         {
				OnManageSubscrictionsBtnClick();
			});

			mServerSelection.onClick.RemoveAllListeners();
			mServerSelection.onClick.AddListener(() =>
			                                     {
				// Server selection opens a separate dialog through the UI scene instead of
				// handling it here.
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowServerSelectionDialog();
			});

			mRestorePurchaseBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.RESTORE_PURCHASES, string.Empty));
			mRestorePurchaseButton.onClick.RemoveAllListeners();
			mRestorePurchaseButton.onClick.AddListener(() =>
			                                     {
				OnRestorePurchaseBtnClick();
			});

			// This flag controls both the PIL holder and the manage-subscriptions button; the
			// restore-purchase button is hidden whatever its value.
			bool isPILActive = SCTelraRaManager.Instance().IsActive();

			mRestorePurchaseButton.gameObject.SetActive(false);
            mPILButtonHolder.SetActive(isPILActive);
            mManageSubscriptionsButton.gameObject.SetActive(isPILActive);

			// Spacing is set to -30 only when the subscription controls are hidden; otherwise the
			// layout keeps its configured spacing.
			if(!isPILActive)
			{
				mVerticalLayoutGroup.spacing = -30.0f;
			}
			
			this.SetLanguageIcon();
			
			// Besides repeating the music and sound labels, this sets mAmbienceStateText and the
			// Facebook label, which SetupScene leaves without state text.
			this.UpdateButtonStatus();
		}

		/// <summary>
		/// Only labels and mFacebookIcon's interactable flag change here; toggle isOn values and
		/// their child buttons stay as SetupScene set them.
		/// </summary>
		public void UpdateButtonStatus()
		{
			if (SCDeviceProfileManager.Instance.GetCanPlayMusic())
			{
				mMusticStateText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.ON, string.Empty));
			}
			else
			{
				mMusticStateText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.OFF, string.Empty));
			}

			if (SCDeviceProfileManager.Instance.GetCanPlaySound())
			{
				mSoundStateText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.ON, string.Empty));
			}
			else
			{
				mSoundStateText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.OFF, string.Empty));
			}

			// mAmbienceStateText switches between the logout and login keys according to
			// SCGameCenterManager authentication.
			if (SCGameCenterManager.Instance.Authenticated)
			{
				mAmbienceStateText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.LOGOUT_OF_FB, string.Empty));
			}
			else
			{
				mAmbienceStateText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.LOGIN_TO_FB, string.Empty));
			}

			// mFacebookIcon is interactable only while a Facebook session is open.
			if (CFacebookHandler.SharedManager().IsSessionOpen())
			{
				mFacebookLoginText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.LOGOUT_OF_FB, string.Empty));
				mFacebookIcon.interactable = true;
			}
			else
			{
				mFacebookLoginText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.LOGIN_TO_FB, string.Empty));
				mFacebookIcon.interactable = false;
			}

			mAboutText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.ABOUT, string.Empty));
			mAdvanceSettingsText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.ADV_SETTINGS, string.Empty));
			mLanguageText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.LANGUAGE, string.Empty));
			mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.SETTINGS, string.Empty));
			mLocalNotifText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.SETNG_NOTIF, string.Empty));	
		}

		/// <summary>
		/// Button ID 50006 is offered to the tutorial first. When the recommended-music tutorial is
		/// not complete but the Apple Music settings tutorial is, CheckAndShowAppleMusic is
		/// scheduled 0.5 s later. That call runs after this dialog has closed and goes through the
		/// UI manager singleton.
		/// </summary>
		public void OnCloseButtonClick(GameObject inButton)
		{
			bool isTutorialCallback = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(50006);
			if (isTutorialCallback == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
				if (!SCTutorialManager.Instance().GetTutorialHandler().IsRecommendedMusicTutorialCompleted() && 
					SCTutorialManager.Instance().GetTutorialHandler().IsAppleMusicSettingsTutorialCompleted())
				{
					LeanTween.delayedCall(0.5f, () =>
						{
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowAppleMusic(false);
						});
				}
				this.CloseDialog();
			}
		}

		public void OnMusicToggleValueChanged(GameObject inToggle)
		{
			// A handler call whose isOn already matches the stored setting does nothing, so
			// repeated events with the same value change nothing.
			if (inToggle.GetComponent<Toggle>().isOn != SCDeviceProfileManager.Instance.GetCanPlayMusic())
			{
				SCAudioManager.SC_PLAY_SFX("tap");

				// The setting is flipped first and the branch below reads the new value. For
				// example, with music on and the toggle switched off, the setting becomes false,
				// the payload is formatted with 0,1, SETTING_MUSIC is sent and the music stops.
				SCDeviceProfileManager.Instance.SetCanPlayMusic(!SCDeviceProfileManager.Instance.GetCanPlayMusic());

                string payload = string.Empty;
				if (!SCDeviceProfileManager.Instance.GetCanPlayMusic())
				{
					// The music event uses the SETTING_SOUND_PAYLOAD format too; turning off
					// passes 0,1 and turning on passes 1,0.
					payload = Neuron.CUtilities.CStringWithFormat(SCEventNames.SETTING_SOUND_PAYLOAD, 0, 1);
					SCEventManager.Instance.SendEvent(SCEventNames.SETTING_MUSIC, payload);
					SCAudioManager.SC_STOP_MUSIC();
				}
				else
				{
					payload = Neuron.CUtilities.CStringWithFormat(SCEventNames.SETTING_SOUND_PAYLOAD, 1, 0);
					SCEventManager.Instance.SendEvent(SCEventNames.SETTING_MUSIC, payload);
					// Turning music on starts the default track and pauses Apple Music playback.
					SCAudioManager.SC_PLAY_MUSIC(SCDefaults.kDefaultMusic);
					AppleMusic.AppleMusicManager.Instance.Pause();
				}
				this.UpdateButtonStatus();
			}
		}

		public void OnSoundToggleValueChanged(GameObject inToggle)
		{
			if (inToggle.GetComponent<Toggle>().isOn != SCDeviceProfileManager.Instance.GetCanPlaySound())
			{
				string payload = string.Empty;
				// Unlike the music handler, this one reads the old value before flipping it. With
				// sound on, everything is muted, the setting becomes false, and the payload below
				// is formatted with 0,1.
				if (SCDeviceProfileManager.Instance.GetCanPlaySound())
				{
					SCAudioManager.MuteAllSounds();
				}
				else
				{
					SCAudioManager.UnMuteAllSounds();
				}
				SCDeviceProfileManager.Instance.SetCanPlaySound(!SCDeviceProfileManager.Instance.GetCanPlaySound());
				this.UpdateButtonStatus();

				
				if (SCDeviceProfileManager.Instance.GetCanPlaySound())
				{
					payload = Neuron.CUtilities.CStringWithFormat(SCEventNames.SETTING_SOUND_PAYLOAD, 1, 0);
				}
				else
				{
					payload = Neuron.CUtilities.CStringWithFormat(SCEventNames.SETTING_SOUND_PAYLOAD, 0, 1);
				}
				SCEventManager.Instance.SendEvent(SCEventNames.SETTING_SFX, payload);
			}
		}

		public void OnAmbienceButtonClick(GameObject inButton)
		{
			// Signing out requires Social.Active to be a PlayGamesPlatform, because the cast
			// throws otherwise. After signing out, the stored ID is cleared and the labels are
			// refreshed.
			if (SCGameCenterManager.Instance.Authenticated)
			{
				((GooglePlayGames.PlayGamesPlatform)UnityEngine.Social.Active).SignOut();
				SCGameCenterManager.Instance.SetGameCenterID(string.Empty);
				this.UpdateButtonStatus();
			}
			else
			{
				// Authentication reports through a callback, and the labels are refreshed only
				// when it succeeds; a failure leaves them unchanged.
				SCGameCenterManager.Instance.Authenticate((bool success) =>
				                                          {
					if (success)
					{
						DebugLog.Log("Logged GPGS");
						this.UpdateButtonStatus();
					}
				});
			}
		}

		public void OnAppleMusicButtonClick(GameObject inButton)
		{
			// Button ID 50010 goes to the tutorial first; the Apple Music UI opens only if the
			// tutorial does not consume the tap.
			bool isTutorialCallback = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(50010);
            if (isTutorialCallback == false)
            {
				AppleMusic.AppleMusicManager.Instance.ShowAppleMusicUI();
			}
		}

		public void OnITunesButtonClick(GameObject inButton)
		{
		}

		public void OnMoreGamesButtonClick(GameObject inButton)
		{
			bool isTutorialCallback = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(50012);
			if (isTutorialCallback == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
                string payload = string.Empty;
                // The SETTING_OTHER payload uses the same arguments (0,1,0,0) here as in the
                // advanced-settings handler, while the about handler passes 0,0,1,0.
                payload = Neuron.CUtilities.CStringWithFormat(SCEventNames.SETTING_OTHER_PAYLOAD, 0, 1, 0, 0);
                SCEventManager.Instance.SendEvent(SCEventNames.SETTING_OTHER, payload);
				SCUtilities.OpenURL(SCDefaults.SC_MORE_GAMES);
			}
		}

		public void OnAdvancedSettingsButtonClick()
		{
			bool isTutorialCallback = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(50013);
			if (isTutorialCallback == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");

                string payload = string.Empty;
                payload = Neuron.CUtilities.CStringWithFormat(SCEventNames.SETTING_OTHER_PAYLOAD, 0, 1, 0, 0);
                SCEventManager.Instance.SendEvent(SCEventNames.SETTING_OTHER, payload);

				// The event is sent before the advanced settings scene is shown.
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowAdvancedSettingScene();
			}
		}

		public void OnAboutButtonClick(GameObject inButton)
		{
			bool isTutorialCallback = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(50014);
			if (isTutorialCallback == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
                string payload = string.Empty;
                payload = Neuron.CUtilities.CStringWithFormat(SCEventNames.SETTING_OTHER_PAYLOAD, 0, 0, 1, 0);
                SCEventManager.Instance.SendEvent(SCEventNames.SETTING_OTHER, payload);
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowAboutScene();
			}
		}

		/// <summary>
		/// Unlike the other buttons, this one has no tutorial check and no tap sound; it opens the
		/// configured like URL and sends a click event and an impression event.
		/// </summary>
		public void OnSupportButtonClick(GameObject inButton)
		{
				SCUtilities.OpenURL(SCGameVariablesConfigManager.Instance().GetFbLikeURL());
				SCEventManager.Instance.SendLikeUsClicks(SCEventNames.SHARE_MEDIA_FACEBOOK);
				SCEventManager.Instance.SendFBLikeUsImpression(SCEventNames.FB_LIKE_LOC_SETTINGS);
		}

		public void OnChangeNameButtonClick(GameObject inButton)
		{
			bool isTutorialCallback = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(50016);
			if (isTutorialCallback == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
				// This dialog closes before the rename dialog opens, so the two are never shown
				// together.
				this.CloseDialog();
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChangeRestaurantNameDialog(true);
			}
		}

		public void OnCloudBackUpButtonClick(GameObject inButton)
		{
			bool isTutorialCallback = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(50017);
			if (isTutorialCallback == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
				// Toggles the Facebook session: logs out if a session is open, otherwise starts a
				// login. UpdateButtonStatus then shows the state at that moment, and
				// FacebookLoginDidComplete also refreshes the labels.
				if (CFacebookHandler.SharedManager().IsSessionOpen())
				{
					CFacebookHandler.SharedManager().LogOut();
				}
				else
				{
					SCFacebookFriend.Instance.LoginToFacebook();
				}
				this.UpdateButtonStatus();
			}
		}

		public void OnLanguageButtonClick(GameObject inButton)
		{
			bool isTutorialCallback = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(50018);
			if (isTutorialCallback == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
				this.ShowLanguageSelectionUI();
			}
		}

		public void OnLocalNotifButtonClick(GameObject inButton)
		{
			bool isTutorialCallback = SCTutorialManager.Instance().GetTutorialHandler().UserInterfaceSceneButtonTappedCallback(50019);
			if (isTutorialCallback == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
				this.ShowLocalNotificationUI();
			}
		}

		// For TelraRa
		public void OnManageSubscrictionsBtnClick()
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			
			string payload = string.Empty;
			// The URL comes from the game variables config and opens through Application.OpenURL,
			// not SCUtilities.OpenURL.
			payload = SCGameVariablesConfigManager.Instance().GetAndroidSubscrManagePageURL();
			Application.OpenURL(payload);
		}

		public void OnRestorePurchaseBtnClick()
		{
			SCAudioManager.SC_PLAY_SFX("tap");

			// Restoring is handed entirely to SCInappPurchaseManager; this handler only plays the
			// tap sound first.
			SCInappPurchaseManager.Instance.RestoreAllInappPurchasedProducts();
		}

		public void ShowLanguageSelectionUI()
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChangeLanguageScene();
		}

		public void ShowLocalNotificationUI()
		{
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowLocalNotificationSelectionDialog();
		}

		/// <summary>
		/// After a language change, this reloads the flag icon and the localized label text; the
		/// text-config styles applied in SetupScene are not reapplied.
		/// </summary>
		public void UpdateLanguage()
		{
			this.SetLanguageIcon();
			this.UpdateButtonStatus();
		}

		public void FacebookLoginDidComplete()
		{
			this.UpdateButtonStatus();
		}
				
		/// <summary>
		/// Builds a two-entry list with the normal image first and the selected image second, and
		/// hands it to SetGraphics on the language button's GameObject.
		/// </summary>
		public void SetLanguageIcon()
		{
			string currentLanguage = SCUtilities.GetSelectedLanguage();
			
			string normalIconPath = SCUtilities.GetNormalImagePathForLanguageKey(currentLanguage);
			string selectedIconPath = SCUtilities.GetSelectedImagePathForLanguageKey(currentLanguage);
			
			List<string> images = new List<string>();
			images.Add(normalIconPath);
			images.Add(selectedIconPath);
			
			this.mLanguageButton.gameObject.SetGraphics(images);
		}
	}
}
