/*
 * Keeps unregistered game objects in a pool for reuse, so they do not have to be rebuilt. Each
 * call to UpdateGameObjects first works through the pending unregister IDs. It takes each object
 * out of the lookup map and both lists, then passes it to StoreGameObjectInBackupMap. After that
 * it updates the objects that remain. Storing an object either releases it, or hides its render
 * element, parks it under mStoredGameObjectElements, strips per-use children and files it in
 * mStoredGameObjectTypeIDMap by entity type and then entity ID. GetGameObjectStoreMap takes the
 * oldest object for a type and ID pair and undoes the parking steps.
 */
using UnityEngine;
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	public partial class SCGameObjectManager
	{
		/// <summary>
		/// An object that is null, or whose entity is null, is neither released nor stored. Every
		/// other object ends up either released or added to exactly one pool list.
		/// </summary>
		private void StoreGameObjectInBackupMap(SCGameObject inObject)
		{
			if(inObject != null)
			{
				SCGameEntity itemEntity = inObject.GetGameEntityRef();

				if(itemEntity != null)
				{
					uint gameType = (uint) itemEntity.GetEntityType();
					uint	gameSubType = (uint) itemEntity.GetEntitySubType();
					uint	entityId = itemEntity.GetEntityID();

					// Objects of these four entity types are always released and never pooled,
					// whatever their subtype.
					if(	gameType == (uint) SCGameEntityTypes.eSCActionKitchenObject ||
						gameType == (uint) SCGameEntityTypes.eSCUIShaderObject ||
						gameType == (uint) SCGameEntityTypes.eSCGameTransformObject ||
						gameType == (uint) SCGameEntityTypes.eSCReplaceableObject )
					{
						inObject.Release();
					}
					else
					{
						// Scenery, plain object and action-spot subtypes listed below are released
						// instead of pooled. Each later check is skipped once one has already
						// matched.
						bool releaseObject = false;

						if(gameType == (uint) SCGameEntityTypes.eSCSceneryObject)
						{	
							if(	gameSubType == (uint) SCGameSceneryObjectSubTypes.eGameSObjectGreybox ||
								gameSubType == (uint) SCGameSceneryObjectSubTypes.eGameSObjectCookery ||
								gameSubType == (uint) SCGameSceneryObjectSubTypes.eGameSObjectDiner ||
								gameSubType == (uint) SCGameSceneryObjectSubTypes.eGameSObjectRoom ||
								gameSubType == (uint) SCGameSceneryObjectSubTypes.eGameSObjectCustomer ||
								gameSubType == (uint) SCGameSceneryObjectSubTypes.eGameSObjectPCookery ||
								gameSubType == (uint) SCGameSceneryObjectSubTypes.eGameSObjectPDiner ||
								gameSubType == (uint) SCGameSceneryObjectSubTypes.eGameSObjectPRoom)
							{
								releaseObject = true;
							}
						}

						if(releaseObject == false && gameType == (uint) SCGameEntityTypes.eSCObject)
						{	
							if(	gameSubType == (uint) SCGameObjectSubTypes.eSCOObjectPulseText ||
								gameSubType == (uint) SCGameObjectSubTypes.eSCOObjectCharacter ||
								gameSubType == (uint) SCGameObjectSubTypes.eSCOObjectDiner ||
								gameSubType == (uint) SCGameObjectSubTypes.eSCOObjectRoom ||
								gameSubType == (uint) SCGameObjectSubTypes.eSCOObjectPlaceholder ||
								gameSubType == (uint) SCGameObjectSubTypes.eSCObjectAnimatedProp)
							{
								releaseObject = true;
							}
						}

						if(releaseObject == false && gameType == (uint) SCGameEntityTypes.eSCActionSpotObject)
						{
							if(gameSubType == (uint) SCActionSpotObjectSubTypes.eSCActionSpotOrderSlider ||
								gameSubType == (uint) SCActionSpotObjectSubTypes.eSCActionSpotTrashCan)
							{
								releaseObject = true;
							}
						}

						// Any SCReplaceableObject instance is also released here, even when its
						// entity type would otherwise allow pooling.
						if(releaseObject == true || inObject as SCReplaceableObject != null)
						{
							inObject.Release();
						}
						else
						{
							// Only the appliance branch below can clear this flag. When it is
							// false, the object is released at the end instead of being added to
							// its pool list.
							bool objectInStore	= true;
							// The type and ID buckets are created before the appliance check. A
							// released appliance can therefore leave an empty list behind, and
							// GetGameObjectStoreMap treats an empty list as a miss.
							if(mStoredGameObjectTypeIDMap.ContainsKey(gameType) == false)
							{
								mStoredGameObjectTypeIDMap.Add(gameType, new Dictionary<uint, List<SCGameObject>>());
							}

							if(mStoredGameObjectTypeIDMap[gameType].ContainsKey(entityId) == false)
							{
								mStoredGameObjectTypeIDMap[gameType].Add(entityId, new List<SCGameObject>());
							}

							CRenderElement backRender = inObject.GetRenderElementRef();

							// Retain is called before RemoveFromParent so the element stays held
							// while it is detached. The pooled object keeps that reference while
							// it is parked.
							backRender.Retain();
							backRender.RemoveFromParent();

							backRender.SetIsVisible(false);
							backRender.SetParentElement(null);
							// The element is parked at half scale. GetGameObjectStoreMap sets it
							// back to 1.0, and the Unity localScale is reset to one on both paths.
							backRender.SetScaleValue(CGeometry.CPointMake(0.5f, 0.5f));

							// When ParGONeeded is true, the wrapping parent GameObject is the one
							// reparented. Otherwise the element's own transform is moved. Passing
							// false keeps the local transform values under the new parent.
							if(backRender.ParGONeeded == true)
							{
								backRender.mParGameObject.transform.SetParent(mStoredGameObjectElements.transform, false);
								backRender.mParGameObject.transform.localScale = Vector3.one;
							}
							else
							{
								backRender.transform.SetParent(mStoredGameObjectElements.transform, false);
								backRender.transform.localScale = Vector3.one;
							}

							backRender.ClearSprite();

							// Children 0 and 2 of the parent GameObject are hidden only when they
							// exist. GetGameObjectStoreMap reactivates the same indices under the
							// same childCount checks, and child 1 is left untouched.
							if(backRender.mParGameObject != null && backRender.mParGameObject.transform.childCount > 1)
							{
								backRender.mParGameObject.transform.GetChild(0).gameObject.SetActive(false);																
							}

							if(backRender.mParGameObject != null && backRender.mParGameObject.transform.childCount > 2)
							{
								backRender.mParGameObject.transform.GetChild(2).gameObject.SetActive(false);																
							}

							// This plate check compares utility-item subtype values under the
							// eSCObject type. For a plate, the item at each tagged place is
							// detached, emptied, hidden and released, and the place is cleared and
							// hidden, so a reused plate comes back empty.
							if(	gameType == (uint) SCGameEntityTypes.eSCObject &&
								(gameSubType == (uint) SCGameUtilityItemSubTypes.eSCUtilityPlate ||
								 gameSubType == (uint) SCGameUtilityItemSubTypes.eSCUtilityPlate_POS))
							{
								SCUtilityItem plateEntity = itemEntity as SCUtilityItem;

								if(plateEntity != null)
								{
									CRenderElement parRender = inObject.GetRenderElementRef();

									if(parRender != null)
									{
										CRenderElement item = parRender.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);

										if(item != null)
										{
											List<SCAnimationPlaceInfo> placeInfos = plateEntity.GetAnimationPlaceInfos();

											for(int index = 0; index < placeInfos.Count; index ++)
											{
												SCAnimationPlaceInfo animInfo = placeInfos[index];

												if(animInfo != null)
												{
													List<int> tags = animInfo.mTags;

													for(int subIndex = 0; subIndex < tags.Count; subIndex ++)
													{															
														CRenderElement placeRender = item.ChildWithTag(tags[subIndex]);

														if(placeRender != null)
														{
															CRenderElement itemRender = placeRender.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);

															if(itemRender != null)
															{
																itemRender.RemoveFromParent();
																itemRender.RemoveAllChilds();
																itemRender.SetIsVisible(false);

																placeRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
																placeRender.ClearGraphics();
																placeRender.SetIsVisible(false);
																itemRender.Release();																
															}
														}
													}
												}
											}
										}
									}
								}
							}
							else if(gameType == (uint) SCGameEntityTypes.eSCGameEntityTypeAppliance)
							{
								CRenderElement parRender = inObject.GetRenderElementRef();
								SCCookingStationObject cookingStation = inObject as SCCookingStationObject;

								if(cookingStation != null)
								{
									// An appliance in the zero state, or one whose delivery has
									// started or finished, is not pooled and is released at the
									// end. Any other appliance stops cooking and has its recipe
									// icons removed.
									if( cookingStation.GetObjectState() == SCGameObjectStates.eSCGameObjectStateZero ||
										cookingStation.ApplianceDeliverState == SCApplianceDeliveryStates.eSCApplianceDeliveryDelivered ||
										cookingStation.ApplianceDeliverState == SCApplianceDeliveryStates.eSCApplianceDeliveryStarted)
									{
										objectInStore	= false;
									}
									else
									{
										cookingStation.StopCooking();
										CRenderElement cookingRender = null;

										// The item child is used as the cooking render when it has
										// one. Otherwise the appliance's own render element is
										// used.
										if((cookingRender = backRender.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null)
										{
											cookingRender = backRender;
										}

										// The foreground is the first child of child 0. The
										// background, the first child of child 2, is only looked
										// up when at least three children exist.
										if(cookingRender.mParGameObject.transform.childCount > 1)
										{
											GameObject foreGameObject = cookingRender.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
											GameObject bckGameObject = null;

											if(cookingRender.mParGameObject.transform.childCount > 2)
											{
												bckGameObject = cookingRender.mParGameObject.transform.GetChild(2).GetChild(0).gameObject;
											}

											// The D2 format gives the names recipe_location_01
											// through recipe_location_04. DestroyImmediate removes
											// each icon at once, so a later Find on the same
											// object no longer sees it.
											for(int index = 1; index <= 4; index ++)
											{
												Transform foreRecipeIcon = foreGameObject.transform.Find(string.Format("recipe_location_{0:D2}", index));

												if(foreRecipeIcon != null)
												{
													foreRecipeIcon.gameObject.SetActive(false);
													GameObject.DestroyImmediate(foreRecipeIcon.gameObject);
												}

												if(bckGameObject != null)
												{
													foreRecipeIcon = bckGameObject.transform.Find(string.Format("recipe_location_{0:D2}", index));

													if(foreRecipeIcon != null)
													{
														foreRecipeIcon.gameObject.SetActive(false);
														GameObject.DestroyImmediate(foreRecipeIcon.gameObject);
													}
												}													
											}
										}
									}

									// The associated chef's render, found by using the chef's
									// object ID as a tag, is detached whether the appliance is
									// pooled or released.
									SCCharacterObject chefObj = cookingStation.GetAssociatedChef();

									if(chefObj != null)
									{
										if(parRender != null)
										{
											CRenderElement chefRender = parRender.ChildWithTag(chefObj.GetObjectID());

											if(chefRender != null)
											{
												chefRender.RemoveFromParent();
											}
										}
									}
								}
							}
							else if(gameType == (uint) SCGameEntityTypes.eSCUtilityObject)
							{
								// For utility items that use the detail schema, each "actor"
								// output container loses its food item, found with the second
								// ChildWithTag argument set to true. That item is detached,
								// emptied and released, and the container is cleared and hidden.
								SCUtilityItem plateEntity = itemEntity as SCUtilityItem;
								CRenderElement parRender = inObject.GetRenderElementRef();

								if(parRender != null && plateEntity != null && plateEntity.UsesDetailSchema() == true)
								{	
									Dictionary<string, List<int>> outputEntities = plateEntity.GetOutputPlaces();
									if(outputEntities.ContainsKey("actor"))
									{
										List<int> entityContainers = outputEntities["actor"];

										for(int index = 0; index < entityContainers.Count; index ++)
										{										
											CRenderElement foreRender = parRender.ChildWithTag(entityContainers[index]);

											if(null != foreRender)
											{
												CRenderElement foodRender = foreRender.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG, true);

												if(foodRender != null)
												{
													foodRender.RemoveFromParent();
													foodRender.RemoveAllChilds();
													foodRender.SetIsVisible(false);

													foreRender.SetColor(SCDefaults.SC_CLEAR_COLOR);
													foreRender.ClearGraphics();
													foreRender.SetIsVisible(false);

													foodRender.Release();
												}
											}
										}
									}
								}
							}
							else if(gameType == (uint) SCGameEntityTypes.eSCActionSpotObject)
							{
								// For place-decor spots, the first child of the item element is
								// destroyed, but only when that element has more than one child.
								if(gameSubType == (uint) SCActionSpotObjectSubTypes.eSCActionSpotPlaceDecor)
								{
									CRenderElement decorRender = backRender.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);

									if(decorRender != null && decorRender.transform.childCount > 1)
									{
										GameObject decorGameObject =	decorRender.transform.GetChild(0).gameObject;
										GameObject.DestroyImmediate(decorGameObject);
									}
								}
							}

							// New objects are appended to the end of the list while
							// GetGameObjectStoreMap takes index 0, so objects with the same type
							// and ID are reused oldest first.
							if(objectInStore == true)
							{
								mStoredGameObjectTypeIDMap[gameType][entityId].Add(inObject);
							}
							else
							{
								inObject.Release();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the ID is 0, when the type or ID has no bucket, or when the bucket is
		/// empty. Otherwise it removes and returns the first stored object. It does not add that
		/// object back to any of the registered object collections.
		/// </summary>
		public SCGameObject GetGameObjectStoreMap(SCGameEntityTypes inEntityType, uint inEntityId)
		{
			SCGameObject gameObject = null;
			if(inEntityId > 0 && mStoredGameObjectTypeIDMap.ContainsKey((uint) inEntityType) == true && mStoredGameObjectTypeIDMap[(uint) inEntityType].ContainsKey(inEntityId) == true)
			{
				List<SCGameObject> objectList = mStoredGameObjectTypeIDMap[(uint) inEntityType][inEntityId];
				if(objectList != null && objectList.Count > 0)
				{
					gameObject = objectList[0];
					// Because gameObject is objectList[0], Remove drops the entry at index 0.
					objectList.Remove(gameObject);

					CRenderElement gameRender = gameObject.GetRenderElementRef();

					gameRender.SetIsVisible(true);
					gameRender.SetScaleValue(CGeometry.CPointMake(1.0f, 1.0f));

					if(gameRender.ParGONeeded == true)
					{
						// Reparenting to null moves the object to the scene root, so the caller
						// has to attach it where it is needed.
						gameRender.mParGameObject.transform.SetParent(null);
						gameRender.mParGameObject.transform.localScale = Vector3.one;
					}
					else
					{
						gameRender.transform.SetParent(null);
						gameRender.transform.localScale = Vector3.one;
					}

					if(gameRender.mParGameObject != null && gameRender.mParGameObject.transform.childCount > 1)
					{
						gameRender.mParGameObject.transform.GetChild(0).gameObject.SetActive(true);																
					}

					if(gameRender.mParGameObject != null && gameRender.mParGameObject.transform.childCount > 2)
					{
						gameRender.mParGameObject.transform.GetChild(2).gameObject.SetActive(true);																
					}
				}
			}

			return gameObject;
		}

		/// <summary>
		/// Unregistrations are handled before updates, so an object unregistered earlier is not
		/// updated in the same call. inVal is passed unchanged to each remaining object's Update.
		/// </summary>
		public void UpdateGameObjects(float inVal)
		{
			// An ID whose object is no longer in mGameObjectsMap is skipped. If the same ID is
			// listed twice, the first occurrence stores the object and removes it from the map, so
			// the second does nothing. The list is cleared only after every ID is handled.
			int count = mUnregisteredGameObjects.Count;				
			for(int index = 0; index < count; index ++)
			{
				uint objectId = mUnregisteredGameObjects[index];

				if(mGameObjectsMap.ContainsKey(objectId) == true)
				{
					SCGameObject gameObject = mGameObjectsMap[objectId];

					mGameObjectsList.Remove(gameObject);
					mGameObjectsUpdateList.Remove(gameObject);

					StoreGameObjectInBackupMap(gameObject);

					mGameObjectsMap.Remove(objectId);					
				}
			}
			mUnregisteredGameObjects.Clear();
			// The count is taken before the loop, so entries added to the end of the update list
			// during these updates are not updated until the next call.
			count = mGameObjectsUpdateList.Count;
			for(int index = 0; index < count; index ++)
			{
				mGameObjectsUpdateList[index].Update(inVal);
			}
		}
	}
}
