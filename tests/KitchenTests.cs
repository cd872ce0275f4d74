using System;
using System.Collections.Generic;
using Neuron;
using StarChef;
using UnityEngine;
using Xunit;
using static Tests.Shared;

namespace Tests
{
	// The kitchen: cooking in a station's slots (J10), tables, orders and diners (J11), and the staff's message-driven
	// state machines with their task queues (J12). Entities come in through SCGameEntityManager.InitFromJSON, as the
	// game loads virtual_items; objects are registered with SCGameObjectManager as the map loader does.
	public class KitchenTests : IDisposable
	{
		static readonly List<SCGameObject> sPlaced = new List<SCGameObject>();

		// The objects a test placed leave the map again, so other tests see none of them.
		public void Dispose()
		{
			foreach (SCGameObject placed in sPlaced)
			{
				SCGameObjectManager.Instance.UnregisterGameObject(placed);
			}
			sPlaced.Clear();
		}

		static Dictionary<string, object> Recipe(long inId, long inBuildTime, params object[] inItems)
		{
			return D("id", inId, "sub_type", 1L, "name", "R" + inId, "build_time", inBuildTime, "unlock_at_level", 1L, "associated_items", L(inItems));
		}

		// A stove (slot 0 open from level 1, serving 1 to 3; slot 1 from level 9), the desirable list, a table with its
		// waiter spot, a chair, a diner, a waiter, and whatever the test adds.
		static void LoadWorld(params object[] inExtraEntities)
		{
			PlayerLoop.Reset();
			List<object> entities = L(
				D("id", 1001L, "sub_type", 1L, "name", "Stove", "slot_info", L(
					D("initial_capacity", 1L, "max_capacity", 3L, "unlock_level", 1L, "time_reduction_percent", 20L, "cook_time_percent", 10L),
					D("initial_capacity", 1L, "unlock_level", 9L))),
				D("id", 1021L, "sub_type", 5L),
				D("id", 3001L, "sub_type", 1L, "character_pos", "{1,0}"),
				D("id", 3002L, "sub_type", 6L),
				D("id", 6001L, "sub_type", 5L),
				D("id", 8001L, "sub_type", 1L));
			entities.AddRange(inExtraEntities);
			SCGameEntityManager.Instance.InitFromJSON(entities);
			SCGameVariablesConfigManager.Instance().InitFromJSON(D("recently_cooked_recipe_level_selection_percent", 25L));
			SCGameLevelConfigManager.Instance().InitFromJSON(L(D("level_number", 1L, "goal_xp", 100L, "min_orders", 4L, "max_coins_for_orders", 100L)));
			SCUserDetailsManager.Instance.DeleteInstance();
			SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
			SCTutorialManager.Instance().SetIsTutorialActive(false);
			SCGameStateManager.Instance.DeleteInstance();
			SCOrderManager.Instance.DeleteInstance();
			SCRestaurentManager.Instance.DeleteInstance();
			SCWaiterManager.Instance.DeleteInstance();
			SCMessageDispatcher.Instance().ClearMessageDispatcherQueue();
			if (SCUnityCharacterLoader.Instance == null)
			{
				Player.Program.SceneObject<SCUnityCharacterLoader>("CharacterLoader", loader => loader.mCharactersGO = new List<GameObject> { new GameObject() });
			}
		}

		static T Place<T>(T inObject) where T : SCGameObject
		{
			SCGameObjectManager.Instance.RegisterGameObject(inObject);
			sPlaced.Add(inObject);
			return inObject;
		}

		static SCGameObject Table(params uint[] inDiners)
		{
			SCGameObject table = Place(new SCGameObject(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3001, Element()));
			table.SetTilePosition(CGeometry.CPointMake(10, 10));
			SCRestaurentManager.Instance.RegisterTable(table.GetObjectID());
			foreach (uint diner in inDiners)
			{
				table.AddCustomerToArea(diner);
			}
			return table;
		}

		static SCCharacterObject Character(SCGameEntityTypes inType, uint inEntityId, SCState inState)
		{
			SCCharacterObject character = Place(new SCCharacterObject(inType, inEntityId, Element()));
			SCStateMachine machine = new SCStateMachine();
			machine.SetCurrentState(inState);
			character.SetStateMachine(machine);
			return character;
		}

		static SCCharacterObject Diner(SCGameObject inTable)
		{
			SCCharacterObject diner = Character(SCGameEntityTypes.eSCGameEntityTypeCustomer, 8001, new SCCustomerState());
			SCGameObject chair = Place(new SCGameObject(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3002, Element()));
			diner.SetTableID(inTable.GetObjectID());
			diner.SetChairID(chair.GetObjectID());
			inTable.AddCustomerToArea(diner.GetObjectID());
			return diner;
		}

		static SCCustomerStateTypes StateOf(SCCharacterObject inDiner)
		{
			return ((SCCustomerState)inDiner.GetStateMachine().GetCurrentState()).GetCustomerStateType();
		}

