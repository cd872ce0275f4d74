/*
 * Handles touch input for rearranging wall and floor decoratives in redesign mode, and shows or
 * unlocks terrain plots by group ID. Rearranging takes two steps: one touch picks an object, which
 * the wall or floor manager records as selected, and a later touch on a matching object passes its
 * ID to that manager's rearrange call. Each subtype pair reads its selection from its own query.
 * The move handlers switch mCurrentObject to another matching wall or floor under the finger and
 * release mPreviousObject. The wall-decorative move and end handlers snap the dragged object to a
 * tile and keep its old frame and z-order when the spot is refused, while the placement-position
 * helpers scan existing wall objects for a free nearby tile.
 */
using UnityEngine;
using System.Collections.Generic;

namespace StarChef
{
	public partial class SCGameObjectManager
	{
		/// <summary>
		/// Finishes a rearrange tap on mCurrentObject, and does nothing when it is null. The six
		/// blocks test disjoint decorative subtype pairs, so at most one of them runs. Within each
		/// pair only the higher subtype (4, 17, 28, 5, 15 or 26) may start a selection, and only
		/// when its selected-ID query returns 0. The lower subtype is ignored in that case. Once
		/// something is selected, either subtype of the pair becomes the partner.
		/// </summary>
		public bool HandleTouchEndToRearrangeReplaceableObject( Neuron.CPoint inTouchPoint )
		{
			bool result = false;
			
			if ( mCurrentObject != null )
			{
				SCGameEntity gameEntity = mCurrentObject.GetGameEntityRef();
				SCGameEntityTypes entityType = gameEntity.GetEntityType();
				uint entitySubType = gameEntity.GetEntitySubType();
				
				if ( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubType == 4 || entitySubType == 2 ) )
				{
					// Pair 2/4 reads its selection from GetSelectedObjectIDToRearrange, and pairs
					// 16/17 and 27/28 read their own queries. All three still start a selection
					// through the same SelectSpecialWallToRearrange call.
					uint selectedObjectID = SCWallManager.Instance.GetSelectedObjectIDToRearrange();
					// Zero means nothing is waiting for a partner. Example: with nothing selected,
					// tapping a subtype 2 wall does nothing, while tapping a subtype 4 wall
					// selects it. A following tap on a wall of either subtype then passes that
					// wall's ID to RearrangeModeSetSpecialWall.
					if ( selectedObjectID == 0 )
					{
						// First selection
						if ( entitySubType == 4 )
						{
							SCWallManager.Instance.SelectSpecialWallToRearrange( mCurrentObject.GetObjectID() );
						}
					}
					else
					{
						// Swap the object's position with previously selected one
						SCWallManager.Instance.RearrangeModeSetSpecialWall( mCurrentObject.GetObjectID() );
					}
				}
				
				if ( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubType == 17 || entitySubType == 16 ) )
				{
					// The kitchen selection query governs pair 16/17, and only subtype 17 can open
					// a selection.
					uint selectedObjectID = SCWallManager.Instance.GetSelectedKitchenObjectIDToRearrange();
					if ( selectedObjectID == 0 )
					{
						// First selection
						if ( entitySubType == 17 )
						{
							SCWallManager.Instance.SelectSpecialWallToRearrange( mCurrentObject.GetObjectID() );
						}
					}
					else
					{
						// Swap the object's position with previously selected one
						SCWallManager.Instance.RearrangeModeSetSpecialWall( mCurrentObject.GetObjectID() );
					}
				}
				
				if ( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubType == 28 || entitySubType == 27 ) )
				{
					// The garden selection query governs pair 27/28, and only subtype 28 can open
					// a selection.
					uint selectedObjectID = SCWallManager.Instance.GetSelectedGardenObjectIDToRearrange();
					if ( selectedObjectID == 0 )
					{
						// First selection
						if ( entitySubType == 28 )
						{
							SCWallManager.Instance.SelectSpecialWallToRearrange( mCurrentObject.GetObjectID() );
						}
					}
					else
					{
						// Swap the object's position with previously selected one
						SCWallManager.Instance.RearrangeModeSetSpecialWall( mCurrentObject.GetObjectID() );
					}
				}
				
