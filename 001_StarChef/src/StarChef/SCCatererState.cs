/*
 * Drives a caterer character through a round trip: it walks to a truck spot, takes an order, then
 * walks back to its default spot and goes idle. Incoming messages are offered first to the task at
 * the front of the queue. If that task does not handle them, two move messages are turned into
 * queued move tasks. Each move task calls back into this state when it finishes. The truck-spot
 * callback dispatches the move-home message itself, so one message starts the whole trip.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Neuron;

namespace StarChef{
public class SCCatererState : SCState {

	/// <summary>
	/// Game object id of this caterer. The reach callbacks look the character up by this id, so it
	/// must match the receiver id of the move messages. The parameterless constructor leaves it at
	/// 0.
	/// </summary>
	protected int mCatererID;
	protected SCCatererStateTypes mPresentState;
	/// <summary>
	/// While true, Execute skips the base update, so queued tasks do not advance.
	/// </summary>
	protected bool mIsCatererPaused;

	public SCCatererState()
	{
		mPresentState = SCCatererStateTypes.eSCCatererStateIdle;
		mIsCatererPaused = false;
		mCatererID = 0;
	}

	public SCCatererState(int inCatererID)
	{
		mPresentState = SCCatererStateTypes.eSCCatererStateIdle;
		mCatererID = inCatererID;
		mIsCatererPaused = false;

	}


	private SCCatererStateTypes GetPresentState()
	{
		return mPresentState;
	}


	public override void Exit()
	{

	}

 public override bool OnMessage(SCMessage inMsg)
	{
		bool lSuccess = false;
		// The front task gets the message first; this state handles it only if that task declines
		// or the queue is empty.
		if(mTaskQ.Count>0)
	    lSuccess = mTaskQ[0].HandleMessage(inMsg);
		
		if(!lSuccess)
		{
	   	if(inMsg.GetId() == SCMessagesID.eSCMessageCatererMoveToTruckPlace)
		{
			//move to the location
			mPresentState =SCCatererStateTypes.eSCCatererStateWalking;
			SCCharacterObject lPersonObj = (SCCharacterObject)(SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId()));
			SCGameEntity lPersonEntity = lPersonObj.GetGameEntityRef();
			int lSpeed= lPersonEntity.GetMoveSpeed();
			// A move speed of 0 falls back to 400 so the move task still advances.
			if(lSpeed == 0 )
			lSpeed= 400;
			Dictionary<string , object > lInfo = inMsg.GetInfo();
			// The info must carry a CPoint under "TileToMove"; a missing key makes the dictionary
			// indexer throw.
			CPoint lTileToMove = (CPoint) lInfo["TileToMove"];
			SCMoveTask lTask = new SCMoveTask(lPersonObj, lTileToMove, lSpeed, true);
		    lTask.SetHandlerTarget(this);
			// When this walk ends, CatererReachedTruckPlace runs and starts the walk back.
			lTask.SetTaskDidEndSelector(new CSelectorWithParam(CatererReachedTruckPlace));
			QueueTask(lTask);
			lSuccess = true;
		}
		if(inMsg.GetId() == SCMessagesID.eSCMessageCatererMoveToDefaultPlace)
		{
			//move to the location
			mPresentState =SCCatererStateTypes.eSCCatererStateWalking;
			SCCharacterObject lPersonObj = (SCCharacterObject)(SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId()));
			SCGameEntity lPersonEntity = lPersonObj.GetGameEntityRef();
			int lSpeed= lPersonEntity.GetMoveSpeed();
			if(lSpeed == 0 )
			lSpeed= 400;
			Dictionary<string , object > lInfo = inMsg.GetInfo();
			CPoint lTileToMove = (CPoint) lInfo["TileToMove"];
			SCMoveTask lTask = new SCMoveTask(lPersonObj, lTileToMove, lSpeed, true);
		    lTask.SetHandlerTarget(this);
			// When this walk ends, CatererReachedDefaultPlace puts the caterer back to idle.
			lTask.SetTaskDidEndSelector(new CSelectorWithParam(CatererReachedDefaultPlace));
			QueueTask(lTask);
			lSuccess = true;
		}
		}
		// Messages taken by neither the front task nor the two move cases go to the base state.
		if(!lSuccess)
			lSuccess = base.OnMessage(inMsg);
		return lSuccess;
	}

  	
    public override void Execute(float inDelta)
	{
		if(!mIsCatererPaused)
		base.Execute (inDelta);
	  
	}

    /// <summary>
    /// Waves, queues the note-taking expression and enters the taking-order state. It then
    /// dispatches a move-to-default message carrying the source position, which OnMessage turns
    /// into the return walk.
    /// </summary>
    public void CatererReachedTruckPlace(System.Object inObj)
		{

		    SCCharacterObject lObj = (SCCharacterObject)(SCGameObjectManager.Instance.GetGameObjectFromId((uint)mCatererID));
			lObj.SetCurrentExpression("wave");
			lObj.PlayNextExpression("take_note", false);
			mPresentState = SCCatererStateTypes.eSCCatererStateTakingOrder;
			Dictionary<string , object > lInfo = new Dictionary<string , object>();
			CPoint lTileToMove = SCDefaults.SC_CATERER_SOURCE_POSITION;
			lInfo.Add("TileToMove", lTileToMove);
			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageCatererMoveToDefaultPlace, 0, (uint)mCatererID,12, lInfo, false);
		}

    /// <summary>
    /// Ends the round trip by resetting the expression and returning to idle.
    /// </summary>
    public void CatererReachedDefaultPlace(System.Object inObj)
		{
		  SCCharacterObject lObj = (SCCharacterObject)(SCGameObjectManager.Instance.GetGameObjectFromId((uint)mCatererID));
			lObj.SetCurrentExpression("idle0");
			mPresentState = SCCatererStateTypes.eSCCatererStateIdle;
	    }

	
}
}
