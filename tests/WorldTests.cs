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
	// The restaurant world: map view and camera (J05), land expansion (J07), special objects, parking lot and traffic (J15).
	public class WorldTests : IDisposable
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

		const int kMapSize = 180;

		// A 180 x 180 map of 64 x 32 tiles: ground (first gid 1), land plots (5: tile 0 is group 3, tile 1 group 4) and
		// objects (7); the plot layer covers rows 6 to 9, group 3 on columns 0 to 4, group 4 on 5 to 9. The tile-spec
		// layer marks no region; an object group layer follows the tile layers.
		static void WriteMap()
		{
			string dir = Path.Combine(TestRun.Root, "world-tests", "Resources");
			Directory.CreateDirectory(Path.Combine(dir, "assets", "maps"));
			using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(dir, "assets", "maps", "restaurant_map.bytes"))))
			{
				w.Write(1); w.Write(kMapSize); w.Write(kMapSize); w.Write("isometric"); w.Write(64); w.Write(32);
				w.Write(4);
				Layer(w, kMapSize, "Objects", "tilelayer", (x, y) => 0u);
				Layer(w, kMapSize, "LevelUnlocking", "tilelayer", (x, y) => y < 6 || y > 9 || x > 9 ? 0u : (x < 5 ? 5u : 6u));
				Layer(w, kMapSize, "TileSpec", "tilelayer", (x, y) => 0u);
				Layer(w, kMapSize, "Spots", "objectgroup", (x, y) => 7u);
				w.Write(3);
				TileSet(w, 1, "ground", null);
				TileSet(w, 5, "plots", new[] { "3", "4" });
				TileSet(w, 7, "objects", null);
			}
			Application.resourcesPath = dir;
		}

		// The game's one scene as SCMainScene.BuildUIFromSchema joins it: the tile-map scene first, then the UI scene (here
		// without its prefab-wired controls), with the cameras, canvas and element prefab the engine holds; then the map
		// is loaded and each of its layers gets its element in the scene, as the state loader gives them.
		static SCTileMapScene Scene()
		{
			PlayerLoop.Reset();
			WriteMap();
			SCSchemaManager.Instance.mBaseTileMap = null;
			CGameManagerWrapper.SetScreenSize(CGeometry.CSizeMake(1024, 768));
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			new GameObject("UI Camera") { tag = "UICamera" }.AddComponent<Camera>();
			GameObject canvas = new GameObject("Canvas");
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<SceneHandler>().mUserInterfaceScene = new GameObject().AddComponent<UserInterfaceScene>();
			Player.Program.SceneObject<SCUnityAnimationController>("AnimationHolder", holder =>
			{
				GameObject stored = new GameObject("RenderElement");
				new GameObject().AddComponent<CRenderElement>().transform.SetParent(stored.transform);
				holder.m_StoredRenderElement = stored;
			});

			SCTileMapScene tileMapScene = MainScene(true).GetTileMapScene().GetComponent<SCTileMapScene>();
			LayerElements(tileMapScene);
			SCDeviceProfileManager.Instance.SetCanPlaySound(false);
			SCGameObjectManager.Instance.DeleteInstance();
			SCObjectLayerManager.Instance.DeleteInstance();
			SCTerrainUnlockManager.Instance.DeleteInstance();
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
			return tileMapScene;
		}

		static Dictionary<string, object> Entity(long inId, long inSubType, string inDimension, params KeyValuePair<string, object>[] inMore)
		{
			Dictionary<string, object> entity = new Dictionary<string, object>
			{
				{ "id", inId }, { "sub_type", inSubType }, { "name", "e" + inId }, { "dimension", inDimension },
				{ "image_infos", new List<object> { new Dictionary<string, object> { { "image_name", "a.png" }, { "image_size", "{64,32}" } }, new Dictionary<string, object> { { "image_name", "b.png" }, { "image_size", "{64,32}" } } } }
			};
			foreach (KeyValuePair<string, object> pair in inMore) entity[pair.Key] = pair.Value;
			return entity;
		}

		static List<object> Plots()
		{
			return new List<object>
			{
				new Dictionary<string, object> { { "terrain_plot_sub_id", 3L }, { "unlock_at_level", 5L }, { "construction_time", 600L }, { "construction_cost", 40L }, { "grid", "{{0,6},{4,9}}" } },
				new Dictionary<string, object> { { "terrain_plot_sub_id", 4L }, { "unlock_at_level", 12L }, { "unlock_at_star_rating", 3L }, { "threshold_limit", 15L }, { "grid", "{{5,6},{9,9}}" } }
			};
		}

		// J05: jumping to an area pans the camera, tick by tick as the game's delegate drives it, until the tile is in
		// the middle of the view; the pan's end selector then runs once.
		[Fact]
		public void MovingToATileCentresItInTheView()
		{
			SCTileMapScene scene = Scene();
			int ended = 0;
			scene.MoveToPoint(CGeometry.CPointMake(2, 6), inObj => ended++, false);
			for (int i = 0; i < 200 && scene.NeedsUpdatePaning(); i++)
			{
				scene.UpdatePaning(1f / 30f);
			}

			// The map's frame origin follows the camera; the tile's map position plus that origin is the view's centre.
			CPoint origin = scene.GetComponent<CRenderElement>().GetFrame().origin;
			CPoint tile = scene.GetTileMapInfo().PositionForTileCoord(CGeometry.CPointMake(2, 6));
			Assert.Equal(512f, origin.x + tile.x, 2);
			Assert.Equal(384f, origin.y + tile.y, 2);
			Assert.False(scene.NeedsUpdatePaning());
			Assert.Equal(1, ended);
		}

		// J05: wheel and pinch steps zoom within the scene's range; a step that would leave it is dropped.
		[Fact]
		public void ZoomStepsStayWithinTheZoomRange()
		{
			SCTileMapScene scene = Scene();
			CRenderElement map = scene.GetComponent<CRenderElement>();
			Assert.Equal(SCTileMapScene.kMinZoomValue, map.GetScaleValue().x, 3);

			scene.PinchGestureDetected(CGestureState.CGestureStateBegan, CGeometry.CPointMake(512, 384), 1.5f, 0f);
			Assert.Equal(0.66f, map.GetScaleValue().x, 3);
			scene.PinchGestureDetected(CGestureState.CGestureStateChanged, CGeometry.CPointMake(512, 384), 2f, 0f);
			Assert.Equal(0.66f, map.GetScaleValue().x, 3);

			for (int i = 0; i < 40; i++) scene.ScrollWheelRotated(1f);
			Assert.InRange(map.GetScaleValue().x, SCTileMapScene.kMidZoomValue, SCTileMapScene.kMaxZoomValue);
			for (int i = 0; i < 80; i++) scene.ScrollWheelRotated(-1f);
			Assert.InRange(map.GetScaleValue().x, SCTileMapScene.kMinBaseZoomValue, SCTileMapScene.kMinZoomValue);
		}

		// J05: the map file keeps its tile layers only; gids find their tile set (flip bit ignored) and tile properties;
		// tiles and map positions convert both ways.
		[Fact]
		public void MapFileKeepsTileLayersAndFindsTileSets()
		{
			WriteMap();
			SCSchemaManager.Instance.mBaseTileMap = null;
			CTileMap map = SCSchemaManager.Instance.GetBaseTileMap();

			Assert.Equal(new List<string> { "Objects", "LevelUnlocking", "TileSpec" }, map.GetLayerNames());
			Assert.Equal(kMapSize * 32 / 6, map.GetTileObjectHeight());
			Assert.Equal("plots", map.GetTileSetForGID(6u).GetTileSetName());
			Assert.Equal("plots", map.GetTileSetForGID(6u | 0x80000000u).GetTileSetName());
			Assert.Null(map.GetTileSetForGID(0u));
			Dictionary<string, string> properties = null;
			Assert.True(map.GetTilePropertiesForTileCoord(CGeometry.CPointMake(7, 7), "LevelUnlocking", ref properties));
			Assert.Equal("4", properties["terrainGroupID"]);
			Assert.False(map.GetTilePropertiesForTileCoord(CGeometry.CPointMake(7, 2), "LevelUnlocking", ref properties));
			foreach (CPoint tile in new[] { CGeometry.CPointMake(0, 0), CGeometry.CPointMake(179, 0), CGeometry.CPointMake(3, 8) })
			{
				Assert.Equal(tile, map.TileCoordForPosition(map.PositionForTileCoord(tile)));
			}
		}

		// J07: at the plot's level a sale board stands in the middle of the plot; buying it starts the construction
		// timer, which is saved, and the instant finish brings the elapsed time to the full construction time.
		[Fact]
		public void PlotOnSaleIsBoughtAndBuilt()
		{
			SCTileMapScene scene = Scene();
			SCGameEntityManager.Instance.InitFromJSON(new List<object> { Entity(10049, 8, "{1,1}") });
			SCTerrainPlotConfigManager.Instance().InitFromJSON(Plots());
			SCTerrainUnlockManager unlock = SCTerrainUnlockManager.Instance;
			SCUserDetailsManager.Instance.SetCurrentLevelNumber(5);

			scene.ShowTerrainForSale();
			List<SCGameObject> boards = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, 8, false);
			Assert.Single(boards);
			SCGameObject board = boards[0];
			Assert.Equal(3, board.GetTerrainGroupID());
			Assert.Equal(CGeometry.CPointMake(2, 7), board.GetTilePosition());
			Assert.Equal(SCGameObjectStates.eSCGameObjectStateZero, board.GetObjectState());

			unlock.BeginTerrainUnlocking(board.GetObjectID());
			board.SetObjectStateStartTime(board.GetObjectStateStartTime() - 300);
			unlock.UpdateTerrainToUnlock();
			Assert.Equal(SCGameObjectStates.eSCGameObjectStateOne, board.GetObjectState());
			Dictionary<string, object> saved = new Dictionary<string, object>();
			unlock.SaveTerrainUnlockInfoToJSONWriter(saved, true, 1.0);
			Assert.Equal(new[] { (int)board.GetObjectID() }, ((Dictionary<string, object>)saved["terrain_unlock"])["under_construction"]);

			unlock.ConstructTerrainInstantly((int)board.GetObjectID());
			Assert.Equal(600, SCGameTimeManager.Instance().GetCurrentTime() - board.GetObjectStateStartTime(), 0);
		}

		// J07: an unlocked plot opens its land, and the unlocked groups are saved and loaded.
		[Fact]
		public void UnlockedPlotOpensItsLandAndIsSaved()
		{
			Scene();
			SCTerrainUnlockManager unlock = SCTerrainUnlockManager.Instance;
			CPoint plotTile = CGeometry.CPointMake(2, 7);

			Assert.False(unlock.IsTileCoordUnlocked(plotTile));
			Assert.True(unlock.IsTileCoordUnlocked(CGeometry.CPointMake(2, 2)));
			unlock.AddUnlockedTerrainGroupID(3);
			Assert.True(unlock.IsTileCoordUnlocked(plotTile));

			Dictionary<string, object> saved = new Dictionary<string, object>();
			unlock.SaveTerrainUnlockInfoToJSONWriter(saved, true, 1.0);
			unlock.DeleteInstance();
			List<object> groups = new List<object>();
			foreach (int group in (int[])((Dictionary<string, object>)saved["terrain_unlock"])["unlocked_terrain"]) groups.Add((long)group);
			unlock.LoadSavedTerrainUnlockInfo(new Dictionary<string, object> { { "terrain_unlock", new Dictionary<string, object> { { "unlocked_terrain", groups } } } });
			Assert.True(unlock.IsTileCoordUnlocked(plotTile));
			Assert.False(unlock.IsTileCoordUnlocked(CGeometry.CPointMake(7, 7)));
			Assert.Equal(4, unlock.GetTerrainGroupID(CGeometry.CPointMake(7, 7)));
		}

		// J07: a star requirement takes precedence over the level; the threshold level falls back to the unlock level
		// plus 2 a started ten levels; a plot's grid holds its far corner; the construction fences stand on the object layer.
		[Fact]
		public void PlotRulesPickSaleLevelThresholdAndArea()
		{
			SCTerrainPlotConfigManager plots = SCTerrainPlotConfigManager.Instance();
			plots.InitFromJSON(Plots());

			Assert.Empty(plots.GetTerrainPlotToUnlockForCurrentState(12, 0));
			Assert.Equal(new List<int> { 4 }, plots.GetTerrainPlotToUnlockForCurrentState(1, 3));
			Assert.Equal(new List<int> { 3 }, plots.GetTerrainPlotToUnlockTillNow(12, 0));
			Assert.Equal(4, plots.GetNextUnlockingTerrainPlotId(5, 0));
			Assert.Equal(7, plots.GetUnlockThresholdLevelNumberForTerrainPlot(3));
			Assert.Equal(15, plots.GetUnlockThresholdLevelNumberForTerrainPlot(4));
			CRect area = plots.GetTerrainAreaForTerrainPlot(3);
			Assert.Equal(new[] { 0f, 6f, 4f, 3f }, new[] { area.origin.x, area.origin.y, area.size.width, area.size.height });
			Assert.Equal(4, plots.GetTerrainPlotIdForTerrainPosition(CGeometry.CPointMake(7, 8)));
			Assert.Equal(0, plots.GetTerrainPlotIdForTerrainPosition(CGeometry.CPointMake(2, 2)));

			Assert.Equal(SCGameObjectLayer.eGameObjectLayerObject, SCGameEntityManager.Instance.GetEntityLayer(SCGameEntityTypes.eSCGameEntityTypeTerrain, (int)SCTerrainSubTypes.eSCTerrainTypeConstructionFenceDecorative));
			Assert.Equal(SCGameObjectLayer.eGameObjectLayerBase, SCGameEntityManager.Instance.GetEntityLayer(SCGameEntityTypes.eSCGameEntityTypeTerrain, (int)SCTerrainSubTypes.eSCTerrainTypePatch));
		}

		// J07: a construction fence of the plot is put in the map's object layer.
		[Fact]
		public void ConstructionFenceStandsInTheObjectLayer()
		{
			SCTileMapScene scene = Scene();
			SCGameEntityManager.Instance.InitFromJSON(new List<object> { Entity(10200, 29, "{1,1}") });
			SCGameObject fence = SCGameObjectManager.Instance.GetNewTiledGameObject(CGeometry.CPointMake(1, 6), SCGameEntityTypes.eSCGameEntityTypeTerrain, 10200, 0, SCGameObjectStates.eSCGameObjectStateZero, false);

			Assert.Same(scene.GetTileMapInfo().GetTileMapLayerRenderElement("Objects"), fence.GetRenderElementRef().GetParentElement());
		}

		// J15: a stage fills with its reward at the rate of its slot level (build time less the slot's reduction) and
		// stops at the slot's limit.
		[Fact]
		public void StageFillsAtItsSlotRateUpToTheLimit()
		{
			Scene();
			Dictionary<string, object> slot = new Dictionary<string, object> { { "initial_capacity", 1L }, { "max_limit", 80L }, { "time_reduction_percent", 20L } };
			SCGameEntityManager.Instance.InitFromJSON(new List<object>
			{
				Entity(11020, (long)SCSpecialSubTypes.eSCSpecialTypeStage, "{2,2}", new KeyValuePair<string, object>("build_time", 100L), new KeyValuePair<string, object>("xp_gained", 50L), new KeyValuePair<string, object>("slot_info", new List<object> { slot }))
			});
			SCSpecialObject stage = (SCSpecialObject)SCGameObjectManager.Instance.GetNewTiledGameObject(CGeometry.CPointMake(2, 2), SCGameEntityTypes.eSCGameEntityTypeSpecial, 11020, 0, SCGameObjectStates.eSCGameObjectStateOne, false);
			stage.SetObjectState(SCGameObjectStates.eSCGameObjectStateOne);
			stage.SetCurrentSlotLevel(1);
			stage.Update(0.1f);
			Assert.Equal(SCSpecialObjectStates.eSCSpecialObjectStateStarted, stage.GetCurrentWorkingState());

			double now = SCGameTimeManager.Instance().GetCurrentTime();
			stage.SetCollectionStartTime(now - 40);
			stage.SetLastCollectedTime(now - 40);
			stage.Update(0.1f);
			Assert.Equal(40, stage.GetCollectedValueCount());
			Assert.Equal(SCSpecialObjectStates.eSCSpecialObjectStateHalfDone, stage.GetCurrentWorkingState());

			stage.SetCollectionStartTime(now - 540);
			stage.SetLastCollectedTime(now - 500);
			stage.Update(0.1f);
			Assert.Equal(80, stage.GetCollectedValueCount());
			Assert.Equal(SCSpecialObjectStates.eSCSpecialObjectStateComplete, stage.GetCurrentWorkingState());
		}

		// J15: a parking lot whose maintenance time has run out opens again on the next update.
		[Fact]
		public void ParkingLotMaintenanceEndsWhenItsTimeIsOver()
		{
			Scene();
			SCGameVariablesConfigManager.Instance().InitFromJSON(new Dictionary<string, object> { { "should_enable_parking_lot_maintenance", true } });
			SCUserParkingLotInfo lot = SCUserDetailsManager.Instance.GetParkingLotInfo();
			lot.LoadFromJson(new Dictionary<string, object> { { "s", 2L }, { "m_dur", 60L }, { "m_t", SCGameTimeManager.Instance().GetCurrentTime() - 30 } });

			SCParkingLotManager.Instance.Update(1f);
			Assert.Equal((int)SCParkingLotState.eSCParkingLotStateMaintenance, lot.GetState());
			Assert.InRange(lot.GetRemainingMaintenanceTime(), 29, 31);
			lot.SetMaintenanceStartTime(SCGameTimeManager.Instance().GetCurrentTime() - 61);
			SCParkingLotManager.Instance.Update(1f);
			Assert.Equal((int)SCParkingLotState.eSCParkingLotStateActive, lot.GetState());
		}

		// J15: a dirty lot shows one board of its own, reused on the next load beside a board it did not place, and
		// removes only its own once it is clean.
		[Fact]
		public void DirtyParkingLotKeepsOneBoardOfItsOwn()
		{
			Scene();
			SCGameEntityManager.Instance.InitFromJSON(new List<object> { Entity(10171, 5, "{1,1}") });
			SCGameVariablesConfigManager.Instance().InitFromJSON(new Dictionary<string, object>());
			SCUserDetailsManager.Instance.GetParkingLotInfo().LoadFromJson(new Dictionary<string, object> { { "s", 1L } });
			SCGameObjectManager.Instance.GetNewTiledGameObject(CGeometry.CPointMake(75, 170), SCGameEntityTypes.eSCGameEntityTypeTerrain, 10171, 0, SCGameObjectStates.eSCGameObjectStateZero, false);

			SCParkingLotManager.Instance.Setup();
			SCParkingLotManager.Instance.Setup();
			List<SCGameObject> boards = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171);
			Assert.Equal(2, boards.Count);
			Assert.Single(boards.FindAll(inBoard => inBoard.ContainsUncleanDishes()));

			SCParkingLotManager.Instance.SetParkingLotState((int)SCParkingLotState.eSCParkingLotStateActive);
			Assert.Single(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171));
		}

		// J15: a car's route joins the lot entry's path to the slot's path that starts where it ends, walked tile by tile.
		[Fact]
		public void CarRouteRunsFromTheLotEntryToTheSlot()
		{
			SCTrafficDetailsConfigManager.Instance.InitFromJSON(new Dictionary<string, object>
			{
				{ "region_details", new List<object>
					{
						new Dictionary<string, object> { { "region_number", 40L }, { "max_traffic", 2L }, { "paths", new List<object> { new List<object> { "{0,0}", "{0,3}" } } } },
						new Dictionary<string, object> { { "region_number", 41L }, { "paths", new List<object> { new List<object> { "{0,3}", "{2,3}" }, new List<object> { "{5,5}", "{6,5}" } } } }
					}
				}
			});

			List<List<CPoint>> routes = SCTrafficManager.Instance.GetCombinedPaths(40, 41);
			Assert.Single(routes);
			List<CPoint> tiles = SCTrafficManager.Instance.GetActualPathToTravel(routes[0]);
			Assert.Equal(CGeometry.CPointMake(2, 3), tiles[tiles.Count - 1]);
			for (int i = 1; i < tiles.Count; i++)
			{
				Assert.InRange(Math.Abs(tiles[i].x - tiles[i - 1].x) + Math.Abs(tiles[i].y - tiles[i - 1].y), 1, 2);
			}
			Assert.Empty(SCTrafficManager.Instance.GetCombinedPaths(41, 40));
			Assert.Empty(SCTrafficManager.Instance.GetCombinedPaths(40, 99));
		}

		// J15: traffic is counted per region as objects start and end their paths, and never drops below zero.
		[Fact]
		public void TrafficCountsPerRegionStayAtOrAboveZero()
		{
			SCTrafficManager traffic = SCTrafficManager.Instance;
			traffic.DeleteInstance();
			traffic.AddToTrafficCountForRegion(7);
			traffic.AddToTrafficCountForRegion(7, 2);
			traffic.AddToTrafficCountForRegion(8);
			traffic.ReduceTrafficCountForRegion(7);

			Assert.Equal(2, traffic.GetCurrentTrafficCountForRegion(7));
			Assert.Equal(1, traffic.GetCurrentTrafficCountForRegion(8));
			traffic.ReduceTrafficCountForRegion(8, 5);
			traffic.ReduceTrafficCountForRegion(9);
			Assert.Equal(0, traffic.GetCurrentTrafficCountForRegion(8));
			Assert.Equal(0, traffic.GetCurrentTrafficCountForRegion(9));
		}
	}
}