				if ( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubType == 5 || entitySubType == 3 ) )
				{
					// The floor pairs mirror the wall ones but add a guard: tapping the floor that
					// is already selected again is ignored, so a floor is never paired with
					// itself.
					uint selectedObjectID = SCFloorManager.Instance.GetSelectedObjectIDToRearrange();
					if ( selectedObjectID == 0 )
					{
						// First selection
						if ( entitySubType == 5 )
						{
							SCFloorManager.Instance.SelectSpecialFloorToRearrange( mCurrentObject.GetObjectID() );
						}
					}
					else if ( selectedObjectID != mCurrentObject.GetObjectID() )
					{
						// Swap the object's position with previously selected one
						SCFloorManager.Instance.RearrangeModeSetSpecialFloor( mCurrentObject.GetObjectID() );
					}
				}
				
				if ( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubType == 15 || entitySubType == 14 ) )
				{
					// Pair 14/15 uses the floor manager's kitchen selection query, and only
					// subtype 15 starts a selection.
					uint selectedObjectID = SCFloorManager.Instance.GetSelectedKitchenObjectIDToRearrange();
					if ( selectedObjectID == 0 )
					{
						// First selection
						if ( entitySubType == 15 )
						{
							SCFloorManager.Instance.SelectSpecialFloorToRearrange( mCurrentObject.GetObjectID() );
						}
					}
					else if ( selectedObjectID != mCurrentObject.GetObjectID() )
					{
						// Swap the object's position with previously selected one
						SCFloorManager.Instance.RearrangeModeSetSpecialFloor( mCurrentObject.GetObjectID() );
					}
				}
				
				if ( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubType == 26 || entitySubType == 25 ) )
				{
					// Pair 25/26 uses the floor manager's garden selection query, and only subtype
					// 26 starts a selection.
					uint selectedObjectID = SCFloorManager.Instance.GetSelectedGardenObjectIDToRearrange();
					if ( selectedObjectID == 0 )
					{
						// First selection
						if ( entitySubType == 26 )
						{
							SCFloorManager.Instance.SelectSpecialFloorToRearrange( mCurrentObject.GetObjectID() );
						}
					}
					else if ( selectedObjectID != mCurrentObject.GetObjectID() )
					{
						// Swap the object's position with previously selected one
						SCFloorManager.Instance.RearrangeModeSetSpecialFloor( mCurrentObject.GetObjectID() );
					}
				}
			}
			
			return result;
		}

		/// <summary>
		/// Follows a drag in rearrange mode. When mCanReplaceObject is set and the finger has left
		/// the current object's touch rect, the object under the finger is looked up. If it belongs
		/// to the same subtype pair, it becomes the current object and is selected or paired as on
		/// touch end. Returns true whenever the dragged object belongs to one of the six pairs,
		/// whether or not a new object was found. Returns false otherwise.
		/// </summary>
		public bool HandleTouchMovedToRearrangeReplaceableObject( Neuron.CPoint inTouchPoint )
		{
			bool result = false;
			
			if ( mCanReplaceObject )
			{
				// This runs before any lookup, so the redesign state is applied to the dragged
				// object even when no partner is found. mCurrentObject is dereferenced here
				// without a check, so it must be non-null whenever mCanReplaceObject is set.
				SetRedesignStateForObject( mCurrentObject );
				
				// The tile map is fetched once and shared by every probe below.
				Neuron.CTileMap tileMap = mTilemapScene.GetTileMapInfo();
				
				SCGameEntity gameEntity = mCurrentObject.GetGameEntityRef();
				SCGameEntityTypes entityType = gameEntity.GetEntityType();
				// These locals keep the dragged object's values even after mCurrentObject changes
				// below, so no second block can match in the same call.
				uint entitySubType = gameEntity.GetEntitySubType();
				
				if ( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubType == 2 || entitySubType == 4 ) )
				{
					// While the finger stays inside the current object's touch rect, no lookup
					// happens, but the block still reports true further down.
					if ( Neuron.CGeometry.CRectContainsPoint( mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint ) == false )
					{
						// The screen point is mapped into tilemap space and shifted by
						// mObjectTouchPointOffset before it is turned into a tile.
						Neuron.CPoint touchPoint = mTilemapScene.renderElement.GetTransformedPoint( inTouchPoint, false );
						touchPoint.x += mObjectTouchPointOffset.x;
						touchPoint.y += mObjectTouchPointOffset.y;
						
						// Offsets 7 down to -6 are tried along the tile diagonal, 14 probes in
						// all. The tile coordinate is recomputed each pass so offsets never add
						// up. For example, a touch tile of (10,20) probes (17,27), (16,26) and so
						// on down to (4,14). The sweep stops after the first matching wall.
						for ( int i = 7; i > -7; i-- )
						{
							Neuron.CPoint tileCoord = tileMap.TileCoordForPosition( touchPoint );
							
							tileCoord.x += i;
							tileCoord.y += i;
							
							// Walls are looked up in the object layer. The floor branches below
							// query the base layer instead.
							int objectId = SCObjectLayerManager.Instance.GetObjectIdForCoordinate( tileCoord, SCGameObjectLayer.eGameObjectLayerObject, 3 );
							
							// The int ID is cast to uint. The as-cast below filters out anything
							// that is not an SCWallObject, and a null result from the lookup also
							// fails it, because as yields null.
							SCGameObject gameObject = GetGameObjectFromId( (uint)objectId );
							
							SCWallObject wallObject = gameObject as SCWallObject;
							// Hidden walls are skipped, and the sweep moves on to the next
							// diagonal offset.
							if ( wallObject != null && wallObject.GetRenderElementRef().IsVisible() )
							{
								uint objectEntitySubType = wallObject.GetGameEntityRef().GetEntitySubType();
								// Only a wall from the same pair as the dragged object qualifies.
								// Any other wall lets the sweep continue.
								if ( objectEntitySubType == 2 || objectEntitySubType == 4 )
								{
									// From here on, mCurrentObject refers to whatever
									// SetCurrentSelectedGameObject stored, so the checks below
									// read that object's subtype rather than the dragged one's.
									SetCurrentSelectedGameObject( wallObject );
									
									if ( mCurrentObject != null )
									{
										// check the subtype again
										SCGameEntity gameEntityChecker = mCurrentObject.GetGameEntityRef();
										SCGameEntityTypes entityTypeChecker = gameEntityChecker.GetEntityType();
										uint entitySubTypeChecker = gameEntityChecker.GetEntitySubType();
										
										if ( entityTypeChecker == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubTypeChecker == 2 || entitySubTypeChecker == 4 ) )
										{
											uint selectedObjectID = SCWallManager.Instance.GetSelectedObjectIDToRearrange();
											// Same rule as on touch end: with nothing selected,
											// only subtype 4 starts a selection, and a subtype 2
											// wall leaves result false.
											if ( selectedObjectID == 0 )
											{
												// First selection
												if ( entitySubTypeChecker == 4 )
												{
													SCWallManager.Instance.SelectSpecialWallToRearrange( mCurrentObject.GetObjectID() );
													
													result = true;
												}
											}
											else
											{
												// Swap the object's position with previously selected one
												SCWallManager.Instance.RearrangeModeSetSpecialWall( mCurrentObject.GetObjectID() );
												
												result = true;
											}
										}
										
										// A false result means the wall neither opened a selection
										// nor was paired, so the placement control is hidden and
										// the redesign scene is shown. Otherwise mPreviousObject
										// is released.
										if ( result == false )
										{
											// Non-merging wall objects
											SCUserInterfaceManager.Instance().HidePlacementControlAndShowRedesignScene();
										}
										else
										{
											// Releasing and clearing together keep the field from
											// holding a released object, so a later pass cannot
											// release it a second time.
											if ( mPreviousObject != null )
											{
												mPreviousObject.Release();
												mPreviousObject = null;
											}
										}
									}
									
									break;
								}
							}
						}
					}
					
					// This overwrites any false from above. The caller learns only that the drag
					// was handled for this pair, not whether a wall was selected.
					result = true;
				}
				
				// Same diagonal sweep as the 2/4 block, for subtypes 16 and 17, using the wall
				// manager's kitchen selection query. Only subtype 17 can start a selection.
				if ( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubType == 16 || entitySubType == 17 ) )
				{
					if ( Neuron.CGeometry.CRectContainsPoint( mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint ) == false )
					{
						Neuron.CPoint touchPoint = mTilemapScene.renderElement.GetTransformedPoint( inTouchPoint, false );
						touchPoint.x += mObjectTouchPointOffset.x;
						touchPoint.y += mObjectTouchPointOffset.y;
						
						for ( int i = 7; i > -7; i-- )
						{
							Neuron.CPoint tileCoord = tileMap.TileCoordForPosition( touchPoint );
							
							tileCoord.x += i;
							tileCoord.y += i;
							
							int objectId = SCObjectLayerManager.Instance.GetObjectIdForCoordinate( tileCoord, SCGameObjectLayer.eGameObjectLayerObject, 3 );
							
							SCGameObject gameObject = GetGameObjectFromId( (uint)objectId );
							
							SCWallObject wallObject = gameObject as SCWallObject;
							if ( wallObject != null && wallObject.GetRenderElementRef().IsVisible() )
							{
								uint objectEntitySubType = wallObject.GetGameEntityRef().GetEntitySubType();
								if ( objectEntitySubType == 16 || objectEntitySubType == 17 )
								{
									SetCurrentSelectedGameObject( wallObject );
									
									if ( mCurrentObject != null )
									{
										// check the subtype again
										SCGameEntity gameEntityChecker = mCurrentObject.GetGameEntityRef();
										SCGameEntityTypes entityTypeChecker = gameEntityChecker.GetEntityType();
										uint entitySubTypeChecker = gameEntityChecker.GetEntitySubType();
										
										if ( entityTypeChecker == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubTypeChecker == 16 || entitySubTypeChecker == 17 ) )
										{
											uint selectedObjectID = SCWallManager.Instance.GetSelectedKitchenObjectIDToRearrange();
											if ( selectedObjectID == 0 )
											{
												// First selection
												if ( entitySubTypeChecker == 17 )
												{
													SCWallManager.Instance.SelectSpecialWallToRearrange( mCurrentObject.GetObjectID() );
													
													result = true;
												}
											}
											else
											{
												// Swap the object's position with previously selected one
												SCWallManager.Instance.RearrangeModeSetSpecialWall( mCurrentObject.GetObjectID() );
												
												result = true;
											}
										}
										
										if ( result == false )
										{
											// Non-merging wall objects
											SCUserInterfaceManager.Instance().HidePlacementControlAndShowRedesignScene();
										}
										else
										{
											if ( mPreviousObject != null )
											{
												mPreviousObject.Release();
												mPreviousObject = null;
											}
										}
									}
									
									break;
								}
							}
						}
					}
					
					result = true;
				}
				
				// Same diagonal sweep for subtypes 27 and 28, using the garden selection query.
				// Only subtype 28 can start a selection.
				if ( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubType == 27 || entitySubType == 28 ) )
				{
					if ( Neuron.CGeometry.CRectContainsPoint( mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint ) == false )
					{
						Neuron.CPoint touchPoint = mTilemapScene.renderElement.GetTransformedPoint( inTouchPoint, false );
						touchPoint.x += mObjectTouchPointOffset.x;
						touchPoint.y += mObjectTouchPointOffset.y;
						
						for ( int i = 7; i > -7; i-- )
						{
							Neuron.CPoint tileCoord = tileMap.TileCoordForPosition( touchPoint );
							
							tileCoord.x += i;
							tileCoord.y += i;
							
							int objectId = SCObjectLayerManager.Instance.GetObjectIdForCoordinate( tileCoord, SCGameObjectLayer.eGameObjectLayerObject, 3 );
							
							SCGameObject gameObject = GetGameObjectFromId( (uint)objectId );
							
							SCWallObject wallObject = gameObject as SCWallObject;
							if ( wallObject != null && wallObject.GetRenderElementRef().IsVisible() )
							{
								uint objectEntitySubType = wallObject.GetGameEntityRef().GetEntitySubType();
								if ( objectEntitySubType == 27 || objectEntitySubType == 28 )
								{
									SetCurrentSelectedGameObject( wallObject );
									
									if ( mCurrentObject != null )
									{
										// check the subtype again
										SCGameEntity gameEntityChecker = mCurrentObject.GetGameEntityRef();
										SCGameEntityTypes entityTypeChecker = gameEntityChecker.GetEntityType();
										uint entitySubTypeChecker = gameEntityChecker.GetEntitySubType();
										
										if ( entityTypeChecker == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubTypeChecker == 27 || entitySubTypeChecker == 28 ) )
										{
											uint selectedObjectID = SCWallManager.Instance.GetSelectedGardenObjectIDToRearrange();
											if ( selectedObjectID == 0 )
											{
												// First selection
												if ( entitySubTypeChecker == 28 )
												{
													SCWallManager.Instance.SelectSpecialWallToRearrange( mCurrentObject.GetObjectID() );
													
													result = true;
												}
											}
											else
											{
												// Swap the object's position with previously selected one
												SCWallManager.Instance.RearrangeModeSetSpecialWall( mCurrentObject.GetObjectID() );
												
												result = true;
											}
										}
										
										if ( result == false )
										{
											// Non-merging wall objects
											SCUserInterfaceManager.Instance().HidePlacementControlAndShowRedesignScene();
										}
										else
										{
											if ( mPreviousObject != null )
											{
												mPreviousObject.Release();
												mPreviousObject = null;
											}
										}
									}
									
									break;
								}
							}
						}
					}
					
					result = true;
				}
				
				// Floor pairs probe only the single tile under the adjusted touch point, in the
				// base layer, with no diagonal sweep.
				if ( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubType == 3 || entitySubType == 5 ) )
				{
					if ( Neuron.CGeometry.CRectContainsPoint( mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint ) == false )
					{
						Neuron.CPoint touchPoint = mTilemapScene.renderElement.GetTransformedPoint( inTouchPoint, false );
						touchPoint.x += mObjectTouchPointOffset.x;
						touchPoint.y += mObjectTouchPointOffset.y;
						
						Neuron.CPoint tileCoord = tileMap.TileCoordForPosition( touchPoint );
						
						int objectId = SCObjectLayerManager.Instance.GetObjectIdForCoordinate( tileCoord, SCGameObjectLayer.eGameObjectLayerBase, 3 );
						
						SCGameObject gameObject = GetGameObjectFromId( (uint)objectId );
						
						SCFloorObject floorObject = gameObject as SCFloorObject;
						if ( floorObject != null && floorObject.GetRenderElementRef().IsVisible() )
						{
							uint objectEntitySubType = floorObject.GetGameEntityRef().GetEntitySubType();
							if ( objectEntitySubType == 3 || objectEntitySubType == 5 )
							{
								// Instead of calling SetCurrentSelectedGameObject, the floor
								// branches swap the reference by hand. The old current object is
								// released, then the found floor is stored and retained, so the
								// field holds its own reference to the new floor.
								if ( mCurrentObject != null )
								{
									mCurrentObject.Release();
									mCurrentObject = null;
								}
								
								mCurrentObject = floorObject;
								mCurrentObject.Retain();
								
								if ( mCurrentObject != null )
								{
									// check the subtype again
									SCGameEntity gameEntityChecker = mCurrentObject.GetGameEntityRef();
									SCGameEntityTypes entityTypeChecker = gameEntityChecker.GetEntityType();
									uint entitySubTypeChecker = gameEntityChecker.GetEntitySubType();
									
									if ( entityTypeChecker == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubTypeChecker == 3 || entitySubTypeChecker == 5 ) )
									{
										// Any non-zero selection leads straight to
										// RearrangeModeSetSpecialFloor with the found floor's ID.
										uint selectedObjectID = SCFloorManager.Instance.GetSelectedObjectIDToRearrange();
										if ( selectedObjectID == 0 )
										{
											// First selection
											if ( entitySubTypeChecker == 5 )
											{
												SCFloorManager.Instance.SelectSpecialFloorToRearrange( mCurrentObject.GetObjectID() );
												
												result = true;
											}
										}
										else
										{
											// Swap the object's position with previously selected one
											SCFloorManager.Instance.RearrangeModeSetSpecialFloor( mCurrentObject.GetObjectID() );
											
											result = true;
										}
									}
									
									// Same outcome handling as the wall branches: either hide the
									// placement control and show the redesign scene, or drop
									// mPreviousObject.
									if ( result == false )
									{
										SCUserInterfaceManager.Instance().HidePlacementControlAndShowRedesignScene();
									}
									else
									{
										if ( mPreviousObject != null )
										{
											mPreviousObject.Release();
											mPreviousObject = null;
										}
									}
								}
							}
						}
					}
					
					result = true;
				}
				
				// Single-tile base-layer probe for floor subtypes 14 and 15, using the kitchen
				// selection query. Only subtype 15 can start a selection.
				if ( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubType == 14 || entitySubType == 15 ) )
				{
					if ( Neuron.CGeometry.CRectContainsPoint( mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint ) == false )
					{
						Neuron.CPoint touchPoint = mTilemapScene.renderElement.GetTransformedPoint( inTouchPoint, false );
						touchPoint.x += mObjectTouchPointOffset.x;
						touchPoint.y += mObjectTouchPointOffset.y;
						
						Neuron.CPoint tileCoord = tileMap.TileCoordForPosition( touchPoint );
						
						int objectId = SCObjectLayerManager.Instance.GetObjectIdForCoordinate( tileCoord, SCGameObjectLayer.eGameObjectLayerBase, 3 );
						
						SCGameObject gameObject = GetGameObjectFromId( (uint)objectId );
						
						SCFloorObject floorObject = gameObject as SCFloorObject;
						if ( floorObject != null && floorObject.GetRenderElementRef().IsVisible() )
						{
							uint objectEntitySubType = floorObject.GetGameEntityRef().GetEntitySubType();
							if ( objectEntitySubType == 14 || objectEntitySubType == 15 )
							{
								if ( mCurrentObject != null )
								{
									mCurrentObject.Release();
									mCurrentObject = null;
								}
								
								mCurrentObject = floorObject;
								mCurrentObject.Retain();
								
								if ( mCurrentObject != null )
								{
									// check the subtype again
									SCGameEntity gameEntityChecker = mCurrentObject.GetGameEntityRef();
									SCGameEntityTypes entityTypeChecker = gameEntityChecker.GetEntityType();
									uint entitySubTypeChecker = gameEntityChecker.GetEntitySubType();
									
									if ( entityTypeChecker == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubTypeChecker == 14 || entitySubTypeChecker == 15 ) )
									{
										uint selectedObjectID = SCFloorManager.Instance.GetSelectedKitchenObjectIDToRearrange();
										if ( selectedObjectID == 0 )
										{
											// First selection
											if ( entitySubTypeChecker == 15 )
											{
												SCFloorManager.Instance.SelectSpecialFloorToRearrange( mCurrentObject.GetObjectID() );
												
												result = true;
											}
										}
										else
										{
											// Swap the object's position with previously selected one
											SCFloorManager.Instance.RearrangeModeSetSpecialFloor( mCurrentObject.GetObjectID() );
											
											result = true;
										}
									}
									
									if ( result == false )
									{
										SCUserInterfaceManager.Instance().HidePlacementControlAndShowRedesignScene();
									}
									else
									{
										if ( mPreviousObject != null )
										{
											mPreviousObject.Release();
											mPreviousObject = null;
										}
									}
								}
							}
						}
					}
					
					result = true;
				}
				
				// Single-tile base-layer probe for floor subtypes 25 and 26, using the garden
				// selection query. Only subtype 26 can start a selection.
				if ( entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubType == 25 || entitySubType == 26 ) )
				{
					if ( Neuron.CGeometry.CRectContainsPoint( mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint ) == false )
					{
						Neuron.CPoint touchPoint = mTilemapScene.renderElement.GetTransformedPoint( inTouchPoint, false );
						touchPoint.x += mObjectTouchPointOffset.x;
						touchPoint.y += mObjectTouchPointOffset.y;
						
						Neuron.CPoint tileCoord = tileMap.TileCoordForPosition( touchPoint );
						
						int objectId = SCObjectLayerManager.Instance.GetObjectIdForCoordinate( tileCoord, SCGameObjectLayer.eGameObjectLayerBase, 3 );
						
						SCGameObject gameObject = GetGameObjectFromId( (uint)objectId );
						
						SCFloorObject floorObject = gameObject as SCFloorObject;
						if ( floorObject != null && floorObject.GetRenderElementRef().IsVisible() )
						{
							uint objectEntitySubType = floorObject.GetGameEntityRef().GetEntitySubType();
							if ( objectEntitySubType == 25 || objectEntitySubType == 26 )
							{
								if ( mCurrentObject != null )
								{
									mCurrentObject.Release();
									mCurrentObject = null;
								}
								
								mCurrentObject = floorObject;
								mCurrentObject.Retain();
								
								if ( mCurrentObject != null )
								{
									// check the subtype again
									SCGameEntity gameEntityChecker = mCurrentObject.GetGameEntityRef();
									SCGameEntityTypes entityTypeChecker = gameEntityChecker.GetEntityType();
									uint entitySubTypeChecker = gameEntityChecker.GetEntitySubType();
									
									if ( entityTypeChecker == SCGameEntityTypes.eSCGameEntityTypeDecorative && ( entitySubTypeChecker == 25 || entitySubTypeChecker == 26 ) )
									{
										uint selectedObjectID = SCFloorManager.Instance.GetSelectedGardenObjectIDToRearrange();
										if ( selectedObjectID == 0 )
										{
											// First selection
											if ( entitySubTypeChecker == 26 )
											{
												SCFloorManager.Instance.SelectSpecialFloorToRearrange( mCurrentObject.GetObjectID() );
												
												result = true;
											}
										}
										else
										{
											// Swap the object's position with previously selected one
											SCFloorManager.Instance.RearrangeModeSetSpecialFloor( mCurrentObject.GetObjectID() );
											
											result = true;
										}
									}
									
									if ( result == false )
									{
										SCUserInterfaceManager.Instance().HidePlacementControlAndShowRedesignScene();
									}
									else
									{
										if ( mPreviousObject != null )
										{
											mPreviousObject.Release();
											mPreviousObject = null;
										}
									}
								}
							}
						}
					}
					
					result = true;
				}
			}
			else if ( mTempReplaceableObject != null )
			{
				// When replacing is not allowed, a pending mTempReplaceableObject becomes the
				// current selection once. Its own reference is then released and the field
				// cleared, so later moves do nothing and return false.
				SetCurrentSelectedGameObject( mTempReplaceableObject );
				
				mTempReplaceableObject.Release();
				mTempReplaceableObject = null;
			}
			
			return result;
		}

		/// <summary>
		/// Drags a wall decorative or pillar across the tile map. The touch becomes a tile, and
		/// entities that jump a full tile are moved to GetBiggerTileCoordinate's cell. The object
		/// is moved to that cell, and PlaceWallDecorativeOrPillar runs when allowed. If
		/// CanItemBePlacedAtCurrentPosition then refuses the spot, the saved frame and z-order are
		/// restored. Returns the allowed flag from GetIsWallDecorativeOrPillarAllowedToPlace, not
		/// whether the position was accepted.
		/// </summary>
		public bool HandleTouchMovedForWallDecorative( Neuron.CPoint inTouchPoint )
		{
			bool result = false;
			
			Neuron.CTileMap tileMap = mTilemapScene.GetTileMapInfo();
			
			Neuron.CPoint touchPoint = mTilemapScene.renderElement.GetTransformedPoint( inTouchPoint, false );
			
			// The hard cast requires the current entity to be an SCTiledGameEntity, and any other
			// type throws InvalidCastException. mCurrentObject must also be non-null here.
			SCTiledGameEntity gameEntity = (SCTiledGameEntity)mCurrentObject.GetGameEntityRef();
			Neuron.CPoint tileCoord = tileMap.TileCoordForPosition( touchPoint );
			if ( SCGameEntityManager.Instance.GetCanJumpFullTile( gameEntity.GetEntityType(), (int)gameEntity.GetEntitySubType() ) == true )
			{
				// Hackish, but the starting point is the original touch point for full tile entities too
				// We need to calculate and put it down to the proper cell
				tileCoord = GetBiggerTileCoordinate( tileCoord );
			}
			
			Neuron.CRenderElement renderElement = mCurrentObject.GetRenderElementRef();
			// Frame and z-order are saved before any move so that a refused position can be undone
			// exactly.
			Neuron.CRect oldRenderElementFrame = renderElement.GetFrame();
			uint oldZOrder = (uint)renderElement.GetZorder();
			
			bool isGardenOrKitchenOrWallDecorative = false;
			
			// tileCoord is passed by ref, so GetCellFrame and the z-order below use the tile this
			// call settles on, which can differ from the touched tile.
			isGardenOrKitchenOrWallDecorative = GetIsWallDecorativeOrPillarAllowedToPlace( ref tileCoord, gameEntity );
			
			Neuron.CRect smallerRect = GetCellFrame( tileMap, "Objects", (uint)tileCoord.x, (uint)tileCoord.y, gameEntity, (int)mCurrentObject.GetObjectState(), false );
			// The object already sits at the candidate cell when PlaceWallDecorativeOrPillar and
			// CanItemBePlacedAtCurrentPosition run below.
			renderElement.SetFrame( smallerRect, false );
			
			if ( isGardenOrKitchenOrWallDecorative == true )
			{
				PlaceWallDecorativeOrPillar();
			}
			
			if ( mCurrentObject.CanItemBePlacedAtCurrentPosition() == false )
			{
				renderElement.SetFrame( oldRenderElementFrame, false );
				renderElement.SetZOrder( (int)oldZOrder );
			}
			else
			{
				// The flip is decided from the new tile and the current flip flag, and the cell
				// frame is fetched again after the flag is set.
				if ( ShouldCurrentObjectBeFlipped( mCurrentObject, tileCoord, mCurrentObject.GetIsObjectFlipped() ) == true )
				{
					mCurrentObject.SetIsObjectFlipped( true );
				}
				else
				{
					mCurrentObject.SetIsObjectFlipped( false );
				}
				
				smallerRect = GetCellFrame( tileMap, "Objects", (uint)tileCoord.x, (uint)tileCoord.y, (SCTiledGameEntity)mCurrentObject.GetGameEntityRef(), (int)mCurrentObject.GetObjectState(), false );
				renderElement.SetFrame( smallerRect, false );
				
				// Z-order is the tile's x plus y, so tiles further along either axis get higher
				// values. For example, tile (12,30) gets 42 and tile (13,30) gets 43.
				renderElement.SetZOrder( (int)(tileCoord.y + tileCoord.x) );
			}
			
			// This runs on both outcomes, so layer sorting also sees a restored frame.
			SortElementLayerForObject( mCurrentObject );
			
			if ( isGardenOrKitchenOrWallDecorative == true )
			{
				result = true;
			}
			
			return result;
		}

		/// <summary>
		/// Runs the same steps as the move handler on the touch-end position, so the object's final
		/// tile, flip and z-order follow the same rules. The return value again reports only
		/// whether the entity was allowed to be placed as a wall decorative or pillar.
		/// </summary>
		public bool HandleTouchEndedForWallDecorative( Neuron.CPoint inTouchPoint )
		{
			bool result = false;
			
			Neuron.CTileMap tileMap = mTilemapScene.GetTileMapInfo();
			
			Neuron.CPoint touchPoint = mTilemapScene.renderElement.GetTransformedPoint( inTouchPoint, false );
			
			SCTiledGameEntity gameEntity = (SCTiledGameEntity)mCurrentObject.GetGameEntityRef();
			Neuron.CPoint tileCoord = tileMap.TileCoordForPosition( touchPoint );
			if ( SCGameEntityManager.Instance.GetCanJumpFullTile( gameEntity.GetEntityType(), (int)gameEntity.GetEntitySubType() ) == true )
			{
				// Hackish, but the starting point is the original touch point for full tile entities too
				// We need to calculate and put it down to the proper cell
				tileCoord = GetBiggerTileCoordinate( tileCoord );
			}
			
			Neuron.CRenderElement renderElement = mCurrentObject.GetRenderElementRef();
			Neuron.CRect oldRenderElementFrame = renderElement.GetFrame();
			uint oldZOrder = (uint)renderElement.GetZorder();
			
			bool isGardenOrKitchenOrWallDecorative = false;
			
			isGardenOrKitchenOrWallDecorative = GetIsWallDecorativeOrPillarAllowedToPlace( ref tileCoord, gameEntity );
			
			Neuron.CRect smallerRect = GetCellFrame( tileMap, "Objects", (uint)tileCoord.x, (uint)tileCoord.y, gameEntity, (int)mCurrentObject.GetObjectState(), false );
			renderElement.SetFrame( smallerRect, false );
			
			if ( isGardenOrKitchenOrWallDecorative == true )
			{
				PlaceWallDecorativeOrPillar();
			}
			
			if ( mCurrentObject.CanItemBePlacedAtCurrentPosition() == false )
			{
				renderElement.SetFrame( oldRenderElementFrame, false );
				renderElement.SetZOrder( (int)oldZOrder );
			}
			else
			{
				if ( ShouldCurrentObjectBeFlipped( mCurrentObject, tileCoord, mCurrentObject.GetIsObjectFlipped() ) == true )
				{
					mCurrentObject.SetIsObjectFlipped( true );
				}
				else
				{
					mCurrentObject.SetIsObjectFlipped( false );
				}
				
				smallerRect = GetCellFrame( tileMap, "Objects", (uint)tileCoord.x, (uint)tileCoord.y, (SCTiledGameEntity)mCurrentObject.GetGameEntityRef(), (int)mCurrentObject.GetObjectState(), false );
				renderElement.SetFrame( smallerRect, false );
				
				renderElement.SetZOrder( (int)(tileCoord.y + tileCoord.x) );
			}
			
			SortElementLayerForObject( mCurrentObject );
			
			if ( isGardenOrKitchenOrWallDecorative == true )
			{
				result = true;
			}
			
			return result;
		}

		/// <summary>
		/// Finds a free tile next to an existing decorative of subtype 2 or 4. For each one it
		/// tries the tile two steps along x. If the entity cannot sit there, it tries two steps
		/// along y from the original position instead. Example: a wall at (10,20) tries (12,20),
		/// then (10,22). The first tile that passes both checks wins. When none does, CPointZero
		/// comes back, which is the same value as a real tile at the origin.
		/// </summary>
		public Neuron.CPoint GetWallDecorativePlacementPosition( SCGameEntity inGameEntity )
		{
			Neuron.CPoint placementCoord = Neuron.CGeometry.CPointZero;
			
			SCGameObjectLayer layerName = SCGameEntityManager.Instance.GetEntityLayer( inGameEntity.GetEntityType(), (int)inGameEntity.GetEntitySubType() );
			// Layer and region flags come from the entity's type and subtype, and both feed the
			// layer manager's location check below.
			uint bitFlags = SCGameEntityManager.Instance.GetEntityRegion( inGameEntity.GetEntityType(), (int)inGameEntity.GetEntitySubType() );
			
			List< SCGameObject > objectList = GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeDecorative, 2, false );
			List< SCGameObject > gardenObjectList = GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeDecorative, 4, false );
			
			// InsertRange at Count appends, so subtype 2 objects are tried before subtype 4 ones.
			objectList.InsertRange( objectList.Count, gardenObjectList );
			
			for ( int i = 0; i < objectList.Count; i++ )
			{
				Neuron.CPoint objectCoord = objectList[ i ].GetTilePosition();
				Neuron.CPoint tileCoord = objectCoord;
				tileCoord.x += 2;
				
				int itemIndex = -1;
				
				// If the entity fits at the x-offset tile but the layer check refuses it, the
				// y-offset tile is not tried and the scan moves on to the next object.
				if ( CanPlaceItemWithEntityAtCoordinate( inGameEntity, tileCoord ) == true )
				{
					if ( SCObjectLayerManager.Instance.CanPlaceObjectAtLocation( tileCoord, layerName, bitFlags, ref itemIndex, false ) == true )
					{
						placementCoord = tileCoord;
						break;
					}
				}
				else
				{
					// Undoing the +2 on x and adding 2 on y turns (12,20) into (10,22), relative
					// to a wall at (10,20).
					tileCoord.x -= 2;
					tileCoord.y += 2;
					
					if ( CanPlaceItemWithEntityAtCoordinate( inGameEntity, tileCoord ) == true &&
						SCObjectLayerManager.Instance.CanPlaceObjectAtLocation( tileCoord, layerName, bitFlags, ref itemIndex, false ) == true )
					{
						placementCoord = tileCoord;
						break;
					}
				}
			}
			
			return placementCoord;
		}

		/// <summary>
		/// Same search as GetWallDecorativePlacementPosition over subtype 16 objects, then subtype
		/// 17 ones. It uses the same +2 x, then +2 y candidates and returns CPointZero when nothing
		/// fits.
		/// </summary>
		public Neuron.CPoint GetKitchenWallDecorativePlacementPosition( SCGameEntity inGameEntity )
		{
			Neuron.CPoint placementCoord = Neuron.CGeometry.CPointZero;
			
			SCGameObjectLayer layerName = SCGameEntityManager.Instance.GetEntityLayer( inGameEntity.GetEntityType(), (int)inGameEntity.GetEntitySubType() );
			uint bitFlags = SCGameEntityManager.Instance.GetEntityRegion( inGameEntity.GetEntityType(), (int)inGameEntity.GetEntitySubType() );
			
			List< SCGameObject > objectList = GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeDecorative, 16, false );
			List< SCGameObject > kitchenObjectList = GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeDecorative, 17, false );
			
			objectList.InsertRange( objectList.Count, kitchenObjectList );

			for ( int i = 0; i < objectList.Count; i++ )
			{
				Neuron.CPoint objectCoord = objectList[ i ].GetTilePosition();
				Neuron.CPoint tileCoord = objectCoord;
				tileCoord.x += 2;
				
				int itemIndex = -1;
				
				if ( CanPlaceItemWithEntityAtCoordinate( inGameEntity, tileCoord ) == true )
				{
					if ( SCObjectLayerManager.Instance.CanPlaceObjectAtLocation( tileCoord, layerName, bitFlags, ref itemIndex, false ) == true )
					{
						placementCoord = tileCoord;
						break;
					}
				}
				else
				{
					tileCoord.x -= 2;
					tileCoord.y += 2;
					
					if ( CanPlaceItemWithEntityAtCoordinate( inGameEntity, tileCoord ) == true &&
						SCObjectLayerManager.Instance.CanPlaceObjectAtLocation( tileCoord, layerName, bitFlags, ref itemIndex, false ) == true )
					{
						placementCoord = tileCoord;
						break;
					}
				}
			}
			
			return placementCoord;
		}

		/// <summary>
		/// Same search over subtype 27 objects, then subtype 28 ones, with the same candidates,
		/// skip rule and CPointZero fallback.
		/// </summary>
		public Neuron.CPoint GetGardenWallDecorativePlacementPosition( SCGameEntity inGameEntity )
		{
			Neuron.CPoint placementCoord = Neuron.CGeometry.CPointZero;
			
			SCGameObjectLayer layerName = SCGameEntityManager.Instance.GetEntityLayer( inGameEntity.GetEntityType(), (int)inGameEntity.GetEntitySubType() );
			uint bitFlags = SCGameEntityManager.Instance.GetEntityRegion( inGameEntity.GetEntityType(), (int)inGameEntity.GetEntitySubType() );
			
			List< SCGameObject > objectList = GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeDecorative, 27, false );
			List< SCGameObject > gardenObjectList = GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeDecorative, 28, false );
			
			objectList.InsertRange( objectList.Count, gardenObjectList );
			
			for ( int i = 0; i < objectList.Count; i++ )
			{
				Neuron.CPoint objectCoord = objectList[ i ].GetTilePosition();
				Neuron.CPoint tileCoord = objectCoord;
				tileCoord.x += 2;
				
				int itemIndex = -1;
				
				if ( CanPlaceItemWithEntityAtCoordinate( inGameEntity, tileCoord ) == true )
				{
					if ( SCObjectLayerManager.Instance.CanPlaceObjectAtLocation( tileCoord, layerName, bitFlags, ref itemIndex, false ) == true )
					{
						placementCoord = tileCoord;
						break;
					}
				}
				else
				{
					tileCoord.x -= 2;
					tileCoord.y += 2;
					
					if ( CanPlaceItemWithEntityAtCoordinate( inGameEntity, tileCoord ) == true &&
						SCObjectLayerManager.Instance.CanPlaceObjectAtLocation( tileCoord, layerName, bitFlags, ref itemIndex, false ) == true )
					{
						placementCoord = tileCoord;
						break;
					}
				}
			}
			
			return placementCoord;
		}

		/// <summary>
		/// Collects the IDs of every object in mGameObjectsMap whose terrain group matches,
		/// whatever its type. The order follows the dictionary's enumeration, and an empty list
		/// comes back when nothing matches.
		/// </summary>
		public List< uint > GetObjectIdListForTerrainGroupID( int inTerrainGroupID )
		{
			List< uint > objectIDList = new List< uint >();
			
			foreach ( KeyValuePair<uint, SCGameObject> entry in mGameObjectsMap )
			{
				SCGameObject gameObj = entry.Value;
				if ( gameObj.GetTerrainGroupID() == inTerrainGroupID )
				{
					objectIDList.Add( gameObj.GetObjectID() );
				}
			}	
			
			return objectIDList;
		}

		// Shows all the plots with the given group id on the map.
		public void ShowTerrainPlotWithGroupID( int inGroupID )
		{
			// Only terrain subtypes 9 and 10 are considered. Plots of other groups keep their
			// visibility, because this only ever sets visible to true.
			List< SCGameObject > plotObjectList = GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeTerrain, 9, false );
			List< SCGameObject > endPlotObjectList = GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeTerrain, 10, false );
			
			plotObjectList.AddRange( endPlotObjectList );
			
			for ( int i = 0; i < plotObjectList.Count; i++ )
			{
				if ( plotObjectList[ i ].GetTerrainGroupID() == inGroupID )
				{
					plotObjectList[ i ].GetRenderElementRef().SetIsVisible( true );
				}
			}
		}

		/// <summary>
		/// Unlike ShowTerrainPlotWithGroupID, this makes every object in the map with the group
		/// visible, whatever its type or subtype, and hides nothing.
		/// </summary>
		public void UnLockTerrainAreaWithGroupID( int inGroupID )
		{
			foreach ( KeyValuePair<uint, SCGameObject> entry in mGameObjectsMap )
			{
				SCGameObject gameObj = entry.Value;
				if ( gameObj.GetTerrainGroupID() == inGroupID )
				{
					gameObj.GetRenderElementRef().SetIsVisible( true );
				}
			}	
		}

		/// <summary>
		/// Reacts only to terrain group 18 and returns at once for any other group. If no
		/// special-entity subtype 6 object already carries that group, it creates an
		/// SCParkingLotObject for the group, marks it purchased and places it at tile (87,158).
		/// </summary>
		public void TerrainPlotWithGroupIDUnlockDidStart( int inTerrainGroupID )
		{
			if ( inTerrainGroupID != 18 )
			{
				return;
			}
			
			List< SCGameObject > objectList = GetGameObjectsOfEntitySubType( SCGameEntityTypes.eSCGameEntityTypeSpecial, 6, false );
			
			// Set to true as soon as a matching subtype 6 object is found. That skips creating a
			// new object.
			bool startUnlockAnimation = false;
			
			for ( int i = 0; i < objectList.Count; i++ )
			{
				if ( objectList[ i ].GetTerrainGroupID() == inTerrainGroupID )
				{
					startUnlockAnimation = true;
					break;
				}
			}
			
			if ( startUnlockAnimation == false )
			{
				// add the parking lot for this group
				SCParkingLotObject parkingObject = (SCParkingLotObject)GetNewGameObject( SCGameEntityTypes.eSCGameEntityTypeSpecial, 11004, 0 );
				parkingObject.SetTerrainGroupID( inTerrainGroupID );
				parkingObject.SetIsPurchased();
				parkingObject.SetTilePosition( Neuron.CGeometry.CPointMake( 87, 158 ) );
			}
		}

		public void TerrainPlotWithGroupIDUnlockProgress( int inTerrainGroupID, int inProgress )
		{
		}
	}
}
