/*
 * Keeps the object IDs of spawned line cooks in one shared list and manages where they stand on
 * the tile map and whether they are visible. SpawnNewLineCook picks a random actor entity of the
 * requested subtype and asks GetLineCookPosition for a free tile beside an appliance or storage
 * item. It then builds the render elements, registers the character with SCGameObjectManager,
 * attaches a state machine and records the ID. The hide and show methods walk that list to toggle
 * visibility and pause or restore state machines. Every show method and the single-cook hide
 * finish with RePositionLineCooks, which sends any cook whose tile is no longer placeable back
 * through GetLineCookPosition.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// Singleton holding the line cook object IDs; the IDs are resolved to live objects through
	/// SCGameObjectManager each time they are needed.
	/// </summary>
	public class SCLineCookManager
	{	
		////////////////////////////////////////////////////////////
		//////// Singleton implementation of this class ////////////
		private static readonly SCLineCookManager instance = new SCLineCookManager();
		
		//////////////////////////////////////////////////
		///////// Instance returning function ////////////
		public static SCLineCookManager Instance
		{
			get
			{
				return instance;
			}
		}
		
		//////////////////////////////////////
		//////// Class Member Variables //////
		protected List<uint> mLineCooks;
		
		//////////////////////////////////////
		///////// Public Methods /////////////
		public SCLineCookManager()
		{
			mLineCooks = new List<uint>();
		}
		
		/// <summary>
		/// Only empties the ID list; the singleton itself stays alive, so later spawns start from
		/// an empty list.
		/// </summary>
		public void DeleteInstance()
		{
			mLineCooks.Clear();
		}
		
		~SCLineCookManager()
		{
		}
		
	// Public Functions
		public uint GetFreeLineCook()
		{
			// Returns the first recorded cook's ID, or 0 when none has been spawned, so callers
			// must treat 0 as no cook.
			uint lineCookID = 0;
			if(mLineCooks.Count > 0)
			{
				lineCookID = mLineCooks[ 0 ];		
			}
			return lineCookID;	
		}

		/// <summary>
		/// Candidates are the appliances of subtype 1 plus every storage item; both lists come
		/// fresh from SCGameObjectManager, so removing picked entries below does not touch the
		/// manager's own data.
		/// </summary>
		public CPoint GetLineCookPosition( SCGameEntity inEntity )
		{
			CPoint position = SCDefaults.SC_WAITER_DEFAULT_POS;
			List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeAppliance, 1, false );
			List<SCGameObject> storageObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityType( SCGameEntityTypes.eSCGameEntityTypeStorage );
			gameObjects.AddRange( storageObjects );
			// Without candidates the loop is skipped and the default waiter position is returned
			// unchanged.
			bool isOkayToChange = false;
			if( gameObjects.Count > 0)
			{
				isOkayToChange = false;
				List<SCGameObject> actors = SCGameObjectManager.Instance.GetGameObjectsOfEntityType( SCGameEntityTypes.eSCGameEntityTypeActor );
				// Tries each candidate once in random order until a free tile is found. If every
				// candidate tile is taken or blocked, SC_WAITER_DEFAULT_POS is returned.
				do 
				{		
					//pick a random game object
					int randomGameObjectIndex = UnityEngine.Random.Range( 0, gameObjects.Count );
					// Removing each pick shrinks the pool, so the loop ends after at most one try
					// per candidate.
					SCGameObject pickedGameObject = gameObjects[ randomGameObjectIndex ];
					gameObjects.RemoveAt( randomGameObjectIndex );
					//get its position
					position = pickedGameObject.GetTilePosition( );
					// check for its game entity dimensions and accordingly adjust the line cook position
					SCUtilityItem gameObjectUtilityItem = (SCUtilityItem)pickedGameObject.GetGameEntityRef();
					// The cast requires every candidate's entity to be an SCUtilityItem.
					CSize gameObjectDimesions = gameObjectUtilityItem.GetDimension();
					if( gameObjectUtilityItem.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance )
					{
						// Appliances put the cook beside the item's footprint, e.g. an appliance
						// at tile (10,8) sized 2x2 gives (10-3, 8-2) = (7,6).
						position.x -= gameObjectDimesions.width+1;	
						position.y -= gameObjectDimesions.height;
					}
					else if( gameObjectUtilityItem.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeStorage )
					{
						// Storage items put the cook one tile further along x, e.g. (5,5) becomes
						// (6,5).
						position.x ++;
						position.y = position.y; // hate have to do this (waste CPU cycles) because of old engine design		
					}
					isOkayToChange = true;
					// check if there is any actor(s) already present
					foreach( SCGameObject obj in actors )
					{
						// A tile already held by any actor rejects the candidate before the more
						// general placement check runs.
						if( CGeometry.CPointEqualToPoint( obj.GetTilePosition( ), position ) )
						{
							isOkayToChange = false;
							break;
						}
					}	
					// The placement check runs only when no actor blocked the tile, and it is made
					// for the cook's own entity.
					if( isOkayToChange && !SCGameObjectManager.Instance.CanPlaceItemWithEntityAtCoordinate( inEntity, position ) )
					{
						isOkayToChange = false;
					}
				}while( !isOkayToChange && gameObjects.Count > 0 );
				// Reached with a failed flag only when the pool ran out; the last tried tile is
				// discarded for the default.
				if( !isOkayToChange )
				{
					position = SCDefaults.SC_WAITER_DEFAULT_POS;
				}
			}	

			return position;
		}
		
		/// <summary>
		/// Does nothing when no actor entity of the given subtype exists; otherwise each call adds
		/// one cook.
		/// </summary>
		public void SpawnNewLineCook( SCActorSubTypes inLineCookType )
		{
			SCTileMapScene tileMap = SCGameObjectManager.Instance.GetTileMapScene();	
			CTileMap tileMapInfo = tileMap.GetTileMapInfo();
			
			Dictionary< uint, SCGameEntity > entityDict = SCGameEntityManager.Instance.GetGameEntities( SCGameEntityTypes.eSCGameEntityTypeActor, (int) inLineCookType );
			// Entries are copied into an OrderedDictionary so one can be picked by a random index
			// through its key array.
			OrderedDictionary dictEntity = new OrderedDictionary( );
			foreach( KeyValuePair<uint, SCGameEntity> entity in entityDict )
			{
				dictEntity.Add( entity.Key, entity.Value );
			}
			
			if( dictEntity.Count > 0 )
			{
				int randomEntityIndex = UnityEngine.Random.Range( 0, dictEntity.Count );
					
				System.Collections.ICollection keyCollection = dictEntity.Keys;
				uint[] keys = new uint[ keyCollection.Count ];
				keyCollection.CopyTo( keys, 0 );
				// Example: with three entities and randomEntityIndex 2, the third key in the
				// copied array selects the entity.
				SCCharacterEntity actorEntity = (SCCharacterEntity)dictEntity[ keys[ randomEntityIndex ] ];
				
				//load a random actor position
				CPoint position = GetLineCookPosition( actorEntity );
				
				CRenderElement parentElement = tileMapInfo.GetTileMapLayerRenderElement( "Objects" );
				CRenderElement gameElement = ( new GameObject() ).AddComponent< CRenderElement >();
				
				CSize actorSize = actorEntity.GetImageSize( 0 );
				CPoint actorDrawOffset = actorEntity.GetDrawOffset( 0 );
				
				// Tile coordinates become scene coordinates here; the frame is then moved back by
				// the draw offset so the sprite's anchor sits on the tile.
				CPoint newPos = tileMapInfo.PositionForTileCoord( position );
				gameElement.SetFrame( CGeometry.CRectMake( newPos.x - actorDrawOffset.x, newPos.y - actorDrawOffset.y, actorSize.width, actorSize.height) );
				// Depth follows x + y of the tile, e.g. tile (7,6) draws at order 13, the same
				// rule RePositionLineCooks uses.
				gameElement.SetZOrder( (int)( position.x + position.y)  );
				gameElement.SetScaleValue( CGeometry.CPointMake( 1.0f * SCDefaults.kTileMapTileScale, 1.0f * SCDefaults.kTileMapTileScale ) );
				gameElement.SetColor( SCDefaults.SC_CLEAR_COLOR );
				gameElement.SortingLayer = "Objects";
				parentElement.AddChild( gameElement );////
				
				SCCharacterObject newActorObject = new SCCharacterObject( actorEntity.GetEntityType(), actorEntity.GetEntityID(), gameElement );
				SCGameObjectManager.Instance.RegisterGameObject( newActorObject, 0);
				
				//add an object base to it
				CRenderElement objectBaseElement = ( new GameObject() ).AddComponent< CRenderElement >();//
				// The base is sized from the entity's tile footprint and centred under the draw
				// offset, with half the footprint height.
				CSize sizeForTileSize = tileMapInfo.GetSizeForTileSize( actorEntity.GetDimension() );
				CPoint drawOffset = actorEntity.GetDrawOffset( 0 );
				drawOffset.x = actorDrawOffset.x - sizeForTileSize.width/2;
				drawOffset.y = actorDrawOffset.y - sizeForTileSize.height/2;	
				objectBaseElement.SetFrame( CGeometry.CRectMake( drawOffset.x, drawOffset.y, sizeForTileSize.width, sizeForTileSize.height/2 ) );
				objectBaseElement.SetTag( SCDefaults.SC_OBJECT_BASE_ELE_TAG );
				gameElement.AddChild( objectBaseElement );////
				objectBaseElement.SendToBack();
				objectBaseElement.SetColor( SCDefaults.SC_RED_COLOR );
				// The base is tagged and added but kept hidden.
				objectBaseElement.SetIsVisible( false );
				objectBaseElement.Release();
				
				// Adding the movie clip image
				CRenderElement objectImageElement = ( new GameObject() ).AddComponent<CRenderElement>();//
				objectImageElement.SetFrame( CGeometry.CRectMake(0, 0, actorSize.width, actorSize.height ) );
				objectImageElement.SetTag( SCDefaults.SC_OBJECT_ITEM_ELE_TAG ); // so that we can fade the item element based on alpha intialized
				gameElement.AddChild( objectImageElement );////	
				objectImageElement.Release();
				// selecting a random outfit set ID
				List<SCOutfitSetInfo> outfitSetIds = actorEntity.GetOutfitSets();
				int randomOutfitSetID = 0;
				if( outfitSetIds.Count > 0)
				{
					// The random index into the outfit list is what is passed as the outfit set
					// ID; with no outfits the default is left as it is.
					randomOutfitSetID = UnityEngine.Random.Range( 0, outfitSetIds.Count ); 
					newActorObject.SetOutfitSetID( randomOutfitSetID );
				}
				// setting the tile position once its child are assigned
				newActorObject.SetTilePosition( position );
				newActorObject.InitializeCharacterWithExpression( "idle0" ); // must be called after setting the entity 
				SCUnityCharacterLoader.Instance.StartAnimation( (int)newActorObject.GetObjectID( ));
				
				SCStateMachine newStateMachine = new SCStateMachine( );
				SCLineCookState newLineCookState = new SCLineCookState( newActorObject.GetObjectID() );
				newStateMachine.SetCurrentState( newLineCookState );
				newActorObject.SetStateMachine( newStateMachine );
				
				// Only after registration and setup is the ID recorded, so the hide, show and
				// reposition loops never see a half-built cook.
				this.mLineCooks.Add( newActorObject.GetObjectID( ) );
				gameElement.Release();
				newActorObject.Release();
			}
		}
		
		/// <summary>
		/// Hides every recorded cook and pauses its current state; IDs whose object can no longer
		/// be found are skipped.
		/// </summary>
		public void HideLineCooks( )
		{
			//iterate over all multiple entities and call hide all entity function
			for( int counter = 0; counter < mLineCooks.Count; counter ++ )
			{
				uint objectId = mLineCooks[ counter ];
				SCCharacterObject gameObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId( objectId );
				if( gameObject != null && gameObject.GetRenderElementRef() != null )
				{
					gameObject.GetRenderElementRef().SetIsVisible( false );
				}
				// pause statemachine
				if( gameObject != null && gameObject.GetStateMachine() != null )
				{
					gameObject.GetStateMachine().PauseCurrentState();
				}
			}
		}
		
		/// <summary>
		/// Hides only the first cook whose entity ID matches, leaves its state machine running,
		/// then rechecks every cook's placement.
		/// </summary>
		public void HideLineCookWithEntityId( uint inEntityId )
		{
			//iterate over all multiple entities, find the right one by comparing the entityIds and call hide entity function on the same
			for( int counter = 0; counter < mLineCooks.Count; counter ++ )
			{
				uint objectId = mLineCooks[ counter ];
				SCCharacterObject gameObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId( objectId );
				if( gameObject != null && gameObject.GetGameEntityRef() != null )
				{
					if( gameObject.GetGameEntityRef().GetEntityID() == inEntityId && gameObject.GetRenderElementRef() != null )
					{
						gameObject.GetRenderElementRef().SetIsVisible( false );
						break;
					}
				}
			}
			
			RePositionLineCooks( );
		}
		
		/// <summary>
		/// Shows and resumes only cooks whose entity ID SCGameStateManager allows, then rechecks
		/// placement for all of them.
		/// </summary>
		public void ShowLineCooks( )
		{
			//iterate over all multiple entities and call show all entity function
			for( int counter = 0; counter < mLineCooks.Count; counter ++ )
			{
				uint objectId = mLineCooks[ counter ];
				SCCharacterObject gameObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId( objectId );
				if( gameObject != null && gameObject.GetGameEntityRef() != null )
				{
					if( SCGameStateManager.Instance.CanShowChefWithEntityId( gameObject.GetGameEntityRef().GetEntityID() ) )
					{
						if( gameObject != null && gameObject.GetRenderElementRef() != null )
						{
							gameObject.GetRenderElementRef().SetIsVisible( true );
						}
						// resume the state machine
						if( gameObject != null && gameObject.GetStateMachine() != null )
						{
							gameObject.GetStateMachine().RestorePreviousState();
						}
					}
				}
			}
			RePositionLineCooks();
		}
		
		/// <summary>
		/// Shows only the first matching cook; its state machine is left as it was, and placement
		/// is rechecked afterwards.
		/// </summary>
		public void ShowLineCookWithEntityId( uint inEntityId )
		{
			//iterate over all multiple entities, find the right one by comparing the entityIds and call show entity function on the same
			for( int counter = 0; counter < mLineCooks.Count; counter ++ )
			{
				uint objectId = mLineCooks[ counter ];
				SCCharacterObject gameObject = (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId( objectId );
				if( gameObject != null && gameObject.GetGameEntityRef() != null )
				{
					if( gameObject.GetGameEntityRef().GetEntityID() == inEntityId && gameObject.GetRenderElementRef() != null )
					{
						gameObject.GetRenderElementRef().SetIsVisible( true );
						break;
					}
				}
			}
			RePositionLineCooks( );
		}
		
		/// <summary>
		/// Only cooks whose current tile fails CanItemBePlacedAtCurrentPosition are moved; the
		/// others keep their tile.
		/// </summary>
		public void RePositionLineCooks( )
		{
			//iterate over all line cooks and move those that can no longer stay at their position
			for( int counter = 0; counter < mLineCooks.Count; counter ++ )
			{
				uint objectId = mLineCooks[ counter ];
				SCCharacterObject gameObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId( objectId );
				// Unlike the other loops, this one does not check the looked-up object for null
				// before using it.
				if( !gameObject.CanItemBePlacedAtCurrentPosition( ) )
				{
					// The new tile is chosen the same way as at spawn time, so it may fall back to
					// the default waiter position.
					CPoint lineCookPosition = GetLineCookPosition( gameObject.GetGameEntityRef( ) );
					
					SCTileMapScene tileMap = SCGameObjectManager.Instance.GetTileMapScene();
					CTileMap tileMapInfo = tileMap.GetTileMapInfo();
					SCGameEntity gameEntity = gameObject.GetGameEntityRef();
					
					CPoint newPos = tileMapInfo.PositionForTileCoord( lineCookPosition );	
					CSize actorSize = gameEntity.GetImageSize( 0 );
					CPoint actorDrawOffset = gameEntity.GetDrawOffset( 0 );
					gameObject.SetTilePosition( lineCookPosition );	
					CRenderElement gameElement = gameObject.GetRenderElementRef();
					// Frame and depth are recomputed with the same formulas SpawnNewLineCook uses,
					// so a moved cook draws just like a freshly spawned one.
					gameElement.SetFrame( CGeometry.CRectMake( newPos.x - actorDrawOffset.x, newPos.y - actorDrawOffset.y, actorSize.width, actorSize.height) ); 
					gameElement.SetZOrder( (int)( lineCookPosition.x + lineCookPosition.y)  );
				}
			}
		}
		

	}
}
