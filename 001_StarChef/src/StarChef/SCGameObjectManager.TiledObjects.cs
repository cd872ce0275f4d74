/*
 * Builds or reuses the scene object for one tiled entity at a tile coordinate and attaches its
 * render element to a named tile map layer. GetNewTiledGameObject looks up the entity and picks
 * one of five branches by entity type. In each branch it either creates a new render element and
 * game object or, when a stored object for the same type and id still holds a render element,
 * places and reinitializes that one again. Each branch runs roughly the same sequence: choose the
 * layer, set up touch handling, place the element in the terrain, set the z order, register the
 * object and set its tile position, apply unlock-based visibility, then attach to the layer when
 * addToLayer allows it. The tile map scene is resolved once and cached in mTilemapScene, and each
 * path that finds an entity ends with SwitchMode.
 */
using System.Collections.Generic;
using Neuron;
using UnityEngine;

namespace StarChef
{
	public partial class SCGameObjectManager
	{
		/// <summary>
		/// Returns null when the entity lookup fails, before any element is built; otherwise
		/// returns the created or reused object. inObjectID is the registration id and, compared
		/// with kCachedObjectIdStart, decides whether the element is attached to a layer here; zero
		/// also triggers PrepareSubObjects in the decorative and default branches. inObjectState
		/// reaches placement as an int, and isFlipped reaches placement only in the store and
		/// special branch and the default branch.
		/// </summary>
		public SCGameObject GetNewTiledGameObject(CPoint inTileCoord, SCGameEntityTypes inEntityType, uint inEntityID, uint inObjectID = 0u, SCGameObjectStates inObjectState = SCGameObjectStates.eSCGameObjectStateZero, bool isFlipped = false)
		{
			// The tile map scene is found once through the current scene's SCMainScene and kept in
			// the field, so later calls skip the lookup; every touch handler added below comes
			// from this cached scene.
			if (mTilemapScene == null)
			{
				mTilemapScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
			}
			CTileMap tileMapInfo = mTilemapScene.GetTileMapInfo();
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityType, inEntityID);
			// The terrain group id is read before the entity null check; the terrain branch later
			// compares it with group 21.
			int terrainGroupID = SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord);
			if (gameEntity == null)
			{
				return null;
			}
			SCGameObject sCGameObject = null;
			CRenderElement layerElement = null;
			// Objects with ids at or above kCachedObjectIdStart are still built, placed and
			// registered, but every AddChild to a layer below is skipped for them.
			bool addToLayer = inObjectID < kCachedObjectIdStart;
			SCGameEntityTypes entityType = gameEntity.GetEntityType();
			uint entitySubType = gameEntity.GetEntitySubType();
			// A stored object for this entity type and id is reused only if it still holds a
			// render element; each branch tests this and otherwise builds a fresh element and
			// object.
			sCGameObject = GetGameObjectStoreMap(entityType, inEntityID);
			// Decorative entities of these fourteen sub types go through this branch; every other
			// decorative sub type falls to the last branch, which wraps the item in a container
			// element.
			if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == 2 || entitySubType == 16 || entitySubType == 27 || entitySubType == 3 || entitySubType == 14 || entitySubType == 25 || entitySubType == 5 || entitySubType == 15 || entitySubType == 26 || entitySubType == 4 || entitySubType == 17 || entitySubType == 28 || entitySubType == 13 || entitySubType == 37))
			{
				string layerName = "Objects";
				// Sub types 3, 5, 14, 15, 25 and 26 go on "ObjectBase"; the remaining eight sub
				// types of the list above stay on "Objects".
				layerName = ((entitySubType == 3 || entitySubType == 5 || entitySubType == 15 || entitySubType == 26 || entitySubType == 14 || entitySubType == 25) ? "ObjectBase" : "Objects");
				layerElement = tileMapInfo.GetTileMapLayerRenderElement(layerName);
				if (sCGameObject == null || (sCGameObject != null && sCGameObject.GetRenderElementRef() == null))
				{
					CRenderElement elementForEntity = GetElementForEntity(gameEntity as SCTiledGameEntity, layerName);
					// An existing control component on the element is reused if present, so a
					// second one is not attached.
					CControlElement cControlElement = elementForEntity.gameObject.GetComponent<CControlElement>();
					if (cControlElement == null)
					{
						cControlElement = elementForEntity.gameObject.AddComponent<CControlElement>();
					}
					// The sub types left after these exclusions are 3, 5, 14, 15, 25, 26 and 37,
					// so every "ObjectBase" sub type plus 37 is marked as a rhombus.
					if (entitySubType != 2 && entitySubType != 16 && entitySubType != 27 && entitySubType != 4 && entitySubType != 17 && entitySubType != 28 && entitySubType != 13)
					{
						elementForEntity.SetIsRhombus(true);
					}
					elementForEntity.SetTag(SC_OBJECT_ITEM_ELE_TAG);
					// Both touch begin and touch end are routed to the tile map scene, and the
					// control is switched on.
					cControlElement.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
					cControlElement.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
					cControlElement.SetIsActive(inIsActive: true);
					UpdateElementDetailsForEntity(elementForEntity, gameEntity);
					PlaceRenderElementInTerrain(elementForEntity, tileMapInfo, layerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState);
					// Decorative objects in this branch sort by x + y with no width term; a tile
					// at (4, 6) gets z order 10.
					elementForEntity.SetZOrder((int)inTileCoord.x + (int)inTileCoord.y);
					// Objects on a tile that is still locked are built and registered but kept
					// invisible.
					if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
					{
						elementForEntity.SetIsVisible(false);
					}
					// The element is fully placed, detailed and ordered before CreateGameObject
					// wraps it.
					sCGameObject = SCGameObjectCreator.CreateGameObject(inEntityType, inEntityID, elementForEntity);
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					// Only a freshly created object is sent to its initial state here; the reuse
					// path below calls ReInitialize instead.
					sCGameObject.GotoInitialState();
					sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					// Sub objects are prepared only for the default object id 0; explicit ids skip
					// this step.
					if (inObjectID == 0)
					{
						PrepareSubObjects(sCGameObject);
					}
					if (addToLayer)
					{
						// AddChild and Release come as a pair, once per attached element; objects
						// with cached ids keep their element unattached and unreleased here.
						layerElement.AddChild(elementForEntity);
						elementForEntity.Release();
					}
				}
				else
				{
					// Reuse path: the existing element is placed again first and then updated, the
					// reverse of the new path's order, and its tag, touch targets, z order and
					// lock visibility are applied as for a new element.
					CRenderElement renderElementRef = sCGameObject.GetRenderElementRef();
					PlaceRenderElementInTerrain(renderElementRef, tileMapInfo, layerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState);
					UpdateElementDetailsForEntity(renderElementRef, gameEntity);
					renderElementRef.SetTag(SC_OBJECT_ITEM_ELE_TAG);
					CControlElement cControlElement = renderElementRef.gameObject.GetComponent<CControlElement>();
					if (cControlElement == null)
					{
						cControlElement = renderElementRef.gameObject.AddComponent<CControlElement>();
					}
					cControlElement.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
					cControlElement.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
					cControlElement.SetIsActive(inIsActive: true);
					CPoint coord = inTileCoord;
					renderElementRef.SetZOrder((int)coord.x + (int)coord.y);
					if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
					{
						renderElementRef.SetIsVisible(false);
					}
					// ReInitialize stands in for GotoInitialState on a reused object, and the
					// object is registered again under the id given to this call.
					sCGameObject.ReInitialize();
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					if (inObjectID == 0)
					{
						PrepareSubObjects(sCGameObject);
					}
					if (addToLayer)
					{
						layerElement.AddChild(renderElementRef);
						renderElementRef.Release();
					}
				}
			}
			else if (entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain || entityType == SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic)
			{
				// Terrain and outside traffic share this branch; the layer chosen below also
				// decides the ParGONeeded flag of the element.
				string layerName = "Ground";
				bool parGONeeded = true;
				// Sub type 1 goes to "GroundBase". The long list, with the construction fences (29,
				// 30) that the land expansion places on "Objects", goes to "Objects". Sub types 19,
				// 23, 25 and 26 go to "ObjectBase". Every other sub type stays on "Ground".
				layerName = ((entitySubType == 1) ? "GroundBase" : ((entitySubType == 7 || entitySubType == 6 || entitySubType == 5 || entitySubType == 16 || entitySubType == 20 || entitySubType == 8 || entitySubType == 9 || entitySubType == 10 || entitySubType == 11 || entitySubType == 12L || entitySubType == 13L || entitySubType == 14L || entitySubType == 28 || entitySubType == 17 || entitySubType == 27 || entitySubType == 21L || entitySubType == 29 || entitySubType == 30) ? "Objects" : ((entitySubType != 19 && entitySubType != 23 && entitySubType != 25 && entitySubType != 26) ? "Ground" : "ObjectBase")));
				// Outside traffic always lands on "Objects", overriding the sub type mapping
				// above.
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic)
				{
					layerName = "Objects";
				}
				layerElement = tileMapInfo.GetTileMapLayerRenderElement(layerName);
				if (sCGameObject == null || (sCGameObject != null && sCGameObject.GetRenderElementRef() == null))
				{
					CRenderElement elementForEntity = GetElementForEntity(gameEntity as SCTiledGameEntity, layerName, false);
					if (entityType != SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic)
					{
						// These six terrain sub types always receive a touch control here; other
						// terrain sub types get one added here only inside terrain group 21.
						if (entitySubType == 7 || entitySubType == 8 || entitySubType == 14 || entitySubType == 28 || entitySubType == 17 || entitySubType == 27)
						{
							CControlElement cControlElement = elementForEntity.gameObject.AddComponent<CControlElement>();
							if (cControlElement == null)
							{
								cControlElement = elementForEntity.gameObject.AddComponent<CControlElement>();
							}
							cControlElement.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
							cControlElement.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
							cControlElement.SetIsActive(inIsActive: true);
						}
						else
						{
							// Terrain elements on the two ground layers get ParGONeeded false;
							// those on "Objects" and "ObjectBase" keep it true.
							if (layerName == "GroundBase" || layerName == "Ground")
							{
								parGONeeded = false;
							}
							if (terrainGroupID == 21)
							{
								CControlElement cControlElement = elementForEntity.gameObject.AddComponent<CControlElement>();
								cControlElement.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
								cControlElement.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
								cControlElement.SetIsActive(inIsActive: true);
							}
							// Terrain sub types 1 to 4 are marked as rhombus; by the mapping above
							// 1 sits on "GroundBase" and 2 to 4 on "Ground".
							if (entitySubType == 1 || entitySubType == 4 || entitySubType == 3 || entitySubType == 2)
							{
								elementForEntity.SetIsRhombus(true);
							}
						}
					}
					else if (layerName == "GroundBase" || layerName == "Ground")
					{
						parGONeeded = false;
					}
					// The flag is set before placement, and mParGameObject is read only after it,
					// when children are repositioned below.
					elementForEntity.ParGONeeded = parGONeeded;
					PlaceRenderElementInTerrain(elementForEntity, tileMapInfo, layerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState);
					UpdateElementDetailsForEntity(elementForEntity, gameEntity);
					// Terrain z order subtracts the footprint width: tile (10, 4) with width 3
					// gives 10 + 4 - 3 = 11, and sub type 13 adds 1 to give 12; the float result
					// is truncated to int.
					if (entitySubType == 13)
					{
						elementForEntity.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width + 1f));
					}
					else
					{
						elementForEntity.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width));
					}
					sCGameObject = SCGameObjectCreator.CreateGameObject(inEntityType, inEntityID, elementForEntity);
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					// Only these four sub types are sent to their initial state right after
					// creation; sub type 26 gets it later, inside group 21.
					if (entitySubType == 17 || entitySubType == 14 || entitySubType == 27 || entitySubType == 28)
					{
						sCGameObject.GotoInitialState();
					}
					// If the parent object has at least two children, child 0 is raised by half
					// the element's frame height; with at least three, child 2 is raised too and
					// set to z -0.75. For a frame 80 high both end up at y 40.
					CRect frame = elementForEntity.GetFrame();
					GameObject childObject = null;
					if (elementForEntity.mParGameObject != null && elementForEntity.mParGameObject.transform.childCount > 1)
					{
						childObject = elementForEntity.mParGameObject.transform.GetChild(0).gameObject;
					}
					if (childObject != null)
					{
						childObject.transform.localPosition = new Vector3(0f, frame.size.height / 2f, 0f);
					}
					childObject = null;
					if (elementForEntity.mParGameObject != null && elementForEntity.mParGameObject.transform.childCount > 2)
					{
						childObject = elementForEntity.mParGameObject.transform.GetChild(2).gameObject;
					}
					if (childObject != null)
					{
						childObject.transform.localPosition = new Vector3(0f, frame.size.height / 2f, -0.75f);
					}
					// Animations are loaded for outside traffic sub types 2 and 3 and for these
					// six entity ids whatever their sub type.
					if ((entityType == SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic && (entitySubType == 2 || entitySubType == 3)) || inEntityID == 10087 || inEntityID == 10180 || inEntityID == 10088 || inEntityID == 10107 || inEntityID == 10113 || inEntityID == 10114)
					{
						sCGameObject.SetAndLoadAnimations();
					}
					// Unlock handling by sub type: 9 and 10 hide while the tile is locked; 4, 5,
					// 18, 20, 21 and 23 take the group id, with 23 also hidden while locked; 15
					// and 16 are hidden once the tile is unlocked. Other sub types get no terrain
					// group id here unless the group is 21.
					if (entitySubType == 9 || entitySubType == 10)
					{
						if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
						{
							elementForEntity.SetIsVisible(false);
						}
						sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					}
					else if (entitySubType == 4 || entitySubType == 5 || entitySubType == 18 || entitySubType == 20 || entitySubType == 21 || entitySubType == 23)
					{
						if (entitySubType == 23 && !SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
						{
							elementForEntity.SetIsVisible(false);
						}
						sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					}
					else if (entitySubType == 15 || entitySubType == 16)
					{
						sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
						if (SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
						{
							elementForEntity.SetIsVisible(false);
						}
					}
					// Restaurant board entities get the redesign control as soon as they are
					// created.
					if (SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(inEntityID))
					{
						ShowRedesignControlForObject(sCGameObject);
					}
					// Inside group 21 the group id is stored again; while the group is locked, sub
					// types 24, 25 and 26 and four listed entity ids stay hidden, and sub type 26
					// goes to its initial state whether locked or not.
					if (terrainGroupID == 21)
					{
						sCGameObject.SetTerrainGroupID(terrainGroupID);
						if (!SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(terrainGroupID) && (entitySubType == 25 || entitySubType == 24 || entitySubType == 26 || inEntityID == 10155 || inEntityID == 10156 || inEntityID == 10174 || inEntityID == 10162))
						{
							elementForEntity.SetIsVisible(false);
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
						elementForEntity.SetIsVisible(false);
						if (elementForEntity.mParGameObject.transform.childCount > 0 && elementForEntity.mParGameObject.transform.GetChild(0).childCount > 0)
						{
							GameObject grandchild = elementForEntity.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
							if (grandchild != null)
							{
								grandchild.SetActive(value: false);
							}
						}
					}
					// layerElement comes from the tile map by name and is tested for null before
					// attaching.
					if (layerElement != null && addToLayer)
					{
						layerElement.AddChild(elementForEntity);
						elementForEntity.Release();
					}
				}
				else
				{
					// Reuse path: the scale is reset to 1 before placement and recomputed by
					// UpdateScale after the unlock rules, and an existing touch control is given
					// its targets again, but none is added.
					CRenderElement renderElementRef = sCGameObject.GetRenderElementRef();
					renderElementRef.SetScaleValue(CGeometry.CPointMake(1f, 1f));
					CControlElement cControlElement = renderElementRef.gameObject.GetComponent<CControlElement>();
					if (cControlElement != null)
					{
						cControlElement.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
						cControlElement.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
						cControlElement.SetIsActive(inIsActive: true);
					}
					PlaceRenderElementInTerrain(renderElementRef, tileMapInfo, layerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState);
					UpdateElementDetailsForEntity(renderElementRef, gameEntity);
					if (entitySubType == 13)
					{
						renderElementRef.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width + 1f));
					}
					else
					{
						renderElementRef.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width));
					}
					sCGameObject.ReInitialize();
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					// A reused element may already be hidden, so entities 10187 and 10190 are also
					// shown again with their grandchild once their group is unlocked, and hidden
					// through HideObject as well as element visibility while it is locked.
					if ((gameEntity.GetEntityID() == 10187 && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(24)) || (gameEntity.GetEntityID() == 10190 && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(25)))
					{
						if (sCGameObject.GetRenderElementRef() != null)
						{
							sCGameObject.HideObject();
							renderElementRef.SetIsVisible(false);
							if (renderElementRef.mParGameObject.transform.GetChild(0) != null && renderElementRef.mParGameObject.transform.GetChild(0).GetChild(0) != null)
							{
								GameObject grandchild = renderElementRef.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
								if (grandchild != null)
								{
									grandchild.SetActive(value: false);
								}
							}
						}
					}
					else if ((gameEntity.GetEntityID() == 10187 && SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(24)) || (gameEntity.GetEntityID() == 10190 && SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(25)))
					{
						renderElementRef.SetIsVisible(true);
						if (renderElementRef.mParGameObject.transform.GetChild(0) != null && renderElementRef.mParGameObject.transform.GetChild(0).GetChild(0) != null)
						{
							GameObject grandchild = renderElementRef.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
							if (grandchild != null)
							{
								grandchild.SetActive(value: true);
							}
						}
					}
					// Same sub type unlock rules as the new path, except that 15 and 16 are hidden
					// through HideObject rather than by element visibility.
					if (entitySubType == 9 || entitySubType == 10)
					{
						if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
						{
							renderElementRef.SetIsVisible(false);
						}
						sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					}
					else if (entitySubType == 4 || entitySubType == 5 || entitySubType == 18 || entitySubType == 20 || entitySubType == 21 || entitySubType == 23)
					{
						if (entitySubType == 23 && !SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
						{
							renderElementRef.SetIsVisible(false);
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
					renderElementRef.UpdateScale();
					// Group 21 rules repeat those of the new path, using HideObject to hide.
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
					if (layerElement != null && addToLayer)
					{
						layerElement.AddChild(renderElementRef);
						renderElementRef.Release();
					}
				}
			}
			else if (entityType == SCGameEntityTypes.eSCGameEntityTypeStore || entityType == SCGameEntityTypes.eSCGameEntityTypeSpecial)
			{
				// Stores and specials always use the "Objects" layer; this branch and the last are
				// the ones that pass isFlipped to placement.
				string layerName = "Objects";
				layerElement = tileMapInfo.GetTileMapLayerRenderElement(layerName);
				if (sCGameObject == null || (sCGameObject != null && sCGameObject.GetRenderElementRef() == null))
				{
					CRenderElement elementForEntity = GetElementForEntity(gameEntity as SCTiledGameEntity, layerName);
					CControlElement cControlElement = elementForEntity.gameObject.GetComponent<CControlElement>();
					if (cControlElement == null)
					{
						cControlElement = elementForEntity.gameObject.AddComponent<CControlElement>();
					}
					cControlElement.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
					cControlElement.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
					cControlElement.SetIsActive(inIsActive: true);
					// In the new path only specials turn on the alpha check for touches; the reuse
					// path below turns it on for stores as well.
					if (entityType != SCGameEntityTypes.eSCGameEntityTypeStore)
					{
						cControlElement.SetCheckForAlpha(true);
					}
					PlaceRenderElementInTerrain(elementForEntity, tileMapInfo, layerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState, isFlipped);
					UpdateElementDetailsForEntity(elementForEntity, gameEntity);
					elementForEntity.SetTag(SC_OBJECT_ITEM_ELE_TAG);
					// Same z order rule as terrain: tile (6, 2) with a width of 2 gives 6 + 2 - 2
					// = 6.
					elementForEntity.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width));
					sCGameObject = SCGameObjectCreator.CreateGameObject(inEntityType, inEntityID, elementForEntity);
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					// Child repositioning matches the terrain branch: child 0 and child 2 rise by
					// half the frame height.
					CRect frame = elementForEntity.GetFrame();
					GameObject childObject = null;
					if (elementForEntity.mParGameObject != null && elementForEntity.mParGameObject.transform.childCount > 1)
					{
						childObject = elementForEntity.mParGameObject.transform.GetChild(0).gameObject;
					}
					if (childObject != null)
					{
						childObject.transform.localPosition = new Vector3(0f, frame.size.height / 2f, 0f);
					}
					childObject = null;
					if (elementForEntity.mParGameObject != null && elementForEntity.mParGameObject.transform.childCount > 2)
					{
						childObject = elementForEntity.mParGameObject.transform.GetChild(2).gameObject;
					}
					if (childObject != null)
					{
						childObject.transform.localPosition = new Vector3(0f, frame.size.height / 2f, -0.75f);
					}
					// Special sub type 6 is tinted with the clear color and hidden right after
					// creation, and again whenever it is reused.
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeSpecial && entitySubType == 6 && sCGameObject.GetRenderElementRef() != null)
					{
						sCGameObject.GetRenderElementRef().SetColor(SCDefaults.SC_CLEAR_COLOR);
						sCGameObject.HideObject();
					}
					if (layerElement != null && addToLayer)
					{
						layerElement.AddChild(elementForEntity);
						elementForEntity.Release();
					}
				}
				else
				{
					CRenderElement renderElementRef = sCGameObject.GetRenderElementRef();
					CControlElement cControlElement = renderElementRef.gameObject.GetComponent<CControlElement>();
					if (cControlElement == null)
					{
						cControlElement = renderElementRef.gameObject.AddComponent<CControlElement>();
					}
					cControlElement.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
					cControlElement.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
					cControlElement.SetIsActive(inIsActive: true);
					cControlElement.SetCheckForAlpha(true);
					PlaceRenderElementInTerrain(renderElementRef, tileMapInfo, layerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState, isFlipped);
					UpdateElementDetailsForEntity(renderElementRef, gameEntity);
					renderElementRef.SetTag(SC_OBJECT_ITEM_ELE_TAG);
					renderElementRef.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width));
					sCGameObject.ReInitialize();
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeSpecial && entitySubType == 6 && sCGameObject.GetRenderElementRef() != null)
					{
						sCGameObject.GetRenderElementRef().SetColor(SCDefaults.SC_CLEAR_COLOR);
						sCGameObject.HideObject();
					}
					if (layerElement != null && addToLayer)
					{
						layerElement.AddChild(renderElementRef);
						renderElementRef.Release();
					}
				}
			}
			else if (entityType == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart)
			{
				string layerName = "Ground";
				// Parking lot parts of sub types 2, 3 and 4 go on "Objects" and every other sub
				// type on "Ground", so "GroundBase" never occurs here.
				layerName = ((entitySubType == 2 || entitySubType == 3 || entitySubType == 4) ? "Objects" : "Ground");
				layerElement = tileMapInfo.GetTileMapLayerRenderElement(layerName);
				if (sCGameObject == null || (sCGameObject != null && sCGameObject.GetRenderElementRef() == null))
				{
					bool parGONeeded = true;
					// Only the "Ground" case clears the flag, so parts other than sub types 2, 3
					// and 4 get ParGONeeded false.
					if (layerName == "GroundBase" || layerName == "Ground")
					{
						parGONeeded = false;
					}
					CRenderElement elementForEntity = GetElementForEntity(gameEntity as SCTiledGameEntity, layerName);
					elementForEntity.ParGONeeded = parGONeeded;
					CControlElement cControlElement = elementForEntity.gameObject.GetComponent<CControlElement>();
					if (cControlElement == null)
					{
						cControlElement = elementForEntity.gameObject.AddComponent<CControlElement>();
					}
					cControlElement.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
					cControlElement.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
					cControlElement.SetIsActive(inIsActive: true);
					// Only sub type 1 is marked as a rhombus.
					if (entitySubType == 1)
					{
						elementForEntity.SetIsRhombus(true);
					}
					PlaceRenderElementInTerrain(elementForEntity, tileMapInfo, layerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState);
					UpdateElementDetailsForEntity(elementForEntity, gameEntity);
					elementForEntity.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width));
					sCGameObject = SCGameObjectCreator.CreateGameObject(inEntityType, inEntityID, elementForEntity);
					// The terrain group id is stored on the object first because the lock check
					// below reads it back from the object.
					sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					// Sub types 1, 2 and 4 in a locked group are hidden and their touch control is
					// switched off; sub type 3 stays visible and touchable.
					if ((entitySubType == 2 || entitySubType == 1 || entitySubType == 4) && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(sCGameObject.GetTerrainGroupID()))
					{
						sCGameObject.HideObject();
						cControlElement.SetIsActive(inIsActive: false);
					}
					if (layerElement != null && addToLayer)
					{
						layerElement.AddChild(elementForEntity);
						elementForEntity.Release();
					}
				}
				else
				{
					CRenderElement renderElementRef = sCGameObject.GetRenderElementRef();
					CControlElement cControlElement = renderElementRef.gameObject.GetComponent<CControlElement>();
					if (cControlElement == null)
					{
						cControlElement = renderElementRef.gameObject.AddComponent<CControlElement>();
					}
					cControlElement.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
					cControlElement.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
					cControlElement.SetIsActive(inIsActive: true);
					if (entitySubType == 1)
					{
						renderElementRef.SetIsRhombus(true);
					}
					PlaceRenderElementInTerrain(renderElementRef, tileMapInfo, layerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState);
					UpdateElementDetailsForEntity(renderElementRef, gameEntity);
					renderElementRef.SetZOrder((int)(inTileCoord.x + inTileCoord.y - (gameEntity as SCTiledGameEntity).GetDimension().width));
					sCGameObject.ReInitialize();
					// The group id is set again on reuse so that the lock check below reads the
					// group of the new tile.
					sCGameObject.SetTerrainGroupID(SCTerrainUnlockManager.Instance.GetTerrainGroupID(inTileCoord));
					RegisterGameObject(sCGameObject, inObjectID);
					sCGameObject.SetTilePosition(inTileCoord);
					if ((entitySubType == 2 || entitySubType == 1 || entitySubType == 4) && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(sCGameObject.GetTerrainGroupID()))
					{
						sCGameObject.HideObject();
						cControlElement.SetIsActive(inIsActive: false);
					}
					if (layerElement != null && addToLayer)
					{
						layerElement.AddChild(renderElementRef);
						renderElementRef.Release();
					}
				}
			}
			else
			{
				// Default branch: every remaining entity gets a container element from
				// SCUnityAnimationController, with the entity's own element as a child tagged
				// SC_OBJECT_ITEM_ELE_TAG, a base element and, for some farm items, a hidden sub
				// element.
				CRenderElement renderElement = null;
				string layerName = "Objects";
				// Decorative sub type 24 is the only case in this branch that goes on
				// "ObjectBase".
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 24)
				{
					layerName = "ObjectBase";
				}
				layerElement = tileMapInfo.GetTileMapLayerRenderElement(layerName);
				if (sCGameObject == null || (sCGameObject != null && sCGameObject.GetRenderElementRef() == null))
				{
					CRenderElement elementForEntity = GetElementForEntity(gameEntity as SCTiledGameEntity, layerName, false);
					// Decorative sub types 6, 7 and 35 and farm sub types 2 and 3 get a plain
					// cloned container with no touch control; farm 2 and 3 also hide their item
					// element.
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == 7 || entitySubType == 35 || entitySubType == 6))
					{
						renderElement = SCUnityAnimationController.Instance().GetClonedRenderElement();
					}
					else if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (entitySubType == 2 || entitySubType == 3))
					{
						renderElement = SCUnityAnimationController.Instance().GetClonedRenderElement();
						elementForEntity.SetIsVisible(false);
					}
					else
					{
						// Every other entity gets a cloned control element, whose render element
						// receives the touch targets and then an alpha check.
						renderElement = SCUnityAnimationController.Instance().GetClonedControlElement().renderElement;
						if (renderElement != null)
						{
							CControlElement cControlElement = renderElement.gameObject.GetComponent<CControlElement>();
							if (cControlElement == null)
							{
								cControlElement = renderElement.gameObject.AddComponent<CControlElement>();
							}
							cControlElement.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
							cControlElement.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
							cControlElement.SetIsActive(inIsActive: true);
						}
						CControlElement alphaControl = renderElement.GetComponent<CControlElement>();
						if (!object.ReferenceEquals(alphaControl, null))
						{
							alphaControl.SetCheckForAlpha(true);
							// Farm sub types 4 and 5 and appliance sub types 2 and 6 get an alpha
							// check scale of 10; for appliance 2 and 6 the alpha check is then
							// switched off again, leaving only the scale set.
							if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (entitySubType == 5 || entitySubType == 4))
							{
								alphaControl.SetAlphaCheckScale(10);
							}
							if (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance && (entitySubType == 2 || entitySubType == 6))
							{
								alphaControl.SetAlphaCheckScale(10);
							}
							if (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance && (entitySubType == 2 || entitySubType == 6))
							{
								alphaControl.SetCheckForAlpha(false);
							}
						}
					}
					SCTiledGameEntity tiledEntity = gameEntity as SCTiledGameEntity;
					// The container is placed once here so that its frame can size the item, and
					// again below after its children are added.
					PlaceRenderElementInTerrain(renderElement, tileMapInfo, layerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState, isFlipped);
					renderElement.SortingLayer = layerName;
					renderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
					UpdateElementDetailsForEntity(elementForEntity, gameEntity);
					elementForEntity.SetTag(SC_OBJECT_ITEM_ELE_TAG);
					// The item takes the container's frame size at origin zero: a container frame
					// of (120, 40, 64, 96) gives the item (0, 0, 64, 96), and half of 96, 48, is
					// the height used to raise the parent's children.
					CRect cRect = renderElement.GetFrame();
					cRect.origin = CGeometry.CPointZero;
					elementForEntity.SetFrame(cRect);
					GameObject childObject = null;
					if (elementForEntity.mParGameObject != null && elementForEntity.mParGameObject.transform.childCount > 1)
					{
						childObject = elementForEntity.mParGameObject.transform.GetChild(0).gameObject;
					}
					if (childObject != null)
					{
						childObject.transform.localPosition = new Vector3(0f, cRect.size.height / 2f, 0f);
					}
					childObject = null;
					if (elementForEntity.mParGameObject != null && elementForEntity.mParGameObject.transform.childCount > 2)
					{
						childObject = elementForEntity.mParGameObject.transform.GetChild(2).gameObject;
					}
					if (childObject != null)
					{
						childObject.transform.localPosition = new Vector3(0f, cRect.size.height / 2f, -0.75f);
					}
					// The item's sorting layer is set to match the container's, then it becomes
					// the container's child and is released once the sub element is added.
					elementForEntity.UpdateSortingLayer(layerName);
					renderElement.AddChild(elementForEntity);
					// For farm sub types 1, 4 and 5 a hidden, clear sub element covers the
					// footprint: with a tile size of 128 by 64, a draw offset of (10, 5) and a
					// base height of 20, it starts at x 10 - 64 = -54 and y 5 - (64 + 20) = -79,
					// with size 128 by 64.
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (entitySubType == 1 || entitySubType == 4 || entitySubType == 5))
					{
						CRenderElement subElement = SCUnityAnimationController.Instance().GetClonedRenderElement();
						CSize sizeForTileSize = tileMapInfo.GetSizeForTileSize(tiledEntity.GetDimension());
						CPoint drawOffset = tiledEntity.GetDrawOffset();
						drawOffset.x -= sizeForTileSize.width / 2f;
						drawOffset.y -= sizeForTileSize.height + tiledEntity.GetBaseHeight();
						subElement.SetFrame(CGeometry.CRectMake(drawOffset.x, drawOffset.y, sizeForTileSize.width, sizeForTileSize.height));
						subElement.SetTag(SC_OBJECT_ITEM_SUB_TAG);
						subElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
						subElement.SetIsVisible(false);
						renderElement.AddChild(subElement);
						subElement.Release();
					}
					elementForEntity.Release();
					// Second placement, now with the item and any sub element inside the
					// container; the item is then found again by its tag and its details updated.
					PlaceRenderElementInTerrain(renderElement, tileMapInfo, layerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState, isFlipped);
					CRenderElement itemElement = renderElement.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
					UpdateElementDetailsForEntity(itemElement, gameEntity);
					// A locked tile hides the whole container, item included.
					if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
					{
						renderElement.SetIsVisible(false);
					}
					// The game object wraps the container, not the item, so GetRenderElementRef
					// returns the container from here on.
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
					int subType = (int)gameEntityRef.GetEntitySubType();
					if (gameEntityRef != null)
					{
						// These twelve decorative sub types take the flip that
						// ShouldCurrentObjectBeFlipped gives for this tile and the current flag,
						// then their frame is recomputed from the "Objects" cell with the object
						// state and the new flip, and their z order becomes x + y.
						if (gameEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (subType == 9 || subType == 12 || subType == 22 || subType == 10 || subType == 19 || subType == 20 || subType == 23 || subType == 21 || subType == 30 || subType == 31 || subType == 33 || subType == 32))
						{
							if (ShouldCurrentObjectBeFlipped(sCGameObject, inTileCoord, sCGameObject.GetIsObjectFlipped()))
							{
								sCGameObject.SetIsObjectFlipped(true);
							}
							else
							{
								sCGameObject.SetIsObjectFlipped(false);
							}
							CRenderElement renderElementRef = sCGameObject.GetRenderElementRef();
							CRect cellFrame = GetCellFrame(tileMapInfo, "Objects", (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntityRef as SCTiledGameEntity, (int)sCGameObject.GetObjectState(), sCGameObject.GetIsObjectFlipped());
							renderElementRef.SetFrame(cellFrame);
							renderElementRef.SetZOrder((int)(inTileCoord.y + inTileCoord.x));
						}
						else if (gameEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (subType == 6 || subType == 7 || subType == 35))
						{
							CRenderElement renderElementRef = sCGameObject.GetRenderElementRef();
							renderElementRef.SetZOrder((int)(inTileCoord.y + inTileCoord.x));
						}
					}
					// Farm sub types 2 and 3 get neither the redesign control nor the placement
					// colouring below; every other entity gets both.
					if (gameEntityRef.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeFarmItems || (subType != 2 && subType != 3))
					{
						ShowRedesignControlForObject(sCGameObject);
					}
					// A cloned base element tagged SC_OBJECT_BASE_ELE_TAG is added and sent to the
					// back of the container before PrepareBaseRectElement runs; the reuse path
					// finds it again by this tag.
					CRenderElement baseElement = SCUnityAnimationController.Instance().GetClonedRenderElement();
					baseElement.SetTag(SC_OBJECT_BASE_ELE_TAG);
					renderElement.AddChild(baseElement);
					baseElement.SendToBack();
					baseElement.SetIsObjectBaseElement(true);
					PrepareBaseRectElement(sCGameObject);
					if (gameEntityRef.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeFarmItems || (subType != 2 && subType != 3))
					{
						// Each sub element of the base is tinted light green when the item can
						// stand at its current position and light red when it cannot.
						if (sCGameObject.CanItemBePlacedAtCurrentPosition())
						{
							List<CRenderElement> subElements = baseElement.GetSubElements();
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
							List<CRenderElement> subElements = baseElement.GetSubElements();
							for (int j = 0; j < subElements.Count; j++)
							{
								if (subElements[j] != null)
								{
									subElements[j].SetColor(SCDefaults.SC_RED_LT_COLOR);
								}
							}
							// While data is loading from the profile, a red placement also marks
							// the user interface scene as having a placement defect; the reuse
							// path does not set this flag.
							if (mIsLoadingDataFromProfile)
							{
								SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetHasObjectPlacementDefect(inHasDefect: true);
							}
						}
					}
					baseElement.Release();
					// Here the container is added to the layer without a release. The shared code
					// after the if and else adds and releases it again whenever addToLayer is set.
					if (layerElement != null && addToLayer)
					{
						layerElement.AddChild(renderElement);
					}
				}
				else
				{
					// Reuse path: the container is reused, and the item and base elements are
					// found by their tags instead of being cloned.
					renderElement = sCGameObject.GetRenderElementRef();
					CRenderElement itemElement = renderElement.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
					CControlElement cControlElement = renderElement.gameObject.GetComponent<CControlElement>();
					if (cControlElement != null)
					{
						cControlElement.AddTarget(mTilemapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
						cControlElement.AddTarget(mTilemapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
						cControlElement.SetIsActive(inIsActive: true);
					}
					// Any helper, help or watering indicator is removed from the container before
					// it is placed again.
					CRenderElement indicatorElement = renderElement.ChildWithTag(SC_HELPER_INDICATOR_TAG, false);
					if (indicatorElement != null)
					{
						indicatorElement.RemoveFromParent();
					}
					indicatorElement = renderElement.ChildWithTag(SC_HELP_INDICATOR_TAG, false);
					if (indicatorElement != null)
					{
						indicatorElement.RemoveFromParent();
					}
					indicatorElement = renderElement.ChildWithTag(SC_WATERING_INDICATOR_TAG, false);
					if (indicatorElement != null)
					{
						indicatorElement.RemoveFromParent();
					}
					SCTiledGameEntity tiledEntity = gameEntity as SCTiledGameEntity;
					PlaceRenderElementInTerrain(renderElement, tileMapInfo, layerName, (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntity as SCTiledGameEntity, (int)inObjectState, isFlipped);
					renderElement.SortingLayer = layerName;
					renderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
					UpdateElementDetailsForEntity(itemElement, gameEntity);
					itemElement.UpdateSortingLayer(layerName);
					// Farm sub types 1, 4 and 5 refit their existing sub element with the same
					// footprint formula as the new path.
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (entitySubType == 1 || entitySubType == 4 || entitySubType == 5))
					{
						CRenderElement subElement = renderElement.ChildWithTag(SC_OBJECT_ITEM_SUB_TAG);
						CSize sizeForTileSize = tileMapInfo.GetSizeForTileSize(tiledEntity.GetDimension());
						CPoint drawOffset = tiledEntity.GetDrawOffset();
						drawOffset.x -= sizeForTileSize.width / 2f;
						drawOffset.y -= sizeForTileSize.height + tiledEntity.GetBaseHeight();
						subElement.SetFrame(CGeometry.CRectMake(drawOffset.x, drawOffset.y, sizeForTileSize.width, sizeForTileSize.height));
						subElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
						subElement.SetIsVisible(false);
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
					// On reuse GotoInitialState runs after BringToFront, and the flip, redesign
					// and base colouring then follow the new path.
					sCGameObject.GotoInitialState();
					SCGameEntity gameEntityRef = sCGameObject.GetGameEntityRef();
					int subType = (int)gameEntityRef.GetEntitySubType();
					if (gameEntityRef != null)
					{
						if (gameEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (subType == 9 || subType == 12 || subType == 22 || subType == 10 || subType == 19 || subType == 20 || subType == 23 || subType == 21 || subType == 30 || subType == 31 || subType == 33 || subType == 32))
						{
							if (ShouldCurrentObjectBeFlipped(sCGameObject, inTileCoord, sCGameObject.GetIsObjectFlipped()))
							{
								sCGameObject.SetIsObjectFlipped(true);
							}
							else
							{
								sCGameObject.SetIsObjectFlipped(false);
							}
							CRenderElement renderElementRef = sCGameObject.GetRenderElementRef();
							CRect cellFrame = GetCellFrame(tileMapInfo, "Objects", (uint)inTileCoord.x, (uint)inTileCoord.y, gameEntityRef as SCTiledGameEntity, (int)sCGameObject.GetObjectState(), sCGameObject.GetIsObjectFlipped());
							renderElementRef.SetFrame(cellFrame);
							renderElementRef.SetZOrder((int)(inTileCoord.y + inTileCoord.x));
						}
						else if (gameEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && (subType == 6 || subType == 7 || subType == 35))
						{
							CRenderElement renderElementRef = sCGameObject.GetRenderElementRef();
							renderElementRef.SetZOrder((int)(inTileCoord.y + inTileCoord.x));
						}
					}
					if (gameEntity.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeFarmItems || (subType != 2 && subType != 3))
					{
						ShowRedesignControlForObject(sCGameObject);
					}
					// The base element from the first build is fetched by tag, passed through
					// PrepareBaseRectElement again and made visible before it is recoloured.
					CRenderElement baseElement = renderElement.ChildWithTag(SC_OBJECT_BASE_ELE_TAG);
					PrepareBaseRectElement(sCGameObject);
					baseElement.SetIsVisible(true);
					if (gameEntityRef.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeFarmItems || (subType != 2 && subType != 3))
					{
						if (sCGameObject.CanItemBePlacedAtCurrentPosition())
						{
							List<CRenderElement> subElements = baseElement.GetSubElements();
							for (int k = 0; k < subElements.Count; k++)
							{
								if (subElements[k] != null)
								{
									subElements[k].SetColor(SCDefaults.SC_GREEN_LT_COLOR);
								}
							}
						}
						else
						{
							List<CRenderElement> subElements = baseElement.GetSubElements();
							for (int l = 0; l < subElements.Count; l++)
							{
								if (subElements[l] != null)
								{
									subElements[l].SetColor(SCDefaults.SC_RED_LT_COLOR);
								}
							}
						}
					}
				}
				// Shared attach for the default branch: both the new and the reused container are
				// added to the layer and released here when addToLayer is set.
				if (layerElement != null && addToLayer)
				{
					layerElement.AddChild(renderElement);
					renderElement.Release();
				}
			}
			// Each branch hands its object to SwitchMode before it is returned.
			SwitchMode(sCGameObject);
			return sCGameObject;
		}
	}
}
