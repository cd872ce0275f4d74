// The start: does the engine's part for the game and no more. It sets the engine's paths and screen, creates what the
// game's one scene holds and runs the frames; the game's server stand-in runs in the same process.
// Usage: Player [frames]   (no frames given: until the game stops)
using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using Neuron;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int frames = args.Length > 0 ? int.Parse(args[0]) : -1;
			Application.targetFrameRate = 30;
			Boot(Path.Combine(Path.GetTempPath(), "game-player"), () => PlayerLoop.Run(frames));
			return 0;
		}

		// Starts the game with its folders under root (Start), then runs run; the server stops when run returns.
		public static void Boot(string root, Action run)
		{
			using (Start(root)) run();
		}

		// Starts the game's server stand-in with its folders under root (its players in serverFolder when given, as
		// another device's against the same server) and sets up the scene against it; the server runs until it is disposed.
		public static LocalGameServer Start(string root, string serverFolder = null)
		{
			string resources = FindResources();
			var server = new LocalGameServer(0, serverFolder ?? Path.Combine(root, "server"), Path.Combine(resources, "assets", "config"));
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
			Environment.SetEnvironmentVariable("SEGTAR_SERVER_URL", server.SegTarUrl);
			SetUpScene(Path.Combine(root, "persistent"), Path.Combine(root, "cache"), resources);
			return server;
		}

		// The Resources folder that ships with the game's code (001_StarChef/Resources), found upwards from the program
		// or the working folder.
		public static string FindResources()
		{
			foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
				for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					var path = Path.Combine(dir.FullName, "001_StarChef", "Resources");
					if (Directory.Exists(path)) return path;
				}
			throw new DirectoryNotFoundException("001_StarChef/Resources");
		}

		// The engine's paths and screen (a 1024x768 tablet), then the objects of the game's scene; the game's delegate
		// starts the game at the first frame.
		public static void SetUpScene(string persistentPath, string cachePath, string resourcesPath)
		{
			Application.persistentDataPath = persistentPath;
			Application.temporaryCachePath = cachePath;
			Application.resourcesPath = resourcesPath;
			Application.streamingAssetsPath = Path.Combine(resourcesPath, "StreamingAssets");
			Application.platform = RuntimePlatform.Android;
			Screen.width = 1024;
			Screen.height = 768;
			Screen.dpi = 132;
			Directory.CreateDirectory(persistentPath);
			Directory.CreateDirectory(cachePath);

			Camera("Main Camera", "MainCamera", 0);
			Camera("UI Camera", "UICamera", 1);
			Camera("TileMap Camera", "TileMap", 0);
			Camera("Snapshot Camera", "Untagged", -1).gameObject.AddComponent<RenderTextureHelper>();
			new GameObject("EventSystem").AddComponent<EventSystem>();
			new GameObject("DeviceManager").AddComponent<SCDeviceManager>();

			SceneObject<SCUnityAnimationController>("AnimationHolder", holder =>
			{
				holder.m_StoredRenderElement = Resources.Load<GameObject>("Prefab/RenderElement");
				holder.m_StoredControlElement = Resources.Load<GameObject>("Prefab/ControlElement");
				foreach (string animation in new[] { "ui/tutorial_arrow_anim", "ui/music_speed_note_anim", "terrain/pool_speaker_jump_anim" })
				{
					holder.m_PrefabList.Add(Resources.Load<GameObject>("Prefab/Animations/" + Path.GetFileName(animation)));
					holder.m_PrefabNames.Add(animation);
				}
				foreach (string schema in new[] { "terrain/dirty_board", "terrain/maintenance_board", "terrain/pool_pin_board", "terrain/pool_recipe_callout", "terrain/recipe_request_callout", "terrain/pool_stage", "terrain/pool_status_board", "appliances/chopping_table" })
				{
					holder.m_SchemaPrefabList.Add(Resources.Load<GameObject>("assets/schemas_u/" + schema));
					holder.m_SchemaPrefabNames.Add(schema);
				}
			});
			SceneObject<StarChef.AnimationManager>("AnimationManager", manager =>
			{
				manager.mAnimPrefabs = new GameObject[0];
				manager.mFortuneAnimPrefabs = new GameObject[0];
			});
			SceneObject<SCUnityCharacterLoader>("CharacterLoader", loader =>
			{
				loader.mCharactersGO = new List<GameObject> { Resources.Load<GameObject>("Prefab/Characters/m_chef") };
			});
			new GameObject("AppleMusicManager").AddComponent<AppleMusic.AppleMusicManager>();
			new GameObject("ReferralLinkManager").AddComponent<StarChef.SCReferralLinkManager>();
			new GameObject("Game").AddComponent<StarChef.SCStarChefDelegate>();
		}

		// An object of the scene with its component's fields set before it wakes, as a scene file gives them.
		public static void SceneObject<T>(string name, Action<T> setFields) where T : Component
		{
			var go = new GameObject(name);
			go.SetActive(false);
			setFields(go.AddComponent<T>());
			go.SetActive(true);
		}

		static Camera Camera(string name, string tag, float depth)
		{
			var camera = new GameObject(name) { tag = tag }.AddComponent<Camera>();
			camera.depth = depth;
			return camera;
		}
	}
}
