using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Neuron;
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	// The HUD and its dialogs (J04), notifications and reminders (J37), settings, sound and support (J39).
	public class HudTests : IDisposable
	{
		readonly string mResources = Application.resourcesPath;

		// Each test leaves the resources folder and the language as it found them.
		public void Dispose()
		{
			Application.resourcesPath = mResources;
			SCUtilities.SetSelectedLanguage("en");
			PlayerLoop.Reset();
		}

		static T Json<T>(string inText)
		{
			return (T)SCUtilities.Deserialize(inText.Replace('\'', '"'));
		}

		// The game's English texts, as the bundle holds them in Resources.
		static void Texts(string inJson)
		{
			string resources = Path.Combine(Path.GetTempPath(), "r05-res-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(resources, "en.lproj"));
			File.WriteAllText(Path.Combine(resources, "en.lproj", "Localization.json"), inJson.Replace('\'', '"'));
			Application.resourcesPath = resources;
			CLocalizationManager.Instance().ShouldLocalize(true);
			CLocalizationManager.Instance().SetSelectedLanguage("en");
		}

		// The player's saved details, read as the state loader reads them.
		static void Player(string inDetails)
		{
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
			SCUserDetailsManager.Instance.DeleteInstance();
			SCUserDetailsManager.Instance.LoadSavedScoreInfo(Json<Dictionary<string, object>>("{'u_details':" + inDetails + "}"));
		}
		// A scene object of type T whose public controls (texts, buttons, toggles, plain objects, and the tag structs
		// that hold them) are children made in code, as a prefab would give them.
		static T Wired<T>(Transform inParent) where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.transform.SetParent(inParent);
			T component = go.AddComponent<T>();
			Fill(component, go.transform);
			return component;
		}

		static void Fill(object inTarget, Transform inParent)
		{
			foreach (FieldInfo field in inTarget.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType;
				if (field.GetValue(inTarget) != null && !type.IsValueType) continue;
				if (type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract))
				{
					GameObject child = new GameObject(field.Name);
					child.transform.SetParent(inParent);
					if (type == typeof(GameObject)) child.AddComponent<Image>();
					Component control = child.AddComponent(type == typeof(GameObject) ? typeof(Button) : type);
					if (type == typeof(Toggle)) child.AddComponent<Button>();
					field.SetValue(inTarget, type == typeof(GameObject) ? (object)child : control);
				}
				else if (type == typeof(GameObject[]))
				{
					field.SetValue(inTarget, new GameObject[0]);
				}
				else if (type.IsValueType && type.IsDefined(typeof(SerializableAttribute), false) && type.Namespace == "StarChef")
				{
					object tags = field.GetValue(inTarget);
					Fill(tags, inParent);
					field.SetValue(inTarget, tags);
				}
			}
		}

		// The game's one scene as the engine holds it: the UI camera and canvas with the scene handler (its dialog
		// prefabs in the inspector list), the HUD scenes, and the main scene with its tile-map and UI scenes.
		static SceneHandler Hud(params Type[] inDialogs)
		{
			PlayerLoop.Reset();
			((System.Collections.ArrayList)typeof(CSceneManager).GetField("mSceneChain", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CSceneManager.Instance())).Clear();
			SCDialogManager.Instance.DeleteInstance();
			SCUserDetailsManager.Instance.DeleteInstance();
			SCDeviceProfileManager.Instance.SetCanPlaySound(true);
			new GameObject("UI Camera") { tag = "UICamera" }.AddComponent<Camera>();
			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			GameObject canvas = new GameObject("Canvas");
			canvas.SetActive(false);
			canvas.AddComponent<Canvas>();
			SceneHandler handler = canvas.AddComponent<SceneHandler>();
			handler.mScenePrefabsList = new List<GameObject>();
			foreach (Type dialog in inDialogs)
			{
				MethodInfo wired = typeof(HudTests).GetMethod("Wired", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(dialog);
				handler.mScenePrefabsList.Add(((Component)wired.Invoke(null, new object[] { prefabs.transform })).gameObject);
			}
			handler.mUserInterfaceScene = Wired<UserInterfaceScene>(canvas.transform);
			handler.mTopMenu = Wired<TopMenu>(canvas.transform);
			handler.mNeighbourMenuHud = Wired<NeighbourMenuHud>(canvas.transform);
			canvas.SetActive(true);

			SCMainScene main = new GameObject().AddComponent<SCMainScene>();
			main.name = "SCMainScene";
			List<CRenderElement> scenes = (List<CRenderElement>)typeof(CRenderMultipleScene).GetField("mRenderSceneList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main.GetComponent<CRenderMultipleScene>());
			scenes.Add(new GameObject("SCTileMapScene").AddComponent<SCTileMapScene>().GetComponent<CRenderElement>());
			scenes.Add(new GameObject("SCUserInterfaceScene").AddComponent<SCUserInterfaceScene>().GetComponent<CRenderElement>());
			CSceneManager.Instance().AddSceneToSceneChain(main.GetComponent<CRenderScene>());
			GameObject holder = new GameObject("AnimationHolder");
			holder.SetActive(false);
			GameObject stored = new GameObject("RenderElement");
			new GameObject().AddComponent<CRenderElement>().transform.SetParent(stored.transform);
			holder.AddComponent<SCUnityAnimationController>().m_StoredRenderElement = stored;
			AnimationManager animations = holder.AddComponent<AnimationManager>();
			animations.mAnimPrefabs = new GameObject[0];
			animations.mFortuneAnimPrefabs = new GameObject[0];
			holder.SetActive(true);
			PlayerLoop.RunFrame();
			return handler;
		}

		static UserInterfaceScene Ui()
		{
			return SceneHandler.Instance().mUserInterfaceScene;
		}

		// Runs the frames (the dialog manager on the UI scene's clock) until the condition holds.
		static void RunUntil(Func<bool> inDone)
		{
			PlayerLoop.RunUntil(() =>
			{
				SCDialogManager.Instance.Update(Time.deltaTime);
				return inDone();
			}, 200);
			Assert.True(inDone());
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
	
		// J37: when the game goes to the background every reminder the player keeps on is scheduled (here the
		// goodies-full reminder at the time the last missing goodie is made, and the comeback reminder of the highest
		// level not above the player's); back in the game they are dropped.
		[Fact]
		public void GoingToTheBackgroundSchedulesRemindersAndComingBackDropsThem()
		{
			Hud();
			Texts("{'LOC_NOTI_GOT_GOODY':'Goodies full','BACK_1':'Come back','BACK_4':'We miss you','BACK_9':'Later'}");
			SCGameVariablesConfigManager.Instance().InitFromJSON(Json<Dictionary<string, object>>("{'goodies_info':[{'level_number':1,'max_limit':5}]," +
				"'goodies_gen_time_interval':[{'goodies_count':0,'time_interval':100},{'goodies_count':4,'time_interval':300}]}"));
			double now = SCGameTimeManager.Instance().GetCurrentTime();
			Player("{'level':5,'goodies_start_time':" + (now - 40) + "}");
			SCUserDetailsManager.Instance.AddToGoodiesCount(3, false);
			SCLocalNotifConfigManager.Instance.LoadFromJson(Json<Dictionary<string, object>>("{'lcl_notif_infs':[{'type':1,'lvl':1,'dur':3600,'desc':'BACK_1'}," +
				"{'type':1,'lvl':4,'dur':7200,'rep_intvl':86400,'desc':'BACK_4'},{'type':1,'lvl':9,'dur':60,'desc':'BACK_9'}]}"));
			new GameObject("Game").AddComponent<SCStarChefDelegate>().enabled = false;

			PlayerLoop.Pause(true);
			IList<LocalNotifications.ScheduledNotification> reminders = LocalNotifications.SharedInstance().ScheduledNotifications;
			Assert.Contains(reminders, r => r.Message == "Goodies full" && r.SecondsFromNow >= 359 && r.SecondsFromNow <= 360);
			Assert.Contains(reminders, r => r.Message == "We miss you" && r.SecondsFromNow == 7200 && r.RepeatInterval == 86400);
			Assert.DoesNotContain(reminders, r => r.Message == "Come back" || r.Message == "Later");

			PlayerLoop.Pause(false);
			Assert.Empty(LocalNotifications.SharedInstance().ScheduledNotifications);
		}
	}
}
