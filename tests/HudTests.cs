using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// The HUD and its dialogs, notifications and reminders, settings, sound and support, from the start.
	public class HudTests
	{
		// A returning player at level 7 whose tutorials so far are done (the early ones count as done above level 6), who
		// holds the star of level 6 and whose offer of the first level has run out, with the first restaurant: a stove with
		// its chef and a table with two chairs.
		const string Level7 = "{'u_details':{'level':7,'star':1,'xp':250,'coins':12345,'cash':67,'goodies':4,'completed_offer_pack':['offer_pack_1']},'completed_tuts':[135,141,142,143,144,145,146,211,212,213]," +
			"'objects':[{'o_id':20001,'entity_id':1001,'o_position':[107,140],'o_state':2,'associated_chef_e_id':6001}," +
			"{'o_id':20002,'entity_id':3101,'o_position':[106,136],'sub_objects':[20003,20004]},{'o_id':20003,'entity_id':3201,'o_position':[106,135],'index_of_so':0}," +
			"{'o_id':20004,'entity_id':3201,'o_position':[106,137],'index_of_so':1,'is_object_flipped':1}]}";

		static UserInterfaceScene Ui()
		{
			return SceneHandler.Instance().mUserInterfaceScene;
		}

		static Button ButtonOf(Component inDialog, string inPath)
		{
			return inDialog.transform.Find(inPath).GetComponent<Button>();
		}

		static SettingsScene Settings()
		{
			Click(Ui().mSettingButton, 30);
			return Open<SettingsScene>(SceneHandler.SceneType.SettingsScene);
		}

		static List<string> Reminders()
		{
			return LocalNotifications.SharedInstance().ScheduledNotifications.Select(r => r.Message).ToList();
		}

		// The top menu shows the level, the XP toward the level's goal, coins, cash and goodies against their limit as
		// the saved game holds them.
		[Fact]
		public void TopMenuShowsTheSavedGame()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Level7))
				{
					TopMenu top = SceneHandler.Instance().mTopMenu;
					Assert.Equal("7", top.mLevelText.text);
					Assert.Equal("250/1,800", top.mXPText.text);
					Assert.Equal("12,345", top.mCoinText.text);
					Assert.Equal("67", top.mCashText.text);
					Assert.Equal("4/30", top.mGoodiesText.text);
					Assert.False(top.mPurchasedGoodiesBg.activeSelf);
				}
			});
		}

		// The store button slides the store menu open in place of itself; its close button slides it shut; each of
		// the menu's buttons opens its store dialog.
		[Fact]
		public void StoreButtonOpensTheStoreMenu()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Level7))
				{
					Click(Ui().mBottomMenuStoreButton, 60);
					Assert.True(Ui().mBottomMenuItemHolder.activeInHierarchy);
					Assert.True(Ui().mBottomMenuCloseButton.gameObject.activeSelf);
					Assert.False(Ui().mBottomMenuStoreButton.gameObject.activeSelf);
					Assert.True(Ui().mStoreAppliancesButton.interactable);

					Click(Ui().mBottomMenuCloseButton, 60);
					Assert.True(Ui().mBottomMenuStoreButton.gameObject.activeSelf);
					Assert.False(Ui().mBottomMenuCloseButton.gameObject.activeSelf);

					var stores = new (Button, int)[] { (Ui().mStoreAppliancesButton, 15012), (Ui().mStoreFarmItemButton, SceneHandler.SceneType.BackyardItemsScene),
						(Ui().mStoreTableSetButton, 15014), (Ui().mStoreStaffsButton, 15015), (Ui().mStoreDecorativesButton, 15016) };
					foreach ((Button button, int tag) in stores)
					{
						Click(Ui().mBottomMenuStoreButton, 60);
						Click(button, 60);
						DialogScene store = SceneHandler.Instance().GetDialogScene(tag);
						Assert.True(store != null && store.gameObject.activeInHierarchy, button.name);
						store.CloseDialog();
						PlayerLoop.Run(60);
					}
				}
			});
		}

		// The rating prompt that entering its level asks for (the HUD's part of a level-up, which the level-up dialog's
		// close runs) waits in the queue while the settings dialog is open, and comes up once that is closed by its button.
		[Fact]
		public void QueuedDialogComesUpWhenTheOpenOneIsClosed()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Level7))
				{
					SettingsScene settings = Settings();
					SCUserDetailsManager.Instance.SetCurrentLevelNumber(8);
					Ui().UpdateUserInterfaceSceneOnEnteringNewLevel();
					PlayerLoop.Run(60);
					Assert.Null(Open<RateNowScene>(15028));
					Assert.Equal(1, SCDialogManager.Instance.mDialogQueue.Count);

					Click(ButtonOf(settings, "CloseButton"), 5);
					Assert.Null(SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.SettingsScene));
					PlayerLoop.RunUntil(() => Open<RateNowScene>(15028) != null, 60);
					Assert.NotNull(Open<RateNowScene>(15028));
				}
			});
		}

		// At the rating level the prompt comes; rating opens the store's page and pays the configured goodies,
		// which the top menu shows as purchased goodies beside the generated ones; entering the level again does not ask.
		[Fact]
		public void RatingOpensTheStorePageAndPaysGoodiesOnce()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Level7))
				{
					SCUserDetailsManager.Instance.SetCurrentLevelNumber(8);
					Ui().UpdateUserInterfaceSceneOnEnteringNewLevel();
					PlayerLoop.RunUntil(() => Open<RateNowScene>(15028) != null, 60);
					RateNowScene rate = Open<RateNowScene>(15028);
					Assert.Equal("+10", rate.m_RateNow.m_GiftCountText.text);

					Assert.Equal(SCDefaults.SC_ANDROID_APP_LINK, OpenedUrl(() => Click(rate.m_RateNow.m_RateControl.GetComponent<Button>(), 60)));
					Assert.Null(SceneHandler.Instance().GetDialogScene(15028));
					TopMenu top = SceneHandler.Instance().mTopMenu;
					Assert.Equal("10", top.mGoodiesText.text);
					Assert.Equal("4/30", top.mPurchasedGoodiesText.text);
					Assert.True(top.mPurchasedGoodiesBg.activeSelf);

					Ui().UpdateUserInterfaceSceneOnEnteringNewLevel();
					PlayerLoop.Run(60);
					Assert.Null(SceneHandler.Instance().GetDialogScene(15028));
				}
			});
		}

		// Going to the background schedules the reminders of the types left on: the goodies are full when the missing
		// ones are made (10 of the 30 at 5 minutes each), and the comeback reminder of the player's level; coming back drops
		// them. (Cooking-done and crop-ready reminders come from cooking stations and crops, which the kitchen and farm
		// parts ship.)
		[Fact]
		public void RemindersAreScheduledInTheBackgroundAndDroppedOnReturn()
		{
			NewProcess(_ =>
			{
				using (Boot())
				{
					PlayerLoop.Pause(true);
					IList<LocalNotifications.ScheduledNotification> reminders = LocalNotifications.SharedInstance().ScheduledNotifications;
					Assert.Equal(2, reminders.Count);
					Assert.Contains(reminders, r => r.Message == "Your goodies are full!" && r.SecondsFromNow > 2900 && r.SecondsFromNow <= 3000);
					Assert.Contains(reminders, r => r.Message == "Your customers are waiting for you!" && r.SecondsFromNow == 86400);

					PlayerLoop.Pause(false);
					Assert.Empty(LocalNotifications.SharedInstance().ScheduledNotifications);
				}
			});
		}

		// In settings' notifications list a tap on the comeback row turns that type off; it is not scheduled, and the
		// next boot still has it off.
		[Fact]
		public void ReminderTypeTurnedOffInSettingsStaysOff()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					Click(Settings().mLocalNotifButton, 30);
					LocalNotificationSelectionDialog dialog = Open<LocalNotificationSelectionDialog>(SceneHandler.SceneType.LocalNotificationSelectionDialog);
					NotificationListItem comeback = dialog.m_Notif.m_List.GetComponentsInChildren<NotificationListItem>().Single(r => r.m_ListDesc.text == "LOC_NOTIF_COM_BAK");
					Assert.True(comeback.m_ListTick.GetComponent<OnOffControl>().GetState());
					Click(comeback.GetComponent<Button>());
					Assert.False(comeback.m_ListTick.GetComponent<OnOffControl>().GetState());
					Click(dialog.m_Notif.m_Close.GetComponent<Button>(), 30);

					PlayerLoop.Pause(true);
					Assert.Equal(new[] { "Your goodies are full!" }, Reminders());
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					Assert.False(SCLocalNotificationManager.Instance.GetLocalNotificationStateWithId("LOC_NOTIF_COM_BAK"));
					PlayerLoop.Pause(true);
					Assert.DoesNotContain("Your customers are waiting for you!", Reminders());
				}
			}, root);
		}

		// Back from the background, a player who may place a second table and has reached the level where that becomes
		// due is reminded of it once; its OK button closes it and marks it shown.
		[Fact]
		public void TableReminderComesOnReturnFromTheBackground()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Level7))
				{
					PlayerLoop.Pause(true);
					PlayerLoop.Pause(false);
					PlayerLoop.RunUntil(() => Open<GameRemainderDialog>(SceneHandler.SceneType.GameRemainderDialog) != null, 120);
					GameRemainderDialog reminder = Open<GameRemainderDialog>(SceneHandler.SceneType.GameRemainderDialog);
					PlayerLoop.Run(1);
					Assert.Equal("REM_HEAD_INSTALL_MORE_TABLES", reminder.mHeaderText.text);

					Click(reminder.mOkButton, 60);
					Assert.Null(Open<GameRemainderDialog>(SceneHandler.SceneType.GameRemainderDialog));
					Assert.True(SCGameReminderManager.Instance.GetReminderStates().mIsTableReminderShown);
				}
			});
		}

		// Settings open the advanced settings (the double-tap and hint switches, a tap turns hints off), the about box
		// (the game's version) and the server list (four servers, the development one ticked); picking a server keeps it
		// and quits, and the next boot shows it ticked.
		[Fact]
		public void SettingsOpenAdvancedAboutAndServerSelection()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (Boot(folder, Level7))
				{
					SettingsScene settings = Settings();
					Click(ButtonOf(settings, "AdvancedSettingsButton"), 30);
					AdvancedSettingScene advanced = Open<AdvancedSettingScene>(SceneHandler.SceneType.AdvancedSettingScene);
					AdvancedSettingItem[] rows = advanced.m_ItemPanel.GetComponentsInChildren<AdvancedSettingItem>();
					Assert.Equal(new[] { "DBL_TAP_CONFM_DESC", "HINT_SYS_DESC" }, rows.Select(r => r.m_DescriptionText.text));
					Assert.True(rows[1].m_CheckBoxTick.GetComponent<OnOffControl>().GetState());
					Click(rows[1].GetComponent<Button>());
					Assert.False(PlayerPrefsManager.Instance().GetHintSystemEnabled());
					Click(ButtonOf(advanced, "m_DialogBg/CloseButton"), 30);
					Assert.Null(SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.AdvancedSettingScene));

					Click(ButtonOf(settings, "AboutButton"), 30);
					Assert.Equal("Version " + Application.version, Open<AboutScene>(SceneHandler.SceneType.AboutScene).m_VersionText.text);
					Click(ButtonOf(Open<AboutScene>(SceneHandler.SceneType.AboutScene), "CloseButton"), 30);

					Click(settings.mServerSelection, 30);
					ServerListItem[] servers = Open<ServerSelectionDialog>(SceneHandler.SceneType.ServerSelectionDialog).mItemPanel.GetComponentsInChildren<ServerListItem>();
					Assert.Equal(4, servers.Length);
					Assert.Equal(new[] { "Development Server" }, servers.Where(s => s.m_CheckBoxTick.GetComponent<OnOffControl>().GetState()).Select(s => s.m_DescriptionText.text));
					Click(servers.Single(s => s.m_DescriptionText.text == "Live Server").GetComponent<Button>(), 0);
					Assert.Equal("SC_LIVE_SERVER_URL", PlayerPrefs.GetString("srvr_nam"));
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					Click(Settings().mServerSelection, 30);
					ServerListItem[] servers = Open<ServerSelectionDialog>(SceneHandler.SceneType.ServerSelectionDialog).mItemPanel.GetComponentsInChildren<ServerListItem>();
					Assert.Equal(new[] { "Live Server" }, servers.Where(s => s.m_CheckBoxTick.GetComponent<OnOffControl>().GetState()).Select(s => s.m_DescriptionText.text));
				}
			}, root);
		}

		// The talk-to-us button opens a mail to support with the player's details for the mail app.
		[Fact]
		public void TalkToUsOpensTheSupportMail()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Level7))
				{
					string mail = OpenedUrl(() => Click(Ui().mMailToUsButton, 30));
					Assert.StartsWith("mailto:support@studio.example?subject=Android:%20(22)%20Talk%20To%20Us%20", mail);
					Assert.Contains("Game%20Level%20%20%20:%20%20%20%20%207", mail);
					Assert.Contains(PlayerPrefs.GetString("game_id"), mail);
				}
			});
		}

		// With the support pages switched on in the config, unread support messages reported by the support service
		// show as a count on the talk-to-us button; tapping it stops the music, opens the support pages and clears the count.
		[Fact]
		public void SupportPagesTakeTheUnreadCount()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Level7))
				{
					SCGameVariablesConfigManager.Instance().InitFromJSON(Json<Dictionary<string, object>>("{'should_show_fresh_desk_support_page':true}"));
					SCHelpshiftHandler.Instance().didReceiveUnreadMessagesCount("3");
					Assert.True(Ui().mMailToUsNotifIcon.IsVisible());
					Assert.Equal("3", Ui().mMailToUsNIcon.GetComponentInChildren<Text>(true).text);

					Assert.Null(OpenedUrl(() => Click(Ui().mMailToUsButton, 30)));
					Assert.False(Ui().mMailToUsNotifIcon.IsVisible());
					Assert.Equal(0, PlayerPrefs.GetInt("unread_msg_cnt"));
					Assert.False(GameObject.Find("Background Music").GetComponent<AudioSource>().isPlaying);
				}
			});
		}

		// Where the config asks for consent, the launch shows the consent dialog until the player accepts; closing it
		// leaves consent off, accepting records it with the player's saved game.
		[Fact]
		public void ConsentDialogRecordsTheAnswer()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (Boot(folder, Level7))
				{
					SCGameVariablesConfigManager.Instance().InitFromJSON(Json<Dictionary<string, object>>("{'should_show_gdpr_dialog_to_player':true,'can_close_gdpr_dialog':true}"));
					Ui().ShowGDPRDialog();
					PlayerLoop.Run(5);
					Click(Open<GDPRDialog>(SceneHandler.SceneType.GDPRDialog).mCloseButton, 30);
					Assert.Null(SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GDPRDialog));
					Assert.False(SCUserDetailsManager.Instance.HasPlayerAcceptedPrivaryPolicy());

					Ui().ShowGDPRDialog();
					PlayerLoop.Run(5);
					Click(Open<GDPRDialog>(SceneHandler.SceneType.GDPRDialog).mAcceptButton, 120);
					Assert.Null(SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GDPRDialog));
					Assert.True(SCUserDetailsManager.Instance.HasPlayerAcceptedPrivaryPolicy());
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					Assert.True(SCUserDetailsManager.Instance.HasPlayerAcceptedPrivaryPolicy());
				}
			}, root);
		}

		// The drop-down notice that other features show (a gift sent, say) slides in and closes itself after its hold.
		[Fact]
		public void DropDownNoticeClosesItself()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Level7))
				{
					Ui().ShowNotificationPopupUI("gft_frd");
					PlayerLoop.Run(5);
					Assert.NotNull(Open<NotificationDropDownScene>(SceneHandler.SceneType.NotificationDropDownScene));
					PlayerLoop.Run(60);
					Assert.Null(SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.NotificationDropDownScene));
				}
			});
		}

		// The reward dialog that other features open shows a single reward in its middle slot; a tap beside it closes
		// it and credits the reward (a table goes to the storage).
		[Fact]
		public void RewardDialogCreditsItsRewardOnClose()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Level7))
				{
					EntityCollectionDialog dialog = SceneHandler.Instance().ShowEntityCollectionDialog(new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(3101, 1) }, 30008, 90);
					PlayerLoop.Run(30);
					Assert.True(dialog.m_Collection[2].m_Group.activeSelf);
					Assert.False(dialog.m_Collection[0].m_Group.activeSelf);
					Assert.Equal("+1", dialog.m_Collection[2].m_CountText.text);

					Click(dialog.mBackBGGO.GetComponent<Button>(), 30);
					Assert.False(SceneHandler.Instance().IsEntityCollectionDialogVisible());
					Assert.Equal(1u, SCGameStateManager.Instance.GetStockedDecores()[3101]);
				}
			});
		}
	}
}
