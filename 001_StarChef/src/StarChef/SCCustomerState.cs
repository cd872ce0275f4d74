/*
 * Runs one restaurant customer through seating, ordering, eating and leaving, driven by messages.
 * OnMessage first lets the tutorial handler claim a message. While tasks are queued, it hands the
 * message to the front task. Otherwise it branches on the message id: it updates mCustomerState,
 * queues move and place-order tasks, and schedules delayed follow-up messages to the customer
 * itself through the dispatcher. Table customers run MoveToChair, OrderReceived, OrderServed,
 * DoneEating and ExitRestaurant; counter customers run MoveCustomerToCounter,
 * ReachedCounterSittingPlace, CounterOrderRecieved and MoveToCounterExitPlace. Both end in
 * ExitRestaurantMoveEnded. RestoreState and LoadSaveState rebuild tasks and visuals from the saved
 * mCustomerState through mCustomerID.
 */
using System;
using Neuron;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// Customer-specific state on top of SCState, whose task queue (mTaskQ, QueueTask, RemoveTasks)
	/// holds the queued moves and orders.
	/// </summary>
	public class SCCustomerState : SCState
	{

		/// <summary>
		/// Object id of the customer character. It is read by the exit, restore and counter
		/// callbacks. It is set only by the id constructor and by the DoneEating handler, so the
		/// default constructor leaves it 0, and MoveToCounterExitPlace then does nothing.
		/// </summary>
		protected uint mCustomerID;
		/// <summary>
		/// Current phase of the visit. The expression messages only act in eSCWaitingForFood, and
		/// RestoreState and LoadSaveState choose what to rebuild from this value.
		/// </summary>
		protected SCCustomerStateTypes mCustomerState ;

		public SCCustomerState(){
			mCustomerState = SCCustomerStateTypes.eSCNone;
		}

		/// <summary>
		/// This constructor does not set mCustomerState, so the field keeps its default value.
		/// </summary>
		public SCCustomerState(uint inCustomerID){
			mCustomerID = inCustomerID;
		}

		public override void Exit (){
		}

		public override bool OnMessage (SCMessage inMsg)
		{

			// A true result from the tutorial handler consumes the message completely, so neither
			// the tasks below nor base.OnMessage see it.
			if(SCTutorialManager.Instance().GetTutorialHandler().CustomerOnMessageCallback(inMsg))
			{
				return true;
			}

			bool lRetVal = false;

			// While any task is queued, only the front task gets the message and the id branches
			// below are skipped, so messages that arrive during a walk go to the move task. If it
			// returns false, the message falls through to base.OnMessage.
			if(mTaskQ.Count > 0){
				lRetVal = mTaskQ[0].HandleMessage(inMsg);
			}else{
				uint lCurrntLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

				// The sender is the table and the receiver is the customer. The customer is added
				// to the table area before the count is taken, so the count is this customer's
				// 1-based seat number and picks the chair sub-object. Example: two already seated
				// gives count 3, so the chair is GetSubObjects()[2].
				if(inMsg.GetId() == SCMessagesID.eSCMessageMoveToChair){
					mCustomerState = SCCustomerStateTypes.eSCMovingToChair;
					SCCharacterObject lCharacterObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					SCGameObject lTableObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetSenderId());
					lTableObj.AddCustomerToArea(lCharacterObj.GetObjectID());
					
					SCRestaurentManager.Instance.CustomerEnteredToTheTable(inMsg.GetSenderId());

					SCUtilityItem lUtilItem = (SCUtilityItem)lTableObj.GetGameEntityRef();

					int lCustCont = lTableObj.GetCustomersInArea().Count;

					SCGameObject lChairObj = SCGameObjectManager.Instance.GetGameObjectFromId(lTableObj.GetSubObjects()[lCustCont-1]);

					CSize lSize = lUtilItem.GetDimension();
					SCSubItemInfo lSubItem = lUtilItem.GetSubItems()[lChairObj.GetIndexOfSubItem()];
					// A rotated chair sub-item makes the target one tile lower in y than the
					// chair's own tile.
					CPoint lOffsetPt = CGeometry.CPointZero;

						if(lSubItem.mIsRotated){
							lOffsetPt.y =-1f;
						}

					CPoint lStartPt,lDidMoveToPt;
					// The approach point is offset from the table tile. For sub-item 0 or 2 it is
					// (-width, cellGap); otherwise it is (-width, -height). Example: width 2,
					// height 2, gap 1 gives (-2, 1) for index 0 and (-2, -2) for index 1.
					if(lChairObj.GetIndexOfSubItem() == 0 || lChairObj.GetIndexOfSubItem() == 2){
						lStartPt = new CPoint (-1 * lSize.width, lUtilItem.GetCellGap());
					}else{
						lStartPt =  new CPoint (-1 * lSize.width, -1 * lSize.height);
					}
					CPoint lTilePos = SCUtilities.AddCPoints(lTableObj.GetTilePosition(), lStartPt);
					lStartPt = SCUtilities.AddCPoints(lTableObj.GetTilePosition(), lStartPt);

					SCGameEntity lEnt = lCharacterObj.GetGameEntityRef();
					// An entity move speed of 0 falls back to the default customer walk speed.
					int lspeed = lEnt.GetMoveSpeed();
					if(lspeed == 0){
						lspeed = SCDefaults.SC_CUSTOMER_WALK_SPEED;
					}

					// Tutorial schema 2 below level 5 overrides the speed; the same rule is
					// repeated in every branch that walks.
					if (SCUtilities.IsTutorialSchemaType2() && lCurrntLevelNumber < 5) {
						lspeed = SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
					}

					uint lCurrentTutID = SCTutorialManager.Instance().GetCurrentTutorialNumber();
					// Two specific tutorial numbers force the high walk speed. This check comes
					// last, so it wins over the level rule.
					if(lCurrentTutID == 40 || lCurrentTutID == 171)
					{
						lspeed = SCDefaults.SC_CUSTOMER_WALK_SPEED_HIGH;
					}

					// The exit handler and both restore methods read the table and chair ids back
					// from the character.
					lCharacterObj.SetTableID(lTableObj.GetObjectID());
					lCharacterObj.SetChairID(lChairObj.GetObjectID());

					lDidMoveToPt = SCUtilities.AddCPoints(lChairObj.GetTilePosition(), lOffsetPt);

					// Tasks run in queue order: the approach tile, an optional extra point, the
					// chair with the "walk" expression, and finally the place-order task.
					SCMoveTask lMt = new SCMoveTask(lCharacterObj,lTilePos,lspeed, true);
					QueueTask(lMt);

					if(!CGeometry.CPointEqualToPoint (lTilePos, lStartPt)){
						SCMoveTask lMt1 = new SCMoveTask(lCharacterObj,lStartPt,lspeed, false);
						QueueTask(lMt1);	
					}

					SCMoveTask lmt2 = new SCMoveTask(lCharacterObj,lDidMoveToPt,lspeed, false);
					lmt2.SetWalkExpressionName("walk");
					QueueTask(lmt2);

					SCPlaceOrderTask lPlaceOrder = new SCPlaceOrderTask(inMsg.GetReceiverId(),inMsg.GetSenderId(),lChairObj.GetObjectID());
					QueueTask(lPlaceOrder);

					lRetVal = true;
				}

				// The sender is the counter. The optional info entry "idx" picks the counter
				// position, defaulting to 0, and it is stored as the chair id. So for counter
				// customers the chair id is a position index, not an object id.
				if(inMsg.GetId() == SCMessagesID.eSCMessageMoveCustomerToCounter){
					SCCharacterObject lCharacterObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					SCGameObject lCounterObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetSenderId());
					lCounterObj.AddCustomerToArea(lCharacterObj.GetObjectID());

					Dictionary<string,object> lInfo = inMsg.GetInfo();
					int lIdx = 0;
					if(lInfo != null){
						// When an info dictionary is present it must contain "idx", because the
						// indexer throws on a missing key.
						lIdx = Convert.ToInt32(lInfo["idx"]);
					}

					lCharacterObj.SetTableID(lCounterObj.GetObjectID());
					lCharacterObj.SetChairID((uint)lIdx);

					// Positions 0 to 3 stand at x+1 and y -2, -4, -6 or -8 from the counter tile;
					// any other idx keeps y at 0. Example: idx 2 walks to the counter tile plus
					// (1, -6), then sits at plus (0, -6).
					CPoint lOffsetPt = new CPoint(1,0);
					switch(lIdx){
						case 0:
							lOffsetPt.y = -2;
							break;
						case 1:
							lOffsetPt.y = -4;
							break;
						case 2:
							lOffsetPt.y = -6;
							break;
						case 3:
							lOffsetPt.y = -8;
							break;
					}

					CPoint lTilePos = SCUtilities.AddCPoints(lCounterObj.GetTilePosition(), lOffsetPt);

					SCGameEntity lEnt = lCharacterObj.GetGameEntityRef();
					int lspeed = lEnt.GetMoveSpeed();
					if(lspeed == 0){
						lspeed = SCDefaults.SC_CUSTOMER_WALK_SPEED;
					}

					if (SCUtilities.IsTutorialSchemaType2() && lCurrntLevelNumber < 5) {
						lspeed = SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
					}

					SCMoveTask lMt = new SCMoveTask(lCharacterObj,lTilePos,lspeed, true);
					QueueTask(lMt);

					CPoint lSitPt =  SCUtilities.AddCPoints(lTilePos, new CPoint (-1, 0));
					SCMoveTask lMt2 = new SCMoveTask(lCharacterObj,lSitPt,lspeed, false);
					// When this second move ends, ReachedCounterSittingPlace seats the customer
					// inside the counter's render element.
					lMt2.SetTaskDidEndSelector(new CSelectorWithParam(ReachedCounterSittingPlace));
					QueueTask(lMt2);

					lRetVal = true;
				}

				// Only the phase is recorded; the place-order task queued on arrival does the
				// ordering work.
				if(inMsg.GetId() == SCMessagesID.eSCMessagePlaceOrder){
					mCustomerState = SCCustomerStateTypes.eSCPlacingOrder;

					lRetVal = true;
				}

				if(inMsg.GetId() == SCMessagesID.eSCMessageOrderReceived){
					mCustomerState = SCCustomerStateTypes.eSCWaitingForFood;
					SCGameObject lCustomerObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					((SCCharacterObject)lCustomerObj).SetCurrentExpression("sitting");
					lRetVal = true;
				}
				// The sitting, laugh and stop-laughing messages only change the expression while
				// waiting for food, but they count as handled in every phase.
				if(inMsg.GetId() == SCMessagesID.eSCMessageSitProperly){
					SCGameObject lCustomerObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					if(mCustomerState == SCCustomerStateTypes.eSCWaitingForFood){
						((SCCharacterObject)lCustomerObj).PlayNextExpression("sitting",true);
					}
					lRetVal = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageLaugh){
					SCGameObject lCustomerObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					if(mCustomerState == SCCustomerStateTypes.eSCWaitingForFood){
						((SCCharacterObject)lCustomerObj).SetCurrentExpression("laugh");
						// The laugh ends itself by sending eSCMessageStopLaunging to the same
						// customer after a delay of 4.
						SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageStopLaunging,lCustomerObj.GetObjectID(),lCustomerObj.GetObjectID(),4d,null,false);
					}
					lRetVal = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageStopLaunging){
					SCGameObject lCustomerObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					if(mCustomerState == SCCustomerStateTypes.eSCWaitingForFood){
						((SCCharacterObject)lCustomerObj).SetCurrentExpression("sitting");
					}
					lRetVal = true;
				}
				// The served customer starts eating. Only the customer on chair sub-item 0 adds to
				// the serve count used for note icons, so a shared table adds one per serving
				// round rather than one per diner.
				if(inMsg.GetId() == SCMessagesID.eSCMessageOrderServed){
					mCustomerState = SCCustomerStateTypes.eSCEatingFood;
					SCGameObject lCustomerObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					((SCCharacterObject)lCustomerObj).SetCurrentExpression("eating");
					((SCCharacterObject)lCustomerObj).SetWaitingForFood(false);


					SCGameObject lChair = SCGameObjectManager.Instance.GetGameObjectFromId(((SCCharacterObject)lCustomerObj).GetChairID());
					
					uint lSubItemIndex = (uint)lChair.GetIndexOfSubItem();

					if(lSubItemIndex == 0)
					{
						SCUserDetailsManager.Instance.AddOrderServedForNote (1);
					}

					// Eating lasts 10, or 4 while a tutorial is active, or 2 when that tutorial
					// also uses schema 2 below level 5. DoneEating is then sent to the customer
					// itself.
					int lTime = 10;

					if(SCTutorialManager.Instance().GetIsTutorialActive())
					{
						lTime = 4;
						if(SCUtilities.IsTutorialSchemaType2() && lCurrntLevelNumber < 5){
							lTime = 2;
						}
					}
					
					SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageDoneEating,lCustomerObj.GetObjectID(),lCustomerObj.GetObjectID(),lTime,null,false);
					lRetVal = true;
				}
				// Counter customers drink for 60 plus Random.Range(0,60) minus 30. The integer
				// Range excludes 60, so the delay falls between 30 and 89; for example, a draw of
				// 45 gives 75.
				if(inMsg.GetId() == SCMessagesID.eSCMessageCounterOrderRecieved){
					SCGameObject lCustomerObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					((SCCharacterObject)lCustomerObj).SetCurrentExpression("drinking");
					float lDedayTime = 60;
					int lRandDelay = UnityEngine.Random.Range(0,60) - 30;
					lDedayTime+=lRandDelay;
					SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageDoneEatingAtCounter,lCustomerObj.GetObjectID(),lCustomerObj.GetObjectID(),lDedayTime,null,false);
					lRetVal = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageDoneEating){
					SCGameObject lCustomerObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					((SCCharacterObject)lCustomerObj).SetCurrentExpression("happy");
					// This stores the customer id so that ExitRestaurantMoveEnded, which reads
					// only mCustomerID, can find the customer later.
					mCustomerID = inMsg.GetReceiverId();
					SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageExitRestaurant,lCustomerObj.GetObjectID(),lCustomerObj.GetObjectID(),1.5,null,false);
					mCustomerState = SCCustomerStateTypes.eSCHappyAfterEating;

					lRetVal = true;
				}
				// lRetVal stays false here, so after the exit walk is queued the message also
				// reaches base.OnMessage.
				if(inMsg.GetId() == SCMessagesID.eSCMessageDoneEatingAtCounter){
					MoveToCounterExitPlace();
				}
				// Leaving the table: the item elements that restore placed into the chair's
				// animation slots are moved back under the customer's render element. The slots
				// are cleared and hidden, and the customer is shown again.
				if(inMsg.GetId() == SCMessagesID.eSCMessageExitRestaurant){

					mCustomerState = SCCustomerStateTypes.eSCExitting;

					SCCharacterObject lCustomerObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					lCustomerObj.SetFlipped(false);
					SCGameObject lTableObj = SCGameObjectManager.Instance.GetGameObjectFromId(lCustomerObj.GetTableID());
					SCUtilityItem lTableUI = (SCUtilityItem)lTableObj.GetGameEntityRef();
					CSize lSize = lTableUI.GetDimension();

					SCGameObject lChairObj = SCGameObjectManager.Instance.GetGameObjectFromId(lCustomerObj.GetChairID());
					SCUtilityItem lChairUI = (SCUtilityItem)((SCGameObject)lChairObj).GetGameEntityRef();

					CRenderElement lRS = lChairObj.GetRenderElementRef();
					CRenderElement lCS = lRS.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);

					CRenderElement lRC = lCustomerObj.GetRenderElementRef();

					List<SCAnimationPlaceInfo> lInfoList = lChairUI.GetAnimationPlaceInfos();

					for(int k=0;k<lInfoList.Count;k++){
						SCAnimationPlaceInfo lAnimInfo = lInfoList[k];
						List<int> lTags = lAnimInfo.mTags;
						for(int m=0;m<lTags.Count;m++){

							CRenderElement lSlotRender = lCS.ChildWithTag(lTags[m]);
							if(lSlotRender != null){
								CRenderElement lItem = lSlotRender.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
								if(lItem != null){
									lItem.RemoveFromParent();
									lItem.RemoveAllChilds();
									lItem.SetParentElement(lRC);
									lItem.SetIsDirty(true);
									CPoint lScale = lItem.GetScaleValue();
									// The element is scaled to 0.99 and then given back its saved
									// scale before UpdateElement, so it ends at its original
									// scale.
									lItem.SetScaleValue(CGeometry.CPointMake(0.99f,0.99f));
									lItem.SetScaleValue(lScale);
									CRenderElement.UpdateElement(lItem);
									lSlotRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
									lSlotRender.ClearGraphics();
									lSlotRender.SetIsVisible(false);
									CRenderElement.UpdateElement(lSlotRender);
								}
							}
						}
					}
					lRC.SetIsVisible(true);

					// Table cleanup is triggered only by the chair sub-item 0 customer or the
					// table's last customer, and only when the table holds an order. It queues the
					// table for a waiter and marks dirty dishes and points to collect.
					if(lChairObj.GetIndexOfSubItem() == 0 || lTableObj.GetCustomersInArea().Count == 1){
						if(lTableObj.GetTableOrder() != null)
						{
							SCWaiterManager.Instance.AddToTablesToClean(lTableObj.GetObjectID());
							lTableObj.SetShowPointsToBeCollected(true);
							lTableObj.SetContainsUncleanDishes(true);
							lTableObj.ShowFoodOnTable(false);

							bool lIsOkToShowShow = false;

							int lServeCount = SCUserDetailsManager.Instance.GetOrderServeCountForNote();
							int lInterval = SCCollectiblesConfigManager.Instance().GetServingCountInterval();

							// The note icon shows once the serve count reaches the configured
							// interval at level 5 or above, and the count then resets. Example:
							// interval 3, count 3, level 6 shows the icon.
							lIsOkToShowShow = lInterval <= lServeCount && !(SCUserDetailsManager.Instance.GetCurrentLevelNumber()<5);

							if(lIsOkToShowShow)
							{
								lTableObj.SetShowNoteIcon(true);
								SCUserDetailsManager.Instance.ResetOrderServedForNote();
							}
						}
					}

					SCGameEntity lEnt = lCustomerObj.GetGameEntityRef();
					int lspeed = lEnt.GetMoveSpeed();
					if(lspeed == 0){
						lspeed = SCDefaults.SC_CUSTOMER_WALK_SPEED;
					}

					if (SCUtilities.IsTutorialSchemaType2() && lCurrntLevelNumber < 5) {
						lspeed = SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
					}

					CPoint lGetOutPt;
					// This is the same approach point as on arrival, so the customer steps out the
					// way it came in.
					if(lChairObj.GetIndexOfSubItem() == 0 || lChairObj.GetIndexOfSubItem() == 2){
						lGetOutPt = new CPoint (-1 * lSize.width, lTableUI.GetCellGap());
					}else{
						lGetOutPt = new CPoint (-1 * lSize.width, -1 * lSize.height);
					}

					CPoint lTilePos = SCUtilities.AddCPoints(lTableObj.GetTilePosition(), lGetOutPt);
					lGetOutPt = SCUtilities.AddCPoints(lTableObj.GetTilePosition(), lGetOutPt);

					if(!CGeometry.CPointEqualToPoint (lTilePos, lGetOutPt)){
						SCMoveTask lMt1 = new SCMoveTask(lCustomerObj,lGetOutPt,lspeed,false);
						lMt1.SetWalkExpressionName("walk");
						QueueTask(lMt1);	
					}

					SCMoveTask lMt = new SCMoveTask(lCustomerObj,lTilePos,lspeed, false);
					QueueTask(lMt);

					CPoint lExitPoint = SCDefaults.SC_CUSTOMER_END_POINT;
					// Garden tables send customers to their own end point. The last move's
					// callback removes the customer.
					if(lTableUI.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)
					{
						lExitPoint = SCDefaults.SC_GARDEN_CUSTOMER_END_POINT;
					}



					SCMoveTask lMt2 = new SCMoveTask(lCustomerObj,lExitPoint,lspeed, true);
					lMt2.SetTaskDidEndSelector(new CSelectorWithParam(ExitRestaurantMoveEnded));
					QueueTask(lMt2);

					lRetVal = true;
				}
			}
			
			// Messages that no branch claimed go to the base state.
			if(!lRetVal)
			{
				lRetVal = base.OnMessage(inMsg);
			}
			
			return lRetVal;
		}

		/// <summary>
		/// The move-end callback ignores its argument and uses mCustomerID; RestoreState and
		/// LoadSaveState also call it directly with null. The table is fetched before the ids are
		/// reset to 0, so the restaurant manager and the table area still see the right table. The
		/// character is then unregistered.
		/// </summary>
		public void ExitRestaurantMoveEnded(object inObj){
			
			SCCharacterObject lChar = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mCustomerID);
			SCGameObject lTableObj = SCGameObjectManager.Instance.GetGameObjectFromId(lChar.GetTableID());
			SCRestaurentManager.Instance.CustomerExitedFromTable(lChar.GetTableID());

			lChar.SetTableID(0);
			lChar.SetChairID(0);
			if(lTableObj != null){
				lTableObj.RemoveCustomer(lChar.GetObjectID());
			}
			
			//Remove the Customer
			SCGameObjectManager.Instance.UnregisterGameObject(SCGameObjectManager.Instance.GetGameObjectFromId(mCustomerID));
		}

		/// <summary>
		/// This returns the same value as GetCustomerStateType but can be overridden.
		/// </summary>
		public virtual SCCustomerStateTypes GetCustomerPresentState(){
			return mCustomerState;
		}

		public override void SaveState ()
		{
			base.SaveState ();
		}

		/// <summary>
		/// RestoreState skips unfinished walks. MovingToChair drops its tasks and goes straight to
		/// ordering. HappyAfterEating resends the exit after 1.5 and becomes Exitting. Exitting
		/// drops its tasks and finishes leaving at once. Other phases are left as they are.
		/// </summary>
		public override void RestoreState ()
		{
			if(mCustomerState == SCCustomerStateTypes.eSCMovingToChair){
				RemoveTasks();
				SCCharacterObject lCharacterObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mCustomerID);

				SCPlaceOrderTask lPlaceOrder = new SCPlaceOrderTask(lCharacterObj.GetObjectID(),lCharacterObj.GetTableID(),lCharacterObj.GetChairID());
				QueueTask(lPlaceOrder);

				mCustomerState = SCCustomerStateTypes.eSCPlacingOrder;
			}else if(mCustomerState == SCCustomerStateTypes.eSCHappyAfterEating){
				SCCharacterObject lCustomerObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mCustomerID);
				lCustomerObj.SetCurrentExpression("happy");
				SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageExitRestaurant,mCustomerID,mCustomerID,1.5,null,false);
				mCustomerState = SCCustomerStateTypes.eSCExitting;
			}else if(mCustomerState == SCCustomerStateTypes.eSCExitting){
				RemoveTasks();
				ExitRestaurantMoveEnded(null);
			}
		}

		public SCCustomerStateTypes GetCustomerStateType (){
			return mCustomerState;
		}

		/// <summary>
		/// The raw value is cast with no range check, so callers must pass a valid
		/// SCCustomerStateTypes value.
		/// </summary>
		public void SetCustomerStateType (uint inStateType){
			mCustomerState = (SCCustomerStateTypes) inStateType;
		}

		/// <summary>
		/// Rebuilds a loaded customer from the saved phase. It needs mCustomerID and the
		/// character's table and chair ids to already be set.
		/// </summary>
		public void LoadSaveState(){
			if(mCustomerState == SCCustomerStateTypes.eSCMovingToChair){

				SCCharacterObject lCustomerObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mCustomerID);
				SCGameObject lTableObj = SCGameObjectManager.Instance.GetGameObjectFromId(lCustomerObj.GetTableID());
				SCGameObject lChairObj = SCGameObjectManager.Instance.GetGameObjectFromId(lCustomerObj.GetChairID());

				SCUtilityItem lUtilItem = (SCUtilityItem)lTableObj.GetGameEntityRef();

				CSize lSize = lUtilItem.GetDimension();
				uint lIndex = (uint)lChairObj.GetIndexOfSubItem();
				// A chair index outside the table's sub-item list skips the rebuild, leaving the
				// customer without tasks.
				if(lIndex >=0 && (lIndex < lUtilItem.GetSubItems().Count)){
					SCSubItemInfo lSubItem = lUtilItem.GetSubItems()[(int)lIndex];
					CPoint lOffsetPt = CGeometry.CPointZero;

					if(lSubItem.mIsRotated){
						lOffsetPt.y =-1f;
					}

					CPoint lStartPt,lGoinPt;
					if(lChairObj.GetIndexOfSubItem() == 0 || lChairObj.GetIndexOfSubItem() == 2){
						lStartPt = new CPoint (-1 * lSize.width, lUtilItem.GetCellGap());
					}else{
						lStartPt =  new CPoint (-1 * lSize.width, -1 * lSize.height);
					}
					CPoint lTilePos = SCUtilities.AddCPoints(lTableObj.GetTilePosition(), lStartPt);
					lStartPt = SCUtilities.AddCPoints(lTableObj.GetTilePosition(), lStartPt);

					SCGameEntity lEnt = lCustomerObj.GetGameEntityRef();
					int lspeed = lEnt.GetMoveSpeed();
					if(lspeed == 0){
						lspeed = SCDefaults.SC_CUSTOMER_WALK_SPEED;
					}

					uint lCurrntLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					if (SCUtilities.IsTutorialSchemaType2() && lCurrntLevelNumber < 5) {
						lspeed = SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
					}

					lCustomerObj.SetTableID(lTableObj.GetObjectID());
					lCustomerObj.SetChairID(lChairObj.GetObjectID());

					lGoinPt = SCUtilities.AddCPoints(lChairObj.GetTilePosition(), lOffsetPt);

					SCMoveTask lMt = new SCMoveTask(lCustomerObj,lTilePos,lspeed, true);
					QueueTask(lMt);

					if(!CGeometry.CPointEqualToPoint (lTilePos, lStartPt)){
						SCMoveTask lMt1 = new SCMoveTask(lCustomerObj,lStartPt,lspeed, false);
						QueueTask(lMt1);	
					}

					SCMoveTask lmt2 = new SCMoveTask(lCustomerObj,lGoinPt,lspeed, false);
					lmt2.SetWalkExpressionName("walk");
					QueueTask(lmt2);
					
					SCPlaceOrderTask lPlaceOrder = new SCPlaceOrderTask(mCustomerID,lCustomerObj.GetTableID(),lCustomerObj.GetChairID());
					QueueTask(lPlaceOrder);
				}
				
			}else if(mCustomerState == SCCustomerStateTypes.eSCPlacingOrder){
				// A customer loaded while ordering is only turned to face the chair's rotation and
				// given a fresh place-order task.
				SCCharacterObject lCustomerObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mCustomerID);
				SCGameObject lTableObj = SCGameObjectManager.Instance.GetGameObjectFromId(lCustomerObj.GetTableID());
				SCGameObject lChairObj = SCGameObjectManager.Instance.GetGameObjectFromId(lCustomerObj.GetChairID());

				SCUtilityItem lUtilItem = (SCUtilityItem)lTableObj.GetGameEntityRef();
				uint lIndex = (uint)lChairObj.GetIndexOfSubItem();
				if(lIndex >= 0 && (lIndex < lUtilItem.GetSubItems().Count)){
					SCSubItemInfo lSubItem = lUtilItem.GetSubItems()[(int)lIndex];

					lCustomerObj.SetFlipped(lSubItem.mIsRotated);
					SCPlaceOrderTask lPlaceOrder = new SCPlaceOrderTask(mCustomerID,lCustomerObj.GetTableID(),lCustomerObj.GetChairID());
					QueueTask(lPlaceOrder);
				}
				
			}else if(mCustomerState == SCCustomerStateTypes.eSCWaitingForFood || mCustomerState == SCCustomerStateTypes.eSCEatingFood || mCustomerState == SCCustomerStateTypes.eSCHappyAfterEating){
				
				// A seated customer is rebuilt: menus are hidden and the plate is shown at the
				// chair's index. An eating customer restarts a fixed 10 delay, without the
				// tutorial shortening, and a happy one resends the exit after 1.5.
				SCCharacterObject lCustomerObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mCustomerID);				SCGameObject lTableObj = SCGameObjectManager.Instance.GetGameObjectFromId(lCustomerObj.GetTableID());
				SCGameObject lChairObj = SCGameObjectManager.Instance.GetGameObjectFromId(lCustomerObj.GetChairID());
				SCUtilityItem lUtilItem = (SCUtilityItem)lTableObj.GetGameEntityRef();

				SCUtilityItem lChairUI = (SCUtilityItem)lChairObj.GetGameEntityRef();

				CRenderElement lRC = lCustomerObj.GetRenderElementRef();
				
				uint lIndex = (uint)lChairObj.GetIndexOfSubItem();
				if(lIndex >= 0 && (lIndex < lUtilItem.GetSubItems().Count)){
					SCSubItemInfo lSubItem = lUtilItem.GetSubItems()[(int)lIndex];
					
					lCustomerObj.SetFlipped(lSubItem.mIsRotated);
					
					lTableObj.ShowMenusOnTable(false);
					lTableObj.ShowPlateAtIndex(lIndex,true);
					
					if(mCustomerState == SCCustomerStateTypes.eSCEatingFood){
						lTableObj.ShowFoodOnTable(true);
						lTableObj.ShowTrayOnTable(true);
						lCustomerObj.SetCurrentExpression("eating");
						SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageDoneEating,mCustomerID,mCustomerID,10,null,false);
					}else if(mCustomerState == SCCustomerStateTypes.eSCHappyAfterEating){
						lTableObj.ShowFoodOnTable(false);
						lTableObj.ShowTrayOnTable(true);
						lCustomerObj.SetCurrentExpression("happy");
						SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageExitRestaurant,mCustomerID,mCustomerID,1.5,null,false);
					}else{
						lCustomerObj.SetCurrentExpression("sitting");
					}

					CRenderElement lRS = lChairObj.GetRenderElementRef();
					CRenderElement lCS = lRS.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
					
					List<SCAnimationPlaceInfo> lInfoList = lChairUI.GetAnimationPlaceInfos();
					
					for(int k=0;k<lInfoList.Count;k++){
						SCAnimationPlaceInfo lAnimInfo = lInfoList[k];
						List<int> lTags = lAnimInfo.mTags;
						for(int m=0;m<lTags.Count;m++){
							
							CRenderElement lSlotRender = lCS.ChildWithTag(lTags[m]);
							if(lSlotRender != null){
								lSlotRender.RemoveAllChilds();

								lSlotRender.SetIsVisible(true);
								lSlotRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
								lSlotRender.ClearGraphics();

								// The customer's own item element goes into each found slot. The
								// character itself is then hidden, so only the seated pose in the
								// chair shows until the exit handler reverses this.
								CRenderElement lItem = lRC.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
								lSlotRender.AddChild(lItem);

								CPoint lScale = lItem.GetScaleValue();
								lItem.SetScaleValue(CGeometry.CPointMake(0.99f,0.99f));
								lItem.SetScaleValue(lScale);
								CRenderElement.UpdateElement(lItem);
							}
						}
					}

					lRC.SetIsVisible(false);
				}
				
			}else if(mCustomerState == SCCustomerStateTypes.eSCExitting){

				// A customer loaded while leaving leaves the table with plates and tray but no
				// food, and is removed at once.
				SCCharacterObject lCustomerObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mCustomerID);
				SCGameObject lTableObj = SCGameObjectManager.Instance.GetGameObjectFromId(lCustomerObj.GetTableID());
				lTableObj.ShowMenusOnTable(false);
				lTableObj.ShowPlatesOnTable(true);
				lTableObj.ShowFoodOnTable(false);
				lTableObj.ShowTrayOnTable(true);
				ExitRestaurantMoveEnded(null);
			}
		}

		/// <summary>
		/// Called when the counter sit move ends. The customer's render element is detached and
		/// re-parented into the counter's render element. Retain and Release keep it alive while it
		/// has no parent.
		/// </summary>
		public void ReachedCounterSittingPlace(object inObj){
			
			SCCharacterObject lCustomerObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mCustomerID);
			CRenderElement lRC = lCustomerObj.GetRenderElementRef();
			SCGameObject lCounter = SCGameObjectManager.Instance.GetGameObjectFromId(lCustomerObj.GetTableID());
			SCUtilityItem lItem = (SCUtilityItem)lCounter.GetGameEntityRef();
			SCSpecialObject lSO = (SCSpecialObject)lCounter;
			CRenderElement lCounterRes = lSO.GetRenderElementRef();

			lRC.Retain();
			lRC.RemoveFromParent();
			lRC.SetParentElement(null);

			lRC.SetColor(SCDefaults.SC_CLEAR_COLOR);
			lCounterRes.AddChild(lRC);

			lCustomerObj.SetFlipped(true);
			CPoint lScale = lRC.GetScaleValue();
			// The x scale is negated to mirror the sprite, matching SetFlipped(true).
			// MoveToCounterExitPlace negates it back.
			lScale.x *= -1f;
			lRC.SetScaleValue(lScale);

			int lIdx = (int)lCustomerObj.GetChairID();
			Dictionary<string, List<int>> lOPlaces = lItem.GetOutputPlaces();

			CPoint lShowPt = CGeometry.CPointZero;
			// The "cust_pos" tags are indexed by the stored position, so that position must be
			// below the tag count. Example: 4 tags, position 1 and counter z-order 10 give a
			// z-order of 14, so lower positions draw above higher ones.
			if(lOPlaces.ContainsKey("cust_pos") && lOPlaces["cust_pos"].Count > 0){
				List<int> lTags = lOPlaces["cust_pos"];
				CRenderElement lCusPosEle = lCounterRes.ChildWithTag(lTags[lIdx]);
				if(lCusPosEle != null){
					lCusPosEle.SetIsVisible(false);
					lCusPosEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
					lCusPosEle.ClearGraphics();
					lShowPt = lCusPosEle.GetFrame().origin;

					lRC.SetZOrder(lCounterRes.GetZorder()+(lOPlaces["cust_pos"].Count-lIdx)+1);
				}
			}

			// The parent is sorted so the new z-order takes effect. With no matching slot the
			// customer sits at the origin of the counter element.
			lRC.GetParentElement().Sort();
			CRect lFr = lRC.GetFrame();
			lFr.origin = lShowPt;
			lRC.SetFrame(lFr,false);

			lCustomerObj.SetCurrentExpression("sitting");
			lRC.Release();

			// The counter order arrives after 10 plus Random.Range(0,10) minus 5, so between 5 and
			// 14.
			float lDedayTime = 10;
			int lRandDelay = UnityEngine.Random.Range(0,10) - 5;
			lDedayTime+=lRandDelay;
			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageCounterOrderRecieved,mCustomerID,mCustomerID,lDedayTime,null,false);
		}

		/// <summary>
		/// Leaving the counter: the render frame is moved from counter-local to layer coordinates
		/// by adding the parent's origin. The mirror is undone and the element is moved back into
		/// the "Objects" layer. The tile is computed from the origin plus the draw offset, and the
		/// counter position is freed. The customer then walks one tile in +x and on to the end
		/// point.
		/// </summary>
		public void MoveToCounterExitPlace(){

			SCTileMapScene lTMS = SCGameObjectManager.Instance.GetTileMapScene();
			CTileMap lTM = lTMS.GetTileMapInfo();

			CRenderElement lGrp = lTM.GetTileMapLayerRenderElement("Objects");

			// Nothing happens when mCustomerID is 0 or the object is not a character.
			if(mCustomerID > 0){
				SCCharacterObject lChar = SCGameObjectManager.Instance.GetGameObjectFromId(mCustomerID) as SCCharacterObject;
				if(lChar != null){

					SCGameEntity lEnt = lChar.GetGameEntityRef();
					CRenderElement lRender = lChar.GetRenderElementRef();
					if(lRender != null){
						lRender.Retain();
					}

					if(lEnt != null && lRender != null){
						CPoint lOffsetPt = lEnt.GetDrawOffset(0);

						// Example: a frame origin of (5, 3) inside a counter element at (100, 40)
						// becomes (105, 43) in layer coordinates.
						CRenderElement lTableRender = lRender.GetParentElement(); 
						CRect lParRect = lTableRender.GetFrame();
						CRect lFr = lRender.GetFrame();
						lFr.origin.x += lParRect.origin.x;
						lFr.origin.y += lParRect.origin.y;

						lRender.SetFrame(lFr,false);

						CPoint lScale = lRender.GetScaleValue();
						lScale.x *= -1f;
						lRender.SetScaleValue(lScale);
						

						if(lGrp != null && lRender != null && lGrp != lRender.GetParentElement())
						{
							lGrp.AddChild(lRender);
						}

						CPoint lChrPos = lRender.GetFrame().origin;
						lChrPos.x += lOffsetPt.x;
						lChrPos.y += lOffsetPt.y;


						lChar.SetTilePosition(lTM.TileCoordForPosition(lChrPos));
						lChar.SetFlipped(false);
					}

					SCSpecialObject lSpecialObj = SCGameObjectManager.Instance.GetGameObjectFromId(lChar.GetTableID()) as SCSpecialObject;
					if(lSpecialObj != null)
					{
						lSpecialObj.LeaveCustomerFromPosition((int)lChar.GetChairID());
					}

					CPoint lTPos = lChar.GetTilePosition();
					lTPos.x += 1;
					lTPos.y += 0;

					
					int lspeed = lEnt.GetMoveSpeed()>0?lEnt.GetMoveSpeed():SCDefaults.SC_CUSTOMER_WALK_SPEED;

					uint lCurrntLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					if (SCUtilities.IsTutorialSchemaType2() && lCurrntLevelNumber < 5) {
						lspeed = SCDefaults.SC_CUSTOMER_AND_WAITER_SPEED_TILL_LEVEL_4;
					}

					SCMoveTask lMt1 = new SCMoveTask(lChar,lTPos,lspeed, false);
					QueueTask(lMt1);

					CPoint lTv = SCDefaults.SC_CUSTOMER_END_POINT;

					SCMoveTask lMt = new SCMoveTask(lChar,lTv,lspeed,true);
					lMt.SetTaskDidEndSelector(new CSelectorWithParam(ExitRestaurantMoveEnded));
					QueueTask(lMt);

					// If the element did not end up under the "Objects" layer, for example because
					// the layer was not found, it is detached from its parent.
					if(lRender != null){
						if(lGrp != lRender.GetParentElement())
						{
							lRender.RemoveFromParent();
						}
						// Release balances the Retain taken at the start of this method.
						lRender.Release();
					}
				}
			}
		}

	}
}
