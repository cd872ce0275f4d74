using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Neuron;
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// The HUD and its dialogs (J04), notifications and reminders (J37), settings, sound and support (J39).
	public class HudTests : IDisposable
	{
		readonly string mResources = Application.resourcesPath;
		static string sTexts;

		// Each test leaves the resources folder and the language as it found them.
		public void Dispose()
		{
			Application.resourcesPath = mResources;
			if (sTexts != null) Directory.Delete(sTexts, true);
			sTexts = null;
			SCUtilities.SetSelectedLanguage("en");
			PlayerLoop.Reset();
		}

		static Dictionary<string, object> Obj(string inText)
		{
			return Json<Dictionary<string, object>>(inText);
		}

		// The game's English texts, as the bundle holds them in Resources.
		static void Texts(string inJson)
		{
			sTexts = Path.Combine(Path.GetTempPath(), "hud-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(sTexts, "en.lproj"));
			File.WriteAllText(Path.Combine(sTexts, "en.lproj", "Localization.json"), inJson.Replace('\'', '"'));
			Application.resourcesPath = sTexts;
			CLocalizationManager.Instance().ShouldLocalize(true);
			CLocalizationManager.Instance().SetSelectedLanguage("en");
		}

		// The player's saved details, read as the state loader reads them.
		static void Player(string inDetails)
		{
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
			SCUserDetailsManager.Instance.DeleteInstance();
			SCUserDetailsManager.Instance.LoadSavedScoreInfo(Obj("{'u_details':" + inDetails + "}"));
		}

		// The game's one scene as the engine holds it: the cameras, the device manager, the canvas with the scene
		// handler (its dialog prefabs in the inspector list) and the HUD, the element and animation templates, the
		// music service; the main scene with its tile-map and UI scenes, the UI half built by the game
		// (SCUserInterfaceScene.BuildUIFromSchema) and the HUD shown as the end of loading shows it.
		static SceneHandler Hud(params Type[] inDialogs)
		{
			PlayerLoop.Reset();
			((System.Collections.ArrayList)typeof(CSceneManager).GetField("mSceneChain", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CSceneManager.Instance())).Clear();
			SCDialogManager.Instance.DeleteInstance();
			SCUserDetailsManager.Instance.DeleteInstance();
			SCDeviceProfileManager.Instance.SetCanPlaySound(true);
			SCLocalNotificationManager.Instance.LoadSavedLocalNotificationsState(Obj("{'local_notification_state':[" +
				"{'notification_id':'LOC_NOTIF_GOODY_RESTK','state':true},{'notification_id':'LOC_NOTIF_COM_BAK','state':true}]}"));
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			new GameObject("UI Camera") { tag = "UICamera" }.AddComponent<Camera>();
			new GameObject("Snapshot Camera").AddComponent<Camera>().gameObject.AddComponent<RenderTextureHelper>();
			new GameObject("DeviceManager").AddComponent<SCDeviceManager>();
			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			GameObject canvas = new GameObject("Canvas");
			canvas.SetActive(false);
			canvas.AddComponent<Canvas>();
			SceneHandler handler = canvas.AddComponent<SceneHandler>();
			handler.mScenePrefabsList = new List<GameObject>();
			foreach (Type dialog in inDialogs)
			{
				handler.mScenePrefabsList.Add(Wired(dialog, prefabs.transform).gameObject);
			}
			handler.mUserInterfaceScene = (UserInterfaceScene)Wired(typeof(UserInterfaceScene), canvas.transform);
			handler.mTopMenu = (TopMenu)Wired(typeof(TopMenu), canvas.transform);
			handler.mNeighbourMenuHud = (NeighbourMenuHud)Wired(typeof(NeighbourMenuHud), canvas.transform);
			canvas.SetActive(true);

			SCUserInterfaceScene ui = MainScene(false).GetUIScene().GetComponent<SCUserInterfaceScene>();
			GameObject holder = new GameObject("AnimationHolder");
			holder.SetActive(false);
			SCUnityAnimationController elements = holder.AddComponent<SCUnityAnimationController>();
			elements.m_StoredRenderElement = Template<CRenderElement>();
			elements.m_StoredControlElement = Template<CControlElement>();
			AnimationManager animations = holder.AddComponent<AnimationManager>();
			GameObject collect = new GameObject("attribute_collection_anim");
			collect.transform.SetParent(prefabs.transform);
			collect.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip() } };
			animations.mAnimPrefabs = new[] { collect };
			animations.mFortuneAnimPrefabs = new GameObject[0];
			holder.SetActive(true);
			new GameObject("AppleMusicManager").AddComponent<AppleMusic.AppleMusicManager>();
			ui.BuildUIFromSchema(string.Empty);
			handler.mUserInterfaceScene.gameObject.SetActive(true);
			handler.mTopMenu.gameObject.SetActive(true);
			PlayerLoop.RunFrame();
			return handler;
		}

		// The game's delegate as the scene holds it once it has started (its start-up itself is not run here).
		static SCStarChefDelegate Game()
		{
			SCStarChefDelegate game = new GameObject("Game").AddComponent<SCStarChefDelegate>();
			game.enabled = false;
			typeof(SCStarChefDelegate).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game);
			return game;
		}

		static UserInterfaceScene Ui()
		{
			return SceneHandler.Instance().mUserInterfaceScene;
		}

		// Runs the frames (the dialog manager on the UI scene's clock) until the condition holds; returns the frames.
		static int RunUntil(Func<bool> inDone)
		{
			int frames = PlayerLoop.RunUntil(() =>
			{
				SCDialogManager.Instance.Update(Time.deltaTime);
				return inDone();
			}, 200);
			Assert.True(inDone());
			return frames;
		}

		static T Shown<T>(int inTag) where T : DialogScene
		{
			T dialog = SceneHandler.Instance().GetDialogScene<T>(inTag);
			return dialog != null && dialog.gameObject.activeSelf ? dialog : null;
		}

		// J04: a dialog asked for with a show priority waits in the queue while a dialog shown at once is open; when
		// that one is closed by its button, the queued one comes up after the pause between dialogs.
		[Fact]
		public void QueuedDialogWaitsForTheOpenDialogToClose()
		{
			Hud(typeof(PushNotificationDialog), typeof(RateNowScene));
			SCUserDetailsManager.Instance.SetCanRateThisApp(true);

			Ui().ShowPushNotificationDialog();
			Ui().ShowRateNowScene();
			RunUntil(() => Shown<PushNotificationDialog>(15034) != null);
			PlayerLoop.Run(60);
			Assert.Null(Shown<RateNowScene>(15028));
			Assert.True(SCDialogManager.Instance.IsShowingOrQueuedAnyDialog());

			Shown<PushNotificationDialog>(15034).m_PushNotif.m_DontAllowControl.GetComponent<Button>().onClick.Invoke();
			RunUntil(() => Shown<RateNowScene>(15028) != null);
			Assert.Null(SceneHandler.Instance().GetDialogScene(15034));
			Assert.True(SCDeviceProfileManager.Instance.GetHasBlockedPushNotification());

			Shown<RateNowScene>(15028).m_RateNow.m_NeverAskControl.GetComponent<Button>().onClick.Invoke();
			RunUntil(() => !SCDialogManager.Instance.IsShowingOrQueuedAnyDialog());
			Assert.False(SCUserDetailsManager.Instance.GetCanRateThisApp());
		}

		// J04: queued dialogs come up one at a time, the lowest show priority number first, each 0.8 s after the one
		// before it is closed (and then leaves the list of open dialogs); a queued dialog closed before its turn is
		// dropped from the queue.
		[Fact]
		public void QueuedDialogsComeUpLowestPriorityNumberFirst()
		{
			Hud(typeof(DialogScene));
			DialogScene[] dialogs = new DialogScene[5];
			foreach (int priority in new[] { 4, 1, 3, 2 })
			{
				dialogs[priority] = SCDialogManager.Instance.LoadDialogFor<DialogScene>(100 + priority, 90);
				dialogs[priority].PauseRenderMapOnDialogDisplay = false;
				SCDialogManager.Instance.SetupAndShowDialog(dialogs[priority], 90, DialogScene.SC_DIALOG_DEFAULT_PT, 0, priority);
			}
			dialogs[2].CloseDialog();

			foreach (int priority in new[] { 1, 3, 4 })
			{
				Assert.InRange(RunUntil(() => Shown<DialogScene>(100 + priority) != null), priority == 1 ? 0 : 20, 30);
				PlayerLoop.Run(10);
				Assert.Single(Array.FindAll(dialogs, d => d != null && d.gameObject.activeSelf));
				dialogs[priority].CloseDialog();
			}
			RunUntil(() => !SCDialogManager.Instance.IsShowingOrQueuedAnyDialog());
			Assert.Null(Shown<DialogScene>(102));
			Assert.Empty(SCDialogManager.mDialogList);
		}

		// J04: dialogs, the top menu and the HUD are kept in order of their z-order under the canvas, whatever order
		// they open in.
		[Fact]
		public void DialogsStackByTheirZOrder()
		{
			SceneHandler handler = Hud(typeof(PushNotificationDialog), typeof(SettingsScene));
			Ui().ShowPushNotificationDialog();
			Ui().ShowSettingsScene();
			RunUntil(() => Shown<SettingsScene>(SceneHandler.SceneType.SettingsScene) != null);
			int[] order = { Ui().transform.GetSiblingIndex(), handler.mTopMenu.transform.GetSiblingIndex(),
				handler.GetDialogScene(SceneHandler.SceneType.SettingsScene).transform.GetSiblingIndex(),
				handler.GetDialogScene(15034).transform.GetSiblingIndex() };
			Assert.True(order[0] < order[1] && order[1] < order[2] && order[2] < order[3], string.Join(",", order));
		}

		// J04: the top menu shows the player's level, XP toward the level's goal, coins, cash and goodies against
		// their limit; with purchased goodies the two goodies labels trade places.
		[Fact]
		public void TopMenuShowsThePlayersValues()
		{
			Hud();
			SCGameVariablesConfigManager.Instance().InitFromJSON(Obj("{'goodies_info':[{'level_number':1,'max_limit':6}]}"));
			SCGameLevelConfigManager.Instance().InitFromJSON(Json<List<object>>("[{'level_number':7,'goal_xp':2000}]"));
			Player("{'level':7,'xp':250,'coins':12345,'cash':67,'star':0}");
			SCUserDetailsManager.Instance.AddToGoodiesCount(4, false);
			TopMenu top = SceneHandler.Instance().mTopMenu;

			Ui().UpdateTopMenu();
			Assert.Equal("7", top.mLevelText.text);
			Assert.Equal("250/2,000", top.mXPText.text);
			Assert.Equal("12,345", top.mCoinText.text);
			Assert.Equal("67", top.mCashText.text);
			Assert.Equal("4/6", top.mGoodiesText.text);
			Assert.False(top.mPurchasedGoodiesBg.activeSelf);

			SCUserDetailsManager.Instance.AddToPurchasedGoodies(15, false);
			Ui().UpdateTopMenu();
			Assert.Equal("15", top.mGoodiesText.text);
			Assert.Equal("4/6", top.mPurchasedGoodiesText.text);
			Assert.True(top.mPurchasedGoodiesBg.activeSelf);
		}

		// J37: when the game goes to the background every reminder the player keeps on is scheduled (here the
		// goodies-full reminder at the time the last missing goodie is made, and the comeback reminder of the highest
		// level not above the player's); back in the game they are dropped.
		[Fact]
		public void GoingToTheBackgroundSchedulesRemindersAndComingBackDropsThem()
		{
			Hud();
			Texts("{'LOC_NOTI_GOT_GOODY':'Goodies full','BACK_1':'Come back','BACK_4':'We miss you','BACK_9':'Later'}");
			SCGameVariablesConfigManager.Instance().InitFromJSON(Obj("{'goodies_info':[{'level_number':1,'max_limit':5}]," +
				"'goodies_gen_time_interval':[{'goodies_count':0,'time_interval':100},{'goodies_count':4,'time_interval':300}]}"));
			double now = SCGameTimeManager.Instance().GetCurrentTime();
			Player("{'level':5,'goodies_start_time':" + (now - 40) + "}");
			SCUserDetailsManager.Instance.AddToGoodiesCount(3, false);
			SCLocalNotifConfigManager.Instance.LoadFromJson(Obj("{'lcl_notif_infs':[{'type':1,'lvl':1,'dur':3600,'desc':'BACK_1'}," +
				"{'type':1,'lvl':4,'dur':7200,'rep_intvl':86400,'desc':'BACK_4'},{'type':1,'lvl':9,'dur':60,'desc':'BACK_9'}]}"));
			Game();

			PlayerLoop.Pause(true);
			IList<LocalNotifications.ScheduledNotification> reminders = LocalNotifications.SharedInstance().ScheduledNotifications;
			Assert.Contains(reminders, r => r.Message == "Goodies full" && r.SecondsFromNow >= 359 && r.SecondsFromNow <= 360);
			Assert.Contains(reminders, r => r.Message == "We miss you" && r.SecondsFromNow == 7200 && r.RepeatInterval == 86400);
			Assert.DoesNotContain(reminders, r => r.Message == "Come back" || r.Message == "Later");

			PlayerLoop.Pause(false);
			Assert.Empty(LocalNotifications.SharedInstance().ScheduledNotifications);
		}

		// J37: a reminder type the player switched off is not scheduled; the switches are saved with the player's
		// state until the server confirms the save with the same token, and load back.
		[Fact]
		public void SwitchedOffRemindersAreSkippedAndTheSwitchesAreSaved()
		{
			Hud();
			Texts("{'LOC_NOTI_GOT_GOODY':'Goodies full','BACK_1':'Come back'}");
			SCGameVariablesConfigManager.Instance().InitFromJSON(Obj("{'goodies_info':[{'level_number':1,'max_limit':5}]}"));
			Player("{'level':2}");
			SCLocalNotifConfigManager.Instance.LoadFromJson(Obj("{'lcl_notif_infs':[{'type':1,'lvl':1,'dur':3600,'desc':'BACK_1'}]}"));
			SCLocalNotificationManager notifications = SCLocalNotificationManager.Instance;
			notifications.SetLocalNotificationStateWithId("LOC_NOTIF_COM_BAK", false);

			LocalNotifications.CreateAllNotification();
			Assert.Contains(LocalNotifications.SharedInstance().ScheduledNotifications, r => r.Message == "Goodies full");
			Assert.DoesNotContain(LocalNotifications.SharedInstance().ScheduledNotifications, r => r.Message == "Come back");

			Dictionary<string, object> saved = new Dictionary<string, object>();
			notifications.SaveLocalNotificationsStateToJSONWriter(saved, true, 7);
			notifications.UpdatedToServer(6);
			Assert.True(notifications.IsDataUpdated());
			notifications.UpdatedToServer(7);
			Assert.False(notifications.IsDataUpdated());
			notifications.SetLocalNotificationStateWithId("LOC_NOTIF_COM_BAK", true);
			notifications.LoadSavedLocalNotificationsState(Obj(SCUtilities.Serialize(saved)));
			Assert.False(notifications.GetLocalNotificationStateWithId("LOC_NOTIF_COM_BAK"));
			Assert.True(notifications.GetLocalNotificationStateWithId("LOC_NOTIF_GOODY_RESTK"));
		}

		// J37: the push prompt comes at the prompt level and again the configured number of levels later, not in
		// between; once the player allows pushes it is not asked again.
		[Fact]
		public void PushPromptComesAtItsLevelsUntilAllowed()
		{
			Hud(typeof(PushNotificationDialog));
			SCGameVariablesConfigManager.Instance().InitFromJSON(Obj("{'push_notif_remind_level':4}"));
			SCDeviceProfileManager.Instance.SetCanRegisterPushNotification(true);
			Func<uint, bool> asked = level =>
			{
				SCUserDetailsManager.Instance.SetCurrentLevelNumber(level);
				Ui().CheckAndShowRegisterPushNotification();
				PlayerLoop.Run(5);
				return Shown<PushNotificationDialog>(15034) != null;
			};

			Assert.False(asked(SCDefaults.SC_LEVEL_TO_SHOW_REMOTE_NOTIF + 1));
			Assert.True(asked(SCDefaults.SC_LEVEL_TO_SHOW_REMOTE_NOTIF + 4));
			Shown<PushNotificationDialog>(15034).m_PushNotif.m_AllowControl.GetComponent<Button>().onClick.Invoke();
			PlayerLoop.Run(5);
			Assert.Null(SceneHandler.Instance().GetDialogScene(15034));
			Assert.False(SCDeviceProfileManager.Instance.GetCanRegisterPushNotification());
			Assert.False(asked(SCDefaults.SC_LEVEL_TO_SHOW_REMOTE_NOTIF));
		}

		// J37: when tables can still be placed and the player's level has reached the table threshold, the
		// reminder to add tables comes once; after it is closed the next due reminder (soil plots, once their
		// threshold is reached) takes its place.
		[Fact]
		public void GameRemindersComeOnceEachInTurn()
		{
			Hud(typeof(GameRemainderDialog));
			SCGameEntityManager.Instance.InitFromJSON(Json<List<object>>("[{'id':3901,'sub_type':1,'unlock_level':1,'level_limits':[{'ln':1,'ll':50,'tln':3}]}," +
				"{'id':4901,'sub_type':1,'unlock_level':1,'level_limits':[{'ln':1,'ll':6,'tln':5}]}]"));
			SCGameReminderManager reminders = SCGameReminderManager.Instance;
			reminders.SetReminderStates(new SCGameReminderStates());
			Player("{'level':4}");

			reminders.CheckForReminder();
			Assert.Equal(SCGameReminderTypes.eSCGameReminderInstallMoreTables, reminders.GetReminderTypeToShow());
			Ui().ShowGameReminderDialogUI();
			RunUntil(() => Shown<GameRemainderDialog>(SceneHandler.SceneType.GameRemainderDialog) != null);
			PlayerLoop.Run(5);
			Shown<GameRemainderDialog>(SceneHandler.SceneType.GameRemainderDialog).mOkButton.onClick.Invoke();
			RunUntil(() => SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GameRemainderDialog) == null);
			Assert.True(reminders.GetReminderStates().mIsTableReminderShown);
			Assert.NotEqual(SCGameReminderTypes.eSCGameReminderInstallMoreTables, reminders.GetReminderTypeToShow());
			Assert.NotEqual(SCGameReminderTypes.eSCGameReminderInstallMoreSoilPlots, reminders.GetReminderTypeToShow());

			SCUserDetailsManager.Instance.SetCurrentLevelNumber(5);
			reminders.CheckForReminder();
			Assert.Equal(SCGameReminderTypes.eSCGameReminderInstallMoreSoilPlots, reminders.GetReminderTypeToShow());
		}

		// J39: the rating prompt comes at its level and every interval after it; rating pays the configured goodies
		// once and the player is not asked again.
		[Fact]
		public void RatingPromptPaysGoodiesOnce()
		{
			Hud(typeof(RateNowScene));
			SCGameVariablesConfigManager.Instance().InitFromJSON(Obj("{'rate_now_info':[{'level_number':5,'level_interval':5,'goodies_credited':20}]}"));
			Player("{'level':12}");
			Ui().CheckCanRateApp();
			PlayerLoop.Run(60);
			Assert.Null(SceneHandler.Instance().GetDialogScene(15028));

			SCUserDetailsManager.Instance.SetCurrentLevelNumber(15);
			Ui().CheckCanRateApp();
			RunUntil(() => Shown<RateNowScene>(15028) != null);
			Shown<RateNowScene>(15028).m_RateNow.m_RateControl.GetComponent<Button>().onClick.Invoke();
			Assert.Equal(20, SCUserDetailsManager.Instance.GetPurchasedGoodiesCount());
			RunUntil(() => SceneHandler.Instance().GetDialogScene(15028) == null);

			SCUserDetailsManager.Instance.SetCurrentLevelNumber(20);
			Ui().CheckCanRateApp();
			PlayerLoop.Run(60);
			Assert.Null(SceneHandler.Instance().GetDialogScene(15028));
			Assert.Equal(20, SCUserDetailsManager.Instance.GetPurchasedGoodiesCount());
		}

		// J39: the privacy consent dialog comes only when the config asks for it and the player has not accepted;
		// closing it leaves consent off, accepting it records consent and starts the analytics events.
		[Fact]
		public void ConsentDialogRecordsTheAnswer()
		{
			Hud(typeof(GDPRDialog));
			Game();
			PlayerPrefs.DeleteKey("can_initialize");
			Player("{'level':3}");
			Ui().ShowGDPRDialog();
			Assert.Null(SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GDPRDialog));

			SCGameVariablesConfigManager.Instance().InitFromJSON(Obj("{'should_show_gdpr_dialog_to_player':true,'can_close_gdpr_dialog':true}"));
			Ui().ShowGDPRDialog();
			RunUntil(() => Shown<GDPRDialog>(SceneHandler.SceneType.GDPRDialog) != null);
			GDPRDialog dialog = Shown<GDPRDialog>(SceneHandler.SceneType.GDPRDialog);
			Assert.True(dialog.mCloseButton.gameObject.activeSelf);
			dialog.mCloseButton.onClick.Invoke();
			RunUntil(() => SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GDPRDialog) == null);
			Assert.False(SCUserDetailsManager.Instance.HasPlayerAcceptedPrivaryPolicy());

			Ui().ShowGDPRDialog();
			RunUntil(() => Shown<GDPRDialog>(SceneHandler.SceneType.GDPRDialog) != null);
			Shown<GDPRDialog>(SceneHandler.SceneType.GDPRDialog).mAcceptButton.onClick.Invoke();
			RunUntil(() => SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GDPRDialog) == null);
			Assert.True(SCUserDetailsManager.Instance.HasPlayerAcceptedPrivaryPolicy());
			Assert.True(PlayerPrefsManager.Instance().CanInitializeEvents());
			Ui().ShowGDPRDialog();
			Assert.Null(SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GDPRDialog));
		}

		// J39: unread support messages reported by the support service show as a count on the talk-to-us button;
		// tapping it (online, with the support pages on) opens the support pages and clears the count.
		[Fact]
		public void SupportMessagesCountShowsUntilTheSupportPagesOpen()
		{
			Hud();
			Game();
			Player("{'level':3}");
			SCGameVariablesConfigManager.Instance().InitFromJSON(Obj("{'should_show_fresh_desk_support_page':true}"));
			SCNetworkInterface.Instance().NetworkReachable(true, true);

			SCHelpshiftHandler.Instance().didReceiveUnreadMessagesCount("3");
			Assert.True(Ui().mMailToUsNotifIcon.IsVisible());
			Assert.Equal("3", Ui().mMailToUsNIcon.GetComponentInChildren<Text>(true).text);

			Ui().mMailToUsButton.onClick.Invoke();
			Assert.False(Ui().mMailToUsNotifIcon.IsVisible());
			Assert.Equal(0, PlayerPrefs.GetInt("unread_msg_cnt"));
		}
	}
}
