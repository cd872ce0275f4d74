/*
 * Places tiled game objects on the tile map, builds delivery-box overlays, and shows or hides
 * indicator icons above objects. PlaceGameObject picks one of four placement paths from the entity
 * type and subtype, then applies purchase state to the object and its sub-objects. For decorative
 * subtypes 1 and 34, when mUpgradingObject is set, that path moves reservations, orders, customers
 * and chair items from mUpgradingObject to the newly placed object and then unregisters the old
 * one. PlaceDeliveryBoxForObject builds a child tagged SC_OBJECT_BUILD_ELE_TAG only once per
 * object, using either a Spine or an Animator-driven animation, and can later switch it to its
 * delivered pose. Each Add*Icon method creates a tagged child of the object's render element on
 * first call and fades it in while it is hidden; the matching Remove method hides it and detaches
 * it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef 
{
    public partial class SCGameObjectManager
    {
        /// <summary>
        /// Returns true only when the object ended up placed; null input returns false and changes
        /// nothing. The four paths are exclusive: the listed decorative subtypes and farm subtypes
        /// 2 and 3 are placed with no position check, while wall decoratives or pillars and all
        /// other entities must pass CanItemBePlacedAtCurrentPosition. When that check fails, placed
        /// stays false and the purchase block at the end is skipped.
        /// </summary>
        public bool PlaceGameObject(
            SCGameObject inGameObject,
            bool inIsPurchased = false)
        {
            bool placed = false;
            if (inGameObject != null)
            {
                // Sound effects play only after the scene reports that game loading is complete,
                // so objects placed while a save is restored stay silent. When there is no tilemap
                // scene, sounds stay enabled.
                bool soundsEnabled = true;
                if ((UnityEngine.Object)null != (UnityEngine.Object)this.mTilemapScene)
                    soundsEnabled = this.mTilemapScene.IsGameLoadingCompleted();
                // The cast requires the entity behind every placed object to be an
                // SCTiledGameEntity.
                SCTiledGameEntity gameEntityRef =
                    (SCTiledGameEntity)inGameObject.GetGameEntityRef();
                SCGameEntityTypes entityType = gameEntityRef.GetEntityType();
                uint entitySubType = gameEntityRef.GetEntitySubType();
                // Decorative entities whose subtype is in this list are not moved with
                // PlaceItemAtCurrentPosition and are not position-checked. They are only set idle,
                // attached to their layer and have their 11201 child cleared.
                if (entityType ==
                    SCGameEntityTypes.eSCGameEntityTypeDecorative && (
                    (int)entitySubType == 2 ||
                    (int)entitySubType == 16 ||
                    (int)entitySubType == 27 ||
                    (int)entitySubType == 3 ||
                    (int)entitySubType == 14 ||
                    (int)entitySubType == 25 ||
                    (int)entitySubType == 4 ||
                    (int)entitySubType == 17 ||
                    (int)entitySubType == 28 ||
                    (int)entitySubType == 5 ||
                    (int)entitySubType == 15 ||
                    (int)entitySubType == 26
                    )
                )
                {
                    CRenderElement renderElementRef =
                        inGameObject.GetRenderElementRef();
                    inGameObject.SetObjectDesignState(
                        SCGameObjectDesignStates.eSCGameObjectStateIdle);
                    SCObjectLayerManager.Instance.AttachObjectToLayer(
                        inGameObject);
                    // The child tagged 11201 is made transparent, hidden and emptied. The
                    // farm-item path below does the same to its own 11201 child.
                    CRenderElement crenderElement =
                        renderElementRef.ChildWithTag(11201);

                    if (
                        (UnityEngine.Object)null !=
                        (UnityEngine.Object)crenderElement
                    )
                    {
                        crenderElement.SetColor(
                            SCDefaults.SC_CLEAR_COLOR);
                        crenderElement.SetIsVisible(false);
                        crenderElement.RemoveAllChilds(
                            false);
                    }
                    placed = true;
                    if (soundsEnabled)
                    {
                        SCAudioManager.SC_PLAY_SFX(
                            "tap");
                    }
                }
                else if (
									entityType == 
									SCGameEntityTypes.eSCGameEntityTypeFarmItems && (
                    (int)entitySubType == 2 || 
                    (int)entitySubType == 3
                    )
                )
                {
                    // Farm items of subtype 2 or 3 are placed at their current position without a
                    // position check. Unlike the other paths, they are not attached to an object
                    // layer and play no tap sound.
                    CRenderElement renderElementRef =
                        inGameObject.GetRenderElementRef();
                    inGameObject.SetObjectDesignState(
                        SCGameObjectDesignStates.eSCGameObjectStateIdle);
                    inGameObject.PlaceItemAtCurrentPosition();
                    CRenderElement crenderElement =
                        renderElementRef.ChildWithTag(11201);

                    if (
                        (UnityEngine.Object)null !=
                        (UnityEngine.Object)crenderElement
                    )
                    {
                        crenderElement.SetColor(
                            SCDefaults.SC_CLEAR_COLOR);
                        crenderElement.SetIsVisible(false);
                        crenderElement.RemoveAllChilds(
                            false);
                    }
                    placed = true;
                }
                else if (
                    this.GetIsEntityIsWallDecorativeOrPillar(
                        gameEntityRef))
                {
                    // Both checks must pass before the object is placed. If either fails, nothing
                    // is placed and placed stays false, but the tap sound below still plays.
                    if(
                        inGameObject.CanItemBePlacedAtCurrentPosition() &&
                        inGameObject.CanPlaceWallDecorative())
                    {
                        // Placing ends any rearrange selection, so the flag is cleared before the
                        // object is committed to its tile.
                        this.mIsSelectedToRearrange = false;
                        inGameObject.PlaceItemAtCurrentPosition();
                        SCObjectLayerManager.Instance.AttachObjectToLayer(
                            inGameObject);
                        placed = true;
                        // The manager leaves the NewObject state only after a successful
                        // placement, and it moves to Idle with the Rearrange type.
                        if(
                            this.mGameObjectManagerState ==
                            SCGameObjectManagerStates.NewObject)
                        {
                            this.SetCurrentGameState(
                                SCGameObjectManagerStates.Idle,
                                SCGameObjectManagerNewObjectType.Rearrange);
                        }
                        inGameObject.SetObjectDesignState(
                            SCGameObjectDesignStates.eSCGameObjectStateIdle);
                    }

                    if (soundsEnabled)
                    {
                        SCAudioManager.SC_PLAY_SFX(
                            "tap");
                    }
                }
                else if(inGameObject.CanItemBePlacedAtCurrentPosition())
                {
                    // General path. The object is committed to its tile, z-ordered from that tile
                    // and attached to its layer before EnableIfAnyObjectsDisable runs for its
                    // entity.
                    this.mIsSelectedToRearrange = false;
                    inGameObject.PlaceItemAtCurrentPosition();
                    this.SetZOrderToCurrentPositionOfObject(
                        inGameObject);
                    SCObjectLayerManager.Instance.AttachObjectToLayer(
                        inGameObject);
                    this.EnableIfAnyObjectsDisable(
                        gameEntityRef);
                    if(
                        this.mGameObjectManagerState ==
                        SCGameObjectManagerStates.NewObject)
                    {
                        this.SetCurrentGameState(
                            SCGameObjectManagerStates.Idle,
                            SCGameObjectManagerNewObjectType.Rearrange);
                    }
                    // Decorative subtypes 1 and 34 are registered with SCRestaurentManager. If
                    // mUpgradingObject is set, the new object first takes over everything the
                    // upgrading object held.
                    if(
                        entityType ==
                        SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                        ((int)entitySubType == 1 || (int)entitySubType == 34))
                    {
                            if (mUpgradingObject != null)
                            {
                                SCGameObject upgradeTableObject =
									inGameObject;
								// The new object receives the old one's reservation, unclean-dish
								// flag, pending-points and note-icon flags, coin and XP values,
								// and table order. Food is shown only when the copied order is
								// non-null.
								if( this.mUpgradingObject.IsReserved() )
								{
									upgradeTableObject.ReserveForCustomer();
								}
								upgradeTableObject.SetContainsUncleanDishes(
										this.mUpgradingObject.ContainsUncleanDishes());
								upgradeTableObject.SetShowPointsToBeCollected(
										this.mUpgradingObject.PointsNeedToBeCollected());
								upgradeTableObject.SetShowNoteIcon(
										this.mUpgradingObject.IsCollectibleAvailable());
								upgradeTableObject.UpdateCoinsAndXpValueForTable(
										(uint)this.mUpgradingObject.GetCoinsValue(),
										(uint)this.mUpgradingObject.GetXPValue());
								upgradeTableObject.UpdateTableOrder(
										this.mUpgradingObject.GetTableOrder());
								if(upgradeTableObject.GetTableOrder() != null)
								{
									upgradeTableObject.ShowFoodOnTable(true);
								}
								// Customers come from the old object's area, while candidate
								// chairs come from the new object's sub-objects, so each customer
								// can be remapped onto the new seating.
								List<uint> customersInArea =
										this.mUpgradingObject.GetCustomersInArea();
								List<uint> chairsInArea =
										upgradeTableObject.GetSubObjects();
								// Each customer in the old area is respawned as a new character
								// bound to the new object, and the old character is unregistered
								// at the end of its own iteration.
								for(int index1 = 0; index1 < customersInArea.Count; ++index1)
								{
									uint customerId = customersInArea[index1];
									// The casts require each customer ID to resolve to an
									// SCCharacterObject whose entity is an SCCharacterEntity.
									SCCharacterObject customerObject =
											(SCCharacterObject)Instance.GetGameObjectFromId(customerId);
									SCCharacterEntity customer =
											(SCCharacterEntity)customerObject.GetGameEntityRef();
									SCGameObject associatedChair =
											Instance.GetGameObjectFromId(
													customerObject.GetChairID());
									SCGameObject newChair = null;
                                    // Chair remapping and the moving of held items happen only for
                                    // customers whose chair ID resolves to an object. Customers
                                    // without a chair are still respawned, but they get no chair
                                    // ID.
                                    if(null != associatedChair)
                                    {
										// Chairs are matched by sub-item index. For example, a
										// customer whose old chair has index 2 gets the first new
										// chair with index 2. If no new chair has that index,
										// newChair stays null.
										for(
											int index2 = 0;
											index2 < chairsInArea.Count; ++index2)
										{
											SCGameObject chairObject =
													Instance.GetGameObjectFromId(chairsInArea[index2]);
											if(
												associatedChair.GetIndexOfSubItem() ==
												chairObject.GetIndexOfSubItem())
											{
												newChair = chairObject;
												break;
											}
										}
										// For each tag in the old chair's animation place infos,
										// the matching place element under the chair's 11202 child
										// is cleared and hidden. Its own 11202 child is reparented
										// onto the customer's element, so it outlives the old
										// chair.
										SCUtilityItem utilityItem =
												(SCUtilityItem)associatedChair.GetGameEntityRef();
										CRenderElement chairElement =
												associatedChair.GetRenderElementRef();
										CRenderElement chairItemElement =
												chairElement.ChildWithTag(11202);
										CRenderElement customerElement =
												customerObject.GetRenderElementRef();
										List<SCAnimationPlaceInfo> placeInfos =
												utilityItem.GetAnimationPlaceInfos();
										for(int index2 = 0;
											index2 < placeInfos.Count; ++index2)
										{
											List<int> mTags = placeInfos[index2].mTags;
											for(int index3 = 0;
												index3 < mTags.Count; ++index3)
											{
												CRenderElement placeElement =
														chairItemElement.ChildWithTag(
																mTags[index3]);
												if(
													(UnityEngine.Object)null !=
													(UnityEngine.Object)placeElement)
												{

													CRenderElement itemElement =
															placeElement.ChildWithTag(
																	 11202);
													placeElement.RemoveAllChilds(
															false);
													placeElement.SetIsVisible(false);
													placeElement.SetColor(
															SCDefaults.SC_CLEAR_COLOR);
													placeElement.ClearGraphics();
													if(
														(UnityEngine.Object)null !=
														(UnityEngine.Object)itemElement)
													{
														itemElement.SetParentElement(
																customerElement);
													}
												}
											}
										}
										// The old customer's element is made visible once any
										// items have been moved onto it.
										customerElement.SetIsVisible(true);
									}
									// The replacement customer keeps the same entity, tile
									// position and outfit set, and is tied to the new object's ID.
									SCCharacterObject newCustomerObject =
											SCCustomerManager.Instance.SpawnCustomer(
													customer,
													customerObject.GetTilePosition(),
													customerObject.GetOutfitSetID(), 0U);
									if (null != newChair)
									{
										newCustomerObject.SetChairID(newChair.GetObjectID());
									}
									newCustomerObject.SetTableID(upgradeTableObject.GetObjectID());
                                    // The old customer's state type is copied into the new state
                                    // machine and LoadSaveState is run, so the new customer
                                    // continues at the same stage. This reads the old customer's
                                    // state machine without a null check.
                                    if (newCustomerObject.GetStateMachine() != null)
                                    {
                                        SCCustomerState gameState =
                                            (SCCustomerState) newCustomerObject.GetStateMachine().GetCurrentState();
                                        gameState.SetCustomerStateType((uint) ((SCCustomerState)
                                            customerObject.GetStateMachine().GetCurrentState())
                                            .GetCustomerStateType());
                                        gameState.LoadSaveState();
                                    }

                                    // Customers that are already exiting are still respawned, but
                                    // they are not added to the new object's area.
                                    if (((SCCustomerState)customerObject.GetStateMachine().GetCurrentState())
											.GetCustomerPresentState() != SCCustomerStateTypes.eSCExitting)
									{
										upgradeTableObject.AddCustomerToArea(
												newCustomerObject.GetObjectID());
									}
									// The new customer is released and the old customer is
									// unregistered, so only the new customer remains registered
									// for this seat.
									newCustomerObject.Release();
									UnregisterGameObject(customerObject);
								}
								// After all customers move, orders are transferred and the new
								// object is registered. The old-to-new ID pair is recorded, then
								// the old object is stored, emptied of customers and unregistered.
								// The field is cleared, so a later placement of subtype 1 or 34
								// only registers itself.
								SCOrderManager.Instance.TransferOrderOfTableToTable(
										this.mUpgradingObject.GetObjectID(),
										upgradeTableObject.GetObjectID());
								SCRestaurentManager.Instance.RegisterTable(
										upgradeTableObject.GetObjectID());
								upgradeTableObject.ShowCustomersOnTable();
								this.mUpgradeIdList.Add(
										this.mUpgradingObject.GetObjectID(),
										upgradeTableObject.GetObjectID());
								this.StoreGameObject(this.mUpgradingObject);
								this.mUpgradingObject.RemoveCustomers();
								this.UnregisterGameObject(this.mUpgradingObject);
								this.mUpgradingObject = (SCGameObject)null;
							}
							else
							{
								// With no upgrade in progress, the placed object is simply
								// registered in SCRestaurentManager by its own ID.
								SCRestaurentManager.Instance.RegisterTable(
										inGameObject.GetObjectID());
							}
							if(soundsEnabled)
							{
								SCAudioManager.SC_PLAY_SFX(
									"tap");
							}
					}
                    else if(SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(gameEntityRef.GetEntityID()))
                    {
                        // Placing a restaurant board entity calls RemoveUpgradingRestaurantBoard
                        // instead of running the table handover.
                        RemoveUpgradingRestaurantBoard();
                    }
                    // Every successful general-path placement ends idle, with its render element
                    // updated and its z-order set again from the final tile.
                    inGameObject.SetObjectDesignState(
                        SCGameObjectDesignStates.eSCGameObjectStateIdle);
                    CRenderElement.UpdateElement(
                        inGameObject.GetRenderElementRef());
                    this.SetZOrderToCurrentPositionOfObject(
                        inGameObject);
                    placed = true;
                }

                // Purchase state is applied only when a placement succeeded. The object is marked
                // purchased, its state timer starts at the current game time, and it refreshes to
                // its current state.
                if (placed && inIsPurchased)
                {
                    inGameObject.SetIsPurchased();
                    inGameObject.SetObjectStateStartTime(
                        SCGameTimeManager.Instance().GetCurrentTime());
                    inGameObject.UpdateToCurrentState();
                    // Farm items of subtypes 2 to 5 are started in the backyard manager and get
                    // their yield updated. Subtypes 2 and 3 arrive here through the farm path;
                    // subtypes 4 and 5 arrive only through the general path after passing the
                    // position check.
                    if(
                        entityType ==
                        SCGameEntityTypes.eSCGameEntityTypeFarmItems &&
                        ((int)entitySubType == 2 ||
                        (int)entitySubType == 3 ||
                        (int)entitySubType == 4 ||
                        (int)entitySubType == 5 ))
                    {
                        SCBackYardManager.Instance.StartObject(
										inGameObject);
										SCBackYardManager.Instance.UpdateYield(inGameObject);

                    }
                    // Each sub-object receives the same purchase treatment. IDs that do not
                    // resolve to an object are skipped.
                    List<uint> list =
                        inGameObject.GetSubObjects();
                    for (int index = 0; index < list.Count; ++index)
                    {
                        SCGameObject gameObjectFromId =
                            Instance.GetGameObjectFromId(list[index]);
                        if (gameObjectFromId != null)
                        {
                            gameObjectFromId.SetIsPurchased();
                            gameObjectFromId.SetObjectStateStartTime(
                                SCGameTimeManager.Instance().GetCurrentTime());
                            gameObjectFromId.UpdateToCurrentState();
                        }
                    }
                }
            }
            return placed;
        }

        /// <summary>
        /// Returns true only when the object is non-null and inDeliveryStatus is true. The overlay
        /// is built only if the object has no child tagged SC_OBJECT_BUILD_ELE_TAG, so later calls
        /// reuse it and only update its delivered state.
        /// </summary>
        public bool PlaceDeliveryBoxForObject(
        SCGameObject inGameObject, 
		bool inDeliveryStatus)
		{
			bool retVal = false;
			if (null != inGameObject)
			{
				SCTiledGameEntity tileGameEntity =
						(SCTiledGameEntity)inGameObject.GetGameEntityRef();
				CRenderElement renderElementRef = inGameObject.GetRenderElementRef();
				CRect baseFrame = renderElementRef.GetFrame();
				CRenderElement overlayElement = renderElementRef.ChildWithTag(SC_OBJECT_BUILD_ELE_TAG);
				if (null == overlayElement)
				{
					// The object's own item child is hidden, because the delivery box overlay is
					// drawn in its place.
					CRenderElement hiddenItemElement = renderElementRef.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
					if (null != hiddenItemElement)
					{
						hiddenItemElement.SetIsVisible(false);  //-- turn off the item cause we will be eating him
					}
					// The overlay starts as a cloned element with the object's frame size at
					// origin zero, the same sorting layer and a clear color.
					overlayElement = 
							SCUnityAnimationController.Instance().GetClonedRenderElement(false);
					baseFrame.origin = CGeometry.CPointZero;
					overlayElement.SetFrame(baseFrame, false);
					overlayElement.SortingLayer = renderElementRef.SortingLayer;
					overlayElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
					
					// The animation size is picked from the entity dimension, and the larger test
					// runs last so it wins. For example, 7 by 4 gives the 3x3 animation, 9 by 5
					// gives 4x4, and 6 by 6 keeps 2x2.
					string localPath = "delivery/delivery_2x2_anim";
					if (tileGameEntity.GetDimension().width > 6 || 
					tileGameEntity.GetDimension().height > 6)
					{
						localPath = "delivery/delivery_3x3_anim";
					}
					if (tileGameEntity.GetDimension().width > 8 || 
					tileGameEntity.GetDimension().height > 8)
					{
						localPath = "delivery/delivery_4x4_anim";
					}
					// The object's item child is used when present; otherwise the object's own
					// render element stands in for it.
					CRenderElement itemElement = null;
					if (null == (itemElement = renderElementRef.ChildWithTag(
						SCDefaults.SC_OBJECT_ITEM_ELE_TAG,
						false)))
					{
						itemElement = renderElementRef;
					}
					
					// With more than one child under the item's parent object, the Spine delivery
					// box is used. Otherwise the Animator prefab path below runs.
					if (itemElement.mParGameObject.transform.childCount > 1)
					{
						// Child 0 is always deactivated, and child 2 is too when it exists. With
						// exactly two children, child 0 is simply deactivated again.
						GameObject toRemove = itemElement.mParGameObject.transform.GetChild(0).gameObject;
						toRemove.SetActive(false);
						if (itemElement.mParGameObject.transform.childCount > 2)
						{
							toRemove = itemElement.mParGameObject.transform.GetChild(2).gameObject;
						}
						if (toRemove != null)
						{
							toRemove.SetActive(false);
						}
						// After the Spine animation loads, its SkeletonAnimation is expected at
						// the overlay's first grandchild, and the overlay frame is resized to the
						// skeleton's width and height at origin zero.
						SCSchemaManager.Instance.LoadSpineAnimationForElement(
						overlayElement,
						Instance.GetTileMapScene().renderScene,
						localPath,
						System.String.Empty, true, 0, null);
						GameObject idleStateObject = overlayElement.transform.GetChild(0).GetChild(0).gameObject;
						Spine.Unity.SkeletonAnimation skelAnimation =
							idleStateObject.GetComponent<Spine.Unity.SkeletonAnimation>();
						Spine.SkeletonData skelData = skelAnimation.SkeletonDataAsset.GetSkeletonData(true);
						CRect newBaseFrame = overlayElement.GetFrame();
						newBaseFrame.origin.x = 0;
						newBaseFrame.origin.y = 0;
						newBaseFrame.size.width = skelData.Width;
						newBaseFrame.size.height = skelData.Height;
						overlayElement.SetFrame(newBaseFrame, false);
						
						// The starting clip is "delivered" or "idle", played once on track 0. A
						// clip name the skeleton does not contain is skipped, leaving the default
						// pose.
						if(inDeliveryStatus)
						{
							if (skelAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("delivered") != null)
							{
								skelAnimation.state.SetAnimation(0, "delivered", false);
							}
						}
						else
						{
							if (skelAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("idle") != null)
							{
								skelAnimation.state.SetAnimation(0, "idle", false);
							}
						}
					}
					else
					{
						// Non-particle graphics of the prefab are re-pointed into this entity's
						// image folder, so the image path is resolved from its type and subtype.
						string imagePath =
								 SCGameEntityManager.Instance.GetImagePath(
									tileGameEntity.GetEntityType(),
									(int) tileGameEntity.GetEntitySubType());
						// If no animation object exists for the chosen path, the overlay is still
						// added below but stays empty.
						GameObject deliveryBoxObject = SCUnityAnimationController.Instance().GetAnimationObjectWithName(localPath);
						if (null != deliveryBoxObject)
						{
							// The prefab element becomes the overlay's container and takes the
							// overlay as its parent, with a matching sorting layer and layer mask.
							CRenderElement rendRef = deliveryBoxObject.GetComponent<CRenderElement>();
							//add the animation to this guy
							rendRef.SortingLayer = overlayElement.SortingLayer;
							overlayElement.m_Container = rendRef;
							overlayElement.SetIsDirty(true);
							rendRef.m_ParentElement = overlayElement;
							rendRef.mParGONeeded = true;
							rendRef.SetupPivotObject();
							rendRef.UpdateLayerMask(rendRef.gameObject.transform, overlayElement.gameObject.layer);
							//-- Set the position and scale
							CPoint normalScale = CGeometry.CPointMake(1, 1);
							GameObject parentObjectForDeliveryBox = overlayElement.gameObject;
							// The prefab's pivot object is placed under the overlay at zero offset
							// with unit scale. The box itself is mirrored on y and scaled to -2 on
							// z.
							if (rendRef.mParGONeeded == true)
							{
								rendRef.mParGameObject.transform.localPosition = new Vector3(0, 0, 0);
								rendRef.mParGameObject.transform.SetParent(parentObjectForDeliveryBox.transform, false);
								rendRef.mParGameObject.transform.localScale = new Vector3(normalScale.x, normalScale.y, 1);
								deliveryBoxObject.transform.localScale = new Vector3(1, -1, -2);
							}
								
							else
							{
								deliveryBoxObject.transform.SetParent(parentObjectForDeliveryBox.transform, false);
								deliveryBoxObject.transform.localScale = new Vector3(normalScale.x, -normalScale.y, -2);
							}
								
							deliveryBoxObject.transform.localPosition = new Vector3(0, 0, 0);
							// Every child's first graphic is re-pathed. Paths containing
							// "_particle_", "_fly_" or "dust_" go to the shared particles folder.
							// For example, "a/dust_1" becomes kSCImagePath + "/particles/dust_1",
							// and "a/lid" becomes imagePath + "/construction_assets/lid".
							int childCountReal = deliveryBoxObject.transform.childCount;
							//-- make the delivery box in the same sorting layer
							for (int index = 0 ; index < childCountReal; index ++)
							{
								GameObject childObject = deliveryBoxObject.transform.GetChild(index).gameObject;
								CRenderElement renderElementChild =
									childObject.GetComponent<CRenderElement>();
								if (null != renderElementChild)
								{
									List<string> graphicsArray = renderElementChild.Graphics;
									if (null != graphicsArray)
									{
										if (graphicsArray.Count > 0)
										{
											string path = renderElementChild.Graphics[0];
											string fileName =
												CUtilities.LastPathComponent(path);
											int findResult = path.IndexOf("_particle_");
											if (findResult == -1)
											{
												findResult = path.IndexOf("_fly_");
											}
											if (findResult == -1)
											{
												findResult = path.IndexOf("dust_");
											}
											if (findResult == -1)
											{
												path =
													imagePath + "/construction_assets/" +
													fileName;
											}
											else
											{
												path =
													SCDefaults.kSCImagePath + "/particles/" +
													fileName;
											}
											List<string> newelementParticle = new List<string>();
											newelementParticle.Add(path);
											renderElementChild.m_Graphics = newelementParticle;
										}
									}
									// The sorting layer is set on every child that has a
									// CRenderElement, including children with no graphics.
									renderElementChild.SortingLayer =
												overlayElement.SortingLayer;
								}
							}
							CRenderElement rendAnimationRef = 
									deliveryBoxObject.GetComponent<CRenderElement>();
							Animator animatorRef = 
									deliveryBoxObject.GetComponent<Animator>();
							// The second assignment replaces the loop controller with the one
							// named localPath + "_loop". The Animator then plays "<base controller
							// name>_delivered_end" on layer 0 from time 0.
							if (null != rendAnimationRef && null != animatorRef)
							{
								rendAnimationRef.BaseController =
										animatorRef.runtimeAnimatorController;
								rendAnimationRef.OverrideLoopController =
										animatorRef.runtimeAnimatorController;
								string suffix = localPath + "_loop";
								rendAnimationRef.OverrideLoopController =
										SCUnityAnimationController.Instance().GetAnimationControllerWithName(suffix);
								animatorRef.updateMode =
										AnimatorUpdateMode.AnimatePhysics;
								animatorRef.cullingMode =
										AnimatorCullingMode.CullUpdateTransforms;
								int hashIdleEndState = Animator.StringToHash(rendAnimationRef.BaseController.name + "_delivered_end");
								animatorRef.Play(hashIdleEndState, 0, 0);
								
								// A CAnimatorHelper is added only if the prefab does not already
								// carry one.
								CAnimatorHelper anHelper = rendAnimationRef.gameObject.GetComponent<CAnimatorHelper>();
								if(null == anHelper)
								{
									anHelper = rendAnimationRef.gameObject.AddComponent<CAnimatorHelper>();
								}

							}
							if (null != rendAnimationRef)
							{
								// The cast requires inGameObject to be an SCCookingStationObject.
								// Its RemoveDeliveryBoxAnimation runs when the box animation ends.
								rendAnimationRef.AnimationDidEndSelector =
									((SCCookingStationObject)inGameObject).RemoveDeliveryBoxAnimation;
							}
							

							// Speed 0 holds the Animator on the state just started, so the box
							// stays still until something changes the speed.
							animatorRef.speed = 0;
							
							// The box is centered horizontally over the object and raised to y
							// 128. For example, a base width of 300 and a box width of 100 give x
							// = 100.
							CRect frameForChest = overlayElement.m_Container.GetFrame();
							frameForChest.origin.x = (baseFrame.size.width - frameForChest.size.width)/2;
							frameForChest.origin.y = 128;
							overlayElement.SetFrame(frameForChest, false);
							overlayElement.m_SegAnimPivot = CGeometry.CPointZero;
							overlayElement.mIsSegAnimPivotSet = true;
						}
					}
					// Only a newly built overlay is tagged, shown, added to the object, updated
					// and brought to the front. Release follows AddChild, the same create, add,
					// release order that the icon methods use.
					overlayElement.ClearGraphics();
					overlayElement.SetTag(SC_OBJECT_BUILD_ELE_TAG);
					overlayElement.SetIsVisible(true);
					renderElementRef.AddChild(overlayElement, false);
					CRenderElement.UpdateElement(overlayElement);
					overlayElement.BringToFront();
					overlayElement.Release();
				}
				// This block runs for both newly built and reused overlays, which lets a later
				// call switch an existing box to its delivered look.
				if(inDeliveryStatus)
				{
					retVal = true;
					// A Spine overlay is recognised by its child hierarchy, and its
					// SkeletonAnimation plays "delivered" once if the skeleton has that clip.
					if(overlayElement.gameObject.transform.childCount > 0)
					{
						if(overlayElement.gameObject.transform.GetChild(0).childCount > 0)
						{
							GameObject idleStateObject = overlayElement.gameObject.transform.GetChild(0).GetChild(0).gameObject;
							Spine.Unity.SkeletonAnimation skelAnimation = 
								idleStateObject.GetComponent<Spine.Unity.SkeletonAnimation>() ;
							if(inDeliveryStatus)
							{
								if (skelAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("delivered") != null)
								{
									skelAnimation.state.SetAnimation(0, "delivered", false);
								}
							}
					   }
					}
                    else if(overlayElement.m_Container != null)
                    {
						// An Animator overlay is enabled and set to the "<controller>_stop" state
						// at normalized time 0.015625, with speed 0 so it holds that frame.
						GameObject doorOpenAnimationObject = overlayElement.m_Container.gameObject;
						Animator animRef = doorOpenAnimationObject.GetComponent<Animator>();
						if(animRef != null)
						{
							CRenderElement rendControllerRef = 
								doorOpenAnimationObject.GetComponent<CRenderElement>();
							animRef.enabled = true;
							animRef.speed = 0;
							int doorEndState = Animator.StringToHash(rendControllerRef.BaseController.name + "_stop");
							animRef.Play(doorEndState, 0, 0.015625f);
						}
					}
				}
			}
			return retVal;
		}
			
        /// <summary>
        /// Moves an object to a tile without any placement check. The frame origin is the tile's
        /// pixel position minus the entity's draw offset, and its size is the entity's image size,
        /// both for index 0.
        /// </summary>
        public void RepositionGameObject(SCGameObject inGameObject, CPoint inTilePos)
        {
            if(null != inGameObject)
            {
                SCTileMapScene tileMapScene = Instance.GetTileMapScene();
                CTileMap tileMap = tileMapScene.GetTileMapInfo();
                SCGameEntity entityRef =
                    inGameObject.GetGameEntityRef();
                CRenderElement inRenderElement =
                    inGameObject.GetRenderElementRef();
                CPoint point = tileMap.PositionForTileCoord(inTilePos);
                CSize imageSize = entityRef.GetImageSize(0);
                CPoint offsetValue = entityRef.GetDrawOffset(0);
                inRenderElement.SetFrame(
                    CGeometry.CRectMake(point.x - (float) offsetValue.x,
                        point.y - (float) offsetValue.y, 
                        imageSize.width, 
                        imageSize.height), false);
                // Z-order is the tile's x plus y. For example, tile (3, 5) gives 8, so objects on
                // the same diagonal share a z-order.
                inRenderElement.SetZOrder(inTilePos.x + inTilePos.y);
                inGameObject.SetTilePosition(inTilePos);
            }
        }

        /// <summary>
        /// The object ID must resolve, because nothing is null-checked here. A new icon is built
        /// only when the object has no watering, help or helper icon. If a help or helper icon
        /// exists, wateringIcon stays null and nothing is shown.
        /// </summary>
        public void AddWateringIcon(uint inObjectId)
        {
            SCGameObject gameObjectFromId = GetGameObjectFromId(inObjectId);
            SCGameEntity gameEntityRef = gameObjectFromId.GetGameEntityRef();
            SCGameEntityTypes entityType = gameEntityRef.GetEntityType();
            uint entitySubType = gameEntityRef.GetEntitySubType();
            CRenderElement objectElement = gameObjectFromId.GetRenderElementRef();
            CRenderElement wateringIcon = objectElement.ChildWithTag(SC_WATERING_INDICATOR_TAG);
            CRenderElement helpIcon = objectElement.ChildWithTag(SC_HELP_INDICATOR_TAG);
            CRenderElement helperIcon = objectElement.ChildWithTag(SC_HELPER_INDICATOR_TAG);
            if((UnityEngine.Object)wateringIcon == (UnityEngine.Object)null && (UnityEngine.Object)helpIcon == (UnityEngine.Object)null && (UnityEngine.Object)helperIcon == (UnityEngine.Object)null)
            {
                wateringIcon = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                SCSchemaManager.Instance.LoadSceneSchemaForElement(wateringIcon, mTilemapScene.renderScene, "terrain/water_collection");
                wateringIcon.SetTag(SC_WATERING_INDICATOR_TAG);
                wateringIcon.SetIsVisible(false);
                wateringIcon.SetColor(SCDefaults.SC_CLEAR_COLOR);
                wateringIcon.ClearGraphics();
                // The icon sits one z step above the object's item child, or at 101 when the
                // object has no item child.
                float itemZOrder = 100f;
                CRenderElement itemElement = objectElement.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
                if((UnityEngine.Object)itemElement != (UnityEngine.Object)null)
                {
                    itemZOrder = itemElement.GetZorder();
                }
                wateringIcon.SetZOrder(itemZOrder + 1f);
                CRect iconFrame = wateringIcon.GetFrame();
                float objectWidth = objectElement.GetFrame().size.width;
                float iconWidth = wateringIcon.GetFrame().size.width;
                // The icon is centered horizontally. For example, an object 256 wide with an icon
                // 64 wide gives x 96. Farm subtype 5 sits at y -30, and every other case uses -40.
                iconFrame.origin.x = (objectWidth - iconWidth) / 2f;
                if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == 5U)
                {
                    iconFrame.origin.y = -30f;
                }
                else if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == 4U)
                {
                    iconFrame.origin.y = -40f;
                }
                else
                {
                    iconFrame.origin.y = -40f;
                }
                wateringIcon.SetFrame(iconFrame, false);
                objectElement.AddChild(wateringIcon, false);
                // Release comes after AddChild, and the object's element keeps the icon as a
                // child.
                wateringIcon.Release();
            }
            // The fade and bounce start only while the icon is hidden, so repeated calls on a
            // visible icon do not restart them.
            if((UnityEngine.Object)wateringIcon != (UnityEngine.Object)null && !wateringIcon.IsVisible())
            {
                wateringIcon.SetIsVisible(true);
                wateringIcon.SetAlpha(0.0f);
                CFadeAnimation fadeAnimation = new CFadeAnimation().Init(0.3f, 1f);
                wateringIcon.RemoveAllAnimations();
                wateringIcon.AddAnimation(fadeAnimation);
                SCSchemaManager.Instance.LoadGuideAnimationForElement(wateringIcon, "guide/attribute_tutorial_bounce", true, null);
            }
        }

        /// <summary>
        /// Hides the watering icon and detaches it, so the next AddWateringIcon builds a fresh one.
        /// Unknown object IDs are ignored.
        /// </summary>
        public void RemoveWateringIcon(uint inObjectId)
        {
            SCGameObject gameObjectFromId = GetGameObjectFromId(inObjectId);
            if(gameObjectFromId != null)
            {
                CRenderElement renderElementRef = gameObjectFromId.GetRenderElementRef();
                CRenderElement crenderElement = renderElementRef.ChildWithTag(SC_WATERING_INDICATOR_TAG);
                if((UnityEngine.Object)crenderElement != (UnityEngine.Object)null)
                {
                    crenderElement.SetIsVisible(false);
                    crenderElement.RemoveFromParent();
                }
            }
        }

        /// <summary>
        /// Unlike the watering icon, this icon is built whenever the object has no helper icon,
        /// even if other icons are present. Its y offsets match the other icons.
        /// </summary>
        public void AddHelperIcon(uint inObjectId, string inHelperId, string inRestName)
        {
            SCGameObject gameObjectFromId = GetGameObjectFromId(inObjectId);
            if(gameObjectFromId != null)
            {
                SCGameEntity gameEntityRef = gameObjectFromId.GetGameEntityRef();
                SCGameEntityTypes entityType = gameEntityRef.GetEntityType();
                uint entitySubType = gameEntityRef.GetEntitySubType();
                CRenderElement objectElement = gameObjectFromId.GetRenderElementRef();
                CRenderElement helperIcon = objectElement.ChildWithTag(SC_HELPER_INDICATOR_TAG, false);
                if((UnityEngine.Object)helperIcon == (UnityEngine.Object)null)
                {
                    helperIcon = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                    SCSchemaManager.Instance.LoadSceneSchemaForElement(helperIcon, mTilemapScene.renderScene, "terrain/helper_detail_callout");
                    helperIcon.SetTag(SC_HELPER_INDICATOR_TAG);
                    helperIcon.SetIsVisible(false);
                    helperIcon.SetColor(SCDefaults.SC_CLEAR_COLOR);
                    helperIcon.ClearGraphics();
                    float itemZOrder = 100f;
                    CRenderElement itemElement = objectElement.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
                    if((UnityEngine.Object)itemElement != (UnityEngine.Object)null)
                    {
                        itemZOrder = itemElement.GetZorder();
                    }
                    helperIcon.SetZOrder(itemZOrder + 1f);

                    // The container scale is set to magnitude 1 on each axis while keeping the
                    // sign of the object's own scale, so each axis follows whether the object's
                    // scale on that axis is negative.
                    CPoint original_scale = objectElement.GetScaleValue();
                    CPoint new_scale = CGeometry.CPointMake(1, 1);
                    new_scale.x = (original_scale.x > 0) ? 1 : -1;
                    new_scale.y = (original_scale.y > 0) ? 1 : -1;
                    helperIcon.m_Container.SetScaleValue(new_scale);

                    CRect iconFrame = helperIcon.GetFrame();
                    float objectWidth = objectElement.GetFrame().size.width;
                    float iconWidth = helperIcon.GetFrame().size.width;
                    iconFrame.origin.x = (objectWidth - iconWidth) / 2f;
                    if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == 5U)
                    {
                        iconFrame.origin.y = -30f;
                    }
                    else if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == 4U)
                    {
                        iconFrame.origin.y = -40f;
                    }
                    else
                    {
                        iconFrame.origin.y = -40f;
                    }
                    helperIcon.SetFrame(iconFrame, false);

                    // set rest name
                    CTextImageElement textElement = helperIcon.ChildWithTag<CTextImageElement>(11500, true);
                    // The name label is the child tagged 11500, styled with the help_callout_name
                    // text config. The photo is loaded into the child tagged 9500.
                    SCTextConfigManager.Instance().ApplyConfigToTextElement(textElement, "help_callout_name");
                    textElement.SetShouldDisplayAsTexImage(true);

                    CRenderElement photoContainer = helperIcon.ChildWithTag<CRenderElement>(9500, true);

                    // A known helper shows their shortened friend name and loads their photo when
                    // a photo container exists. An unknown helper ID falls back to inRestName,
                    // with no photo loaded.
                    SCFriendInfo helper = SCFriendInfoManager.Instance.GetFriendInfoWithUniqueId(inHelperId);
                    if(helper != null)
                    {
                        string shortName = SCUtilities.MakeFriendNameShort(helper.mFriendName);
                        textElement.SetText(shortName);

                        if(photoContainer != null)
                        {
                            PlayerInfoLoader.LoadPlayerInfo(photoContainer, helper.mFriendUniqueID, helper.mFriendFBID, helper.mFriendGCID);
                        }
                    }
                    else
                    {
                        textElement.SetText(inRestName);
                    }

                    objectElement.AddChild(helperIcon, false);
                    helperIcon.Release();
                }
                // The same fade-in and bounce as the watering icon runs, and only while the helper
                // icon is hidden.
                if((UnityEngine.Object)helperIcon != (UnityEngine.Object)null && !helperIcon.IsVisible())
                {
                    helperIcon.SetIsVisible(true);
                    helperIcon.SetAlpha(0.0f);
                    CFadeAnimation anim = new CFadeAnimation().Init(0.3f, 1f);
                    helperIcon.RemoveAllAnimations();
                    helperIcon.AddAnimation(anim);
                    SCSchemaManager.Instance.LoadGuideAnimationForElement(helperIcon, "guide/attribute_tutorial_bounce", true, null);
                }
            }
        }

        /// <summary>
        /// Hides the helper icon and detaches it. Unknown object IDs or objects without the icon
        /// are ignored.
        /// </summary>
        public void RemoveHelperIcon(uint inObjectId)
        {
            SCGameObject gameObjectFromId = GetGameObjectFromId(inObjectId);
            if(gameObjectFromId != null)
            {
                CRenderElement renderElementRef = gameObjectFromId.GetRenderElementRef();
                CRenderElement crenderElement = renderElementRef.ChildWithTag(SC_HELPER_INDICATOR_TAG, false);
                if((UnityEngine.Object)crenderElement != (UnityEngine.Object)null)
                {
                    crenderElement.SetIsVisible(false);
                    crenderElement.RemoveFromParent();
                }
            }
        }

        /// <summary>
        /// Built only when the object has no help icon yet, with the same placement and z rules as
        /// the watering icon, and faded in only while hidden.
        /// </summary>
        public void AddHelpIcon(uint inObjectId, int inType)
        {
            SCGameObject gameObjectFromId = GetGameObjectFromId(inObjectId);
            if(gameObjectFromId != null)
            {
                SCGameEntity gameEntityRef = gameObjectFromId.GetGameEntityRef();
                SCGameEntityTypes entityType = gameEntityRef.GetEntityType();
                uint entitySubType = gameEntityRef.GetEntitySubType();
                CRenderElement objectElement = gameObjectFromId.GetRenderElementRef();
                CRenderElement helpIcon = objectElement.ChildWithTag(SC_HELP_INDICATOR_TAG);
                if((UnityEngine.Object)helpIcon == (UnityEngine.Object)null)
                {
                    helpIcon = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                    SCSchemaManager.Instance.LoadSceneSchemaForElement(helpIcon, mTilemapScene.renderScene, "terrain/help_callout");
                    helpIcon.SetTag(SC_HELP_INDICATOR_TAG);
                    helpIcon.SetIsVisible(false);
                    helpIcon.SetColor(SCDefaults.SC_CLEAR_COLOR);
                    helpIcon.ClearGraphics();
                    float itemZOrder = 100f;
                    CRenderElement itemElement = objectElement.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
                    if((UnityEngine.Object)itemElement != (UnityEngine.Object)null)
                    {
                        itemZOrder = itemElement.GetZorder();
                    }
                    helpIcon.SetZOrder(itemZOrder + 1f);
                    CRect iconFrame = helpIcon.GetFrame();
                    float objectWidth = objectElement.GetFrame().size.width;
                    float iconWidth = helpIcon.GetFrame().size.width;
                    iconFrame.origin.x = (objectWidth - iconWidth) / 2f;
                    if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == 5U)
                    {
                        iconFrame.origin.y = -30f;
                    }
                    else if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == 4U)
                    {
                        iconFrame.origin.y = -40f;
                    }
                    else
                    {
                        iconFrame.origin.y = -40f;
                    }
                    helpIcon.SetFrame(iconFrame, false);
                    objectElement.AddChild(helpIcon, false);
                    helpIcon.Release();
                }
                if((UnityEngine.Object)helpIcon != (UnityEngine.Object)null && !helpIcon.IsVisible())
                {
                    helpIcon.SetIsVisible(true);
                    helpIcon.SetAlpha(0.0f);
                    CFadeAnimation fadeAnimation = new CFadeAnimation().Init(0.3f, 1f);
                    helpIcon.RemoveAllAnimations();
                    helpIcon.AddAnimation(fadeAnimation);
                    SCSchemaManager.Instance.LoadGuideAnimationForElement(helpIcon, "guide/attribute_tutorial_bounce", true, null);
                }
            }
        }

        /// <summary>
        /// Hides the help icon and detaches it, so a later AddHelpIcon creates a new one. Unknown
        /// object IDs are ignored.
        /// </summary>
        public void RemoveHelpIcon(uint inObjectId)
        {
            SCGameObject gameObjectFromId = GetGameObjectFromId(inObjectId);
            if(gameObjectFromId != null)
            {
                CRenderElement renderElementRef = gameObjectFromId.GetRenderElementRef();
                CRenderElement crenderElement = renderElementRef.ChildWithTag(SC_HELP_INDICATOR_TAG, false);
                if((UnityEngine.Object)crenderElement != (UnityEngine.Object)null)
                {
                    crenderElement.SetIsVisible(false);
                    crenderElement.RemoveFromParent();
                }
            }
        }
    }
}
