/*
 * Drives a line cook character through a message-driven work cycle: walk to storage, then either
 * chop at a free chopping table and carry the result to a cooking appliance (entity subtype 1), or
 * go straight to the character's cooking station and wipe plates (entity subtype 2). OnMessage
 * turns each incoming message into queued SCMoveTask walks, expression changes or delayed messages
 * sent back to the same character. Each move's end callback (LineCookReachedStorage,
 * LineCookReachedChoppingTable, LineCookReachedAppliance) dispatches the next message, so the
 * cycle moves forward through the dispatcher rather than through direct calls. mLineCookID and
 * mDestObjectID are the state shared between handlers and callbacks: a move handler records the
 * target in mDestObjectID, and the later callback reads it back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Neuron;

namespace StarChef
{
	public class SCLineCookState : SCState
	{
		/// <summary>
		/// Character driven by this state; the callbacks look the character up by this ID and
		/// address their follow-up messages to it, while OnMessage uses the message's receiver ID
		/// instead.
		/// </summary>
		protected uint mLineCookID;
		/// <summary>
		/// Object targeted by the most recent storage, cutting-table or appliance move;
		/// LineCookReachedChoppingTable and LeaveChoppingTable read it to find the chopping table.
		/// </summary>
		protected uint mDestObjectID;
		/// <summary>
		/// Set to walking when a storage or cutting-table move begins.
		/// </summary>
		protected SCLineCookStateTypes		mPresentState;

		// Constructor
		public SCLineCookState()
		{
			mPresentState = SCLineCookStateTypes.eSCLineCookStateIdle;
			mLineCookID = 0;  
			mDestObjectID = 0;
		}

		// Constructor
		public SCLineCookState( uint inCleanerID )
		{
			mPresentState = SCLineCookStateTypes.eSCLineCookStateIdle;
			mLineCookID = inCleanerID;  
			mDestObjectID = 0;
		}
		
		public override void Exit()
		{
		}
		
		/// <summary>
		/// A message is first offered to the task at the head of mTaskQ, then matched against the
		/// line cook message IDs, and only reaches the base state if neither consumed it.
		/// </summary>
		public override bool OnMessage( SCMessage inMsg )
		{			
			bool isMessageHandled = false;
			
			// Only the front task sees messages, because queued tasks run one after another.
			if( mTaskQ.Count > 0 )
			{
				isMessageHandled = mTaskQ[ 0 ].HandleMessage( inMsg );
			}
			
			if( isMessageHandled == false )
			{
				if( inMsg.GetId() == SCMessagesID.eSCMessageLineCookMoveToStorage )
				{
					mPresentState = SCLineCookStateTypes.eSCLineCookStateWalking;
					SCCharacterObject thisObj	= (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId( inMsg.GetReceiverId() );
					SCGameEntity thisEntity = thisObj.GetGameEntityRef();
					
					int speed		= thisEntity.GetMoveSpeed();
					// A zero move speed falls back to 100 so the move task always gets a nonzero
					// speed; every walk in this class repeats this rule.
					if( speed == 0 )
					{
						speed = 100;
					}
					Dictionary<string, object> info = inMsg.GetInfo();
					// The info dictionary must hold a CPoint under "TileToMove" and an ID under
					// "Storage_ID"; a missing key throws KeyNotFoundException, and
					// Convert.ToUInt32 accepts any convertible numeric ID such as the uint from
					// GetObjectID.
					CPoint destTile = (CPoint)info[ "TileToMove" ];
					mDestObjectID	= Convert.ToUInt32( info[ "Storage_ID" ] );
					
					SCMoveTask moveTask = new SCMoveTask( thisObj, destTile, speed, true );
					// When this walk ends, LineCookReachedStorage decides where the cook goes
					// next.
					moveTask.SetTaskDidEndSelector( new CSelectorWithParam( LineCookReachedStorage ) );
					QueueTask( moveTask );
					isMessageHandled = true;
				}			
				
				if( inMsg.GetId() == SCMessagesID.eSCMessageLineCookMoveToCuttingTable )
				{
					mPresentState = SCLineCookStateTypes.eSCLineCookStateWalking;
					SCCharacterObject thisObj	= (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId( inMsg.GetReceiverId() );
					SCGameEntity thisEntity = thisObj.GetGameEntityRef();
					
					int speed		= thisEntity.GetMoveSpeed();
					if( speed == 0 )
					{
						speed = 100;
					}
					Dictionary<string, object> info = inMsg.GetInfo();
					CPoint destTile = (CPoint)info[ "TileToMove" ];
					mDestObjectID	= Convert.ToUInt32( info[ "Table_ID" ] );
					
					SCMoveTask moveTask = new SCMoveTask( thisObj, destTile, speed, true );
					moveTask.SetWalkExpressionName("walk_with_basket");
					QueueTask( moveTask );
					
					// A second step one tile further in x, for example from (3,5) to (4,5), is
					// queued behind the first; only that second move has an end callback, so
					// LineCookReachedChoppingTable runs after both walks finish.
					CPoint nextTile = SCUtilities.AddCPoints( destTile, new CPoint( 1f, 0f ) );
					SCMoveTask moveTask1 = new SCMoveTask( thisObj, nextTile, speed, false );
					moveTask1.SetWalkExpressionName("walk_with_basket");
					moveTask1.SetTaskDidEndSelector( new CSelectorWithParam( LineCookReachedChoppingTable ) );
					QueueTask( moveTask1 );
					
					isMessageHandled = true;
				}
				
				// Subtype 1 schedules CuttingDone to itself after 8.3; subtype 2 plays the plate
				// wipe and schedules Wait after 8.0; any other subtype is marked handled with no
				// effect.
				if( inMsg.GetId() == SCMessagesID.eSCMessageLineCookDoWork )
				{
					SCCharacterObject thisObj	= (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId( inMsg.GetReceiverId() );
					SCGameEntity entity = thisObj.GetGameEntityRef();
					
					if( entity.GetEntitySubType() == 1u )
					{
						// Send done message
						SCMessageDispatcher.Instance().DispatchMessage( SCMessagesID.eSCMessageLineCookCuttingDone, inMsg.GetReceiverId(), inMsg.GetReceiverId(), 8.3f );
					}
					else if( entity.GetEntitySubType() == 2u )
					{
						CRenderElement ele =thisObj.GetRenderElementRef();
						CPoint scale = ele.GetScaleValue();
						// The horizontal scale is forced to 1.0 while the vertical scale is kept,
						// before the wipe expression plays.
						ele.SetScaleValue( CGeometry.CPointMake( 1.0f, scale.y ) );
						thisObj.SetCurrentExpression( "plate_wipe" );
						SCMessageDispatcher.Instance().DispatchMessage( SCMessagesID.eSCMessageLineCookWait, mLineCookID, mLineCookID, 8.0  );
					}
					
					isMessageHandled = true;
				}
				
				if( inMsg.GetId() == SCMessagesID.eSCMessageLineCookCuttingDone )
				{
					// mDestObjectID still holds the table ID stored by the cutting-table move,
					// which LeaveChoppingTable relies on.
					LeaveChoppingTable();
					isMessageHandled = true;
				}
				
				if( inMsg.GetId() == SCMessagesID.eSCMessageLineCookMoveToAppliance )
				{
					SCCharacterObject thisObj	= (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId( inMsg.GetReceiverId() );
					SCGameEntity thisEntity = thisObj.GetGameEntityRef();
					
					int speed		= thisEntity.GetMoveSpeed();
					if( speed == 0 )
					{
						speed = 100;
					}
					Dictionary<string, object> info = inMsg.GetInfo();
					CPoint destTile = (CPoint)info[ "TileToMove" ];
					mDestObjectID	= Convert.ToUInt32( info[ "Appliance_ID" ] );
					
					SCMoveTask moveTask = new SCMoveTask( thisObj, destTile, speed, true );					
					// The walk expression depends on what the subtype carries; other subtypes keep
					// the move task's default walk.
					if( thisEntity.GetEntitySubType() == 1u )
					{
						moveTask.SetWalkExpressionName("walk_with_plate");
					}
					else if( thisEntity.GetEntitySubType() == 2u )
					{
						moveTask.SetWalkExpressionName("walk_with_bottle");
					}
					moveTask.SetTaskDidEndSelector( new CSelectorWithParam( LineCookReachedAppliance ) );
					QueueTask( moveTask );
					isMessageHandled = true;
				}
				
				// Wait ends each chain: it resets the horizontal scale and returns the character
				// to idle0.
				if( inMsg.GetId() == SCMessagesID.eSCMessageLineCookWait )
				{
					SCCharacterObject thisObj	= (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId( inMsg.GetReceiverId() );
					
					CRenderElement thisEle =thisObj.GetRenderElementRef();
					CPoint scale = thisEle.GetScaleValue();
					thisEle.SetScaleValue( CGeometry.CPointMake( 1.0f, scale.y ) );
					
					thisObj.SetCurrentExpression( "idle0" );
					
					isMessageHandled = true;
				}
			}
			
			// Only messages that no task and no branch above consumed reach the base state.
			if( isMessageHandled == false )
			{
				isMessageHandled = base.OnMessage( inMsg );
			}
			return isMessageHandled;
		}
		
		public override void Execute( float inDelta )
		{
			base.Execute( inDelta );
		}
		
		/// <summary>
		/// Runs when the storage walk ends. If the character's table is a cooking station that is
		/// cooking, the next destination is chosen by subtype; otherwise the cook waits and its
		/// table ID is cleared.
		/// </summary>
		public void LineCookReachedStorage( object inObj )
		{
			SCCharacterObject thisObj	= (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId( mLineCookID );
			SCGameEntity thisEntity = thisObj.GetGameEntityRef();
			
			SCCookingStationObject cookingObj = (SCCookingStationObject) SCGameObjectManager.Instance.GetGameObjectFromId( thisObj.GetTableID() );
			if( cookingObj != null && cookingObj.IsCooking() )
			{
				if( thisEntity.GetEntitySubType() == 1u )
				{
					// Candidates are appliances of entity subtype 4; when the list is empty
					// nothing is dispatched, and no further message follows for this cook.
					List<SCGameObject> freeChoopingTableList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeAppliance, 4u, false );
					if( freeChoopingTableList.Count > 0 )
					{
						// Unity's integer Random.Range excludes the maximum, so the index falls in
						// 0..Count-1.
						int randomIndex = UnityEngine.Random.Range( 0, freeChoopingTableList.Count );
						SCGameObject freeChoopingTable = freeChoopingTableList[ randomIndex ];
						
						CPoint tileToMove = freeChoopingTable.GetTilePosition();
						SCUtilityItem choppingTableEntity = (SCUtilityItem)freeChoopingTable.GetGameEntityRef();
						CSize tableItemSize = choppingTableEntity.GetDimension();
						// The stand tile is the table's tile minus its dimension; a table at
						// (10,8) with size 2x1 gives (8,7).
						tileToMove.x -= tableItemSize.width;
						tileToMove.y -= tableItemSize.height;
						
						Dictionary<string, object> info = new Dictionary<string, object>();
						info.Add( "TileToMove", tileToMove );
						info.Add( "Table_ID", freeChoopingTable.GetObjectID() );
						// Sent to itself after 0.01 so the new moves are queued through OnMessage.
						SCMessageDispatcher.Instance().DispatchMessage( SCMessagesID.eSCMessageLineCookMoveToCuttingTable, mLineCookID, mLineCookID, 0.01, info );
					}
				}
				else if( thisEntity.GetEntitySubType() == 2u )
				{
					SCGameObject applianceObj = cookingObj;
					CPoint tileToMove = applianceObj.GetTilePosition();
					SCUtilityItem applianceEntity = (SCUtilityItem)applianceObj.GetGameEntityRef();
					CSize itemSize = applianceEntity.GetDimension();
					// For a station at (6,6) with height 2, flipped gives (6-3, 6-1) = (3,5) and
					// unflipped gives (5,3); LeaveChoppingTable uses the same formula.
					if( applianceObj.GetIsObjectFlipped() == true )
					{
						tileToMove.y -= 1;
						tileToMove.x -= ( itemSize.height + 1 ) ;
					}
					else
					{
						tileToMove.x-=1;
						tileToMove.y -= ( itemSize.height + 1 ) ;
					}
					
					Dictionary<string, object> info = new Dictionary<string, object>();
					info.Add( "TileToMove", tileToMove );
					info.Add( "Appliance_ID", applianceObj.GetObjectID() );
					SCMessageDispatcher.Instance().DispatchMessage( SCMessagesID.eSCMessageLineCookMoveToAppliance, mLineCookID, mLineCookID, 0.01, info );
				}
			}
			else
			{
				// Wait till applian is free
				SCMessageDispatcher.Instance().DispatchMessage( SCMessagesID.eSCMessageLineCookWait, mLineCookID, mLineCookID, 8.01f );
				// Table ID 0 detaches the cook from the station, so a later lookup by table ID
				// finds no station.
				thisObj.SetTableID( 0 );
			}
		}
		
		/// <summary>
		/// Moves the character's carried item onto the chopping table's animation places and hides
		/// the character. It also hides the table's "chopping_place" parts, switches to the chop
		/// expression with the table image swapped in, and schedules DoWork.
		/// </summary>
		public void LineCookReachedChoppingTable( object inObj )
		{
			SCGameObject gameObj = SCGameObjectManager.Instance.GetGameObjectFromId( mDestObjectID );
			if( gameObj != null )
			{				
				SCCharacterObject thisObj	= (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId( mLineCookID );
				
				CRenderElement charEle = thisObj.GetRenderElementRef();
				
				SCUtilityItem choppingTableEntity = (SCUtilityItem) gameObj.GetGameEntityRef();
				CRenderElement choppingTableEle = gameObj.GetRenderElementRef();
				CRenderElement obj1Ele = choppingTableEle.ChildWithTag( SCDefaults.SC_OBJECT_ITEM_ELE_TAG );
							
				List<SCAnimationPlaceInfo> animationPlaceInfos = choppingTableEntity.GetAnimationPlaceInfos();
				for( int i = 0; i < animationPlaceInfos.Count; i++ )
				{
					SCAnimationPlaceInfo placeInfo	= animationPlaceInfos[ i ];
					List<int> tags	= placeInfo.mTags;
					for( int j = 0; j < tags.Count; j++ )
					{
						CRenderElement placeEle = obj1Ele.ChildWithTag( tags[ j ], false );
						if( placeEle != null )
						{
							placeEle.SetIsVisible( true );
							placeEle.SetColor( SCDefaults.SC_CLEAR_COLOR );
							placeEle.ClearGraphics();
							
							// The item element is taken from the character and added under the
							// place, so it stays visible on the table while the character is
							// hidden.
							CRenderElement oldPlaceEle = charEle.ChildWithTag( SCDefaults.SC_OBJECT_ITEM_ELE_TAG );
							placeEle.AddChild( oldPlaceEle, false );
							
							CRect originalFrame = placeEle.GetOriginalFrame();
							// The place is shown 15 units higher in y than its original frame.
							originalFrame.origin.y += 15;
							placeEle.SetFrame( originalFrame, false );
						}
					}
				}
				// Hide necessary components
				charEle.SetIsVisible( false );
				Dictionary<string, List<int>> outputPlaces = choppingTableEntity.GetOutputPlaces();
				foreach( KeyValuePair<string, List<int>> kVP in outputPlaces )
				{
					if( kVP.Key == "chopping_place" )
					{
						List<int> hidingPlaceTag = kVP.Value;
						for( int i=0 ; i < hidingPlaceTag.Count; i++ )
						{
							CRenderElement hidEle = obj1Ele.ChildWithTag( hidingPlaceTag[ i ] , false );
							hidEle.SetIsVisible( false );
						}
					}
				}				
				// Redraws the table after the visibility and child changes above.
				CRenderElement.UpdateElement( choppingTableEle );
				
				SCExpressionChangeInfo changeInfo = new SCExpressionChangeInfo();
				changeInfo.mNextExpression	= "chop";
				changeInfo.mShoulClear		= true;
				// The change info maps an image name to its asset path for the chop expression.
				changeInfo.mImageChanges.Add( "linecook_chopping_table.png", "assets/images/appliances/linecook_chopping_table.png" );
				
				thisObj.SetCurrentExpression( changeInfo );
				SCMessageDispatcher.Instance().DispatchMessage( SCMessagesID.eSCMessageLineCookDoWork, mLineCookID, mLineCookID, 0.01 );
			}
		}
		
		/// <summary>
		/// Reverses LineCookReachedChoppingTable, queues a walk back to the table's front tile,
		/// then sends the cook toward an appliance. That is the character's own station if one
		/// exists, otherwise one from the restaurant manager; with neither,
		/// LineCookReachedAppliance runs at once.
		/// </summary>
		public void LeaveChoppingTable()
		{
			SCGameObject gameObj = SCGameObjectManager.Instance.GetGameObjectFromId( mDestObjectID );
			if( gameObj != null )
			{
				SCCharacterObject thisObj	= (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId( mLineCookID );
				
				CRenderElement charEle = thisObj.GetRenderElementRef();
				
				SCUtilityItem choppingTableEntity = (SCUtilityItem) gameObj.GetGameEntityRef();
				CRenderElement choppingTableEle = gameObj.GetRenderElementRef();
				CRenderElement obj1Ele = choppingTableEle.ChildWithTag( SCDefaults.SC_OBJECT_ITEM_ELE_TAG );
							
				List<SCAnimationPlaceInfo> animationPlaceInfos = choppingTableEntity.GetAnimationPlaceInfos();
				for( int i = 0; i < animationPlaceInfos.Count; i++ )
				{
					SCAnimationPlaceInfo placeInfo	= animationPlaceInfos[ i ];
					List<int> tags	= placeInfo.mTags;
					for( int j = 0; j < tags.Count; j++ )
					{
						CRenderElement placeEle = obj1Ele.ChildWithTag( tags[ j ] );
						if( placeEle != null )
						{
							// The item is fetched before RemoveAllChilds so it can be handed back
							// to the character.
							CRenderElement transferableEle = placeEle.ChildWithTag( SCDefaults.SC_OBJECT_ITEM_ELE_TAG );	
							
							placeEle.RemoveAllChilds( false );
							placeEle.SetIsVisible( false );
							placeEle.SetColor( SCDefaults.SC_CLEAR_COLOR );
							placeEle.ClearGraphics();	
							
							// Transfer back to character ele
							if( transferableEle != null )
							{
								// Reparenting returns the item to the character, which carries it
								// on the walk to the appliance.
								transferableEle.SetParentElement( charEle );
							}
						}
					}
				}
				charEle.SetIsVisible( true );
				Dictionary<string, List<int>> outputPlaces = choppingTableEntity.GetOutputPlaces();
				foreach( KeyValuePair<string, List<int>> kVP in outputPlaces )
				{
					if( kVP.Key == "chopping_place" )
					{
						List<int> hidingPlaceTag = kVP.Value;
						for( int i=0 ; i < hidingPlaceTag.Count; i++ )
						{
							CRenderElement hidEle = obj1Ele.ChildWithTag( hidingPlaceTag[ i ] , false );
							if( hidEle != null )
							{
								// Show these before you move
								hidEle.SetIsVisible( true );	
							}
						}
					}
				}
				
				CPoint tileToMove = gameObj.GetTilePosition();
				CSize itemSize = choppingTableEntity.GetDimension();
				// Same stand-tile rule as in LineCookReachedStorage: table tile minus its
				// dimension.
				tileToMove.x -= itemSize.width;
				tileToMove.y -= itemSize.height;
		
				SCGameEntity thisEntity = thisObj.GetGameEntityRef();
				
				int speed = thisEntity.GetMoveSpeed();
				if( speed == 0 )
				{
					speed = 100;
				}
				// This walk has no end callback; the MoveToAppliance message below queues the
				// appliance walk behind it.
				SCMoveTask moveTask = new SCMoveTask( thisObj, tileToMove, speed, false );
				moveTask.SetWalkExpressionName("walk_with_plate");
				QueueTask( moveTask );			
				thisObj.SetCurrentExpression( "walk_with_plate" );
				
				SCCookingStationObject cookingObj = (SCCookingStationObject) SCGameObjectManager.Instance.GetGameObjectFromId( thisObj.GetTableID() );
				SCGameObject applianceObj = null;
				if( cookingObj != null )
				{
					applianceObj = cookingObj;
				}
				else
				{
					// Fallback when the character has no station: the restaurant manager supplies
					// an appliance ID for this cook.
					uint applianceId = SCRestaurentManager.Instance.GetFreeApplianceForLineCook( mLineCookID );					
					SCCookingStationObject newCookingObj = (SCCookingStationObject) SCGameObjectManager.Instance.GetGameObjectFromId( applianceId );
					applianceObj = newCookingObj;
				}
					
				if( applianceObj != null )
				{
					CPoint tile1 = applianceObj.GetTilePosition();
					SCUtilityItem item1 = (SCUtilityItem) applianceObj.GetGameEntityRef();
					CSize item1Size = item1.GetDimension();
					if( applianceObj.GetIsObjectFlipped() == true )
					{
						tile1.y -= 1;
						tile1.x -= ( item1Size.height + 1 );
					}
					else
					{
						tile1.x-=1;
						tile1.y -= ( item1Size.height + 1 );
					}
					
					Dictionary<string, object> info1 = new Dictionary<string, object>();
					info1.Add( "TileToMove", tile1 );
					info1.Add( "Appliance_ID", applianceObj.GetObjectID() );
					SCMessageDispatcher.Instance().DispatchMessage( SCMessagesID.eSCMessageLineCookMoveToAppliance, mLineCookID, mLineCookID, 0.01, info1 );
				}
				else
				{
					// With no appliance found, the cook goes straight to the Wait step.
					LineCookReachedAppliance( null );
				}
			}
		}
		
		/// <summary>
		/// inObj is ignored; the cook resets to idle through a Wait message 0.01 later.
		/// </summary>
		public void LineCookReachedAppliance( object inObj )
		{
			SCMessageDispatcher.Instance().DispatchMessage( SCMessagesID.eSCMessageLineCookWait, mLineCookID, mLineCookID, 0.010f );
		}
	}
}
