using UnityEngine;
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef 
{
    public partial class SCGameObjectManager
    {
        /// <summary>
        /// Places the object at its current position and returns true only when it was placed. A
        /// purchase is recorded only after a successful placement.
        /// </summary>
        public bool PlaceGameObject(
            SCGameObject inGameObject,
            bool inIsPurchased = false)
        {
            bool flag = false;
            if (inGameObject != null)
            {
                bool soundsEnabled = true;
                // Sounds are muted until the scene finishes loading, so placing objects while the
                // saved layout is restored plays no tap sounds.
                if ((UnityEngine.Object)null != (UnityEngine.Object)this.mTilemapScene)
                    soundsEnabled = this.mTilemapScene.IsGameLoadingCompleted();
                SCTiledGameEntity gameEntityRef1 =
                    (SCTiledGameEntity)inGameObject.GetGameEntityRef();
                SCGameEntityTypes entityType1 = gameEntityRef1.GetEntityType();
                uint entitySubType1 = gameEntityRef1.GetEntitySubType();
                if (entityType1 ==
                    SCGameEntityTypes.eSCGameEntityTypeDecorative && (
                    (int)entitySubType1 == 2 ||
                    (int)entitySubType1 == 16 ||
                    (int)entitySubType1 == 27 ||
                    (int)entitySubType1 == 3 ||
                    (int)entitySubType1 == 14 ||
                    (int)entitySubType1 == 25 ||
                    (int)entitySubType1 == 4 ||
                    (int)entitySubType1 == 17 ||
                    (int)entitySubType1 == 28 ||
                    (int)entitySubType1 == 5 ||
                    (int)entitySubType1 == 15 ||
                    (int)entitySubType1 == 26
                    )
                )
                {
                    CRenderElement renderElementRef =
                        inGameObject.GetRenderElementRef();
                    inGameObject.SetObjectDesignState(
                        SCGameObjectDesignStates.eSCGameObjectStateIdle);
                    SCObjectLayerManager.Instance.AttachObjectToLayer(
                        inGameObject);
                    CRenderElement crenderElement =
                        renderElementRef.ChildWithTag(11201);

                    // When the tag-11201 overlay exists, it is hidden, made transparent and
                    // emptied.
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
                    flag = true;
                    if (soundsEnabled)
                    {
                        SCAudioManager.SC_PLAY_SFX(
                            "tap");
                    }
                }
                else if (
									entityType1 == 
									SCGameEntityTypes.eSCGameEntityTypeFarmItems && (
                    (int)entitySubType1 == 2 || 
                    (int)entitySubType1 == 3
                    )
                )
                {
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
                    flag = true;
                }
                else if (
                    this.GetIsEntityIsWallDecorativeOrPillar(
                        gameEntityRef1))
                {
                    // The wall check is stricter than the plain position check. If it fails, the
                    // object stays unplaced and the method returns false, but the tap sound still
                    // plays.
                    if(
                        inGameObject.CanItemBePlacedAtCurrentPosition() &&
                        inGameObject.CanPlaceWallDecorative())
                    {
                        this.mIsSelectedToRearrange = false;
                        inGameObject.PlaceItemAtCurrentPosition();
                        SCObjectLayerManager.Instance.AttachObjectToLayer(
                            inGameObject);
                        flag = true;
                        // A new object that has been placed returns the manager to idle, so the
                        // next selection is treated as a rearrangement.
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
                    this.mIsSelectedToRearrange = false;
                    inGameObject.PlaceItemAtCurrentPosition();
                    this.SetZOrderToCurrentPositionOfObject(
                        inGameObject);
                    SCObjectLayerManager.Instance.AttachObjectToLayer(
                        inGameObject);
                    this.EnableIfAnyObjectsDisable(
                        gameEntityRef1);
                    if(
                        this.mGameObjectManagerState ==
                        SCGameObjectManagerStates.NewObject)
                    {
                        this.SetCurrentGameState(
                            SCGameObjectManagerStates.Idle,
                            SCGameObjectManagerNewObjectType.Rearrange);
                    }
                    // For these table subtypes, if an upgrade is pending, the newly placed table
                    // takes over the old table's reservation, dishes, points, note icon, values,
                    // order and customers before the old table is stored and unregistered.
                    if(
                        entityType1 ==
                        SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                        ((int)entitySubType1 == 1 || (int)entitySubType1 == 34))
                    {
                            if (mUpgradingObject != null)
                            {
                                SCGameObject upgradeTableObject =
									inGameObject;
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
								// Food is shown only when an order actually came over from the old
								// table.
								if(upgradeTableObject.GetTableOrder() != null)
								{
									upgradeTableObject.ShowFoodOnTable(true);
								}
								List<uint> customersInArea =
										this.mUpgradingObject.GetCustomersInArea();
								List<uint> chairsInArea =
										upgradeTableObject.GetSubObjects();
								for(int index1 = 0; index1 < customersInArea.Count; ++index1)
								{
									uint customerId = customersInArea[index1];
									SCCharacterObject customerObject =
											(SCCharacterObject)Instance.GetGameObjectFromId(customerId);
									SCCharacterEntity customer =
											(SCCharacterEntity)customerObject.GetGameEntityRef();
									SCGameObject associatedChair =
											Instance.GetGameObjectFromId(
													customerObject.GetChairID());
									SCGameObject newChair = null;
                                    if(null != associatedChair)
                                    {
										for(
											int index2 = 0;
											index2 < chairsInArea.Count; ++index2)
										{
											SCGameObject chairObject =
													Instance.GetGameObjectFromId(chairsInArea[index2]);
											// Customers are matched to chairs by sub-item index. A
											// customer on the old table's chair at index N moves
											// to the new table's chair at the same index N.
											if(
												associatedChair.GetIndexOfSubItem() ==
												chairObject.GetIndexOfSubItem())
											{
												newChair = chairObject;
												break;
											}
										}
										SCUtilityItem utilityItem =
												(SCUtilityItem)associatedChair.GetGameEntityRef();
										CRenderElement renderElemRef1 =
												associatedChair.GetRenderElementRef();
										CRenderElement crenderElement1 =
												renderElemRef1.ChildWithTag(11202);
										CRenderElement renderElemRef2 =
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
												CRenderElement crenderElement2 =
														crenderElement1.ChildWithTag(
																mTags[index3]);
												if(
													(UnityEngine.Object)null !=
													(UnityEngine.Object)crenderElement2)
												{

													// The tag-11202 child is fetched before
													// RemoveAllChilds so that it survives the clear and
													// can be moved onto the customer's element.
													CRenderElement crenderElement3 =
															crenderElement2.ChildWithTag(
																	 11202);
													crenderElement2.RemoveAllChilds(
															false);
													crenderElement2.SetIsVisible(false);
													crenderElement2.SetColor(
															SCDefaults.SC_CLEAR_COLOR);
													crenderElement2.ClearGraphics();
													if(
														(UnityEngine.Object)null !=
														(UnityEngine.Object)crenderElement3)
													{
														// Reparenting this element onto the customer keeps
														// whatever it shows attached to the customer instead
														// of the old chair, which is about to be removed.
														crenderElement3.SetParentElement(
																renderElemRef2);
													}
												}
											}
										}
										renderElemRef2.SetIsVisible(true);
									}
									SCCharacterEntity characterEntity2 = customer;
									// The customer is respawned as a new object at the same tile
									// and with the same outfit. The old customer object is
									// unregistered at the end of this iteration.
									SCCharacterObject characterObject2 =
											SCCustomerManager.Instance.SpawnCustomer(
													characterEntity2,
													customerObject.GetTilePosition(),
													customerObject.GetOutfitSetID(), 0U);
									if (null != newChair)
									{
										characterObject2.SetChairID(newChair.GetObjectID());
									}
									characterObject2.SetTableID(upgradeTableObject.GetObjectID());
                                    if (characterObject2.GetStateMachine() != null)
                                    {
                                        SCCustomerState gameState =
                                            (SCCustomerState) characterObject2.GetStateMachine().GetCurrentState();
                                        // The new customer's state machine is given the old
                                        // customer's state type and then reloaded, so the customer
                                        // resumes where it was instead of starting over.
                                        gameState.SetCustomerStateType((uint) ((SCCustomerState)
                                            customerObject.GetStateMachine().GetCurrentState())
                                            .GetCustomerStateType());
                                        gameState.LoadSaveState();
                                    }

                                    // Exiting customers are still respawned but are not added to
                                    // the new table's area, so the table does not count them as
                                    // seated.
                                    if (((SCCustomerState)customerObject.GetStateMachine().GetCurrentState())
											.GetCustomerPresentState() != SCCustomerStateTypes.eSCExitting)
									{
										upgradeTableObject.AddCustomerToArea(
												characterObject2.GetObjectID());
									}
									// Releases the local reference only; the spawned customer
									// stays owned by the managers that registered it.
									characterObject2.Release();
									UnregisterGameObject(customerObject);
								}
								// The order moves before the new table is registered and before
								// the old table is unregistered, while both ids are still valid.
								SCOrderManager.Instance.TransferOrderOfTableToTable(
										this.mUpgradingObject.GetObjectID(),
										upgradeTableObject.GetObjectID());
								SCRestaurentManager.Instance.RegisterTable(
										upgradeTableObject.GetObjectID());
								upgradeTableObject.ShowCustomersOnTable();
								// Records the mapping from the old table id to the new one, so
								// later lookups by the old id can be redirected.
								this.mUpgradeIdList.Add(
										this.mUpgradingObject.GetObjectID(),
										upgradeTableObject.GetObjectID());
								// The old table is stored before its customers are removed and
								// before it is unregistered. Clearing the field afterwards makes
								// the next table placement register normally instead of being
								// treated as an upgrade.
								this.StoreGameObject(this.mUpgradingObject);
								this.mUpgradingObject.RemoveCustomers();
								this.UnregisterGameObject(this.mUpgradingObject);
								this.mUpgradingObject = (SCGameObject)null;
							}
							else
							{
								SCRestaurentManager.Instance.RegisterTable(
										inGameObject.GetObjectID());
							}
							if(soundsEnabled)
							{
								SCAudioManager.SC_PLAY_SFX(
									"tap");
							}
					}
                    else if(SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(gameEntityRef1.GetEntityID()))
                    {
                        // Placing a restaurant board clears any board upgrade that is still
                        // pending.
                        RemoveUpgradingRestaurantBoard();
                    }
                    inGameObject.SetObjectDesignState(
                        SCGameObjectDesignStates.eSCGameObjectStateIdle);
                    CRenderElement.UpdateElement(
                        inGameObject.GetRenderElementRef());
                    this.SetZOrderToCurrentPositionOfObject(
                        inGameObject);
                    flag = true;
                }

                // Purchase bookkeeping runs only when placement succeeded. The start time is set
                // so that state timers count from the moment of purchase.
                if (flag && inIsPurchased)
                {
                    inGameObject.SetIsPurchased();
                    inGameObject.SetObjectStateStartTime(
                        SCGameTimeManager.Instance().GetCurrentTime());
                    inGameObject.UpdateToCurrentState();
                    // These farm subtypes also start producing in the backyard and get their yield
                    // calculated as soon as they are bought.
                    if(
                        entityType1 ==
                        SCGameEntityTypes.eSCGameEntityTypeFarmItems &&
                        ((int)entitySubType1 == 2 ||
                        (int)entitySubType1 == 3 ||
                        (int)entitySubType1 == 4 ||
                        (int)entitySubType1 == 5 ))
                    {
                        SCBackYardManager.Instance.StartObject(
										inGameObject);
										SCBackYardManager.Instance.UpdateYield(inGameObject);

                    }
                    List<uint> list =
                        inGameObject.GetSubObjects();
                    // Sub-objects such as chairs are purchased together with their parent. Ids
                    // that no longer resolve are skipped.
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
            return flag;
        }

        /// <summary>
        /// Adds a delivery-box overlay over the object, or updates it, and returns true only when
        /// inDeliveryStatus is set. The overlay is built once and found again by its build tag on
        /// later calls.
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
				CRenderElement crenderElement1 = renderElementRef.ChildWithTag(SC_OBJECT_BUILD_ELE_TAG);
				if (null == crenderElement1)
				{
					CRenderElement hiddenItemElement = renderElementRef.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
					if (null != hiddenItemElement)
					{
						hiddenItemElement.SetIsVisible(false);  //-- turn off the item cause we will be eating him
					}
					crenderElement1 = 
							SCUnityAnimationController.Instance().GetClonedRenderElement(false);
					baseFrame.origin = CGeometry.CPointZero;
					crenderElement1.SetFrame(baseFrame, false);
					crenderElement1.SortingLayer = renderElementRef.SortingLayer;
					crenderElement1.SetColor(SCDefaults.SC_CLEAR_COLOR);
					
					string localPath = "delivery/delivery_2x2_anim";
					// The box size is picked from the entity's footprint, and the later checks
					// override the earlier ones. For example, width 7 gives 3x3, width 9 gives
					// 4x4, and width 6 stays 2x2.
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
					CRenderElement itemElement = null;
					if (null == (itemElement = renderElementRef.ChildWithTag(
						SCDefaults.SC_OBJECT_ITEM_ELE_TAG,
						false)))
					{
						itemElement = renderElementRef;
					}
					
					// An item element with more than one child takes the Spine path. Child 0 is
					// hidden, and child 2 is hidden too when it exists; otherwise child 0 is
					// hidden again.
					if (itemElement.mParGameObject.transform.childCount > 1)
					{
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
						SCSchemaManager.Instance.LoadSpineAnimationForElement(
						crenderElement1,
						Instance.GetTileMapScene().renderScene,
						localPath,
						System.String.Empty, true, 0, null);
						// The loaded Spine schema is expected to place the skeleton at
						// child(0).child(0) of the overlay.
						GameObject idleStateObject = crenderElement1.transform.GetChild(0).GetChild(0).gameObject;
						Spine.Unity.SkeletonAnimation skelAnimation =
							idleStateObject.GetComponent<Spine.Unity.SkeletonAnimation>();
						Spine.SkeletonData skelData = skelAnimation.SkeletonDataAsset.GetSkeletonData(true);
						CRect newBaseFrame = crenderElement1.GetFrame();
						newBaseFrame.origin.x = 0;
						newBaseFrame.origin.y = 0;
						// The overlay frame is resized to the skeleton's own bounds, with its
						// origin at the parent's corner.
						newBaseFrame.size.width = skelData.Width;
						newBaseFrame.size.height = skelData.Height;
						crenderElement1.SetFrame(newBaseFrame, false);
						
						if(inDeliveryStatus)
						{
							// Animations are played only if the skeleton defines them, so a
							// skeleton without "delivered" or "idle" stays on its default pose.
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
						string imagePath =
								 SCGameEntityManager.Instance.GetImagePath(
									tileGameEntity.GetEntityType(),
									(int) tileGameEntity.GetEntitySubType());
						GameObject go1 = SCUnityAnimationController.Instance().GetAnimationObjectWithName(localPath);
						if (null != go1)
						{
							CRenderElement rendRef = go1.GetComponent<CRenderElement>();
							//add the animation to this guy
							rendRef.SortingLayer = crenderElement1.SortingLayer;
							crenderElement1.m_Container = rendRef;
							crenderElement1.SetIsDirty(true);
							rendRef.m_ParentElement = crenderElement1;
							rendRef.mParGONeeded = true;
							rendRef.SetupPivotObject();
							rendRef.UpdateLayerMask(rendRef.gameObject.transform, crenderElement1.gameObject.layer);
							//-- Set the position and scale
							CPoint normalScale = CGeometry.CPointMake(1, 1);
							GameObject parentObjectForDeliveryBox = crenderElement1.gameObject;
							if (rendRef.mParGONeeded == true)
							{
								rendRef.mParGameObject.transform.localPosition = new Vector3(0, 0, 0);
								rendRef.mParGameObject.transform.SetParent(parentObjectForDeliveryBox.transform, false);
								rendRef.mParGameObject.transform.localScale = new Vector3(normalScale.x, normalScale.y, 1);
								go1.transform.localScale = new Vector3(1, -1, -2);
							}
								
							else
							{
								go1.transform.SetParent(parentObjectForDeliveryBox.transform, false);
								go1.transform.localScale = new Vector3(normalScale.x, -normalScale.y, -2);
							}
								
							go1.transform.localPosition = new Vector3(0, 0, 0);
							int childCountReal = go1.transform.childCount;
							//-- make the delivery box in the same sorting layer
							for (int index = 0 ; index < childCountReal; index ++)
							{
								GameObject childObject = go1.transform.GetChild(index).gameObject;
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
											string component =
												CUtilities.LastPathComponent(path);
											// Particle, fly and dust graphics are loaded from the
											// shared particles folder. Every other graphic is
											// loaded from this entity's construction assets.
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
													component;
											}
											else
											{
												path =
													SCDefaults.kSCImagePath + "/particles/" +
													component;
											}
											List<string> newelementParticle = new List<string>();
											newelementParticle.Add(path);
											renderElementChild.m_Graphics = newelementParticle;
										}
									}
									renderElementChild.SortingLayer =
												crenderElement1.SortingLayer;
								}
							}
							CRenderElement rendAnimationRef = 
									go1.GetComponent<CRenderElement>();
							Animator animatorRef = 
									go1.GetComponent<Animator>();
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
								// Jumps straight to the "_delivered_end" state, and the speed set
								// to 0 below holds it there until the animation is restarted.
								int hashIdleEndState = Animator.StringToHash(rendAnimationRef.BaseController.name + "_delivered_end");
								animatorRef.Play(hashIdleEndState, 0, 0);
								
								CAnimatorHelper anHelper = rendAnimationRef.gameObject.GetComponent<CAnimatorHelper>();
								if(null == anHelper)
								{
									anHelper = rendAnimationRef.gameObject.AddComponent<CAnimatorHelper>();
								}

							}
							if (null != rendAnimationRef)
							{
								// This path requires the object to be a SCCookingStationObject,
								// because the cast runs whenever the animation element exists.
								rendAnimationRef.AnimationDidEndSelector =
									((SCCookingStationObject)inGameObject).RemoveDeliveryBoxAnimation;
							}
							

							animatorRef.speed = 0;
							
							CRect frameForChest = crenderElement1.m_Container.GetFrame();
							// The box is centred horizontally over the base and raised by 128. For
							// example, a base width of 256 and a box width of 128 give x = 64.
							frameForChest.origin.x = (baseFrame.size.width - frameForChest.size.width)/2;
							frameForChest.origin.y = 128;
							crenderElement1.SetFrame(frameForChest, false);
							crenderElement1.m_SegAnimPivot = CGeometry.CPointZero;
							crenderElement1.mIsSegAnimPivotSet = true;
						}
					}
					crenderElement1.ClearGraphics();
					crenderElement1.SetTag(SC_OBJECT_BUILD_ELE_TAG);
					crenderElement1.SetIsVisible(true);
					renderElementRef.AddChild(crenderElement1, false);
					CRenderElement.UpdateElement(crenderElement1);
					crenderElement1.BringToFront();
					// AddChild has taken its own reference, so the local one is dropped here.
					crenderElement1.Release();
				}
				if(inDeliveryStatus)
				{
					retVal = true;
					// Spine boxes have a skeleton under child(0).child(0). Animator boxes have no
					// children under the overlay itself and use m_Container instead.
					if(crenderElement1.gameObject.transform.childCount > 0)
					{
						if(crenderElement1.gameObject.transform.GetChild(0).childCount > 0)
						{
							GameObject idleStateObject = crenderElement1.gameObject.transform.GetChild(0).GetChild(0).gameObject;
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
                    else if(crenderElement1.m_Container != null)
                    {
						GameObject doorOpenAnimationObject = crenderElement1.m_Container.gameObject;
						Animator animRef = doorOpenAnimationObject.GetComponent<Animator>();
						if(animRef != null)
						{
							CRenderElement rendControllerRef = 
								doorOpenAnimationObject.GetComponent<CRenderElement>();
							animRef.enabled = true;
							animRef.speed = 0;
							int doorEndState = Animator.StringToHash(rendControllerRef.BaseController.name + "_stop");
							// With speed 0, the animator stays frozen at 1/64 of the "_stop" state
							// instead of playing through it.
							animRef.Play(doorEndState, 0, 0.015625f);
						}
					}
				}
			}
			return retVal;
		}
			
        /// <summary>
        /// Moves the object to a tile without running any placement checks. The frame origin is the
        /// tile's position minus the entity's draw offset.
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
                // Depth grows with x + y, so objects further along both axes draw on top. Tile
                // (3,4) gets z 7.
                inRenderElement.SetZOrder(inTilePos.x + inTilePos.y);
                inGameObject.SetTilePosition(inTilePos);
            }
        }

        /// <summary>
        /// Does not check for a missing object. The caller must pass an id that resolves.
        /// </summary>
        public void AddWateringIcon(uint inObjectId)
        {
            SCGameObject gameObjectFromId = GetGameObjectFromId(inObjectId);
            SCGameEntity gameEntityRef = gameObjectFromId.GetGameEntityRef();
            SCGameEntityTypes entityType = gameEntityRef.GetEntityType();
            uint entitySubType = gameEntityRef.GetEntitySubType();
            CRenderElement renderElementRef1 = gameObjectFromId.GetRenderElementRef();
            CRenderElement renderElementRef2 = renderElementRef1.ChildWithTag(SC_WATERING_INDICATOR_TAG);
            CRenderElement renderElement1 = renderElementRef1.ChildWithTag(SC_HELP_INDICATOR_TAG);
            CRenderElement renderElement2 = renderElementRef1.ChildWithTag(SC_HELPER_INDICATOR_TAG);
            // No watering icon is created while a watering, help or helper callout is already
            // present, so only one callout shows at a time.
            if((UnityEngine.Object)renderElementRef2 == (UnityEngine.Object)null && (UnityEngine.Object)renderElement1 == (UnityEngine.Object)null && (UnityEngine.Object)renderElement2 == (UnityEngine.Object)null)
            {
                renderElementRef2 = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                SCSchemaManager.Instance.LoadSceneSchemaForElement(renderElementRef2, mTilemapScene.renderScene, "terrain/water_collection");
                renderElementRef2.SetTag(SC_WATERING_INDICATOR_TAG);
                renderElementRef2.SetIsVisible(false);
                renderElementRef2.SetColor(SCDefaults.SC_CLEAR_COLOR);
                renderElementRef2.ClearGraphics();
                // When there is no item element, the icon defaults to depth 100. Either way it
                // sits one step above the item.
                float num1 = 100f;
                CRenderElement renderElement3 = renderElementRef1.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
                if((UnityEngine.Object)renderElement3 != (UnityEngine.Object)null)
                {
                    num1 = renderElement3.GetZorder();
                }
                renderElementRef2.SetZOrder(num1 + 1f);
                CRect frame1 = renderElementRef2.GetFrame();
                float width1 = renderElementRef1.GetFrame().size.width;
                float width2 = renderElementRef2.GetFrame().size.width;
                // Centres the icon over the object. A parent width of 200 and an icon width of 80
                // give x = 60.
                frame1.origin.x = (width1 - width2) / 2f;
                if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == 5U)
                {
                    // Farm subtype 5 sits 10 units lower than every other object, which all use
                    // -40.
                    frame1.origin.y = -30f;
                }
                else if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == 4U)
                {
                    frame1.origin.y = -40f;
                }
                else
                {
                    frame1.origin.y = -40f;
                }
                renderElementRef2.SetFrame(frame1, false);
                renderElementRef1.AddChild(renderElementRef2, false);
                renderElementRef2.Release();
            }
            // The fade and bounce run only when the icon goes from hidden to visible, so repeated
            // calls do not restart them.
            if((UnityEngine.Object)renderElementRef2 != (UnityEngine.Object)null && !renderElementRef2.IsVisible())
            {
                renderElementRef2.SetIsVisible(true);
                renderElementRef2.SetAlpha(0.0f);
                CFadeAnimation CFadeAnimation = new CFadeAnimation().Init(0.3f, 1f);
                renderElementRef2.RemoveAllAnimations();
                renderElementRef2.AddAnimation(CFadeAnimation);
                SCSchemaManager.Instance.LoadGuideAnimationForElement(renderElementRef2, "guide/attribute_tutorial_bounce", true, null);
            }
        }

        /// <summary>
        /// Hides the icon and detaches it. A missing object or icon does nothing.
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
        /// Adds the helper callout at most once per object. The callout shows the helper's short
        /// name and photo, or inRestName when the helper is unknown.
        /// </summary>
        public void AddHelperIcon(uint inObjectId, string inHelperId, string inRestName)
        {
            SCGameObject gameObjectFromId = GetGameObjectFromId(inObjectId);
            if(gameObjectFromId != null)
            {
                SCGameEntity gameEntityRef = gameObjectFromId.GetGameEntityRef();
                SCGameEntityTypes entityType = gameEntityRef.GetEntityType();
                uint entitySubType = gameEntityRef.GetEntitySubType();
                CRenderElement renderElementRef1 = gameObjectFromId.GetRenderElementRef();
                CRenderElement renderElement2 = renderElementRef1.ChildWithTag(SC_HELPER_INDICATOR_TAG, false);
                if((UnityEngine.Object)renderElement2 == (UnityEngine.Object)null)
                {
                    renderElement2 = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                    SCSchemaManager.Instance.LoadSceneSchemaForElement(renderElement2, mTilemapScene.renderScene, "terrain/helper_detail_callout");
                    renderElement2.SetTag(SC_HELPER_INDICATOR_TAG);
                    renderElement2.SetIsVisible(false);
                    renderElement2.SetColor(SCDefaults.SC_CLEAR_COLOR);
                    renderElement2.ClearGraphics();
                    float num1 = 100f;
                    CRenderElement renderElement = renderElementRef1.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
                    if((UnityEngine.Object)renderElement != (UnityEngine.Object)null)
                    {
                        num1 = renderElement.GetZorder();
                    }
                    renderElement2.SetZOrder(num1 + 1f);

                    CPoint original_scale = renderElementRef1.GetScaleValue();
                    CPoint new_scale = CGeometry.CPointMake(1, 1);
                    // Only the sign of the parent's scale is copied, with magnitude 1. This keeps
                    // the callout mirrored the same way as the object without inheriting its size.
                    new_scale.x = (original_scale.x > 0) ? 1 : -1;
                    new_scale.y = (original_scale.y > 0) ? 1 : -1;
                    renderElement2.m_Container.SetScaleValue(new_scale);

                    CRect frame1 = renderElement2.GetFrame();
                    float width1 = renderElementRef1.GetFrame().size.width;
                    float width2 = renderElement2.GetFrame().size.width;
                    frame1.origin.x = (width1 - width2) / 2f;
                    if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == 5U)
                    {
                        frame1.origin.y = -30f;
                    }
                    else if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == 4U)
                    {
                        frame1.origin.y = -40f;
                    }
                    else
                    {
                        frame1.origin.y = -40f;
                    }
                    renderElement2.SetFrame(frame1, false);

                    // set rest name
                    CTextImageElement textElement = renderElement2.ChildWithTag<CTextImageElement>(11500, true);
                    SCTextConfigManager.Instance().ApplyConfigToTextElement(textElement, "help_callout_name");
                    textElement.SetShouldDisplayAsTexImage(true);

                    CRenderElement photoContainer = renderElement2.ChildWithTag<CRenderElement>(9500, true);

                    // An unknown helper id falls back to the restaurant name and loads no photo.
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

                    renderElementRef1.AddChild(renderElement2, false);
                    renderElement2.Release();
                }
                if((UnityEngine.Object)renderElement2 != (UnityEngine.Object)null && !renderElement2.IsVisible())
                {
                    renderElement2.SetIsVisible(true);
                    renderElement2.SetAlpha(0.0f);
                    CFadeAnimation anim = new CFadeAnimation().Init(0.3f, 1f);
                    renderElement2.RemoveAllAnimations();
                    renderElement2.AddAnimation(anim);
                    SCSchemaManager.Instance.LoadGuideAnimationForElement(renderElement2, "guide/attribute_tutorial_bounce", true, null);
                }
            }
        }

        /// <summary>
        /// Hides the helper callout and detaches it. A missing object or callout does nothing.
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
        /// Adds the help callout at most once per object. inType is not read here.
        /// </summary>
        public void AddHelpIcon(uint inObjectId, int inType)
        {
            SCGameObject gameObjectFromId = GetGameObjectFromId(inObjectId);
            if(gameObjectFromId != null)
            {
                SCGameEntity gameEntityRef = gameObjectFromId.GetGameEntityRef();
                SCGameEntityTypes entityType = gameEntityRef.GetEntityType();
                uint entitySubType = gameEntityRef.GetEntitySubType();
                CRenderElement renderElementRef1 = gameObjectFromId.GetRenderElementRef();
                CRenderElement renderElement1 = renderElementRef1.ChildWithTag(SC_HELP_INDICATOR_TAG);
                if((UnityEngine.Object)renderElement1 == (UnityEngine.Object)null)
                {
                    renderElement1 = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                    SCSchemaManager.Instance.LoadSceneSchemaForElement(renderElement1, mTilemapScene.renderScene, "terrain/help_callout");
                    renderElement1.SetTag(SC_HELP_INDICATOR_TAG);
                    renderElement1.SetIsVisible(false);
                    renderElement1.SetColor(SCDefaults.SC_CLEAR_COLOR);
                    renderElement1.ClearGraphics();
                    float num1 = 100f;
                    CRenderElement renderElement2 = renderElementRef1.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
                    if((UnityEngine.Object)renderElement2 != (UnityEngine.Object)null)
                    {
                        num1 = renderElement2.GetZorder();
                    }
                    renderElement1.SetZOrder(num1 + 1f);
                    CRect frame1 = renderElement1.GetFrame();
                    float width1 = renderElementRef1.GetFrame().size.width;
                    float width2 = renderElement1.GetFrame().size.width;
                    frame1.origin.x = (width1 - width2) / 2f;
                    if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == 5U)
                    {
                        frame1.origin.y = -30f;
                    }
                    else if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && entitySubType == 4U)
                    {
                        frame1.origin.y = -40f;
                    }
                    else
                    {
                        frame1.origin.y = -40f;
                    }
                    renderElement1.SetFrame(frame1, false);
                    renderElementRef1.AddChild(renderElement1, false);
                    renderElement1.Release();
                }
                // The fade-in and bounce start only when the callout is currently hidden.
                if((UnityEngine.Object)renderElement1 != (UnityEngine.Object)null && !renderElement1.IsVisible())
                {
                    renderElement1.SetIsVisible(true);
                    renderElement1.SetAlpha(0.0f);
                    CFadeAnimation CFadeAnimation = new CFadeAnimation().Init(0.3f, 1f);
                    renderElement1.RemoveAllAnimations();
                    renderElement1.AddAnimation(CFadeAnimation);
                    SCSchemaManager.Instance.LoadGuideAnimationForElement(renderElement1, "guide/attribute_tutorial_bounce", true, null);
                }
            }
        }

        /// <summary>
        /// Hides the help callout and detaches it. A missing object or callout does nothing.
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
