using System;
using System.Collections.Generic;
using System.IO;
using Neuron;
using StarChef;
using UnityEngine;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// Placing and redesigning objects on the restaurant grid (SCGameObjectManager, SCObjectLayerManager) and the
	// message bus that the staff's state machines use (SCMessageDispatcher).
	public class MapObjectTests : IDisposable
	{
		// The objects a test placed leave the map again, so other tests see none of them.
		public void Dispose()
		{
			SCMainScene main = CSceneManager.Instance().CurrentScene() == null ? null : CSceneManager.Instance().CurrentScene().GetComponent<SCMainScene>();
			if (main != null && main.GetTileMapScene() != null)
			{
				SCGameObjectManager.Instance.DeleteInstance();
			}
		}

		const int kMapSize = 160;

		// A small map in the game's binary tile-map form: the layers the game draws and reads, TileSpec regions of
		// wall (12, x < 90), kitchen (0, y < 100) and restaurant (1) tiles, and one locked tile (terrain group 7) at (140, 140).
		static byte[] MapBytes()
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter w = new BinaryWriter(stream);
			w.Write(1); w.Write(kMapSize); w.Write(kMapSize); w.Write("isometric"); w.Write(64); w.Write(32);
			string[] layers = { "GroundBase", "Ground", "ObjectBase", "Objects", "TileSpec", "LevelUnlocking" };
			w.Write(layers.Length);
			foreach (string layer in layers)
			{
				w.Write(layer); w.Write("tilelayer"); w.Write(kMapSize); w.Write(kMapSize); w.Write(0); w.Write(0); w.Write(1.0); w.Write(layer != "TileSpec" && layer != "LevelUnlocking");
				List<KeyValuePair<int, uint>> tiles = new List<KeyValuePair<int, uint>>();
				for (int x = 0; x < kMapSize && layer == "TileSpec"; x++)
				{
					for (int y = 0; y < kMapSize; y++)
					{
						uint region = x < 90 ? 12u : (y < 100 ? 0u : 1u);
						tiles.Add(new KeyValuePair<int, uint>(y * kMapSize + x, region + 2u));
					}
				}
				if (layer == "LevelUnlocking")
				{
					tiles.Add(new KeyValuePair<int, uint>(140 * kMapSize + 140, 42u));
				}
				w.Write(tiles.Count);
				foreach (KeyValuePair<int, uint> tile in tiles)
				{
					w.Write(tile.Key); w.Write(tile.Value);
				}
			}
			// Tile sets: the region set sits between two others, as the map's gid search expects.
			object[][] sets = { new object[] { 1, 64, "first" }, new object[] { 2, 64 * 40, "spec" }, new object[] { 42, 64, "unlock" }, new object[] { 43, 64, "last" } };
			w.Write(sets.Length);
			foreach (object[] set in sets)
			{
				w.Write((int)set[0]); w.Write((string)set[2] + ".png"); w.Write((int)set[1]); w.Write(32); w.Write(0); w.Write((string)set[2]); w.Write(0); w.Write(64); w.Write(32); w.Write(0);
				bool unlock = (string)set[2] == "unlock";
				w.Write(unlock ? 1 : 0);
				if (unlock)
				{
					w.Write("0"); w.Write(1); w.Write("terrainGroupID"); w.Write("7");
				}
			}
			w.Flush();
			return stream.ToArray();
		}

		static Dictionary<string, object> Entity(int inId, int inSubType, string inDimension, params int[] inRegions)
		{
			List<object> regions = new List<object>();
			foreach (int region in inRegions)
			{
				regions.Add((long)region);
			}
			return new Dictionary<string, object> { { "id", (long)inId }, { "sub_type", (long)inSubType }, { "name", "item" + inId }, { "dimension", inDimension }, { "placement_regions", regions }, { "can_rearrange", true }, { "can_rotate", true }, { "storable", true } };
		}

		// The game's scene as SCStarChefDelegate builds it, the tile map as SCTileMapScene loads it, and the layer
		// elements as SCUserStateManager maps them; then the managers reset on it.
		static SCTileMapScene Scene()
		{
			PlayerLoop.Reset();
			CSceneManager.DeleteInstance();
			string dir = Path.Combine(Path.GetTempPath(), "mapobjects-" + Guid.NewGuid().ToString("N"), "Resources");
			Directory.CreateDirectory(Path.Combine(dir, "assets", "maps"));
			File.WriteAllBytes(Path.Combine(dir, "assets", "maps", "restaurant_map.bytes"), MapBytes());
			string resources = Application.resourcesPath;
			Application.resourcesPath = dir;
			SCSchemaManager.Instance.mBaseTileMap = null;
			CTileMap map = SCSchemaManager.Instance.GetBaseTileMap();
			Application.resourcesPath = resources;
			Directory.Delete(Path.GetDirectoryName(dir), true);

			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			// The element templates that the inspector gives the animation holder.
			Player.Program.SceneObject<SCUnityAnimationController>("AnimationHolder", animations =>
			{
				animations.m_StoredRenderElement = Template<CRenderElement>();
				animations.m_StoredControlElement = Template<CControlElement>();
				// The interface's base layout, whose size it scales by (a phone, as the delegate sets on one).
				SCSchemaManager.SetSchemaType(SCSchemaType.eSCSchemaTypeIPhone);
				GameObject layout = Template<CRenderElement>();
				layout.transform.GetChild(0).GetComponent<CRenderElement>().SetFrame(CGeometry.CRectMake(0, 0, 1024, 768));
				animations.m_SchemaiPhoneUIPrefabList.Add(layout);
				animations.m_SchemaiPhoneUIPrefabNames.Add("main_ui/main_menu");
			});
			// The character loader with the character prefab list that the inspector gives it.
			Player.Program.SceneObject<SCUnityCharacterLoader>("CharacterLoader", loader => loader.mCharactersGO = new List<GameObject> { new GameObject("m_slim_cook") });
			// The interface half: the scene handler with its interface scene, as the prefab wires them.
			new GameObject("UI Camera") { tag = "UICamera" }.AddComponent<Camera>();
			GameObject handlerObject = new GameObject("SceneHandler");
			handlerObject.SetActive(false);
			handlerObject.AddComponent<Canvas>();
			UserInterfaceScene interfaceScene = new GameObject("UserInterfaceScene").AddComponent<UserInterfaceScene>();
			interfaceScene.mRedesignControlElement = new GameObject("RedesignControl").AddComponent<RectTransform>().gameObject;
			handlerObject.AddComponent<SceneHandler>().mUserInterfaceScene = interfaceScene;
			handlerObject.SetActive(true);
			// The tile-map half of SCMainScene.BuildUIFromSchema; its interface half needs the prefabs.
			SCTileMapScene scene = MainScene(true).GetTileMapScene().GetComponent<SCTileMapScene>();
			map.ClearLayerMapToRenderElement();
			LayerElements(scene);

			SCGameEntityManager.Instance.InitFromJSON(new List<object>
			{
				Entity(1004, 1, "{2,2}", 0), Entity(3002, 2, "{1,1}", 12), Entity(3008, 8, "{1,1}", 1), Entity(3009, 9, "{1,1}", 12),
				Entity(4001, 1, "{2,2}", 1), Entity(6009, 1, "{1,1}", 0), Entity(6010, 2, "{1,1}", 0)
			});
			SCObjectLayerManager.Instance.DeleteInstance();
			SCTerrainUnlockManager.Instance.DeleteInstance();
			SCGameObjectManager.Instance.DeleteInstance();
			SCLineCookManager.Instance.DeleteInstance();
			SCGameStateManager.Instance.DeleteInstance();
			// The queue's own reset clears the waiting messages; one empty dispatch moves the fresh ones over to clear them too.
			SCMessageDispatcher.Instance().SetCanDispatchMessage(true);
			SCMessageDispatcher.Instance().ClearMessageDispatcherQueue();
			SCMessageDispatcher.Instance().DispatchDelayedMessages(0f);
			SCMessageDispatcher.Instance().ClearMessageDispatcherQueue();
			return scene;
		}

		[Fact]
		public void StockedItemIsPlacedAndRearranged()
		{
			SCTileMapScene scene = Scene();
			SCGameObjectManager manager = SCGameObjectManager.Instance;
			SCGameStateManager.Instance.AddToStock(3008, 1);

			// Placing from the store: the item appears in the area as SCTileMapScene.SceneMoveDone puts it there, and the
			// player confirms.
			scene.ChangeTMModeForAddNew(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3008);
			SCGameObject plant = manager.GetNewTiledGameObject(CGeometry.CPointMake(112, 120), SCGameEntityTypes.eSCGameEntityTypeDecorative, 3008);
			manager.SetRedesignStateForObject(plant);
			manager.SetCurrentSelectedGameObject(plant);
			manager.SetCurrentGameState(SCGameObjectManagerStates.NewObject, SCGameObjectManagerNewObjectType.Rearrange);
			Assert.True(scene.ConfirmPlaceObject(out SCGameEntityTypes type, out uint entityId, out uint objectId));
			Assert.Equal(3008u, entityId);
			Assert.Equal(0, SCGameStateManager.Instance.GetCountInStock(3008));
			Assert.Equal((int)objectId, SCObjectLayerManager.Instance.GetObjectIdForCoordinate(plant.GetTilePosition(), SCGameObjectLayer.eGameObjectLayerObject, (uint)SCGameObjectRegion.eGameObjectRegionAll));

			// Redesign: a tap selects it and the flip button turns it.
			scene.StartReordering();
			manager.SetCurrentSelectedGameObject(manager.SelectAndGetObjectWithID(objectId));
			scene.FlipGameObject();
			Assert.True(plant.GetIsObjectFlipped());
		}

		[Fact]
		public void TakenTilesAndLockedLandRefuseItems()
		{
			Scene();
			SCGameObjectManager manager = SCGameObjectManager.Instance;
			Place(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1004, 100, 95);
			Assert.False(manager.PlaceGameObject(manager.GetNewTiledGameObject(CGeometry.CPointMake(101, 95), SCGameEntityTypes.eSCGameEntityTypeAppliance, 1004), true));
			Assert.False(manager.PlaceGameObject(manager.GetNewTiledGameObject(CGeometry.CPointMake(100, 110), SCGameEntityTypes.eSCGameEntityTypeAppliance, 1004), true));

			SCGameObject plant = manager.GetNewTiledGameObject(CGeometry.CPointMake(140, 140), SCGameEntityTypes.eSCGameEntityTypeDecorative, 3008);
			Assert.False(manager.PlaceGameObject(plant, true));
			SCTerrainUnlockManager.Instance.AddUnlockedTerrainGroupID(7);
			Assert.True(manager.PlaceGameObject(plant, true));
		}

		[Fact]
		public void WallDecorHangsOnWallsOnePerRegion()
		{
			Scene();
			for (int x = 84; x <= 85; x++)
			{
				for (int y = 99; y <= 100; y++)
				{
					Place(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3002, x, y);
				}
			}
			SCGameObjectManager manager = SCGameObjectManager.Instance;
			Assert.True(manager.GetIsWallExistAtCoordinate(CGeometry.CPointMake(85, 100)));
			Assert.False(manager.GetIsWallExistAtCoordinate(CGeometry.CPointMake(86, 100)));

			SCGameObject top = manager.GetNewTiledGameObject(CGeometry.CPointMake(85, 100), SCGameEntityTypes.eSCGameEntityTypeDecorative, 3009);
			Assert.True(manager.PlaceGameObject(top, true));
			SCGameObject secondTop = manager.GetNewTiledGameObject(CGeometry.CPointMake(85, 100), SCGameEntityTypes.eSCGameEntityTypeDecorative, 3009);
			Assert.False(manager.PlaceGameObject(secondTop, true));
		}

		[Fact]
		public void FarmPlotKeepsItsValuesOverASaveAndReload()
		{
			Scene();
			SCGameObject plot = Place(SCGameEntityTypes.eSCGameEntityTypeFarmItems, 4001, 112, 112);
			plot.SetCoinsValue(3);
			plot.SetTime(-40);
			Dictionary<string, object> save = new Dictionary<string, object>();
			SCGameObjectManager.Instance.SaveGameObjectsToJSONWriter(save);
			Dictionary<string, object> profile = (Dictionary<string, object>)SCUtilities.Deserialize(SCUtilities.Serialize(save));

			Scene();
			SCGameObjectManager.Instance.LoadGameObjectsFromJSONObject(profile);

			SCGameObject loaded = SCGameObjectManager.Instance.GetGameObjectFromId(plot.GetObjectID());
			Assert.NotNull(loaded);
			Assert.Equal(4001u, loaded.GetGameEntityRef().GetEntityID());
			Assert.Equal(CGeometry.CPointMake(112, 112), loaded.GetTilePosition());
			Assert.Equal(3, loaded.GetCoinsValue());
			Assert.Equal(-40, loaded.GetTime());
		}

		static SCGameObject Place(SCGameEntityTypes inType, uint inEntityId, int inX, int inY)
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetNewTiledGameObject(CGeometry.CPointMake(inX, inY), inType, inEntityId);
			gameObject.SetIsPurchased();
			SCGameObjectManager.Instance.PlaceGameObject(gameObject, true);
			return gameObject;
		}

		[Fact]
		public void OneStoveBringsOneMaleLineCook()
		{
			Scene();
			Place(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1004, 100, 95).SetObjectState(SCGameObjectStates.eSCGameObjectStateTwo);
			Place(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1004, 110, 95);

			SCGameObjectManager.Instance.CheckAndSpownLinecooks();
			SCGameObjectManager.Instance.CheckAndSpownLinecooks();

			Assert.Single(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(6010));
			Assert.Empty(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(6009));
		}

		static SCCharacterObject LineCook()
		{
			Place(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1004, 100, 95).SetObjectState(SCGameObjectStates.eSCGameObjectStateTwo);
			SCGameObjectManager.Instance.CheckAndSpownLinecooks();
			SCCharacterObject cook = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectsOfEntityId(6010)[0];
			cook.GetRenderElementRef().SetScaleValue(CGeometry.CPointMake(-1f, 1f));
			return cook;
		}

		// The line cook's wait message turns the cook to face the default way (x scale 1).
		static bool Delivered(SCCharacterObject inCook)
		{
			return inCook.GetRenderElementRef().GetScaleValue().x == 1f;
		}

		[Fact]
		public void StaffMessagesArriveAfterTheirDelay()
		{
			Scene();
			SCCharacterObject cook = LineCook();
			SCMessageDispatcher dispatcher = SCMessageDispatcher.Instance();

			dispatcher.DispatchMessage(SCMessagesID.eSCMessageLineCookWait, 0, cook.GetObjectID(), 2.0);
			dispatcher.DispatchDelayedMessages(0.5f);
			dispatcher.DispatchDelayedMessages(1.5f);
			Assert.False(Delivered(cook));
			dispatcher.DispatchDelayedMessages(0.5f);
			Assert.True(Delivered(cook));
		}

		[Fact]
		public void PausedDispatcherHoldsAllButStrictMessages()
		{
			Scene();
			SCCharacterObject cook = LineCook();
			SCMessageDispatcher dispatcher = SCMessageDispatcher.Instance();

			dispatcher.DispatchMessage(SCMessagesID.eSCMessageLineCookWait, 0, cook.GetObjectID(), 1.0);
			dispatcher.DispatchDelayedMessages(0f);
			dispatcher.SetCanDispatchMessage(false);
			dispatcher.DispatchMessage(SCMessagesID.eSCMessageLineCookWait, 0, cook.GetObjectID(), 0.0);
			dispatcher.DispatchDelayedMessages(5f);
			dispatcher.DispatchDelayedMessages(5f);
			Assert.False(Delivered(cook));

			dispatcher.DispatchMessage(SCMessagesID.eSCMessageLineCookWait, 0, cook.GetObjectID(), 0.5, null, true);
			dispatcher.DispatchDelayedMessages(0f);
			dispatcher.DispatchDelayedMessages(0.5f);
			Assert.True(Delivered(cook));

			cook.GetRenderElementRef().SetScaleValue(CGeometry.CPointMake(-1f, 1f));
			dispatcher.SetCanDispatchMessage(true);
			dispatcher.DispatchDelayedMessages(0.75f);
			Assert.False(Delivered(cook));
			dispatcher.DispatchDelayedMessages(0.25f);
			Assert.True(Delivered(cook));
		}

		// The screen point that the tile map scene turns into the given tile (CRenderElement.GetTransformedPoint reversed).
		static CPoint ScreenPointForTile(SCTileMapScene inScene, CPoint inTile)
		{
			CRenderElement element = inScene.GetComponent<CRenderElement>();
			CPoint position = inScene.GetTileMapInfo().PositionForTileCoord(inTile);
			CRect visible = CSceneManager.Instance().GetVisibleRect();
			float halfWidth = visible.size.width * 0.5f, halfHeight = visible.size.height * 0.5f;
			return CGeometry.CPointMake((position.x - halfWidth + element.GetFrame().origin.x) * element.GetScaleValue().x + halfWidth,
				(position.y - halfHeight + element.GetFrame().origin.y) * element.GetScaleValue().y + halfHeight);
		}

		[Fact]
		public void RedesignMovesATappedItem()
		{
			SCTileMapScene scene = Scene();
			SCGameObjectManager manager = SCGameObjectManager.Instance;
			SCGameObject plant = Place(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3008, 112, 120);
			CPoint onPlant = ScreenPointForTile(scene, CGeometry.CPointMake(112, 120));

			// Each touch on the item as SCTileMapScene.HandleTouchBeginEvent/HandleTouchEndEvent pass it on.
			scene.StartReordering();
			for (int tap = 0; tap < 2; tap++)
			{
				manager.SetCurrentSelectedGameObject(manager.SelectAndGetObjectWithID(plant.GetObjectID()));
				manager.HandleGameObjectTouchBegin(onPlant);
				if (tap == 0)
				{
					manager.GameObjectTouchEndWithID((int)plant.GetObjectID());
					Assert.Equal(SCGameObjectDesignStates.eSCGameObjectStateRedesigning, plant.GetObjectDesignState());
				}
			}
			Assert.True(manager.HandleGameObjectTouchMove(ScreenPointForTile(scene, CGeometry.CPointMake(115, 124))));
			Assert.True(scene.ConfirmPlaceObject(out SCGameEntityTypes type, out uint entityId, out uint objectId));

			Assert.Equal(CGeometry.CPointMake(115, 124), plant.GetTilePosition());
			Assert.Equal((int)plant.GetObjectID(), SCObjectLayerManager.Instance.GetObjectIdForCoordinate(CGeometry.CPointMake(115, 124), SCGameObjectLayer.eGameObjectLayerObject, (uint)SCGameObjectRegion.eGameObjectRegionAll));
			Assert.Equal(0, SCObjectLayerManager.Instance.GetObjectIdForCoordinate(CGeometry.CPointMake(112, 120), SCGameObjectLayer.eGameObjectLayerObject, (uint)SCGameObjectRegion.eGameObjectRegionAll));
		}
	}
}