		// Two frames of the message bus, the second after the given seconds: what was sent before arrives once its delay
		// has passed.
		static void Deliver(float inSeconds = 0)
		{
			SCMessageDispatcher.Instance().DispatchDelayedMessages(0);
			SCMessageDispatcher.Instance().DispatchDelayedMessages(inSeconds);
		}

		static SCCookingStationObject Stove()
		{
			SCCookingStationObject stove = Place(new SCCookingStationObject(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1001, Element()));
			stove.SetObjectState(SCGameObjectStates.eSCGameObjectStateTwo);
			return stove;
		}

		// Time passes for a cooking slot: its start lies that many seconds further back.
		static void Wait(SCSlotCookInfo inSlot, double inSeconds)
		{
			inSlot.mCookStartTime -= inSeconds;
		}

		[Fact]
		public void RecipeCooksInItsSlotUntilReadyToCollect()
		{
			LoadWorld(Recipe(7001, 60));
			SCCookingStationObject stove = Stove();
			SCSlotCookInfo slot = stove.GetSlotCookInfos()[0];

			stove.SetSelectedItemToCook(0, 7001, 1);
			stove.Update(0);
			Assert.Equal(SCCookStates.eSCCookStateStarted, slot.mCookState);
			Assert.Equal(60u, slot.mTotalCookTime);
			Assert.True(stove.IsCooking());

			Wait(slot, 35);
			stove.Update(0);
			Assert.Equal(SCCookStates.eSCCookStateHalfDone, slot.mCookState);
			Assert.False(stove.HasRecipeToCollect());

			Wait(slot, 30);
			stove.Update(0);
			Assert.Equal(SCCookStates.eSCCookStateComplete, slot.mCookState);
			Assert.True(stove.HasRecipeToCollect());
			Assert.False(stove.GetSlotCookInfos()[1].mIsUnlocked);
		}

		[Fact]
		public void ServingsShortenEachDishAndSpeedupFinishesTheCook()
		{
			LoadWorld(Recipe(7001, 60));
			SCCookingStationObject stove = Stove();
			SCSlotCookInfo slot = stove.GetSlotCookInfos()[0];

			// 3 x 60 = 180, less 20% for cooking in parallel (144), times 0.9^(3 - 1) for the servings above the first: 117.
			stove.SetSelectedItemToCook(0, 7001, 3);
			Assert.Equal(117u, slot.mTotalCookTime);

			stove.SpeedupCookForSlot(0);
			double now = SCGameTimeManager.Instance().GetCurrentTime();
			Assert.True((int)(slot.mTotalCookTime - (now - slot.mCookStartTime)) <= 0);

			// A busy slot keeps its running cook.
			stove.SetSelectedItemToCook(0, 7001, 1);
			Assert.Equal(117u, slot.mTotalCookTime);
		}

		[Fact]
		public void TableOrderIsReadyWhenItsDishesAreCooked()
		{
			LoadWorld(Recipe(7001, 60));
			SCGameStateManager.Instance.LoadStates(D("cooked_already", L(7001L)));
			SCGameObject table = Table(99);

			SCOrder order = SCOrderManager.Instance.GenerateOrderForTable(table.GetObjectID());
			SCOrderManager.Instance.AddOrderToPendingList(order);
			List<SCDeliverableItem> dishes = order.GetOrderDetails();
			Assert.Single(dishes);
			Assert.Equal(7001u, dishes[0].mRecipeID);
			Assert.False(SCOrderManager.Instance.IsOrderReady(0));

			SCGameStateManager.Instance.AddCookedRecipe(7001, (int)dishes[0].mCount);
			Assert.True(SCOrderManager.Instance.IsOrderReady(0));

			Assert.True(SCOrderManager.Instance.RemoveOrderOfTable(table.GetObjectID()));
			Assert.Empty(SCOrderManager.Instance.GetPendingOrders());
			Assert.Equal(0, SCOrderManager.Instance.AlreadyOrderedCount(7001, true));
			Assert.Equal(1, SCOrderManager.Instance.AlreadyOrderedCount(7001));
		}

		[Fact]
		public void PendingOrdersComeBackAfterASave()
		{
			LoadWorld(Recipe(7001, 60), Recipe(7002, 45));
			SCGameObject table = Table(99);
			SCOrder order = new SCOrder(table.GetObjectID());
			SCDeliverableItem dish = new SCDeliverableItem();
			dish.mRecipeID = 7002;
			dish.mCount = 2;
			order.AddToOrderList(dish);
			order.SetXpPoints(12);
			order.SetCoinPoints(30);
			SCOrderManager.Instance.AddOrderToPendingList(order);
			Dictionary<string, object> saved = new Dictionary<string, object>();
			SCOrderManager.Instance.SaveOrdersInfoToJSONWriter(saved, false, 1);

			SCOrderManager.Instance.DeleteInstance();
			SCOrderManager.Instance.LoadSavedOrdersInfo((Dictionary<string, object>)SCUtilities.Deserialize(SCUtilities.Serialize(saved)));

			SCOrder loaded = SCOrderManager.Instance.GetPendingOrders()[0];
			Assert.Equal(table.GetObjectID(), loaded.GetAreaID());
			Assert.Equal(7002u, loaded.GetOrderDetails()[0].mRecipeID);
			Assert.Equal(2u, loaded.GetOrderDetails()[0].mCount);
			Assert.Equal(12, loaded.GetXpPoints());
			Assert.Equal(30, loaded.GetCoinPoints());
			Assert.Equal(45, loaded.GetMaxCookTime());
		}

