/*
 * Runs a gardener character through seeding, harvesting, watering and walking by pairing queued
 * tasks with self-addressed timed messages. OnMessage offers a message to the head task first.
 * Request messages set a working state and queue an SCMoveTask to the info's "TileToMove",
 * followed by an SCGardenerTask holding the sender id, the receiver id and the kind of work. The
 * matching Do messages play an animation and dispatch a completion message to the gardener after a
 * delay. That message's handler sets Seeded, Harvested or Watered, the states that let
 * eSCMessageMoveToTile start a walk.
 */
using Neuron;
using UnityEngine;
using System.Collections.Generic;

namespace StarChef
{
	public class SCGardenerState : SCState
	{
		/// <summary>
		/// Used only by GardenerMoveDidEnd to find the character; it is 0 when built with the
		/// parameterless constructor.
		/// </summary>
		protected uint mGardenerID;
		/// <summary>
		/// Set only by OnMessage; Seeded, Harvested and Watered are the only states from which
		/// eSCMessageMoveToTile queues a walk.
		/// </summary>
		protected SCGardenerStateTypes mPresentState;
		protected bool mIsGardnerPaused;

		public SCGardenerState()
		{
			mPresentState = SCGardenerStateTypes.eSCGardenerStateIdle;
			mIsGardnerPaused = false;
			mGardenerID = 0;
		}

		public SCGardenerState(uint inGardenerID)
		{
			mPresentState = SCGardenerStateTypes.eSCGardenerStateIdle;
			mGardenerID = inGardenerID;
			mIsGardnerPaused = false;
		}
		
		public override void	Exit()
		{
			
		}
		
