/*
 * Drives the call booth's telephone animation from the kitchen order state and the delivery-offer
 * state, and sends delivery-guy movement requests through the message dispatcher. PauseScreen
 * saves user state when the game has finished loading. AddObjectToTileMap enters placement for a
 * newly added entity: it first calls ChangeTMModeForAddNew, which picks a tile-map mode from the
 * entity type and subtype and switches the game state to redesign. It then records the placeable
 * type and id and pans the camera to the matching area, or hands walls and floors to their
 * managers for replacement. CanDuplicateAndAddObjectOfEntity decides whether an entity may be
 * placed again, and GetScreenPoint maps a scene point to UI coordinates.
 */
#region -- Using ---------------------------------------------------------------
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Neuron;
using StarChef;
#endregion

namespace StarChef
{
	public partial class SCTileMapScene: MonoBehaviour
	{
		#region -- Callbooth / Offer over /NOT UI ------------------------
		/// <summary>
		/// Updates the animation on the booth object (entity 10095). It does nothing until tutorial
		/// step 143 is complete. A child element tagged 1011 is created on the first call and
		/// reused on later calls, and its Spine state is chosen from the training check, the
		/// kitchen state and whether a delivery offer is active.
		/// </summary>
		public void UpdateCallBooth(bool isOfferOver = false)
		{
			int kitchenState = SCUserDetailsManager.Instance.GetOrderNowState();
			SCGameObject booth = null;
			// Only the first object of the entity is used. With no such object, booth stays null
			// and the method returns without changing anything.
			var listGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10095);
			if(listGameObjects.Count>0)
			{
				booth = listGameObjects[0];
			}
			if (booth != null &&  SCTutorialManager.Instance().IsTutorialStepCompleted(143))
			{
				CRenderElement boothEle = booth.GetRenderElementRef();
				if(boothEle != null) 
				{
					SCTileMapScene scene = SCUserInterfaceManager.Instance().GetGameScene();
					CRenderElement animEle = boothEle.ChildWithTag(1011);
					// The tag lookup makes repeated calls idempotent: the animation child is built
					// once and afterwards only has its animation state replaced.
					if(animEle == null)
					{
						// The child copies the booth's size, but its origin is reset to zero so it
						// sits at the booth's own origin rather than being offset a second time.
						CRect animEleFrame = boothEle.GetFrame();
						animEleFrame.origin = CGeometry.CPointZero; 
						animEle = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
						animEle.SetFrame(animEleFrame, false);
						animEle.SetTag(1011);
						boothEle.AddChild(animEle);
						// Release comes only after AddChild. Later calls reach this element again
						// through tag 1011, not through this local variable.
						animEle.Release();
					}
					SCUserOrderDeliveryOfferInfo orderDeliveryOfferInfo = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();
					// The training check takes priority over the kitchen state, so while character
					// 6022 is training the phone shows "off" whatever the order or offer state.
					if(SCAcademyManager.Instance().IsTraningCharacterWithEntityId(6022))
					{
						SCSchemaManager.Instance.LoadSpineAnimationForElement(animEle, scene.renderScene, "terrain/telephone_anim", "off", true);
					}
					else if(kitchenState == 0 || kitchenState == 1)
					{
						// Kitchen states 0 and 1 select the "on" variants. For example,
						// kitchenState 1 with an active offer plays "offer_on", while kitchenState
						// 2 with an active offer falls to the else branch and plays "offer_off".
						if(orderDeliveryOfferInfo.IsOfferActive())
						{
							SCSchemaManager.Instance.LoadSpineAnimationForElement(animEle, scene.renderScene, "terrain/telephone_anim", "offer_on", true);
						}
						else
						{
							SCSchemaManager.Instance.LoadSpineAnimationForElement(animEle, scene.renderScene, "terrain/telephone_anim", "on", true);
						}
					}
					else
					{
						if(orderDeliveryOfferInfo.IsOfferActive())
						{
							SCSchemaManager.Instance.LoadSpineAnimationForElement(animEle, scene.renderScene, "terrain/telephone_anim", "offer_off", true);
						}
						else
						{
							SCSchemaManager.Instance.LoadSpineAnimationForElement(animEle, scene.renderScene, "terrain/telephone_anim", "off", true);
						}
					}
					// The booth's own graphics are cleared and its colour set to the clear colour,
					// so only the child animation is drawn.
					boothEle.ClearGraphics();
					boothEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
				}
			}
		}
		/// <summary>
		/// Attaches an offer label to the Spine object under animEle when its skeleton has an
		/// "offer_off" slot. A holder element is added under animEle's first child, with a text
		/// element inside it that shows the localized "OFF" key in upper case while an offer is
		/// active and is hidden otherwise.
		/// </summary>
		public void DisplayOrderDeliveryOfferText(CRenderElement animEle, bool isOfferOver)
		{
			if(animEle != null)
			{
				CTextImageElement offerTextEle = null;
				int kitchenState = SCUserDetailsManager.Instance.GetOrderNowState();
				SCUserOrderDeliveryOfferInfo orderDeliveryOfferInfo = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();

				// animEle's transform must have at least one child, and that child must have a
				// child of its own. Unity's GetChild throws when the index is out of range, so the
				// null check below does not guard this.
				GameObject subEle = animEle.transform.GetChild(0).GetChild(0).gameObject;
				if(subEle != null)
				{
					SkeletonAnimation skeletonAnim = subEle.GetComponent<SkeletonAnimation>();
					SkeletonData skeleData = skeletonAnim.SkeletonDataAsset.GetSkeletonData(true);
					// In the Spine runtime, FindSlot returns null for an unknown slot name, and in
					// that case no label is attached.
					Slot slot = skeletonAnim.skeleton.FindSlot("offer_off");
					CRenderElement orderEle = new GameObject().AddComponent<CRenderElement>();
					if(slot != null)
					{
						GameObject parentSubBone = new GameObject(slot.Data.Name, typeof(SpriteRenderer));
						parentSubBone.transform.SetParent(subEle.transform);

						if(orderEle != null)
						{
							// Passing false to SetParent keeps the element's local transform
							// values, so the frame and anchor set next are relative to animEle's
							// first child.
							orderEle.transform.SetParent(animEle.transform.GetChild(0).transform,false);
							orderEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
							orderEle.SortingLayer = orderEle.SortingLayer;
							orderEle.SetFrame(CGeometry.CRectMake(0, 0, 84, 22), false);
							// The anchor x of -42 is minus half of the 84-unit frame width set
							// above.
							orderEle.SetAnchorPoint(CGeometry.CPointMake(-42, -37));
							orderEle.SetIsVisible(true);

							offerTextEle = new GameObject().AddComponent<CTextImageElement>();
							if( offerTextEle != null)
							{
								orderEle.AddChild(offerTextEle.renderElement);
								// The text is scaled by the same constant on both axes, so its
								// aspect ratio is preserved.
								offerTextEle.renderElement.SetScaleValue(CGeometry.CPointMake(SCTileMapScene.kMaxZoomValueIPhone, SCTileMapScene.kMaxZoomValueIPhone));
								offerTextEle.SetShouldDisplayAsTexImage(false);
								offerTextEle.renderElement.SetFrame(CGeometry.CRectMake(-16, -32, 84, 22), false);	
								// The "name_board_txt" config is applied before the text is set,
								// so the offer text uses that styling.
								SCTextConfigManager.Instance().ApplyConfigToTextElement(offerTextEle, "name_board_txt");
								
								// The label text depends only on whether the offer is active. The
								// kitchen state read above does not change it.
								if(orderDeliveryOfferInfo.IsOfferActive())
								{
									if(offerTextEle != null)
									{
										offerTextEle.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OFF",string.Empty).ToUpper());
									}
								}
								else
								{
									if(offerTextEle != null)
									{
										offerTextEle.gameObject.SetIsVisible(false);
									}
								}
								// Rotation and visibility are set after the text content, on the
								// render element rather than on the game object.
								offerTextEle.renderElement.SetRotationAngle(26.49899f);
								offerTextEle.renderElement.SetIsVisible(true);
								offerTextEle.renderElement.Release();
							}
						}
					}
				} 
			}
		}

