using System.Collections.Generic;
using Neuron;
using UnityEngine;

namespace StarChef
{
	public partial class SCGameObjectManager
	{
		/// <summary>
		/// Places one tiled item on the map and returns its game object, or null when no entity
		/// matches the type and ID. An object already stored for the entity type and ID is reused
		/// when it still has a render element; otherwise a new element is built. The branch is
		/// chosen by the entity type and sub type, and each branch picks the layer, wires touch
		/// handling, places the element, sets draw order and visibility, and registers the object.
		/// </summary>
		public SCGameObject GetNewTiledGameObject(CPoint inTileCoord, SCGameEntityTypes inEntityType, uint inEntityID, uint inObjectID = 0u, SCGameObjectStates inObjectState = SCGameObjectStates.eSCGameObjectStateZero, bool isFlipped = false)
		{
			// The tile map scene is looked up once through the current scene and then cached, so
			// later calls skip the component search.
			if (mTilemapScene == null)
			{
				mTilemapScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
			}
			CTileMap tileMapInfo = mTilemapScene.GetTileMapInfo();
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityType, inEntityID);
			// The terrain group is read before the null check on the entity; the terrain branch
			// compares it with 21 to decide extra touch handling and visibility.
			int terrainGroupID = SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord);
			if (gameEntity == null)
			{
				return null;
			}
			SCGameObject sCGameObject = null;
			CRenderElement cRenderElement = null;
			// When the object ID is below kCachedObjectIdStart, the element is added to the
			// layer's render element and released at the end of each branch; otherwise the caller
			// keeps the element unparented.
			bool flag = inObjectID < kCachedObjectIdStart;
			SCGameEntityTypes entityType = gameEntity.GetEntityType();
			uint entitySubType = gameEntity.GetEntitySubType();
			// A stored object whose render element is gone counts as missing, so each branch
			// rebuilds in that case instead of reusing it.
			sCGameObject = GetGameObjectStoreMap(entityType, inEntityID);
			if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == 2 || entitySubType == 16 || entitySubType == 27 || entitySubType == 3 || entitySubType == 14 || entitySubType == 25 || entitySubType == 5 || entitySubType == 15 || entitySubType == 26 || entitySubType == 4 || entitySubType == 17 || entitySubType == 28 || entitySubType == 13 || entitySubType == 37))
			{
				// These decorative sub types draw on "ObjectBase" or "Objects"; the sub types
				// listed on the next line go to "ObjectBase".
				string text = "Objects";
				text = ((entitySubType == 3 || entitySubType == 5 || entitySubType == 15 || entitySubType == 26 || entitySubType == 14 || entitySubType == 25) ? "ObjectBase" : "Objects");
				cRenderElement = tileMapInfo.GetTileMapLayerRenderElement(text);
				if (sCGameObject == null || (sCGameObject != null && sCGameObject.GetRenderElementRef() == null))
				{
					CRenderElement elementForEntity = GetElementForEntity(gameEntity as SCTiledGameEntity, text);
					CControlElement cControlElement = elementForEntity.gameObject.GetComponent<CControlElement>();
					if (cControlElement == null)
					{
						cControlElement = elementForEntity.gameObject.AddComponent<CControlElement>();
					}
					// Every decorative sub type in this branch except the ones listed here gets a
					// rhombus hit shape.
					if (entitySubType != 2 && entitySubType != 16 && entitySubType != 27 && entitySubType != 4 && entitySubType != 17 && entitySubType != 28 && entitySubType != 13)
					{
						elementForEntity.SetIsRhombus(true);
					}
					elementForEntity.SetTag(SC_OBJECT_ITEM_ELE_TAG);
					cControlElement.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
					cControlElement.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
					cControlElement.SetIsActive(inIsActive: true);
					UpdateElementDetailsForEntity(elementForEntity, gameEntity);
					PlaceRenderElementInTerrain(elementForEntity, tileMapInfo, text, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState);
					// Draw order is the sum of the tile coordinates, so a tile lower on the screen
					// draws over one behind it. For example, tile (3, 5) draws at order 8.
					elementForEntity.SetZOrder((int)inTileCoord.x + (int)inTileCoord.y);
					// Items on locked land are still built and registered, but are hidden until
					// the land unlocks.
					if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
					{
						elementForEntity.SetIsVisible(false);
					}
					sCGameObject = SCGameObjectCreator.CreateGameObject(inEntityType, inEntityID, elementForEntity);
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					sCGameObject.GotoInitialState();
					sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					// Sub objects are prepared only when no object ID is passed in, that is, when
					// the default of zero is used.
					if (inObjectID == 0)
					{
						PrepareSubObjects(sCGameObject);
					}
					if (flag)
					{
						cRenderElement.AddChild(elementForEntity);
						// Release follows AddChild, so the layer holds the remaining reference to
						// the element.
						elementForEntity.Release();
					}
				}
				else
				{
					// The reuse path repeats the placement steps of the build path, but calls
					// ReInitialize instead of GotoInitialState.
					CRenderElement renderElementRef = sCGameObject.GetRenderElementRef();
					PlaceRenderElementInTerrain(renderElementRef, tileMapInfo, text, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState);
					UpdateElementDetailsForEntity(renderElementRef, gameEntity);
					renderElementRef.SetTag(SC_OBJECT_ITEM_ELE_TAG);
					CControlElement cControlElement2 = renderElementRef.gameObject.GetComponent<CControlElement>();
					if (cControlElement2 == null)
					{
						cControlElement2 = renderElementRef.gameObject.AddComponent<CControlElement>();
					}
					// Touch targets are added again on every reuse without removing earlier ones.
					cControlElement2.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
					cControlElement2.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
					cControlElement2.SetIsActive(inIsActive: true);
					CPoint coord = inTileCoord;
					renderElementRef.SetZOrder((int)coord.x + (int)coord.y);
					if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
					{
						renderElementRef.SetIsVisible(false);
					}
					sCGameObject.ReInitialize();
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					if (inObjectID == 0)
					{
						PrepareSubObjects(sCGameObject);
					}
					if (flag)
					{
						cRenderElement.AddChild(renderElementRef);
						renderElementRef.Release();
					}
				}
			}
			else if (entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain || entityType == SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic)
			{
				string inLayerName = "Ground";
				bool parGONeeded = true;
				// Sub type 1 goes to "GroundBase". The long list, with the construction fences (29,
				// 30) that the land expansion places on "Objects", goes to "Objects". Sub types 19,
				// 23, 25 and 26 go to "ObjectBase". Every other sub type stays on "Ground".
				inLayerName = ((entitySubType == 1) ? "GroundBase" : ((entitySubType == 7 || entitySubType == 6 || entitySubType == 5 || entitySubType == 16 || entitySubType == 20 || entitySubType == 8 || entitySubType == 9 || entitySubType == 10 || entitySubType == 11 || entitySubType == 12L || entitySubType == 13L || entitySubType == 14L || entitySubType == 28 || entitySubType == 17 || entitySubType == 27 || entitySubType == 21L || entitySubType == 29 || entitySubType == 30) ? "Objects" : ((entitySubType != 19 && entitySubType != 23 && entitySubType != 25 && entitySubType != 26) ? "Ground" : "ObjectBase")));
				// Outside traffic always uses "Objects", whatever its sub type.
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic)
				{
					inLayerName = "Objects";
				}
				cRenderElement = tileMapInfo.GetTileMapLayerRenderElement(inLayerName);
				if (sCGameObject == null || (sCGameObject != null && sCGameObject.GetRenderElementRef() == null))
				{
					CRenderElement elementForEntity2 = GetElementForEntity(gameEntity as SCTiledGameEntity, inLayerName, false);
					if (entityType != SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic)
					{
						// These terrain sub types always receive a new touch component here,
						// without looking for one already on the element.
						if (entitySubType == 7 || entitySubType == 8 || entitySubType == 14 || entitySubType == 28 || entitySubType == 17 || entitySubType == 27)
						{
							CControlElement cControlElement3 = elementForEntity2.gameObject.AddComponent<CControlElement>();
							if (cControlElement3 == null)
							{
								cControlElement3 = elementForEntity2.gameObject.AddComponent<CControlElement>();
							}
							cControlElement3.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
							cControlElement3.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
							cControlElement3.SetIsActive(inIsActive: true);
						}
						else
						{
							// Ground layer elements are built without a parent game object, which
							// the code below relies on when it checks mParGameObject for null.
							if (inLayerName == "GroundBase" || inLayerName == "Ground")
							{
								parGONeeded = false;
							}
							// Terrain in group 21 is made touchable even when its sub type is not
							// one of the interactive sub types.
							if (terrainGroupID == 21)
							{
								CControlElement cControlElement4 = elementForEntity2.gameObject.AddComponent<CControlElement>();
								cControlElement4.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
								cControlElement4.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
								cControlElement4.SetIsActive(inIsActive: true);
							}
							if (entitySubType == 1 || entitySubType == 4 || entitySubType == 3 || entitySubType == 2)
							{
								elementForEntity2.SetIsRhombus(true);
							}
						}
					}
					else if (inLayerName == "GroundBase" || inLayerName == "Ground")
					{
						parGONeeded = false;
					}
					elementForEntity2.ParGONeeded = parGONeeded;
					PlaceRenderElementInTerrain(elementForEntity2, tileMapInfo, inLayerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState);
					UpdateElementDetailsForEntity(elementForEntity2, gameEntity);
					if (entitySubType == 13)
					{
						// Draw order is the tile sum minus the entity's width in tiles, with sub
						// type 13 raised by one. For example, tile (4, 6) with width 2 gives order
						// 8, or 9 for sub type 13.
						elementForEntity2.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width + 1f));
					}
					else
					{
						elementForEntity2.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width));
					}
					sCGameObject = SCGameObjectCreator.CreateGameObject(inEntityType, inEntityID, elementForEntity2);
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					if (entitySubType == 17 || entitySubType == 14 || entitySubType == 27 || entitySubType == 28)
					{
						sCGameObject.GotoInitialState();
					}
					CRect frame = elementForEntity2.GetFrame();
					GameObject gameObject = null;
					// With more than one child under the parent object, child 0 is raised to half
					// the frame height. With more than two children, child 2 is also raised and
					// pushed forward by 0.75 in z.
					if (elementForEntity2.mParGameObject != null && elementForEntity2.mParGameObject.transform.childCount > 1)
					{
						gameObject = elementForEntity2.mParGameObject.transform.GetChild(0).gameObject;
					}
					if (gameObject != null)
					{
						gameObject.transform.localPosition = new Vector3(0f, frame.size.height / 2f, 0f);
					}
					gameObject = null;
					if (elementForEntity2.mParGameObject != null && elementForEntity2.mParGameObject.transform.childCount > 2)
					{
						gameObject = elementForEntity2.mParGameObject.transform.GetChild(2).gameObject;
					}
					if (gameObject != null)
					{
						gameObject.transform.localPosition = new Vector3(0f, frame.size.height / 2f, -0.75f);
					}
					// Animations load only for outside traffic sub types 2 and 3 and for the
					// entity IDs listed here.
					if ((entityType == SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic && (entitySubType == 2 || entitySubType == 3)) || inEntityID == 10087 || inEntityID == 10180 || inEntityID == 10088 || inEntityID == 10107 || inEntityID == 10113 || inEntityID == 10114)
					{
						sCGameObject.SetAndLoadAnimations();
					}
					if (entitySubType == 9 || entitySubType == 10)
					{
						if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
						{
							elementForEntity2.SetIsVisible(false);
						}
						sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					}
					else if (entitySubType == 4 || entitySubType == 5 || entitySubType == 18 || entitySubType == 20 || entitySubType == 21 || entitySubType == 23)
					{
						if (entitySubType == 23 && !SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
						{
							elementForEntity2.SetIsVisible(false);
						}
						sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					}
					else if (entitySubType == 15 || entitySubType == 16)
					{
						sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
						if (SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
						{
							elementForEntity2.SetIsVisible(false);
						}
					}
					if (SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(inEntityID))
					{
						ShowRedesignControlForObject(sCGameObject);
					}
					// Group 21 overrides the terrain group set above. The listed sub types and IDs
					// stay hidden while that group is locked.
					if (terrainGroupID == 21)
					{
						sCGameObject.SetTerrainGroupID(terrainGroupID);
						if (!SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(terrainGroupID) && (entitySubType == 25 || entitySubType == 24 || entitySubType == 26 || inEntityID == 10155 || inEntityID == 10156 || inEntityID == 10174 || inEntityID == 10162))
						{
							elementForEntity2.SetIsVisible(false);
						}
						if (entitySubType == 26)
						{
							sCGameObject.GotoInitialState();
						}
					}
					// Entities 10187 and 10190 are tied to terrain groups 24 and 25. While the
					// group is locked, the element and its first grandchild, if it has one, are
					// hidden. This assumes the parent object exists, because ground layers have none.
					if ((gameEntity.GetEntityID() == 10187 && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(24)) || (gameEntity.GetEntityID() == 10190 && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(25)))
					{
						elementForEntity2.SetIsVisible(false);
						if (elementForEntity2.mParGameObject.transform.childCount > 0 && elementForEntity2.mParGameObject.transform.GetChild(0).childCount > 0)
						{
							GameObject gameObject2 = elementForEntity2.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
							if (gameObject2 != null)
							{
								gameObject2.SetActive(value: false);
							}
						}
					}
					// Unlike the decorative branch, AddChild is skipped here when the layer
					// element is missing, and the element is then not released.
					if (cRenderElement != null && flag)
					{
						cRenderElement.AddChild(elementForEntity2);
						elementForEntity2.Release();
					}
				}
				else
				{
					CRenderElement renderElementRef2 = sCGameObject.GetRenderElementRef();
					// A reused element's scale is reset to 1 before it is placed, and UpdateScale
					// is applied again after the visibility changes.
					renderElementRef2.SetScaleValue(CGeometry.CPointMake(1f, 1f));
					CControlElement cControlElement5 = renderElementRef2.gameObject.GetComponent<CControlElement>();
					if (cControlElement5 != null)
					{
						cControlElement5.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
						cControlElement5.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
						cControlElement5.SetIsActive(inIsActive: true);
					}
					PlaceRenderElementInTerrain(renderElementRef2, tileMapInfo, inLayerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState);
					UpdateElementDetailsForEntity(renderElementRef2, gameEntity);
					if (entitySubType == 13)
					{
						renderElementRef2.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width + 1f));
					}
					else
					{
						renderElementRef2.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width));
					}
					sCGameObject.ReInitialize();
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					// On reuse, the unlock state of groups 24 and 25 is checked both ways, so the
					// element shows again once its group unlocks.
					if ((gameEntity.GetEntityID() == 10187 && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(24)) || (gameEntity.GetEntityID() == 10190 && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(25)))
					{
						if (sCGameObject.GetRenderElementRef() != null)
						{
							sCGameObject.HideObject();
							renderElementRef2.SetIsVisible(false);
							if (renderElementRef2.mParGameObject.transform.GetChild(0) != null && renderElementRef2.mParGameObject.transform.GetChild(0).GetChild(0) != null)
							{
								GameObject gameObject3 = renderElementRef2.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
								if (gameObject3 != null)
								{
									gameObject3.SetActive(value: false);
								}
							}
						}
					}
					else if ((gameEntity.GetEntityID() == 10187 && SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(24)) || (gameEntity.GetEntityID() == 10190 && SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(25)))
					{
						renderElementRef2.SetIsVisible(true);
						if (renderElementRef2.mParGameObject.transform.GetChild(0) != null && renderElementRef2.mParGameObject.transform.GetChild(0).GetChild(0) != null)
						{
							GameObject gameObject4 = renderElementRef2.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
							if (gameObject4 != null)
							{
								gameObject4.SetActive(value: true);
							}
						}
					}
					if (entitySubType == 9 || entitySubType == 10)
					{
						if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
						{
							renderElementRef2.SetIsVisible(false);
						}
						sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					}
					else if (entitySubType == 4 || entitySubType == 5 || entitySubType == 18 || entitySubType == 20 || entitySubType == 21 || entitySubType == 23)
					{
						if (entitySubType == 23 && !SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
						{
							renderElementRef2.SetIsVisible(false);
						}
						sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					}
					else if (entitySubType == 15 || entitySubType == 16)
					{
						sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
						if (SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
						{
							sCGameObject.HideObject();
						}
					}
					renderElementRef2.UpdateScale();
					if (terrainGroupID == 21)
					{
						sCGameObject.SetTerrainGroupID(terrainGroupID);
						if (!SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(terrainGroupID) && (entitySubType == 25 || entitySubType == 24 || entitySubType == 26 || inEntityID == 10155 || inEntityID == 10156 || inEntityID == 10174 || inEntityID == 10162))
						{
							sCGameObject.HideObject();
						}
						if (entitySubType == 26)
						{
							sCGameObject.GotoInitialState();
						}
					}
					if (cRenderElement != null && flag)
					{
						cRenderElement.AddChild(renderElementRef2);
						renderElementRef2.Release();
					}
				}
			}
			else if (entityType == SCGameEntityTypes.eSCGameEntityTypeStore || entityType == SCGameEntityTypes.eSCGameEntityTypeSpecial)
			{
				string text2 = "Objects";
				cRenderElement = tileMapInfo.GetTileMapLayerRenderElement(text2);
				if (sCGameObject == null || (sCGameObject != null && sCGameObject.GetRenderElementRef() == null))
				{
					CRenderElement elementForEntity3 = GetElementForEntity(gameEntity as SCTiledGameEntity, text2);
					CControlElement cControlElement6 = elementForEntity3.gameObject.GetComponent<CControlElement>();
					if (cControlElement6 == null)
					{
						cControlElement6 = elementForEntity3.gameObject.AddComponent<CControlElement>();
					}
					cControlElement6.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
					cControlElement6.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
					cControlElement6.SetIsActive(inIsActive: true);
					// Pixel alpha hit testing is turned on for special items but left off for new
					// stores; reused stores always get it.
					if (entityType != SCGameEntityTypes.eSCGameEntityTypeStore)
					{
						cControlElement6.SetCheckForAlpha(true);
					}
					PlaceRenderElementInTerrain(elementForEntity3, tileMapInfo, text2, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState, isFlipped);
					UpdateElementDetailsForEntity(elementForEntity3, gameEntity);
					elementForEntity3.SetTag(SC_OBJECT_ITEM_ELE_TAG);
					elementForEntity3.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width));
					sCGameObject = SCGameObjectCreator.CreateGameObject(inEntityType, inEntityID, elementForEntity3);
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					CRect frame2 = elementForEntity3.GetFrame();
					GameObject gameObject5 = null;
					if (elementForEntity3.mParGameObject != null && elementForEntity3.mParGameObject.transform.childCount > 1)
					{
						gameObject5 = elementForEntity3.mParGameObject.transform.GetChild(0).gameObject;
					}
					if (gameObject5 != null)
					{
						gameObject5.transform.localPosition = new Vector3(0f, frame2.size.height / 2f, 0f);
					}
					gameObject5 = null;
					if (elementForEntity3.mParGameObject != null && elementForEntity3.mParGameObject.transform.childCount > 2)
					{
						gameObject5 = elementForEntity3.mParGameObject.transform.GetChild(2).gameObject;
					}
					if (gameObject5 != null)
					{
						gameObject5.transform.localPosition = new Vector3(0f, frame2.size.height / 2f, -0.75f);
					}
					// Special items of sub type 6 are made clear and hidden, although they are
					// still placed and registered.
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeSpecial && entitySubType == 6 && sCGameObject.GetRenderElementRef() != null)
					{
						sCGameObject.GetRenderElementRef().SetColor(SCDefaults.SC_CLEAR_COLOR);
						sCGameObject.HideObject();
					}
					if (cRenderElement != null && flag)
					{
						cRenderElement.AddChild(elementForEntity3);
						elementForEntity3.Release();
					}
				}
				else
				{
					CRenderElement renderElementRef3 = sCGameObject.GetRenderElementRef();
					CControlElement cControlElement7 = renderElementRef3.gameObject.GetComponent<CControlElement>();
					if (cControlElement7 == null)
					{
						cControlElement7 = renderElementRef3.gameObject.AddComponent<CControlElement>();
					}
					cControlElement7.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
					cControlElement7.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
					cControlElement7.SetIsActive(inIsActive: true);
					cControlElement7.SetCheckForAlpha(true);
					PlaceRenderElementInTerrain(renderElementRef3, tileMapInfo, text2, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState, isFlipped);
					UpdateElementDetailsForEntity(renderElementRef3, gameEntity);
					renderElementRef3.SetTag(SC_OBJECT_ITEM_ELE_TAG);
					renderElementRef3.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width));
					sCGameObject.ReInitialize();
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeSpecial && entitySubType == 6 && sCGameObject.GetRenderElementRef() != null)
					{
						sCGameObject.GetRenderElementRef().SetColor(SCDefaults.SC_CLEAR_COLOR);
						sCGameObject.HideObject();
					}
					if (cRenderElement != null && flag)
					{
						cRenderElement.AddChild(renderElementRef3);
						renderElementRef3.Release();
					}
				}
			}
			else if (entityType == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart)
			{
				string inLayerName2 = "Ground";
				// Parking lot sub types 2 to 4 go on "Objects". All others go on "Ground", which
				// is built without a parent game object.
				inLayerName2 = ((entitySubType == 2 || entitySubType == 3 || entitySubType == 4) ? "Objects" : "Ground");
				cRenderElement = tileMapInfo.GetTileMapLayerRenderElement(inLayerName2);
				if (sCGameObject == null || (sCGameObject != null && sCGameObject.GetRenderElementRef() == null))
				{
					bool parGONeeded2 = true;
					if (inLayerName2 == "GroundBase" || inLayerName2 == "Ground")
					{
						parGONeeded2 = false;
					}
					CRenderElement elementForEntity4 = GetElementForEntity(gameEntity as SCTiledGameEntity, inLayerName2);
					elementForEntity4.ParGONeeded = parGONeeded2;
					CControlElement cControlElement8 = elementForEntity4.gameObject.GetComponent<CControlElement>();
					if (cControlElement8 == null)
					{
						cControlElement8 = elementForEntity4.gameObject.AddComponent<CControlElement>();
					}
					cControlElement8.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
					cControlElement8.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
					cControlElement8.SetIsActive(inIsActive: true);
					if (entitySubType == 1)
					{
						elementForEntity4.SetIsRhombus(true);
					}
					PlaceRenderElementInTerrain(elementForEntity4, tileMapInfo, inLayerName2, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState);
					UpdateElementDetailsForEntity(elementForEntity4, gameEntity);
					elementForEntity4.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width));
					sCGameObject = SCGameObjectCreator.CreateGameObject(inEntityType, inEntityID, elementForEntity4);
					// The terrain group is set before registering, because the locked check below
					// reads it back from the object.
					sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					// Locked parking parts of sub types 1, 2 and 4 are hidden and their touch
					// handling is turned off, so they cannot be selected.
					if ((entitySubType == 2 || entitySubType == 1 || entitySubType == 4) && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(sCGameObject.GetTerrainGroupID()))
					{
						sCGameObject.HideObject();
						cControlElement8.SetIsActive(inIsActive: false);
					}
					if (cRenderElement != null && flag)
					{
						cRenderElement.AddChild(elementForEntity4);
						elementForEntity4.Release();
					}
				}
				else
				{
					CRenderElement renderElementRef4 = sCGameObject.GetRenderElementRef();
					CControlElement cControlElement9 = renderElementRef4.gameObject.GetComponent<CControlElement>();
					if (cControlElement9 == null)
					{
						cControlElement9 = renderElementRef4.gameObject.AddComponent<CControlElement>();
					}
					cControlElement9.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
					cControlElement9.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
					cControlElement9.SetIsActive(inIsActive: true);
					if (entitySubType == 1)
					{
						renderElementRef4.SetIsRhombus(true);
					}
					PlaceRenderElementInTerrain(renderElementRef4, tileMapInfo, inLayerName2, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState);
					UpdateElementDetailsForEntity(renderElementRef4, gameEntity);
					renderElementRef4.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width));
					sCGameObject.ReInitialize();
					sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					if ((entitySubType == 2 || entitySubType == 1 || entitySubType == 4) && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(sCGameObject.GetTerrainGroupID()))
					{
						sCGameObject.HideObject();
						cControlElement9.SetIsActive(inIsActive: false);
					}
					if (cRenderElement != null && flag)
					{
						cRenderElement.AddChild(renderElementRef4);
						renderElementRef4.Release();
					}
				}
			}
			else
			{
				// All remaining types are built as a container element taken from the animation
				// controller. The container holds the item element tagged SC_OBJECT_ITEM_ELE_TAG,
				// an optional sub element, and a base element tagged SC_OBJECT_BASE_ELE_TAG.
				CRenderElement renderElement = null;
				string text3 = "Objects";
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 24)
				{
					text3 = "ObjectBase";
				}
				cRenderElement = tileMapInfo.GetTileMapLayerRenderElement(text3);
				if (sCGameObject == null || (sCGameObject != null && sCGameObject.GetRenderElementRef() == null))
				{
					CRenderElement elementForEntity5 = GetElementForEntity(gameEntity as SCTiledGameEntity, text3, false);
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == 7 || entitySubType == 35 || entitySubType == 6))
					{
						renderElement = SCUnityAnimationController.Instance().GetClonedRenderElement();
					}
					else if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (entitySubType == 2 || entitySubType == 3))
					{
						renderElement = SCUnityAnimationController.Instance().GetClonedRenderElement();
						// Farm item sub types 2 and 3 use a plain container with no touch
						// component, and their item element starts hidden.
						elementForEntity5.SetIsVisible(false);
					}
					else
					{
						// This line assumes GetClonedControlElement returns a non-null value, and
						// the lookup on the line after the null check assumes the render element
						// is non-null.
						renderElement = SCUnityAnimationController.Instance().GetClonedControlElement().renderElement;
						if (renderElement != null)
						{
							CControlElement cControlElement10 = renderElement.gameObject.GetComponent<CControlElement>();
							if (cControlElement10 == null)
							{
								cControlElement10 = renderElement.gameObject.AddComponent<CControlElement>();
							}
							cControlElement10.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
							cControlElement10.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
							cControlElement10.SetIsActive(inIsActive: true);
						}
						CControlElement component = renderElement.GetComponent<CControlElement>();
						if (!object.ReferenceEquals(component, null))
						{
							component.SetCheckForAlpha(true);
							if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (entitySubType == 5 || entitySubType == 4))
							{
								component.SetAlphaCheckScale(10);
							}
							// Appliance sub types 2 and 6 get an alpha check scale of 10, but
							// pixel alpha testing is then turned off for them again.
							if (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance && (entitySubType == 2 || entitySubType == 6))
							{
								component.SetAlphaCheckScale(10);
							}
							if (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance && (entitySubType == 2 || entitySubType == 6))
							{
								component.SetCheckForAlpha(false);
							}
						}
					}
					SCTiledGameEntity sCGameEntity = gameEntity as SCTiledGameEntity;
					PlaceRenderElementInTerrain(renderElement, tileMapInfo, text3, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState, isFlipped);
					renderElement.SortingLayer = text3;
					// The container itself is drawn clear, so only its children are visible.
					renderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
					UpdateElementDetailsForEntity(elementForEntity5, gameEntity);
					elementForEntity5.SetTag(SC_OBJECT_ITEM_ELE_TAG);
					CRect cRect = renderElement.GetFrame();
					// The item sits at the container's origin and shares the container's size.
					cRect.origin = CGeometry.CPointZero;
					elementForEntity5.SetFrame(cRect);
					GameObject gameObject6 = null;
					if (elementForEntity5.mParGameObject != null && elementForEntity5.mParGameObject.transform.childCount > 1)
					{
						gameObject6 = elementForEntity5.mParGameObject.transform.GetChild(0).gameObject;
					}
					if (gameObject6 != null)
					{
						gameObject6.transform.localPosition = new Vector3(0f, cRect.size.height / 2f, 0f);
					}
					gameObject6 = null;
					if (elementForEntity5.mParGameObject != null && elementForEntity5.mParGameObject.transform.childCount > 2)
					{
						gameObject6 = elementForEntity5.mParGameObject.transform.GetChild(2).gameObject;
					}
					if (gameObject6 != null)
					{
						gameObject6.transform.localPosition = new Vector3(0f, cRect.size.height / 2f, -0.75f);
					}
					elementForEntity5.UpdateSortingLayer(text3);
					// The item must be a child of the container before the container is placed
					// again below, so that the later ChildWithTag lookup can find it.
					renderElement.AddChild(elementForEntity5);
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (entitySubType == 1 || entitySubType == 4 || entitySubType == 5))
					{
						CRenderElement clonedRenderElement = SCUnityAnimationController.Instance().GetClonedRenderElement();
						CSize sizeForTileSize = tileMapInfo.GetSizeForTileSize(sCGameEntity.GetDimension());
						CPoint drawOffset = sCGameEntity.GetDrawOffset();
						// The sub element covers the item's footprint. It is shifted left by half
						// the footprint width and up by the footprint height plus the base height.
						// For example, a footprint of 100 by 50, a base height of 20 and an offset
						// of (0, 0) give a frame at (-50, -70) with size 100 by 50.
						drawOffset.x -= sizeForTileSize.width / 2f;
						drawOffset.y -= sizeForTileSize.height + sCGameEntity.GetBaseHeight();
						clonedRenderElement.SetFrame(CGeometry.CRectMake(drawOffset.x, drawOffset.y, sizeForTileSize.width, sizeForTileSize.height));
						clonedRenderElement.SetTag(SC_OBJECT_ITEM_SUB_TAG);
						clonedRenderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
						clonedRenderElement.SetIsVisible(false);
						renderElement.AddChild(clonedRenderElement);
						clonedRenderElement.Release();
					}
					elementForEntity5.Release();
					// The container is placed a second time, now that its children are attached.
					PlaceRenderElementInTerrain(renderElement, tileMapInfo, text3, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState, isFlipped);
					CRenderElement cRenderElement2 = renderElement.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
					UpdateElementDetailsForEntity(cRenderElement2, gameEntity);
					if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
					{
						renderElement.SetIsVisible(false);
					}
					sCGameObject = SCGameObjectCreator.CreateGameObject(inEntityType, inEntityID, renderElement);
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					sCGameObject.GotoInitialState();
					sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					if (inObjectID == 0)
					{
						PrepareSubObjects(sCGameObject);
					}
					sCGameObject.GetRenderElementRef().BringToFront();
					SCGameEntity gameEntityRef = sCGameObject.GetGameEntityRef();
					// The sub type is read before the null check on the same reference, so a null
					// entity would fail on this line first.
					int num = (int)gameEntityRef.GetEntitySubType();
					if (gameEntityRef != null)
					{
						if (gameEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (num == 9 || num == 12 || num == 22 || num == 10 || num == 19 || num == 20 || num == 23 || num == 21 || num == 30 || num == 31 || num == 33 || num == 32))
						{
							// For these decorative sub types, the flip is recomputed from the
							// tile, and the frame is rebuilt from the "Objects" cell with the
							// resulting flip.
							if (ShouldCurrentObjectBeFlipped(sCGameObject, inTileCoord, sCGameObject.GetIsObjectFlipped()))
							{
								sCGameObject.SetIsObjectFlipped(true);
							}
							else
							{
								sCGameObject.SetIsObjectFlipped(false);
							}
							CRenderElement renderElementRef5 = sCGameObject.GetRenderElementRef();
							CRect cellFrame = GetCellFrame(tileMapInfo, "Objects", (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntityRef as SCTiledGameEntity, (int)sCGameObject.GetObjectState(), sCGameObject.GetIsObjectFlipped());
							renderElementRef5.SetFrame(cellFrame);
							renderElementRef5.SetZOrder((int)(inTileCoord.y + inTileCoord.x));
						}
						else if (gameEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (num == 6 || num == 7 || num == 35))
						{
							CRenderElement renderElementRef6 = sCGameObject.GetRenderElementRef();
							renderElementRef6.SetZOrder((int)(inTileCoord.y + inTileCoord.x));
						}
					}
					// Farm item sub types 2 and 3 get no redesign control and no placement tint.
					if (gameEntityRef.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeFarmItems || (num != 2 && num != 3))
					{
						ShowRedesignControlForObject(sCGameObject);
					}
					CRenderElement cRenderElement3 = SCUnityAnimationController.Instance().GetClonedRenderElement();
					cRenderElement3.SetTag(SC_OBJECT_BASE_ELE_TAG);
					renderElement.AddChild(cRenderElement3);
					// The base element is sent behind the item so the tint shows under it.
					cRenderElement3.SendToBack();
					cRenderElement3.SetIsObjectBaseElement(true);
					PrepareBaseRectElement(sCGameObject);
					if (gameEntityRef.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeFarmItems || (num != 2 && num != 3))
					{
						// The base is tinted light green where the item can be placed and light
						// red where it cannot. A bad placement found while loading from the
						// profile is flagged to the interface.
						if (sCGameObject.CanItemBePlacedAtCurrentPosition())
						{
							List<CRenderElement> subElements = cRenderElement3.GetSubElements();
							for (int i = 0; i < subElements.Count; i++)
							{
								if (subElements[i] != null)
								{
									subElements[i].SetColor(SCDefaults.SC_GREEN_LT_COLOR);
								}
							}
						}
						else
						{
							List<CRenderElement> subElements2 = cRenderElement3.GetSubElements();
							for (int j = 0; j < subElements2.Count; j++)
							{
								if (subElements2[j] != null)
								{
									subElements2[j].SetColor(SCDefaults.SC_RED_LT_COLOR);
								}
							}
							if (mIsLoadingDataFromProfile)
							{
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetHasObjectPlacementDefect(inHasDefect: true);
							}
						}
					}
					cRenderElement3.Release();
					// Here the container is added to the layer without a release. The shared code
					// after the if and else adds and releases it again whenever the flag is set.
					if (cRenderElement != null && flag)
					{
						cRenderElement.AddChild(renderElement);
					}
				}
				else
				{
					renderElement = sCGameObject.GetRenderElementRef();
					CRenderElement cRenderElement4 = renderElement.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
					CControlElement cControlElement11 = renderElement.gameObject.GetComponent<CControlElement>();
					if (cControlElement11 != null)
					{
						cControlElement11.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
						cControlElement11.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
						cControlElement11.SetIsActive(inIsActive: true);
					}
					// Helper, help and watering indicators left from the item's earlier use are
					// removed before it is placed again.
					CRenderElement cRenderElement5 = renderElement.ChildWithTag(SC_HELPER_INDICATOR_TAG, false);
					if (cRenderElement5 != null)
					{
						cRenderElement5.RemoveFromParent();
					}
					cRenderElement5 = renderElement.ChildWithTag(SC_HELP_INDICATOR_TAG, false);
					if (cRenderElement5 != null)
					{
						cRenderElement5.RemoveFromParent();
					}
					cRenderElement5 = renderElement.ChildWithTag(SC_WATERING_INDICATOR_TAG, false);
					if (cRenderElement5 != null)
					{
						cRenderElement5.RemoveFromParent();
					}
					SCTiledGameEntity sCTiledGameEntity = gameEntity as SCTiledGameEntity;
					PlaceRenderElementInTerrain(renderElement, tileMapInfo, text3, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState, isFlipped);
					renderElement.SortingLayer = text3;
					renderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
					UpdateElementDetailsForEntity(cRenderElement4, gameEntity);
					cRenderElement4.UpdateSortingLayer(text3);
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (entitySubType == 1 || entitySubType == 4 || entitySubType == 5))
					{
						CRenderElement cRenderElement6 = renderElement.ChildWithTag(SC_OBJECT_ITEM_SUB_TAG);
						CSize sizeForTileSize2 = tileMapInfo.GetSizeForTileSize(sCTiledGameEntity.GetDimension());
						CPoint drawOffset2 = sCTiledGameEntity.GetDrawOffset();
						drawOffset2.x -= sizeForTileSize2.width / 2f;
						drawOffset2.y -= sizeForTileSize2.height + sCTiledGameEntity.GetBaseHeight();
						cRenderElement6.SetFrame(CGeometry.CRectMake(drawOffset2.x, drawOffset2.y, sizeForTileSize2.width, sizeForTileSize2.height));
						cRenderElement6.SetColor(SCDefaults.SC_CLEAR_COLOR);
						cRenderElement6.SetIsVisible(false);
					}
					if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
					{
						renderElement.SetIsVisible(false);
					}
					sCGameObject.ReInitialize();
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					if (inObjectID == 0)
					{
						PrepareSubObjects(sCGameObject);
					}
					sCGameObject.GetRenderElementRef().BringToFront();
					sCGameObject.GotoInitialState();
					SCGameEntity gameEntityRef2 = sCGameObject.GetGameEntityRef();
					int num2 = (int)gameEntityRef2.GetEntitySubType();
					if (gameEntityRef2 != null)
					{
						if (gameEntityRef2.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (num2 == 9 || num2 == 12 || num2 == 22 || num2 == 10 || num2 == 19 || num2 == 20 || num2 == 23 || num2 == 21 || num2 == 30 || num2 == 31 || num2 == 33 || num2 == 32))
						{
							if (ShouldCurrentObjectBeFlipped(sCGameObject, inTileCoord, sCGameObject.GetIsObjectFlipped()))
							{
								sCGameObject.SetIsObjectFlipped(true);
							}
							else
							{
								sCGameObject.SetIsObjectFlipped(false);
							}
							CRenderElement renderElementRef7 = sCGameObject.GetRenderElementRef();
							CRect cellFrame2 = GetCellFrame(tileMapInfo, "Objects", (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntityRef2 as SCTiledGameEntity, (int)sCGameObject.GetObjectState(), sCGameObject.GetIsObjectFlipped());
							renderElementRef7.SetFrame(cellFrame2);
							renderElementRef7.SetZOrder((int)(inTileCoord.y + inTileCoord.x));
						}
						else if (gameEntityRef2.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (num2 == 6 || num2 == 7 || num2 == 35))
						{
							CRenderElement renderElementRef8 = sCGameObject.GetRenderElementRef();
							renderElementRef8.SetZOrder((int)(inTileCoord.y + inTileCoord.x));
						}
					}
					if (gameEntity.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeFarmItems || (num2 != 2 && num2 != 3))
					{
						ShowRedesignControlForObject(sCGameObject);
					}
					CRenderElement cRenderElement7 = renderElement.ChildWithTag(SC_OBJECT_BASE_ELE_TAG);
					PrepareBaseRectElement(sCGameObject);
					// On reuse, the base element is shown again before the tint is applied.
					cRenderElement7.SetIsVisible(true);
					if (gameEntityRef2.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeFarmItems || (num2 != 2 && num2 != 3))
					{
						if (sCGameObject.CanItemBePlacedAtCurrentPosition())
						{
							List<CRenderElement> subElements3 = cRenderElement7.GetSubElements();
							for (int k = 0; k < subElements3.Count; k++)
							{
								if (subElements3[k] != null)
								{
									subElements3[k].SetColor(SCDefaults.SC_GREEN_LT_COLOR);
								}
							}
						}
						else
						{
							List<CRenderElement> subElements4 = cRenderElement7.GetSubElements();
							for (int l = 0; l < subElements4.Count; l++)
							{
								if (subElements4[l] != null)
								{
									subElements4[l].SetColor(SCDefaults.SC_RED_LT_COLOR);
								}
							}
						}
					}
				}
				if (cRenderElement != null && flag)
				{
					cRenderElement.AddChild(renderElement);
					renderElement.Release();
				}
			}
			// Every returned object passes through SwitchMode, whichever branch built it.
			SwitchMode(sCGameObject);
			return sCGameObject;
		}
	}
}