		public override bool OnMessage(SCMessage inMsg)
		{
			bool lDidHandle = false;
			// The head task may consume the message first, in which case none of the branches
			// below run.
			if(mTaskQ.Count > 0)
			{
				lDidHandle = mTaskQ[0].HandleMessage(inMsg);
			}
			if (!lDidHandle) 
			{
				if(inMsg.GetId() == SCMessagesID.eSCMessageGardenerMoveToSoil)
				{
					mPresentState = SCGardenerStateTypes.eSCGardenerStateSeeding;
					SCCharacterObject lGardener = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					SCGameEntity lGameEntity = lGardener.GetGameEntityRef();
					// The speed is truncated to int, so any value that truncates to 0 falls back
					// to 400.
					int lMoveSpeed = (int) lGameEntity.GetMoveSpeed();
					if(lMoveSpeed == 0)
					{
						lMoveSpeed = 400;
					}
					Dictionary<string, object> lInfo = inMsg.GetInfo();
					CPoint lTileToMove = (CPoint)lInfo["TileToMove"];
					SCMoveTask lMoveTask = new SCMoveTask(lGardener, lTileToMove, lMoveSpeed, true);
					// The move task is queued ahead of the gardener task, so the walk comes before
					// the work; its end callback only sets the "pause" expression.
					QueueTask(lMoveTask);
					lMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(GardenerMoveDidEnd));
					// The request's sender and receiver ids travel with the task, and
					// eScGardenerTaskSeed marks it as seed work.
					SCGardenerTask lGardenerTask = new SCGardenerTask(inMsg.GetSenderId(), inMsg.GetReceiverId(), SCGardenerTasks.eScGardenerTaskSeed);
					QueueTask(lGardenerTask);
					lDidHandle = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageGardenerDoSeed)
				{
					SCCharacterObject lGardener = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					CRenderElement lRenderElement = lGardener.GetRenderElementRef();
					CPoint lScaleValue = lRenderElement.GetScaleValue();
					// Horizontal scale is forced to +1 while y is kept, undoing any -1 left by a
					// tree harvest.
					lRenderElement.SetScaleValue(CGeometry.CPointMake(1,lScaleValue.y));
					lGardener.SetCurrentExpression("seed");
					SCSpineCharacterObject lSpineRef =  lRenderElement.gameObject.GetComponentInChildren<SCSpineCharacterObject>();
					if(lSpineRef!=null)
						lSpineRef.SetSeedPosition();
					// The delay is 2 normally and 0.5 when more than two tasks are queued, e.g.
					// three queued tasks give 0.5.
					float lTime = 2;
					if(mTaskQ.Count > 2)
					{
						lTime = 0.5f;
					}
					// The Seeded message is addressed from and to the gardener itself, carrying no
					// info.
					SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageGardenerSeeded, inMsg.GetReceiverId(), inMsg.GetReceiverId(), lTime, null, false);
					lDidHandle = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageGardenerSeeded)
				{
					SCCharacterObject lGardener = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					CRenderElement lRenderElement = lGardener.GetRenderElementRef();
					SCSpineCharacterObject lSpineRef =  lRenderElement.gameObject.GetComponentInChildren<SCSpineCharacterObject>();
					if(lSpineRef!=null)
						lSpineRef.ResetPosition();
					mPresentState = SCGardenerStateTypes.eSCGardenerStateSeeded;
					lDidHandle = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageGardenerHarvestCrop)
				{
					mPresentState = SCGardenerStateTypes.eSCGardenerStateHarvesting;
					SCCharacterObject lGardener = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					SCGameEntity lGameEntity = lGardener.GetGameEntityRef();
					int lMoveSpeed = (int) lGameEntity.GetMoveSpeed();
					if(lMoveSpeed == 0)
					{
						lMoveSpeed = 400;
					}
					// A backlog of more than two tasks overrides any speed with 800; for example,
					// entity speed 250 with three queued tasks gives 800.
					if(mTaskQ.Count > 2)
					{
						lMoveSpeed =800;
					}
					Dictionary<string, object> lInfo = inMsg.GetInfo();
					CPoint lTileToMove = (CPoint)lInfo["TileToMove"];
					SCMoveTask lMoveTask = new SCMoveTask(lGardener, lTileToMove, lMoveSpeed, true);
					QueueTask(lMoveTask);
					lMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(GardenerMoveDidEnd));
					SCGardenerTask lGardenerTask = new SCGardenerTask(inMsg.GetSenderId(), inMsg.GetReceiverId(), SCGardenerTasks.eScGardenerTaskHarvest);
					QueueTask(lGardenerTask);
					lDidHandle = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageGardenerDoHarvest)
				{
					SCCharacterObject lGardener = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					// The sender id names the object being harvested, and its entity subtype picks
					// the animation, sound and facing.
					SCGameObject lObject = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetSenderId());
					SCGameEntity lEntity = lObject.GetGameEntityRef();
					// Subtype 4 flips scale x to -1 with "harvest_tree" and the leaves sound;
					// subtype 5 keeps the current scale; any other subtype forces x to +1. Both
					// non-4 cases use "harvest" and the scissors sound.
					if(lEntity.GetEntitySubType() == 4)
					{

						CRenderElement lRenderElement = lGardener.GetRenderElementRef();
						CPoint lScaleValue = lRenderElement.GetScaleValue();
						lRenderElement.SetScaleValue(CGeometry.CPointMake(-1,lScaleValue.y));
						lGardener.SetCurrentExpression("harvest_tree");
						SCAudioManager.SC_PLAY_SFX_REPEAT("leaves_crunch_01_48k");
					}
					else if(lEntity.GetEntitySubType() == 5)
					{
						lGardener.SetCurrentExpression("harvest");
						SCAudioManager.SC_PLAY_SFX_REPEAT("scissors_snip03_48k");
					}
					else
					{
						SCAudioManager.SC_PLAY_SFX_REPEAT("scissors_snip03_48k");
						CRenderElement lRenderElement = lGardener.GetRenderElementRef();
						CPoint lScaleValue = lRenderElement.GetScaleValue();
						lRenderElement.SetScaleValue(CGeometry.CPointMake(1,lScaleValue.y));
						lGardener.SetCurrentExpression("harvest");
					}
					// The delay is 0.8 normally and 0.2 with more than two tasks queued.
					float lTime = 0.8f;
					if(mTaskQ.Count > 2)
					{
						lTime = 0.2f;
					}
					SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageGardenerHarvested, inMsg.GetReceiverId(), inMsg.GetReceiverId(), lTime, null, false);
					lDidHandle = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageGardenerHarvested)
				{
					// Whichever repeating harvest sound DoHarvest started is stopped before the
					// state becomes Harvested.
					if(SCAudioManager.SC_IS_SFX_PLAYING("scissors_snip03_48k"))
					{
						SCAudioManager.SC_STOP_SFX_REPEAT("scissors_snip03_48k");
					}
					if(SCAudioManager.SC_IS_SFX_PLAYING("leaves_crunch_01_48k"))
					{
						SCAudioManager.SC_STOP_SFX_REPEAT("leaves_crunch_01_48k");
					}
					mPresentState = SCGardenerStateTypes.eSCGardenerStateHarvested;
					lDidHandle = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageMoveToTile)
				{
					// From any other state the request is dropped, yet lDidHandle is still set
					// below, so base.OnMessage never sees it.
					if((mPresentState == SCGardenerStateTypes.eSCGardenerStateSeeded) || 
					   (mPresentState == SCGardenerStateTypes.eSCGardenerStateHarvested) || (mPresentState == SCGardenerStateTypes.eSCGardenerStateWatered))
					{
						mPresentState = SCGardenerStateTypes.eSCGardenerStateWalking;
						SCCharacterObject lGardener = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
						SCGameEntity lGameEntity = lGardener.GetGameEntityRef();
						int lMoveSpeed = (int) lGameEntity.GetMoveSpeed();
						if(lMoveSpeed == 0)
						{
							lMoveSpeed = 400;
						}
						Dictionary<string, object> lInfo = inMsg.GetInfo();
						CPoint lTileToMove = (CPoint)lInfo["TileToMove"];
						SCMoveTask lMoveTask = new SCMoveTask(lGardener, lTileToMove, lMoveSpeed, true);
						QueueTask(lMoveTask);
						lMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(GardenerMoveDidEnd));
						// A Stand task after the move leaves a head task that the
						// eSCMessageGardenerWait branch recognises.
						SCGardenerTask lGardenerTask = new SCGardenerTask(inMsg.GetSenderId(), inMsg.GetReceiverId(), SCGardenerTasks.eScGardenerTaskStand);
						QueueTask(lGardenerTask);
					}
					lDidHandle = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageGardenerWait)
				{
					// Idle is set only when the head task is an SCGardenerTask of kind Stand; any
					// other head leaves the state unchanged.
					if(mTaskQ.Count > 0 && mTaskQ[0] != null)
					{
						SCGardenerTask lGardenerTask = mTaskQ[0] as SCGardenerTask;
						if(lGardenerTask != null && (lGardenerTask.GetGardenerTask() == SCGardenerTasks.eScGardenerTaskStand))
						{
							mPresentState = SCGardenerStateTypes.eSCGardenerStateIdle;
						}
					}
					// "stand_1" plays whenever the state is Idle, including when it was already
					// Idle before this message.
					if(mPresentState == SCGardenerStateTypes.eSCGardenerStateIdle)
					{
						SCCharacterObject lGardener = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
						lGardener.SetCurrentExpression("stand_1");
					}
					lDidHandle = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageGardenerWaterTheCrop)
				{
					mPresentState = SCGardenerStateTypes.eSCGardenerStateWatering;
					SCCharacterObject lGardener = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					SCGameEntity lGameEntity = lGardener.GetGameEntityRef();
					int lMoveSpeed = (int) lGameEntity.GetMoveSpeed();
					if(lMoveSpeed == 0)
					{
						lMoveSpeed = 400;
					}
					Dictionary<string, object> lInfo = inMsg.GetInfo();
					CPoint lTileToMove = (CPoint)lInfo["TileToMove"];
					SCMoveTask lMoveTask = new SCMoveTask(lGardener, lTileToMove, lMoveSpeed, true);
					QueueTask(lMoveTask);
					lMoveTask.SetTaskDidEndSelector(new CSelectorWithParam(GardenerMoveDidEnd));
					SCGardenerTask lGardenerTask = new SCGardenerTask(inMsg.GetSenderId(), inMsg.GetReceiverId(), SCGardenerTasks.eScGardenerTaskWatering);
					QueueTask(lGardenerTask);
					lDidHandle = true;
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageGardenerDoWatering)
				{
					SCCharacterObject lGardener = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
					lGardener.SetCurrentExpression("water");
					// The delay is 4 normally and 1 with more than two tasks queued.
					float lTime = 4;
					if(mTaskQ.Count > 2)
					{
						lTime = 1f;
					}
					SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageGardenerWatered, inMsg.GetReceiverId(), inMsg.GetReceiverId(), lTime, null, false);
					lDidHandle = true;
					// The watering sound plays here and again when eSCMessageGardenerWatered is
					// handled.
					SCAudioManager.SC_PLAY_SFX("starchef_watering");
				}
				if(inMsg.GetId() == SCMessagesID.eSCMessageGardenerWatered)
				{
					SCAudioManager.SC_PLAY_SFX("starchef_watering");
					mPresentState = SCGardenerStateTypes.eSCGardenerStateWatered;
					lDidHandle = true;
				}
				
			}
			if (!lDidHandle)
						lDidHandle = base.OnMessage(inMsg);
			return lDidHandle;
		}

		public override void Execute(float inDelta)
		{
			// Pausing leaves mTaskQ as it is and only keeps base.Execute from running.
			if(!mIsGardnerPaused)
			{
				base.Execute(inDelta);
			}
		}

		public void SetIsGradnerPaused(bool inVal)
		{
			mIsGardnerPaused = inVal;
		}

		/// <summary>
		/// A Stand task is queued for the given id, then eSCMessageGardenerWait is dispatched to
		/// that id with zero delay, and finally the backyard manager's
		/// RevertAnyGardenerRelatedUpdate runs.
		/// </summary>
		public void AddWaitingTask(uint inObjectId)
		{
			SCGardenerTask lGardenerTask = new SCGardenerTask(inObjectId, inObjectId, SCGardenerTasks.eScGardenerTaskStand);
			QueueTask(lGardenerTask);
			SCMessageDispatcher.Instance ().DispatchMessage (SCMessagesID.eSCMessageGardenerWait, inObjectId, inObjectId, 0, null, true);
			SCBackYardManager.Instance.RevertAnyGardenerRelatedUpdate();
		}

		/// <summary>
		/// inObj is ignored; the character is looked up by mGardenerID rather than by a message id.
		/// </summary>
		public void GardenerMoveDidEnd(object inObj)
		{
			SCCharacterObject lGardener = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mGardenerID);
			lGardener.SetCurrentExpression("pause");
		}

	}
}
