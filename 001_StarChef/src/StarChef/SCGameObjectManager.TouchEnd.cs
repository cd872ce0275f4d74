/*
 * Ends a touch on the tile map for the game-object manager. It walks a single if/else chain keyed
 * on mGameObjectManagerState and mGameObjectManagerNewObjectType and takes only the first branch
 * that matches. In rearrange and replace modes that branch finishes placing mCurrentObject. In
 * Idle it collects points or a collectible, or turns the tap into the UI action for the entity's
 * type, subtype or ID. Earlier touch handling is expected to have set mCurrentObject,
 * mPreviousObject, mIsTappedCurrentObject and mCanReplaceObject. Most completed Idle taps end by
 * calling ResetCurrentObject.
 */
using UnityEngine;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public partial class SCGameObjectManager
	{
		/// <summary>
		/// Returns retVal, which only some branches set to true. It is left false when nothing
		/// matched or when the tap was on an inactive control, and also after point or collectible
		/// collection, even though those branches do act.
		/// </summary>
		public bool HandleGameObjectTouchEnded(CPoint inTouchPoint)
		{
			bool retVal = false;
			// Only the floor/wall upgrade path clears this, so the object chosen for upgrade stays
			// selected after the Idle tap handling finishes.
			bool canResetSelection = true;
			
			// The tile map info is fetched up front, but only the Continues branch uses it, to
			// turn the touch position into a tile coordinate.
			CTileMap tileMapInfo = mTilemapScene.GetTileMapInfo();
			// Stays null when nothing is selected. Each branch that reads gameEntity checks
			// mCurrentObject or gameEntity before using it.
			SCGameEntity gameEntity = null;
			if (mCurrentObject != null) {
				gameEntity = mCurrentObject.GetGameEntityRef();
			}
			
			// The previous wall decorative or pillar is restored only if all five tests pass, left
			// to right. So the helper calls only run once mPreviousObject is known to be non-null
			// and of that kind, and the drop point must also be valid for it.
			if (mGameObjectManagerState == SCGameObjectManagerStates.ReArrange && mPreviousObject != null && GetIsEntityIsWallDecorativeOrPillar(mPreviousObject.GetGameEntityRef()) && ShouldRetainPreviousWallDecorative(mCurrentObject, mPreviousObject) && CanPlaceWallDecorativeAtPosition(mPreviousObject, inTouchPoint)) {
				// Re-selection happens before Release and the nulling. Afterwards only
				// mCurrentObject refers to the restored object, and the wall handler below places
				// it at the touch point.
				SetCurrentSelectedGameObject(mPreviousObject);
				mPreviousObject.Release();
				mPreviousObject = null;
				retVal = HandleTouchEndedForWallDecorative(inTouchPoint);
				mGameObjectManagerNewObjectType = SCGameObjectManagerNewObjectType.Rearrange;
			} else if (((mGameObjectManagerState == SCGameObjectManagerStates.ReArrange && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Rearrange) || (mGameObjectManagerState == SCGameObjectManagerStates.NewObject && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Rearrange)) && mCurrentObject != null && CGeometry.CRectContainsPoint(mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint)) {
				// Wall decoratives and pillars keep their drag offset. Other objects reset it to
				// (0,0) so the next drag starts at the object's anchor. Both clear the tap flag
				// and consume the touch.
				if (gameEntity != null && GetIsEntityIsWallDecorativeOrPillar(gameEntity)) {
					mIsTappedCurrentObject = false;
				} else {
					mObjectTouchPointOffset = CGeometry.CPointMake(0, 0);
					mIsTappedCurrentObject = false;
				}
				retVal = true;
			} else if (((mGameObjectManagerState == SCGameObjectManagerStates.ReArrange && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Rearrange) || (mGameObjectManagerState == SCGameObjectManagerStates.NewObject && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Rearrange)) && mCurrentObject != null) {
				// With the release outside the rect, wall items still go through wall placement
				// and return its result. Any other object only clears the tap flag.
				if (gameEntity != null && GetIsEntityIsWallDecorativeOrPillar(gameEntity)) {
					retVal = HandleTouchEndedForWallDecorative(inTouchPoint);
				} else {
					mIsTappedCurrentObject = false;
					retVal = true;
				}
			} else if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Replace && mCurrentObject != null && (CGeometry.CRectContainsPoint(mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint) || mCanReplaceObject)) {
				retVal = HandleTouchEndForReplaceableObject(inTouchPoint);
			} else if (mGameObjectManagerState == SCGameObjectManagerStates.ReArrange && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Replace && mCurrentObject != null && gameEntity != null && gameEntity.GetCanRearrange() == false) {
				retVal = HandleTouchEndToRearrangeReplaceableObject(inTouchPoint);
			} else if (mGameObjectManagerState == SCGameObjectManagerStates.Idle
					   && mCurrentObject != null
					   && mCurrentObject.PointsNeedToBeCollected()) {
				// This test comes before the collectible and general-tap tests, so an Idle object
				// with pending points is collected and deselected instead of opening any UI. No
				// touch-rect test is made here.
				SCAudioManager.SC_PLAY_SFX ("tap");
				mCurrentObject.TableTappedToCollectPoints();
				ResetCurrentObject();
			} else if (mGameObjectManagerState == SCGameObjectManagerStates.Idle && mCurrentObject != null && gameEntity != null && gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeTerrain && (gameEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleBottle || gameEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox || gameEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox || gameEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle)) {
				SCCollectiblesConfigManager.Instance().UpdateCollectibleTime((SCCollectibleTasks)mCurrentObject.GetCollectibleTask(), SCGameTimeManager.Instance().GetCurrentTime());
				
				// Mystery bottles and mystery gift boxes only open the mystery dialog keyed by
				// object ID. Plain ones add 1 to the task count, play a sound, show the collected
				// dialog and login-bonus text, and allow an ad on the collected scene if that
				// scene exists.
				if (gameEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox || gameEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowMysteryGiftCollectDialog(mCurrentObject.GetObjectID());
				} else {
					SCCollectiblesConfigManager.Instance().UpdateCollectibleCount((SCCollectibleTasks)mCurrentObject.GetCollectibleTask(), 1);
					SCAudioManager.SC_PLAY_SFX ("harp_flourish_01");
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCollectibleCollectedDialog((uint)mCurrentObject.GetCollectibleId(), 0, true, false);
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyLoginBonusText();
					CollectibleCollectedScene collectedScene = (CollectibleCollectedScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.CollectibleCollectedScene);
					if(collectedScene != null)
					{
						collectedScene.SetCanShowAd(true);
					}
					
					if (SCGameVariablesConfigManager.Instance().GetIsHalloweenThemeActive()) {
					}
				}
				
				// Both collectible paths unregister the object before clearing the selection, so
				// the manager no longer tracks the collected item.
				UnregisterGameObject(mCurrentObject);
				ResetCurrentObject();
			} else if (mGameObjectManagerState == SCGameObjectManagerStates.Idle && mCurrentObject != null && gameEntity != null && CGeometry.CRectContainsPoint(mCurrentObject.GetRenderElementRef().GetTouchRect(), inTouchPoint)) {
				bool canSelectObject = false;
				// The object is tappable only if its render element carries an active
				// CControlElement. Without one, nothing below runs: retVal stays false and the
				// selection is not reset.
				CControlElement controlElement = mCurrentObject.GetRenderElementRef().gameObject.GetComponent<CControlElement>();
				
				if (controlElement != null && controlElement.GetIsActive()) {
					canSelectObject = true;
				}
				
				if (canSelectObject) {
					// Set to true before dispatch. The first matching entity test in the chain
					// below decides the action, and some inner paths set retVal to true again.
					retVal = true;
					SCGameEntityTypes entityType = gameEntity.GetEntityType();
					uint entitySubType = gameEntity.GetEntitySubType();
					
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
                        SCAudioManager.SC_PLAY_SFX("tap");
						SCBackYardManager.Instance.HandleBackYardItemSelection((int)mCurrentObject.GetObjectID(), true, false);
					} else if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall) && mCurrentObject.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateSelectedForUpgrade) {
						if (SCUserInterfaceManager.Instance().GetUserInterfaceScene().IsUIModeUpgradeStart()) {
                            SCAudioManager.SC_PLAY_SFX("tap");
							PrepareForUpgradeGameObject(mCurrentObject);
							canResetSelection = false;
						}
					} else if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && SCGameEntityManager.Instance.IsSpecialDecorativeEntity(gameEntity.GetEntityID())) {
                        SCAudioManager.SC_PLAY_SFX("tap");
						HandleSpecialDecorativeTapped();
					}
					else if (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance) {
						// Cooking stations and chopping tables are cast to SCCookingStationObject.
						// Other appliance subtypes except the order wheels get no action here.
						if (entitySubType == (uint)SCApplianceSubTypes.eSCApplianceCookingStation || entitySubType == (uint)SCApplianceSubTypes.eSCApplianceChoppingTable) {
							// An appliance not yet available for cooking shows delivery status in
							// state zero and plays the unboxing animation in state one. Any other
							// state does nothing.
							if (((SCCookingStationObject)mCurrentObject).IsAvailableForCooking() == false) {
								if (mCurrentObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateZero) {
									SCAudioManager.SC_PLAY_SFX ("tap");
									SCUserInterfaceManager.Instance().ShowApplianceDeliveryStatusUIWithID(mCurrentObject.GetObjectID());
								} else if (mCurrentObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateOne) {
									SCAudioManager.SC_PLAY_SFX ("genie_flourish_02_48k");
									((SCCookingStationObject)mCurrentObject).ShowApplianceUnboxingAnimation();
								}
							} else {
								// Help requests are looked up at index 0 first, then 1 to 3,
								// stopping at the first non-null one. The result only decides
								// below whether the preparation UI is delayed.
								SCHelpRequest helpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor(mCurrentObject.GetObjectID(), 0);
								if(helpRequest == null)
								{
									for(int i =1;i<4;i++)
									{
										helpRequest = SCHelpRequestManager.Instance.GetHelpRequestFor(mCurrentObject.GetObjectID(), i);
										if(helpRequest!=null)
											break;
									}
								}
								
								// A finished recipe is collected instead of opening the
								// preparation UI, so one tap does only one of the two.
								if (((SCCookingStationObject)mCurrentObject).HasRecipeToCollect()) {
									SCAudioManager.SC_PLAY_SFX("sfx_item_collection");
									((SCCookingStationObject)mCurrentObject).CollectCookedRecipe();
								}  else {
									// The sound is picked by entity ID, and the first matching
									// test wins. For example, ID 1018 plays the fryer sound and ID
									// 1021 the grill sound, while IDs listed nowhere fall back to
									// the default appliance tap.
									SCGameEntity applianceEntity = ((SCCookingStationObject)mCurrentObject).GetGameEntityRef();
									
									if(applianceEntity.GetEntityID() == 1003 || applianceEntity.GetEntityID() == 1023)
										SCAudioManager.SC_PLAY_SFX("starchef_sfx_appliance_soup");
									else if(applianceEntity.GetEntityID() == 1018)
										SCAudioManager.SC_PLAY_SFX("starchef_sfx_appliance_fryer");
									else if(applianceEntity.GetEntityID() == 1002)
										SCAudioManager.SC_PLAY_SFX ("sfx_applinace_tap");
									else if(applianceEntity.GetEntityID() == 1006)
										SCAudioManager.SC_PLAY_SFX("bwv_gmc_camper_35_48k");
									else if(applianceEntity.GetEntityID() == 1007)
										SCAudioManager.SC_PLAY_SFX("microwaverun_48k");
									else if(applianceEntity.GetEntityID() == 1014)
										SCAudioManager.SC_PLAY_SFX("bwv_gmc_camper_noodle");
									else if(applianceEntity.GetEntityID() == 1004  || applianceEntity.GetEntityID() == 1021 || applianceEntity.GetEntityID() == 1017 || applianceEntity.GetEntityID() == 1019)
										SCAudioManager.SC_PLAY_SFX("starchef_sfx_appliance_grill");
									else if(applianceEntity.GetEntityID() == 1010  || applianceEntity.GetEntityID() == 1015 || applianceEntity.GetEntityID() == 1016 || applianceEntity.GetEntityID() == 1020 || applianceEntity.GetEntityID() == 1008)
										SCAudioManager.SC_PLAY_SFX("starchef_sfx_appliance_blender");
									else if(applianceEntity.GetEntityID() == 1012 || applianceEntity.GetEntityID() == 1001  || applianceEntity.GetEntityID() == 1011 || applianceEntity.GetEntityID() == 1014)
										SCAudioManager.SC_PLAY_SFX("starchef_sfx_appliance_salad");
									else
										SCAudioManager.SC_PLAY_SFX ("sfx_applinace_tap");
									
									// For a served help request, a ribbon effect plays and the
									// preparation UI opens 1.0 second later through LeanTween. The
									// ID is copied into a local first because ResetCurrentObject
									// runs at the end of this branch, before the delayed call
									// fires.
									if (helpRequest != null && helpRequest.mRequestState == SCHelpRequestState.eSCHelpRequestStateServed) {
										Instance.GetTileMapScene().ShowSpecialAnimForElement(mCurrentObject.GetRenderElementRef(), "particles/ribbon_fly");
										uint applianceID = mCurrentObject.GetObjectID();
										LeanTween.delayedCall(mCurrentObject.GetRenderElementRef().gameObject, 1.0f, delegate() {
											SCUserInterfaceManager.Instance().ShowRecipePreparationUIWithID(applianceID);
										});
									} else {
										SCUserInterfaceManager.Instance().ShowRecipePreparationUIWithID(mCurrentObject.GetObjectID());
									}
								}
							}
						} else if (entitySubType == (uint)SCApplianceSubTypes.eSCApplianceOrderWheel || entitySubType == (uint)SCApplianceSubTypes.eSCApplianceGardenOrderWheel) {
							// The order view opens only when the wheel's subtype has pending
							// orders. An empty list plays just the tap sound, and the
							// deliver-order hint is reset only when the view opens.
							if (mGameObjectManagerState != SCGameObjectManagerStates.ReArrange) {
								SCAudioManager.SC_PLAY_SFX("tap");
								
								// Load pending orders and update UI
								List<SCOrder> pendingOrders = SCOrderManager.Instance.GetPendingOrders((SCApplianceSubTypes)entitySubType);
								
								if (pendingOrders.Count > 0) {
									SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
									userInterfaceScene.ShowOrderView((SCApplianceSubTypes)entitySubType);
									SCHintSystemManager.Instance().CheckAndResetIfShowingDeliverOrderHint();
								}
							}
						}
					} else if (entityType == SCGameEntityTypes.eSCGameEntityTypeStorage) {
                        SCAudioManager.SC_PLAY_SFX("tap");
						SCUserInterfaceManager.Instance().ShowStorageUIWithID(mCurrentObject.GetObjectID());
					} else if (entityType == SCGameEntityTypes.eSCGameEntityTypeStore) {
						// Store subtypes 1, 2 and 4 get a sound and other subtypes are silent. The
						// ingredient store UI opens for every subtype.
						if(gameEntity.GetEntitySubType() == 1)
							SCAudioManager.SC_PLAY_SFX("starchef_sfx_dairy");
						else if(gameEntity.GetEntitySubType() == 2)
							SCAudioManager.SC_PLAY_SFX("starchef_sfx_supermarket");
						else if(gameEntity.GetEntitySubType() == 4)
							SCAudioManager.SC_PLAY_SFX("starchef_sfx_supermarket");
						SCUserInterfaceManager.Instance().ShowIngredientStoreUIWithID(mCurrentObject.GetObjectID());
					} else if (entityType == SCGameEntityTypes.eSCGameEntityTypeSpecial) {
						// The parking-lot UI needs terrain group 18 unlocked and the first special
						// object of that group in a state above zero. It then uses that object's
						// ID, not the tapped object's.
						if (entitySubType == (uint)SCSpecialSubTypes.eSCSpecialTypeParkingLot) {
							if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(18)) {
								List<SCGameObject> objects = GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeSpecial, 18);
								if (objects.Count > 0 && objects[0].GetObjectState() > SCGameObjectStates.eSCGameObjectStateZero) {
                                    SCAudioManager.SC_PLAY_SFX("tap");
									SCUserInterfaceManager.Instance().ShowSpecialObjectOfType((uint)SCSpecialSubTypes.eSCSpecialTypeParkingLot, objects[0].GetObjectID());
								}
							}
						} else {
                            SCAudioManager.SC_PLAY_SFX("tap");
							SCUserInterfaceManager.Instance().ShowSpecialObjectOfType(entitySubType, mCurrentObject.GetObjectID());
						}
					} else if (entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain && entitySubType == (uint)SCTerrainSubTypes.eSCTerrainTypeSaleBoard) {
						// Sale board states map as zero to construct-now, one to
						// under-construction, and two to inauguration. Higher states do nothing.
						if (mCurrentObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateZero) {
                            SCAudioManager.SC_PLAY_SFX("tap");
							SCTerrainUnlockManager.Instance.ShowConstructNowDialog(mCurrentObject.GetObjectID());
						} else if (mCurrentObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateOne) {
                            SCAudioManager.SC_PLAY_SFX("tap");
							SCTerrainUnlockManager.Instance.ShowUnderConstructionDialog(mCurrentObject.GetObjectID());
						} else if (mCurrentObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateTwo) {
							SCAudioManager.SC_PLAY_SFX("smooth_flourish_03");
							SCTerrainUnlockManager.Instance.InaugurateConstructedRegion(mCurrentObject.GetObjectID());
						}
					} else if (entityType == SCGameEntityTypes.eSCGameEntityTypeActor && entitySubType == (uint)SCActorSubTypes.eSCActorTypeDeliveryGuy) {
						// With no active offer the generic special-object UI opens. Inside the
						// else, IsOfferActive() is already true, so the offer scene needs either
						// the dialog not yet shown or the info not active, plus the player at or
						// above the unlock level.
						SCUserOrderDeliveryOfferInfo offerInfo = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();
						if( offerInfo.IsOfferActive() == false )
						{
							SCUserInterfaceManager.Instance().ShowSpecialObjectOfType(entitySubType, mCurrentObject.GetObjectID());
						}
						else
						{
							int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
							int orderNowUnlockLevel = SCGameVariablesConfigManager.Instance().GetOrderNowUnlockLevel();
							if ((!offerInfo.IsDialogShown() || (offerInfo.IsOfferActive() && !offerInfo.IsActive())) && currentLevel >= orderNowUnlockLevel) {
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOrderDeliverySpecialOfferScene();
							}
							else
							{
								SCUserInterfaceManager.Instance().ShowSpecialObjectOfType(entitySubType, mCurrentObject.GetObjectID());
							}
						}
					} else if (entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain && entitySubType == (uint)SCTerrainSubTypes.eSCTerrainTypeActiveBuilding) {
                        // One tap sound plays for every active building, then the entity ID
                        // chooses the action.
                        SCAudioManager.SC_PLAY_SFX("tap");
						if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdChefStatue ) {
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowAchievementDialog((int)mCurrentObject.GetObjectID());
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdRestaurantLikeTrophy) {
							if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && SCGameVariablesConfigManager.Instance().IsRestaurantLikeEnabled())
							{
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowRestaurantLikeDialog();
							}
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFoodTruckOne || gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFoodTruckTwo) {
							SCVehicle vehicle = (SCVehicle)mCurrentObject;
							if (vehicle.IsParkOn()) {
								// The anchor moves back by half the truck's dimension. A truck at
								// tile (10,10) with dimension 4x2 gives (8,9), which is converted
								// to map and then screen coordinates for placing the food truck
								// scene.
								CPoint tilePoint = mCurrentObject.GetTilePosition();
								CSize dim = ((SCTiledGameEntity)gameEntity).GetDimension();
								tilePoint.x -= (dim.width / 2);
								tilePoint.y -= (dim.height / 2);
								SCTileMapScene tileMapScene = GetTileMapScene();
								CPoint tileMapPosition = tileMapScene.GetTileMapInfo().PositionForTileCoord(tilePoint);
								CPoint screenPoint = tileMapScene.GetScreenPoint(tileMapPosition);
								// Parking is switched off unless the chef store is disabled. The
								// scene opens only when the tutorial handler lets the food truck
								// take the tap.
								if (!SCGameVariablesConfigManager.Instance().IsChefStoreDisabled()) {
									vehicle.SetParkOff();
								}
								
								
								if (SCTutorialManager.Instance().GetTutorialHandler().FoodTruckCanTakeTap() == true) {
									SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowFoodTruckScene(screenPoint);
								}
							}
						} 
						
						else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckOne || gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckTwo || gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckThree) 
						{
							// Catering trucks map to IDs 0, 1 and 2 in entity order. This ID is
							// used both to query the truck's state and to open its order scene.
							int cateringTruckID = 0;
							if(gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckTwo)
							{
								cateringTruckID=1;
							}
							else if(gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckThree)
							{
								cateringTruckID=2;
							}
							SCVehicle vehicle = (SCVehicle)mCurrentObject;
							int stateOfTruck = SCCateringOrderManager.Instance.GetStateOfTruckWithId(cateringTruckID);
							// The order scene opens only for a parked truck that is neither back
							// home nor on its way.
							if (vehicle.IsParkOn()  && stateOfTruck != (int)SCCateringTruckState.eCateringTruckStateHome && stateOfTruck != (int)SCCateringTruckState.eCateringTruckStateMoving) {
								// This uses the same half-dimension offset as the food truck to
								// find the screen point that anchors the catering order scene.
								CPoint tilePoint = mCurrentObject.GetTilePosition();
								CSize dim = ((SCTiledGameEntity)gameEntity).GetDimension();
								tilePoint.x -= (dim.width / 2);
								tilePoint.y -= (dim.height / 2);
								SCTileMapScene tileMapScene = GetTileMapScene();
								CPoint tileMapPosition = tileMapScene.GetTileMapInfo().PositionForTileCoord(tilePoint);
								CPoint screenPoint = tileMapScene.GetScreenPoint(tileMapPosition);
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCateringOrderScene(screenPoint,cateringTruckID);
							}
						} 
						
						else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdCommunityTruck) {
							SCVehicle vehicle = (SCVehicle)mCurrentObject;
							// Only a parked community truck responds. The tutorial callback fires
							// before the event info is read.
							if (vehicle.IsParkOn()) {
								SCTutorialManager.Instance().GetTutorialHandler().CommunityTruckTappedCallback();
								SCCommunityEventInfo communityEventInfo = SCCommunityEventManager.Instance().GetCommunityEventInfo();
								// Contributing or claiming a successful reward opens the event
								// dialog. A claimable reward or the completing state pays out
								// directly, and any other state shows the buffer-duration dialog.
								if (communityEventInfo.CanContribute()  || communityEventInfo.CanClaimSuccessfulReward() ) {
									SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCommunityEventDialog();
								} else if (communityEventInfo.CanClaimReward() || communityEventInfo.GetState() == (int)SCCommunityEventState.eSCCommunityEventStateCompleting) {
									SCCommunityEventManager.Instance().CheckAndRewardPlayer();
								} else {
									SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCommunityEventBufferDurationDialog();
								}
							}
						} 
						
						else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdChefCallBooth) {
							// Uses the same offer test as the delivery guy: no active offer gives
							// the generic UI, and otherwise the offer scene opens when it is
							// unseen or inactive and the level requirement is met.
							SCUserOrderDeliveryOfferInfo offerInfo = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();
							if( offerInfo.IsOfferActive() == false )
							{
								SCUserInterfaceManager.Instance().ShowSpecialObjectOfType(entitySubType, mCurrentObject.GetObjectID());
							}
							else
							{
								int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
								int orderNowUnlockLevel = SCGameVariablesConfigManager.Instance().GetOrderNowUnlockLevel();
								if ((!offerInfo.IsDialogShown() || (offerInfo.IsOfferActive() && !offerInfo.IsActive())) && currentLevel >= orderNowUnlockLevel) {
									SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOrderDeliverySpecialOfferScene();
								}
								else
								{
									SCUserInterfaceManager.Instance().ShowSpecialObjectOfType(entitySubType, mCurrentObject.GetObjectID());
								}
							}
						} 
						
						else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdDailyLogin) {
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDailyLoginBonusScene();
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdVideoAd) {
							SCTutorialManager.Instance().GetTutorialHandler().VideoAdTVTappedCallback();
							SCVideoAdManager.Instance.ShowVideoAdBeginDialog();
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdNewsBox) {
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowNewsDisplayScene();
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdOfferWall) {
							SCTutorialManager.Instance().GetTutorialHandler().OfferWallTappedCallback();
							CTapjoyManager.Instance().ShowOffers();
							SCEventManager.Instance.SendTapjoyOfferWallTapEvent();
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFortuneHut) {
							SCAudioManager.SC_PLAY_SFX("sfx_store_tap");
							// While the fortune hut's character is training, an unlock-at dialog
							// opens with localized text at the fixed position (130, 42).
							if (SCAcademyManager.Instance().IsTraningCharacterWithEntityId((int)(SCGameEntityId.eSCGameEntityIdFortuneHutGuy))) {
								string errTitle = CLocalizationManager.Instance().GetLocalizedStringForKey("FRTN_GUY_TRAIN_HDR");
								string errDesc = CLocalizationManager.Instance().GetLocalizedStringForKey("FRTN_GUY_TRAIN_DESC");
								CPoint pos;
								pos.x = 130;
								pos.y = 42;
								SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowUnlockAtDialog(errTitle,errDesc,pos);
							} else {
								// The unlock level defaults to 20 and is replaced by entity
								// 10118's level when that entity exists. Below it the generic
								// special-object UI opens instead.
								int unlockLevel = 20;
								SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity(10118);
								if(entity != null){
									unlockLevel = entity.GetUnlockLevel();
								}
								if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= unlockLevel) {
									SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowFortuneHutScene();
								} else {
									SCUserInterfaceManager.Instance().ShowSpecialObjectOfType(entitySubType, mCurrentObject.GetObjectID());
								}
							}
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIDVIPLounge) {
							SCAudioManager.SC_PLAY_SFX("sfx_store_tap");
							// The default of 5 is replaced by entity 10186's level when present.
							// The tutorial callback runs before the level check, so it fires even
							// when the lounge is still locked.
							int unclockLevel=5;
							SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity(10186);
							if(entity != null){
								unclockLevel = entity.GetUnlockLevel();
							}
							SCTutorialManager.Instance().GetTutorialHandler().VIPLoungeCallBack();
							if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= unclockLevel) {
								// The VIP scene opens only when the interface scene exists.
								// IsLeveledUp decides whether it starts on the VIP center tab.
								if (SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().mInterfaceScene != null) {
									bool goToVIPCenter = SCVIPManager.Instance.IsLeveledUp();
									SCUserInterfaceManager.Instance().GetUserInterfaceScene().mInterfaceScene.ShowVIPSystemScene(goToVIPCenter,VIPSystemTabType.eVIPSystemTabVIPCenter);
								}
							} else {
								SCUserInterfaceManager.Instance().ShowSpecialObjectOfType(entitySubType, mCurrentObject.GetObjectID());
							}
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIDAcademyBuilding) {
							SCAudioManager.SC_PLAY_SFX("sfx_store_tap");
							// The default of 30 is replaced by the academy entity's own unlock
							// level. Below that level nothing opens, but the tutorial callback
							// after the block still runs.
							int unlockLevel = 30;
							SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIDAcademyBuilding);
							if(entity != null){
								unlockLevel = entity.GetUnlockLevel();
							}
							if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= unlockLevel) {
								if (SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().mInterfaceScene != null) {
									SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowAcademyUIeScene(AcademyUITabNames.eAcademyUITabChef);
									SCHintSystemManager.Instance().CheckAndResetIfShowingAcademyHint();
								}
							}
							SCTutorialManager.Instance().GetTutorialHandler().AcademyBuildingTapCallback();
						} else if (gameEntity.GetEntityID() ==  (uint)SCGameEntityId.eSCGameEntityIDWorkshopBuilding) {
							SCAudioManager.SC_PLAY_SFX("sfx_store_tap");
							// The workshop works like the academy: a default of 35, the entity's
							// level overriding it, and the tutorial callback running whether or
							// not the UI opened.
							int unlockLevel = 35;
							SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)SCGameEntityId.eSCGameEntityIDWorkshopBuilding);
							if(entity != null){
								unlockLevel = entity.GetUnlockLevel();
							}
							if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= unlockLevel) {
								if (SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().mInterfaceScene != null) {
									SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowWorkshopUIScene(WorkshopUITabNames.eWorkshopUITabAppliance);
									SCHintSystemManager.Instance().CheckAndResetIfShowingWorkshopHint();
								}
							}
							SCTutorialManager.Instance().GetTutorialHandler().WorkshopBuildingTapCallback();
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFBNAdBillboard || gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFBNAdBuilding || gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFBNAdSmallBoard) {
							// The ad info is found by the board's tile position, and the ad view
							// opens only when the ad manager allows it for that info.
							SCNativeAdInfo adInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithTilePosition(mCurrentObject.GetTilePosition());
							if (SCAdManager.Instance.CanShowNativeAd(adInfo)) {
								SCAdManager.Instance.ShowNativeAdView(adInfo);
							}
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdPoolPartyGuestHappinessBubble) {
							SCPoolPartyManager.Instance.HandleGuestHappinessBubbleTouchEndEvent(mCurrentObject);
						} else if (gameEntity != null && gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdPoolPartyStatusBoard) {
							// The status dialog opens, and the tutorial is removed, only while the
							// pool party is in the active state.
							SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
							if (poolPartyInfo.GetState() == (int)SCPoolPartyState.eSCPoolPartyStateActive) {
								SCTutorialManager.Instance().GetTutorialHandler().RemovePoolPartyTutorial();
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowPoolPartyStatusDialog();
							}
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdPoolPartyDirtyBoard) {
							// The dirty and maintenance boards show the parking-lot dialog when
							// the object holds uncleaned dishes, and the pool-party dialog
							// otherwise.
							if (mCurrentObject.ContainsUncleanDishes()) {
								SCParkingLotManager.Instance.ShowParkingLotDirtyDialog();
							} else {
								SCPoolPartyManager.Instance.ShowPoolPartyDirtyDialog();
							}
							retVal = true;
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdPoolPartyMaintenanceBoard) {
							if (mCurrentObject.ContainsUncleanDishes()) {
								SCParkingLotManager.Instance.ShowParkingLotMaintenanceDialog();
							} else {
								SCPoolPartyManager.Instance.ShowPoolPartyMaintenanceDialog();
							}
							retVal = true;
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdPoolPartyStage) {
							// Intentionally left empty
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdPoolPartyMenuCallout) {
							// The party state is read again after CheckAndGenerateParty. That way
							// a switch from Idle to PickRecipe is seen and the tutorial can be
							// removed in the same tap.
							SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
							if (poolPartyInfo.GetState() == (int)SCPoolPartyState.eSCPoolPartyStateIdle) {
								SCPoolPartyManager.Instance.CheckAndGenerateParty();
								if (poolPartyInfo.GetState() == (int)SCPoolPartyState.eSCPoolPartyStatePickRecipe && SCTutorialManager.Instance().GetTutorialHandler().HasShownPoolPartyTutorial()) {
									SCTutorialManager.Instance().GetTutorialHandler().RemovePoolPartyTutorial();
								}
							}
							
							// Once the tutorial has been shown, the recipe-pick dialog opens only
							// in PickRecipe or FillRecipe. Before that, the tutorial is shown
							// whatever the state.
							if (SCTutorialManager.Instance().GetTutorialHandler().HasShownPoolPartyTutorial()) {
								if (poolPartyInfo.GetState() == (int)SCPoolPartyState.eSCPoolPartyStatePickRecipe || poolPartyInfo.GetState() == (int)SCPoolPartyState.eSCPoolPartyStateFillRecipe) {
									SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowPoolPartyRecipePickDialog();
								}
							} else {
								SCTutorialManager.Instance().GetTutorialHandler().ShowPoolPartyTutorial();
							}
						} else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdPoolPartyRewardCallout) {
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowPoolPartyRewardDialog();
						}
						else if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIDChefChallengeBuilding) {
							// The chef challenge uses the tapped entity's own unlock level, with
							// no default value.
							int unlockLevel = gameEntity.GetUnlockLevel();
							if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= unlockLevel) {
								SCTutorialManager.Instance().GetTutorialHandler().ChefChallengeBuildingTapCallback();
								SCRevChefChallengeEventManager.Instance().ChefChallengeBuildingTapped();
							} else {
								SCUserInterfaceManager.Instance().ShowSpecialObjectOfType(entitySubType, mCurrentObject.GetObjectID());
							}
						}
						else {
							// Any active-building ID not matched above falls back to the generic
							// special-object UI.
							SCUserInterfaceManager.Instance().ShowSpecialObjectOfType(entitySubType, mCurrentObject.GetObjectID());
						}
					} else if (SCBackYardManager.Instance.IsPreparedForSeeding()) {
						mTilemapScene.ConfirmSeedPlacement();
					} else if (entityType == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart && SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(18) && mCurrentObject.GetTerrainGroupID() > 0) {
						List<SCGameObject> objects = GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeSpecial, (uint)mCurrentObject.GetTerrainGroupID());
						// With maintenance enabled the lot's state decides: Active opens the lot
						// UI, and Dirty or Maintenance open their dialogs. Any other state does
						// nothing. Without maintenance the Active behaviour always applies.
						if (SCGameVariablesConfigManager.Instance().ShouldEnableParkingLotMaintenance()) {
							SCUserParkingLotInfo parkingLotInfo = SCUserDetailsManager.Instance.GetParkingLotInfo();
							switch (parkingLotInfo.GetState()) {
							case (int)SCParkingLotState.eSCParkingLotStateActive:
								if (objects.Count > 0 && objects[0].GetObjectState() > SCGameObjectStates.eSCGameObjectStateZero) {
									SCAudioManager.SC_PLAY_SFX("tap");
									SCUserInterfaceManager.Instance().ShowSpecialObjectOfType((uint)SCSpecialSubTypes.eSCSpecialTypeParkingLot, objects[0].GetObjectID());
								}
								break;
							case (int)SCParkingLotState.eSCParkingLotStateDirty:
								SCParkingLotManager.Instance.ShowParkingLotDirtyDialog();
								retVal = true;
								break;
							case (int)SCParkingLotState.eSCParkingLotStateMaintenance:
								SCParkingLotManager.Instance.ShowParkingLotMaintenanceDialog();
								retVal = true;
								break;
							}
						} else {
							if (objects.Count > 0 && objects[0].GetObjectState() > SCGameObjectStates.eSCGameObjectStateZero) {
								SCAudioManager.SC_PLAY_SFX("tap");
								SCUserInterfaceManager.Instance().ShowSpecialObjectOfType((uint)SCSpecialSubTypes.eSCSpecialTypeParkingLot, objects[0].GetObjectID());
							}
						}
						// A parking lot part tap is consumed whatever the lot's state or object
						// count was.
						retVal = true;
					} else if (mCurrentObject.GetTerrainGroupID() == 21 && SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(21) &&
					           (SCTerrainUnlockManager.Instance.GetTerrainGroupIDForTouchPoint(inTouchPoint) == 21 || (gameEntity != null && (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && gameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypePoolTable || gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest || gameEntity.GetEntityID() == 10156)))) {
						// This pool area branch needs terrain group 21 unlocked and the object in
						// that group, plus either the touch point in group 21 or the entity being
						// a pool table, a guest or entity 10156. Because && binds tighter than ||,
						// the decorative type and pool-table subtype tests pair together.
						SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
						switch (poolPartyInfo.GetState()) {
						case (int)SCPoolPartyState.eSCPoolPartyStateActive:
							// In the active state only three targets respond: the status board, a
							// guest, or a pool table whose recipe callout is showing.
							if (gameEntity != null) {
								if (gameEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdPoolPartyStatusBoard) {
									SCTutorialManager.Instance().GetTutorialHandler().RemovePoolPartyTutorial();
									SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowPoolPartyStatusDialog();
								} else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest) {
									SCPoolPartyManager.Instance.HandleGuestTouchEndEvent(mCurrentObject);
								} else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && gameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypePoolTable) {
									// The callout is handled only when both the "popup_r" and
									// "popup" sub-elements exist, the first is visible and the
									// second is hidden. Any other combination leaves retVal
									// unchanged.
									List<CRenderElement> recipeCalloutList = mCurrentObject.GetOutputSubElements("popup_r");
									List<CRenderElement> recipeShadowList = mCurrentObject.GetOutputSubElements("popup");
									
									if (recipeCalloutList.Count > 0 && recipeShadowList.Count > 0) {
										CControlElement recipeCallout = recipeCalloutList[0].gameObject.GetComponent<CControlElement>();
										CControlElement recipeShadow = recipeShadowList[0].gameObject.GetComponent<CControlElement>();
										
										if (recipeCallout != null && recipeShadow != null && recipeCallout.renderElement.IsVisible() && !recipeShadow.renderElement.IsVisible()) {
											SCPoolPartyManager.Instance.HandleRecipeCalloutTouchEndEvent(recipeCallout);
											retVal = true;
										}
									}
								}
							}
							break;
						case (int)SCPoolPartyState.eSCPoolPartyStateIdle:
							// While the waiter is training, the dialog for that takes priority
							// over generating a party. Otherwise the state is re-read after
							// generation, as in the menu-callout path.
							if (SCAcademyManager.Instance().IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter)) {
								SCPoolPartyManager.Instance.ShowPoolPartyWaiteressUnderTrainingDialog();
								retVal = true;
							} else {
								SCPoolPartyManager.Instance.CheckAndGenerateParty();
								if (poolPartyInfo.GetState() == (int)SCPoolPartyState.eSCPoolPartyStatePickRecipe && SCTutorialManager.Instance().GetTutorialHandler().HasShownPoolPartyTutorial()) {
									SCTutorialManager.Instance().GetTutorialHandler().RemovePoolPartyTutorial();
									SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowPoolPartyRecipePickDialog();
									retVal = true;
								}
							}
							break;
						case (int)SCPoolPartyState.eSCPoolPartyStatePickRecipe:
						case (int)SCPoolPartyState.eSCPoolPartyStateFillRecipe:
							if (SCAcademyManager.Instance().IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter)) {
								SCPoolPartyManager.Instance.ShowPoolPartyWaiteressUnderTrainingDialog();
								retVal = true;
							} else if (SCTutorialManager.Instance().GetTutorialHandler().HasShownPoolPartyTutorial()) {
								SCTutorialManager.Instance().GetTutorialHandler().RemovePoolPartyTutorial();
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowPoolPartyRecipePickDialog();
								retVal = true;
							} else {
								SCTutorialManager.Instance().GetTutorialHandler().ShowPoolPartyTutorial();
								retVal = true;
							}
							break;
						case (int)SCPoolPartyState.eSCPoolPartyStateRewardCollection:
							// The camera moves to the first reward callout before the reward
							// dialog opens. When no callout exists, nothing happens and retVal is
							// left unchanged.
							List<SCGameObject> rewardBins = Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdPoolPartyRewardCallout);
							if (rewardBins.Count > 0) {
								SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(rewardBins[0].GetTilePosition(), null);
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowPoolPartyRewardDialog();
								retVal = true;
							}
							break;
						case (int)SCPoolPartyState.eSCPoolPartyStateDirty:
							// In the dirty and maintenance states the waiter-training dialog takes
							// priority over the state's own dialog. Either way the tap is
							// consumed.
							if (SCAcademyManager.Instance().IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter)) {
								SCPoolPartyManager.Instance.ShowPoolPartyWaiteressUnderTrainingDialog();
							} else {
								SCPoolPartyManager.Instance.ShowPoolPartyDirtyDialog();
							}
							retVal = true;
							break;
						case (int)SCPoolPartyState.eSCPoolPartyStateMaintenance:
							if (SCAcademyManager.Instance().IsTraningCharacterWithEntityId((int)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter)) {
								SCPoolPartyManager.Instance.ShowPoolPartyWaiteressUnderTrainingDialog();
							} else {
								SCPoolPartyManager.Instance.ShowPoolPartyMaintenanceDialog();
							}
							retVal = true;
							break;
						}
					} else {
						// Any other selectable object only triggers the locked-area check at the
						// touch point.
						SCTerrainUnlockManager.Instance.CheckIsLockedArea(inTouchPoint);
					}
					
					// The selection is cleared after every handled tap except the upgrade path,
					// which needs the object to stay selected.
					if (canResetSelection) {
						ResetCurrentObject();
					}
				}
			} else if (mGameObjectManagerState == SCGameObjectManagerStates.Continues) {
				// The touch is converted into the tile map's render space before the tile lookup,
				// so the coordinate matches the map's layout.
				CPoint renderLocation = mTilemapScene.renderElement.GetTransformedPoint(inTouchPoint, false);
				CPoint tileCoord = tileMapInfo.TileCoordForPosition(renderLocation);
				
				// The entity type is read from the previously selected entity before re-selection.
				// The farm-item test below therefore uses the old type with the newly selected
				// object's ID.
				if (mCurrentObject != null && gameEntity != null) {
					SCGameEntityTypes entityType = gameEntity.GetEntityType();
					// Finds the object on the object layer at the touched tile and makes it
					// current. The Continues branch always sets the state back to Idle with
					// Rearrange, even when nothing was selected.
					int objectId = SCObjectLayerManager.Instance.GetObjectIdForCoordinate(tileCoord, SCGameObjectLayer.eGameObjectLayerObject, 3u);
					SCGameObject gameObject = SelectAndGetObjectWithID((uint)objectId);
					SetCurrentSelectedGameObject(gameObject);
					retVal = true;
					
					if (mCurrentObject != null && entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems) {
						retVal = SCBackYardManager.Instance.HandleBackYardItemSelection((int)mCurrentObject.GetObjectID(), true, false);
					}
				}
				SetCurrentGameState(SCGameObjectManagerStates.Idle, SCGameObjectManagerNewObjectType.Rearrange);
			} else if (mIsTappedCurrentObject) {
				// A tap already flagged on the current object only clears the flag here, leaving
				// retVal false.
				mIsTappedCurrentObject = false;
			} else {
				
				// Fallback branch: only in the Idle state is a locked-area check made, but the
				// touch is always consumed.
				if (mGameObjectManagerState == SCGameObjectManagerStates.Idle) {
					// This function is called when ever the touch is detected on grey areas of the screen
					SCTerrainUnlockManager.Instance.CheckIsLockedArea(inTouchPoint);
				}
				retVal = true;
				
				// A pending seed placement is confirmed in any state that reaches this fallback,
				// not only in Idle.
				if (SCBackYardManager.Instance.IsPreparedForSeeding()) {
					mTilemapScene.ConfirmSeedPlacement();
				}
			}
			
			return retVal;
		}
	}
}
