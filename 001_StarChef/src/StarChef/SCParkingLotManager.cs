/*
 * Runs the parking lot's three states, active, dirty and maintenance, for the player's own
 * restaurant; the current state lives in the user's parking lot info. SetParkingLotState is the
 * transition path here: it runs OnExit for the old state, stores the new one, runs OnEnter, then
 * saves user state. Update only ever moves the lot to active. LoadParkingLot restores boards,
 * trash icons and traffic for a stored state without running OnEnter, so stored maintenance values
 * are kept. Boards are game objects found by entity id and marked with the unclean-dishes flag,
 * which is how the remove methods choose which ones to terminate.
 */
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public class SCParkingLotManager
	{
		private static readonly SCParkingLotManager instance = new SCParkingLotManager();
		/// <summary>
		/// Set after the one forced switch to active while maintenance is disabled in config, and
		/// never cleared, so that switch happens at most once for this manager even if the setting
		/// later changes.
		/// </summary>
		private bool mIsMaintenanceDisabled;
		
		// Properties
		public static SCParkingLotManager Instance
		{
			get
			{
				return instance;
			}
		}

		public SCParkingLotManager()
		{
		}
		
		/// <summary>
		/// Setup only runs LoadParkingLot.
		/// </summary>
		public void Setup()
		{
			LoadParkingLot();
		}
		
		public void Update( float inDelta ) 
		{
			// Outside the player's own scene Update does nothing.
			if( SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf )
			{
				SCUserParkingLotInfo parkingLotInfo = SCUserDetailsManager.Instance.GetParkingLotInfo();
				
				if( SCGameVariablesConfigManager.Instance().ShouldEnableParkingLotMaintenance() == true )
				{
					if( parkingLotInfo != null )
					{
						// Active and dirty need no work here; the lot leaves them only through
						// SetParkingLotState calls made elsewhere.
						switch( parkingLotInfo.GetState() )
						{
							case (int)SCParkingLotState.eSCParkingLotStateActive:
							{
								break;
							}
							
							case (int)SCParkingLotState.eSCParkingLotStateDirty:
							{
								break;
							}
	
							case (int)SCParkingLotState.eSCParkingLotStateMaintenance:
							{
								// Override this method, as we cant have the maintenace start at point n time 
								// and go on for x hours/sec, if the player is not logged in anytime during that process
								// Just end the maintenance, if the maintenance is done
								if( parkingLotInfo.IsMaintenanceActive() == false ) 
								{
									SetParkingLotState ( (int)SCParkingLotState.eSCParkingLotStateActive );
								}
								break;
							}
						}
					}
				}
				else
				{
					// Toggle the parking lot of the owner, if the maintanence is disabled
					// Note : Do this only once.
					if( mIsMaintenanceDisabled == false )
					{
						// Goes through SetParkingLotState, so the current state's OnExit runs and
						// user state is saved, even when the lot is already active.
						SetParkingLotState( (int)SCParkingLotState.eSCParkingLotStateActive );
						mIsMaintenanceDisabled = true;
					}
				}
			}
		}
		
		/// <summary>
		/// Uses the first special object in the parking-lot terrain group, so at least one must
		/// exist. The UI scene is positioned over that object's touch rect, and the map scrolls to
		/// a tile offset from the lot before the dialog opens.
		/// </summary>
		public void ShowParkingLotDirtyDialog() 
		{
			SCUserInterfaceScene uiScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			List< SCGameObject > parkingLotList = SCGameObjectManager.Instance.GetGameObjectsOfEntityTypeWithTerrainGroupId ( SCGameEntityTypes.eSCGameEntityTypeSpecial, (uint)SCTerrainGroups.eParkingLot ) ;
			SCGameEntity parkingLot = parkingLotList[0].GetGameEntityRef();
			UnityEngine.Vector3 pos	= UnityEngine.Vector3.zero;
			
			pos = SCUtilities.GetOnCanvasPositionForCRect( SCUserInterfaceManager.Instance().GetUIRect( parkingLotList[0].GetRenderElementRef().GetTouchRect() ) );
			uiScene.transform.localPosition = pos;
			
			// Move the scene, so that the owner character is in the screen
			SCTileMapScene scene = SCUserInterfaceManager.Instance().GetGameScene();
			
			// Get the parking lot start position
			CPoint p	= parkingLotList[0].GetTilePosition();
			// Example: tile (40,60) and an entity 6 wide and 4 high give (30,70) after this shift,
			// then (24,66) unflipped or (26,64) flipped, because flipping swaps which dimension
			// applies to each axis.
			p.x = p.x - 10;
			p.y = p.y + 10;
			SCGameEntity entity = parkingLotList[0].GetGameEntityRef();
			CSize s		= ((SCTiledGameEntity)entity).GetDimension();
			
			// Calculate parking space width height based on orientation
			if( parkingLotList[0].GetIsObjectFlipped() )
			{
				p.x -= s.height;
				p.y -= s.width;
			}
			else
			{
				p.x -= s.width;
				p.y -= s.height;
			}
			
			// Move the scene
			scene.MoveToPoint( p, null, false );

			// Show the dialog once the scene has moved nearly to the particular spot
			uiScene.ShowParkingLotDirtyDialog();
		}
		
		/// <summary>
		/// Called by SetParkingLotState with the new state; an unmatched state does nothing.
		/// </summary>
		public void OnEnter( int inState )
		{
			SCUserParkingLotInfo parkingLotInfo = SCUserDetailsManager.Instance.GetParkingLotInfo();
			
			switch( inState )
			{
				case (int)SCParkingLotState.eSCParkingLotStateActive:
				{
					SCTrafficManager.Instance.mPopulateParkingLotTraffic = true;
					SCTrafficManager.Instance.PopulateParkingLotTraffic();

					break;
				}
					
				// Entering dirty stores the maintenance cost from config and removes parking lot
				// traffic before the board appears.
				case (int)SCParkingLotState.eSCParkingLotStateDirty:
				{
					// Set attribute values
					parkingLotInfo.SetMaintenanceCoins( SCGameVariablesConfigManager.Instance().GetParkingLotMaintenanceCost() );
					
					// Remove if there are any traffic
					SCTrafficManager.Instance.mPopulateParkingLotTraffic = false;
					SCTrafficManager.Instance.DeleteParkingLotVehicles();

					// Spawn board
					SpawnDirtyBoard();

					break;
				}
					
				case (int)SCParkingLotState.eSCParkingLotStateMaintenance:
				{
					// Set attribute values
					parkingLotInfo.SetMaintenanceDuration( SCGameVariablesConfigManager.Instance().GetParkingLotMaintenanceDuration() );
					parkingLotInfo.SetMaintenanceStartTime( SCGameTimeManager.Instance().GetCurrentTime() );
					
					// Spawn board
					SpawnMaintenanceBoard();
					ShowTrash( true );
					
					break;
				}
			}
		}
		
		/// <summary>
		/// Undoes what OnEnter set up: active stops traffic population, dirty removes flagged dirty
		/// boards, and maintenance removes flagged maintenance boards and shows the empty trash
		/// icon.
		/// </summary>
		public void OnExit( int inState )
		{
			switch( inState )
			{
				case (int)SCParkingLotState.eSCParkingLotStateActive:
				{
					SCTrafficManager.Instance.mPopulateParkingLotTraffic = false;
					break;
				}
					
				case (int)SCParkingLotState.eSCParkingLotStateDirty:
				{
					// Remove the boards
					RemoveAllDirtyBoards();
					break;
				}
					
				case (int)SCParkingLotState.eSCParkingLotStateMaintenance:
				{
					// Remove the boards
					RemoveAllMaintenanceBoards();
					ShowTrash( false );
					
					break;
				}
			}
		}

		/// <summary>
		/// OnExit must see the old state before SetState replaces it. Passing the current state
		/// again still runs exit, enter and save. The parking lot info must be non-null.
		/// </summary>
		public void SetParkingLotState( int inState )
		{
			SCUserParkingLotInfo parkingLotInfo = SCUserDetailsManager.Instance.GetParkingLotInfo();
			OnExit( parkingLotInfo.GetState() );
			
			// Change state
			parkingLotInfo.SetState( inState );
			OnEnter( parkingLotInfo.GetState() );

			// Save the user state
			SCUserStateManager.Instance.SaveUserStateForPlayer( false, false );
		}
		
		/// <summary>
		/// Acts only in the player's own scene. A new board is created at the popup tile when none
		/// exist or when none carries the unclean-dishes flag; otherwise the last flagged board in
		/// the list is reused. The chosen board is flagged so RemoveAllDirtyBoards will terminate
		/// it, and its callout child is shown with the bounce guide animation.
		/// </summary>
		public void SpawnDirtyBoard() 
		{
			if( SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf )
			{
				List< SCGameObject > dirtyBoardList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint ) SCGameEntityId.eSCGameEntityIdPoolPartyDirtyBoard );
				SCGameObject dirtyBoard = null;
				
				if( dirtyBoardList.Count == 0 )
				{
					dirtyBoard = SCGameObjectManager.Instance.GetNewTiledGameObject( GetMaintenancePopupTilePosition(), SCGameEntityTypes.eSCGameEntityTypeTerrain, ( uint ) SCGameEntityId.eSCGameEntityIdPoolPartyDirtyBoard, 0, SCGameObjectStates.eSCGameObjectStateZero, false );
					SCGameObjectManager.Instance.PlaceGameObject( dirtyBoard, false );
					dirtyBoard.Release();
				}
				else
				{
					bool dirtyBoardReusabilityStatus = false;
					
					//Find out any board which is not present at current position and its reusable/terminated/ready to be used
					foreach( SCGameObject boardGameObject in dirtyBoardList )
					{
						if( boardGameObject.ContainsUncleanDishes() == true )
						{
							dirtyBoardReusabilityStatus = true;
							dirtyBoard = boardGameObject;
						}
					}
					if( dirtyBoardReusabilityStatus == false )
					{
						dirtyBoard = SCGameObjectManager.Instance.GetNewTiledGameObject( GetMaintenancePopupTilePosition(), SCGameEntityTypes.eSCGameEntityTypeTerrain, ( uint ) SCGameEntityId.eSCGameEntityIdPoolPartyDirtyBoard, 0, SCGameObjectStates.eSCGameObjectStateZero, false );
						SCGameObjectManager.Instance.PlaceGameObject( dirtyBoard, false );
						dirtyBoard.Release();
					}
				}
				dirtyBoard.SetContainsUncleanDishes( true );
				
				if( dirtyBoard != null)
				{
					CRenderElement parentEntity = dirtyBoard.GetRenderElementRef();
					CRenderElement entity = parentEntity.ChildWithTag( (int)SCPoolParty.eSCPoolPartyDirtyBoardCallout );
					if( entity != null )
					{
						// Toggle visibility of the arrow
						SCSchemaManager.Instance.LoadSceneSchemaForElement( entity, SCGameObjectManager.Instance.GetTileMapScene().renderScene, "terrain/maintenance_callout", true );
						
						// The callout is reset to cleared graphics and the clear color before
						// being made visible and animated.
						entity.ClearGraphics();
						entity.SetColor( SCDefaults.SC_CLEAR_COLOR );
						entity.SetIsVisible( true );
						SCSchemaManager.Instance.LoadGuideAnimationForElement( entity, "guide/attribute_tutorial_bounce", true );
					}
				}
			}
		}
		
		/// <summary>
		/// Always the first entry of GetPopupTilePositions, the tile (75,170).
		/// </summary>
		public CPoint GetMaintenancePopupTilePosition()
		{
			List< CPoint > tileList = GetPopupTilePositions();
			return tileList[0];
		}
		
		public List< CPoint > GetPopupTilePositions()
		{
			// The list is new and so empty, so the default tile is always added and the result
			// always has exactly one entry.
			List< CPoint > tilePositionList = new List< CPoint >();
			
			// If we have no tiles, add one
			if( tilePositionList.Count == 0 )
			{
				tilePositionList.Add( CGeometry.CPointMake( 75, 170 ) );
			}
			
			return tilePositionList;
		}
		
		public void ShowParkingLotMaintenanceDialog()
		{
			List< SCGameObject > parkingLotMaintenanceBoards = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint )SCGameEntityId.eSCGameEntityIdPoolPartyMaintenanceBoard );
			
			// Move the scene, so that the parking lot maintenance callout is visible
			CPoint pos	= new CPoint( 75, 170 );
			// The same tile GetMaintenancePopupTilePosition returns, where the maintenance board
			// is spawned.
			SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint( pos, null, true );
			
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowParkingLotMaintenanceDialog();
		}
		
		/// <summary>
		/// Same create-or-reuse rule as SpawnDirtyBoard, using maintenance board objects; the
		/// chosen board is flagged so RemoveAllMaintenanceBoards will terminate it.
		/// </summary>
		public void SpawnMaintenanceBoard() 
		{
			if( SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf )
			{
				List< SCGameObject > maintenanceBoardList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint ) SCGameEntityId.eSCGameEntityIdPoolPartyMaintenanceBoard );
				SCGameObject maintenanceBoard = null;
				
				//For first time, because we have only one maintenanceBoard
				if( maintenanceBoardList.Count == 0 )
				{
					maintenanceBoard = SCGameObjectManager.Instance.GetNewTiledGameObject( GetMaintenancePopupTilePosition(), SCGameEntityTypes.eSCGameEntityTypeTerrain, ( uint ) SCGameEntityId.eSCGameEntityIdPoolPartyMaintenanceBoard, 0, SCGameObjectStates.eSCGameObjectStateZero, false );
					SCGameObjectManager.Instance.PlaceGameObject( maintenanceBoard, false );
					maintenanceBoard.Release();
				}
				else
				{
					bool dirtyBoardReusabilityStatus = false;
					
					//Find out any board which is not present at current position and its reusable/terminated/ready to be used
					foreach( SCGameObject boardGameObject in maintenanceBoardList )
					{
						if( boardGameObject.ContainsUncleanDishes() == true )
						{
							dirtyBoardReusabilityStatus = true;
							maintenanceBoard = boardGameObject;
						}
					}
					if( dirtyBoardReusabilityStatus == false )
					{
						maintenanceBoard = SCGameObjectManager.Instance.GetNewTiledGameObject( GetMaintenancePopupTilePosition(), SCGameEntityTypes.eSCGameEntityTypeTerrain, ( uint ) SCGameEntityId.eSCGameEntityIdPoolPartyMaintenanceBoard, 0, SCGameObjectStates.eSCGameObjectStateZero, false );
						SCGameObjectManager.Instance.PlaceGameObject( maintenanceBoard, false );
						maintenanceBoard.Release();
					}
				}
				maintenanceBoard.SetContainsUncleanDishes( true );
				
				if( maintenanceBoard != null )
				{
					CRenderElement parentEntity = maintenanceBoard.GetRenderElementRef();
					CRenderElement entity = parentEntity.ChildWithTag( (int)SCParkingLot.eSCPoolPartyMaintenanceBroomAnim );
				}
			}
		}
		
		/// <summary>
		/// For each trash object, true shows the full icon and hides the empty one, and false does
		/// the reverse; an object without a render element, or a missing icon child, is skipped.
		/// </summary>
		public void ShowTrash( bool isFull )
		{
			List< SCGameObject > trashBinGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint ) SCGameEntityId.eSCGameEntityIdPoolPartyTrash );
			foreach( SCGameObject trashBinGameObject in trashBinGameObjectList )
			{
				SCGameObject tempBinGameObject = trashBinGameObject;
				
				// Find empty trash
				CRenderElement parentEntity = tempBinGameObject.GetRenderElementRef();
				if( parentEntity != null )
				{
					CRenderElement entity = null;
					entity = parentEntity.ChildWithTag( (int)SCPoolParty.eSCPoolPartyTrashEmptyIcon );
					if( entity != null )
					{
						entity.SetIsVisible( !isFull );
					}
					
					// Find full trash
					entity = parentEntity.ChildWithTag( (int)SCPoolParty.eSCPoolPartyTrashFullIcon );
					if( entity != null )
					{
						entity.SetIsVisible( isFull );
					}
				}
			}
		}
		
		/// <summary>
		/// Only flagged boards are terminated; unflagged dirty boards stay on the map.
		/// </summary>
		public void RemoveAllDirtyBoards()
		{
			List< SCGameObject > parkingLotDirtyBoardList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint )SCGameEntityId.eSCGameEntityIdPoolPartyDirtyBoard );
			foreach( SCGameObject parkingLotDirtyBoard in parkingLotDirtyBoardList )
			{
				if( parkingLotDirtyBoard.ContainsUncleanDishes() == true )
				{
					SCGameObjectManager.Instance.TerminateGameObject( parkingLotDirtyBoard );
				}
			}
		}
		
		public void RemoveAllMaintenanceBoards()
		{
			List< SCGameObject > parkingLotMaintenanceBoardList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId( ( uint )SCGameEntityId.eSCGameEntityIdPoolPartyMaintenanceBoard );
			foreach( SCGameObject parkingLotMaintenanceBoard in parkingLotMaintenanceBoardList )
			{
				if( parkingLotMaintenanceBoard.ContainsUncleanDishes() == true )
				{
					SCGameObjectManager.Instance.TerminateGameObject( parkingLotMaintenanceBoard );
				}
			}
		}
		
		#region Save / Load

		/// <summary>
		/// Restores visuals for the stored state and writes nothing back to the parking lot info;
		/// unlike OnEnter, the dirty case here also shows the full trash icon.
		/// </summary>
		public void LoadParkingLot() 
		{
			// Only add the game object if user is in his own restaurant
			if( SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf )
			{
				SCUserParkingLotInfo parkingLotInfo = SCUserDetailsManager.Instance.GetParkingLotInfo();
				
				switch( parkingLotInfo.GetState() )
				{
					case (int)SCParkingLotState.eSCParkingLotStateActive:
					{
						SCTrafficManager.Instance.mPopulateParkingLotTraffic = true;
						SCTrafficManager.Instance.PopulateParkingLotTraffic();
						break;
					}
						
					case (int)SCParkingLotState.eSCParkingLotStateDirty:
					{
						SpawnDirtyBoard();
						ShowTrash( true );
						break;
					}
						
					case (int)SCParkingLotState.eSCParkingLotStateMaintenance:
					{
						SpawnMaintenanceBoard();
						ShowTrash( true );
						break;
					}
				}
			}
		}

		#endregion //Save / Load
	}
}
