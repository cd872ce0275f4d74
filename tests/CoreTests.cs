using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using GameServer;
using Neuron;
using StarChef;
using UnityEngine;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// The game's core (p02): remote configs and the item catalogue (J02), the player's profile, its saves to disk and to the
	// server, server time and the network layer (J03), against the game server's stand-in run in this process.
	public class CoreTests : IDisposable
	{
		readonly string mResources = Application.resourcesPath;
		readonly int[] mScreen = { Screen.width, Screen.height };
		readonly string mConfigs = Path.Combine(Path.GetTempPath(), "core-tests-" + Guid.NewGuid().ToString("N"));
		LocalGameServer mServer;

		// The server, the files the game wrote (configs in the cache, the saved game and asset list in the documents
		// folder) and the objects of the restaurant go; the managers the tests loaded start afresh.
		public void Dispose()
		{
			SCMainScene main = CSceneManager.Instance().CurrentScene() == null ? null : CSceneManager.Instance().CurrentScene().GetComponent<SCMainScene>();
			if (main != null && main.GetTileMapScene() != null)
			{
				SCUserStateManager.Instance.RemoveAllManagers();
			}
			if (mServer != null) mServer.Dispose();
			foreach (string dir in new[] { mConfigs, CPathUtilities.GetApplicationLibraryCachesDirectory() + "/assets", CPathUtilities.GetApplicationDocumentsDirectory() + "/assets" })
			{
				if (Directory.Exists(dir)) Directory.Delete(dir, true);
			}
			foreach (string key in new[] { "game_id", "old_game_id", "config_id" }) PlayerPrefs.DeleteKey(key);
			Fresh(typeof(SCGameConfigManager), "_instance");
			Fresh(typeof(SCGameTimeManager), "_instance");
			Fresh(typeof(SCUserStateManager), "mInstance");
			Fresh(typeof(SCAssetUpdater), "mAssetUpdater");
			CTimeManager.Instance().DeleteInstance();
			Application.resourcesPath = mResources;
			Screen.width = mScreen[0];
			Screen.height = mScreen[1];
			PlayerLoop.Reset();
		}

		// The server's stand-in with the shipped configs (the game's Resources folder), the game pointed at it.
		void Server()
		{
			Application.resourcesPath = Player.Program.FindResources();
			Directory.CreateDirectory(mConfigs);
			foreach (string file in Directory.GetFiles(Path.Combine(Application.resourcesPath, "assets", "config")))
			{
				File.Copy(file, Path.Combine(mConfigs, Path.GetFileName(file)));
			}
			mServer = new LocalGameServer(0, Path.Combine(mConfigs, "players"), mConfigs);
			SCNetworkInterface.Instance().InitNetworkInteface(mServer.Url);
			SCNetworkInterface.Instance().NetworkReachable(true, true);
		}

		// The game's one scene on a tablet as SCMainScene.BuildUIFromSchema joins it: the tile-map scene (its map read from
		// the shipped Resources when it comes on screen) and the UI scene (its controls not wired), with the cameras and
		// element template the engine holds. The managers under test start afresh.
		static SCMainScene Scene()
		{
			PlayerLoop.Reset();
			Application.resourcesPath = Player.Program.FindResources();
			Directory.CreateDirectory(Application.temporaryCachePath);
			Screen.width = 1024;
			Screen.height = 768;
			Fresh(typeof(SCGameConfigManager), "_instance");
			Fresh(typeof(SCGameTimeManager), "_instance");
			Fresh(typeof(SCUserStateManager), "mInstance");
			CSceneManager.DeleteInstance();
			CTimeManager.Instance().DeleteInstance();
			SCSchemaManager.Instance.mBaseTileMap = null;
			CGameManagerWrapper.SetScreenSize(CGeometry.CSizeMake(1024, 768));
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			new GameObject("UI Camera") { tag = "UICamera" }.AddComponent<Camera>();
			new GameObject("DeviceManager").AddComponent<SCDeviceManager>();
			GameObject canvas = new GameObject("Canvas");
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<SceneHandler>().mUserInterfaceScene = new GameObject().AddComponent<UserInterfaceScene>();
			SceneHandler.Instance().mUserInterfaceScene.enabled = false;
			Player.Program.SceneObject<SCUnityAnimationController>("AnimationHolder", elements =>
			{
				elements.m_StoredRenderElement = Resources.Load<GameObject>("Prefab/RenderElement");
				elements.m_StoredControlElement = Resources.Load<GameObject>("Prefab/ControlElement");
			});
			Player.Program.SceneObject<SCUnityCharacterLoader>("CharacterLoader", loader => loader.mCharactersGO = new List<GameObject> { Resources.Load<GameObject>("Prefab/Characters/m_chef") });
			SCMainScene main = MainScene(true);
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
			SCUserStateManager.Instance.RemoveAllManagers();
			new GameObject("Game").AddComponent<Timer>();
			return main;
		}

		// The game's timer, ticked each frame as the game's delegate (SCStarChefDelegate.Update) ticks it.
		class Timer : MonoBehaviour
		{
			void Update()
			{
				CTimeManager.Instance().Update(Time.deltaTime, false);
			}
		}

		static void Frames(Func<bool> inDone)
		{
			PlayerLoop.RunUntil(inDone, 300);
			Assert.True(inDone());
		}

		// J02: the server's fingerprint (117) names the configs whose digest differs from the game's copy; only those are
		// asked for (101), written to the cache and loaded from there with the shipped rest: the catalogue holds the
		// server's items.
		[Fact]
		public void ChangedConfigsAreDownloadedAndLoadedIntoTheCatalogue()
		{
			Server();
			Scene();
			File.WriteAllBytes(Path.Combine(mConfigs, "virtual_items.gz.bytes"), Gzip("[{'id':1001,'sub_type':1,'dimension':'{1,1}'},{'id':1002,'sub_type':1,'dimension':'{1,1}'}]".Replace('\'', '"')));

			SCGameTimeManager.Instance().FetchServerTime(true);
			Frames(() => SCGameTimeManager.Instance().IsServerTimeFetchComplete());
			Assert.True(SCGameConfigManager.Instance().NeedsConfigUpdate());

			SCGameConfigManager.Instance().LoadGameConfig();
			Frames(() => SCGameConfigManager.Instance().IsGameConfigLoaded());
			Assert.NotNull(SCGameEntityManager.Instance.GetGameEntity(1002));
			Assert.False(SCGameConfigManager.Instance().NeedsConfigUpdate());
			Assert.True(SCGameVariablesConfigManager.Instance().GetGameSaveInterval() > 0);
		}

		// The start of a game as SCMainScene.UpdateMainScene runs it: the server time (117), then the player's profile, which
		// is followed by the configs and the placing of the restaurant.
		static void Load()
		{
			SCGameTimeManager.Instance().FetchServerTime(true);
			Frames(() => SCGameTimeManager.Instance().IsServerTimeFetchComplete());
			SCUserStateManager.Instance.LoadUserStateForPlayer();
			Frames(() => SCUserStateManager.Instance.IsUserStateLoaded());
		}

		static int CookingStations()
		{
			return SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceCookingStation, true).Count;
		}

		// J03: a new player's restaurant comes from the server (118) and is placed on the map; the game saves it to its
		// file and to the server (119); on another device (no file) the server's copy (118) places the same restaurant.
		[Fact]
		public void TheRestaurantIsSavedToTheServerAndLoadsBackOnAnotherDevice()
		{
			Server();
			Scene();
			Load();
			Assert.Equal(1, CookingStations());
			SCUserDetailsManager.Instance.AddToCoinsCount(250, false);
			SCUserStateManager.Instance.SaveUserStateForPlayer(false, true);
			Frames(() => SCUserStateManager.Instance.IsUserStateSaved());

			File.Delete(CPathUtilities.GetApplicationDocumentsDirectory() + SCUserStateManager.SC_PROFILE_PATH);
			Scene();
			Assert.Equal(0, CookingStations());
			Load();
			Assert.Equal(1, CookingStations());
			Assert.Equal(750, SCUserDetailsManager.Instance.GetCoinsCount());
		}

		// J03: a save the server can't take (it is gone) switches the game to saving on the device, in its file (encrypted,
		// D3Encoding); the next start finds no server time (117 fails) and starts from that file.
		[Fact]
		public void WithoutTheServerTheGameSavesAndStartsFromItsFile()
		{
			Server();
			Scene();
			Load();
			mServer.Dispose();
			SCUserDetailsManager.Instance.AddToCoinsCount(100, false);
			SCUserStateManager.Instance.SaveUserStateForPlayer(false, true);
			Frames(() => SCGameTimeManager.Instance().IsInLocalSave());
			Assert.True(SCUserStateManager.Instance.IsUserStateSaved());
			byte[] saved = File.ReadAllBytes(CPathUtilities.GetApplicationDocumentsDirectory() + SCUserStateManager.SC_PROFILE_PATH);
			Assert.DoesNotContain("profile_data", Encoding.UTF8.GetString(saved));

			Scene();
			Load();
			Assert.True(SCGameTimeManager.Instance().IsInLocalSave());
			Assert.Equal(1, CookingStations());
			Assert.Equal(600, SCUserDetailsManager.Instance.GetCoinsCount());
		}

		// J03: the game's clock runs on the server's time (117 reply); a fetch made while playing that finds the server's
		// time moved by more than 150 s against the device's clock flags a clock change, one within 150 s clears it.
		[Fact]
		public void TheGameClockFollowsTheServerAndCatchesAClockChange()
		{
			Server();
			Scene();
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

		// J02: the asset list of the server's time reply (117) names an archive (here at a file URL) that the player's level
		// needs now (force_for_lvl 0); the loading screen's critical update downloads it, checks its md5, unpacks it into
		// the documents and keeps its md5, so the next start (a fresh updater) needs no update.
		[Fact]
		public void AnArchiveTheLevelNeedsIsDownloadedUnpackedAndKept()
		{
			Scene();
			Directory.CreateDirectory(mConfigs);
			string zip = Path.Combine(mConfigs, "asset_bundle_1.zip");
			using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
			using (StreamWriter entry = new StreamWriter(archive.CreateEntry("assets/bundles/kitchen.txt").Open()))
			{
				entry.Write("kitchen");
			}
			string md5 = Convert.ToHexString(MD5.HashData(File.ReadAllBytes(zip))).ToLowerInvariant();
			Dictionary<string, object> reply = Json<Dictionary<string, object>>("{'asset_infs':[{'asset_name':'asset_bundle_1.zip','asset_url':'" + new Uri(zip).AbsoluteUri +
				"','md5':'" + md5 + "','can_dwnld':true,'force_for_lvl':0,'required_for_lvl':0,'platforms_infs':[{'platform':2}]}]}");
			Fresh(typeof(SCAssetUpdater), "mAssetUpdater");
			SCAssetUpdater assets = SCAssetUpdater.Instance();
			assets.InitFromJSON(reply);
			Assert.True(assets.IsCriticalUpdateRequiredForCurrentLevel(0));

			CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(() => assets.UpdateAssetsToGameLevel(0, true), assets, 0f);
			Frames(() => assets.IsCriticalUpdateInProgress());
			Frames(() => !assets.IsCriticalUpdateInProgress());
			Assert.Equal("kitchen", File.ReadAllText(CPathUtilities.GetApplicationDocumentsDirectory() + "/assets/bundles/kitchen.txt"));
			Fresh(typeof(SCAssetUpdater), "mAssetUpdater");
			SCAssetUpdater.Instance().InitFromJSON(reply);
			Assert.False(SCAssetUpdater.Instance().IsCriticalUpdateRequiredForCurrentLevel(0));
		}
	}
}
