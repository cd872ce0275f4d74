/*
 * Moves a delivery character between locations on message request and reacts when each ride ends.
 * OnMessage offers a message to the head of mTaskQ first. Otherwise, four message ids each set the
 * state to Riding and queue an SCMoveTask that rides the receiver to the CPoint stored under
 * "TileToMove", with an end callback chosen per message. The callbacks set Wait or Idle, and the
 * two booth arrivals also update order state, UI, bike animations and the tutorial. Execute runs
 * queued tasks only while the character is not paused.
 */
using Neuron;
using UnityEngine;
using System.Collections.Generic;

namespace StarChef
{
	public class SCDeliveryGuyState : SCState
	{
		/// <summary>
		/// Read only by the arrival callbacks; the parameterless constructor leaves it 0.
		/// </summary>
		protected uint mDeliveryGuyID;
		/// <summary>
		/// Idle at construction, Riding once a move message is handled, then Wait or Idle from the
		/// arrival callbacks.
		/// </summary>
		protected SCDeliveryGuyStateTypes mPresentState;
		/// <summary>
		/// When true, Execute skips base.Execute so queued tasks stop advancing, while OnMessage
		/// still handles messages.
		/// </summary>
		protected bool mIsDeliveryGuyPaused;
		
		public SCDeliveryGuyState()
		{
			mPresentState = SCDeliveryGuyStateTypes.eSCDeliveryGuyStateIdle;
			mIsDeliveryGuyPaused = false;
			mDeliveryGuyID = 0;
		}

		public SCDeliveryGuyState(uint inGuyID)
		{
			mPresentState = SCDeliveryGuyStateTypes.eSCDeliveryGuyStateIdle;
			mDeliveryGuyID = inGuyID;
			mIsDeliveryGuyPaused = false;
		}

		public SCDeliveryGuyStateTypes GetPresentState()
		{
			return mPresentState;
		}

		public void SetIsGradnerPaused(bool inVal)
		{
			mIsDeliveryGuyPaused = inVal;
		}

		public bool IsStateRiding()
		{
			return (mPresentState == SCDeliveryGuyStateTypes.eSCDeliveryGuyStateRiding);
		}

		
		public override void	Exit()
		{
			
		}
		
