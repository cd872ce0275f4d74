/*
 * Holds a waiter's message-driven state machine. OnMessage sets mWaiterID, mAttendingTableID and
 * mPresentState from each table message. It then queues the work: a move task followed by an
 * SCCollectOrderTask, SCServeTableTask or SCCollectDishesTask. Move tasks end in
 * WaiterReachedOrderWheel, WaiterReachedDishCleaningPlace or WaiterReachedDefaultPos, which chain
 * into the next walk or return the waiter to idle. Tables whose orders were taken collect in
 * mAttendedTables until the waiter reaches the order wheel. SaveState hides the waiter, and
 * RestoreState uses mPresentState to replay an interrupted errand with the waiter placed at that
 * step's destination.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using Neuron;
using UnityEngine;

namespace StarChef {
	public class SCWaiterState : SCState {
		/// <summary>
		/// Overwritten from the receiver ID of each handled message, so it always names the waiter
		/// the latest message targeted; 0 until then.
		/// </summary>
		protected uint mWaiterID;
		/// <summary>
		/// Taken from the sender ID of each table message; every non-None branch of RestoreState
		/// looks this table up again.
		/// </summary>
		protected uint mAttendingTableID;
		/// <summary>
		/// Step of the current errand. RestoreState branches on it, and the attend, serve and
		/// done-eating handlers drop queued tasks only when it is GoingToIdealPosition.
		/// </summary>
		protected SCWaiterStateTypes mPresentState;
		/// <summary>
		/// Tables whose orders were taken but not yet turned into UI orders. Entries are appended
		/// without a duplicate check and emptied only by WaiterReachedOrderWheel.
		/// </summary>
		protected List<uint> mAttendedTables;

		public SCWaiterState(): base () {
			mAttendedTables = new List<uint>();
			mAttendingTableID = 0;
			mWaiterID = 0;
			mPresentState = SCWaiterStateTypes.eSCWaiterStateNone;
		}

		/// <summary>
		/// The argument is the waiter's object ID; no table is attended yet.
		/// </summary>
		public SCWaiterState(uint inWaiterID): base () {
			mAttendedTables = new List<uint>();
			mAttendingTableID = 0;
			mWaiterID = inWaiterID;
			mPresentState = SCWaiterStateTypes.eSCWaiterStateNone;
		}

		public uint  GetAttendingTableID() {
			return mAttendingTableID;
		}    

		public override void Exit() {
		} 

		/// <summary>
		/// Order of handling: the tutorial handler, then the head queued task, then this state's
		/// branches, then base. The branches are separate ifs, but each tests a different message
		/// ID, so at most one runs.
		/// </summary>
		public override bool OnMessage( SCMessage inMsg ) {
			// A true result from the tutorial callback swallows the message before the task queue
			// or this state sees it.
			if((SCTutorialManager.Instance().GetTutorialHandler().WaiterOnMessageCallback(inMsg) == true)) {
				return true;
			}
			bool retValue = false;
			
			// Only the head task is asked. For example, SCCollectDishesTask returns true for pause
			// and resume, so those messages never reach the branches below.
			if (mTaskQ.Count > 0) {
				retValue = mTaskQ[0].HandleMessage(inMsg);
			}
			
			if (false == retValue) {

				// Read once here and used by the speed rules of every branch below.
				uint tutorialLevel = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				uint currentLevel =	SCUserDetailsManager.Instance.GetCurrentLevelNumber();


	
				// For this message the sender is the table and the receiver is the waiter.
				if(inMsg.GetId() == SCMessagesID.eSCMessageAttendTable){

					// In tutorial 3 no walk to the table and no SCCollectOrderTask are queued.
					// Plates, customer orders and the order-wheel decision are all handled right
					// here.
					if(tutorialLevel == 3) {
						SCCharacterObject charObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
						SCGameObject tableObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetSenderId());

						mWaiterID = inMsg.GetReceiverId();
						mAttendingTableID = inMsg.GetSenderId();

						// Only a walk back home is cancelled. If the waiter is busy with another
						// errand, any new tasks queue behind it.
						if(mPresentState == SCWaiterStateTypes.eSCWaiterGoingToIdealPosition) {
							RemoveTasks();
						}


						mPresentState = SCWaiterStateTypes.eSCWaiterGoingToAttendTable;





						tableObj.ShowMenusOnTable(false);
						List<uint> customerPersonIDsToDisplay = tableObj.GetCustomersInArea();



						// One plate per customer index; with 3 customers in the area, plates 0, 1
						// and 2 are shown.
						for(int index = 0; index < customerPersonIDsToDisplay.Count; index++){
							tableObj.ShowPlateAtIndex((uint)index,true);
						}


						SCWaiterManager.Instance.RemoveWaiterAsFree(inMsg.GetReceiverId());

						
						// The customer list is fetched again on each pass. Each customer receives
						// OrderReceived from the waiter.
						for(int index = 0; index < tableObj.GetCustomersInArea().Count; index++){
							
							SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageOrderReceived,
							                                               charObj.GetObjectID(),
							                                               tableObj.GetCustomersInArea()[index],
							                                               0, null, false);
						}

				
						mWaiterID = inMsg.GetReceiverId();
						mAttendingTableID = inMsg.GetSenderId();

						mAttendedTables.Add(mAttendingTableID);
						

						// The waiter heads for the order wheel only when no table is waiting to be
						// attended. Otherwise nothing is queued here, and the table stays in
						// mAttendedTables until a later trip.
						if(false == SCWaiterManager.Instance.AreThereTablesToAttend()) {

							
							mPresentState = SCWaiterStateTypes.eSCWaiterGoingToOrderWheel;
							
							SCGameEntity charGameEntity = charObj.GetGameEntityRef();
							// Speed rule used throughout: the entity's speed, or
							// SC_WAITER_WALK_SPEED if it is 0. This is replaced by the level-4
							// speed under tutorial schema type 2 below level 5, then by the high
							// speed in tutorial 40 or 171. The later rule wins: schema 2, level 3,
							// tutorial 40 gives the high speed.
							int charMoveSpeed = charGameEntity.GetMoveSpeed();
							if(charMoveSpeed == 0) {
								charMoveSpeed = SCDefaults.SC_WAITER_WALK_SPEED;
							}

							if(SCUtilities.IsTutorialSchemaType2()) {
								if (currentLevel < 5) {
									charMoveSpeed =  SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
								}
							} 

							if(tutorialLevel == 40 || tutorialLevel == 171){
								charMoveSpeed = SCDefaults.SC_CUSTOMER_WALK_SPEED_HIGH;
							}
							
							// Used only if no order wheel object of the needed subtype exists.
							CPoint orPosition = SCDefaults.SC_OR_WHEEL_POSITION;

							SCUtilityItem objUtilityItem = (SCUtilityItem)tableObj.GetGameEntityRef();
							
							List<SCGameObject> objOrWheelArray;
							
							// Garden tables send the waiter to the garden order wheel, and all
							// other tables to the ordinary one.
							if (objUtilityItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)
							{
								objOrWheelArray = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint) SCApplianceSubTypes.eSCApplianceGardenOrderWheel, false);
							}
							else
							{
								objOrWheelArray = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint) SCApplianceSubTypes.eSCApplianceOrderWheel, false);
							}
							
							SCGameObject orderWheelObj = null;
							if (objOrWheelArray.Count> 0)
							{
								// When several wheels exist, the first one returned is used.
								orderWheelObj  = objOrWheelArray[0];
							}
							
							if(orderWheelObj != null){
								orPosition = orderWheelObj.GetTilePosition();
								// The waiter stands one tile further on both axes; a wheel at
								// (10,4) gives (11,5).
								orPosition.x = orPosition.x + 1;
								orPosition.y = orPosition.y + 1;
							}

							SCMoveTask charMoveTask = new SCMoveTask(charObj, orPosition, charMoveSpeed, true);
							// On arrival, WaiterReachedOrderWheel turns mAttendedTables into UI
							// orders.
							charMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(WaiterReachedOrderWheel));
							QueueTask(charMoveTask);
							


						}

						// Addressed to the table itself as both sender and receiver.
						SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageUpdateCustomersEcpressions,mAttendingTableID,
						                                               mAttendingTableID,
						                                               3,null, false);

					}else{
						// Normal attend flow: walk to the table's character spot, then run
						// SCCollectOrderTask. The queue runs them in that order.
						SCCharacterObject charObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
						SCGameObject tableObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetSenderId());

						mWaiterID = inMsg.GetReceiverId();
						mAttendingTableID = inMsg.GetSenderId();

						if(mPresentState == SCWaiterStateTypes.eSCWaiterGoingToIdealPosition) {
							RemoveTasks();
						}


						mPresentState = SCWaiterStateTypes.eSCWaiterGoingToAttendTable;
						

						SCGameEntity charGameEntity = charObj.GetGameEntityRef();
						int charMoveSpeed = charGameEntity.GetMoveSpeed();
						if(charMoveSpeed == 0) {
							charMoveSpeed = SCDefaults.SC_WAITER_WALK_SPEED;
						}


						if(SCUtilities.IsTutorialSchemaType2()) {
							if (currentLevel < 5) {
								charMoveSpeed =  SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
							}
						} 

						if(tutorialLevel == 40 || tutorialLevel == 171){
							charMoveSpeed = SCDefaults.SC_CUSTOMER_WALK_SPEED_HIGH;
						}

						SCUtilityItem objUtilityItem = (SCUtilityItem)tableObj.GetGameEntityRef();

						// The waiter's spot is the table's tile position plus the item's character
						// offset. The serve, done-eating and restore paths use the same spot.
						CPoint orPosition = SCUtilities.AddCPoints (tableObj.GetTilePosition(), objUtilityItem.GetCharacterPositionOffset());

						SCMoveTask charMoveTask = new SCMoveTask(charObj, orPosition, charMoveSpeed, true);
						QueueTask(charMoveTask);

						SCCollectOrderTask orderTask = new SCCollectOrderTask(mWaiterID,mAttendingTableID);
						QueueTask(orderTask);
						
						
						SCWaiterManager.Instance.RemoveWaiterAsFree(inMsg.GetReceiverId());
						retValue = true;


					}
					
					retValue = true;
				}
				
				// Sender is the table and receiver the waiter. The table's customers get
				// OrderReceived, the table is recorded, and then either the order-wheel walk is
				// queued or the manager sends the waiter to another table.
				if(inMsg.GetId() == SCMessagesID.eSCMessageOrderReceived){
					
					SCGameObject waiObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					SCGameObject tableObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetSenderId());

					for(int index = 0; index < tableObj.GetCustomersInArea().Count; index++){

						SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageOrderReceived,
						                                               waiObj.GetObjectID(),
						                                               tableObj.GetCustomersInArea()[index],
						                                               0, null, false);
					}


					mWaiterID = inMsg.GetReceiverId();
					mAttendingTableID = inMsg.GetSenderId();
					
					// The table is recorded here so WaiterReachedOrderWheel or SavePendingOrders
					// can later create its order.
					mAttendedTables.Add(mAttendingTableID);
					
					// Same decision as in the tutorial-3 attend path: the waiter goes to the wheel
					// only once no table is left to attend.
					if(false == SCWaiterManager.Instance.AreThereTablesToAttend()) {
						
						mPresentState = SCWaiterStateTypes.eSCWaiterGoingToOrderWheel;
						
						SCGameEntity waiGameEntity = waiObj.GetGameEntityRef();
						int waiMoveSpeed = waiGameEntity.GetMoveSpeed();
						if(waiMoveSpeed == 0) {
							waiMoveSpeed = SCDefaults.SC_WAITER_WALK_SPEED;
						}

						if(SCUtilities.IsTutorialSchemaType2()) {
							if (currentLevel < 5) {
								waiMoveSpeed =  SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
							}
						} 

						if(tutorialLevel == 40 || tutorialLevel == 171){
							waiMoveSpeed = SCDefaults.SC_CUSTOMER_WALK_SPEED_HIGH;
						}

						CPoint orPosition = SCDefaults.SC_OR_WHEEL_POSITION;

						SCUtilityItem objUtilityItem = (SCUtilityItem)tableObj.GetGameEntityRef();

						List<SCGameObject> objOrWheelArray;

						if (objUtilityItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)
						{
							objOrWheelArray = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint) SCApplianceSubTypes.eSCApplianceGardenOrderWheel, false);
						}
						else
						{
							objOrWheelArray = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint) SCApplianceSubTypes.eSCApplianceOrderWheel, false);
						}

						SCGameObject orderWheelObj = null;
						if (objOrWheelArray.Count> 0)
						{
							orderWheelObj  = objOrWheelArray[0];
						}

						if(orderWheelObj != null){
							orPosition = orderWheelObj.GetTilePosition();
							orPosition.x = orPosition.x + 1;
							orPosition.y = orPosition.y + 1;
						}

						SCMoveTask waiMoveTask = new SCMoveTask((SCCharacterObject)waiObj, orPosition, waiMoveSpeed, true);
						waiMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(WaiterReachedOrderWheel));
						QueueTask(waiMoveTask);

					}else{
						//If waiter has to attend tables, make them continue to do so
						SCWaiterManager.Instance.MakeWaiterAttendTable(mWaiterID);
					}

					SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageUpdateCustomersEcpressions,mAttendingTableID,
					                                               mAttendingTableID,
					                                               3,null, false);

					

					retValue = true;
				}

				// Queue order is a walk to the table carrying a tray, then SCServeTableTask.
				// Garden tables add an earlier walk to SC_GARDEN_STORAGE_POSITION. Only the
				// default and schema-2 speed rules apply here.
				if (inMsg.GetId() == SCMessagesID.eSCMessageServeTable) {
					SCGameObject waiObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					SCGameObject tableObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetSenderId());
					SCUtilityItem tableUtilityItem = (SCUtilityItem) tableObj.GetGameEntityRef();

					mWaiterID = inMsg.GetReceiverId();
					mAttendingTableID = inMsg.GetSenderId();

					if(mPresentState == SCWaiterStateTypes.eSCWaiterGoingToIdealPosition) {
						RemoveTasks();
					}

					mPresentState = SCWaiterStateTypes.eSCWaiterGoingToServeTable;

					CPoint waiPosition = SCUtilities.AddCPoints (tableObj.GetTilePosition(), tableUtilityItem.GetCharacterPositionOffset());

					SCGameEntity waiGameEntity = waiObj.GetGameEntityRef();
					int waiMoveSpeed = waiGameEntity.GetMoveSpeed();
					if (waiMoveSpeed == 0) {
						waiMoveSpeed = SCDefaults.SC_WAITER_WALK_SPEED;
					}

					if(SCUtilities.IsTutorialSchemaType2()) {
						if (currentLevel < 5) {
							waiMoveSpeed =  SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
						}
					} 

					if(tableUtilityItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)
					{
						CPoint gardenStoragePosition =  SCDefaults.SC_GARDEN_STORAGE_POSITION;
						SCMoveTask waiMoveTask2 = new SCMoveTask((SCCharacterObject)waiObj, gardenStoragePosition, waiMoveSpeed, true);
						QueueTask(waiMoveTask2);
					}


					// This move is built before the garden detour is queued but is queued after
					// it, so the storage walk runs first.
					SCMoveTask waiMoveTask = new SCMoveTask((SCCharacterObject)waiObj, waiPosition, waiMoveSpeed, true);		
					SCExpressionChangeInfo changeExpInfo = new SCExpressionChangeInfo();
					changeExpInfo.mNextExpression = "walk_tray";
					changeExpInfo.mShoulClear = false;
					// Walks with the tray image food_tray_02 swapped for food_tray_01; the
					// dish-return walk uses the reverse swap.
					changeExpInfo.mImageChanges.Add("food_tray_02", "food_tray_01");
					waiMoveTask.SetWalkExpressionName(changeExpInfo);
					QueueTask(waiMoveTask);

					SCServeTableTask serveTableTask = new SCServeTableTask(waiObj.GetObjectID(), tableObj.GetObjectID());
					QueueTask(serveTableTask);

					SCWaiterManager.Instance.RemoveWaiterAsFree(inMsg.GetReceiverId());
					retValue = true;

					
				}

				// Credits academy bonus XP for this table and waiter, then sends the waiter home.
				// In tutorial 7 the waiter instead stays put with state None. The waiter is
				// registered in both cases.
				if (inMsg.GetId() == SCMessagesID.eSCMessageOrderServed) {

					SCGameObject waigGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());

					mWaiterID = inMsg.GetReceiverId();
					mAttendingTableID = inMsg.GetSenderId();

					SCAcademyManager.Instance().CalculateBonusXpForTableWithWaiter(mAttendingTableID, mWaiterID);

					if(tutorialLevel == 7) {
						mPresentState = SCWaiterStateTypes.eSCWaiterStateNone;
					}
					else {

						mPresentState = SCWaiterStateTypes.eSCWaiterGoingToIdealPosition;

						SCGameEntity waiGameEntity = waigGameObject.GetGameEntityRef();
						int waiMoveSpeed = waiGameEntity.GetMoveSpeed();
						if(waiMoveSpeed == 0) {
							waiMoveSpeed = SCDefaults.SC_WAITER_WALK_SPEED;
						}

						if(SCUtilities.IsTutorialSchemaType2()) {
							if (currentLevel < 5) {
								waiMoveSpeed =  SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
							}
						}

						// Arrival runs WaiterReachedDefaultPos, which resets the waiter to idle.
						SCMoveTask waiMoveTask = new SCMoveTask((SCCharacterObject)waigGameObject, SCWaiterManager.Instance.GetWaiterDefaultPosition(mWaiterID), waiMoveSpeed, true);
						waiMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(WaiterReachedDefaultPos));
						QueueTask(waiMoveTask);
					}

					SCWaiterManager.Instance.RegisterAsWaiter(mWaiterID);


					retValue = true;
				}

				if (inMsg.GetId() == SCMessagesID.eSCMessageDoneEating) {
					//Take waiter to the table and initiate the process of cleaning the table
					if(mPresentState == SCWaiterStateTypes.eSCWaiterGoingToIdealPosition) {
						RemoveTasks();
					}

					mPresentState = SCWaiterStateTypes.eSCWaiterGoingToCollectDishes;

					SCCharacterObject charObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					SCGameObject tableObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetSenderId());

					mWaiterID = inMsg.GetReceiverId();
					mAttendingTableID = inMsg.GetSenderId();

					SCGameEntity charGameEntity = charObj.GetGameEntityRef();

					int charMoveSpeed = charGameEntity.GetMoveSpeed();
					if(charMoveSpeed == 0) {
						charMoveSpeed = SCDefaults.SC_WAITER_WALK_SPEED;
					}

					if(SCUtilities.IsTutorialSchemaType2()) {
						if (currentLevel < 5) {
							charMoveSpeed =  SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
						}
					} 

					SCUtilityItem objUtilityItem = (SCUtilityItem)tableObj.GetGameEntityRef();

					CPoint orPosition = SCUtilities.AddCPoints (tableObj.GetTilePosition(), objUtilityItem.GetCharacterPositionOffset());

					SCMoveTask charMoveTask = new SCMoveTask(charObj, orPosition, charMoveSpeed, true);
					QueueTask(charMoveTask);

					// This task's Activate dispatches WaiterDoneCleaningTable, which the task lets
					// through to the branch below.
					SCCollectDishesTask collectDishesTask = new SCCollectDishesTask(mWaiterID,mAttendingTableID);
					QueueTask(collectDishesTask);


					SCWaiterManager.Instance.RemoveWaiterAsFree(inMsg.GetReceiverId());
					retValue = true;
				}
				
				// The table is marked free of unclean dishes. The waiter then carries them to the
				// garden or regular dishes position, ending in WaiterReachedDishCleaningPlace.
				if (inMsg.GetId() == SCMessagesID.eSCMessageWaiterDoneCleaningTable) {

					mPresentState = SCWaiterStateTypes.eSCWaiterGoingToPlaceDishes;

					mWaiterID = inMsg.GetReceiverId();
					mAttendingTableID = inMsg.GetSenderId();

					SCCharacterObject charObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mWaiterID);
					SCGameObject tableObj = SCGameObjectManager.Instance.GetGameObjectFromId(mAttendingTableID);

					tableObj.SetContainsUncleanDishes(false);

					SCGameEntity charGameEntity = charObj.GetGameEntityRef();
					int charMoveSpeed = charGameEntity.GetMoveSpeed();
					if (charMoveSpeed == 0) {
						charMoveSpeed = SCDefaults.SC_WAITER_WALK_SPEED;
					}

					if(SCUtilities.IsTutorialSchemaType2()) {
						if (currentLevel < 5) {
							charMoveSpeed =  SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
						}
					} 

					
					CPoint dishesPosition;
					
					SCUtilityItem objUtilityItem = (SCUtilityItem)tableObj.GetGameEntityRef();
					
					// The table's subtype decides the drop point: garden tables use
					// SC_GARDEN_DISHES_POSITION.
					if (objUtilityItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)
					{
						dishesPosition = SCDefaults.SC_GARDEN_DISHES_POSITION;
					}
					else
					{
						dishesPosition = SCDefaults.SC_DISHES_POSITION;
					}

					SCMoveTask charMoveTask = new SCMoveTask(charObj, dishesPosition , charMoveSpeed, true);
					SCExpressionChangeInfo changeExpInfo = new SCExpressionChangeInfo();
					changeExpInfo.mNextExpression = "walk_tray";
					changeExpInfo.mShoulClear = false;
					changeExpInfo.mImageChanges.Add("food_tray_01", "food_tray_02");
					charMoveTask.SetWalkExpressionName(changeExpInfo);
					charMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(WaiterReachedDishCleaningPlace));

					QueueTask(charMoveTask);
					retValue = true;
				}
				
				
				// Only standing2, standing3 and standing4 are turned back into standing1; any
				// other expression is left playing.
				if (inMsg.GetId() == SCMessagesID.eSCMessageWaiterStandProperly)
				{
					SCCharacterObject objCharObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					
					if (objCharObj.GetCurrentExpression() == "standing2" || objCharObj.GetCurrentExpression() == "standing3" || objCharObj.GetCurrentExpression() == "standing4")
					{
						objCharObj.PlayNextExpression("standing1", false);
					}
					
					retValue = true;
					
				}
				
			}
			// Messages no branch handled fall through to the base state.
			if (false == retValue) {
				retValue = base.OnMessage(inMsg);
			}
			return retValue;
		}

		/// <summary>
		/// Runs as the end selector of the order-wheel walk and also directly from RestoreState,
		/// where the argument is null and unused. Orders are created in the order the tables were
		/// attended.
		/// </summary>
		public void WaiterReachedOrderWheel(System.Object inObj) {
			
			SCTutorialManager.Instance().GetTutorialHandler().WaiterReachedOrderWheelCallback();
			
			//Add orders to bubble first
			
			mPresentState = SCWaiterStateTypes.eSCWaiterGoingToIdealPosition;
			
			// The UI scene is reached through the current scene's SCMainScene component.
			SCUserInterfaceScene uiScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetUIScene().gameObject.GetComponent<SCUserInterfaceScene>();
			
			for(int index = 0; index < mAttendedTables.Count; index++){
				uiScene.CreateOrderForTable(mAttendedTables[index]);
			}
			// A new empty list replaces the old one, so the same tables are not turned into orders
			// twice.
			mAttendedTables = new List<uint>();
			
			// The waiter walks home only when there is nothing left to serve and nothing left to
			// attend; otherwise no task is queued here.
			if((false == SCWaiterManager.Instance.AreThereTablesToServe()) && (false == SCWaiterManager.Instance.AreThereTablesToAttend())) {
				
				SCGameObject waigGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mWaiterID);						
				SCGameEntity waiGameEntity = waigGameObject.GetGameEntityRef();
				int waiMoveSpeed = waiGameEntity.GetMoveSpeed();
				if (waiMoveSpeed == 0) {
					waiMoveSpeed = SCDefaults.SC_WAITER_WALK_SPEED;
				}

				
				uint currentLevel =	SCUserDetailsManager.Instance.GetCurrentLevelNumber();

				if(SCUtilities.IsTutorialSchemaType2()) {
					if (currentLevel < 5) {
						waiMoveSpeed =  SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
					}
				} 
				
				SCMoveTask waiMoveTask = new SCMoveTask((SCCharacterObject)waigGameObject, SCWaiterManager.Instance.GetWaiterDefaultPosition(mWaiterID), waiMoveSpeed, true);
				waiMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(WaiterReachedDefaultPos));
				QueueTask(waiMoveTask);
			}
			
			// Registered whether or not a walk home was queued.
			SCWaiterManager.Instance.RegisterAsWaiter(mWaiterID);
		}

		/// <summary>
		/// Puts the waiter back to idle. The state becomes None, the waiter is registered, any
		/// horizontal flip is undone, the skating flag is refreshed for skaters, and the standing1
		/// expression is set.
		/// </summary>
		public void WaiterReachedDefaultPos(System.Object inObj) {

			mPresentState = SCWaiterStateTypes.eSCWaiterStateNone;

			SCWaiterManager.Instance.RegisterAsWaiter(mWaiterID);
			SCCharacterObject charObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mWaiterID);
			CRenderElement charRenderElement = charObj.GetRenderElementRef();
			CPoint savedScale = charRenderElement.GetScaleValue();

			SCSpineCharacterObject spineCharacterObject = charRenderElement.gameObject.GetComponentInChildren<SCSpineCharacterObject>();
			if( spineCharacterObject !=  null)
			{
				spineCharacterObject.FlipXReset();
			}
			// Scale x is forced to 1 and y is kept, so (-1, 1) becomes (1, 1).
			charRenderElement.SetScaleValue(CGeometry.CPointMake(1f, savedScale.y));

			if(charObj.HasExpression("skate_walk")){
				// Only characters with a skate_walk expression have their skating flag recomputed.
				charObj.SetShouldSkate(charObj.ShouldSkateForNextService());
			}

			charObj.SetCurrentExpression("standing1");
								
			SCGameObject waigGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mWaiterID);
			waigGameObject.SetIsObjectFlipped(false);
		}


		/// <summary>
		/// Adds the plates to the dishwasher and queues the walk home. Speedy service is charged if
		/// the waiter was skating, and the waiter is removed as free.
		/// </summary>
		public void WaiterReachedDishCleaningPlace(System.Object inObj) {

			mPresentState = SCWaiterStateTypes.eSCWaiterGoingToIdealPosition;

			SCRestaurentManager.Instance.AddPlatesToDishWasher();

			SCCharacterObject charObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mWaiterID);
			SCGameEntity waiGameEntity = charObj.GetGameEntityRef();
			int waiMoveSpeed = waiGameEntity.GetMoveSpeed();
			if (waiMoveSpeed == 0) {
				waiMoveSpeed = SCDefaults.SC_WAITER_WALK_SPEED;
			}

			uint currentLevel =	SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			if(SCUtilities.IsTutorialSchemaType2()) {
				if (currentLevel < 5) {
					waiMoveSpeed =  SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
				}
			} 

			CPoint waiPos = SCWaiterManager.Instance.GetWaiterDefaultPosition(mWaiterID);

			uint tutorialLevel = SCTutorialManager.Instance().GetCurrentTutorialNumber();

			// Tutorials 8 and 10 send the waiter to a fixed tile instead of its default position.
			if(tutorialLevel == 8 || tutorialLevel == 10) {
				waiPos = CGeometry.CPointMake(113,134);
			}

			SCMoveTask waiMoveTask = new SCMoveTask(charObj,waiPos, waiMoveSpeed, true);
			waiMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(WaiterReachedDefaultPos));
			
			QueueTask(waiMoveTask);


			mPresentState = SCWaiterStateTypes.eSCWaiterGoingToIdealPosition;

			if(charObj.IsSkating() && charObj.HasExpression("skate_walk")){
				// Speedy service is charged unless the TelraRa manager is active and grants a
				// positive free-skating benefit; an active manager with benefit 0 still charges.
				if(!SCTelraRaManager.Instance().IsActive() ||
				   SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFreeSkatingWaiters) <= 0)
				{
					SCUserDetailsManager.Instance.UseSpeedyService();
				}
				SCWaiterManager.Instance.UpdateWaitersForSkating();
			}
			SCWaiterManager.Instance.RemoveWaiterAsFree(mWaiterID);
		}
		
		#region SAVE_RESTORE_STATE

		/// <summary>
		/// Saves through base, then hides the waiter if its object still exists.
		/// </summary>
		public override void SaveState() {

			base.SaveState();

			SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mWaiterID);
			
			if(gameObject != null) { 
				gameObject.GetRenderElementRef().SetIsVisible(false);
			}
		}
		
		/// <summary>
		/// An idle waiter just restores through base and reappears. For any other state, queued
		/// tasks are dropped and the errand resumes from its destination: the waiter is placed
		/// there, and the follow-up task or arrival callback runs at once.
		/// </summary>
		public override void RestoreState() {

			if(mPresentState == SCWaiterStateTypes.eSCWaiterStateNone){
				
			
				base.RestoreState();
				
				SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mWaiterID);
				
				if(gameObject != null) { 
					gameObject.GetRenderElementRef().SetIsVisible(true);
				}

			}else{

				RemoveTasks();

				// Every non-None state needs mAttendingTableID to resolve to a table object,
				// because its entity is read straight away.
				SCGameObject tableObj = SCGameObjectManager.Instance.GetGameObjectFromId(mAttendingTableID);
				SCUtilityItem tableUtilityItem = (SCUtilityItem)tableObj.GetGameEntityRef();
				// Stays at tile (0,0) if mPresentState matches none of the branches below.
				CPoint waiPosition = CGeometry.CPointZero;
								
				if(mPresentState == SCWaiterStateTypes.eSCWaiterGoingToAttendTable){
					
					waiPosition = SCUtilities.AddCPoints(tableObj.GetTilePosition() ,tableUtilityItem.GetCharacterPositionOffset());
					SCCollectOrderTask orderTask = new SCCollectOrderTask(mWaiterID,mAttendingTableID);
					QueueTask(orderTask);
					
					// Reset to None right after queueing, since the walk to the table is skipped.
					mPresentState = SCWaiterStateTypes.eSCWaiterStateNone;
					
					
					
				}else if(mPresentState == SCWaiterStateTypes.eSCWaiterGoingToOrderWheel) {
					
					waiPosition = SCDefaults.SC_OR_WHEEL_POSITION;
					
					List<SCGameObject> objOrWheelArray;
					
					if (tableUtilityItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)
					{
						objOrWheelArray = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint) SCApplianceSubTypes.eSCApplianceGardenOrderWheel, false);
					}
					else
					{
						objOrWheelArray = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint) SCApplianceSubTypes.eSCApplianceOrderWheel, false);
					}
					
					SCGameObject orderWheelObj = null;
					if (objOrWheelArray.Count> 0)
					{
						orderWheelObj  = objOrWheelArray[0];
					}
					
					if(orderWheelObj != null){
						waiPosition = orderWheelObj.GetTilePosition();
						waiPosition.x = waiPosition.x + 1;
						waiPosition.y = waiPosition.y + 1;
					}
					
					// Arrival is simulated: the callback turns attended tables into orders and may
					// queue the walk home.
					WaiterReachedOrderWheel(null);
				}else if (mPresentState == SCWaiterStateTypes.eSCWaiterGoingToIdealPosition) {
					waiPosition = SCWaiterManager.Instance.GetWaiterDefaultPosition(mWaiterID);
					// The arrival callback already sets None and registers the waiter; the lines
					// after it also play standing1 and register again.
					WaiterReachedDefaultPos(null);
					SCCharacterObject charObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mWaiterID);
					charObj.PlayNextExpression("standing1" ,false);
					mPresentState = SCWaiterStateTypes.eSCWaiterStateNone;
					SCWaiterManager.Instance.RegisterAsWaiter(mWaiterID);
				}else if (mPresentState == SCWaiterStateTypes.eSCWaiterGoingToServeTable) {
					waiPosition = SCUtilities.AddCPoints(tableObj.GetTilePosition() ,tableUtilityItem.GetCharacterPositionOffset());
					
					SCServeTableTask serveTableTask = new SCServeTableTask(mWaiterID, mAttendingTableID);
					QueueTask(serveTableTask);
					mPresentState = SCWaiterStateTypes.eSCWaiterStateNone;
					
				}else if (mPresentState == SCWaiterStateTypes.eSCWaiterGoingToCollectDishes) {
					waiPosition = SCUtilities.AddCPoints(tableObj.GetTilePosition() ,tableUtilityItem.GetCharacterPositionOffset());
					SCCollectDishesTask collectDishesTask = new SCCollectDishesTask(mWaiterID,mAttendingTableID);
					QueueTask(collectDishesTask);
					mPresentState = SCWaiterStateTypes.eSCWaiterStateNone;

					
				}else if (mPresentState == SCWaiterStateTypes.eSCWaiterGoingToPlaceDishes) {
					if (tableUtilityItem.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)
					{
						waiPosition = SCDefaults.SC_GARDEN_DISHES_POSITION;
					}
					else
					{
						waiPosition = SCDefaults.SC_DISHES_POSITION;
					}	
					// Runs the arrival callback directly, which adds the plates, queues the walk
					// home and removes the waiter as free.
					WaiterReachedDishCleaningPlace(null);
									
				}
				
				// Places the waiter on waiPosition. The tile coordinate is converted to a map
				// position and the entity's draw offset is subtracted, keeping the frame size.
				SCTileMapScene tileMapScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
				
				CTileMap tileMap = tileMapScene.GetTileMapInfo();
				
				CRenderElement objLayerRE = tileMap.GetTileMapLayerRenderElement((String)"Objects");
				
				SCCharacterObject waigGameObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mWaiterID);
				waigGameObject.SetIsObjectFlipped(false);
				
				CRenderElement waiRenderElement = waigGameObject.GetRenderElementRef();
				CPoint tilePosition = waiPosition;
				
				waigGameObject.SetTilePosition(tilePosition);
				
				CPoint pos = tileMap.PositionForTileCoord(tilePosition);
				
				CPoint tileOffset = ((SCTiledGameEntity)waigGameObject.GetGameEntityRef()).GetDrawOffset(0);
				
				pos.x = pos.x - tileOffset.x;
				pos.y = pos.y - tileOffset.y;
				CRect waiFrame = waiRenderElement.GetFrame();
				
				waiRenderElement.SetFrame(CGeometry.CRectMake (pos.x,pos.y, waiFrame.size.width, waiFrame.size.height), false);
				
				// Depth follows the sum of the tile coordinates, so tile (5,7) gets z-order 12;
				// the Objects layer is re-sorted afterwards.
				waiRenderElement.SetZOrder((int)tilePosition.x + (int)tilePosition.y);
				
				waiRenderElement.SetIsVisible(true);
				
				CPoint savedScale = waiRenderElement.GetScaleValue();
				
				SCSpineCharacterObject spineCharacterObject = waiRenderElement.gameObject.GetComponentInChildren<SCSpineCharacterObject>();
				if( spineCharacterObject !=  null)
				{
					spineCharacterObject.FlipXReset();
				}
				// Unlike WaiterReachedDefaultPos, both axes keep their size, and only negative
				// signs are removed.
				waiRenderElement.SetScaleValue(CGeometry.CPointMake(Mathf.Abs(savedScale.x),Mathf.Abs(savedScale.y)));
				objLayerRE.Sort();
			}

		}

		/// <summary>
		/// Turns each attended table whose UI order is still pending into an order and adds it to
		/// the manager's pending-with-waiter list; mAttendedTables itself is left unchanged.
		/// </summary>
		public void SavePendingOrders(){
			
			for(int index = 0; index < mAttendedTables.Count; index++){
				SCOrder orderRef = SCOrderManager.Instance.GenerateOrderForTable(mAttendedTables[index]);
				SCOrderManager.Instance.AddOrderToPendingWithWaiterList(orderRef);
			}
		}
		#endregion

		/// <summary>
		/// The int argument is cast to uint before the lookup, so it only matches IDs as stored in
		/// mAttendedTables.
		/// </summary>
		public bool HasAttentedTable(int inTableId){
			bool retValue = false;
			if(mAttendedTables.Contains((uint)inTableId)){
				retValue = true;
			}
			return retValue;
		}
	
	}
}
