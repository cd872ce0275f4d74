using StarChef;
using UnityEngine;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// The start: the scene the Player sets up, against the server stand-in, loads the game up to the running restaurant;
	// from there the shared dialogs open from their prefabs and the map takes the player's touches.
	public class StartTests
	{
		[Fact]
		public void BootLoadsTheRestaurant()
		{
			NewProcess(_ =>
			{
				using (Boot())
				{
					Assert.True(SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted());
					Assert.True(SCUserStateManager.Instance.IsUserStateLoaded());
					Assert.True(SceneHandler.Instance().mUserInterfaceScene.gameObject.activeInHierarchy);
					Assert.NotEmpty(Stoves());
				}
			});
		}

		static System.Collections.Generic.List<SCGameObject> Stoves()
		{
			return SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceCookingStation, true);
		}

		// The HUD's settings button opens the settings dialog from its prefab; its music and sound switches, tapped,
		// turn the game's music and sound off (the playing music stops), and the next boot starts with both off; switched on
		// there, the music starts.
		[Fact]
		public void SettingsSwitchesAreKept()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					Click(SceneHandler.Instance().mUserInterfaceScene.mSettingButton, 30);
					SettingsScene settings = Open<SettingsScene>(SceneHandler.SceneType.SettingsScene);
					Assert.True(settings.mMusicToggle.isOn);
					Assert.True(settings.mSoundToggle.isOn);
					Assert.True(MusicPlays());
					Click(settings.mMusicToggle);
					Assert.False(MusicPlays());
					Click(settings.mSoundToggle);
					Assert.False(SCDeviceProfileManager.Instance.GetCanPlayMusic());
					Assert.False(SCDeviceProfileManager.Instance.GetCanPlaySound());
					Assert.Equal(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.OFF, string.Empty), settings.mSoundStateText.text);
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					Click(SceneHandler.Instance().mUserInterfaceScene.mSettingButton, 30);
					SettingsScene settings = Open<SettingsScene>(SceneHandler.SceneType.SettingsScene);
					Assert.False(settings.mMusicToggle.isOn);
					Assert.False(settings.mSoundToggle.isOn);
					Assert.False(MusicPlays());
					Click(settings.mMusicToggle);
					Assert.True(MusicPlays());
				}
			}, root);
		}

		static bool MusicPlays()
		{
			GameObject music = GameObject.Find("Background Music");
			return music != null && music.GetComponent<AudioSource>().isPlaying;
		}
	}
}
