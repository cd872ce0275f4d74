using System.Collections.Generic;
using Neuron;
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// Placing and redesigning the restaurant from the start (the HUD's redesign button, touches on the map, the redesign
	// controls) and the message bus that the staff's state machines run on (SCMessageDispatcher).
	public class MapObjectTests
	{
		// A returning player past the first tutorials (the name board's among them) at the level that lets tables move
		// (above 3): the new player's stove, chef, table, chairs and name board, a plant by the table and a tile of a
		// second floor style. The name board's id is of the game's numbering for boards and floors (below the furniture's,
		// from 20001; clear of the map's floor tiles, numbered from 1001 at each start): numbered among the furniture, it
		// would hand the plant's id to the next board, the daily login box that a new day brings.
		const string Game = "{'completed_tuts':[60,211,213,1002],'u_details':{'level':4,'coins':500,'cash':10,'goodies':20},'objects':[" +
			"{'o_id':20001,'entity_id':1001,'o_position':[107,140],'o_state':2,'associated_chef_e_id':6001}," +
			"{'o_id':20002,'entity_id':3101,'o_position':[106,136],'sub_objects':[20003,20004]}," +
			"{'o_id':20003,'entity_id':3201,'o_position':[106,135],'index_of_so':0}," +
			"{'o_id':20004,'entity_id':3201,'o_position':[106,137],'index_of_so':1,'is_object_flipped':1}," +
			"{'o_id':10001,'entity_id':10086,'o_position':[84,137]}," +
			"{'o_id':20006,'entity_id':3150,'o_position':[109,137]}," +
			"{'o_id':20007,'entity_id':3151,'o_position':[110,135],'base_pattern_id':3001,'special_pattern_id':3151}]}";

		static SCGameObject Object(uint inId)
		{
			return SCGameObjectManager.Instance.GetGameObjectFromId(inId);
		}

		static int ObjectAt(int inX, int inY)
		{
			return SCObjectLayerManager.Instance.GetObjectIdForCoordinate(CGeometry.CPointMake(inX, inY), SCGameObjectLayer.eGameObjectLayerObject, (uint)SCGameObjectRegion.eGameObjectRegionAll);
		}

		static UserInterfaceScene Hud()
		{
			return SceneHandler.Instance().mUserInterfaceScene;
		}

		// The touch point of a tile's position on the map (CRenderElement.GetTransformedPoint reversed).
		static CPoint TouchPointOfTile(CPoint inTile)
		{
			SCTileMapScene scene = SCGameObjectManager.Instance.GetTileMapScene();
			CRenderElement element = scene.GetComponent<CRenderElement>();
			CPoint position = scene.GetTileMapInfo().PositionForTileCoord(inTile);
			CRect visible = CSceneManager.Instance().GetVisibleRect();
			float halfWidth = visible.size.width * 0.5f, halfHeight = visible.size.height * 0.5f;
			return CGeometry.CPointMake((position.x - halfWidth + element.GetFrame().origin.x) * element.GetScaleValue().x + halfWidth,
				(position.y - halfHeight + element.GetFrame().origin.y) * element.GetScaleValue().y + halfHeight);
		}

		static SCFloorObject FloorAt(int inX, int inY)
		{
			return (SCFloorObject)Object((uint)SCObjectLayerManager.Instance.GetObjectIdForCoordinate(CGeometry.CPointMake(inX, inY), SCGameObjectLayer.eGameObjectLayerBase, (uint)SCGameObjectRegion.eGameObjectRegionAll));
		}

		// A tap on a floor tile a little off its centre towards the tile behind it, where no tile drawn over it lies.
		static void TapFloor(int inX, int inY)
		{
			CRect rect = FloorAt(inX, inY).GetRenderElementRef().GetTouchRect();
			CPoint tile = TouchPointOfTile(CGeometry.CPointMake(inX, inY)), behind = TouchPointOfTile(CGeometry.CPointMake(inX - 1, inY - 1));
			TapAt(CGeometry.CPointMake(rect.origin.x + rect.size.width / 2 + (behind.x - tile.x) / 4, rect.origin.y + rect.size.height / 2 + (behind.y - tile.y) / 4));
		}

		static CPoint Centre(SCGameObject inObject)
		{
			CRect rect = inObject.GetRenderElementRef().GetTouchRect();
			return CGeometry.CPointMake(rect.origin.x + rect.size.width / 2, rect.origin.y + rect.size.height / 2);
		}

		static void TapAt(CPoint inPoint)
		{
			Touch(CTouchPhase.CTouchPhaseBegan, inPoint);
			Touch(CTouchPhase.CTouchPhaseEnded, inPoint);
			PlayerLoop.Run(10);
		}

		// A touch handed to the game's input entry as UpdateInputEvents hands the engine's one touch: its event counts the
		// one finger down, as GetTouchEvent counts the engine's touches.
		static void Touch(CTouchPhase inPhase, CPoint inPoint)
		{
			List<CTouch> touches = new List<CTouch> { new CTouch { touchPhase = inPhase, tapCount = 1, currentPoint = inPoint, previousPoint = inPoint } };
			CEvent touchEvent = new CEvent { eventType = CEventType.CEventTypeTouches, touchCount = 1 };
			if (inPhase == CTouchPhase.CTouchPhaseBegan) CEventManager.Instance().touchesBegan(touches, touchEvent);
			else if (inPhase == CTouchPhase.CTouchPhaseMoved) CEventManager.Instance().touchesMoved(touches, touchEvent);
			else CEventManager.Instance().touchesEnded(touches, touchEvent);
			PlayerLoop.Run(1);
		}

		// A finger put on the object, moved by as much as its tile is from the tile (inX, inY), and lifted.
		static void Drag(SCGameObject inObject, int inX, int inY)
		{
			CPoint from = TouchPointOfTile(inObject.GetTilePosition()), to = TouchPointOfTile(CGeometry.CPointMake(inX, inY));
			CPoint start = Centre(inObject);
			CPoint end = CGeometry.CPointMake(start.x + to.x - from.x, start.y + to.y - from.y);
			Touch(CTouchPhase.CTouchPhaseBegan, start);
			Touch(CTouchPhase.CTouchPhaseMoved, end);
			Touch(CTouchPhase.CTouchPhaseEnded, end);
			PlayerLoop.Run(10);
		}

		// The redesign button, a tap on the table and a drag to free tiles, the placement's ok and Done: the table and
		// its chairs stand on the new tiles, the old ones are free, and the next boot finds them there.
		[Fact]
		public void RedesignMovesTheTableWithItsChairs()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (Boot(folder, Game))
				{
					Click(Hud().mRedesignBtn, 30);
					Assert.Equal(SCGameObjectManagerStates.ReArrange, SCGameObjectManager.Instance.GetGameObjectManagerStates());
					SCGameObject table = Object(20002);
					Tap(table);
					Assert.Equal(SCGameObjectDesignStates.eSCGameObjectStateRedesigning, table.GetObjectDesignState());
					Drag(table, 108, 137);
					Click(Hud().mRedesignControlOk);
					Click(Hud().mRedesignDone, 30);

					Assert.Equal(SCGameObjectManagerStates.Idle, SCGameObjectManager.Instance.GetGameObjectManagerStates());
					Assert.Equal(CGeometry.CPointMake(108, 137), table.GetTilePosition());
					Assert.Equal(CGeometry.CPointMake(108, 136), Object(20003).GetTilePosition());
					Assert.Equal(CGeometry.CPointMake(108, 138), Object(20004).GetTilePosition());
					Assert.Equal(20002, ObjectAt(108, 137));
					Assert.Equal(0, ObjectAt(106, 136));
					Assert.Equal(0, ObjectAt(106, 135));
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					Assert.Equal(CGeometry.CPointMake(108, 137), Object(20002).GetTilePosition());
					Assert.Equal(CGeometry.CPointMake(108, 136), Object(20003).GetTilePosition());
				}
			}, root);
		}

		// The harmless mistake: the table let go on the plant's tile, or in the kitchen outside the dining region, is
		// refused by the placement's ok and stays picked up; cancel puts it back where it stood.
		[Fact]
		public void TableDroppedOnATakenTileOrOutsideItsRegionGoesBack()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game))
				{
					Click(Hud().mRedesignBtn, 30);
					SCGameObject table = Object(20002);
					Tap(table);
					foreach (CPoint tile in new[] { CGeometry.CPointMake(109, 137), CGeometry.CPointMake(105, 140) })
					{
						Drag(table, (int)tile.x, (int)tile.y);
						Click(Hud().mRedesignControlOk);
						Assert.Equal(SCGameObjectDesignStates.eSCGameObjectStateRedesigning, table.GetObjectDesignState());
						Assert.NotEqual(20002, ObjectAt((int)tile.x, (int)tile.y));
						Click(Hud().mRedesignControlCancel);
						Assert.Equal(CGeometry.CPointMake(106, 136), table.GetTilePosition());
						Assert.Equal(20002, ObjectAt(106, 136));
						Tap(table);
					}
				}
			});
		}

		// The redesign controls turn the picked plant and put it in storage, off the map.
		[Fact]
		public void FlipTurnsAndStoreTakesThePlantOffTheMap()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game))
				{
					Click(Hud().mRedesignBtn, 30);
					SCGameObject plant = Object(20006);
					Tap(plant);
					Click(Hud().mRedesignControlFlip);
					Assert.True(plant.GetIsObjectFlipped());
					Click(Hud().mRedesignControlStore);
					Assert.Equal(1, SCGameStateManager.Instance.GetCountInStock(3150));
					Assert.True(plant.IsMovedToStore());
					Assert.Equal(0, ObjectAt(109, 137));
				}
			});
		}

		// Floors: in redesign a tap on the tile of the second floor style and a tap on another tile, then the
		// placement's ok, move that style to the other tile, which keeps it after Done; the first tile is plain floor again.
		[Fact]
		public void RedesignMovesTheTiledFloorToAnotherTile()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game))
				{
					Click(Hud().mRedesignBtn, 30);
					TapFloor(110, 135);
					TapFloor(108, 135);
					Click(Hud().mRedesignControlOk);
					Click(Hud().mRedesignDone, 30);

					Assert.Equal(3151u, FloorAt(108, 135).GetGameEntityRef().GetEntityID());
					Assert.True(FloorAt(108, 135).GetIsSpecialObject());
					Assert.Equal(3001u, FloorAt(110, 135).GetGameEntityRef().GetEntityID());
					Assert.False(FloorAt(110, 135).GetIsSpecialObject());
				}
			});
		}

		// The name board: a tap opens the rename dialog; a name typed in and cleared leaves its ok refusing; a new
		// name confirmed is the restaurant's and the next boot has it.
		[Fact]
		public void NameBoardRenamesTheRestaurant()
		{
			string root = NewFolder();
			NewProcess(folder =>
			{
				using (Boot(folder, Game))
				{
					string name = SCUserDetailsManager.Instance.GetRestaurantName();
					TapAt(Centre(Object(10001)));
					PlayerLoop.Run(20);
					ChangeRestaurantNameDialog dialog = Open<ChangeRestaurantNameDialog>(SceneHandler.SceneType.ChangeRestaurantNameDialog);
					InputField input = dialog.GetComponentInChildren<InputField>();
					Button ok = dialog.m_ChangeName.m_OkBtn.GetComponent<Button>();
					input.text = "B";
					input.text = "";
					Click(ok);
					Assert.Equal(name, SCUserDetailsManager.Instance.GetRestaurantName());
					Assert.NotNull(Open<ChangeRestaurantNameDialog>(SceneHandler.SceneType.ChangeRestaurantNameDialog));

					input.text = "Bistro";
					Click(ok, 30);
					Assert.Equal("Bistro", SCUserDetailsManager.Instance.GetRestaurantName());
					Assert.Null(Open<ChangeRestaurantNameDialog>(SceneHandler.SceneType.ChangeRestaurantNameDialog));
				}
			}, root);
			NewProcess(folder =>
			{
				using (Boot(folder))
				{
					Assert.Equal("Bistro", SCUserDetailsManager.Instance.GetRestaurantName());
				}
			}, root);
		}

		// The board offer (which the mail box's gift opens) accepted and its placement confirmed puts the new board
		// where the name board stood, in its place.
		[Fact]
		public void BoardOfferPlacesTheNewBoard()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game))
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowRestaurantBoardPlacementScene();
					PlayerLoop.Run(30);
					Click(Open<RestaurantBoardPlacementScene>(SceneHandler.SceneType.RestaurantBoardPlacementScene).mYesButton, 60);
					Click(Hud().mRedesignControlOk, 30);

					List<SCGameObject> boards = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10184);
					Assert.Single(boards);
					Assert.Equal(CGeometry.CPointMake(84, 137), boards[0].GetTilePosition());
					Assert.Empty(SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10086));
				}
			});
		}

		// The chef's messages go through the dispatcher each frame, a delayed one when its time is up; redesign pauses
		// the restaurant, which holds a waiting message until Done, when it arrives after the rest of its delay.
		[Fact]
		public void RedesignHoldsTheChefsWaitingMessage()
		{
			NewProcess(_ =>
			{
				using (Boot(null, Game))
				{
					CloseOfferAndBoosterPack();
					SCGameObject chef = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(6001)[0];
					SCChefState state = (SCChefState)((SCCharacterObject)chef).GetStateMachine().GetCurrentState();
					PlayerLoop.RunUntil(() => state.GetPresentState() == SCChefStateTypes.eSCChefStateIdle, 300);
					Assert.Equal(SCChefStateTypes.eSCChefStateIdle, state.GetPresentState());

					// The stove's call to its chef to cook (a started recipe sends it), here a second ahead.
					SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageChefCook, 20001, chef.GetObjectID(), 1.0);
					PlayerLoop.Run(15);
					Click(Hud().mRedesignBtn, 150);
					Assert.Equal(SCChefStateTypes.eSCChefStateIdle, state.GetPresentState());
					Click(Hud().mRedesignDone, 10);
					Assert.Equal(SCChefStateTypes.eSCChefStateIdle, state.GetPresentState());
					PlayerLoop.Run(10);
					Assert.NotEqual(SCChefStateTypes.eSCChefStateIdle, state.GetPresentState());
				}
			});
		}
	}
}
