/*
 * Handles touches for two modes of the object manager: taps on another player's scene, and
 * dragging to replace wall and floor tiles. In the friend scene, only the touch end does any work.
 * It reads the entity type and subtype of mCurrentObject and then collects an item, opens a store,
 * serves a help request, or starts a catering order. Replace mode runs in order.
 * SelectedReplacableObject sets mCanReplaceObject and the Replace mode. Touch begin stores
 * mObjectTouchPointOffset, touch move searches nearby tiles for a matching object, and touch end
 * applies a pattern or special replacement. The tilemap's selected entity decides which subtypes
 * count as a match throughout.
 */
namespace StarChef
{
	public partial class SCGameObjectManager
	{
		/// <summary>
		/// Reports the touch as handled without acting on it; the friend-scene handlers only act
		/// when the touch ends.
		/// </summary>
		public bool HandleGameObjectTouchBeginInFriendScene(Neuron.CPoint inTouchPoint)
		{
			return true;
		}

		/// <summary>
		/// Like the begin handler, this claims every move in the friend scene and leaves
		/// mCurrentObject and all other state unchanged.
		/// </summary>
		public bool HandleGameObjectTouchMoveInFriendScene(Neuron.CPoint inTouchPoint)
		{
			return true;
		}

		/// <summary>
		/// Dispatches a finished tap on mCurrentObject by entity type and subtype. It returns true
		/// only when the tap collected an item, opened the supermarket, or went through the
		/// farm/appliance help branch. Any other tap returns false, and that includes a tap on a
		/// cater truck.
		/// </summary>
		public bool HandleGameObjectTouchEndedInFriendScene(Neuron.CPoint inTouchPoint)
		{
			// Stays false unless one of the branches below handles the tap; a null mCurrentObject
			// skips everything and returns false.
			bool returnValue = false;

			if (mCurrentObject != null)
			{
				// Type, subtype and id are copied into locals here, so the later branches still
				// compare against these values after ResetCurrentObject has run.
				SCGameEntity entity = mCurrentObject.GetGameEntityRef();
				SCGameEntityTypes entityType = entity.GetEntityType();
				uint entitySubType = entity.GetEntitySubType();
				int entityId = (int)entity.GetEntityID();

				// Collectibles are picked up only while the manager is Idle. The store, help and
				// truck checks below sit outside this test and run in any state.
				if (mGameObjectManagerState == SCGameObjectManagerStates.Idle)
				{
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain)
					{
						// The four collectible subtypes share one path. First the collectible time
						// is set to now, then a sound plays, then either the mystery dialog or the
						// normal count-and-dialog path runs.
						if (entitySubType == (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleBottle
							|| entitySubType == (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox
							|| entitySubType == (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox
							|| entitySubType == (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle)
						{
							//Update collectible time to current time for re-appearing.
							SCCollectiblesConfigManager.Instance().UpdateCollectibleTime((SCCollectibleTasks)mCurrentObject.GetCollectibleTask(), SCGameTimeManager.Instance().GetCurrentTime());
							SCAudioManager.SC_PLAY_SFX("harp_flourish_01");
							// Mystery variants only open a dialog keyed by object id; the count is
							// not raised here. Plain bottles and gift boxes raise the count by 1
							// at once and show the collected dialog.
							if (entitySubType == (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox || entitySubType == (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle)
							{
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowMysteryGiftCollectDialog(mCurrentObject.GetObjectID());
							}
							else 
							{
								SCCollectiblesConfigManager.Instance().UpdateCollectibleCount((SCCollectibleTasks)mCurrentObject.GetCollectibleTask(), 1);
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCollectibleCollectedDialog((uint)mCurrentObject.GetCollectibleId(), 0, true, false, 3);

								if (SCGameVariablesConfigManager.Instance().GetIsHalloweenThemeActive())
								{
								}
							}

							// The object is unregistered while mCurrentObject still points at it,
							// and only then is the current object reset. Swapping these two calls
							// would unregister nothing useful.
							UnregisterGameObject(mCurrentObject);

							ResetCurrentObject();

							returnValue = true;
						}
					}
				}

				// This chain runs after the collectible block. A collected item has a collectible
				// terrain subtype, which matches none of the three branches, so it falls straight
				// to the final reset.
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeStore
					&& entitySubType == (uint)SCStoreSubTypes.eSCStoreTypeSuperMarket)
				{
					SCAudioManager.SC_PLAY_SFX("sfx_store_tap");
					SCUserInterfaceManager.Instance().ShowIngredientStoreUIWithID(mCurrentObject.GetObjectID());

					ResetCurrentObject();

					returnValue = true;
				}
				else if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems
						 || (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance
						     && (entitySubType == (uint)SCApplianceSubTypes.eSCApplianceCookingStation || entitySubType == (uint)SCApplianceSubTypes.eSCApplianceGardenBBq)))
				{
					// Farm items and two kinds of appliance, cooking station and garden BBQ, go
					// through the help-request path. Both a tap-sound branch and a served-request
					// branch end with the current object reset.
					SCAudioManager.SC_PLAY_SFX("sfx_store_tap");

					// The request is looked up first at location index 0, the only slot checked
					// for farm items.
					SCHelpRequest helpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor(mCurrentObject.GetObjectID(), 0, 0);
					int locationIndex = 0;

					//Check if the help request is for an appliance.
					if (helpRequest == null 
					    && entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance)
					{
						// For appliances with nothing at slot 0, slots 1 to 3 are probed in order
						// and the first hit wins. For example, if a request exists only at slot 2,
						// locationIndex becomes 2 and DoHelpForObject below receives 2.
						for (int i = 1; i < 4; i++)
						{
							helpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor(mCurrentObject.GetObjectID(), i, 0);
							
							if (helpRequest != null)
							{
								locationIndex = i;
								break;
							}
						}
					}

					// A request already in the Served state grants nothing. A null request also
					// skips the block, so tapping an appliance with no request only plays the
					// sound.
					if (helpRequest != null && helpRequest.mRequestState != SCHelpRequestState.eSCHelpRequestStateServed)
					{
						SCHelpRequestManager.Instance.DoHelpForObject(mCurrentObject.GetObjectID(), locationIndex, 0);

						// The help is counted against this player's own game id, under the
						// request's type.
						SCFriendInfoManager.Instance.AddHelpedCount(SCUserStateManager.Instance.GetGameId(), (int)helpRequest.mRequestType);

						RemoveHelpIcon(mCurrentObject.GetObjectID());
						
						// This runs after the icon is removed, so the refresh sees the request as
						// already helped.
						SCHelpRequestManager.Instance.CheckAndUpdateGameObjectForHelpRequests();

						// A helped farm item jumps to the entity's mature state with one product
						// and a fresh state start time. UpdateToCurrentState is called last so the
						// visuals reflect all three values.
						if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
						{
							mCurrentObject.SetObjectState((SCGameObjectStates)entity.GetMatureState());
							mCurrentObject.SetProductCount(1);
							mCurrentObject.SetObjectStateStartTime(SCGameTimeManager.Instance().GetCurrentTime());
							mCurrentObject.UpdateToCurrentState();
						}
						
						// The XP amount comes from the config for the current level. The same
						// value drives both the fall animation from this object and the amount
						// added to the user.
						var xp = SCGameVariablesConfigManager.Instance().GetHelpRequestServeXPForLevel();
						
						mTilemapScene.ShowXPFallAnimationFrom(mCurrentObject.GetObjectID(), xp, 5);
						
						SCUserDetailsManager.Instance.AddXP(xp);
					}
					//Check if its in tutorial and user is trying to help for matt's request.
					if (SCTutorialManager.Instance().GetIsTutorialActive() == true &&
					    SCTutorialManager.Instance().GetCurrentTutorialNumber() == 92)
					{
						//Hide help icon.
						RemoveHelpIcon(mCurrentObject.GetObjectID());

						//Show XP fall.
						int xp = SCGameVariablesConfigManager.Instance().GetHelpRequestServeXPForLevel();
						
						// This tutorial-step branch grants the same XP as a served request and
						// records a cooking help for the "bot1" id. It then tells the tutorial
						// handler the appliance was tapped, so the tutorial can move on.
						mTilemapScene.ShowXPFallAnimationFrom(mCurrentObject.GetObjectID(), xp, 5);
						
						//Update XP.
						SCUserDetailsManager.Instance.AddXP(xp);
						SCUserDetailsManager.Instance.SetHasCompletedMattHelpReq(true);
						SCFriendInfoManager.Instance.AddHelpedCount("bot1",(int)SCHelpRequestType.eSCHelpRequestTypeCooking);
						
						//Post receipt stamping tutorial.
						SCTutorialManager.Instance().GetTutorialHandler().ApplianceTapInFriendSceneCallback();
					}
					
					// The help branch always reports the tap as handled, whether or not a request
					// was found or served.
					ResetCurrentObject();
					
					returnValue = true;
				}
				else if (entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain
				         && entitySubType == (uint)SCTerrainSubTypes.eSCTerrainTypeActiveBuilding)
				{
					// Only the first two cater truck ids are handled here. Any other active
					// building passes through to the final reset with false returned.
					if (entityId == (int)SCGameEntityId.eSCGameEntityIdCaterTruckOne || entityId == (int)SCGameEntityId.eSCGameEntityIdCaterTruckTwo)
					{
						// A hard cast, so each object whose entity id is a cater truck must be an
						// SCVehicle, or this throws InvalidCastException.
						SCVehicle vehicleObject = (SCVehicle)mCurrentObject;
						// Only a parked truck reacts. It is un-parked below, so a second tap does
						// nothing until it parks again.
						if (vehicleObject.IsParkOn())
						{
							Neuron.CPoint pos = mCurrentObject.GetTilePosition();
							Neuron.CSize dim = ((SCTiledGameEntity)entity).GetDimension();
							
							// The tile position is moved back by half the footprint. For example,
							// a tile position of (20, 30) with a 4 x 2 dimension gives (18, 29).
							// That point is then turned into map units and then screen coordinates
							// to place the catering scene.
							pos.x = pos.x - dim.width / 2.0f;
							pos.y = pos.y - dim.height / 2.0f;
							
							SCTileMapScene tmapScene = GetTileMapScene();
							Neuron.CPoint unitPos = tmapScene.GetTileMapInfo().PositionForTileCoord(pos);
							Neuron.CPoint screenPos = tmapScene.GetScreenPoint(unitPos);
							
							vehicleObject.SetParkOff();

							// Maps the truck's entity id to a caterer index: CaterTruckTwo gives
							// 1, and CaterTruckOne falls through to the default 0.
							int catererType = 0;
							switch(entityId)
							{
							case (int)SCGameEntityId.eSCGameEntityIdCaterTruckTwo:
								catererType = 1;
								break;
							case (int)SCGameEntityId.eSCGameEntityIdCaterTruckThree:
								catererType = 2;
								break;
							default:
								//Do nothing.
								break;
							}
							// The catering scene opens only when a help request exists for that
							// caterer index. Otherwise the truck is just un-parked.
							if (SCHelpRequestManager.Instance.IsThereAnyHelpReqForObjectId(catererType) == true)
							{
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCateringOrderScene(screenPos, catererType);
							}
						}
					}
				}
				
				// Every tap on a non-null object ends with the current object cleared, so the next
				// touch starts with no selection.
				ResetCurrentObject();
			}
			
			return returnValue;
		}

		/// <summary>
		/// Enters Replace mode for the object with this id and decides whether it can be dragged.
		/// The id must resolve, because selectedObject is used without a null check.
		/// </summary>
		public void SelectedReplacableObject(uint inSelectedObjectID)
		{
			// Cleared first so every path that does not qualify leaves replacement off.
			mCanReplaceObject = false;

			SCGameObject selectedObject = GetGameObjectFromId(inSelectedObjectID);
			
			SCGameEntity entity = selectedObject.GetGameEntityRef();
			SCGameEntityTypes entityType = entity.GetEntityType();
			uint entitySubType = entity.GetEntitySubType();

			// Each of the six wall and floor families asks its own manager for the object chosen
			// to rearrange. Replacement is allowed only when that id is nonzero and is either this
			// object or an object whose special pattern was modified. For example, with a manager
			// id of 42: input 42 gives true, input 43 gives true only if its pattern is modified,
			// and a manager id of 0 gives false.
			if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
			{
				if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall 
				    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall)
				{
					uint selectedObjectID = SCWallManager.Instance.GetSelectedObjectIDToRearrange();
					if (selectedObjectID != 0)
					{
						SCReplaceableObject replaceableObject = selectedObject as SCReplaceableObject;

						if (selectedObjectID == inSelectedObjectID 
						    || replaceableObject.GetIsSpecialPatternModified())
						{
							mCanReplaceObject = true;
						}
					}
				}
				else if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall
				         || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall)
				{
					uint selectedObjectID = SCWallManager.Instance.GetSelectedKitchenObjectIDToRearrange();
					if (selectedObjectID != 0)
					{
						SCReplaceableObject replaceableObject = selectedObject as SCReplaceableObject;
						
						if (selectedObjectID == inSelectedObjectID 
						    || replaceableObject.GetIsSpecialPatternModified())
						{
							mCanReplaceObject = true;
						}
					}
				}
				else if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall
				         || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall)
				{
					uint selectedObjectID = SCWallManager.Instance.GetSelectedGardenObjectIDToRearrange();
					if (selectedObjectID != 0)
					{
						SCReplaceableObject replaceableObject = selectedObject as SCReplaceableObject;
						
						if (selectedObjectID == inSelectedObjectID 
						    || replaceableObject.GetIsSpecialPatternModified())
						{
							mCanReplaceObject = true;
						}
					}
				}
				else if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor 
				         || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor)
				{
					uint selectedObjectID = SCFloorManager.Instance.GetSelectedObjectIDToRearrange();
					if (selectedObjectID != 0)
					{
						SCReplaceableObject replaceableObject = selectedObject as SCReplaceableObject;
						
						if (selectedObjectID == inSelectedObjectID 
						    || replaceableObject.GetIsSpecialPatternModified())
						{
							mCanReplaceObject = true;
						}
					}
				}
				else if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor
				         || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor)
				{
					uint selectedObjectID = SCFloorManager.Instance.GetSelectedKitchenObjectIDToRearrange();
					if (selectedObjectID != 0)
					{
						SCReplaceableObject replaceableObject = selectedObject as SCReplaceableObject;
						
						if (selectedObjectID == inSelectedObjectID 
						    || replaceableObject.GetIsSpecialPatternModified())
						{
							mCanReplaceObject = true;
						}
					}
				}
				else if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor
				         || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor)
				{
					uint selectedObjectID = SCFloorManager.Instance.GetSelectedGardenObjectIDToRearrange();
					if (selectedObjectID != 0)
					{
						SCReplaceableObject replaceableObject = selectedObject as SCReplaceableObject;
						
						if (selectedObjectID == inSelectedObjectID 
						    || replaceableObject.GetIsSpecialPatternModified())
						{
							mCanReplaceObject = true;
						}
					}
				}
			}

			// The tilemap is told which entity is selected. Its GetSelectedGameEntity result is
			// what the move, end and validity checks compare against.
			mTilemapScene.ObjectSelectedOfType(selectedObject.GetGameEntityRef());

			// The Replace mode is set for every selected object, even when mCanReplaceObject
			// stayed false.
			mGameObjectManagerNewObjectType = SCGameObjectManagerNewObjectType.Replace;
		}

		/// <summary>
		/// Records where inside the object the finger landed, for any of the twelve wall and floor
		/// subtypes. Other entities leave mObjectTouchPointOffset as it was.
		/// </summary>
		private bool HandleTouchBeginForReplaceableObject(Neuron.CPoint inTouchPoint)
		{
			bool returnValue = false;

			SCGameEntity entity = mCurrentObject.GetGameEntityRef();
			uint entitySubType = entity.GetEntitySubType();

			if (entity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
			{
				if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall 
				    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall 
				    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall
				    
				    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall
				    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall
				    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall
				    
				    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor 
				    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor 
				    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor 
				    
				    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor
				    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor
				    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor
				    )
				{
					// Moves add this offset back to the transformed touch point, so tile lookups
					// track the object's anchor rather than the raw finger position.
					mObjectTouchPointOffset = CalculateObjectTouchPointOffset(inTouchPoint);
				}
			}

			return returnValue;
		}

		/// <summary>
		/// While replacement is allowed, dragging onto another tile of the same family makes that
		/// tile current. If the selected entity is the special variant, it is replaced at once. The
		/// current and selected entities must be in the same family (wall, kitchen wall, garden
		/// wall, or the three floors, each with its special form), or nothing happens and false is
		/// returned.
		/// </summary>
		private bool HandleTouchMovedForReplaceableObject(Neuron.CPoint inTouchPoint)
		{
			bool returnValue = false;

			if (mCanReplaceObject)
			{
				// The tilemap info is fetched once and reused to turn positions into tile
				// coordinates in every branch.
				Neuron.CTileMap tileMapInfo = mTilemapScene.GetTileMapInfo();

				SCGameEntity currentEntity = mCurrentObject.GetGameEntityRef();
				SCGameEntity selectedEntity = mTilemapScene.GetSelectedGameEntity();

				SCGameEntityTypes currentEntityType = currentEntity.GetEntityType();
				uint currentEntitySubType = currentEntity.GetEntitySubType();

				SCGameEntityTypes selectedEntityType = selectedEntity.GetEntityType();
				uint selectedEntitySubType = selectedEntity.GetEntitySubType();

				//Objects must be replaced from the same type.
				if (currentEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
				    && (currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall 
				        || currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall))
				{
					//Do the same for wall, special wall as well.
					if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
					    && (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall 
					        || selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall))
					{
						// The search runs only after the touch leaves the current object's touch
						// rect. Moving within it keeps the same object, but the method still
						// returns true.
						if (!Neuron.CGeometry.CRectContainsPoint(mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint))
						{
							// The screen touch is mapped into tilemap space, then shifted by the
							// offset stored at touch begin, before it is turned into a tile
							// coordinate.
							Neuron.CPoint transformedPoint = mTilemapScene.renderElement.GetTransformedPoint(inTouchPoint, false);
							transformedPoint.x += mObjectTouchPointOffset.x;
							transformedPoint.y += mObjectTouchPointOffset.y;
					
							//Travel upto the last tile, to find if there are any matching items
							for (int i = 7; i > -7; i--)
							{
								Neuron.CPoint tileCoord = tileMapInfo.TileCoordForPosition(transformedPoint);
								tileCoord.x += i;
								tileCoord.y += i;
					
								int objectID = SCObjectLayerManager.Instance.GetObjectIdForCoordinate(tileCoord, SCGameObjectLayer.eGameObjectLayerObject, 3u);
								SCGameObject selectedObject = GetGameObjectFromId((uint)objectID);

								SCWallObject wallObject = selectedObject as SCWallObject;
								// A hit must be a visible wall object other than the current one.
								// Empty tiles or non-wall objects give a null wallObject and are
								// skipped.
								if (wallObject != null && wallObject.GetRenderElementRef().IsVisible() 
								    && wallObject.GetObjectID() != mCurrentObject.GetObjectID())
								{
									uint entitySubType = wallObject.GetGameEntityRef().GetEntitySubType();

									if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall
									    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall )
									{
										// Each matching wall becomes current. The loop stops early
										// only when a special wall is selected and has just been
										// applied; otherwise scanning continues over the remaining
										// offsets.
										SetCurrentSelectedGameObject(wallObject);

										if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
										    && selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall)
										{
											// Special walls are applied while dragging. Plain
											// walls are only selected here, and their pattern is
											// applied by the touch-end handler.
											SCWallManager.Instance.ReplaceWithSpecialWall(mCurrentObject);
											returnValue = true;

											break;
										}
									}
								}
							}
						}

						returnValue = true;
					}
				}
				else if (currentEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
				         && (currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall 
				             || currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall))
				{
					//Do the same for kitchen wall, special kitchen wall as well.
					if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
					    && (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall 
					        || selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall))
					{
						// Same diagonal search as for walls, limited to kitchen wall and kitchen
						// special wall subtypes.
						if (!Neuron.CGeometry.CRectContainsPoint(mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint))
						{
							Neuron.CPoint transformedPoint = mTilemapScene.renderElement.GetTransformedPoint(inTouchPoint, false);
							transformedPoint.x += mObjectTouchPointOffset.x;
							transformedPoint.y += mObjectTouchPointOffset.y;
							
							//Travel upto the last tile, to find if there are any matching items
							for (int i = 7; i > -7; i--)
							{
								Neuron.CPoint tileCoord = tileMapInfo.TileCoordForPosition(transformedPoint);
								tileCoord.x += i;
								tileCoord.y += i;
								
								int objectID = SCObjectLayerManager.Instance.GetObjectIdForCoordinate(tileCoord, SCGameObjectLayer.eGameObjectLayerObject, 3u);
								SCGameObject selectedObject = GetGameObjectFromId((uint)objectID);
								
								SCWallObject wallObject = selectedObject as SCWallObject;
								if (wallObject != null && wallObject.GetRenderElementRef().IsVisible() 
								    && wallObject.GetObjectID() != mCurrentObject.GetObjectID())
								{
									uint entitySubType = wallObject.GetGameEntityRef().GetEntitySubType();
									
									if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall
									    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall )
									{
										SetCurrentSelectedGameObject(wallObject);

										if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
										    && selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall)
										{
											// A selected kitchen special wall is applied to the
											// newly current wall at once, and the scan ends.
											SCWallManager.Instance.ReplaceWithSpecialKitchenWall(mCurrentObject);
											returnValue = true;
											
											break;
										}
									}
								}
							}
						}
						
						returnValue = true;
					}
				}
				else if (currentEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
				         && (currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall 
				             || currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall))
				{
					//Do the same for garden wall, special garden wall as well.
					if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
					    && (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall 
					        || selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall))
					{
						// Same diagonal search, limited to the garden wall family.
						if (!Neuron.CGeometry.CRectContainsPoint(mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint))
						{
							Neuron.CPoint transformedPoint = mTilemapScene.renderElement.GetTransformedPoint(inTouchPoint, false);
							transformedPoint.x += mObjectTouchPointOffset.x;
							transformedPoint.y += mObjectTouchPointOffset.y;
							
							//Travel upto the last tile, to find if there are any matching items
							for (int i = 7; i > -7; i--)
							{
								Neuron.CPoint tileCoord = tileMapInfo.TileCoordForPosition(transformedPoint);
								tileCoord.x += i;
								tileCoord.y += i;
								
								int objectID = SCObjectLayerManager.Instance.GetObjectIdForCoordinate(tileCoord, SCGameObjectLayer.eGameObjectLayerObject, 3u);
								SCGameObject selectedObject = GetGameObjectFromId((uint)objectID);
								
								SCWallObject wallObject = selectedObject as SCWallObject;
								if (wallObject != null && wallObject.GetRenderElementRef().IsVisible() 
								    && wallObject.GetObjectID() != mCurrentObject.GetObjectID())
								{
									uint entitySubType = wallObject.GetGameEntityRef().GetEntitySubType();
									
									if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall
									    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall )
									{
										SetCurrentSelectedGameObject(wallObject);
										if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
										    && selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall)
										{
											// A selected garden special wall is applied as soon as
											// a matching garden wall is found.
											SCWallManager.Instance.ReplaceWithSpecialGardenWall(mCurrentObject);
											returnValue = true;
											
											break;
										}
									}
								}
							}
						}
						
						returnValue = true;
					}
				}
				else if (currentEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
				         && (currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor 
				             || currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor))
				{
					//Do the same for floor, special floor as well.
					if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
					    && (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor 
					        || selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor))
					{
						// Floors use a single tile in the base layer instead of the diagonal scan,
						// because floor tiles lie flat under the touch point.
						if (!Neuron.CGeometry.CRectContainsPoint(mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint))
						{
							Neuron.CPoint transformedPoint = mTilemapScene.renderElement.GetTransformedPoint(inTouchPoint, false);
							transformedPoint.x += mObjectTouchPointOffset.x;
							transformedPoint.y += mObjectTouchPointOffset.y;
							
							Neuron.CPoint tileCoord = tileMapInfo.TileCoordForPosition(transformedPoint);
							int objectID = SCObjectLayerManager.Instance.GetObjectIdForCoordinate(tileCoord, SCGameObjectLayer.eGameObjectLayerBase, 3u);
							SCGameObject selectedObject = GetGameObjectFromId((uint)objectID);
							
							SCFloorObject floorObject = selectedObject as SCFloorObject;
							if (floorObject != null && floorObject.GetRenderElementRef().IsVisible() 
							    && floorObject.GetObjectID() != mCurrentObject.GetObjectID())
							{
								uint entitySubType = floorObject.GetGameEntityRef().GetEntitySubType();
								
								// The floor found must also pass
								// CanPlaceItemWithEntityAtCoordinate for this tile before it
								// becomes current.
								if (CanPlaceItemWithEntityAtCoordinate(floorObject.GetGameEntityRef(), tileCoord))
								{
									if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor
									    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor )
									{
										SetCurrentSelectedGameObject(floorObject);
										if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
										    && selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor)
										{
											// Unlike the wall loops, there is no loop to break out
											// of, so a special floor is applied and the method
											// simply goes on to return true.
											SCFloorManager.Instance.ReplaceWithSpecialFloor(mCurrentObject);
											returnValue = true;
										}
									}
								}
							}
						}
						
						returnValue = true;
					}
				}
				else if (currentEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
				         && (currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor 
				             || currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor))
				{
					//Do the same for kitchen floor, special kitchen floor as well.
					if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
					    && (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor 
					        || selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor))
					{
						// The single-tile base-layer lookup for the kitchen floor family.
						if (!Neuron.CGeometry.CRectContainsPoint(mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint))
						{
							Neuron.CPoint transformedPoint = mTilemapScene.renderElement.GetTransformedPoint(inTouchPoint, false);
							transformedPoint.x += mObjectTouchPointOffset.x;
							transformedPoint.y += mObjectTouchPointOffset.y;
							
							Neuron.CPoint tileCoord = tileMapInfo.TileCoordForPosition(transformedPoint);
							int objectID = SCObjectLayerManager.Instance.GetObjectIdForCoordinate(tileCoord, SCGameObjectLayer.eGameObjectLayerBase, 3u);
							SCGameObject selectedObject = GetGameObjectFromId((uint)objectID);
							
							SCFloorObject floorObject = selectedObject as SCFloorObject;
							if (floorObject != null && floorObject.GetRenderElementRef().IsVisible() 
							    && floorObject.GetObjectID() != mCurrentObject.GetObjectID())
							{
								uint entitySubType = floorObject.GetGameEntityRef().GetEntitySubType();
								
								//Check if this is the floor why the user touched (multiple items in the same tile).
								if (CanPlaceItemWithEntityAtCoordinate(floorObject.GetGameEntityRef(), tileCoord))
								{
									if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor
									    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor)
									{
										SetCurrentSelectedGameObject(floorObject);
										if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
										    && selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor)
										{
											SCFloorManager.Instance.ReplaceWithSpecialKitchenFloor(mCurrentObject);
											returnValue = true;
										}
									}
								}
							}
						}
						
						returnValue = true;
					}
				}
				else if (currentEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
				         && (currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor 
				             || currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor))
				{
					//Do the same for Garden floor, special Garden floor as well.
					if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
					    && (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor 
					        || selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor))
					{
						// The single-tile base-layer lookup for the garden floor family.
						if (!Neuron.CGeometry.CRectContainsPoint(mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint))
						{
							Neuron.CPoint transformedPoint = mTilemapScene.renderElement.GetTransformedPoint(inTouchPoint, false);
							transformedPoint.x += mObjectTouchPointOffset.x;
							transformedPoint.y += mObjectTouchPointOffset.y;
							
							Neuron.CPoint tileCoord = tileMapInfo.TileCoordForPosition(transformedPoint);
							int objectID = SCObjectLayerManager.Instance.GetObjectIdForCoordinate(tileCoord, SCGameObjectLayer.eGameObjectLayerBase, 3u);
							SCGameObject selectedObject = GetGameObjectFromId((uint)objectID);
							
							SCFloorObject floorObject = selectedObject as SCFloorObject;
							if (floorObject != null && floorObject.GetRenderElementRef().IsVisible() 
							    && floorObject.GetObjectID() != mCurrentObject.GetObjectID())
							{
								uint entitySubType = floorObject.GetGameEntityRef().GetEntitySubType();
								
								if (CanPlaceItemWithEntityAtCoordinate(floorObject.GetGameEntityRef(), tileCoord))
								{
									if (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor
									    || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor )
									{
										SetCurrentSelectedGameObject(floorObject);
										
										if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
										    && selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor)
										{
											// A selected garden special floor is applied at once
											// to the floor just made current.
											SCFloorManager.Instance.ReplaceWithSpecialGardenFloor(mCurrentObject);
											returnValue = true;
										}
									}
								}
							}
						}
						
						returnValue = true;
					}
				}
			}
			else if (mTempReplaceableObject != null)
			{
				// When replacement is off and a temporary object is pending, that object is made
				// current and then released. The field is nulled so it is used only once.
				SetCurrentSelectedGameObject(mTempReplaceableObject);
				mTempReplaceableObject.Release();
				mTempReplaceableObject = null;
			}
			
			return returnValue;
		}

		/// <summary>
		/// Returns true and applies the replacement only when mCanReplaceObject is false. When the
		/// flag is set, it just clears the flag so the next touch starts with it off, and reports
		/// false.
		/// </summary>
		public bool HandleTouchEndForReplaceableObject(Neuron.CPoint inTouchPoint)
		{
			bool returnValue = false;
			
			if (!mCanReplaceObject)
			{
				bool foundObject = false;

				SCGameEntity currentEntity = mCurrentObject.GetGameEntityRef();
				SCGameEntity selectedEntity = mTilemapScene.GetSelectedGameEntity();

				SCGameEntityTypes currentEntityType = currentEntity.GetEntityType();
				uint currentEntitySubType = currentEntity.GetEntitySubType();

				SCGameEntityTypes selectedEntityType = selectedEntity.GetEntityType();
				uint selectedEntitySubType = selectedEntity.GetEntitySubType();
				
				// Both entities must be decorative; otherwise no replacement runs, but the
				// temporary object is still released and true returned.
				if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative
				    && currentEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
				{
					// The plain pairs are checked first. A plain selection replaces only the base
					// pattern of the same plain subtype, so a plain wall on a special wall does
					// nothing here.
					if (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall 
					    && currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall )
					{
						SCWallManager.Instance.ReplaceWallBasePattern(mCurrentObject);
					}
					else if (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall 
					         && currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall )
					{
						SCWallManager.Instance.ReplaceKitchenWallBasePattern(mCurrentObject);
					}
					else if (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall 
					         && currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall )
					{
						SCWallManager.Instance.ReplaceGardenWallBasePattern(mCurrentObject);
					}
					else if (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor 
					         && currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor )
					{
						SCFloorManager.Instance.ReplaceFloorBasePattern(mCurrentObject);
					}
					else if (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor 
					         && currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor )
					{
						SCFloorManager.Instance.ReplaceKitchenFloorBasePattern(mCurrentObject);
					}
					else if (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor 
					         && currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor )
					{
						SCFloorManager.Instance.ReplaceGardenFloorBasePattern(mCurrentObject);
					}
					else if (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall
					         && (currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall 
					             || currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall )
					        )
					{
						SCWallManager.Instance.ReplaceWithSpecialKitchenWall(mCurrentObject);
					}
					else if (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall
					         && (currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall
					             || currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall)
					        )
					{
						SCWallManager.Instance.ReplaceWithSpecialGardenWall(mCurrentObject);
					}
					else if (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall
					         && (currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall 
					             || currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall))
					{
						SCWallManager.Instance.ReplaceWithSpecialWall(mCurrentObject);
					}
					else if (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor
					         && (currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor 
					             || currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor))
					{
						SCFloorManager.Instance.ReplaceWithSpecialFloor(mCurrentObject);
					}
					else if (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor
					         && (currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor 
					             || currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor))
					{
						SCFloorManager.Instance.ReplaceWithSpecialKitchenFloor(mCurrentObject);
					}
					else if (selectedEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor
					         && (currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor 
					             || currentEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor))
					{
						SCFloorManager.Instance.ReplaceWithSpecialGardenFloor(mCurrentObject);
					}
				}
				
				// In both branches any pending temporary object is released and the field cleared,
				// so it cannot leak into the next touch.
				if (foundObject)
				{
					if (mTempReplaceableObject != null)
					{
						SetCurrentSelectedGameObject(mTempReplaceableObject);
						mTempReplaceableObject.Release();
						mTempReplaceableObject = null;
					}
				}
				else if (mTempReplaceableObject != null)
				{
					mTempReplaceableObject.Release();
					mTempReplaceableObject = null;
				}

				returnValue = true;
			}
			else
			{
				mCanReplaceObject = false;
			}

			return returnValue;
		}

		/// <summary>
		/// Tells whether the object with this id can take the tilemap's selected entity. Both must
		/// be decorative, and the pair must be in the same family. A missing object or a null
		/// entity gives false.
		/// </summary>
		public bool IsObjectValidForReplacement(uint inObjectID)
		{
			bool returnValue = false;

			SCGameObject selectedObject = GetGameObjectFromId(inObjectID);
			if (selectedObject != null)
			{
				SCGameEntity itemEntity = selectedObject.GetGameEntityRef();
				SCGameEntity selectedEntity = mTilemapScene.GetSelectedGameEntity();

				if (itemEntity != null && selectedEntity != null)
				{
					SCGameEntityTypes itemEntityType = itemEntity.GetEntityType();
					SCDecorativeSubTypes itemEntitySubType = (SCDecorativeSubTypes)itemEntity.GetEntitySubType();

					SCGameEntityTypes selectedEntityType = selectedEntity.GetEntityType();
					SCDecorativeSubTypes selectedEntitySubType = (SCDecorativeSubTypes)selectedEntity.GetEntitySubType();

					if (selectedEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative 
					    && itemEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
					{
						// A plain selection matches only the identical plain subtype. For example,
						// a KitchenWall selection with a KitchenSpecialWall item is false.
						if ((selectedEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeWall 
						     && itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeWall)
						    || (selectedEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall 
						        && itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall)
						    || (selectedEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenWall 
						        && itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenWall)
						    || (selectedEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeFloor 
						        && itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeFloor)
						    || (selectedEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor 
						        && itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor)
						    || (selectedEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor 
						        && itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor))
						{
							returnValue = true;
						}
						// A special selection matches the plain or special subtype of its own
						// family, but never another family. For example, a SpecialWall selection
						// with a KitchenWall item is false, while a KitchenSpecialWall selection
						// with a KitchenWall item is true.
						if ((selectedEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall)
						    && (itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeWall 
						        || itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall))
						{
							returnValue = true;
						}
						else if ((selectedEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall) 
						         && (itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall 
						             || itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall))
						{
							returnValue = true;
						}
						else if ((selectedEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall) 
						         && (itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenWall 
						             || itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall))
						{
							returnValue = true;
						}
						else if ((selectedEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor)
						         && (itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeFloor 
						             || itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor))
						{
							returnValue = true;
						}
						else if ((selectedEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor) 
						         && (itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor 
						             || itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor))
						{
							returnValue = true;
						}
						else if ((selectedEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor) 
						         && (itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor 
						             || itemEntitySubType == SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor))
						{
							returnValue = true;
						}
					}
				}
			}

			return returnValue;
		}
	}
}