		[Fact]
		public void OrderKeepsToItsTimeClass()
		{
			LoadWorld(Recipe(7001, 20), Recipe(7002, 90));
			SCGameVariablesConfigManager.Instance().InitFromJSON(D("recently_cooked_recipe_level_selection_percent", 25L, "order_selection_class", L(30L, 60L)));
			SCGameStateManager.Instance.LoadStates(D("cooked_already", L(7001L, 7002L)));
			SCGameObject table = Table(99);

			// No cooked recipe lies between 30 and 60 seconds, so the order falls to the class below 30 seconds.
			SCOrder order = SCOrderManager.Instance.GenerateOrderForTable(table.GetObjectID());

			Assert.Equal(new uint[] { 7001 }, order.GetOrderDetails().ConvertAll(d => d.mRecipeID).ToArray());
			Assert.Equal(20, order.GetTotalCookTime());
		}

		[Fact]
		public void CropAlreadyOrderedElsewhereIsNotOrderedAgain()
		{
			// 7001 needs a harvested vegetable (farm sub type 5) that the other table's order already takes.
			LoadWorld(Recipe(7001, 60, D("id", 4001L, "count", 1L)), Recipe(7002, 60, D("id", 5001L, "count", 1L)),
				D("id", 4001L, "sub_type", 5L), D("id", 5001L, "sub_type", 1L));
			SCGameStateManager.Instance.LoadStates(D("cooked_already", L(7001L, 7002L)));
			SCOrder other = new SCOrder(Table(98).GetObjectID());
			foreach (uint recipe in new uint[] { 7001, 7002 })
			{
				SCDeliverableItem dish = new SCDeliverableItem();
				dish.mRecipeID = recipe;
				dish.mCount = 1;
				other.AddToOrderList(dish);
			}
			SCOrderManager.Instance.AddOrderToPendingList(other);

			SCOrder order = SCOrderManager.Instance.GenerateOrderForTable(Table(99).GetObjectID());

			Assert.Equal(new uint[] { 7002 }, order.GetOrderDetails().ConvertAll(d => d.mRecipeID).ToArray());
		}

		[Fact]
		public void NewGuestsGetOnlyAFreeCleanTable()
		{
			LoadWorld();
			SCGameObject reserved = Table();
			SCGameObject dirty = Table();
			SCGameObject free = Table();
			reserved.ReserveForCustomer();
			dirty.SetContainsUncleanDishes(true);

			Assert.Equal(free.GetObjectID(), SCRestaurentManager.Instance.GetFreeTableID());
			free.ReserveForCustomer();
			Assert.Equal(0u, SCRestaurentManager.Instance.GetFreeTableID());
			Assert.Equal(3, SCRestaurentManager.Instance.GetRegisteredRestaurantTables());
		}

		[Fact]
		public void DinerWaitsEatsAndIsHappy()
		{
			LoadWorld();
			SCCharacterObject diner = Diner(Table());

			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageOrderReceived, 1, diner.GetObjectID(), 0);
			Deliver();
			Assert.Equal(SCCustomerStateTypes.eSCWaitingForFood, StateOf(diner));

			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageOrderServed, 1, diner.GetObjectID(), 0);
			Deliver();
			Assert.Equal(SCCustomerStateTypes.eSCEatingFood, StateOf(diner));
			Deliver(9);
			Assert.Equal(SCCustomerStateTypes.eSCEatingFood, StateOf(diner));
			Deliver(1);
			Assert.Equal(SCCustomerStateTypes.eSCHappyAfterEating, StateOf(diner));
		}

		[Fact]
		public void WaiterWalksToTheTableAndTakesTheOrder()
		{
			LoadWorld();
			SCGameObject table = Table();
			SCCharacterObject diner = Diner(table);
			SCCharacterObject waiter = Character(SCGameEntityTypes.eSCGameEntityTypeActor, 6001, new SCWaiterState());
			waiter.SetTilePosition(CGeometry.CPointMake(11, 10));
			SCWaiterState state = (SCWaiterState)waiter.GetStateMachine().GetCurrentState();

			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageAttendTable, table.GetObjectID(), waiter.GetObjectID(), 0);
			Deliver();
			Assert.Equal(2u, state.GetTaskCount());
			waiter.Update(0);
			waiter.Update(0);
			Assert.Equal(1u, state.GetTaskCount());
			Assert.IsType<SCCollectOrderTask>(state.GetTasks()[0]);

			Deliver(1.7f);
			Deliver();
			Deliver();
			Assert.True(state.HasAttentedTable((int)table.GetObjectID()));
			Assert.Equal(table.GetObjectID(), state.GetAttendingTableID());
			Assert.Equal(SCCustomerStateTypes.eSCWaitingForFood, StateOf(diner));
		}
	}
}
