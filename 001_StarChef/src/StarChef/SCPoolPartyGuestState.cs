/*
 * Runs one pool-party guest as a state whose guest sub-state (an SC_POOL_PARTY_GUEST_STATE int)
 * changes only through SetGuestState, which runs OnExit for the old value and OnEnter for the new
 * one. Dispatcher messages start each phase. GoToParty walks the guest in, and the walk's end
 * moves it to REACH_SHOWER_ROOM. Move-task, animation and expression-end callbacks then carry the
 * guest through the shower-room door, an outfit change and back out. DecideWhatToDo sends the
 * guest to dance, float or sit, and from FLOAT the Execute timer can start the slider chain.
 * Nearly every method finds the character through mGuestId, and the room, chair, slider, ladder
 * and tile fields must be set before the callbacks that read them fire.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// Keeps mGuestState apart from the base state machine. Execute switches on it, and
	/// OnEnter/OnExit release or claim the ids and tiles tied to each value.
	/// </summary>
	public class SCPoolPartyGuestState : SCState
	{
		//////////////////////////////////////////////////////////////////
		#region Member Variables
		
		protected int mGuestId;
		protected int mGuestState;
		/// <summary>
		/// Chosen when REACH_SHOWER_ROOM is entered and zeroed when it is left. The door and shower
		/// callbacks all look the room up by this id, so they must finish before the guest leaves
		/// that state.
		/// </summary>
		protected int mShowerRoomId;
		/// <summary>
		/// Written by DecideWhatToDo before ReachChair or ReachedChair reads it, and zeroed by
		/// OnExit(SIT).
		/// </summary>
		protected int mChairId;
		/// <summary>
		/// Picked in ReachPoolLadder and read when the walk ends in ReachedPoolLadder. Nothing here
		/// clears it.
		/// </summary>
		protected int mPoolLadderId;
		/// <summary>
		/// Set from the manager in the FLOAT timer branch, where a value above 0 means a slider was
		/// found. OnExit(SLIDE) zeroes it.
		/// </summary>
		protected int mSliderId;
		/// <summary>
		/// The sender id of the Play message. Played later looks this object up to collect
		/// happiness.
		/// </summary>
		protected int mHappinessBubbleId;

		/// <summary>
		/// Idle-expression timer in inDelta units. Random.Range(0, 100) on ints returns 0..99, so
		/// the durations here are 30..129 or 50..149.
		/// </summary>
		protected double mGuestStateDuration;
		/// <summary>
		/// Grows only while it is below the duration, so it parks just past the limit until a
		/// branch resets it.
		/// </summary>
		protected double mGuestStateAccum;
	   
		/// <summary>
		/// The character's frame origin in its old parent, saved before it is put inside the shower
		/// room. ReachedShowerRoomDoorFromInside puts it back.
		/// </summary>
		protected CPoint mShowerRoomDoorAbsolutePos;
		/// <summary>
		/// The front element's rest origin inside the room, used as the target of the exit
		/// animation.
		/// </summary>
		protected CPoint mShowerRoomDoorRelativePos;
		
		/// <summary>
		/// CPointZero means no tile. OnExit(DANCE) resets it to that value.
		/// </summary>
		protected CPoint mDanceTilePosition;
		/// <summary>
		/// Kept through OnExit(FLOAT) because ReachedPool and SlidedPoolSlider read it after the
		/// state has moved on.
		/// </summary>
		protected CPoint mFloatTilePosition;
		
		#endregion
		
		//////////////////////////////////////////////////////////////////
		#region Constructors
		
		public SCPoolPartyGuestState()
		{
			// Ids start at 0, which the checks below treat as "none" (for example mSliderId > 0).
			mGuestId = 0;
			mGuestState = 0;
			mShowerRoomId = 0;
			mChairId = 0;
			mSliderId = 0;
			mHappinessBubbleId = 0;
			mGuestStateDuration = 0;
			mGuestStateAccum = 0;
			mShowerRoomDoorAbsolutePos = CGeometry.CPointZero;
			mShowerRoomDoorRelativePos = CGeometry.CPointZero;
			mDanceTilePosition = CGeometry.CPointZero;
			mFloatTilePosition = CGeometry.CPointZero;
		}
		
		#endregion
	    	
	    	//////////////////////////////////////////////////////////////////
	    	#region Functionality
	    	
	    	public void SetGuestId(int inId)
	    	{
	    		mGuestId = inId;
	    	}
	    	
	    	public int GetGuestId()
	    	{
	    		return mGuestId;
	    	}
	    	
	    	public int GetGuestState()
	    	{
	    		return mGuestState;
	    	}
	    	
	    	public int GetShowerRoomId()
	    	{
	    		return mShowerRoomId;
	    	}
	    	
	    	public int GetChairId()
	    	{
	    		return mChairId;
	    	}
	    	
	    	public int GetPoolLadderId()
	    	{
	    		return mPoolLadderId;
	    	}
	    	
	    	public int GetSliderId()
	    	{
	    		return mSliderId;
	    	}
	    	
	    	public void SetHappinessBubbleId(int inId)
	    	{
	    		mHappinessBubbleId = inId;
	    	}
	    	
	    	public int GetHappinessBubbleId()
	    	{
	    		return mHappinessBubbleId;
	    	}
	    	
	    	public void SetDanceTilePosition(CPoint inTilePosition)
	    	{
	    		mDanceTilePosition = inTilePosition;
	    	}
	    	
	    	public CPoint GetDanceTilePosition()
	    	{
	    		return mDanceTilePosition;
	    	}
	    	
	    	public void SetFloatTilePosition(CPoint inTilePosition)
	    	{
	    		mFloatTilePosition = inTilePosition;
	    	}
	    	
	    	public CPoint GetFloatTilePosition()
	    	{
	    		return mFloatTilePosition;
	    	}
	    	
	    	public override void Enter()
	    	{
	    		base.Enter();
	    	}
	    	
	    	/// <summary>
	    	/// Per-tick update. It advances the shared timer, then only DANCE, SIT and FLOAT act
	    	/// when it runs out; other sub-states just let it run.
	    	/// </summary>
	    	public override void Execute(float inDelta)
	    	{
	    		base.Execute(inDelta);
	    		
	    		// Example: with a duration of 40 and an accum of 39.5, a delta of 1 gives 40.5.
	    		// The branch below fires and then resets accum to 0.
	    		if (mGuestStateAccum < mGuestStateDuration)
	    		{
	    			mGuestStateAccum += inDelta;
	    		}
	    		
	    		switch (GetGuestState())
	    		{
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.DANCE:
	    				if (mGuestStateAccum >= mGuestStateDuration)
	    				{
	    					// Queues one randomly chosen dance variant and draws a new wait of
	    					// 30..129.
	    					PlayNextExpressionOfType("dance");
	    					
	    					mGuestStateAccum = 0;
	    					mGuestStateDuration = 30 + UnityEngine.Random.Range(0, 100);
	    				}
	    				break;
	    				
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.SIT:
	    				if (mGuestStateAccum >= mGuestStateDuration)
	    				{
	    					// Range(0, 2) yields 0 or 1, so drink and wave each have a one-in-two
	    					// chance. Both are followed by sit, so the guest returns to the
	    					// sitting pose.
	    					if (UnityEngine.Random.Range(0, 2) > 0)
	    					{
	    						PlayNextExpressionOfType("drink");
	    						PlayNextExpressionOfType("sit");
	    					}
	    					else
	    					{
	    						PlayNextExpressionOfType("wave");
	    						PlayNextExpressionOfType("sit");
	    					}
	    					
	    					mGuestStateAccum = 0;
	    					mGuestStateDuration = 30 + UnityEngine.Random.Range(0, 100);
	    				}
	    				break;
	    				
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.FLOAT:
	    				// Neither the accumulator nor the duration is reset in this branch. While
	    				// the slider is disabled the timer stays expired and this check runs again
	    				// every tick.
	    				if (mGuestStateAccum >= mGuestStateDuration)
	    				{
	    					if (SCGameVariablesConfigManager.Instance().IsPoolPartySliderEnabled())
	    					{
	    						// Needs an empty task queue, so a guest still walking or floating
	    						// to its tile is not pulled onto the slider, and it needs at least
	    						// one expression key containing "climb".
	    						if (GetTasks().Count == 0 && HasExpressionOfType("climb"))
	    						{
	    							SCCharacterObject guestObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
	    							mSliderId = SCPoolPartyManager.Instance.GetRandomSliderId(guestObject);
	    							
	    							// A slider was found, so GetReadyToClimb switches to SLIDE and
	    							// the timer is restarted there.
	    							if (mSliderId > 0)
	    							{
	    								GetReadyToClimb();
	    							}
	    							else
	    							{
	    								// No slider was free. Only the duration is redrawn and
	    								// accum keeps its value, so an accum of 60 with a new
	    								// duration of 80 retries after 20 more units.
	    								mGuestStateDuration = 50 + UnityEngine.Random.Range(0, 100);
	    							}
	    						}
	    						else
									{
	    								// Same retry as above, for a guest that is busy or has no
	    								// climb expression.
	    								mGuestStateDuration = 50 + UnityEngine.Random.Range(0, 100);
	    						}
	    					}
	    				}
	    				break;
	    		}
	    	}

	    	public override void Exit()
			{
				base.Exit();
			}
				
			/// <summary>
			/// Returns true only for messages it acted on. Dance, Sit, Float and Slide fall through
			/// and report false.
			/// </summary>
			public override bool OnMessage(SCMessage inMsg)
			{
				bool handled = false;
				
				switch (inMsg.GetId())
	    		{
	    			case SCMessagesID.eSCMessagePoolPartyGuestGoToParty:
	    				// Walks to tile (191, 175). ReachedPoolPartyArea runs when the move task
	    				// ends.
	    				MoveToTilePosition(CGeometry.CPointMake(191, 175), new CSelectorWithParam(ReachedPoolPartyArea));
	    				handled = true;
	    				break;
	    				
	    			case SCMessagesID.eSCMessagePoolPartyGuestDoParty:
	    				// Skips the shower-room sequence. The guest changes outfit and is placed
	    				// straight at its chosen spot because shouldWalk is false.
	    				WearPartyOutfits();
	    				DecideWhatToDo(false);
	    				handled = true;
	    				break;
	    				
	    			case SCMessagesID.eSCMessagePoolPartyGuestWearPartyOutfits:
	    				WearPartyOutfits();
	    				StandStill();
	    				// Sent by EnteredShowerRoom. After the outfit swap it sends
	    				// LeaveShowerRoom to this guest's id with a 0.5f argument, which starts
	    				// the exit animation.
	    				SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessagePoolPartyGuestLeaveShowerRoom, 0, (uint)mGuestId, 0.5f, null, false);
	    				handled = true;
	    				break;
	    				
	    			case SCMessagesID.eSCMessagePoolPartyGuestLeaveShowerRoom:
	    				ReachShowerRoomDoorFromInside();
	    				handled = true;
	    				break;
	    				
	    			case SCMessagesID.eSCMessagePoolPartyGuestDance:
	    				break;
	    				
	    			case SCMessagesID.eSCMessagePoolPartyGuestSit:
	    				break;
	    				
	    			case SCMessagesID.eSCMessagePoolPartyGuestFloat:
	    				break;
	    				
	    			case SCMessagesID.eSCMessagePoolPartyGuestSlide:
	    				break;
	    				
	    			case SCMessagesID.eSCMessagePoolPartyGuestRequestPlay:
	    				// The OnEnter case for MENU_READY turns on the character's control
	    				// element.
	    				SetGuestState(SCDefaults.SC_POOL_PARTY_GUEST_STATE.MENU_READY);
	    				handled = true;
						break;
						
	    			case SCMessagesID.eSCMessagePoolPartyGuestPlay:
	    				// Saved before Play because Played later collects from this object id.
	    				mHappinessBubbleId = (int)inMsg.GetSenderId();
	    			
	    				Play();
						handled = true;
	    				break;
	    		}
	    		
	    		return handled;
			}
			
			public override void SaveState()
	    	{
	    		base.SaveState();
	    	}
	    	
	    	public override void RestoreState()
	    	{
	    		base.RestoreState();
	    	}
	    	
	    	/// <summary>
	    	/// Entry actions for each sub-state. It is called only from SetGuestState, after the
	    	/// timer has been reset.
	    	/// </summary>
	    	public void OnEnter(int inState)
	    	{
	    		switch (inState)
	    		{
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.FREE:
	    				break;
	    				
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.REACH_SHOWER_ROOM:
	    				// Takes a random shower room, then starts the walk to its door. The chain
	    				// ends in DecideWhatToDo.
	    				mShowerRoomId = SCPoolPartyManager.Instance.GetRandomShowerRoomId();
	    				ReachShowerRoomDoorFromOutside();
	    				break;
	    				
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.DANCE:
	    				// DANCE and SIT set a random matching expression at once. FLOAT below
	    				// queues its expression through PlayNextExpressionOfType instead.
	    				SetExpressionOfType("dance");
	    				SCUnityCharacterLoader.Instance.StartAnimation(mGuestId);
	    				break;
	    				
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.SIT:
	    				SetExpressionOfType("sit");
	    				SCUnityCharacterLoader.Instance.StartAnimation(mGuestId);
	    				break;
	    				
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.FLOAT:
	    				PlayNextExpressionOfType("float");
	    				SCUnityCharacterLoader.Instance.StartAnimation(mGuestId);
	    				break;
	    				
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.SLIDE:
	    				break;
	    				
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.MENU_READY:
	    				{
		    				// Both the character object and its CControlElement may be missing.
		    				// Each missing one is skipped, and the state change still stands.
		    				SCCharacterObject guestObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
							if (guestObject != null)
							{
								CControlElement control = guestObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
								
								if (control != null)
								{
									control.SetIsActive(true);
								}
							}
	    				}
	    				break;
	    		}
	    	}
	    	
	    	/// <summary>
	    	/// Frees what a sub-state claimed. FLOAT frees nothing, so mFloatTilePosition survives
	    	/// the SLIDE round trip.
	    	/// </summary>
	    	public void OnExit(int inState)
	    	{
	    		switch (inState)
	    		{
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.REACH_SHOWER_ROOM:
	    				mShowerRoomId = 0;
	    				break;
	    				
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.DANCE:
	    				mDanceTilePosition = CGeometry.CPointZero; // Free the tile
	    				break;
	    				
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.SIT:
	    				mChairId = 0;
	    				break;
	    				
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.FLOAT:
	    				break;
	    				
	    			case SCDefaults.SC_POOL_PARTY_GUEST_STATE.SLIDE:
	    				mSliderId = 0;
	    				break;
	    				
	    			 case SCDefaults.SC_POOL_PARTY_GUEST_STATE.MENU_READY:
						{
							// Mirrors the MENU_READY entry by switching the same control element
							// off.
							SCCharacterObject guestObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
							if (guestObject != null)
							{
								CControlElement control = guestObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
								
								if (control != null)
								{
									control.SetIsActive(false);
								}
							}
						}
	    				break;
	    		}
	    	}
	    	
			/// <summary>
			/// The order matters: OnExit runs while mGuestState and the ids still hold the old
			/// values, and OnEnter sees the fresh timer. Setting the same state again runs both
			/// hooks again. A field that the current state's OnExit zeroes must be written after
			/// this call, not before.
			/// </summary>
			public void SetGuestState(int inState)
			{
				OnExit(mGuestState);
				
				mGuestState = inState;
				mGuestStateAccum = 0;
				// Every new sub-state starts with a 50..149 wait before its first timed action.
				mGuestStateDuration =  50 + UnityEngine.Random.Range(0, 100);
				
				OnEnter(mGuestState);
			}
			
			/// <summary>
			/// A substring match, so "float" also matches a key such as "float_02". Returns false
			/// when the entity is null or no key contains the text.
			/// </summary>
			public bool HasExpressionOfType(string inType)
			{
				bool outRes = false;
				SCCharacterObject characterObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
		    	SCCharacterEntity chaEntity = (SCCharacterEntity)(characterObject.GetGameEntityRef());
		    	
		    	if (chaEntity != null)
		    	{
		    		Dictionary<string, string> expInfo = chaEntity.GetAnimationInfo();
		    		
		    		foreach (string key in expInfo.Keys)
					{
						if (key.Contains(inType))
						{
							outRes = true;
							break;
						}
					}
		    	}
		    	
		    	return outRes;
			}
			
			/// <summary>
			/// Collects every animation key containing inType and sets one at random. With keys
			/// dance_01 and dance_02, Range(0, 2) picks index 0 or 1. With no match the expression
			/// is left unchanged.
			/// </summary>
			public void SetExpressionOfType(string inType)
			{
				List<string> infoList = new List<string>();
				SCCharacterObject characterObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
		    	SCCharacterEntity chaEntity = (SCCharacterEntity)(characterObject.GetGameEntityRef());
		    	
		    	if (chaEntity != null)
		    	{
		    		Dictionary<string, string> expInfo = chaEntity.GetAnimationInfo();
		    		
		    		foreach (string key in expInfo.Keys)
					{
						if (key.Contains(inType))
						{
							infoList.Add(key);
						}
					}
		    	}
		    	
		    	if (infoList.Count > 0)
		    	{
		    		characterObject.SetCurrentExpression(infoList[UnityEngine.Random.Range(0, infoList.Count)]);
		    	}
			}	
	    	
			/// <summary>
			/// Same selection as SetExpressionOfType, but the chosen key goes to PlayNextExpression
			/// instead of SetCurrentExpression.
			/// </summary>
			public void PlayNextExpressionOfType(string inType)
			{
				List<string> infoList = new List<string>();
				SCCharacterObject characterObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
		    	SCCharacterEntity chaEntity = (SCCharacterEntity)(characterObject.GetGameEntityRef());
		    	
		    	if (chaEntity != null)
		    	{
		    		Dictionary<string, string> expInfo = chaEntity.GetAnimationInfo();
		    		
		    		foreach (string key in expInfo.Keys)
					{
						if (key.Contains(inType))
						{
							infoList.Add(key);
						}
					}
		    	}
		    	
		    	if (infoList.Count > 0)
		    	{
		    		characterObject.PlayNextExpression(infoList[UnityEngine.Random.Range(0, infoList.Count)]);
		    	}
			}
			
			public void WearPartyOutfits()
			{
				SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
		    	SCCharacterObject chaObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
		    	// The guest record is looked up by the character's object id. Without a record the
		    	// outfit is left as it is.
		    	SCUserPoolPartyGuestInfo guestInfo = poolPartyInfo.GetGuestInfoWithObjectId(mGuestId);
				
				if (guestInfo != null)
		    	{
		    		chaObject.SetOutfitSetID(guestInfo.GetPartyOutfitIdnex());
		    	}
			}
			
			/// <summary>
			/// Sets the walk expression and then calls DoNothing, but only when the guest has a
			/// pool-party record.
			/// </summary>
			public void StandStill()
			{
				SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
		    	SCCharacterObject chaObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
		    	SCUserPoolPartyGuestInfo guestInfo = poolPartyInfo.GetGuestInfoWithObjectId(mGuestId);
				
				if (guestInfo != null)
		    	{
		    		chaObject.SetCurrentExpression("walk");
		    		chaObject.DoNothing();
		    	}
			} 
			
			/// <summary>
			/// Queues a move on this state's task list and returns it, so callers can change its
			/// speed or walk expression. A move speed of 0 falls back to SC_CUSTOMER_WALK_SPEED.
			/// </summary>
			public SCMoveTask MoveToTilePosition(CPoint inTilePos, CSelectorWithParam inDidEndSel)
			{
		    	SCCharacterObject chaObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
		    	SCCharacterEntity chaEntity = (SCCharacterEntity)(chaObject.GetGameEntityRef());
		    	float speed = chaEntity.GetMoveSpeed();
		    	
		    	if (speed == 0)
		    	{
		    		speed = SCDefaults.SC_CUSTOMER_WALK_SPEED;
		    	}
		    	
		        SCMoveTask moveTask = new SCMoveTask(chaObject, inTilePos, speed, true);
		        // The end handler is attached only when a selector is given. Without one the move
		        // finishes with no callback.
		        if (inDidEndSel != null)
		        {
		            moveTask.SetHandlerTarget(this);
		            moveTask.SetTaskDidEndSelector(inDidEndSel);
		        }
		        
		        QueueTask(moveTask);
		        
		        return moveTask;
			}
			
			/// <summary>
			/// Moves the character to a tile instantly. It converts the tile to a pixel position,
			/// subtracts the entity's draw offset, and makes sure the character sits in the
			/// "Objects" layer.
			/// </summary>
			public void PlaceAtTilePosition(CPoint inTilePos)
			{
		    	SCCharacterObject chaObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
		    	SCCharacterEntity chaEntity = (SCCharacterEntity)(chaObject.GetGameEntityRef());
		    	
		    	SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
		        CTileMap tileMap = tileMapScene.GetTileMapInfo();
		        CRenderElement itemRenderLayer = tileMap.GetTileMapLayerRenderElement("Objects");
		        
		        CPoint pos = tileMap.PositionForTileCoord(inTilePos);
		        CPoint drawOffset = chaEntity.GetDrawOffset(0);
		        pos.x -= drawOffset.x;
		        pos.y -= drawOffset.y;
		        
		        CRenderElement chaRE = chaObject.GetRenderElementRef();
		        CRect chaFrame = chaRE.GetFrame();
		        chaFrame.origin.x = pos.x;
		        chaFrame.origin.y = pos.y;
		        chaRE.SetFrame(chaFrame);
		        // Depth follows x + y, so tile (10, 4) gets z-order 14 and sorts above tile (5, 5)
		        // with 10.
		        chaRE.SetZOrder(inTilePos.x + inTilePos.y);
		        // The first check detaches the element from any other parent. Its parent is then
		        // null, so the second check adds it to the layer. An element already in the layer
		        // skips both.
		        if (itemRenderLayer != chaRE.GetParentElement())
		        {
		        	chaRE.RemoveFromParent();
		        	chaRE.SetParentElement(null);
		        }
		        if (itemRenderLayer != chaRE.GetParentElement())
		        {
		        	itemRenderLayer.AddChild(chaRE);
		        }
		        // The parent is re-sorted so the new z-order takes effect among its siblings.
		        if (chaRE.GetParentElement() != null)
		        {
		        	chaRE.GetParentElement().Sort();
		        }
		        
		        chaObject.SetTilePosition(inTilePos);
			}
			
			#region 1. Reach Shower Room (FREE=>REACH_SHOWER_ROOM=>EnterShowerRoom()=>WILL/DID REACH_SHOWER_ROOM_FROM_INSIDE=>DECIDE_WHAT_TO_DO)
			
			/// <summary>
			/// End of the GoToParty walk.
			/// </summary>
			public void ReachedPoolPartyArea(object inObj)
			{
				SetGuestState(SCDefaults.SC_POOL_PARTY_GUEST_STATE.REACH_SHOWER_ROOM);
			}
			
			/// <summary>
			/// The door tile is the room's tile shifted by +2 in y. If the room id finds no object,
			/// no move is queued and the guest stays in REACH_SHOWER_ROOM.
			/// </summary>
			public void ReachShowerRoomDoorFromOutside()
			{
				SCGameObject showerRoomGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mShowerRoomId);
				
				if (showerRoomGameObject != null)
				{
					CPoint showerRoomPos = showerRoomGameObject.GetTilePosition();
					showerRoomPos.x = showerRoomPos.x;
					showerRoomPos.y = showerRoomPos.y + 2;
					
					MoveToTilePosition(showerRoomPos, new CSelectorWithParam(ReachedShowerRoomDoorFromOutside));
				}
			}
			
			/// <summary>
			/// Moves the character's render element inside the shower room, as a child of the
			/// room's "guest_pos" element. Moving that element then carries the guest through the
			/// door.
			/// </summary>
			public void ReachedShowerRoomDoorFromOutside(object inObj)
			{	
				SCGameObject showerRoomGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mShowerRoomId);
				SCUtilityItem showerRoomUtilItem = (SCUtilityItem)(showerRoomGameObject.GetGameEntityRef());
		    	CRenderElement showerRoomRE = showerRoomGameObject.GetRenderElementRef();
		    	
		    	SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
				CRenderElement chaRE = chaObj.GetRenderElementRef();
					// Retain keeps the element alive while it has no parent. The matching Release
					// is in ReachedShowerRoomDoorFromInside, when the element rejoins the Objects
					// layer.
					chaRE.Retain();
					chaRE.RemoveFromParent();
					chaRE.SetParentElement(null);
				
				// Here we can use different positions to stay after the door has been open.
				Dictionary<string, List<int>> outputPlaces = showerRoomUtilItem.GetOutputPlaces();
				// Without a "guest_pos" entry the character stays detached, and EnterShowerRoom
				// still runs below.
				if (outputPlaces.ContainsKey("guest_pos") && outputPlaces["guest_pos"].Count > 0)
				{
					List<int> outputPlacesFrontPos = outputPlaces["guest_pos"];
					CRenderElement frontPosRE = showerRoomRE.ChildWithTag(outputPlacesFrontPos[0]);
					if (frontPosRE != null)
					{
							// Enable the render element.
							frontPosRE.SetIsVisible(true);
							frontPosRE.SetColor(SCDefaults.SC_CLEAR_COLOR);
							frontPosRE.ClearGraphics();
							
							// Move the character from the inside of the still closed door to the front plane position that doesn't move.
							CRect frontPosFrame = frontPosRE.GetFrame();
							CRect showerRoomFrame = showerRoomRE.GetFrame();
							
							CRect chaObjFrame = chaRE.GetFrame();
							// Saved before the frame is overwritten, so the exit step can restore
							// the original spot.
							mShowerRoomDoorAbsolutePos = chaObjFrame.origin;
							
							// The original frame's origin is the front element's rest point. It
							// becomes the target of the exit animation.
							mShowerRoomDoorRelativePos = frontPosRE.GetOriginalFrame().origin;
							frontPosRE.SetFrame(CGeometry.CRectMake(mShowerRoomDoorRelativePos.x, mShowerRoomDoorRelativePos.y, frontPosFrame.size.width, frontPosFrame.size.height));
							
							// The character is offset by the negative width and height of the
							// front element it is about to join.
							chaObjFrame.origin = CGeometry.CPointMake((-frontPosFrame.size.width), (-frontPosFrame.size.height));
							chaRE.SetFrame(chaObjFrame);
							chaRE.SetZOrder(1); // Set a bit up to cover the back wall part.
							chaRE.SetScaleValue(CGeometry.CPointMake(1.001f * SCDefaults.kTileMapTileScale, 1.001f * SCDefaults.kTileMapTileScale)); // For sub z-order.
							chaRE.SetColor(SCDefaults.SC_CLEAR_COLOR);
							frontPosRE.AddChild(chaRE);
					}
					else
					{
						// The room has no child with this tag yet. A new front element is made and
						// placed at the "chef_position_01" slot of the room's Spine skeleton.
						CPoint chaRelativePos = CGeometry.CPointZero;
						
						CRect showerRoomFrame = showerRoomRE.GetFrame();
						CRect chaObjFrame = chaRE.GetFrame();
			    	
						CRenderElement itemRenderLayer = null;
			        
			        	// Uses the room's item child if one carries the item tag, otherwise the
			        	// room element itself.
			        	if ((itemRenderLayer = showerRoomRE.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG, false)) == null)
			        	{
			        		itemRenderLayer = showerRoomRE;
			        	}
			        	
			        	// The skeleton is read from the first grandchild of the layer's Unity
			        	// GameObject, and only when that object has more than one child. If the
			        	// slot or its region attachment is missing, chaRelativePos stays at zero.
			        	if (itemRenderLayer.mParGameObject.transform.childCount > 1)
			        	{
							GameObject spineObject = itemRenderLayer.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
							Spine.Unity.SkeletonAnimation spineAni = spineObject.GetComponent<Spine.Unity.SkeletonAnimation>();
							Spine.Slot slot = spineAni.skeleton.FindSlot("chef_position_01");
						    if (slot != null)
						    {
						        Spine.RegionAttachment attaR = slot.Attachment as Spine.RegionAttachment;
						        if (attaR != null)
						        {
						        	// Example: attachment X 10, room width 200 and character width
						        	// 60 give 10 + 100 + 30 = 140.
						        	chaRelativePos.x = attaR.X + showerRoomFrame.size.width * 0.5f + chaObjFrame.size.width * 0.5f;
						        	chaRelativePos.y = attaR.Y + showerRoomFrame.size.height * 0.5f + chaObjFrame.size.height * 0.5f;
						        }
						    }
			        	}
				        
						mShowerRoomDoorAbsolutePos = chaObjFrame.origin;
				        mShowerRoomDoorRelativePos = chaRelativePos;
				        
				        frontPosRE = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
				        
				        frontPosRE.SortingLayer = itemRenderLayer.SortingLayer;
						// Gets the "guest_pos" tag, so the later ChildWithTag lookups in
						// EnterShowerRoom and the exit steps find this new element.
						frontPosRE.SetTag(outputPlacesFrontPos[0]);
						frontPosRE.ClearGraphics();
						frontPosRE.SetColor(SCDefaults.SC_CLEAR_COLOR);
						showerRoomRE.AddChild(frontPosRE);
						frontPosRE.m_ZorderLevel++; // Between the ground and non-ground z-order level.
						// Released after AddChild, so the room keeps the element alive from here
						// on.
						frontPosRE.Release();
						
						frontPosRE.SetFrame(CGeometry.CRectMake(chaRelativePos.x, chaRelativePos.y, chaObjFrame.size.width, chaObjFrame.size.height));
						chaObjFrame.origin = CGeometry.CPointMake((-chaObjFrame.size.width), (-chaObjFrame.size.height));
						chaRE.SetFrame(chaObjFrame);
						
						frontPosRE.AddChild(chaRE);
						chaRE.SetZOrder(1); // Set a bit up to cover the back wall part.
						chaRE.SetScaleValue(CGeometry.CPointMake(1.001f * SCDefaults.kTileMapTileScale, 1.001f * SCDefaults.kTileMapTileScale)); // For sub z-order.
						chaRE.SetColor(SCDefaults.SC_CLEAR_COLOR);
					}
				}
				
				// Runs in every case, whether or not a front element was found or built.
				EnterShowerRoom();
			}
			
			/// <summary>
			/// Animates the front element, with the guest inside it, to its rest origin using
			/// CMoveAnimation with 0.7f. It plays the room's "close" state and picks a walk
			/// expression. EnteredShowerRoom continues the chain only when the front element
			/// exists.
			/// </summary>
			public void EnterShowerRoom()
	    	{
	    		SCGameObject showerRoomGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mShowerRoomId);
		    	SCUtilityItem showerRoomUtilItem = (SCUtilityItem)(showerRoomGameObject.GetGameEntityRef());
		    	CRenderElement showerRoomRE = showerRoomGameObject.GetRenderElementRef();
		    	
		    	// Here we can use different positions to stay after the door has been open.
				CPoint moveToPos = CGeometry.CPointZero;
				
				// For character.
				SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
		    	SCCharacterEntity chaEntity = (SCCharacterEntity)(chaObj.GetGameEntityRef());
				CRenderElement chaRE = chaObj.GetRenderElementRef();
				
				Dictionary<string, List<int>> outputPlaces = showerRoomUtilItem.GetOutputPlaces();
				if (outputPlaces.ContainsKey("guest_pos") && outputPlaces["guest_pos"].Count > 0)
				{
					List<int> outputPlacesFrontPos = outputPlaces["guest_pos"];
					CRenderElement frontPosRE = showerRoomRE.ChildWithTag(outputPlacesFrontPos[0]);
					
					if (frontPosRE != null)
					{
						moveToPos = frontPosRE.GetOriginalFrame().origin;
						
						float speed = chaEntity.GetMoveSpeed();
						
						if (speed == 0)
						{
							speed = SCDefaults.SC_CUSTOMER_WALK_SPEED;
						}
						
						CMoveAnimation tileMoveAnim = new CMoveAnimation().Init(0.7f, moveToPos);
			            tileMoveAnim.SetAnimationDidEndSelector(new AniamtionHandler(EnteredShowerRoom));
			            frontPosRE.AddAnimation(tileMoveAnim);
						
						// While moving, the front element sits one above the room child tagged
						// 11309.
						CRenderElement abstractShowerRoom = showerRoomRE.ChildWithTag(11309);
						if (abstractShowerRoom != null)
						{
							frontPosRE.SetZOrder(abstractShowerRoom.GetZorder() + 1); // Use abstract shower room layer.
							frontPosRE.GetParentElement().Sort();
						}
					}
				}
				
				if (chaRE.GetParentElement() != null)
		        {
		        	chaRE.GetParentElement().Sort();
		        }
		        
		        showerRoomGameObject.GotoRunningState("close", "end");
				
				float goToPosY = moveToPos.y;
				CRect chaObjFrame = chaRE.GetFrame();
				// walk_back is used only when the target y is below the character frame's y and
				// the character has that expression. Otherwise the guest uses walk.
				if (goToPosY < chaObjFrame.origin.y && chaObj.HasExpression("walk_back"))
		    	{
	        		chaObj.SetCurrentExpression("walk_back");
		    	}
		    	else
	        	{
	        		chaObj.SetCurrentExpression("walk");
	        	}
			}
			
			/// <summary>
			/// End of the entry animation. The room goes to its end state and the guest idles. The
			/// front element drops two below the 11309 child. The outfit message then follows with
			/// a 0.2f argument.
			/// </summary>
			public void EnteredShowerRoom(object inObj)
			{
				SCGameObject showerRoomGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mShowerRoomId);
		    	SCUtilityItem showerRoomUtilItem = (SCUtilityItem)(showerRoomGameObject.GetGameEntityRef());
		    	CRenderElement showerRoomRE = showerRoomGameObject.GetRenderElementRef();
		    	
		    	// For character.
		    	SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
				
				showerRoomGameObject.GotoEndState();
				chaObj.DoNothing();
				
				// Here we can use different positions to stay after the door has been open.
				Dictionary<string, List<int>> outputPlaces = showerRoomUtilItem.GetOutputPlaces();
				if (outputPlaces.ContainsKey("guest_pos") && outputPlaces["guest_pos"].Count > 0)
				{
					List<int> outputPlacesFrontPos = outputPlaces["guest_pos"];
					CRenderElement frontPosRE = showerRoomRE.ChildWithTag(outputPlacesFrontPos[0]);
					
					if (frontPosRE != null)
					{
						CRenderElement abstractShowerRoom = showerRoomRE.ChildWithTag(11309);
						if (abstractShowerRoom != null)
						{
							frontPosRE.SetZOrder(abstractShowerRoom.GetZorder() - 2);
							frontPosRE.GetParentElement().Sort();
						}
					}
				}
				
				SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessagePoolPartyGuestWearPartyOutfits, 0, (uint)mGuestId, 0.2f, null, false);
			}
			
			/// <summary>
			/// Reverses the entry. It animates the front element back to mShowerRoomDoorRelativePos
			/// with a 0.5f delay and plays the room's "open" state. The two handlers run as the
			/// move starts and as it ends.
			/// </summary>
			public void ReachShowerRoomDoorFromInside()
			{
				SCGameObject showerRoomGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mShowerRoomId);
		    	SCUtilityItem showerRoomUtilItem = (SCUtilityItem)(showerRoomGameObject.GetGameEntityRef());
		    	CRenderElement showerRoomRE = showerRoomGameObject.GetRenderElementRef();
				
				CPoint moveToPos = CGeometry.CPointZero;
				
				// Here we can use different positions to stay after the door has been open.
				Dictionary<string, List<int>> outputPlaces = showerRoomUtilItem.GetOutputPlaces();
				if (outputPlaces.ContainsKey("guest_pos") && outputPlaces["guest_pos"].Count > 0)
				{
					List<int> outputPlacesFrontPos = outputPlaces["guest_pos"];
					CRenderElement frontPosRE = showerRoomRE.ChildWithTag(outputPlacesFrontPos[0]);
					
					if (frontPosRE != null)
					{
						// The restored position of chaObj.
						moveToPos = mShowerRoomDoorRelativePos;
						
						CMoveAnimation tileMoveAnim = new CMoveAnimation().Init(0.7f, moveToPos);
						tileMoveAnim.SetDelay(0.5f);
			            tileMoveAnim.SetAnimationWillStartSelector(new AniamtionHandler(WillReachShowerRoomDoorFromInside));
			            tileMoveAnim.SetAnimationDidEndSelector(new AniamtionHandler(ReachedShowerRoomDoorFromInside));
			            frontPosRE.AddAnimation(tileMoveAnim);
						
						CRenderElement abstractShowerRoom = showerRoomRE.ChildWithTag(11309);
						if (abstractShowerRoom != null)
						{
							frontPosRE.SetZOrder(abstractShowerRoom.GetZorder() + 1); // Use abstract shower room layer.
						}
					}
				}
			
		    	// For guest open the door.
		    	showerRoomGameObject.GotoRunningState("open", "end");
			}
			
			/// <summary>
			/// Runs as the exit move starts. It re-sorts the moving element's siblings, switches to
			/// walk, and sets the scale to exactly one tile scale, dropping the 1.001 factor used
			/// inside the room.
			/// </summary>
			public void WillReachShowerRoomDoorFromInside(object inObject)
			{
				CRenderElement selfReceiver = ((CAnimation)inObject).GetAnimationReceiver();
				selfReceiver.GetParentElement().Sort();
				
				SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
				chaObj.SetCurrentExpression("walk");
				chaObj.GetRenderElementRef().SetScaleValue(CGeometry.CPointMake(1 * SCDefaults.kTileMapTileScale, 1 * SCDefaults.kTileMapTileScale));
				
				SCUnityCharacterLoader.Instance.StartAnimation(mGuestId);
			}
			
			/// <summary>
			/// Runs as the exit move ends. It puts the guest back at its saved absolute origin in
			/// the Objects layer, resets its z-order, and then chooses an activity with walking
			/// enabled.
			/// </summary>
			public void ReachedShowerRoomDoorFromInside(object inObj)
			{
				SCGameObject showerRoomGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mShowerRoomId);
		    	SCUtilityItem showerRoomUtilItem = (SCUtilityItem)(showerRoomGameObject.GetGameEntityRef());
		    	CRenderElement showerRoomRE = showerRoomGameObject.GetRenderElementRef();
				
				showerRoomGameObject.GotoEndState();
				
				SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
		        CTileMap tileMap = tileMapScene.GetTileMapInfo();
		        CRenderElement itemRenderLayer = tileMap.GetTileMapLayerRenderElement("Objects");
		        
		        SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
		        CRenderElement chaRE = chaObj.GetRenderElementRef();
					CRect chaFrame = chaRE.GetFrame();
					Dictionary<string, List<int>> outputPlaces = showerRoomUtilItem.GetOutputPlaces();
					if (outputPlaces.ContainsKey("guest_pos") && outputPlaces["guest_pos"].Count > 0)
					{
						List<int> outputPlacesFrontPos = outputPlaces["guest_pos"];
						CRenderElement frontPosRE = showerRoomRE.ChildWithTag(outputPlacesFrontPos[0]);
						if (frontPosRE != null)
						{
							CRenderElement abstractShowerRoom = showerRoomRE.ChildWithTag(11309);
							if (abstractShowerRoom != null)
							{
								// The same lowering as in EnteredShowerRoom, so the empty front
								// element sorts below the 11309 child again.
								frontPosRE.SetZOrder(abstractShowerRoom.GetZorder() - 2);
								frontPosRE.GetParentElement().Sort();
							}
						}
					}
					
					chaFrame.origin = mShowerRoomDoorAbsolutePos;
					chaRE.SetFrame(chaFrame);
					chaRE.ResetZOrder();
					chaRE.SetScaleValue(chaRE.GetScaleValue());
					if (itemRenderLayer != chaRE.GetParentElement())
			        {
			        	chaRE.RemoveFromParent();
			        	chaRE.SetParentElement(null);
			        }
			        if (itemRenderLayer != chaRE.GetParentElement())
			        {
			        	itemRenderLayer.AddChild(chaRE);
			        	// Balances the Retain in ReachedShowerRoomDoorFromOutside, and only runs
			        	// when the element really is re-added here.
			        	chaRE.Release();
			        }
				
				DecideWhatToDo(true);
			}
			
			#endregion // 1. Reach Shower Room
			
			#region 2. Decide What To Do (DECIDE_WHAT_TO_DO=>mGuestState=>DANCE/FLOAT/SIT=>REACHED_DANCE_FLOOR)
			
			/// <summary>
			/// All three candidates are fetched first, and an option counts only if the guest has a
			/// matching expression and the candidate is real: a non-zero tile or a chair id above
			/// 0. Example: a guest with dance and sit keys and a zero float tile gives [DANCE,
			/// SIT], and Range(0, 2) picks one. With no options whatToDo stays 0.
			/// </summary>
			public void DecideWhatToDo(bool shouldWalk)
			{
				List<int> itemIdList = new List<int>();
				int whatToDo = 0;
				
				SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
				CPoint randomDanceFloorTilePos = SCPoolPartyManager.Instance.GetRandomTilePositionToDance(chaObj);
				CPoint randomfloatTilePos = SCPoolPartyManager.Instance.GetRandomTilePositionToFloat(chaObj);
				int randomChairId = SCPoolPartyManager.Instance.GetRandomChairId(chaObj);
				
				if (HasExpressionOfType("dance") && !CGeometry.CPointEqualToPoint(randomDanceFloorTilePos, CGeometry.CPointZero))
				{
					itemIdList.Add(SCDefaults.SC_POOL_PARTY_GUEST_STATE.DANCE);
				}
				
				if (HasExpressionOfType("float") && !CGeometry.CPointEqualToPoint(randomfloatTilePos, CGeometry.CPointZero))
				{
					itemIdList.Add(SCDefaults.SC_POOL_PARTY_GUEST_STATE.FLOAT);
				}
				
				if (HasExpressionOfType("sit") && randomChairId > 0)
				{
					itemIdList.Add(SCDefaults.SC_POOL_PARTY_GUEST_STATE.SIT);
				}
				
				if (itemIdList.Count > 0)
				{
				    whatToDo = itemIdList[UnityEngine.Random.Range(0, itemIdList.Count)];
				}
				
				switch (whatToDo)
				{
					case SCDefaults.SC_POOL_PARTY_GUEST_STATE.DANCE:
						// shouldWalk is true after the shower room. DoParty passes false, which
						// places the guest at once.
						if (shouldWalk)
						{
							SetGuestState(SCDefaults.SC_POOL_PARTY_GUEST_STATE.FREE);
							MoveToTilePosition(randomDanceFloorTilePos, new CSelectorWithParam(ReachedDanceFloor));
							// Stored after SetGuestState(FREE), so an OnExit(DANCE) run by that
							// call cannot wipe the new tile.
							mDanceTilePosition = randomDanceFloorTilePos;
						}
						else
						{
							PlaceAtTilePosition(randomDanceFloorTilePos);
							// Enters DANCE at once because the guest was placed instead of walked.
							ReachedDanceFloor(null);
							mDanceTilePosition = randomDanceFloorTilePos;
						}
						break;
						
					case SCDefaults.SC_POOL_PARTY_GUEST_STATE.FLOAT:
						if (shouldWalk)
						{
							// ReachPoolLadder walks to a ladder, and ReachedPool later reads
							// mFloatTilePosition, so the tile only has to be stored before that
							// walk ends.
							ReachPoolLadder();
							mFloatTilePosition = randomfloatTilePos;
						}
						else
						{
							PlaceAtTilePosition(randomfloatTilePos);
							SetExpressionOfType("float");
							ReachedFloatArea(null);
							mFloatTilePosition = randomfloatTilePos;
						}
						break;
						
					case SCDefaults.SC_POOL_PARTY_GUEST_STATE.SIT:
						// Must be set before ReachChair or ReachedChair, which both look the chair
						// up by this id.
						mChairId = randomChairId;
						if (shouldWalk)
						{
							ReachChair();
						}
						else
						{
							// The guest is put into the chair's element directly, without walking
							// there first.
							ReachedChair(null);
							SetExpressionOfType("sit");
						}
						
						break;
				}
			}
			
			public void ReachedDanceFloor(object inObj)
			{
				SetGuestState(SCDefaults.SC_POOL_PARTY_GUEST_STATE.DANCE);
			}
			
			#endregion // 2. Decide What To Do
			
			#region 3. Float Around (FLOAT=>REACHED_FLOAT_AREA)
			
			/// <summary>
			/// Takes a random object with entity id 3370. If there are none, nothing changes: no
			/// FREE state and no walk.
			/// </summary>
			public void ReachPoolLadder()
			{
				List<SCGameObject> poolLadderList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(3370);
				if (poolLadderList.Count > 0)
				{
					SetGuestState(SCDefaults.SC_POOL_PARTY_GUEST_STATE.FREE);
					
					SCGameObject poolLadderObject = poolLadderList[UnityEngine.Random.Range(0, poolLadderList.Count)];
					mPoolLadderId = (int)poolLadderObject.GetObjectID();
			
			    	MoveToTilePosition(poolLadderObject.GetTilePosition(), new CSelectorWithParam(ReachedPoolLadder));
				}
			}
			
			public void ReachedPoolLadder(object inObj)
			{
				SCGameObject poolLadderObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mPoolLadderId);
				if (poolLadderObject != null)
				{
					CPoint poolLadderPos = poolLadderObject.GetTilePosition();
					// Targets the tile two steps left of the ladder in x. The override speed of
					// 3500 makes this hop far faster than walking.
					poolLadderPos.x = poolLadderPos.x - 2;
					poolLadderPos.y = poolLadderPos.y;
					
					SCMoveTask poolTask = MoveToTilePosition(poolLadderPos, new CSelectorWithParam(ReachedPool));
					poolTask.SetSpeed(3500); // Dive into the pool.
				}
			}
			
			/// <summary>
			/// The last leg to the float tile runs at a quarter of the walk speed with the "float"
			/// expression. An entity speed of 200 gives 50; a speed of 0 falls back to the default
			/// constant first.
			/// </summary>
			public void ReachedPool(object inObj)
			{
				SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
				if (chaObj != null)
				{
					SCCharacterEntity chaEntity = (SCCharacterEntity)(chaObj.GetGameEntityRef());
					float speed = chaEntity.GetMoveSpeed();
			    	
			    	if (speed == 0)
			    	{
			    		speed = SCDefaults.SC_CUSTOMER_WALK_SPEED;
			    	}
			    	
			    	SCMoveTask floatTask = MoveToTilePosition(mFloatTilePosition, new CSelectorWithParam(ReachedFloatArea));
			    	floatTask.SetSpeed(speed / 4); // Float slowly
			    	floatTask.SetWalkExpressionName("float");
				}
			}
			
			public void ReachedFloatArea(object inObj)
			{
				SetGuestState(SCDefaults.SC_POOL_PARTY_GUEST_STATE.FLOAT);
			}
			
			#endregion // 3. Float Around
			
			#region 4 A. Sit On Chair (SIT=>GET_READY_TO_SIT=>REACH_CHAIR=>REACHED_CHAIR)
			
			/// <summary>
			/// The tile one step below the chair in y. It returns CPointZero when the chair id
			/// finds no object, for example after OnExit(SIT) set it to 0.
			/// </summary>
			public CPoint GetChairFrontTilePosition()
			{
				CPoint outPos = CGeometry.CPointZero;
				SCGameObject chairObj = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mChairId);
				if (chairObj != null)
				{
					// Here is the place to calculate which chair the guest could stay at.
					outPos = chairObj.GetTilePosition();
					outPos.x = outPos.x;
					outPos.y = outPos.y + 1;
				}
				
				return outPos;
			}
			
			//////////////////////////////////////////////////
			public void ReachChair()
			{
				// FREE first, so the guest has no timed actions during the walk. The walk's end
				// calls ReachedChair.
				SetGuestState(SCDefaults.SC_POOL_PARTY_GUEST_STATE.FREE);
				MoveToTilePosition(GetChairFrontTilePosition(), new CSelectorWithParam(ReachedChair));
			}

			/// <summary>
			/// Moves the character's render element into the chair's "guest_pos" element at a zero
			/// origin. It enters SIT whenever the character exists, even if no such element was
			/// found.
			/// </summary>
			public void ReachedChair(object inObj)
			{
				SCGameObject chairObj = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mChairId);
		    	SCUtilityItem chairUtilItem = (SCUtilityItem)(chairObj.GetGameEntityRef());
		    	CRenderElement chairRE = chairObj.GetRenderElementRef();
		    	
		    	SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
				if (chaObj != null)
				{
					CRenderElement chaObjRE = chaObj.GetRenderElementRef();
					
					// Remove character render element from the parent.
					chaObjRE.Retain();
					chaObjRE.RemoveFromParent();
					chaObjRE.SetParentElement(null);
					// Include beach chair or cabana bed.
					Dictionary<string, List<int>> outputPlaces = chairUtilItem.GetOutputPlaces();
					if (outputPlaces.ContainsKey("guest_pos") && outputPlaces["guest_pos"].Count > 0)
					{
						List<int> outputPlacesFrontPos = outputPlaces["guest_pos"];
				        CRenderElement frontPosRE = chairRE.ChildWithTag(outputPlacesFrontPos[0]);
						if (frontPosRE != null)
						{
							// Enable the render element.
							frontPosRE.SetIsVisible(true);
							frontPosRE.SetColor(SCDefaults.SC_CLEAR_COLOR);
							frontPosRE.ClearGraphics();

							CRect chaObjFrame = chaObjRE.GetFrame();
							chaObjFrame.origin = CGeometry.CPointZero;
							chaObjRE.SetFrame(chaObjFrame);
							
							chaObjRE.SetScaleValue(CGeometry.CPointMake(1 * SCDefaults.kTileMapTileScale, 1 * SCDefaults.kTileMapTileScale));
							chaObjRE.SetColor(SCDefaults.SC_CLEAR_COLOR);
							frontPosRE.AddChild(chaObjRE);

							CRenderElement renderElement = chaObjRE.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
							if (renderElement != null)
							{
								renderElement.ReduceSubZorderLevel(); // Keep below the utility item level.
							}
							// Balances the Retain above, but only when the element was re-parented
							// into the chair.
							chaObjRE.Release();
						}
					}
					
					SetGuestState(SCDefaults.SC_POOL_PARTY_GUEST_STATE.SIT);
				}
			}
			
			#endregion // 4 A. Sit On Chair
			
			#region 4 B. Play With Pool Slider (SLIDE=>GET_READY_TO_CLIMB=>CLIMB=>CLIMBED=>SLIDED)
			
			/// <summary>
			/// Registers ReadyToClimb as the expression-end handler, queues climb, slide and float,
			/// then enters SLIDE. Leaving FLOAT keeps mFloatTilePosition for the landing.
			/// </summary>
			public void GetReadyToClimb()
			{
				SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
				if (chaObj != null)
				{
					chaObj.SetExpressionDidEndSelector(new CSelectorWithParam(ReadyToClimb));
					chaObj.PlayNextExpression("climb");
					chaObj.PlayNextExpression("slide");
					chaObj.PlayNextExpression("float");
					
					SetGuestState(SCDefaults.SC_POOL_PARTY_GUEST_STATE.SLIDE);
				}
			}
			
			public void ReadyToClimb(object inObj)
			{
				ClimbPoolSlider();
			}
			
			/// <summary>
			/// Moves the character into the slider's "guest_climb_pos" element. It then swaps the
			/// expression-end handler, so the next reported end moves on to the slide step.
			/// </summary>
			public void ClimbPoolSlider()
			{
				SCGameObject sliderObj = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSliderId);
		    	SCUtilityItem sliderUtilItem = (SCUtilityItem)(sliderObj.GetGameEntityRef());
		    	CRenderElement sliderRE = sliderObj.GetRenderElementRef();
		    	
		    	SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
				if (chaObj != null)
				{
					CRenderElement chaObjRE = chaObj.GetRenderElementRef();
					
					// Remove character render element from the parent.
					chaObjRE.Retain();
					chaObjRE.RemoveFromParent();
					chaObjRE.SetParentElement(null);
					Dictionary<string, List<int>> outputPlaces = sliderUtilItem.GetOutputPlaces();
					if (outputPlaces.ContainsKey("guest_climb_pos") && outputPlaces["guest_climb_pos"].Count > 0)
					{
						List<int> outputPlacesClimbPos = outputPlaces["guest_climb_pos"];
				        CRenderElement climbPosRE = sliderRE.ChildWithTag(outputPlacesClimbPos[0]);
						if (climbPosRE != null)
						{
							// Enable the render element.
							climbPosRE.SetIsVisible(true);
							climbPosRE.SetColor(SCDefaults.SC_CLEAR_COLOR);
							climbPosRE.ClearGraphics();
							climbPosRE.SetZOrder(-50); // Keep the pool people up.

							CRect chaObjFrame = chaObjRE.GetFrame();
							chaObjFrame.origin = CGeometry.CPointZero;
							chaObjRE.SetFrame(chaObjFrame);
							
							chaObjRE.SetScaleValue(CGeometry.CPointMake(1 * SCDefaults.kTileMapTileScale, 1 * SCDefaults.kTileMapTileScale));
							chaObjRE.SetColor(SCDefaults.SC_CLEAR_COLOR);
							climbPosRE.AddChild(chaObjRE);
						}
					}
					
					chaObj.SetExpressionDidEndSelector(new CSelectorWithParam(ClimbedPoolSlider));
				}
			}

			public void ClimbedPoolSlider(object inObj)
			{
				SlidePoolSlider(null);
			}
			
			/// <summary>
			/// Moves the character from the climb position into the "guest_slide_pos" element.
			/// SlidedPoolSlider becomes the next expression-end handler.
			/// </summary>
			public void SlidePoolSlider(object inObj)
			{
				SCGameObject sliderObj = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mSliderId);
		    	SCUtilityItem sliderUtilItem = (SCUtilityItem)(sliderObj.GetGameEntityRef());
		    	CRenderElement sliderRE = sliderObj.GetRenderElementRef();
		    	
		    	SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
				if (chaObj != null)
				{
					CRenderElement chaObjRE = chaObj.GetRenderElementRef();
					
					// Remove character render element from the parent.
					chaObjRE.Retain();
					chaObjRE.RemoveFromParent();
					chaObjRE.SetParentElement(null);
					Dictionary<string, List<int>> outputPlaces = sliderUtilItem.GetOutputPlaces();
					if (outputPlaces.ContainsKey("guest_slide_pos") && outputPlaces["guest_slide_pos"].Count > 0)
					{
						List<int> outputPlacesSlidePos = outputPlaces["guest_slide_pos"];
				        CRenderElement slidePosRE = sliderRE.ChildWithTag(outputPlacesSlidePos[0]);
						if (slidePosRE != null)
						{
							// Enable the render element.
							slidePosRE.SetIsVisible(true);
							slidePosRE.SetColor(SCDefaults.SC_CLEAR_COLOR);
							slidePosRE.ClearGraphics();

							CRect chaObjFrame = chaObjRE.GetFrame();
							chaObjFrame.origin = CGeometry.CPointZero;
							chaObjRE.SetFrame(chaObjFrame);
							
							chaObjRE.SetScaleValue(CGeometry.CPointMake(1 * SCDefaults.kTileMapTileScale, 1 * SCDefaults.kTileMapTileScale));
							chaObjRE.SetColor(SCDefaults.SC_CLEAR_COLOR);
							slidePosRE.AddChild(chaObjRE);
							
							chaObjRE.Release();
						}
					}
					
					chaObj.SetExpressionDidEndSelector(new CSelectorWithParam(SlidedPoolSlider));
				}
			}
			
			/// <summary>
			/// Clears the handler so later expression ends do nothing. It places the guest back on
			/// its float tile in the Objects layer and returns to FLOAT, which clears mSliderId
			/// through OnExit(SLIDE).
			/// </summary>
			public void SlidedPoolSlider(object inObj)
			{
				SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
				if (chaObj != null)
				{
					chaObj.SetExpressionDidEndSelector(null);
					
					PlaceAtTilePosition(mFloatTilePosition);
			        ReachedFloatArea(null);
					
					CRenderElement chaRE = chaObj.GetRenderElementRef();
				    // Drops one retain only while more than one is held.
				    if (chaRE != null && chaRE.GetRetainCount() > 1)
				    {
				    	chaRE.Release();
				    }
				}
			}
			
			#endregion // 4 B. Play With Pool Slider
			
			#region 5. Play With People At Happiness Menu (MENU_READY=>PLAY=>PLAYED)
			
			/// <summary>
			/// Sets a random "play" expression, queues float after it, and enters CALM. CALM has no
			/// entry or timer case, so the guest waits until Played runs.
			/// </summary>
			public void Play()
			{
				SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
				
				if (chaObj != null)
				{
					chaObj.SetExpressionDidEndSelector(new CSelectorWithParam(Played));
					SetExpressionOfType("play");
		    		PlayNextExpressionOfType("float");
		    		
		    		SetGuestState(SCDefaults.SC_POOL_PARTY_GUEST_STATE.CALM);
				}
			}

			/// <summary>
			/// Clears the handler and returns to FLOAT. It then hands the object saved in
			/// mHappinessBubbleId to the manager to collect happiness.
			/// </summary>
			public void Played(object inObj)
			{
				SCCharacterObject chaObj = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mGuestId);
				
				if (chaObj != null)
				{
					chaObj.SetExpressionDidEndSelector(null);
					
					SetGuestState(SCDefaults.SC_POOL_PARTY_GUEST_STATE.FLOAT);
					
					SCGameObject happinessBubble = SCGameObjectManager.Instance.GetGameObjectFromId((uint)mHappinessBubbleId);
					SCPoolPartyManager.Instance.CollectGuestHappiness(happinessBubble);
				}
			}
			
			#endregion // 5. Play With People At Happiness Menu
	    	
	    	#endregion

		}
}
