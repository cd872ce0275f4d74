using System;
using System.Collections.Generic;
using System.Linq;
using Neuron;
using StarChef;
using UnityEngine;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// The restaurant world from the start: map view and camera, land expansion, special objects, parking lot and
	// traffic.
	public class WorldTests
	{
		// A touch at a point of the map (the touches' space, as CEventManager hands them on), in the given phases, a frame
		// after each; UpdateInputEvents hands on one touch at a time.
		static void Touch(CPoint inPoint, params CTouchPhase[] inPhases)
		{
			CEvent touchEvent = CEventManager.Instance().GetTouchEvent();
			touchEvent.touchCount = 1;
			foreach (CTouchPhase phase in inPhases)
			{
				List<CTouch> touches = new List<CTouch> { new CTouch { touchPhase = phase, tapCount = 1, currentPoint = inPoint, previousPoint = inPoint } };
				if (phase == CTouchPhase.CTouchPhaseBegan) CEventManager.Instance().touchesBegan(touches, touchEvent);
				else if (phase == CTouchPhase.CTouchPhaseMoved) CEventManager.Instance().touchesMoved(touches, touchEvent);
				else CEventManager.Instance().touchesEnded(touches, touchEvent);
				PlayerLoop.Run(1);
			}
		}

		// A tap on a map object at the middle of its touch rect, then frames.
		static void TapOn(SCGameObject inObject, int inFrames = 10)
		{
			CRect rect = inObject.GetRenderElementRef().GetTouchRect();
			Touch(CGeometry.CPointMake(rect.origin.x + rect.size.width / 2, rect.origin.y + rect.size.height / 2), CTouchPhase.CTouchPhaseBegan, CTouchPhase.CTouchPhaseEnded);
			PlayerLoop.Run(inFrames);
		}

		// A new player's first tutorial as the player takes it: the welcome's OK, a tap on the table that its next step names,
		// the level-up that the table's pay brings, collected, and the level 2 tutorial that follows (the star goals), done; then the offer and
		// the booster pack that the game shows once the tutorial is through, closed.
		static void FirstTutorial()
		{
			PlayerLoop.RunUntil(() => Open<TutorialBigDialog>(SceneHandler.SceneType.TutorialBigDialog) != null, 600);
			PlayerLoop.Run(30);
			Click(Open<TutorialBigDialog>(SceneHandler.SceneType.TutorialBigDialog).mOkButton, 60);
			Tap(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(3101).Single());
			PlayerLoop.RunUntil(() => Open<LevelUpScene>(SceneHandler.SceneType.LevelUpScene) != null, 600);
			PlayerLoop.Run(30);
			Click(Open<LevelUpScene>(SceneHandler.SceneType.LevelUpScene).m_CollectButton, 90);
			Click(Open<TutorialGoalDialog>(SceneHandler.SceneType.TutorialGoalDialog).mOkButton, 60);
			CloseOfferAndBoosterPack();
		}

		// The touch point of a screen point (origin bottom left), with the camera where it is now.
		static CPoint AtScreen(float inX, float inY)
		{
			Vector3 world = CEventManager.Instance().ScreenToWorldPoint(new Vector3(inX, inY, 0));
			return CGeometry.CPointMake(world.x, world.y);
		}

		// The touch point inside a tile: its map position taken back through the map element's frame and scale.
		static CPoint AtTile(int inX, int inY)
		{
			CRenderElement map = SCUserInterfaceManager.Instance().GetGameScene().GetComponent<CRenderElement>();
			CPoint position = SCUserInterfaceManager.Instance().GetGameScene().GetTileMapInfo().PositionForTileCoord(CGeometry.CPointMake(inX, inY));
			CRect frame = map.GetFrame();
			CPoint scale = map.GetScaleValue();
			CSize half = CGeometry.CSizeMake(CSceneManager.Instance().GetVisibleRect().size.width / 2, CSceneManager.Instance().GetVisibleRect().size.height / 2);
			Vector3 camera = Camera.main.transform.localPosition;
			return CGeometry.CPointMake((position.x - half.width + frame.origin.x) * scale.x + half.width + camera.x,
				(position.y - 8 - half.height + frame.origin.y) * scale.y + half.height + camera.y);
		}

		static bool TableFitsAt(int inX, int inY)
		{
			SCTiledGameEntity table = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(3101);
			SCTileRegions region = SCTileRegions.eSCTileDefault;
			int blocking = -1;
			return table.IsTileFree(CGeometry.CPointMake(inX, inY), (int)SCGameObjectLayer.eGameObjectLayerObject, (int)SCGameEntityManager.Instance.GetEntityRegion(table.GetEntityType(), (int)table.GetEntitySubType()), ref region, ref blocking);
		}

		static string Seconds(double inSecondsAgo)
		{
			return ((DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds - inSecondsAgo).ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		// The restaurant's night look follows the device's clock: config_variables' night window (seconds of the day, 22:00 to
		// 06:00, wrapping past midnight) holds the time the game reads, or night mode is off, as the map's look loaded with
		// the restaurant; with no window in the config there is no night.
		[Fact]
		public void NightModeFollowsTheClock()
		{
			NewProcess(_ =>
			{
				using (Boot())
				{
					SCGameVariablesConfigManager variables = SCGameVariablesConfigManager.Instance();
					Assert.Equal((79200, 21600), (variables.GetGameModeNightStartTime(), variables.GetGameModeNightEndTime()));
					int now = (int)DateTime.Now.TimeOfDay.TotalSeconds;
					bool night = now >= 79200 || now <= 21600;
					Assert.Equal(night, SCGameStateManager.Instance.IsGameModeNightActive());
					Assert.Equal(night, SCGameObjectManager.Instance.CanSwitchToNightMode());

					variables.InitFromJSON(D());
					Assert.False(SCGameStateManager.Instance.IsGameModeNightActive());
				}
			});
		}

		// A touch dragged across the restaurant's floor moves the camera, from the drag's first move on, by the drag
		// and against it; a pinch zooms the map up to the game's closest zoom and back down to its farthest, no further.
		// (A player past the first tutorial, whose welcome covers the map and whose table step zooms the camera in.)
		[Fact]
		public void DragPansAndPinchZoomsTheMap()
		{
			NewProcess(_ =>
			{
				using (Boot(null, "{'completed_tuts':[1,8,10,30],'u_details':{'level':1},'objects':[]}"))
				{
					PlayerLoop.Run(60);
					Touch(AtScreen(512, 384), CTouchPhase.CTouchPhaseBegan);
					Touch(AtScreen(522, 389), CTouchPhase.CTouchPhaseMoved);
					Vector3 start = Camera.main.transform.localPosition;
					Touch(AtScreen(562, 409), CTouchPhase.CTouchPhaseMoved);
					Touch(AtScreen(592, 424), CTouchPhase.CTouchPhaseMoved);
					Vector3 moved = Camera.main.transform.localPosition - start;
					Assert.Equal(-70f, moved.x, 1);
					Assert.Equal(35f, moved.y, 1);
					Touch(AtScreen(592, 424), CTouchPhase.CTouchPhaseEnded);

					CRenderElement map = SCUserInterfaceManager.Instance().GetGameScene().GetComponent<CRenderElement>();
					float zoom = map.GetScaleValue().x;
					CEventManager.Instance().PinchGestureDetected(CGestureState.CGestureStateBegan, AtScreen(512, 384), 1.2f, 0f);
					Assert.Equal(zoom * 1.2f, map.GetScaleValue().x, 3);
					for (int i = 0; i < 30; i++) CEventManager.Instance().PinchGestureDetected(CGestureState.CGestureStateChanged, AtScreen(512, 384), 1.2f, 0f);
					Assert.InRange(map.GetScaleValue().x, SCTileMapScene.kMidZoomValue, SCTileMapScene.kMaxZoomValue);
					for (int i = 0; i < 60; i++) CEventManager.Instance().PinchGestureDetected(CGestureState.CGestureStateChanged, AtScreen(512, 384), 0.8f, 0f);
					CEventManager.Instance().PinchGestureDetected(CGestureState.CGestureStateEnded, AtScreen(512, 384), 1f, 0f);
					Assert.InRange(map.GetScaleValue().x, SCTileMapScene.kMinBaseZoomValue, SCTileMapScene.kMinZoomValue);
				}
			});
		}

		// The plot beside the dining room is for sale from the start, once the first tutorial is through (the table's
		// pay and the level 2 coins added); a tap on its board offers it at its price,
		// buying takes the coins and starts the construction, whose dialog shows the time left; finishing at once takes
		// cash, the construction ends, its ribbons stay as they are while it waits past the game's saves, and a tap on the
		// board opens the plot: its tiles take a table.
		[Fact]
		public void PlotIsBoughtBuiltAndOpened()
		{
			NewProcess(_ =>
			{
				using (Boot())
				{
					FirstTutorial();
					SCGameObject board = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10049).Single();
					Assert.Equal(4, board.GetTerrainGroupID());
					TapOn(board);
					TerrainConstructScene offer = Open<TerrainConstructScene>(22011);
					Assert.Equal("300", offer.mCoinValue.text);
					Click(offer.mBuyButton);
					Assert.Equal(302, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal(SCGameObjectStates.eSCGameObjectStateOne, board.GetObjectState());
					Assert.Null(Open<TerrainConstructScene>(22011));

					TapOn(board);
					TerrainConstructingScene building = Open<TerrainConstructingScene>(SceneHandler.SceneType.TerrainConstructingScene);
					Assert.Matches("^(10m|9m)$", building.mTimeRemainingText.text);
					Assert.Equal("2", building.mInstantConstructText.text);
					Click(building.mInstantButton);
					Assert.Equal(8, SCUserDetailsManager.Instance.GetCashCount());
					Application.targetFrameRate = 30;
					PlayerLoop.Run(60);
					Assert.Equal(SCGameObjectStates.eSCGameObjectStateTwo, board.GetObjectState());
					Func<int> ribbons = () => SCGameObjectManager.Instance.GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeTerrain, 4).Count;
					int before = ribbons();
					PlayerLoop.Run(330);
					Assert.Equal(before, ribbons());

					Assert.False(TableFitsAt(113, 135));
					TapOn(board);
					Assert.True(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(4));
					Assert.True(TableFitsAt(113, 135));
				}
			});
		}

		// With fewer coins than the plot costs, buying it opens the out-of-currency dialog and leaves the plot for
		// sale and the coins as they were; with too little cash for the coins missing, its cash button leads to the
		// store.
		[Fact]
		public void TooFewCoinsForThePlotOpenOutOfCurrency()
		{
			NewProcess(_ =>
			{
				using (Boot(null, "{'completed_tuts':[1,8,10,30],'u_details':{'level':1,'coins':100,'cash':1},'objects':[]}"))
				{
					SCGameObject board = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10049).Single();
					TapOn(board);
					Click(Open<TerrainConstructScene>(22011).mBuyButton);
					Click(Open<OutOfCurrencyDialog>(28001).mInstantButton, 30);
					Assert.NotNull(Open<InAppPurchaseScene>(SceneHandler.SceneType.InAppPurchaseScene));
					Assert.Equal(1, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal(100, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal(SCGameObjectStates.eSCGameObjectStateZero, board.GetObjectState());
				}
			});
		}

		// A plot whose construction began longer ago than its time (by the server's clock) is built at the start, and
		// a tap on its board opens it: its tiles take a table.
		[Fact]
		public void PlotBuiltWhileAwayIsOpened()
		{
			NewProcess(_ =>
			{
				using (Boot(null, "{'completed_tuts':[1,8,10,30],'u_details':{'level':1},'terrain_unlock':{'unlocked_terrain':[0],'under_construction':[20008]},"
					+ "'objects':[{'o_id':20008,'entity_id':10049,'o_position':[115,137],'o_state':1,'t_group_id':4,'o_state_start':" + Seconds(700) + "}]}"))
				{
					PlayerLoop.Run(60);
					SCGameObject board = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10049).Single();
					Assert.Equal(SCGameObjectStates.eSCGameObjectStateTwo, board.GetObjectState());
					TapOn(board);
					Assert.True(TableFitsAt(113, 135));
				}
			});
		}

		// Once the first tutorial is through, a tap on the ground of a plot that a later level unlocks shows that
		// plot's info.
		[Fact]
		public void LockedPlotShowsItsInfo()
		{
			NewProcess(_ =>
			{
				using (Boot())
				{
					FirstTutorial();
					PlayerLoop.Run(60);
					Touch(AtTile(107, 129), CTouchPhase.CTouchPhaseBegan, CTouchPhase.CTouchPhaseEnded);
					PlayerLoop.Run(10);
					TerrainItemInfoScene info = Open<TerrainItemInfoScene>(22001);
					Assert.Equal(CLocalizationManager.Instance().GetLocalizedStringForKey("PLOT_REST_02"), info.mHeader.text);
					Assert.False(info.mBuyButton.gameObject.activeSelf);
				}
			});
		}

		// The fountain of the new player's restaurant starts earning at once; a tap shows how long its reward takes
		// and how much of it has come. (A player past the first tutorial, whose steps leave the fountain untappable for the
		// rest of that session.)
		[Fact]
		public void SpecialDecorShowsItsEarning()
		{
			NewProcess(_ =>
			{
				using (Boot(null, "{'completed_tuts':[1,8,10,30],'u_details':{'level':1},'objects':[{'o_id':20005,'entity_id':3200,'o_position':[110,135]}]}"))
				{
					SCSpecialDecorativeObject fountain = (SCSpecialDecorativeObject)SCGameObjectManager.Instance.GetGameObjectsOfEntityId(3200).Single();
					PlayerLoop.Run(60);
					Assert.Equal((int)SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateGenerating, fountain.GetSpecialDecorativeGenerationState());
					TapOn(fountain);
					SplDecorativeStatusScene status = Open<SplDecorativeStatusScene>(15073);
					Assert.Matches("^(1h|59m 5.s)$", status.m_Tags.m_TimeRemainingText.text);
					Assert.Equal("0/5", status.m_Tags.m_CurrencyText.text);
				}
			});
		}

		// A fountain whose reward is ready is collected with a tap (its collected dialog closed); after its last
		// collection before renewal a tap asks for the renewal, which takes its coins and starts it earning again.
		[Fact]
		public void SpecialDecorIsCollectedAndRenewed()
		{
			NewProcess(_ =>
			{
				using (Boot(null, "{'completed_tuts':[10,30,211,213],'u_details':{'level':1,'coins':500,'cash':10},'objects':[{'o_id':20005,'entity_id':3200,'o_position':[110,135],'spl_dec_gen_stat':3,'spl_dec_gen_cnt':1}]}"))
				{
					SCSpecialDecorativeObject fountain = (SCSpecialDecorativeObject)SCGameObjectManager.Instance.GetGameObjectsOfEntityId(3200).Single();
					TapOn(fountain);
					Assert.Equal((int)SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateBuy, fountain.GetSpecialDecorativeGenerationState());
					Click(Open<CollectibleCollectedScene>(SceneHandler.SceneType.CollectibleCollectedScene).m_Close.GetComponent<UnityEngine.UI.Button>(), 60);
					TapOn(fountain);
					SplDecorativeRenewDialog renew = Open<SplDecorativeRenewDialog>(15074);
					Assert.Equal("50", renew.mRenewValueText.text);
					Click(renew.mInstantButton);
					Assert.Equal(450, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal((int)SCSpecialDecorativeObjectStates.eSCSpecialDecorativeObjectStateGenerating, fountain.GetSpecialDecorativeGenerationState());
					Assert.Null(Open<SplDecorativeRenewDialog>(15074));
				}
			});
		}

		// The parking lot, full after an hour away, is collected in its dialog for cash, credited as the collected
		// dialog closes; past its cash limit it gets
		// dirty, and a tap on its board offers the cleaning, which takes its coins and starts the maintenance; a tap on
		// the maintenance board shows the time left, and finishing at once for cash opens the lot again; the player's VIP
		// level gives a share of that cash back.
		[Fact]
		public void ParkingLotIsCollectedCleanedAndMaintained()
		{
			NewProcess(_ =>
			{
				string save = "{'completed_tuts':[10,30,211,213],'u_details':{'level':1,'coins':500,'cash':10,'prk_lot_inf':{'csh':30},'vip_lvl':2,'vip_pts':120,'vip_hs_iap_calc':true,'vip_st':" + Seconds(60) + ",'vip_dur':86400},'terrain_unlock':{'unlocked_terrain':[0,18]},'objects':["
					+ "{'o_id':20006,'entity_id':11004,'o_position':[87,158],'o_state':1,'t_group_id':18,'cur_slot_level':1,'cur_workin_state':1,'col_start_time':" + Seconds(3600) + ",'last_col_time':" + Seconds(3600) + "}]}";
				using (Boot(null, save))
				{
					SCUserParkingLotInfo lot = SCUserDetailsManager.Instance.GetParkingLotInfo();
					TapOn(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(11004).Single());
					SpecialObjectUIScene parking = Open<SpecialObjectUIScene>(SceneHandler.SceneType.SpecialObjectUIScene);
					Assert.Equal("20/20", parking.m_SuppyFillCountText.text);
					Click(parking.m_CollectBtn);
					Click(Open<CollectibleCollectedScene>(SceneHandler.SceneType.CollectibleCollectedScene).m_Close.GetComponent<UnityEngine.UI.Button>(), 300);
					Assert.Equal(30, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal((int)SCParkingLotState.eSCParkingLotStateDirty, lot.GetState());
					Click(parking.m_CloseBtn);

					TapOn(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171).Single(), 60);
					ParkingLotDirtyDialog dirty = Open<ParkingLotDirtyDialog>(40001);
					Assert.Equal("100", dirty.m_PopupCoinAmountText.text);
					Click(dirty.m_PopupButton);
					Assert.Equal(400, SCUserDetailsManager.Instance.GetCoinsCount());
					Assert.Equal((int)SCParkingLotState.eSCParkingLotStateMaintenance, lot.GetState());

					TapOn(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10172).Single(), 60);
					ParkingLotMaintenanceDialog maintenance = Open<ParkingLotMaintenanceDialog>(40002);
					Assert.Equal("59m", maintenance.m_TimeRemainingText.text);
					Assert.Equal("5", maintenance.m_InstantText.text);
					Click(maintenance.m_InstantButton);
					Assert.Equal(25, SCUserDetailsManager.Instance.GetCashCount());
					Assert.Equal((int)SCParkingLotState.eSCParkingLotStateActive, lot.GetState());
					VIPMoneyBackDialog moneyBack = Open<VIPMoneyBackDialog>(SceneHandler.SceneType.VIPMoneyBackDialog);
					Assert.Equal("+1", moneyBack.mMoneyBackValue.text);
					Click(moneyBack.mCloseButton.GetComponent<UnityEngine.UI.Button>(), 300);
					Assert.Equal(26, SCUserDetailsManager.Instance.GetCashCount());
				}
			});
		}

		// A car drives in from the road and parks in the new player's lot.
		[Fact]
		public void CarDrivesInAndParks()
		{
			NewProcess(_ =>
			{
				using (Boot())
				{
					PlayerLoop.Run(300);
					SCVehicle car = (SCVehicle)SCGameObjectManager.Instance.GetGameObjectsOfEntityId(13200).Single();
					Assert.True(car.IsParkOn());
					Assert.Equal(CGeometry.CPointMake(83, 170), car.GetTilePosition());
					SCParkingLotObject parking = (SCParkingLotObject)SCGameObjectManager.Instance.GetGameObjectsOfEntityId(11004).Single();
					Assert.Equal((int)car.GetObjectID(), parking.GetParkingSlot(0).GetVehicleID());
				}
			});
		}

		// A star requirement takes precedence over the level; the threshold level falls back to the unlock level
		// plus 2 a started ten levels; a plot's grid holds its far corner; the construction fences stand on the object layer.
		[Fact]
		public void PlotRulesPickSaleLevelThresholdAndArea()
		{
			SCTerrainPlotConfigManager plots = SCTerrainPlotConfigManager.Instance();
			plots.InitFromJSON(new List<object>
			{
				new Dictionary<string, object> { { "terrain_plot_sub_id", 3L }, { "unlock_at_level", 5L }, { "construction_time", 600L }, { "construction_cost", 40L }, { "grid", "{{0,6},{4,9}}" } },
				new Dictionary<string, object> { { "terrain_plot_sub_id", 4L }, { "unlock_at_level", 12L }, { "unlock_at_star_rating", 3L }, { "threshold_limit", 15L }, { "grid", "{{5,6},{9,9}}" } }
			});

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

		// Traffic is counted per region as objects start and end their paths, and never drops below zero.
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
