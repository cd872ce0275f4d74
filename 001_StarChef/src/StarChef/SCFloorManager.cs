/*
 * Manages floor tile patterns in three areas (base, kitchen and garden) for a tiled decoration
 * entity. It finds floor objects whose group id matches one of the entity's placement regions,
 * applies a base pattern to a whole group or a special pattern to one tile, and then confirms,
 * cancels or reverts those changes. Object and entity lookups go through the SCGameEntityManager,
 * SCGameObjectManager and SCObjectLayerManager singletons, selection and camera moves go through
 * the current scene's SCTileMapScene, and button layout goes through SCUserInterfaceManager. The
 * only state kept between calls is the id of the last floor tile whose special pattern was
 * confirmed or stored; the special-floor Replace methods use it to pick a neighbouring tile next.
 * A separate rearrange mode selects, sets, places, cancels and stores special patterns through
 * flags on the floor objects themselves.
 */
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef {
	/// <summary>
	/// Keeps no object collections of its own: every query re-reads object lists from
	/// SCGameObjectManager, so each result reflects the objects present at the moment of the call.
	/// </summary>
	public class SCFloorManager {

		/// <summary>
		/// Object id of the floor tile whose special pattern was last confirmed or stored, or 0 for
		/// none. It is set by ConfirmPlacementOfSpecialPattern and StoreAndReplaceSpecialPattern
		/// and cleared by CheckAndUpdateModifiedSpecialFloors. The special-floor Replace methods
		/// read it to continue from a neighbour of that tile.
		/// </summary>
		private uint	mPreviousFloorObjectId;			// Id of previous floor used

        /// <summary>
        /// Created eagerly on first use of the class. The constructor is public, so other instances
        /// can exist, and each one has its own mPreviousFloorObjectId.
        /// </summary>
        private static readonly SCFloorManager instance = new SCFloorManager ();

		/// <summary>
		/// Starts with no previous special-floor tile, so the first special replace always runs the
		/// full search in GetObjectIdToSelect.
		/// </summary>
		public SCFloorManager () {
			mPreviousFloorObjectId = 0;
		}
		~SCFloorManager () {
		}
		
		/// <summary>
		/// Shared manager used by callers that do not hold their own reference.
		/// </summary>
		public	static	SCFloorManager		Instance
		{ 
			get 
			{
				return instance;
			} 
		}

		private SCTileMapScene GetGameScene() {
			// Resolved again on every call, so it follows whichever scene is current. The chain
			// goes from the scene manager's current scene to its SCMainScene component, and from
			// there to the tile-map scene component. There are no null checks anywhere along the
			// chain.
			SCTileMapScene lTileMapScene = CSceneManager.Instance ().CurrentScene ().gameObject.GetComponent<SCMainScene> ().GetTileMapScene ().gameObject.GetComponent<SCTileMapScene>();
			return lTileMapScene;
		}

		// Base pattern

		private List<int> GetAllObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Returns the ids of base-area plain and special floors lying in the entity's
			// placement regions. For each region it scans every such floor and keeps an id when
			// the tile's group id equals that region's integer value. The result is ordered by
			// region, with plain floors before special floors within each region. Example: regions
			// [3, 5] and floors A(group 3), B(group 5), C(group 9) give [A, B]. No match gives an
			// empty list.
			List<int> lGameObjectIdList = new List<int>();

			// A direct cast, so an entity that is not an SCTiledGameEntity throws
			// InvalidCastException here instead of producing an empty list.
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				// Both floor lists are fetched again for every region, so each region sees the
				// current objects.
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeFloor);
				List<SCGameObject> lSpecialFloorList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor);
				// Inserting at Count appends, which places special floors after plain floors in
				// the scan order.
				lFloorObjectList.InsertRange(lFloorObjectList.Count, lSpecialFloorList);
				for (int j = 0; j < lFloorObjectList.Count; j++) {
					// The 'as' cast skips list entries that are not SCFloorObject instances
					// instead of throwing.
					SCFloorObject lFloorObject = lFloorObjectList[j] as SCFloorObject;
					// The region value is converted to int and compared with the tile's group id.
					// The null check comes first, so the short-circuit && never calls a method on
					// a non-floor entry.
					if (lFloorObject != null && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						// Contains keeps each id once, even if two regions share a group value.
						// Because it is a linear scan, n matches cost about n² comparisons.
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}

		private List<int> GetAllVisibleObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Same region and group matching as GetAllObjectListForGIDAndLayer over base plain and
			// special floors, but a tile is kept only while its render element reports visible.
			// GetObjectIdToSelect uses it for area 0.
			List<int> lGameObjectIdList = new List<int>();

			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeFloor);
				List<SCGameObject> lSpecialFloorList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor);
				lFloorObjectList.InsertRange(lFloorObjectList.Count, lSpecialFloorList);
				for (int j = 0; j < lFloorObjectList.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectList[j] as SCFloorObject;
					// IsVisible is tested before the group comparison. Hidden tiles are left out
					// even when their group matches a region.
					if (lFloorObject != null && lFloorObject.GetRenderElementRef().IsVisible() && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}

		private List<int> GetBaseObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Base-area plain floors only; special floors are excluded.
			// ReplaceFloorObjectInTileMap uses it to switch tiles to the base pattern, and
			// Confirm/CancelPlacementOfBasePattern use it as the first part of their group list.
			List<int> lGameObjectIdList = new List<int>();

			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeFloor);
				for (int j = 0; j < lFloorObjectList.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectList[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}

		/// <summary>
		/// Public; returns only plain base floors that are visible and lie in the entity's regions.
		/// ReplaceFloorObjectInTileMap uses its count to decide whether anything is on screen, and
		/// one of its middle entries as the tile to focus.
		/// </summary>
		public List<int> GetVisibleBaseObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			List<int> lGameObjectIdList = new List<int>();
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeFloor);
				for (int j = 0; j < lFloorObjectList.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectList[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetRenderElementRef().IsVisible() && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}

		/// <summary>
		/// Base-area special floors only, matched by group id against the entity's regions.
		/// Visibility is not checked. Callers reset these tiles or confirm and cancel them together
		/// with the plain ones.
		/// </summary>
		private List<int> GetSpecialObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			List<int> lGameObjectIdList = new List<int>();
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectListS = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor);
				for (int j = 0; j < lFloorObjectListS.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectListS[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}

		// Kitchen pattern
		
		private List<int> GetAllKitchenObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Kitchen counterpart of GetAllObjectListForGIDAndLayer. It uses the same region and
			// group matching over kitchen plain floors followed by kitchen special floors.
			List<int> lGameObjectIdList = new List<int>();
			
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor);
				List<SCGameObject> lSpecialFloorList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor);
				lFloorObjectList.InsertRange(lFloorObjectList.Count, lSpecialFloorList);
				for (int j = 0; j < lFloorObjectList.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectList[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}

		private List<int> GetAllVisibleKitchenObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Kitchen plain and special floors in the entity's regions that are currently visible.
			// GetObjectIdToSelect uses this list for area 1.
			List<int> lGameObjectIdList = new List<int>();
			
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor);
				List<SCGameObject> lSpecialFloorList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor);
				lFloorObjectList.InsertRange(lFloorObjectList.Count, lSpecialFloorList);
				for (int j = 0; j < lFloorObjectList.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectList[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetRenderElementRef().IsVisible() && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}

		private List<int> GetKitchenBaseObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Kitchen plain floors only, visible or not. ReplaceKitchenFloorObjectInTileMap and
			// the kitchen branch of the Confirm/Cancel placement methods use it.
			List<int> lGameObjectIdList = new List<int>();
			
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor);
				for (int j = 0; j < lFloorObjectList.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectList[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}

		/// <summary>
		/// Visible kitchen plain floors in the entity's regions. Its count and middle entry drive
		/// ReplaceKitchenFloorObjectInTileMap in the same way the base list drives the base
		/// version.
		/// </summary>
		public List<int> GetVisibleKitchenBaseObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			List<int> lGameObjectIdList = new List<int>();
			
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor);
				for (int j = 0; j < lFloorObjectList.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectList[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetRenderElementRef().IsVisible() && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}

		private List<int> GetKitchenSpecialObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Kitchen special floors in the entity's regions, without a visibility check. They are
			// reset or confirmed together with the kitchen plain tiles.
			List<int> lGameObjectIdList = new List<int>();
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectListS = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor);
				for (int j = 0; j < lFloorObjectListS.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectListS[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}

		// Garden pattern

		private List<int> GetAllGardenObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Garden counterpart of GetAllObjectListForGIDAndLayer. It uses the same region and
			// group matching over garden plain floors followed by garden special floors.
			List<int> lGameObjectIdList = new List<int>();
			
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor);
				List<SCGameObject> lSpecialFloorList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor);
				lFloorObjectList.InsertRange(lFloorObjectList.Count, lSpecialFloorList);
				for (int j = 0; j < lFloorObjectList.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectList[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}
		
		private List<int> GetAllVisibleGardenObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Visible garden plain and special floors in the entity's regions. GetObjectIdToSelect
			// uses this list for area 2.
			List<int> lGameObjectIdList = new List<int>();
			
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor);
				List<SCGameObject> lSpecialFloorList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor);
				lFloorObjectList.InsertRange(lFloorObjectList.Count, lSpecialFloorList);
				for (int j = 0; j < lFloorObjectList.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectList[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetRenderElementRef().IsVisible() && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}
		
		private List<int> GetGardenBaseObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Garden plain floors only, visible or not. ReplaceGardenFloorObjectInTileMap and the
			// garden branch of the Confirm/Cancel placement methods use it.
			List<int> lGameObjectIdList = new List<int>();
			
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor);
				for (int j = 0; j < lFloorObjectList.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectList[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}
		
		/// <summary>
		/// Visible garden plain floors in the entity's regions. Its count and middle entry steer
		/// ReplaceGardenFloorObjectInTileMap.
		/// </summary>
		public List<int> GetVisibleGardenBaseObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			List<int> lGameObjectIdList = new List<int>();
			
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor);
				for (int j = 0; j < lFloorObjectList.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectList[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetRenderElementRef().IsVisible() && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}

		private List<int> GetGardenSpecialObjectListForGIDAndLayer(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Garden special floors in the entity's regions, without a visibility check. They are
			// reset to the base pattern or confirmed together with the garden plain tiles.
			List<int> lGameObjectIdList = new List<int>();
			
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				SCTileRegions lGridCoordinates = lGridCoordinatesList[i];
				List<SCGameObject> lFloorObjectListS = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor);
				for (int j = 0; j < lFloorObjectListS.Count; j++) {
					SCFloorObject lFloorObject = lFloorObjectListS[j] as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetObjectGroupID() == (int)lGridCoordinates) {
						int lObjectId = (int)lFloorObject.GetObjectID();
						if (!lGameObjectIdList.Contains(lObjectId)) {
							lGameObjectIdList.Add(lObjectId);
						}
					}
				}
			}
			return lGameObjectIdList;
		}

		// Common functions
		
		/// <summary>
		/// Handles the replaceable objects for custom decorations.
		/// </summary>
		/// <returns><c>true</c>, if replaceable object was handled, <c>false</c> otherwise.</returns>
		/// <param name="inObject">In object.</param>
		private bool HandleReplaceableObject(SCGameObject inObject) {
			// Anything that is not an SCReplaceableObject returns false without side effects.
			// Otherwise the result is whatever SetSpecialPattern reports, and the callers use it
			// to choose between two redesign control layouts.
			bool lStatus = false;
			SCReplaceableObject lObject = inObject as SCReplaceableObject;
			if (lObject != null) {
				// Set the id before going into any further function
				SCGameEntity lEntity = GetGameScene().GetSelectedGameEntity();
				// When no entity is selected, SetCurrentEntityID is skipped, so the object keeps
				// whatever entity id it already had. The local 0 is never passed on.
				uint lEntityId = 0;
				if (lEntity != null) {
					lEntityId = lEntity.GetEntityID();
					lObject.SetCurrentEntityID(lEntityId);
				}
				
				lStatus = lObject.SetSpecialPattern();
			}
			return lStatus;
		}
		
		/// <summary>
		/// Base-pattern twin of HandleReplaceableObject. It performs the same hand-off of the
		/// selected entity id and then calls SetBasePattern. Non-replaceable objects are ignored
		/// and nothing is reported back.
		/// </summary>
		private void SetObjectBasePattern(SCGameObject inObject) {
			SCReplaceableObject lObject = inObject as SCReplaceableObject;
			if (lObject != null) {
				// Set the id before going into any further function
				SCGameEntity lEntity = GetGameScene().GetSelectedGameEntity();
				uint lEntityId = 0;
				if (lEntity != null) {
					lEntityId = lEntity.GetEntityID();
					lObject.SetCurrentEntityID(lEntityId);
				}
				
				lObject.SetBasePattern();
			}
		}
		
		// Replace floor functions
		
		/// <summary>
		/// Replaces floor object in the tile map having given group id and renders it into a decor view.
		/// </summary>
		public bool ReplaceFloorObjectInTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Two phases: first switch the entity's base tiles to the base pattern, then focus the
			// camera on one visible tile and put it into redesign state. The method returns true
			// only when at least one plain tile was switched. lObjectId ends up holding the id of
			// the last tile switched, and it gates the second phase.
			uint lObjectId = 0;
			bool lStatus = false;
			// With no visible plain floor in the entity's regions, nothing is switched, lObjectId
			// stays 0, and the method ends by hiding the placement controls.
			List<int> lGameObjectId = GetVisibleBaseObjectListForGIDAndLayer(inGameEntityType, inEntityId);
			if (lGameObjectId.Count > 0) {
				List<int> lGameObjectIdList = GetBaseObjectListForGIDAndLayer(inGameEntityType, inEntityId);
				// Walks every plain floor of the regions, hidden ones included, in list order.
				for (int i = 0; i < lGameObjectIdList.Count; i++) {
					SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lGameObjectIdList[i]);
					if (lGameObject != null) {
						// Stops at the first tile whose entity already matches the requested type
						// and id, so only the tiles before it are switched. Example: ids [A, B, C]
						// where B already uses the entity switches only A, leaving lObjectId = A
						// and lStatus true.
						if (lGameObject.GetGameEntityRef().GetEntityType() == inGameEntityType && lGameObject.GetGameEntityRef().GetEntityID() == inEntityId)  {
							break;
						}
						
						SetObjectBasePattern(lGameObject);
						lStatus = true;
						lObjectId = lGameObject.GetObjectID();
					}
				}
				
				// Handling special types
				if (lStatus) {
					// Special tiles in the same regions are also set to the base pattern, but only
					// when at least one plain tile was switched above.
					List<int> lSpecialObjectList = GetSpecialObjectListForGIDAndLayer(inGameEntityType, inEntityId);
					for (int i = 0; i < lSpecialObjectList.Count; i++) {
						SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lSpecialObjectList[i]);
						if (lGameObject != null) {
							SetObjectBasePattern(lGameObject);
						}
					}
				}
			}

			// lObjectId can only be non-zero inside the Count > 0 branch, so lGameObjectId has at
			// least one entry here and the index below is valid.
			if (lObjectId > 0) {
				lStatus = true;
				// Picks a tile near the middle of the visible list. Count 5 gives 5/2 = 2, which
				// is even, so index 2. Count 6 gives 3, which is odd, so 3+1 = 4. Count 1 gives
				// index 0. Count 2 gives 1, which is odd, so 2.
				int lReplaceIndex = lGameObjectId.Count/2%2 == 0 ? lGameObjectId.Count/2 : ((lGameObjectId.Count/2)+1);
				// Clamps the odd-half case that runs past the end. In the Count 2 example, index 2
				// becomes 1.
				if (lReplaceIndex >= lGameObjectId.Count) {
					lReplaceIndex = lGameObjectId.Count - 1;
				}
				// The focused tile comes from the visible list, so it is on screen but is not
				// necessarily one of the tiles switched above.
				SCGameObjectManager.Instance.ReplaceGameObject((uint)lGameObjectId[lReplaceIndex]);
				SCGameObject lTempObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lGameObjectId[lReplaceIndex]);
				CPoint lnewCoordinates = lTempObject.GetTilePosition();
				// Set selected article and move to finalized position
				GetGameScene().MoveToAreaAtPosition(lnewCoordinates);
				
				// Set the state of the object to redesign state
				SCGameObjectManager.Instance.ResetRedesignControl();
				SCGameObjectManager.Instance.SetRedesignStateForObject(lTempObject);
			} else {
				// Reached when nothing was switched, either because no plain tile was visible or
				// because the loop stopped at its first entry.
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}

			return lStatus;
		}
		
		/// <summary>
		/// Replaces floor object with special pattern in the tile map having given group id and renders it into a decor view.
		/// </summary>
		public void ReplaceWithSpecialFloorObjectInTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Chooses the tile to receive a special pattern. If a special pattern was confirmed or
			// stored earlier, it first tries a free neighbour of that tile. It falls back to the
			// middle-out search over visible base-area floors (area 0) when there is no earlier
			// tile or no neighbour qualifies.
			uint lObjectId = 0;
			if (mPreviousFloorObjectId > 0) {
				lObjectId = GetNextObjectIdToSelect();
				if (lObjectId == 0) {
					lObjectId = GetObjectIdToSelect(inGameEntityType, inEntityId, 0);
				}
			} else {
				lObjectId = GetObjectIdToSelect(inGameEntityType, inEntityId, 0);
			}
			
			// 0 means no candidate was found, so the placement controls are hidden and no object
			// is replaced.
			if (lObjectId > 0) {
				SCGameObjectManager.Instance.ReplaceGameObject(lObjectId);
				SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(lObjectId);
				// Both selection paths return only ids taken from SCFloorObject tiles, so the 'as'
				// cast yields the floor that was just picked.
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				bool lIsCustomDecorAvailable = lFloorObject.SetSpecialPattern();
				// The two control orders differ only in their first and last flags. The choice
				// depends on whether SetSpecialPattern reported a custom decoration.
				if (lIsCustomDecorAvailable) {
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
				} else {
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, false, true);
				}
				
				// Unlike the base-pattern paths, ResetRedesignControl is not called before marking
				// this object.
				SCGameObjectManager.Instance.SetRedesignStateForObject(lGameObject);
			} else {
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
		}
		
		/// <summary>
		/// Sets the floor base pattern in the existing floors (all with the same pattern). It selects the floor that is currently in center of the placement area
		/// and swith to the next index relatively.
		/// </summary>
		/// <param name="inGameObject">In game object.</param>
		public void ReplaceFloorBasePattern(SCGameObject inGameObject) {
			// Revert any temparily switched pattern in other floor groups or assign it to the current in scene group
			RevertTemparilyChangedFloorBasePatterns(inGameObject);
			
			// Other groups' temporary base changes are rolled back first. After that, only a floor
			// object continues. Its group must be one of the selected entity's placement regions,
			// and it must not already show that entity's unmodified pattern; otherwise the
			// placement controls are hidden.
			SCFloorObject lFloorObject = inGameObject as SCFloorObject;
			if (lFloorObject != null) {
				int lGroupId = lFloorObject.GetObjectGroupID();
				if (GetCanReplacePatternForGroupID(lGroupId) && !GetIsReplacingPatternSameAsPrevious(inGameObject)) {
					// Check and request to revert the previous pattern with no changes
					CanRevertBasePatternPurchase(inGameObject);

					SCGameEntity lGameEntity = lFloorObject.GetGameEntityRef();
					// The tile list is built from the regions of the tapped tile's own entity and
					// includes its plain and special floors. SetObjectBasePattern then stamps each
					// tile with the selected entity's id before switching it.
					List<int> lGameObjectIdList = GetAllObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					for (int i = 0; i < lGameObjectIdList.Count; i++) {
						SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lGameObjectIdList[i]);
						if (lGameObject != null) {
							SetObjectBasePattern(lGameObject);
						}
					}
					
					// Controls are shown only after the whole group has been switched. Then
					// redesign control is reset and the tapped tile is marked.
					SCUserInterfaceManager.Instance().ShowPlacementControls();
					
					// Set the state of the object to redesign state
					SCGameObjectManager.Instance.ResetRedesignControl();
					SCGameObjectManager.Instance.SetRedesignStateForObject(inGameObject);
				} else {
					// No other pattern
					SCUserInterfaceManager.Instance().HidePlacementControls();
				}
			}
		}
		
		/// <summary>
		/// Switches to next special pattern from the currently displaying pattern on tap on swap button
		/// </summary>
		public void ReplaceWithSpecialFloor(SCGameObject inGameObject) {
			// Unlike ReplaceFloorBasePattern, there is no same-pattern check: any floor lying in a
			// region of the selected entity qualifies. Special-pattern changes on every other
			// floor tile are rolled back before this tile is switched.
			if (inGameObject != null) {
				SCFloorObject lFloorObject = inGameObject as SCFloorObject;
				if (lFloorObject != null) {
					int lGroupId = lFloorObject.GetObjectGroupID();
					if (GetCanReplacePatternForGroupID(lGroupId)) {
						// Revert any temparily switched pattern in other floor groups or assign it to the current in scene group
						RevertTemparilyChangedFloorSpecialPattern(inGameObject);
						
						// The result decides which of the two redesign control orders is applied
						// after the controls are shown.
						bool lIsCustomDecorAvailable = HandleReplaceableObject(inGameObject);
						SCUserInterfaceManager.Instance().ShowPlacementControls();
						if (lIsCustomDecorAvailable) {
							SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
						} else {
							SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, false, true);
						}
						
						// Set the state of the object to redesign state
						SCGameObjectManager.Instance.SetRedesignStateForObject(inGameObject);
					}
				}
			}
		}
		
		// Replace Kitchen floor functions
		
		/// <summary>
		/// Replaces kitchen floor object in the tile map having given group id and renders it into a decor view.
		/// </summary>
		public bool ReplaceKitchenFloorObjectInTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Kitchen version of ReplaceFloorObjectInTileMap. The first phase and the middle-index
			// choice are the same, but it uses the kitchen plain and kitchen special lists.
			uint lObjectId = 0;
			bool lStatus = false;
			List<int> lGameObjectId = GetVisibleKitchenBaseObjectListForGIDAndLayer(inGameEntityType, inEntityId);
			if (lGameObjectId.Count > 0) {
				List<int> lGameObjectIdList = GetKitchenBaseObjectListForGIDAndLayer(inGameEntityType, inEntityId);
				for (int i = 0; i < lGameObjectIdList.Count; i++) {
					SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lGameObjectIdList[i]);
					if (lGameObject != null) {
						// Same early stop as the base version: tiles after the first one that
						// already uses the requested entity are left unchanged.
						if (lGameObject.GetGameEntityRef().GetEntityType() == inGameEntityType && lGameObject.GetGameEntityRef().GetEntityID() == inEntityId)  {
							break;
						}
						
						SetObjectBasePattern(lGameObject);
						lStatus = true;
						lObjectId = lGameObject.GetObjectID();
					}
				}
				
				// Handling special types
				if (lStatus) {
					// Kitchen special tiles of the regions get the base pattern only when a plain
					// tile was switched.
					List<int> lSpecialObjectList = GetKitchenSpecialObjectListForGIDAndLayer(inGameEntityType, inEntityId);
					for (int i = 0; i < lSpecialObjectList.Count; i++) {
						SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lSpecialObjectList[i]);
						if (lGameObject != null) {
							SetObjectBasePattern(lGameObject);
						}
					}
				}
			}
			
			if (lObjectId > 0) {
				lStatus = true;
				// Same middle pick as the base version. For example, 4 visible kitchen tiles give
				// 4/2 = 2, which is even, so index 2.
				int lReplaceIndex = lGameObjectId.Count/2%2 == 0 ? lGameObjectId.Count/2 : ((lGameObjectId.Count/2)+1);
				if (lReplaceIndex >= lGameObjectId.Count) {
					lReplaceIndex = lGameObjectId.Count - 1;
				}
				SCGameObjectManager.Instance.ReplaceGameObject((uint)lGameObjectId[lReplaceIndex]);
				SCGameObject lTempObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lGameObjectId[lReplaceIndex]);
				CPoint lnewCoordinates = lTempObject.GetTilePosition();
				// Set selected article and move to finalized position
				GetGameScene().MoveToAreaAtPosition(lnewCoordinates);
				
				// Set the state of the object to redesign state
				SCGameObjectManager.Instance.ResetRedesignControl();
				SCGameObjectManager.Instance.SetRedesignStateForObject(lTempObject);
			} else {
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
			
			return lStatus;
		}
		
		/// <summary>
		/// Replaces kitchen floor object with special pattern in the tile map having given group id and renders it into a decor view.
		/// </summary>
		public void ReplaceWithSpecialKitchenFloorObjectInTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Kitchen version of the special replace. It uses the neighbour search first when
			// there is a previous tile, and otherwise the full search over visible kitchen floors
			// (area 1).
			uint lObjectId = 0;
			if (mPreviousFloorObjectId > 0) {
				lObjectId = GetNextObjectIdToSelect();
				if (lObjectId == 0) {
					lObjectId = GetObjectIdToSelect(inGameEntityType, inEntityId, 1);
				}
			} else {
				lObjectId = GetObjectIdToSelect(inGameEntityType, inEntityId, 1);
			}

			// Hides the controls when neither the neighbour search nor the full search produced a
			// tile.
			if (lObjectId > 0) {
				SCGameObjectManager.Instance.ReplaceGameObject(lObjectId);
				SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(lObjectId);
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				// The id came from a floor tile, so lFloorObject refers to the tile just replaced.
				bool lIsCustomDecorAvailable = lFloorObject.SetSpecialPattern();
				if (lIsCustomDecorAvailable) {
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
				} else {
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, false, true);
				}
				
				SCGameObjectManager.Instance.SetRedesignStateForObject(lGameObject);
			} else {
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
		}
		
		/// <summary>
		/// Sets the floor base pattern in the existing floors (all with the same pattern). It selects the floor that is currently in center of the placement area
		/// and swith to the next index relatively.
		/// </summary>
		/// <param name="inGameObject">In game object.</param>
		public void ReplaceKitchenFloorBasePattern(SCGameObject inGameObject) {
			// Revert any temparily switched pattern in other floor groups or assign it to the current in scene group
			RevertTemparilyChangedFloorBasePatterns(inGameObject);
			
			// Kitchen version of ReplaceFloorBasePattern. Other groups are reverted first, the
			// group and same-pattern checks follow, and then every kitchen plain and special tile
			// of the tapped tile's entity gets the base pattern.
			SCFloorObject lFloorObject = inGameObject as SCFloorObject;
			if (lFloorObject != null) {
				int lGroupId = lFloorObject.GetObjectGroupID();
				if (GetCanReplacePatternForGroupID(lGroupId) && !GetIsReplacingPatternSameAsPrevious(inGameObject)) {
					// Check and request to revert the previous pattern with no changes
					CanRevertBasePatternPurchase(inGameObject);

					SCGameEntity lGameEntity = lFloorObject.GetGameEntityRef();
					// Built from the tapped tile's own entity, as in the base version.
					List<int> lGameObjectIdList = GetAllKitchenObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					for (int i = 0; i < lGameObjectIdList.Count; i++) {
						SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lGameObjectIdList[i]);
						if (lGameObject != null) {
							SetObjectBasePattern(lGameObject);
						}
					}
					
					SCUserInterfaceManager.Instance().ShowPlacementControls();
					
					// Set the state of the object to redesign state
					SCGameObjectManager.Instance.ResetRedesignControl();
					SCGameObjectManager.Instance.SetRedesignStateForObject(inGameObject);
				} else {
					// No other pattern
					SCUserInterfaceManager.Instance().HidePlacementControls();
				}
			}
		}
		
		/// <summary>
		/// Switches to next special pattern from the currently displaying pattern on tap on swap button
		/// </summary>
		public void ReplaceWithSpecialKitchenFloor(SCGameObject inGameObject) {
			// Kitchen version of ReplaceWithSpecialFloor, with the same region check and rollback
			// of other tiles. There is no same-pattern check.
			if (inGameObject != null) {
				SCFloorObject lFloorObject = inGameObject as SCFloorObject;
				if (lFloorObject != null) {
					int lGroupId = lFloorObject.GetObjectGroupID();
					if (GetCanReplacePatternForGroupID(lGroupId)) {
						// Revert any temparily switched pattern in other floor groups or assign it to the current in scene group
						RevertTemparilyChangedFloorSpecialPattern(inGameObject);
						
						bool lIsCustomDecorAvailable = HandleReplaceableObject(inGameObject);
						SCUserInterfaceManager.Instance().ShowPlacementControls();
						if (lIsCustomDecorAvailable) {
							SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
						} else {
							SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, false, true);
						}
						
						// Set the state of the object to redesign state
						SCGameObjectManager.Instance.SetRedesignStateForObject(inGameObject);
					}
				}
			}
		}
		
		// Replace Garden floor functions
		
		/// <summary>
		/// Replaces garden floor object in the tile map having given group id and renders it into a decor view.
		/// </summary>
		public bool ReplaceGardenFloorObjectInTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Garden version of ReplaceFloorObjectInTileMap, using the garden plain and garden
			// special lists.
			uint lObjectId = 0;
			bool lStatus = false;
			List<int> lGameObjectId = GetVisibleGardenBaseObjectListForGIDAndLayer(inGameEntityType, inEntityId);
			if (lGameObjectId.Count > 0) {
				List<int> lGameObjectIdList = GetGardenBaseObjectListForGIDAndLayer(inGameEntityType, inEntityId);
				for (int i = 0; i < lGameObjectIdList.Count; i++) {
					SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lGameObjectIdList[i]);
					if (lGameObject != null) {
						// Stops at the first garden tile already using the requested entity;
						// earlier tiles are switched.
						if (lGameObject.GetGameEntityRef().GetEntityType() == inGameEntityType && lGameObject.GetGameEntityRef().GetEntityID() == inEntityId)  {
							break;
						}
						
						SetObjectBasePattern(lGameObject);
						lStatus = true;
						lObjectId = lGameObject.GetObjectID();
					}
				}
				
				// Handling special types
				if (lStatus) {
					List<int> lSpecialObjectList = GetGardenSpecialObjectListForGIDAndLayer(inGameEntityType, inEntityId);
					// i != Count behaves like i < Count here because i starts at 0 and steps by
					// one.
					for (int i = 0; i != lSpecialObjectList.Count; i++) {
						SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lSpecialObjectList[i]);
						if (lGameObject != null) {
							SetObjectBasePattern(lGameObject);
						}
					}
				}
			}
			
			if (lObjectId > 0) {
				lStatus = true;
				// Same middle pick as the other areas. For example, 7 visible garden tiles give
				// 7/2 = 3, which is odd, so index 4.
				int lReplaceIndex = lGameObjectId.Count/2%2 == 0 ? lGameObjectId.Count/2 : ((lGameObjectId.Count/2)+1);
				if (lReplaceIndex >= lGameObjectId.Count) {
					lReplaceIndex = lGameObjectId.Count - 1;
				}
				SCGameObjectManager.Instance.ReplaceGameObject((uint)lGameObjectId[lReplaceIndex]);
				SCGameObject lTempObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lGameObjectId[lReplaceIndex]);
				CPoint lnewCoordinates = lTempObject.GetTilePosition();
				// Set selected article and move to finalized position
				GetGameScene().MoveToAreaAtPosition(lnewCoordinates);
				
				// Set the state of the object to redesign state
				SCGameObjectManager.Instance.ResetRedesignControl();
				SCGameObjectManager.Instance.SetRedesignStateForObject(lTempObject);
			} else {
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
			
			return lStatus;
		}
		
		/// <summary>
		/// Replaces garden floor object with special pattern in the tile map having given group id and renders it into a decor view.
		/// </summary>
		public void ReplaceWithSpecialGardenFloorObjectInTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId) {
			// Garden version of the special replace. It tries the neighbour search first and
			// otherwise searches the visible garden floors (area 2).
			uint lObjectId = 0;
			if (mPreviousFloorObjectId > 0) {
				lObjectId = GetNextObjectIdToSelect();
				if (lObjectId == 0) {
					lObjectId = GetObjectIdToSelect(inGameEntityType, inEntityId, 2);
				}
			} else {
				lObjectId = GetObjectIdToSelect(inGameEntityType, inEntityId, 2);
			}
			
			if (lObjectId > 0) {
				SCGameObjectManager.Instance.ReplaceGameObject(lObjectId);
				SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(lObjectId);
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				bool lIsCustomDecorAvailable = lFloorObject.SetSpecialPattern();
				if (lIsCustomDecorAvailable) {
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
				} else {
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, false, true);
				}
				
				SCGameObjectManager.Instance.SetRedesignStateForObject(lGameObject);
				// Only the garden special path raises the floor's drawing order after marking it
				// for redesign.
				lFloorObject.BringFloorToTop();
			} else {
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
		}
		
		/// <summary>
		/// Sets the floor base pattern in the existing floors (all with the same pattern). It selects the floor that is currently in center of the placement area
		/// and swith to the next index relatively.
		/// </summary>
		/// <param name="inGameObject">In game object.</param>
		public void ReplaceGardenFloorBasePattern(SCGameObject inGameObject) {
			// Revert any temparily switched pattern in other floor groups or assign it to the current in scene group
			RevertTemparilyChangedFloorBasePatterns(inGameObject);
			
			// Garden version of ReplaceFloorBasePattern, with the same rollback of other groups,
			// eligibility checks and whole-group switch.
			SCFloorObject lFloorObject = inGameObject as SCFloorObject;
			if (lFloorObject != null) {
				int lGroupId = lFloorObject.GetObjectGroupID();
				if (GetCanReplacePatternForGroupID(lGroupId) && !GetIsReplacingPatternSameAsPrevious(inGameObject)) {
					// Check and request to revert the previous pattern with no changes
					CanRevertBasePatternPurchase(inGameObject);

					SCGameEntity lGameEntity = lFloorObject.GetGameEntityRef();
					// Garden plain and special tiles of the tapped tile's entity are all switched.
					List<int> lGameObjectIdList = GetAllGardenObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					for (int i = 0; i < lGameObjectIdList.Count; i++) {
						SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lGameObjectIdList[i]);
						if (lGameObject != null) {
							SetObjectBasePattern(lGameObject);
						}
					}

					// Unlike the base and kitchen versions, the comment about redesign state
					// follows this call without a blank line; the steps are the same.
					SCUserInterfaceManager.Instance().ShowPlacementControls();
					// Set the state of the object to redesign state
					SCGameObjectManager.Instance.ResetRedesignControl();
					SCGameObjectManager.Instance.SetRedesignStateForObject(inGameObject);
				} else {
					// No other pattern
					SCUserInterfaceManager.Instance().HidePlacementControls();
				}
			}
		}
		
		/// <summary>
		/// Switches to next special pattern from the currently displaying pattern on tap on swap button
		/// </summary>
		public void ReplaceWithSpecialGardenFloor(SCGameObject inGameObject) {
			// Garden version of ReplaceWithSpecialFloor. It additionally brings the tile to the
			// top when a custom decoration is available.
			if (inGameObject != null) {
				SCFloorObject lFloorObject = inGameObject as SCFloorObject;
				if (lFloorObject != null) {
					int lGroupId = lFloorObject.GetObjectGroupID();
					if (GetCanReplacePatternForGroupID(lGroupId)) {
						// Revert any temparily switched pattern in other floor groups or assign it to the current in scene group
						RevertTemparilyChangedFloorSpecialPattern(inGameObject);
						
						bool lIsCustomDecorAvailable = HandleReplaceableObject(inGameObject);
						SCUserInterfaceManager.Instance().ShowPlacementControls();
						if (lIsCustomDecorAvailable) {
							SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
							// Z-order is raised only on the custom-decoration branch; the other
							// branch leaves it unchanged.
							lFloorObject.BringFloorToTop();
						} else {
							SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, false, true);
						}
						
						// Set the state of the object to redesign state
						SCGameObjectManager.Instance.SetRedesignStateForObject(inGameObject);
					}
				}
			}
		}
		
		// Common functions

		private uint GetObjectIdToSelect(SCGameEntityTypes inGameEntityType, uint inEntityId, int inArea) {
			// Three passes over the visible floors of one area, each stopping at the first
			// acceptable tile. Accepting a tile stamps it with the selected entity id and records
			// its position. The camera moves only once, after a pick. The method returns 0 when
			// nothing qualifies.
			int inVisibleFloors = 0;
			uint inObjectIdToReturn = 0;
			List<int> lGameObjectIdList = new List<int>();
			
			// inArea 0, 1 and 2 select the base, kitchen and garden lists. Any other value leaves
			// the list empty, so the method returns 0 without moving the camera.
			if (inArea == 0) {
				lGameObjectIdList = GetAllVisibleObjectListForGIDAndLayer(inGameEntityType, inEntityId);
			} else if (inArea == 1) {
				lGameObjectIdList = GetAllVisibleKitchenObjectListForGIDAndLayer(inGameEntityType, inEntityId);
			} else if (inArea == 2) {
				lGameObjectIdList = GetAllVisibleGardenObjectListForGIDAndLayer(inGameEntityType, inEntityId);
			}
			inVisibleFloors = lGameObjectIdList.Count;
			
			bool inIsSelected = false;
			// The first pass starts at index Count/2 and walks down to 0. For example, 7 visible
			// tiles are checked at 3, 2, 1, 0. With Count 0 the condition i < Count fails at once.
			CPoint tileCoords = CGeometry.CPointMake (0f, 0f);
			//Search top half for object, starting in the middle
			for (int i = inVisibleFloors/2; i >= 0 && i < inVisibleFloors; i--)
			{
				// The ids were collected as visible floors, but GetGameObjectFromId can still
				// return null, so each entry is checked.
				SCGameObject tileMapObject = SCGameObjectManager.Instance.GetGameObjectFromId ((uint)lGameObjectIdList[i]);
				if (tileMapObject != null) {
					SCFloorObject lFloorObject = tileMapObject as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetRenderElementRef().IsVisible() 
					    && !lFloorObject.GetIsSpecialObject () && !lFloorObject.GetIsSpecialPatternModified ()) {
						// The tile takes the selected entity's id before its id is returned, so
						// the caller's SetSpecialPattern works on that entity.
						SCGameEntity lEntity = GetGameScene().GetSelectedGameEntity();
						uint lEntityId = 0;
						if (lEntity != null) {
							lEntityId = lEntity.GetEntityID();
							lFloorObject.SetCurrentEntityID(lEntityId);
						}
						
						inObjectIdToReturn = lFloorObject.GetObjectID ();
						inIsSelected = true;
						tileCoords = tileMapObject.GetTilePosition ();
						break;
					}
				}
			}

			//Then search the lower half
			if (!inIsSelected) {
				// The second pass covers the indices above the midpoint in ascending order. For
				// example, 7 tiles give 4, 5, 6; together with the first pass every index is tried
				// once.
				for(int i = (inVisibleFloors/2) + 1; i < lGameObjectIdList.Count; i++) 
				{
					SCGameObject tileMapObject = SCGameObjectManager.Instance.GetGameObjectFromId ((uint)lGameObjectIdList[i]);
					if (tileMapObject != null) {
						SCFloorObject lFloorObject = tileMapObject as SCFloorObject;
						if (lFloorObject != null && lFloorObject.GetRenderElementRef().IsVisible() && !lFloorObject.GetIsSpecialObject () && !lFloorObject.GetIsSpecialPatternModified ()) {
							SCGameEntity lEntity = GetGameScene().GetSelectedGameEntity();
							uint lEntityId = 0;
							if (lEntity != null) {
								lEntityId = lEntity.GetEntityID();
								lFloorObject.SetCurrentEntityID(lEntityId);
							}
							
							inObjectIdToReturn = lFloorObject.GetObjectID ();
							inIsSelected = true;
							tileCoords = tileMapObject.GetTilePosition ();
							break;
						}
					}
				}
			}

			//Lastly check all tiles that are potentially unused
			if (!inIsSelected) {
				// The last pass starts from index 0. It drops the special-object exclusion, and
				// instead skips tiles that already show the selected entity's pattern unmodified.
				for(int i = 0; i < lGameObjectIdList.Count; i++) 
				{
					SCGameObject tileMapObject = SCGameObjectManager.Instance.GetGameObjectFromId ((uint)lGameObjectIdList[i]);
					if (tileMapObject != null) {
						SCFloorObject lFloorObject = tileMapObject as SCFloorObject;
						if (
							lFloorObject != null && lFloorObject.GetRenderElementRef().IsVisible()
						    && !lFloorObject.GetIsSpecialPatternModified () && !GetIsReplacingPatternSameAsPrevious(lFloorObject)) {
							SCGameEntity lEntity = GetGameScene().GetSelectedGameEntity();
							uint lEntityId = 0;
							if (lEntity != null) {
								lEntityId = lEntity.GetEntityID();
								lFloorObject.SetCurrentEntityID(lEntityId);
							}
							
							inObjectIdToReturn = lFloorObject.GetObjectID ();
							inIsSelected = true;
							tileCoords = tileMapObject.GetTilePosition ();
							break;
						}
					}
				}
			}
			
			// The camera moves only when some pass accepted a tile, and it goes to the position
			// recorded for that tile.
			if (inIsSelected) {
				// Set selected article and move to finalized position
				GetGameScene().MoveToAreaAtPosition(tileCoords);
			}
			
			return inObjectIdToReturn;
		}
		
		/// <summary>
		/// Probes the four tiles two steps away from the previous tile, in the order y+2, y−2, x+2,
		/// x−2. Each probe must pass CanPlaceItemWithEntityAtCoordinate for the previous tile's
		/// entity and then CheckCanReplaceAndReturnFloorObjectIdAtCoord. The first non-zero id
		/// wins. The method returns 0 when there is no previous tile, it no longer resolves, or no
		/// probe qualifies.
		/// </summary>
		private uint GetNextObjectIdToSelect() {
			uint lObjectId = 0;
			if (mPreviousFloorObjectId > 0) {
				SCFloorObject lPrevObject = (SCFloorObject)SCGameObjectManager.Instance.GetGameObjectFromId(mPreviousFloorObjectId);
				if (lPrevObject != null) {
					CPoint lPrevCoord = lPrevObject.GetTilePosition();
					// Example: a previous tile at (10, 4) leads to probes at (10, 6), (10, 2),
					// (12, 4) and (8, 4), stopping at the first accepted one.
					CPoint lUpCoord = CGeometry.CPointMake(lPrevCoord.x, lPrevCoord.y + 2);
					if (SCGameObjectManager.Instance.CanPlaceItemWithEntityAtCoordinate(lPrevObject.GetGameEntityRef(), lUpCoord)) {
						lObjectId = CheckCanReplaceAndReturnFloorObjectIdAtCoord(lUpCoord);
					}
					
					// Each later probe runs only while no earlier one returned an id.
					if (lObjectId == 0) {
						CPoint lDownCoord = CGeometry.CPointMake(lPrevCoord.x, lPrevCoord.y - 2);
						if (SCGameObjectManager.Instance.CanPlaceItemWithEntityAtCoordinate(lPrevObject.GetGameEntityRef(), lDownCoord)) {
							lObjectId = CheckCanReplaceAndReturnFloorObjectIdAtCoord(lDownCoord);
						}
					}
					
					if (lObjectId == 0) {
						CPoint lLeftCoord = CGeometry.CPointMake(lPrevCoord.x + 2, lPrevCoord.y);
						if (SCGameObjectManager.Instance.CanPlaceItemWithEntityAtCoordinate(lPrevObject.GetGameEntityRef(), lLeftCoord)) {
							lObjectId = CheckCanReplaceAndReturnFloorObjectIdAtCoord(lLeftCoord);
						}
					}
					
					if (lObjectId == 0) {
						CPoint lRightCoord = CGeometry.CPointMake(lPrevCoord.x - 2, lPrevCoord.y);
						if (SCGameObjectManager.Instance.CanPlaceItemWithEntityAtCoordinate(lPrevObject.GetGameEntityRef(), lRightCoord)) {
							lObjectId = CheckCanReplaceAndReturnFloorObjectIdAtCoord(lRightCoord);
						}
					}
				}
			}
			
			return lObjectId;
		}
		
		/// <summary>
		/// Reads the object on the base layer at the tile across all regions. It accepts the object
		/// only if it is a visible floor of the same area as the previous tile, has no pending
		/// special change, and does not already show the selected entity's unmodified pattern;
		/// otherwise it returns 0.
		/// </summary>
		private uint CheckCanReplaceAndReturnFloorObjectIdAtCoord(CPoint inTileCoord) {
			uint lObjectId = 0;
			lObjectId = (uint)SCObjectLayerManager.Instance.GetObjectIdForCoordinate(inTileCoord, SCGameObjectLayer.eGameObjectLayerBase, (uint)SCGameObjectRegion.eGameObjectRegionAll);
			SCGameObject lSwitchObject = SCGameObjectManager.Instance.GetGameObjectFromId(lObjectId);
			SCFloorObject lFloorObject = lSwitchObject as SCFloorObject;
			// CheckIsFloorOfSameArea relies on mPreviousFloorObjectId resolving to an object;
			// GetNextObjectIdToSelect only gets here after confirming that it does.
			if (lFloorObject != null && lFloorObject.GetRenderElementRef().IsVisible() && CheckIsFloorOfSameArea(lFloorObject) && !lFloorObject.GetIsSpecialPatternModified() && !GetIsReplacingPatternSameAsPrevious (lFloorObject)) {
				SCGameEntity lEntity = GetGameScene().GetSelectedGameEntity();
				uint lEntityId = 0;
				if (lEntity != null) {
					lEntityId = lEntity.GetEntityID();
					lFloorObject.SetCurrentEntityID(lEntityId);
				}
				
				// Accepting has side effects: the tile takes the selected entity id and the camera
				// moves to it, before the caller replaces it.
				CPoint lMoveCoord = lSwitchObject.GetTilePosition();
				GetGameScene().MoveToAreaAtPosition(lMoveCoord);
			} else {
				lObjectId = 0;
			}
			
			return lObjectId;
		}
		
		/// <summary>
		/// The previous tile must be a special floor of some area, and the candidate then matches
		/// if it is a plain or special floor of that same area. Example: a previous kitchen special
		/// tile with a kitchen plain candidate gives true, and the same previous tile with a garden
		/// plain candidate gives false. If the previous tile is a plain floor, every candidate
		/// gives false.
		/// </summary>
		private bool CheckIsFloorOfSameArea(SCGameObject inFloorObject) {
			bool lRetVal = false;

			// The candidate's subtype is read once and compared against the pair of subtypes for
			// each area.
			uint lTempEntitySubType = inFloorObject.GetGameEntityRef().GetEntitySubType();

			SCGameObject lPreviousFloorObject = SCGameObjectManager.Instance.GetGameObjectFromId(mPreviousFloorObjectId);
			if (lPreviousFloorObject.GetGameEntityRef().GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor) {
				if (lTempEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor || lTempEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor) {
					lRetVal = true;
					// A match jumps to the single return and skips the remaining area checks.
					goto End;
				}
			}

			if (lPreviousFloorObject.GetGameEntityRef().GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor) {
				if (lTempEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor || lTempEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor) {
					lRetVal = true;
					goto End;
				}
			}
			
			if (lPreviousFloorObject.GetGameEntityRef().GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor) {
				if (lTempEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor || lTempEntitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor) {
					lRetVal = true;
				}
			}
			
		End:
			
			return lRetVal;
		}
		
		/// <summary>
		/// Adds all six floor subtypes to the caller's list. Base plain floors go to the front
		/// because they are inserted at index 0. Kitchen plain, base special, kitchen special,
		/// garden plain and garden special floors are then appended in that order. The list is not
		/// cleared, so callers pass a new one.
		/// </summary>
		private void GetAllFloorTiles (List<SCGameObject> inGameObjectList) {
			inGameObjectList.InsertRange(0, SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeFloor));
			List<SCGameObject> lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor);
			
			inGameObjectList.InsertRange(inGameObjectList.Count, lKitchenFloorObjectList);
			lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor);
			
			inGameObjectList.InsertRange(inGameObjectList.Count, lKitchenFloorObjectList);
			lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor);
			
			inGameObjectList.InsertRange(inGameObjectList.Count, lKitchenFloorObjectList);
			lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor);
			
			inGameObjectList.InsertRange(inGameObjectList.Count, lKitchenFloorObjectList);
			lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor);
			
			inGameObjectList.InsertRange(inGameObjectList.Count, lKitchenFloorObjectList);
		}
		
		/// <summary>
		/// Reverts the temparily changed floor base patterns. (Used when switching to other floor groups)
		/// </summary>
		public void RevertTemparilyChangedFloorBasePatterns(SCGameObject inGameObject) {
			// Only plain floors of the three areas are considered; special floors are untouched
			// here.
			List<SCGameObject> lFloorGroupObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeFloor);
			List<SCGameObject> lKitchenFloorGroupObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor);
			lFloorGroupObjectList.InsertRange(lFloorGroupObjectList.Count, lKitchenFloorGroupObjectList);
			lKitchenFloorGroupObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor);
			lFloorGroupObjectList.InsertRange(lFloorGroupObjectList.Count, lKitchenFloorGroupObjectList);
			
			foreach (SCGameObject lGameObject in lFloorGroupObjectList) {
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				// Cancels the base pattern on every plain floor that has a pending base change in
				// a group other than inGameObject's. Tiles in the same group keep their change.
				// inGameObject is cast to SCFloorObject on each comparison.
				if (lFloorObject != null && ((SCFloorObject)inGameObject).GetObjectGroupID() != lFloorObject.GetObjectGroupID() && lFloorObject.GetIsBasePatternModified()) {
					lFloorObject.CancelBasePattern();
				}
			}
		}
		
		/// <summary>
		/// Reverts the temparily changed floor special patterns. (Used when switching to other floor groups)
		/// </summary>
		/// <param name="inGameObject">In game object.</param>
		public void RevertTemparilyChangedFloorSpecialPattern(SCGameObject inGameObject) {
			// Compares object ids rather than groups. Every other floor tile in all six subtypes
			// with a pending special change has its selected special pattern refreshed and its
			// z-order reset.
			List<SCGameObject> lFloorGroupObjectList = new List<SCGameObject>();
			GetAllFloorTiles(lFloorGroupObjectList);
			
			foreach (SCGameObject lGameObject in lFloorGroupObjectList) {
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				if (lFloorObject != null && inGameObject.GetObjectID() != lFloorObject.GetObjectID () && lFloorObject.GetIsSpecialPatternModified()) {
					lFloorObject.RefreshSelectedSpecialPattern();
					lFloorObject.ResetFloorZOrder ();
				}
			}
		}
		
		/// <summary>
		/// Confirms the placement base pattern. Invoked on successful placement checks
		/// </summary>
		public void ConfirmPlacementOfBasePattern() {
			// Works on the currently selected object. If it is a plain floor of one of the three
			// areas, the method gathers the plain tiles and then the special tiles of that area in
			// its entity's regions, and calls PlaceBasePattern on each. Any other subtype,
			// including a special floor, matches no branch and leaves the list empty.
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			SCFloorObject lFloorObject = lGameObject as SCFloorObject;
			List<int> lGameObjectIdList = new List<int>();
			if (lFloorObject != null) {
				SCGameEntity lGameEntity = lFloorObject.GetGameEntityRef();
				if (lGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor) {
					// The lists come from the selected tile's own entity, so the whole group that
					// ReplaceFloorBasePattern switched is placed together.
					lGameObjectIdList = GetBaseObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					List<int> lSpecialGameObjectIdList = GetSpecialObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					lGameObjectIdList.InsertRange(lGameObjectIdList.Count, lSpecialGameObjectIdList);
				} else if (lGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor) {
					lGameObjectIdList = GetKitchenBaseObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					List<int> lSpecialGameObjectIdList = GetKitchenSpecialObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					lGameObjectIdList.InsertRange(lGameObjectIdList.Count, lSpecialGameObjectIdList);
				} else if (lGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor) {
					lGameObjectIdList = GetGardenBaseObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					List<int> lSpecialGameObjectIdList = GetGardenSpecialObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					lGameObjectIdList.InsertRange(lGameObjectIdList.Count, lSpecialGameObjectIdList);
				}
				
				// Ids that no longer resolve to an object are skipped.
				for (int i = 0; i < lGameObjectIdList.Count; i++) {
					SCGameObject lFloorGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lGameObjectIdList[i]);
					if (lFloorGameObject != null) {
						((SCReplaceableObject)lFloorGameObject).PlaceBasePattern();
					}
				}
			}
		}
		
		/// <summary>
		/// Cancels the placement base pattern. Invoked on unsuccessful placement checks
		/// </summary>
		public void CancelPlacementOfBasePattern() {
			// Mirror of ConfirmPlacementOfBasePattern. It gathers the same plain and special tiles
			// for the selected plain floor's area and calls CancelBasePattern on each instead.
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			SCFloorObject lFloorObject = lGameObject as SCFloorObject;
			List<int> lGameObjectIdList = new List<int>();
			if (lFloorObject != null) {
				SCGameEntity lGameEntity = lFloorObject.GetGameEntityRef();
				if (lGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor) {
					lGameObjectIdList = GetBaseObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					List<int> lSpecialGameObjectIdList = GetSpecialObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					lGameObjectIdList.InsertRange(lGameObjectIdList.Count, lSpecialGameObjectIdList);
				} else if (lGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor) {
					lGameObjectIdList = GetKitchenBaseObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					List<int> lSpecialGameObjectIdList = GetKitchenSpecialObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					lGameObjectIdList.InsertRange(lGameObjectIdList.Count, lSpecialGameObjectIdList);
				} else if (lGameEntity.GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor) {
					lGameObjectIdList = GetGardenBaseObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					List<int> lSpecialGameObjectIdList = GetGardenSpecialObjectListForGIDAndLayer(lGameEntity.GetEntityType(), lGameEntity.GetEntityID());
					lGameObjectIdList.InsertRange(lGameObjectIdList.Count, lSpecialGameObjectIdList);
				}
				
				// Each resolved tile is cancelled individually; ids that do not resolve are
				// skipped.
				for (int i = 0; i < lGameObjectIdList.Count; i++) {
					SCGameObject lFloorGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lGameObjectIdList[i]);
					if (lFloorGameObject != null) {
						((SCReplaceableObject)lFloorGameObject).CancelBasePattern();
					}
				}
			}
		}
		
		/// <summary>
		/// Confirms the placement special pattern. Invoked on successful placement checks
		/// </summary>
		public void ConfirmPlacementOfSpecialPattern() {
			// After placing the special pattern, the tile is recorded as the previous one, so the
			// next special replace looks at its neighbours first.
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			SCFloorObject lFloorObject = lGameObject as SCFloorObject;
			if (lFloorObject != null) {
				lFloorObject.PlaceSpecialPattern();
				mPreviousFloorObjectId = lFloorObject.GetObjectID();
			}
		}
		
		/// <summary>
		/// Cancels the placement special pattern. Invoked on unsuccessful placement checks
		/// </summary>
		public void CancelPlacementOfSpecialPattern() {
			// Only the selected floor is affected. Nothing happens when the selection is not a
			// floor.
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			SCFloorObject lFloorObject = lGameObject as SCFloorObject;
			if (lFloorObject != null) {
				// The coin price is credited and the decor points deducted only when the pattern
				// was modified in the new state. Otherwise the method just cancels.
				if (lFloorObject.GetIsPatternModifiedInNewState()) {
					int lPriceInCoins = lFloorObject.GetGameEntityRef().GetPriceCoins();
					SCUserDetailsManager.Instance.AddToCoinsCount(lPriceInCoins, true);
					int lDecorPoints = lFloorObject.GetGameEntityRef().GetDecorPoint();
					SCUserDetailsManager.Instance.DeductDecorPoints(lDecorPoints);
				}
				lFloorObject.CancelSpecialPattern();
			}
		}
		
		/// <summary>
		/// Replaces special pattern with new pattern catalogue for redesign purpose
		/// </summary>
		public void StoreAndReplaceSpecialPattern() {
			// Stores the selected floor's special pattern and, like a confirm, records the tile as
			// the previous one for the neighbour search.
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			SCFloorObject lFloorObject = lGameObject as SCFloorObject;
			if (lFloorObject != null) {
				lFloorObject.StoreSpecialPattern();
				mPreviousFloorObjectId = lFloorObject.GetObjectID();
			}
		}
		
		/// <summary>
		/// Checks for modified floors from the scene and updates/confirms
		/// </summary>
		public void CheckAndUpdateModifiedFloors() {
			// Confirms every pending base change across all six floor subtypes. It then resets the
			// game state and current object and clears the scene's selected entity.
			// mPreviousFloorObjectId is left as it is.
			List<SCGameObject> lFloorGroupObjectList = new List<SCGameObject>();
			GetAllFloorTiles(lFloorGroupObjectList);
			
			foreach (SCGameObject lGameObject in lFloorGroupObjectList) {
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				if (lFloorObject != null) {
					// Tiles without a pending base change are left alone.
					if (lFloorObject.GetIsBasePatternModified()) {
						lFloorObject.ConfirmBasePattern();
					}
				}
			}
			
			SCGameObjectManager.Instance.ResetGameState();
			SCGameObjectManager.Instance.ResetCurrentObject();
			GetGameScene().SetSelectedGameEntity(null);
		}
		
		/// <summary>
		/// Checks for modified floors from the scene and updates/confirms
		/// </summary>
		public void CheckAndUpdateModifiedSpecialFloors() {
			// Special-pattern counterpart of CheckAndUpdateModifiedFloors, using the same full
			// tile list and the same resets afterwards.
			List<SCGameObject> lFloorGroupObjectList = new List<SCGameObject>();
			GetAllFloorTiles(lFloorGroupObjectList);
			
			foreach (SCGameObject lGameObject in lFloorGroupObjectList) {
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				if (lFloorObject != null) {
					if (lFloorObject.GetIsSpecialPatternModified()) {
						lFloorObject.ConfirmSpecialPattern();
					}
				}
			}
			
			SCGameObjectManager.Instance.ResetGameState();
			SCGameObjectManager.Instance.ResetCurrentObject();
			GetGameScene().SetSelectedGameEntity(null);
			// Clearing the previous tile here makes the next special replace start from the full
			// middle-out search again.
			mPreviousFloorObjectId = 0;
		}
		
		/// <summary>
		/// Determines whether this instance can replace pattern for the specified group id.
		/// </summary>
		/// <returns><c>true</c> if this instance can replace pattern for the specified group id; otherwise, <c>false</c>.</returns>
		/// <param name="inGroupID">In group ID.</param>
		public bool GetCanReplacePatternForGroupID(int inGroupID) {
			// True when inGroupID equals one of the selected entity's placement regions. For
			// example, regions [2, 7] with group 7 give true, and group 4 gives false. The
			// selected entity must be set and must be an SCTiledGameEntity, because it is cast
			// directly.
			bool lCanReplacePatternForGroupID = false;
			
			SCTiledGameEntity lTiledGameEntity = (SCTiledGameEntity)GetGameScene().GetSelectedGameEntity();
			List<SCTileRegions> lGridCoordinatesList = lTiledGameEntity.GetPlacementRegions();
			for (int i = 0; i < lGridCoordinatesList.Count; i++) {
				if ((int)lGridCoordinatesList[i] == inGroupID) {
					lCanReplacePatternForGroupID = true;
					break;
				}
			}
			return lCanReplacePatternForGroupID;
		}
		
		/// <summary>
		/// Determines whether this instance is replacing pattern same as previous the specified inGameObject.
		/// </summary>
		/// <returns><c>true</c> if this instance is replacing pattern same as previous the specified inGameObject; otherwise, <c>false</c>.</returns>
		/// <param name="inGameObject">In game object.</param>
		public bool GetIsReplacingPatternSameAsPrevious(SCGameObject inGameObject) {
			// True only when the tile's entity type and id both equal the selected entity's, and
			// the tile has neither a pending base change nor a pending special change. A tile of
			// any other entity returns false.
			bool lIsReplacingSamePattern = false;
			
			SCGameEntity lBaseEntity = (SCTiledGameEntity)GetGameScene().GetSelectedGameEntity();
			SCGameEntity lTempEntity = inGameObject.GetGameEntityRef();
			// Both type and id must match; equal ids on different entity types count as different.
			if (lTempEntity.GetEntityType() == lBaseEntity.GetEntityType() && lTempEntity.GetEntityID() == lBaseEntity.GetEntityID()) {
				SCFloorObject lFloorObject = (SCFloorObject)inGameObject;
				if (lFloorObject.GetIsBasePatternModified() || lFloorObject.GetIsSpecialPatternModified()) {
					lIsReplacingSamePattern = false;
				} else {
					lIsReplacingSamePattern = true;
				}
			}
			
			return lIsReplacingSamePattern;
		}
		
		/// <summary>
		/// Checks to request to revert base pattern purchase. Reverts the pattern if no changes, pattern in use and hasn't in redesign state.
		/// </summary>
		public void CanRevertBasePatternPurchase(SCGameObject inGameObject) {
			// Acts on stock rather than returning a result. When the tile's entity id equals the
			// selected entity's id and the tile is not in the temporary asset state, one unit of
			// its current base pattern goes back to stock and its previous base pattern is
			// restored from stock. Only ids are compared, not entity types.
			SCFloorObject lNextFloorObject = (SCFloorObject)inGameObject;
			if (lNextFloorObject.GetGameEntityRef().GetEntityID() == GetGameScene().GetSelectedGameEntity().GetEntityID()
			    && lNextFloorObject.GetPatternState() != SCPatternState.eTemporaryAssetState) {
				SCGameStateManager.Instance.AddToStock((int)lNextFloorObject.GetBasePatternID(), 1);
				SCGameStateManager.Instance.RestoreFromStock((int)lNextFloorObject.GetPreviousBasePatternID());
			}
		}
		
		/// <summary>
		/// Checks to request to revert special pattern purchase while redesign/switching to another pattern.
		/// </summary>
		public void CanRevertSpecialPatternPurchase(SCGameObject inGameObject) {
			// Credits the entity's coin price and deducts its decor points when the tile's entity
			// id equals the selected entity's id. Otherwise nothing changes.
			SCFloorObject lNextFloorObject = (SCFloorObject)inGameObject;
			if (lNextFloorObject.GetGameEntityRef().GetEntityID() == GetGameScene().GetSelectedGameEntity().GetEntityID()) {
				int lPriceInCoins = inGameObject.GetGameEntityRef().GetPriceCoins();
				SCUserDetailsManager.Instance.AddToCoinsCount(lPriceInCoins, true);
				int lDecorPoints = inGameObject.GetGameEntityRef().GetDecorPoint();
				SCUserDetailsManager.Instance.DeductDecorPoints(lDecorPoints);
			}
		}
		
		/// <summary>
		/// Gets the base patteren list and get the count of pratterns available and return the total count
		/// </summary>
		/// <returns>The base patteren list.</returns>
		/// <param name="inArea">In area.</param>
		public Dictionary<int, int> GetBasePatterenList(int inArea) {
			// Counts how many floor groups use each entity. The first tile seen in a group decides
			// that group's entity id. Example: groups 1 and 2 with entity 40 and group 3 with
			// entity 41 give {40: 2, 41: 1}. inArea 0, 1 and 2 pick the base, kitchen and garden
			// plain floors; any other value gives an empty dictionary.
			Dictionary<int, int> lBasePatternsList = new Dictionary<int, int>();
			Dictionary<int, int> lFoundBasePatterns = new Dictionary<int, int>();
			List<SCGameObject> lGameObjectList = new List<SCGameObject>();
			if (inArea == 0) {
				lGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeFloor);
			} else if (inArea == 1) {
				lGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor);
			} else if (inArea == 2) {
				lGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor);
			}
			
			foreach (SCGameObject lGameObject in lGameObjectList) {
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				if (lFloorObject != null) {
					int lGroupId = lFloorObject.GetObjectGroupID();
					// Later tiles of an already-seen group are ignored, so a group with mixed
					// entities is counted under its first tile's entity.
					if (!lFoundBasePatterns.ContainsKey(lGroupId)) {
						lFoundBasePatterns[lGroupId] = (int)lFloorObject.GetGameEntityRef().GetEntityID();
					}
				}
			}

			// The second pass turns group-to-entity pairs into entity-to-count, incrementing an
			// existing key or starting it at 1.
			foreach (int lBasePatternID in lFoundBasePatterns.Values) {
				if (lBasePatternsList.ContainsKey(lBasePatternID)) {
					lBasePatternsList[lBasePatternID] += 1;
				} else {
					lBasePatternsList[lBasePatternID] = 1;
				}
			}
			
			return lBasePatternsList;
		}
		
		// Rearrange mode functions
		
		/// <summary>
		/// Gets the selected floor for rearrange.
		/// </summary>
		/// <returns>The selected floor for rearrange.</returns>
		public uint GetSelectedObjectIDToRearrange() {
			// Returns the object id of the first base-area floor flagged as selected for
			// rearrange. Special floors are searched before plain floors, and the method returns 0
			// when none is flagged.
			uint lObjectIdToReturn = 0;
			bool isSelected = false;
			
			List<SCGameObject> lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor);
			foreach (SCGameObject lGameObject in lKitchenFloorObjectList) {
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				if (lFloorObject != null && lFloorObject.GetIsSpecialPatternSelectedForRearrange()) {
					lObjectIdToReturn = lFloorObject.GetObjectID();
					isSelected = true;
					break;
				}
			}
			
			// The plain-floor search runs only when no special floor was flagged.
			if (!isSelected) {
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeFloor);
				foreach (SCGameObject lGameObject in lFloorObjectList) {
					SCFloorObject lFloorObject = lGameObject as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetIsSpecialPatternSelectedForRearrange()) {
						lObjectIdToReturn = lFloorObject.GetObjectID();
						break;
					}
				}
			}
			
			return lObjectIdToReturn;
		}
		
		/// <summary>
		/// Gets the selected kitchen floor for rearrange.
		/// </summary>
		/// <returns>The selected kitchen floor for rearrange.</returns>
		public uint GetSelectedKitchenObjectIDToRearrange() {
			// Kitchen version: kitchen special floors are searched first, then kitchen plain
			// floors. The first flagged tile's object id is returned, or 0.
			uint lObjectIdToReturn = 0;
			bool isSelected = false;
			
			List<SCGameObject> lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor);
			foreach (SCGameObject lGameObject in lKitchenFloorObjectList) {
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				if (lFloorObject != null && lFloorObject.GetIsSpecialPatternSelectedForRearrange()) {
					lObjectIdToReturn = lFloorObject.GetObjectID();
					isSelected = true;
					break;
				}
			}
			
			if (!isSelected) {
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor);
				foreach (SCGameObject lGameObject in lFloorObjectList) {
					SCFloorObject lFloorObject = lGameObject as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetIsSpecialPatternSelectedForRearrange()) {
						lObjectIdToReturn = lFloorObject.GetObjectID();
						break;
					}
				}
			}
			
			return lObjectIdToReturn;
		}
		
		/// <summary>
		/// Gets the selected garden floor for rearrange.
		/// </summary>
		/// <returns>The selected garden floor for rearrange.</returns>
		public uint GetSelectedGardenObjectIDToRearrange() {
			// Garden version: garden special floors are searched first, then garden plain floors.
			// The first flagged tile's object id is returned, or 0.
			uint lObjectIdToReturn = 0;
			bool isSelected = false;
			
			List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor);
			foreach (SCGameObject lGameObject in lFloorObjectList) {
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				if (lFloorObject != null && lFloorObject.GetIsSpecialPatternSelectedForRearrange()) {
					lObjectIdToReturn = lFloorObject.GetObjectID();
					isSelected = true;
					break;
				}
			}
			
			if (!isSelected) {
				List<SCGameObject> lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor);
				foreach (SCGameObject lGameObject in lKitchenFloorObjectList) {
					SCFloorObject lFloorObject = lGameObject as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetIsSpecialPatternSelectedForRearrange()) {
						lObjectIdToReturn = lFloorObject.GetObjectID();
						break;
					}
				}
			}
			
			return lObjectIdToReturn;
		}
		
		/// <summary>
		/// Gets the selected floor entity for rearrange.
		/// </summary>
		/// <returns>The selected floor for rearrange.</returns>
		public uint GetSelectedPatternEntityIDToRearrange() {
			// Returns the flagged tile's special pattern id, not its object id. The search order
			// is base special, then kitchen and garden special together, then base plain, then
			// kitchen and garden plain together. The method returns 0 when nothing is flagged.
			uint lObjectIdToReturn = 0;
			bool isSelected = false;
			
			List<SCGameObject> lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor);
			foreach (SCGameObject lGameObject in lKitchenFloorObjectList) {
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				if (lFloorObject != null && lFloorObject.GetIsSpecialPatternSelectedForRearrange()) {
					lObjectIdToReturn = lFloorObject.GetSpecialPatternIDToRearrange();
					isSelected = true;
					break;
				}
			}
			
			if (!isSelected) {
				// The kitchen special list is reassigned and the garden special list appended, so
				// both areas are scanned in a single loop.
				lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor);
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor);
				lKitchenFloorObjectList.InsertRange(lKitchenFloorObjectList.Count, lFloorObjectList);
				
				foreach (SCGameObject lGameObject in lKitchenFloorObjectList) {
					SCFloorObject lFloorObject = lGameObject as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetIsSpecialPatternSelectedForRearrange()) {
						lObjectIdToReturn = lFloorObject.GetSpecialPatternIDToRearrange();
						isSelected = true;
						break;
					}
				}
			}
			
			if (!isSelected) {
				List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeFloor);
				foreach (SCGameObject lGameObject in lFloorObjectList) {
					SCFloorObject lFloorObject = lGameObject as SCFloorObject;
					if (lFloorObject != null && lFloorObject.GetIsSpecialPatternSelectedForRearrange()) {
						lObjectIdToReturn = lFloorObject.GetSpecialPatternIDToRearrange();
						break;
					}
				}
				
				// The base plain loop does not set isSelected, so this check relies on the value
				// instead. A flagged tile whose pattern id is 0 lets the search go on to the
				// kitchen and garden plain floors.
				if (lObjectIdToReturn == 0) {
					lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor);
					List<SCGameObject> lGardenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor);
					lKitchenFloorObjectList.InsertRange(lKitchenFloorObjectList.Count, lGardenFloorObjectList);
					
					foreach (SCGameObject lGameObject in lKitchenFloorObjectList) {
						SCFloorObject lFloorObject = lGameObject as SCFloorObject;
						if (lFloorObject != null && lFloorObject.GetIsSpecialPatternSelectedForRearrange()) {
							lObjectIdToReturn = lFloorObject.GetSpecialPatternIDToRearrange();
							break;
						}
					}
				}
			}
			
			return lObjectIdToReturn;
		}
		
		/// <summary>
		/// Puts the given floor into rearrange selection: it is flagged, its special pattern is
		/// selected, the scene is told which entity is chosen, and a fixed control order is
		/// applied. RevertAllRedesigningObject runs before this tile is put into redesign state.
		/// Ids that do not resolve to a floor do nothing.
		/// </summary>
		public void SelectSpecialFloorToRearrange(uint inObjectID) {
			SCFloorObject lFloorObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID) as SCFloorObject;
			if (lFloorObject != null) {
				
				lFloorObject.SetIsSelectedForRedesign(true);
				lFloorObject.RedesignModeSelectSpecialPattern();
				GetGameScene().ObjectSelectedOfType(lFloorObject.GetGameEntityRef());
				SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, false, false, true);
				
				SCGameObjectManager.Instance.RevertAllRedesigningObject();
				SCGameObjectManager.Instance.SetRedesignStateForObject(lFloorObject);
			}
		}
		
		public void RearrangeModeSetSpecialFloor(uint inObjectID) {
			
			// Runs first and cancels the special pattern on every special floor tile in all three
			// areas, so only the tile chosen here is flagged afterwards.
			RearrangeModeRemovePreviousSelection();
			SCFloorObject lFloorObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID) as SCFloorObject;
			if (lFloorObject != null) {
				
				lFloorObject.SetIsSelectedForRedesign(true);
				// The pattern id comes from whichever floor the rearrange search finds flagged
				// first, so it may come from a tile other than this one.
				uint lEntityId = GetSelectedPatternEntityIDToRearrange();
				lFloorObject.SetCurrentEntityID(lEntityId);
				lFloorObject.RedesignModeSetSpecialPattern();
				GetGameScene().ObjectSelectedOfType(lFloorObject.GetGameEntityRef());
				// The first control flag is the inverse of GetIsSpecialObject; the other three
				// flags are fixed.
				SCUserInterfaceManager.Instance().SetRedesignControlOrder(!lFloorObject.GetIsSpecialObject(), true, false, true);
				
				SCGameObjectManager.Instance.RevertAllRedesigningObject();
				SCGameObjectManager.Instance.SetRedesignStateForObject(lFloorObject);
			}
		}
		
		/// <summary>
		/// Works on the currently selected object. RearrangeModeRemoveSelected runs afterwards even
		/// when the selection is not a floor.
		/// </summary>
		public void RearrangeModePlaceSpecialFloor() {
			SCFloorObject lFloorObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject() as SCFloorObject;
			if (lFloorObject != null) {
				lFloorObject.SetIsSelectedForRedesign(false);
				lFloorObject.RedesignModePlaceSpecialPattern();
			}
			RearrangeModeRemoveSelected();
		}
		
		/// <summary>
		/// Passing 0 makes the revert search all three areas for the tile flagged for rearrange.
		/// </summary>
		public void RearrangeModeCancelSpecialFloor() {
			SCFloorObject lFloorObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject() as SCFloorObject;
			if (lFloorObject != null) {
				lFloorObject.SetIsSelectedForRedesign(false);
				lFloorObject.RedesignModeCancelSpecialPattern();
			}
			RearrangeModeRevertPatternToInitialFloor(0);
		}
		
		/// <summary>
		/// Uses the given object's subtype to limit the revert to its area. A non-floor object
		/// leaves the subtype at 0, which searches all three areas.
		/// </summary>
		public void RearrangeModeCancelSpecialFloorWithObject(SCGameObject inGameObject) {
			SCFloorObject lFloorObject = inGameObject as SCFloorObject;
			uint lEntityTypeOfFloor = 0;
			if (lFloorObject != null) {
				lFloorObject.SetIsSelectedForRedesign(false);
				lFloorObject.RedesignModeCancelSpecialPattern();
				lEntityTypeOfFloor = lFloorObject.GetGameEntityRef().GetEntitySubType();
			}
			RearrangeModeRevertPatternToInitialFloor((int)lEntityTypeOfFloor);
		}
		
		/// <summary>
		/// Stores rather than places the pattern, then clears the flagged tile through
		/// RearrangeModeRemoveSelected, as the place path does.
		/// </summary>
		public void RearrangeModeStoreSpecialFloor() {
			SCFloorObject lFloorObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject() as SCFloorObject;
			if (lFloorObject != null) {
				lFloorObject.SetIsSelectedForRedesign(false);
				lFloorObject.RedesignModeStoreSpecialPattern();
			}
			RearrangeModeRemoveSelected();
		}
		
		/// <summary>
		/// Only special floors are included, so plain floors keep their rearrange flags and
		/// patterns.
		/// </summary>
		public void RearrangeModeRemovePreviousSelection() {
			List<SCGameObject> lFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor);
			List<SCGameObject> lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor);
			lFloorObjectList.InsertRange(lFloorObjectList.Count, lKitchenFloorObjectList);
			lKitchenFloorObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor);
			lFloorObjectList.InsertRange(lFloorObjectList.Count, lKitchenFloorObjectList);
			
			foreach (SCGameObject lGameObject in lFloorObjectList) {
				SCFloorObject lFloorObject = lGameObject as SCFloorObject;
				if (lFloorObject != null) {
					lFloorObject.SetIsSelectedForRedesign(false);
					lFloorObject.RedesignModeCancelSpecialPattern();
				}
			}
		}
		
		/// <summary>
		/// Subtype 0 searches the base, kitchen and garden areas in turn until one returns a
		/// non-zero id. A plain or special subtype of one area searches only that area. Any other
		/// subtype leaves lObjectId at 0.
		/// </summary>
		public void RearrangeModeRevertPatternToInitialFloor(int inEntitySubType) {
			uint lObjectId = 0;
			if (inEntitySubType == 0) {
				lObjectId = GetSelectedObjectIDToRearrange();
				if (lObjectId == 0) {
					lObjectId = GetSelectedKitchenObjectIDToRearrange();
				}
				if (lObjectId == 0) {
					lObjectId = GetSelectedGardenObjectIDToRearrange();
				}
			} else if (inEntitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeFloor || inEntitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor) {
				lObjectId = GetSelectedObjectIDToRearrange();
			} else if (inEntitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor || inEntitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor) {
				lObjectId = GetSelectedKitchenObjectIDToRearrange();
			} else if (inEntitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor || inEntitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor) {
				lObjectId = GetSelectedGardenObjectIDToRearrange();
			}
			
			// The revert happens only when the id resolves to a floor object.
			SCFloorObject lFloorObject = SCGameObjectManager.Instance.GetGameObjectFromId(lObjectId) as SCFloorObject;
			if (lFloorObject != null) {
				lFloorObject.RedesignModeRevertToSelectedPattern();
			}
		}
		
		/// <summary>
		/// Finds the tile flagged for rearrange, trying the base, kitchen and garden areas in that
		/// order, and removes it to its selected pattern. Nothing happens if no floor object
		/// resolves from the id found.
		/// </summary>
		public void RearrangeModeRemoveSelected() {
			uint lObjectId = GetSelectedObjectIDToRearrange();
			if (lObjectId == 0) {
				lObjectId = GetSelectedKitchenObjectIDToRearrange();
			}
			if (lObjectId == 0) {
				lObjectId = GetSelectedGardenObjectIDToRearrange();
			}
			
			SCFloorObject lFloorObject = SCGameObjectManager.Instance.GetGameObjectFromId(lObjectId) as SCFloorObject;
			if (lFloorObject != null) {
				lFloorObject.RedesignModeRemoveToSelectedPattern();
			}
		}
	}
}
