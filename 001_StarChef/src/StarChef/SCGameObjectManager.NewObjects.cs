/*
 * Builds, places and decorates the render elements behind game objects on the tile map.
 * PrepareSubObjects builds or reuses the child decorative objects of a decorative item. It gets
 * their content from GetElementForEntity and adds a hidden tagged base element.
 * PrepareBaseRectElement later finds that base element by tag and fills it with a grid of rhombus
 * tiles. GetElementForEntity picks a prefab path from entity type and subtype, and falls back to a
 * plain textured element when none loads. DelayedLoadDetails is a coroutine that drains the shared
 * mDelayedLoadElements queue one entry per 0.125 seconds, starting each element's animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Neuron;
using UnityEngine;

namespace StarChef
{
	public partial class SCGameObjectManager
	{
		/// <summary>
		/// Sets replace mode and disables unused objects, then looks up the object by ID and makes
		/// it the current selection.
		/// </summary>
		public void ReplaceGameObject(uint inObjectID)
		{
			SetCurrentGameState(SCGameObjectManagerStates.NewObject, SCGameObjectManagerNewObjectType.Replace);
			DisableUnusedObjects();
			SCGameObject lObject = SelectAndGetObjectWithID(inObjectID);
			SetCurrentSelectedGameObject(lObject);
		}

		/// <summary>
		/// Only decorative entities have sub items, and the entity is cast to SCUtilityItem without
		/// a check. Each sub item's tile is the parent's tile plus the sub item's offset. A pooled
		/// object is reused when one exists; otherwise a new element tree is built.
		/// </summary>
		private void PrepareSubObjects(SCGameObject inObject)
		{
			CTileMap lTileMap = mTilemapScene.GetTileMapInfo();
			SCGameEntity lGameEntity = inObject.GetGameEntityRef();
			if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
			{
				SCUtilityItem lUtilEntity = (SCUtilityItem)lGameEntity;
				List<SCSubItemInfo> lSubItems = lUtilEntity.GetSubItems();
				CRenderElement lObjEle = lTileMap.GetTileMapLayerRenderElement("Objects");

				for (int i = 0;  i < lSubItems.Count; i++)
				{
					SCSubItemInfo lSubItem = lSubItems[i];
					SCGameEntity lSubItemEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeDecorative, lSubItem.mItemID);
					// For example, a parent at tile (10,4) with a sub item offset of (1,-1) places
					// the sub item at (11,3).
					CPoint lPlace = inObject.GetTilePosition();
					lPlace.x += lSubItem.mItemPlace.x;
					lPlace.y += lSubItem.mItemPlace.y;

					// A null result means nothing is stored for this entity ID, so the first
					// branch builds everything from scratch.
					SCGameObject subObject = GetGameObjectStoreMap(SCGameEntityTypes.eSCGameEntityTypeDecorative, lSubItem.mItemID);
					if (subObject == null)
					{
						CRenderElement lEle = null;
						// Subtypes 7 and 35 get a plain cloned render element; all other subtypes
						// use the render element of a cloned control element.
						if (lSubItemEntity.GetEntitySubType() == 7 || lSubItemEntity.GetEntitySubType() == 35)
						{
							lEle = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
						}
						else
						{
							lEle = SCUnityAnimationController.Instance().GetClonedControlElement(false).renderElement;
						}

						// The sub item is drawn on the same sorting layer as its parent.
						lEle.SortingLayer = inObject.GetRenderElementRef().SortingLayer;

						// The content element is attached under the container, and the local
						// reference is released once it is a child.
						CRenderElement lControlPlaceEle = GetElementForEntity((SCTiledGameEntity)lSubItemEntity, lEle.SortingLayer);
						lEle.AddChild(lControlPlaceEle);
						PlaceRenderElementInTerrain(lEle, lTileMap, "Objects", (uint)lPlace.x, (uint)lPlace.y, (SCTiledGameEntity)lSubItemEntity, 0);

						lEle.SetColor(SCDefaults.SC_CLEAR_COLOR);
						UpdateElementDetailsForEntity(lControlPlaceEle, lSubItemEntity);
						lControlPlaceEle.SetTag(SC_OBJECT_ITEM_ELE_TAG);
						CRect lFrame = lEle.GetFrame();
						// Zeroing the origin makes the content fill the container from its local
						// origin instead of repeating the container's offset.
						lFrame.origin = CGeometry.CPointMake(0, 0);
						lControlPlaceEle.SetFrame(lFrame);

						lControlPlaceEle.Release();

						CPoint lCoreTile = lPlace;
						SCTiledGameEntity lTileGameEntity = (SCTiledGameEntity)lSubItemEntity;

						// The base element is tagged, hidden and flagged so that
						// PrepareBaseRectElement can find it by SC_OBJECT_BASE_ELE_TAG and fill it
						// later.
						CRenderElement lBaseEle = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
						lBaseEle.SetTag(SC_OBJECT_BASE_ELE_TAG);
						lBaseEle.SetIsVisible(false);
						lBaseEle.SetIsObjectBaseElement(true);

						if (lTileGameEntity != null)
						{
							// The core tile is shifted left by the footprint width and the z-order
							// is x+y; a place of (11,3) with width 2 gives core (9,3) and z-order
							// 12.
							lCoreTile = CGeometry.CPointMake(lPlace.x - lTileGameEntity.GetDimension().width, lPlace.y);
							lEle.SetZOrder((int)lCoreTile.x + (int)lCoreTile.y);

							CSize lEleTileSize = lTileMap.GetSizeForTileSize(lTileGameEntity.GetDimension());
							CPoint lDrawOffset = lTileGameEntity.GetDrawOffset(0);
							// Centres the base frame on the draw offset, with half the pixel
							// height; a 128x64 footprint at offset (0,0) gives frame
							// (-64,-32,128,32).
							lDrawOffset.x -= (lEleTileSize.width / 2);
							lDrawOffset.y -= (lEleTileSize.height / 2);
							CRect lBaseEleFrame = CGeometry.CRectMake(lDrawOffset.x, lDrawOffset.y, lEleTileSize.width, lEleTileSize.height / 2);
							lBaseEle.SetFrame(lBaseEleFrame);
						}

						lEle.AddChild(lBaseEle);
						lBaseEle.Release();

						// The container is attached to the Objects layer and wrapped in a
						// registered SCGameObject. It records its tile and sub-item index and is
						// linked to the parent by ID. Then the local references are dropped.
						lObjEle.AddChild(lEle);
						subObject = new SCGameObject(SCGameEntityTypes.eSCGameEntityTypeDecorative, lSubItem.mItemID, lEle);
						RegisterGameObject(subObject);
						subObject.SetTilePosition(lPlace);
						subObject.SetIndexOfSubItem(i);
						inObject.AddSubObject(subObject.GetObjectID());
						subObject.Release();
						lEle.Release();
					}
					else
					{
						// The reuse path does not rebuild children. It re-layers the element,
						// re-places it, clears its color and recomputes its z-order, then
						// re-attaches, reinitializes and registers it again.
						CRenderElement lObjectEle = subObject.GetRenderElementRef();
						lObjectEle.SortingLayer = inObject.GetRenderElementRef().SortingLayer;
						PlaceRenderElementInTerrain(lObjectEle, lTileMap, "Objects", (uint)lPlace.x, (uint)lPlace.y, (SCTiledGameEntity)lSubItemEntity, 0);
						lObjectEle.SetColor(SCDefaults.SC_CLEAR_COLOR);

						CPoint lCoreTile = lPlace;
						SCTiledGameEntity lTileGameEntity = (SCTiledGameEntity)lSubItemEntity;
						if (lTileGameEntity != null)
						{
							lCoreTile = CGeometry.CPointMake(lPlace.x - lTileGameEntity.GetDimension().width, lPlace.y);
							lObjectEle.SetZOrder((int)lCoreTile.x + (int)lCoreTile.y);
						}

						lObjEle.AddChild(lObjectEle);
						subObject.ReInitialize();
						RegisterGameObject(subObject);
						subObject.SetTilePosition(lPlace);
						subObject.SetIndexOfSubItem(i);
						inObject.AddSubObject(subObject.GetObjectID());
						lObjectEle.Release();
					}
				}
			}
		}

		/// <summary>
		/// Fills the object's base element with a grid of green rhombus tiles covering its
		/// footprint plus the cell gap on every side. Objects without a base element are left
		/// unchanged.
		/// </summary>
		public void PrepareBaseRectElement(SCGameObject inObject)
		{
			CTileMap lTileMap = mTilemapScene.GetTileMapInfo();
			SCTiledGameEntity lGameEntity = (SCTiledGameEntity)inObject.GetGameEntityRef();
			CSize lSize = lGameEntity.GetDimension();
			int lCellGap = lGameEntity.GetCellGap();
			CSize lEleCellGap = lTileMap.GetRectSizeForTileSize(CGeometry.CSizeMake(lCellGap, lCellGap));

			int lTileWidth = lTileMap.GetMapTileWidth();
			int lTileHeight = lTileMap.GetMapTileHeight();
			CSize lGameEntityImageSize = lGameEntity.GetImageSize(0);
			CPoint lTileOffsett = lGameEntity.GetDrawOffset((int)inObject.GetObjectState());

			// With 64x32 tiles, cell gap 1 and draw offset (10,50), the default adjustment is (10,
			// 50-32+64) = (10,82).
			CPoint lOffsetAdjustment = CGeometry.CPointMake(lTileOffsett.x, lTileOffsett.y - lTileHeight + (lTileHeight * lCellGap * 2));

			SCGameEntityTypes lEntityType = lGameEntity.GetEntityType();
			uint lEntitySubType = lGameEntity.GetEntitySubType();
			if (lEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
			{
				// These subtypes move x left by half a tile width unless the object is flipped;
				// the flipped branch keeps the default value.
				if (lEntitySubType == 9	|| lEntitySubType == 22	|| lEntitySubType == 12	|| lEntitySubType == 23	|| lEntitySubType == 19 || lEntitySubType == 20 || lEntitySubType == 33 || lEntitySubType == 30 || lEntitySubType == 31)
				{
					if (inObject.GetIsObjectFlipped())
					{
						lOffsetAdjustment = CGeometry.CPointMake(lTileOffsett.x, lTileOffsett.y - lTileHeight + (lTileHeight * lCellGap * 2));
					}
					else
					{
						lOffsetAdjustment = CGeometry.CPointMake(lTileOffsett.x - (lTileWidth / 2), lTileOffsett.y - lTileHeight + (lTileHeight * lCellGap * 2));
					}
				}
			}

			if (lEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
			{
				// These subtypes are always moved left by half a tile width, whatever the flip
				// state.
				if (lEntitySubType == 24 || lEntitySubType == 10 || lEntitySubType == 21 || lEntitySubType == 32)
				{
					lOffsetAdjustment = CGeometry.CPointMake(lTileOffsett.x - (lTileWidth / 2), lTileOffsett.y - lTileHeight + (lTileHeight * lCellGap * 2));
				}
			}

			CRenderElement lObject = inObject.GetRenderElementRef();
			CRenderElement lBaseEle = lObject.ChildWithTag(SC_OBJECT_BASE_ELE_TAG);
			if(lBaseEle != null)
			{
				// Old tiles are removed first so repeated calls do not stack grids.
				lBaseEle.RemoveAllChilds();

				// The frame grows by one cell-gap rectangle on every side of the entity image.
				CRect lFrame = CGeometry.CRectMake(-lEleCellGap.width,-lEleCellGap.height,lGameEntityImageSize.width + (lEleCellGap.width*2),lGameEntityImageSize.height + (lEleCellGap.height*2));
				lBaseEle.SetFrame(lFrame);
				lBaseEle.SetColor(SCDefaults.SC_CLEAR_COLOR);

				// A 2x2 footprint with cell gap 1 gives a 4x4 grid, which is 16 tiles.
				int lWidth = (int)(lSize.width + lCellGap + lCellGap);
				int lHeight = (int)(lSize.height + lCellGap + lCellGap);

				for (int lXIndex = 0; lXIndex < lWidth; lXIndex++)
				{
					for (int lYIndex = 0; lYIndex < lHeight; lYIndex++)
					{
						CRenderElement lEle = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
						lEle.SetColor(SCDefaults.SC_GREEN_LT_COLOR);

						// Isometric stepping: each x step moves left by half a tile width and each
						// y step moves right by half. Both lower y by half a tile height. With
						// 64x32 tiles, index (1,0) sits at (-32,-16) from the adjustment and (0,1)
						// at (+32,-16).
						CRect lPlaceRect = CGeometry.CRectMake(lOffsetAdjustment.x - ((lXIndex * (lTileWidth / 2f)) - (lYIndex * (lTileWidth / 2f))),
							lOffsetAdjustment.y - ((lXIndex * (lTileHeight / 2f)) + (lYIndex * (lTileHeight / 2f))),
							lTileWidth,
							lTileHeight);

						lEle.SetFrame(lPlaceRect);
						lBaseEle.AddChild(lEle);
						List<string> lGraphics = new List<string>(1);
						lGraphics.Add("assets/images/terrain/rhombus.png");
						lEle.SetGraphics(lGraphics);
						lBaseEle.SetIsObjectBaseElement(true);

						lEle.Release();
					}
				}
			}
		}

		/// <summary>
		/// Creates an object of the given type and entity ID around a cloned control element and
		/// registers it. The default inObjectID of 0 is passed on to RegisterGameObject.
		/// </summary>
		public SCGameObject GetNewGameObject(SCGameEntityTypes inEntityType, uint inEntityID, uint inObjectID = 0)
		{
			CRenderElement lControl = SCUnityAnimationController.Instance().GetClonedControlElement(false).renderElement;
			SCGameObject lNewObject = SCGameObjectCreator.CreateGameObject(inEntityType, inEntityID, lControl);
			RegisterGameObject(lNewObject, inObjectID);
            // The local reference is released only when the count shows another holder, so this
            // method never releases the element down to zero.
            if (lControl.GetRetainCount() > 1)
            {
                lControl.Release();
            }
            return lNewObject;
		}

		/// <summary>
		/// Coroutine that consumes entries from the front of mDelayedLoadElements. Each entry is a
		/// dictionary with "place", "utilityEntity" and "animationName". The changed flag is
		/// cleared once at the start, so whoever adds entries can set it to request an extra frame
		/// between items.
		/// </summary>
		public IEnumerator DelayedLoadDetails()
		{
			if (mDelayedLoadElements != null)
			{
				mDelayedLoadElementsChanged = false;
				while (mDelayedLoadElements.Count > 0)
				{
					Dictionary<string,object> element = mDelayedLoadElements[0];
					CRenderElement place = element["place"] as CRenderElement;
					place.SetIsVisible(true);
					SCGameEntity utilityEntity = element["utilityEntity"] as SCGameEntity;
					string animationName = element["animationName"] as string;

					SCGameEntityTypes lEntityType = utilityEntity.GetEntityType();
					uint utilitySubType = utilityEntity.GetEntitySubType();
					string imagePath = SCGameEntityManager.Instance.GetImagePath(lEntityType, (int)utilityEntity.GetEntitySubType());
					if (place != null)
					{
						// Every grill smoke animation loads its image from appliance subtype 1,
						// not from the entity's own subtype.
						if (animationName == "appliances/smoke_anim")
						{
							//smoke animation of grill appliance is common one for all the restaurants
							imagePath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1);
						}
						SCSchemaManager.Instance.LoadAnimationForElement(place, mTilemapScene.renderScene, animationName, string.Empty, imagePath, true);

						// Every animation on the element is cast to CSegmentedAnimation. Each is
						// advanced a frame, played from stop to begin, started and unpaused.
						List<CAnimation> lAnimations = place.Animations();
						for (int lAIndex = 0; lAIndex < lAnimations.Count; lAIndex++)
						{
							CSegmentedAnimation lSA = (CSegmentedAnimation)lAnimations[lAIndex];
							if (lSA != null)
							{
								lSA.UpdateToNextFrame();
								lSA.PlayAnimation("stop", "begin", true);
								lSA.StartNamedAniamtion();
								lSA.SetIsPaused(false);

								if (utilitySubType == 19)
								{
									//Tiki torches aren't looping at the same rate because they all start at the exact same time
									uint framerate = lSA.GetFrameRate();
									// Scales the frame rate by 0.5 plus a random 0 to 0.99, so by
									// 0.5 to 1.49. A rate of 24 with percent 30 becomes 24*0.8 =
									// 19.2, truncated to 19.
									int percent = (int)(UnityEngine.Random.value * 100);
									uint newFrameRate = (uint)((float)framerate * (0.5f + ((float)percent / 100)));
									lSA.SetFrameRate(newFrameRate);
								}
							}
						}
					}
					// The front item is removed only after processing. The while condition is
					// checked again after each wait, so entries added during the delay are handled
					// too.
					mDelayedLoadElements.RemoveAt(0);
					yield return new WaitForSeconds(0.125f);
					if (mDelayedLoadElementsChanged)
					{
						yield return null;
					}
				}
				mDelayedLoadElements.Clear();
			}
		}

		/// <summary>
		/// Only SCUtilityItem entities with a detail schema can load a prefab. The path is usually
		/// the asset path, "/" and image name 0, and some subtypes trim the image name at its last
		/// underscore. Anything that yields no element falls back to a cloned element with the
		/// entity's texture.
		/// </summary>
		public CRenderElement GetElementForEntity(SCGameEntity inEntity, string inSortingLayer, bool isControlEle = false)
		{
			SCUtilityItem lEntity = inEntity as SCUtilityItem;
			CRenderElement outEle = null;
			if (lEntity != null)
			{
				SCGameEntityTypes lEntityType = inEntity.GetEntityType();
				string lAssetPath = SCGameEntityManager.Instance.GetAssetPath(lEntityType, (int)inEntity.GetEntitySubType());
				switch (lEntityType)
				{
					case SCGameEntityTypes.eSCGameEntityTypeDecorative:
					{
						uint lEntitySubType = lEntity.GetEntitySubType();
						if (lEntity.UsesDetailSchema())
						{
							string lImageName = lEntity.GetImageName(0);

							if (lEntitySubType == 1 || lEntitySubType == 7 || lEntitySubType == 34 || lEntitySubType == 35)		// barricades, dumpsters
							{
								string animationName = string.Empty;
								// Trims the suffix after the last underscore, so an image named
								// "rail_a_2" loads "rail_a". The search here is ordinal, while
								// subtypes 13, 9 and 30 use the default string comparison.
								int lastSeparator = lImageName.LastIndexOf("_", StringComparison.OrdinalIgnoreCase);
								if (lastSeparator != -1)
								{
									animationName = lAssetPath + "/" + lImageName.Substring(0, lastSeparator);
								}
								else
								{
									animationName = lAssetPath + "/" + lImageName;
								}
								outEle = SCSchemaManager.Instance.LoadScenePrefab(animationName, inSortingLayer, mTilemapScene.HandleTouchBeginEvent, mTilemapScene.HandleTouchEndEvent);
							}
							else if (lEntitySubType == 8 || lEntitySubType == 18 || lEntitySubType == 29 || lEntitySubType == 10 ||
							         lEntitySubType == 19 || lEntitySubType == 11 || lEntitySubType == 22 || lEntitySubType == 38)		// awning, banner, candles, chairs, tiki, torches, umbrella(_red), umbrella_green
							{
								string lEleImage = string.Empty;
								lEleImage = lAssetPath + "/" + lImageName;
								// Both exhaust image variants share the single kitchen_exhaust
								// prefab.
								if(lImageName == "kitchen_blue_exhaust" || lImageName == "kitchen_yellow_exhaust")
								{
									lEleImage = lAssetPath + "/kitchen_exhaust";
								}
								outEle = SCSchemaManager.Instance.LoadScenePrefab(lEleImage, inSortingLayer, mTilemapScene.HandleTouchBeginEvent, mTilemapScene.HandleTouchEndEvent);
							}
							else if (lEntitySubType == 13)
							{
								string lEleImage = string.Empty;
								int lastSeparator = lImageName.LastIndexOf("_");
								if (lastSeparator != -1)
								{
									lEleImage = lAssetPath + "/" + lImageName.Substring(0, lastSeparator);
								}
								else
								{
									lEleImage = lAssetPath + "/" + lImageName;
								}
								outEle = SCSchemaManager.Instance.LoadScenePrefab(lEleImage, inSortingLayer, mTilemapScene.HandleTouchBeginEvent, mTilemapScene.HandleTouchEndEvent);
							}
							else if (lEntitySubType == 9 || lEntitySubType == 30)		// Fences and rails
							{
								string lEleImage = string.Empty;
								int lastSeparator = lImageName.LastIndexOf("_");
								if (lastSeparator != -1)
								{
									lEleImage = lAssetPath + "/" + lImageName.Substring(0, lastSeparator);
								}
								else
								{
									lEleImage = lAssetPath + "/" + lImageName;
								}
								outEle = SCSchemaManager.Instance.LoadScenePrefab(lEleImage, inSortingLayer, mTilemapScene.HandleTouchBeginEvent, mTilemapScene.HandleTouchEndEvent);
							}
							else if (lEntitySubType == 36)
							{
								// Subtype 36 loads a fixed prefab path that ignores the asset path
								// and image name.
								outEle = SCSchemaManager.Instance.LoadScenePrefab("terrain/pool_chair", inSortingLayer, mTilemapScene.HandleTouchBeginEvent, mTilemapScene.HandleTouchEndEvent);
							}
							else if (lEntitySubType == 37)
							{
								string lEleImage = lAssetPath + "/" + lImageName;
								outEle = SCSchemaManager.Instance.LoadScenePrefab(lEleImage, inSortingLayer, mTilemapScene.HandleTouchBeginEvent, mTilemapScene.HandleTouchEndEvent);
							}
						}
						break;
					}
					case SCGameEntityTypes.eSCGameEntityTypeStorage:
					{
						if (lEntity.UsesDetailSchema())
						{
							string lImageName = lEntity.GetImageName(0);
							lImageName = lAssetPath + "/" + lImageName;
							outEle = SCSchemaManager.Instance.LoadScenePrefab(lImageName, inSortingLayer, mTilemapScene.HandleTouchBeginEvent, mTilemapScene.HandleTouchEndEvent);
						}
						break;
					}
					case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
					{
						if (lEntity.UsesDetailSchema())
						{
							string lImageName = lEntity.GetImageName(0);
							lImageName = lAssetPath + "/" + lImageName;
							outEle = SCSchemaManager.Instance.LoadScenePrefab(lImageName, inSortingLayer, mTilemapScene.HandleTouchBeginEvent, mTilemapScene.HandleTouchEndEvent);
						}
						break;
					}
					case SCGameEntityTypes.eSCGameEntityTypeSpecial:
					{
						if (lEntity.UsesDetailSchema())
						{
							string lImageName = lEntity.GetImageName(0);
							lImageName = lAssetPath + "/" + lImageName;
							outEle = SCSchemaManager.Instance.LoadScenePrefab(lImageName, inSortingLayer, mTilemapScene.HandleTouchBeginEvent, mTilemapScene.HandleTouchEndEvent);
						}
						break;
					}
					case SCGameEntityTypes.eSCGameEntityTypeAppliance:
					{
						if (lEntity.UsesDetailSchema())
						{
							string lImageName = lEntity.GetImageName(0);
							lImageName = lAssetPath + "/" + lImageName;
							outEle = SCSchemaManager.Instance.LoadScenePrefab(lImageName, inSortingLayer, mTilemapScene.HandleTouchBeginEvent, mTilemapScene.HandleTouchEndEvent);
						}
						break;
					}
					// Actors never load a prefab here and always reach the fallback below.
					case SCGameEntityTypes.eSCGameEntityTypeActor:
					{
						break;
					}
					case SCGameEntityTypes.eSCGameEntityTypeStore:
					{
						if (lEntity.UsesDetailSchema())
						{
							string lImageName = lEntity.GetImageName(0);
							lImageName = lAssetPath + "/" + lImageName;
							outEle = SCSchemaManager.Instance.LoadScenePrefab(lImageName, inSortingLayer, mTilemapScene.HandleTouchBeginEvent, mTilemapScene.HandleTouchEndEvent);
						}
						break;
					}
					case SCGameEntityTypes.eSCGameEntityTypeTerrain:
					case SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic:
					case SCGameEntityTypes.eSCGameEntityTypeParkingLotPart:
					{
						uint lEntitySubType = lEntity.GetEntitySubType();
						if (lEntity.UsesDetailSchema())
						{
							string lImageName = lEntity.GetImageName(0);
							string lImageAnim = lAssetPath + "/" + lImageName;
							// Both cargo box subtypes share one animation prefab under the asset
							// path.
							if (lEntitySubType == 17 || lEntitySubType == 27)		// Cargo_box, type2_cargo_box
							{
								lImageAnim = lAssetPath + "/cargo_box_anim";
							}
							outEle = SCSchemaManager.Instance.LoadScenePrefab(lImageAnim, inSortingLayer, mTilemapScene.HandleTouchBeginEvent, mTilemapScene.HandleTouchEndEvent);
						}
						break;
					}
					default:
						break;
				}
			}

			// The fallback runs for non-utility entities, for entities without a detail schema,
			// for unmatched subtypes and when LoadScenePrefab returns null. isControlEle chooses
			// between a control element and a plain element. Only this path sets the texture, the
			// white color and the sorting layer directly.
			if (outEle == null)
			{
				if (isControlEle)
				{
					outEle = SCUnityAnimationController.Instance().GetClonedControlElement(false).renderElement;
				}
				else
				{
					outEle = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
				}
				SetTextureForElement(outEle, inEntity);
				outEle.SetColor(SCDefaults.SC_WHITE_COLOR);
				outEle.SortingLayer = inSortingLayer;
			}
			return outEle;
		}
	}
}