		public override bool OnMessage(SCMessage inMsg)
		{
			bool lDidHandle = false;
			// The head task gets the first chance, so a message it consumes never reaches the
			// branches below.
			if(mTaskQ.Count > 0)
			{
				lDidHandle = mTaskQ[0].HandleMessage(inMsg);
			}
			if (!lDidHandle) 
			{
				if(inMsg.GetId() == SCMessagesID.eSCMessageDeliveryGuyMoveToBoothAfterBreak)
				{
					
					mPresentState = SCDeliveryGuyStateTypes.eSCDeliveryGuyStateRiding;
					// The character comes from the message receiver id, not from mDeliveryGuyID.
					SCCharacterObject lDeliveryGuy = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					SCGameEntity lGameEntity = lDeliveryGuy.GetGameEntityRef();
					// Truncation to int means a speed below 1, such as 0.6, becomes 0 and takes
					// the 400 fallback.
					int lMoveSpeed = (int) lGameEntity.GetMoveSpeed();
					if(lMoveSpeed == 0)
					{
						lMoveSpeed = 400;
					}
					Dictionary<string, object> lInfo = inMsg.GetInfo();
					// The info must hold a CPoint under "TileToMove"; a missing key or a value of
					// another type throws here.
					CPoint lTileToMove = (CPoint)lInfo["TileToMove"];
					SCMoveTask lMoveTask = new SCMoveTask(lDeliveryGuy, lTileToMove, lMoveSpeed, true);
					lMoveTask.SetWalkExpressionName("ride");
					lMoveTask.SetHandlerTarget(this);
					// The four rides differ only in this end callback, plus the extra
					// UpdateCallBooth call in the collect ride.
					lMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(DeliveryGuyReachedBoothAfterBreak));
					QueueTask(lMoveTask);
					lDidHandle = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageDeliveryGuyMoveToBoothForDelivery)
				{
					
					mPresentState = SCDeliveryGuyStateTypes.eSCDeliveryGuyStateRiding;
					SCCharacterObject lDeliveryGuy = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					SCGameEntity lGameEntity = lDeliveryGuy.GetGameEntityRef();
					int lMoveSpeed = (int) lGameEntity.GetMoveSpeed();
					if(lMoveSpeed == 0)
					{
						lMoveSpeed = 400;
					}
					Dictionary<string, object> lInfo = inMsg.GetInfo();
					CPoint lTileToMove = (CPoint)lInfo["TileToMove"];
					SCMoveTask lMoveTask = new SCMoveTask(lDeliveryGuy, lTileToMove, lMoveSpeed, true);
					lMoveTask.SetWalkExpressionName("ride");
					lMoveTask.SetHandlerTarget(this);
					lMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(DeliveryGuyReachedBoothForDelivery));
					QueueTask(lMoveTask);
					lDidHandle = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageDeliveryGuyMoveToBreakLocation)
				{
					
					mPresentState = SCDeliveryGuyStateTypes.eSCDeliveryGuyStateRiding;
					SCCharacterObject lDeliveryGuy = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					SCGameEntity lGameEntity = lDeliveryGuy.GetGameEntityRef();
					int lMoveSpeed = (int) lGameEntity.GetMoveSpeed();
					if(lMoveSpeed == 0)
					{
						lMoveSpeed = 400;
					}
					Dictionary<string, object> lInfo = inMsg.GetInfo();
					CPoint lTileToMove = (CPoint)lInfo["TileToMove"];
					SCMoveTask lMoveTask = new SCMoveTask(lDeliveryGuy, lTileToMove, lMoveSpeed, true);
					lMoveTask.SetWalkExpressionName("ride");
					lMoveTask.SetHandlerTarget(this);
					lMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(DeliveryGuyReachedToBreakLocation));
					QueueTask(lMoveTask);
					lDidHandle = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageDeliveryGuyMoveToCollectLocation)
				{
					
					mPresentState = SCDeliveryGuyStateTypes.eSCDeliveryGuyStateRiding;
					SCUserInterfaceManager.Instance().GetGameScene().UpdateCallBooth(false);
					SCCharacterObject lDeliveryGuy = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					SCGameEntity lGameEntity = lDeliveryGuy.GetGameEntityRef();
					int lMoveSpeed = (int) lGameEntity.GetMoveSpeed();
					if(lMoveSpeed == 0)
					{
						lMoveSpeed = 400;
					}
					Dictionary<string, object> lInfo = inMsg.GetInfo();
					CPoint lTileToMove = (CPoint)lInfo["TileToMove"];
					SCMoveTask lMoveTask = new SCMoveTask(lDeliveryGuy, lTileToMove, lMoveSpeed, true);
					lMoveTask.SetWalkExpressionName("ride");
					lMoveTask.SetHandlerTarget(this);
					lMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(DeliveryGuyReachedToCollectLocation));
					QueueTask(lMoveTask);
					lDidHandle = true;
				}
				// lDidHandle stays false here, so this message also goes on to base.OnMessage.
				if(inMsg.GetId() == SCMessagesID.eSCMessageDeliveryGuyWait)
				{
					mPresentState = SCDeliveryGuyStateTypes.eSCDeliveryGuyStateWait;
				}
				
			}
			if (!lDidHandle)
						lDidHandle = base.OnMessage(inMsg);
			return lDidHandle;
		}


		/// <summary>
		/// Pausing leaves mTaskQ as it is and only keeps base.Execute from running.
		/// </summary>
		public override void Execute(float inDelta)
		{
			if(!mIsDeliveryGuyPaused)
			{
				base.Execute(inDelta);
			}
		}

		//Delivery Guy Tasks

		public void DeliveryGuyReachedBoothAfterBreak(object inObj)
		{
			// Order-now state 1 and UpdateCallBooth(false) come first, then the state becomes
			// Wait; inObj is not used.
			SCUserDetailsManager.Instance.SetOrderNowState(1);
			SCUserInterfaceManager.Instance().GetGameScene().UpdateCallBooth(false);
			SCCharacterObject lDeliveryGuy = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mDeliveryGuyID);
			mPresentState = SCDeliveryGuyStateTypes.eSCDeliveryGuyStateWait;
			// Starting from "ride", the idle, idle_loop and wave expressions are chained, each
			// swapping the "bike_carrier_full" slot to the bike_carrier.png image.
			lDeliveryGuy.SetCurrentExpression("ride");
			lDeliveryGuy.PlayNextExpressionWithImageChanges("idle", "bike_carrier_full", "assets/images/character/male/deliveryboy/001/bike_carrier.png", true, false);
			lDeliveryGuy.PlayNextExpressionWithImageChanges("idle_loop", "bike_carrier_full", "assets/images/character/male/deliveryboy/001/bike_carrier.png", true, false);
			lDeliveryGuy.PlayNextExpressionWithImageChanges("wave", "bike_carrier_full", "assets/images/character/male/deliveryboy/001/bike_carrier.png", true, false);
			SCTutorialManager.Instance().GetTutorialHandler().DeliveryGuyReachedCallBoothCallback();
		}

		//Order Arrived
		public void DeliveryGuyReachedBoothForDelivery(object inObj)
		{
			// Mirrors the post-break arrival, but with order-now state 3, hiding active dialogs
			// instead of updating the call booth, and swapping the "bike_carrier" slot to
			// bike_carrier_full.png.
			SCUserDetailsManager.Instance.SetOrderNowState(3);
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().HideActiveUIDialogs();
			SCCharacterObject lDeliveryGuy = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mDeliveryGuyID);
			mPresentState = SCDeliveryGuyStateTypes.eSCDeliveryGuyStateWait;
			lDeliveryGuy.SetCurrentExpression("ride");
			lDeliveryGuy.PlayNextExpressionWithImageChanges("idle", "bike_carrier", "assets/images/character/male/deliveryboy/001/bike_carrier_full.png", true, false);
			lDeliveryGuy.PlayNextExpressionWithImageChanges("idle_loop", "bike_carrier", "assets/images/character/male/deliveryboy/001/bike_carrier_full.png", true, false);
			lDeliveryGuy.PlayNextExpressionWithImageChanges("wave", "bike_carrier", "assets/images/character/male/deliveryboy/001/bike_carrier_full.png", true, false);
			SCTutorialManager.Instance().GetTutorialHandler().DeliveryGuyArrivedWithItemCallBoothCallback();
		}

		/// <summary>
		/// These two callbacks leave the character alone and only return the state to Idle, so
		/// IsStateRiding turns false.
		/// </summary>
		public void DeliveryGuyReachedToBreakLocation(object inObj)
		{
			mPresentState = SCDeliveryGuyStateTypes.eSCDeliveryGuyStateIdle;
		}

		public void DeliveryGuyReachedToCollectLocation(object inObj)
		{
			mPresentState = SCDeliveryGuyStateTypes.eSCDeliveryGuyStateIdle;
		}
	}
}
