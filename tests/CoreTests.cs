using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using GameServer;
using Neuron;
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// The game's core from the start: loading and the app's life, the configs, the catalogue and the downloadable
	// assets, the player's save on the device and the server, against the server stand-in.
	public class CoreTests
	{
		// A player at level 5 (its loading tips are the config's), the tutorial of that level done, with currencies of its
		// own, in the new player's restaurant.
		const string Level5Game = "{'completed_tuts':[93],'ingredients':[{'ingr_id':5350,'ingr_count':4}],'u_details':{'level':5,'xp':0,'coins':750,'cash':15,'goodies':7},'objects':[" +
			"{'o_id':20001,'entity_id':1001,'o_position':[107,140],'o_state':2,'associated_chef_e_id':6001}," +
			"{'o_id':20002,'entity_id':3101,'o_position':[106,136],'sub_objects':[20003,20004]}," +
			"{'o_id':20003,'entity_id':3201,'o_position':[106,135],'index_of_so':0}," +
			"{'o_id':20004,'entity_id':3201,'o_position':[106,137],'index_of_so':1,'is_object_flipped':1}]}";

		static bool HudUp()
		{
			return SceneHandler.Instance() != null && SceneHandler.Instance().mTopMenu.gameObject.activeSelf;
		}

		// The server's own config folder under inRoot: the shipped configs, the loading tips' (lodg_tip_info) written as inTips.
		static string ServerConfigs(string inRoot, string inTips)
		{
			string configs = Path.Combine(inRoot, "configs");
			Directory.CreateDirectory(configs);
			foreach (string file in Directory.GetFiles(Path.Combine(Application.resourcesPath, "assets", "config")))
				File.Copy(file, Path.Combine(configs, Path.GetFileName(file)), true);
			File.WriteAllBytes(Path.Combine(configs, "lodg_tip_info.gz.bytes"), Gzip(inTips.Replace('\'', '"')));
			return configs;
		}

		static T Tagged<T>(int inTag) where T : Component
		{
			return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(e => e.GetComponent<CRenderElement>().GetTag() == inTag);
		}

		static List<SCGameObject> Stoves()
		{
			return SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceCookingStation, true);
		}

		// The Android back key closes the dialog on top; sent to the background for more than 3 s and back, the game syncs
		// the server time again behind the loading screen, which shows a tip of the loading-tips config for the player's level
		// and its progress, and goes on.
		[Fact]
		public void TheBackKeyClosesTheTopDialogAndTheGameResumesBehindTheLoadingScreen()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Level5Game))
				{
					Click(SceneHandler.Instance().mUserInterfaceScene.mSettingButton, 30);
					Assert.NotNull(Open<SettingsScene>(SceneHandler.SceneType.SettingsScene));
					PlayerLoop.KeyDown(KeyCode.Escape);
					PlayerLoop.Run(30);
					Assert.Null(Open<SettingsScene>(SceneHandler.SceneType.SettingsScene));

					double serverTime = SCGameTimeManager.Instance().GetServerTime();
					PlayerLoop.Pause(true);
					Thread.Sleep(3100);
					PlayerLoop.Pause(false);
					Assert.Equal(CLocalizationManager.Instance().GetLocalizedStringForKey("LVL_5_10_TIP_0004", string.Empty), Tagged<CTextImageElement>(6958).GetText());
					CProgressElement progress = Tagged<CProgressElement>(11280);
					PlayerLoop.Run(3);
					Assert.True(progress.GetValue() > 0);

					PlayerLoop.RunUntil(() => SCGameTimeManager.Instance().GetServerTime() > serverTime + 3 && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted(), 600);
					Assert.True(SCGameTimeManager.Instance().GetServerTime() > serverTime + 3);
					Assert.True(SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted());
					Assert.True(HudUp());
				}
			});
		}

		// The server stops while the game loads: the profile it asks for fails again on the retry, and the game shows
		// that the server gives no answer; with the server back, the player's retry loads the restaurant.
		[Fact]
		public void WhenTheServerIsBackTheRetryLoadsTheRestaurant()
		{
			NewProcess(folder =>
			{
				IDisposable server = Player.Program.Start(folder);
				PlayerLoop.RunUntil(() => SCGameTimeManager.Instance().IsServerTimeFetchComplete(), 300);
				server.Dispose();
				PlayerLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<AlertView1>() != null, 300);
				AlertView1 alert = UnityEngine.Object.FindObjectOfType<AlertView1>();
				Assert.Equal(CLocalizationManager.Instance().GetLocalizedStringForKey("NO_SERVER_RESP_TITLE", string.Empty), alert.title);
				PlayerLoop.Run(60);
				Assert.False(HudUp());

				using (ServerAt(folder))
				{
					Click(alert.m_Button.GetComponent<Button>());
					PlayerLoop.RunUntil(HudUp, 3000);
					Assert.True(HudUp());
					Assert.Single(Stoves());
				}
			}, NewFolder());
		}

		// The back key on the restaurant, with no dialog open, asks before quitting; cancelled, the game goes on.
		[Fact]
		public void TheBackKeyOnTheRestaurantAsksBeforeQuitting()
		{
			NewProcess(_ =>
			{
				using (Boot())
				{
					PlayerLoop.KeyDown(KeyCode.Escape);
					PlayerLoop.Run(10);
					AlertView2 alert = UnityEngine.Object.FindObjectOfType<AlertView2>();
					Assert.Equal(CLocalizationManager.Instance().GetLocalizedStringForKey("EXIT_GAME", "Confirm Exit"), alert.title);
					Click(alert.m_Button1.GetComponent<Button>());
					Assert.Equal(30, PlayerLoop.Run(30));
					Assert.Null(UnityEngine.Object.FindObjectOfType<AlertView2>());
					Assert.True(HudUp());
				}
			});
		}

		// The catalogue serves every item that ships; the archive the server lists is downloaded, unpacked and kept in
		// the asset list. The next boot, the server holding a changed loading-tips config, fetches that config alone and
		// reads it, and fetches the archive no more.
		[Fact]
		public void OnlyAChangedConfigIsFetchedAndAListedArchiveOnce()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				string assets = Path.Combine(folder, "server", "assets");
				Directory.CreateDirectory(assets);
				using (ZipArchive archive = ZipFile.Open(Path.Combine(assets, "asset_bundle_1.zip"), ZipArchiveMode.Create))
				using (StreamWriter entry = new StreamWriter(archive.CreateEntry("assets/bundles/kitchen.txt").Open()))
				{
					entry.Write("kitchen");
				}
				using (Boot(folder))
				{
					string kept = CPathUtilities.GetApplicationDocumentsDirectory() + "/assets/bundles/kitchen.txt";
					Assert.Equal("kitchen", File.ReadAllText(kept));
					Assert.True(SCAssetUpdater.Instance().IsDownloadedAsset(Convert.ToHexString(MD5.HashData(File.ReadAllBytes(Path.Combine(assets, "asset_bundle_1.zip")))).ToLowerInvariant()));
					File.Delete(kept);

					List<object> items = (List<object>)SCUtilities.Deserialize(Gunzip(Path.Combine(Application.resourcesPath, "assets", "config", "virtual_items.gz.bytes")));
					Assert.All(items, item => Assert.NotNull(SCGameEntityManager.Instance.GetGameEntity(Convert.ToUInt32(((Dictionary<string, object>)item)["id"]))));
					Assert.False(Directory.Exists(CPathUtilities.GetApplicationLibraryCachesDirectory() + "/assets/config"));
				}
			}, root);
			NewProcess(folder =>
			{
				Player.Program.Start(folder).Dispose();
				using (ServerAt(folder, ServerConfigs(folder, "{'lodg_tip_info':[{'tip_key':'GEN_TIP_0004','cat':0}]}")))
				{
					PlayerLoop.RunUntil(HudUp, 3000);
					Assert.True(HudUp());
					Assert.Equal(new[] { "lodg_tip_info.gz" }, Directory.GetFiles(CPathUtilities.GetApplicationLibraryCachesDirectory() + "/assets/config").Select(Path.GetFileName));
					Assert.Equal(new[] { "GEN_TIP_0004" }, SCLoadingTipConfigManager.Instance().GetLoadingTipListForCategory(0));
					Assert.False(File.Exists(CPathUtilities.GetApplicationDocumentsDirectory() + "/assets/bundles/kitchen.txt"));
				}
			}, root);
		}

		// An archive the server lists that fails every time (it can't be unpacked) holds the loading up no longer: it is
		// skipped, left out of the asset list, and the restaurant loads.
		[Fact]
		public void AnArchiveThatFailsIsSkippedAndTheRestaurantLoads()
		{
			NewProcess(folder =>
			{
				string assets = Path.Combine(folder, "server", "assets");
				Directory.CreateDirectory(assets);
				File.WriteAllText(Path.Combine(assets, "asset_bundle_1.zip"), "kitchen");
				using (Boot(folder))
				{
					Assert.False(SCAssetUpdater.Instance().IsDownloadedAsset(Convert.ToHexString(MD5.HashData(File.ReadAllBytes(Path.Combine(assets, "asset_bundle_1.zip")))).ToLowerInvariant()));
				}
			}, NewFolder());
		}

		// The game of a returning player, loaded from the server (118), is saved to the server (119) by the game's
		// autosave; a save the server can't take (it stopped) is kept on the device and sent again once the server is back.
		// A new boot in the same folder starts that game with the same currencies, level and restaurant, under the same
		// player id.
		[Fact]
		public void TheGameIsSavedToTheServerAndTheNextBootGoesOnWithIt()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (IDisposable server = Boot(folder, Level5Game))
				{
					Assert.Equal(750, SCUserDetailsManager.Instance.GetCoinsCount());
					PlayerLoop.RunUntil(() => ServerSave(folder) != null, 3000);
					Dictionary<string, object> saved = ServerSave(folder);
					Assert.Equal(750, Convert.ToInt32(((Dictionary<string, object>)saved["u_details"])["coins"]));
					Application.targetFrameRate = 30;
					Tap(Stoves().Single());
					RecipeCookScene recipes = Open<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene);
					PlayerLoop.RunUntil(() => !recipes.m_RecipeCookTags.m_RecipeListCoverFlow.GetIsCoverFlowAnimating(), 90);
					Click(recipes.m_RecipeCookDetailsTags.m_CookButton.GetComponent<Button>());

					server.Dispose();
					PlayerLoop.RunUntil(() => SCGameTimeManager.Instance().IsInLocalSave(), 3000);
					Assert.True(SCGameTimeManager.Instance().IsInLocalSave());
					using (ServerAt(folder))
					{
						PlayerLoop.RunUntil(() => !SCGameTimeManager.Instance().IsInLocalSave(), 3000);
						Assert.True(Convert.ToDouble(ServerSave(folder)["token"]) > Convert.ToDouble(saved["token"]));
					}
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					Assert.Equal(PlayerPrefs.GetString("game_id") + ".json", Path.GetFileName(Assert.Single(Directory.GetFiles(Path.Combine(folder, "server"), "*.json"))));
					Assert.False(SCUserStateManager.Instance.IsFreshGamePlay());
					Assert.Equal(new[] { 750, 15, 5 }, new[] { SCUserDetailsManager.Instance.GetCoinsCount(), SCUserDetailsManager.Instance.GetCashCount(), (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber() });
					Assert.Equal(7001u, ((SCCookingStationObject)Stoves().Single()).GetSlotCookInfos()[0].mSelectedRecipeID);
					Assert.Equal(2u, SCGameStateManager.Instance.GetAvailableIngredients()[5350]);
				}
			}, root);
		}

		// A start that finds no server (117 fails) plays the game saved on the device and keeps saving it there.
		[Fact]
		public void WithoutTheServerTheGameStartsFromItsFile()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					PlayerLoop.RunUntil(() => File.Exists(CPathUtilities.GetApplicationDocumentsDirectory() + SCUserStateManager.SC_PROFILE_PATH), 600);
				}
			}, root);
			NewProcess(folder =>
			{
				Player.Program.Start(folder).Dispose();
				PlayerLoop.RunUntil(HudUp, 3000);
				Assert.True(HudUp());
				Assert.True(SCGameTimeManager.Instance().IsInLocalSave());
				Assert.Equal(500, SCUserDetailsManager.Instance.GetCoinsCount());
				Assert.Single(Stoves());
			}, root);
		}

		// The game's clock runs on the server's time (117); a fetch made while playing that finds the server's time moved by
		// more than 150 s against the device's clock flags a clock change, one within 150 s clears it.
		[Fact]
		public void TheGameClockFollowsTheServerAndCatchesAClockChange()
		{
			NewProcess(_ =>
			{
				using (Boot())
				{
					SCGameTimeManager time = SCGameTimeManager.Instance();
					double now = CTimeManager.Instance().GetCurrentTime();
					time.GameTimeRequestDidComplete(Json<Dictionary<string, object>>("{'message_type':117,'message_data':{'status':301,'server_time':" + (now + 3600) + "}}"));
					Assert.InRange(time.GetCurrentTime() - now, 3590, 3610);
					Assert.False(time.HasTimeDifference());

					time.FetchServerTime(false);
					time.GameTimeRequestDidComplete(Json<Dictionary<string, object>>("{'message_type':117,'message_data':{'status':301,'server_time':" + (now + 4000) + "}}"));
					Assert.True(time.HasTimeDifference());
					time.GameTimeRequestDidComplete(Json<Dictionary<string, object>>("{'message_type':117,'message_data':{'status':301,'server_time':" + (now + 4050) + "}}"));
					Assert.False(time.HasTimeDifference());
				}
			});
		}

		// The profile_data of the game the server holds for the device's player, once the game has saved it (119).
		internal static Dictionary<string, object> ServerSave(string inRoot)
		{
			System.Text.Json.Nodes.JsonObject record = new PlayerStore(Path.Combine(inRoot, "server")).Load(PlayerPrefs.GetString("game_id"));
			if (record == null || (double)record["token"] == 0) return null;
			string game = Gunzip(Convert.FromBase64String(Uri.UnescapeDataString((string)record["game_data"])));
			return (Dictionary<string, object>)((Dictionary<string, object>)SCUtilities.Deserialize(game))["profile_data"];
		}

		// A config the game can't read, from the server, stops the boot at the loading error; once the server holds it
		// right, the player's try again loads the game with it.
		[Fact]
		public void AConfigTheGameCantReadStopsTheBootUntilTheServerHoldsItRight()
		{
			NewProcess(folder =>
			{
				Player.Program.Start(folder).Dispose();
				using (ServerAt(folder, ServerConfigs(folder, "{'lodg_tip_info':5}")))
				{
					PlayerLoop.RunUntil(() => GameObject.FindWithTag("LoadingError") != null, 600);
					LoadingErrorDialog error = UnityEngine.Object.FindObjectOfType<LoadingErrorDialog>();
					PlayerLoop.Run(100);
					Assert.False(HudUp());

					ServerConfigs(folder, "{'lodg_tip_info':[{'tip_key':'GEN_TIP_0004','cat':0}]}");
					Click(error.mTryAgainControl);
					PlayerLoop.RunUntil(HudUp, 3000);
					Assert.True(HudUp());
					Assert.Null(GameObject.FindWithTag("LoadingError"));
					Assert.Equal(new[] { "GEN_TIP_0004" }, SCLoadingTipConfigManager.Instance().GetLoadingTipListForCategory(0));
				}
			}, NewFolder());
		}

		static string Gunzip(string inFile)
		{
			return Gunzip(File.ReadAllBytes(inFile));
		}

		static string Gunzip(byte[] inBytes)
		{
			using (GZipStream zip = new GZipStream(new MemoryStream(inBytes), CompressionMode.Decompress))
			using (StreamReader reader = new StreamReader(zip, Encoding.UTF8))
				return reader.ReadToEnd();
		}
	}
}