		/// <summary>
		/// All four movement methods follow one pattern: look up the delivery guy's id, put the
		/// target tile under "TileToMove", and dispatch a message to that id. The two booth trips
		/// use the destination position, and the collect and rest trips use the source position.
		/// </summary>
		public void MoveDeliveryGuyToBoothAfterBreak()
		{
			uint deliveryGuy = SCDeliveryGuyManager.Instance.GetDeliveryGuy();
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("TileToMove", SCDefaults.SC_DELIVERY_GUY_DEST_POSITION);
			// This sends the same tile as MoveDeliveryGuyToBoothForDelivery. Only the message id
			// tells the receiver which trip this is.
			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageDeliveryGuyMoveToBoothAfterBreak, 0, deliveryGuy, 0, data, false);
		}
		public void MoveDeliveryGuyToCollectItem()
		{
			uint deliveryGuy = SCDeliveryGuyManager.Instance.GetDeliveryGuy();
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("TileToMove", SCDefaults.SC_DELIVERY_GUY_SOURCE_POSITION);
			// Shares the source tile with MoveDeliveryGuyToTakeRest; the message id distinguishes
			// a collect trip from a rest trip.
			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageDeliveryGuyMoveToCollectLocation, 0, deliveryGuy, 0, data, false);
		}
		public void MoveDeliveryGuyToBoothForDelivery()
		{
			uint deliveryGuy = SCDeliveryGuyManager.Instance.GetDeliveryGuy();
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("TileToMove", SCDefaults.SC_DELIVERY_GUY_DEST_POSITION);
			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageDeliveryGuyMoveToBoothForDelivery, 0, deliveryGuy, 0, data, false);
		}
		public void MoveDeliveryGuyToTakeRest()
		{
			uint deliveryGuy = SCDeliveryGuyManager.Instance.GetDeliveryGuy();
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("TileToMove", SCDefaults.SC_DELIVERY_GUY_SOURCE_POSITION);
			SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageDeliveryGuyMoveToBreakLocation, 0, deliveryGuy, 0, data, false);
		}
		#endregion

		#region -- Save while going to Pause /Resume / Clean --
		/// <summary>
		/// Saving happens only when loading has completed. The steps run in order: end redesign
		/// mode, close UI, finish pending backyard tasks, then save user state.
		/// </summary>
		public void PauseScreen()
		{
			if (mIsGameLoadingCompleted)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().EndRedesignMode();
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().CloseRequiredUI();
				// Pending backyard tasks are completed before SaveUserStateForPlayer is called,
				// not after it.
				SCBackYardManager.Instance.CompletePendingTasksForSave();
				SCUserStateManager.Instance.SaveUserStateForPlayer(true);
			}
			// The flag is cleared on every call. A second pause before loading completes again
			// skips the save entirely.
			mIsGameLoadingCompleted = false;
		}
		public void ResumeScreen()
		{
		}
		
		public void LoadAssetsForObjects()
		{
			if(mIsAnimating == false && mZoomDirection != SCSCeneZoomDirection.eSCSCeneZoomDirectionOut)
			{
			}
		}
		public void AnimationDidEnd(object element)
		{
		}
		#endregion
		
		#region Add New - 

		/// <summary>
		/// Maps an entity type and subtype to a tile-map mode and add-new type, then always
		/// switches to the redesign game state. Appliances use station placement. Dwarf and medium
		/// crops and actors stay in gameplay mode. Decoratives fall back to plain decorative
		/// placement for any subtype not listed. Terrain changes mode only for the restaurant
		/// board.
		/// </summary>
		public void ChangeTMModeForAddNew(SCGameEntityTypes inGameEntityType, uint inEntityId)
		{
			SCGameEntity  gameEntityRef = SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			// The subtype is held as a decorative subtype; farm items are switched on it as farm
			// item subtypes, as AddObjectToTileMap reads it. The entity must exist, since it is read
			// before any type check.
			SCDecorativeSubTypes decorativeType = (SCDecorativeSubTypes)gameEntityRef.GetEntitySubType();
			// This is a separate if rather than part of the chain below. An appliance does not
			// match any later branch, so it only gets station mode.
			if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeAppliance)
			{
				ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewStation);
			}
			
			if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
			{
				switch (decorativeType) 
				{
				// Soil uses soil placement, and tree and big crops share tree placement. For
				// example, eSCFarmItemTypeCropBig selects eTMAddNewTree. Any other farm subtype
				// leaves the mode unchanged.
				case (SCDecorativeSubTypes)SCFarmItemSubTypes.eSCFarmItemTypeSoil:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewSoil);
					break;
				// Dwarf and medium crops do not enter add-new mode at all: the mode goes to
				// gameplay with eTMAddNone.
				case (SCDecorativeSubTypes)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf:
					ChangeTMMode(SCTileMapMode.eTMModeGamePlay, SCTMModeAddNewType.eTMAddNone);
					break;
				case (SCDecorativeSubTypes)SCFarmItemSubTypes.eSCFarmItemTypeCropMedium:
					ChangeTMMode(SCTileMapMode.eTMModeGamePlay, SCTMModeAddNewType.eTMAddNone);
					break;
				case (SCDecorativeSubTypes)SCFarmItemSubTypes.eSCFarmItemTypeCropTree:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewTree);
					break;
				case (SCDecorativeSubTypes)SCFarmItemSubTypes.eSCFarmItemTypeCropBig:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewTree);
					break;
				default:
					break;
				}
			}
			else if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
			{
				switch (decorativeType) 
				{
				// Each wall and floor family maps its base, kitchen and garden variants onto one
				// add-new type. Wall decorations are the exception and get a separate type per
				// area.
				case SCDecorativeSubTypes.eSCDecorativeTypeTable:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewDecorative);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeWall:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewBaseWall);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall:
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenWall:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewBaseWall);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeFloor:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewBaseFloor);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor:
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewBaseFloor);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewSpecialWall);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall:
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewSpecialWall);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewSpecialFloor);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor:
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewSpecialFloor);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop:
				case SCDecorativeSubTypes.eSCDecorativeTypePillar:
				case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle:
				case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewWallDecorative);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop:
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle:
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar:
				case SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewKitchenWallDecorative);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop:
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle:
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar:
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewGardenWallDecorative);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeDoor:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewDoor);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeFarm:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewDecorative);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewFarmFloorDecorative);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloorDecor:
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor:
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewDecorative);
					break;
				default:
					// Subtypes without a case here, such as eSCDecorativeTypeGardenTable, get
					// plain decorative placement.
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNewDecorative);
					break;
				}
			}
			else if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeTerrain)
			{
				// Other terrain entities leave the tile-map mode as it was, but the game state
				// still changes below.
				if(SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(inEntityId) == true)
				{
					ChangeTMMode(SCTileMapMode.eTMModeAddNew, SCTMModeAddNewType.eTMAddNone);
				}
			}
			else if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeActor)
			{
				ChangeTMMode(SCTileMapMode.eTMModeGamePlay, SCTMModeAddNewType.eTMAddNone);
			}
			// This runs for every entity type, including the cases where no mode was changed
			// above.
			ChangeGameState(SCTileMapGameState.eRedesignState);
		}

		/// <summary>
		/// The mode must be set first, then the placeable type and id are stored for the placement
		/// that follows. After that, the camera pans to the entity's area and the redesign control
		/// is positioned. For wall and floor subtypes, a manager replaces the object instead, and
		/// the UI returns to gameplay mode if it reports failure.
		/// </summary>
		public void AddObjectToTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId, bool inShouldPanToArea)
		{
			ChangeTMModeForAddNew(inGameEntityType, inEntityId);
			mPlacableType = inGameEntityType;
			mPlacableTypeID = inEntityId;
			if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeAppliance)
			{
				// Only the appliance branch passes the entity id to MoveToKitchenArea. The
				// decorative and actor branches call it without one.
				MoveToKitchenArea(inShouldPanToArea, (int)inEntityId);
				SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
			}
			if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
			{
				SCGameEntity gameEntityRef = SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
				SCFarmItemSubTypes farmItemType = (SCFarmItemSubTypes)gameEntityRef.GetEntitySubType();
				// These are the same three subtypes that ChangeTMModeForAddNew puts into add-new
				// placement. Dwarf and medium crops instead pan to a selected soil plot's
				// position, and inShouldPanToArea is ignored for them.
				if(farmItemType == SCFarmItemSubTypes.eSCFarmItemTypeSoil 
					||  farmItemType == SCFarmItemSubTypes.eSCFarmItemTypeCropTree
					||  farmItemType == SCFarmItemSubTypes.eSCFarmItemTypeCropBig)
				{
					MoveToBackYardArea(inShouldPanToArea);
				}
				else
				{
					CPoint point = SCBackYardManager.Instance.GetAnySelectedSoilPlotPosition();
					MoveToBackYardAreaAtPosition(point);
				}
				SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
			}
			else if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
			{
				// mSelectedGameEntity is set only for decorative and terrain entities. Other types
				// leave its previous value in place.
				mSelectedGameEntity = SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
				SCGameEntity gameEntityRef = SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
				switch ((SCDecorativeSubTypes)gameEntityRef.GetEntitySubType()) 
				{
				case SCDecorativeSubTypes.eSCDecorativeTypeTable:
					SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
					MoveToRestaurentArea(inShouldPanToArea);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenTable:
					SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
					MoveToGardenArea(inShouldPanToArea);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeWall:
					// For base walls and floors, a false result means no replacement took place,
					// and the UI goes back to gameplay mode. The special wall and floor cases
					// below do not check a result.
					bool result = SCWallManager.Instance.ReplaceWallObjectInTileMap(inGameEntityType, inEntityId);
					if( result == false)
					{
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGamePlayMode();
					}
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall:
					bool kitchenWallResult = SCWallManager.Instance.ReplaceKitchenWallObjectInTileMap(inGameEntityType, inEntityId);
					if( kitchenWallResult == false)
					{
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGamePlayMode();
					}
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenWall:
					bool gardenWallResult =SCWallManager.Instance.ReplaceGardenWallObjectInTileMap(inGameEntityType, inEntityId);
					if( gardenWallResult == false)
					{
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGamePlayMode();
					}
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeFloor:
					bool result2 = SCFloorManager.Instance.ReplaceFloorObjectInTileMap(inGameEntityType, inEntityId);
					if( result2 == false)
					{
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGamePlayMode();
					}
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor:
					bool kitchenFloorResult =SCFloorManager.Instance.ReplaceKitchenFloorObjectInTileMap(inGameEntityType, inEntityId);
					if( kitchenFloorResult == false)
					{
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGamePlayMode();
					}
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor:
					bool gardenFloorResult =SCFloorManager.Instance.ReplaceGardenFloorObjectInTileMap(inGameEntityType, inEntityId);
					if( gardenFloorResult == false)
					{
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGamePlayMode();
					}
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall:
					SCWallManager.Instance.ReplaceWithSpecialWallObjectInTileMap(inGameEntityType, inEntityId);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall:
					SCWallManager.Instance.ReplaceWithSpecialKitchenWallObjectInTileMap(inGameEntityType, inEntityId);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall:
					SCWallManager.Instance.ReplaceWithSpecialGardenWallObjectInTileMap(inGameEntityType, inEntityId);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor:
					SCFloorManager.Instance.ReplaceWithSpecialFloorObjectInTileMap(inGameEntityType, inEntityId);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor:
					SCFloorManager.Instance.ReplaceWithSpecialKitchenFloorObjectInTileMap(inGameEntityType, inEntityId);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor:
					SCFloorManager.Instance.ReplaceWithSpecialGardenFloorObjectInTileMap(inGameEntityType, inEntityId);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop:
				case SCDecorativeSubTypes.eSCDecorativeTypePillar:
				case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle:
				case SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull:
					// Wall-side pans take no pan flag, so they run whatever inShouldPanToArea is.
					MoveToWallSideArea();
					SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop:
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle:
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar:
				case SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull:
					MoveToKitchenWallSideArea();
					SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop:
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle:
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar:
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull:
					MoveToGardenWallSideArea();
					SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeDoor:
					MoveToMainDoor();
					SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeFarm:
					MoveToBackYardArea(inShouldPanToArea);
					SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor:
					MoveToBackYardArea(inShouldPanToArea);
					SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloorDecor:
					MoveToKitchenArea(inShouldPanToArea);
					SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
					break;
				case SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor:
					MoveToGardenArea(inShouldPanToArea);
					SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
					break;
				// This default covers every decorative subtype without its own case, panning to
				// the restaurant area.
				default:
					MoveToRestaurentArea(inShouldPanToArea);
					SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
					break;
				}
			}
			else if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeTerrain)
			{
				SCGameEntity terrainEntity = SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
				mSelectedGameEntity = terrainEntity;
				int subType = (int)terrainEntity.GetEntitySubType();
				// A terrain entity pans only when it is an active building and also the restaurant
				// board. Other terrain entities get no pan and no control positioning.
				if(subType == (int)SCTerrainSubTypes.eSCTerrainTypeActiveBuilding && SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(inEntityId))
				{
					MoveToRestaurantNameBoard();
					SCUserInterfaceManager.Instance().SetRedesignControlPosition(CGeometry.CPointMake(4010, 768), SCRedesignControlPosition.eRedesignControlPositionDown);
				}
			}
			// This is a separate if, not part of the chain above. An actor pans to the kitchen
			// and, if it has associated items, is tied to a free cooking station.
			if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeActor)
			{
				MoveToKitchenArea(inShouldPanToArea);
				// The cast requires the actor entity to be an SCCharacterEntity; any other type
				// throws InvalidCastException.
				SCCharacterEntity chefEntity = (SCCharacterEntity) SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
				if(chefEntity.GetAssociatedItems().Count > 0)
				{
					// Only the first associated item is considered.
					int associatedItemId = chefEntity.GetAssociatedItems()[0].mItemID;
					SCGameEntity gameEnityRef = SCGameEntityManager.Instance.GetGameEntity((uint)associatedItemId);
					List<SCGameObject> cookingStations = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(gameEnityRef.GetEntityType(), gameEnityRef.GetEntitySubType());
					SCGameObject unCookedStation = null;
					// The loop picks the first station whose entity id matches the item and has no
					// chef. For example, with item 500 and stations [id 500 with a chef, id 501,
					// id 500 without a chef], the third one is chosen. Every object of that
					// subtype must be an SCCookingStationObject, or the cast throws.
					for(int i = 0; i < cookingStations.Count; i++)
					{
						SCCookingStationObject cookingStation = (SCCookingStationObject) cookingStations[i];
						if((int)cookingStation.GetGameEntityRef().GetEntityID() == associatedItemId 
							&& cookingStation.GetAssociatedChef() == null )
						{
							unCookedStation = cookingStations[i];
							break;
						} 
					}
					// If every matching station already has a chef, no association is made, but
					// the kitchen pan has already happened.
					if(unCookedStation != null)
					{
						SCRestaurentManager.Instance.AssociateChefForAppliance(inEntityId, unCookedStation.GetObjectID());
					}
				}
			}
		}
		
		/// <summary>
		/// Returns false for null and for any type other than decorative or farm items. Decoratives
		/// qualify unless their subtype is the plain Wall or Door, or the item is a special event
		/// item. Only soil, tree and big crops qualify among farm items, and only while the placed
		/// count is below the maximum allowed for the current level.
		/// </summary>
		public bool CanDuplicateAndAddObjectOfEntity(SCGameEntity inEntity)
		{
			bool result = false;
			if(inEntity != null)
			{
				SCGameEntityTypes inGameEntityType = inEntity.GetEntityType();
				uint subType = inEntity.GetEntitySubType();
				if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
				{
					if(subType != (uint) SCDecorativeSubTypes.eSCDecorativeTypeWall &&
					   subType != (uint) SCDecorativeSubTypes.eSCDecorativeTypeDoor )
					{
						// The cast requires every qualifying decorative entity to be an
						// SCUtilityItem; otherwise it throws InvalidCastException.
						SCUtilityItem utilityItem = (SCUtilityItem) inEntity;
						if(!utilityItem.IsSpecialEventItem())
						{
							result = true;
						}
					}
				}
				else if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
				{
					if(subType == (uint) SCFarmItemSubTypes.eSCFarmItemTypeSoil 
					|| subType == (uint) SCFarmItemSubTypes.eSCFarmItemTypeCropTree
					|| subType == (uint) SCFarmItemSubTypes.eSCFarmItemTypeCropBig)
					{
						uint levelId = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
						int totalAllowedQuantity = SCGameEntityManager.Instance.GetMaxQuantityOfEntityId((int)inEntity.GetEntityID(), (int)levelId);
						List<SCGameObject> currentNumberOfItems = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(inEntity.GetEntityID());
						int currentSize = currentNumberOfItems.Count;
						// This is a strict comparison. With a maximum of 5 at the current level, 4
						// placed objects allow one more, and 5 placed objects return false.
						if(totalAllowedQuantity > currentSize)
						{
							result = true;
						}
					}
				}
			}
			
			return result;
		}


		/// <summary>
		/// Converts a point in the scene's local coordinates to UI coordinates. The scene's frame
		/// origin is scaled about the centre of the panable view to find where the scene's origin
		/// appears, the point's offset is added scaled by the same factor, and the result is
		/// divided by the UI's final scale.
		/// </summary>
		public CPoint GetScreenPoint(CPoint inPoint)
		{
			CRect scrollableAreaRect = this.renderElement.GetFrame();
			CPoint scrollableScaleValue = this.renderElement.GetScaleValue();
			
			// First Get this Point on Scene
			CRect panableViewRect = this.GetPanableViewRect();
			CPoint halfSizeScrollableArea = CGeometry.CPointMake(panableViewRect.size.width * 0.5f, panableViewRect.size.height *0.5f);
			// Worked example: with a panable width of 2000 (half 1000), origin.x of -200 and scale
			// 0.5, the value is (-200 - 1000) * 0.5 + 1000 = 400.
			CPoint pointInScene = CGeometry.CPointMake((scrollableAreaRect.origin.x - halfSizeScrollableArea.x) * scrollableScaleValue.x + halfSizeScrollableArea.x , 
			                                           (scrollableAreaRect.origin.y - halfSizeScrollableArea.y) * scrollableScaleValue.y + halfSizeScrollableArea.y );
			
			// second, convert it on UI by Scaling SCUserInterface
			
			CPoint pointOnScreen = CGeometry.CPointMake(0, 0);
			CPoint uiScale = SCUserInterfaceManager.Instance().GetUserInterfaceScene().GetFinalScaleValue();
			// Continuing the example: with inPoint.x 300 and uiScale.x 2, the result is (400 + 300
			// * 0.5) / 2 = 275. A zero UI scale gives a float infinity or NaN rather than an
			// exception.
			pointOnScreen.x = (pointInScene.x + inPoint.x * scrollableScaleValue.x)/uiScale.x;
			pointOnScreen.y = (pointInScene.y + inPoint.y * scrollableScaleValue.y)/uiScale.y;
			
			
			return pointOnScreen;
		}
		#endregion


	}
}
