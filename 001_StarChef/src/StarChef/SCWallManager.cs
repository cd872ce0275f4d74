/*
 * Drives the redesign flow for wall decorations in the main, kitchen and garden areas. It chooses
 * which wall to select, previews a base pattern across a whole wall group or a special pattern on
 * one wall, and then confirms, cancels or rearranges those changes. Walls are found by asking
 * SCGameObjectManager for each decorative wall subtype and filtering by group ID, which the code
 * compares directly with the placement regions of the entity selected in the tile map scene. A
 * base-pattern pass previews through the Replace...InTileMap or Replace...BasePattern methods, is
 * settled by ConfirmPlacementOfBasePattern or CancelPlacementOfBasePattern, and is committed by
 * CheckAndUpdateModifiedWalls. Special patterns follow the same shape, with mPreviousWallObjectId
 * remembering the last placed special wall so the next selection can step to an adjacent wall.
 */
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
	/// <summary>
	/// Handles base and special wall patterns in the game areas
	/// </summary>
	public class SCWallManager
	{
		/// <summary>
		/// Object ID of the last special wall confirmed or stored by
		/// ConfirmPlacementOfSpecialPattern or StoreAndReplaceSpecialPattern, and 0 when there is
		/// none. While it is nonzero, the ReplaceWithSpecial...InTileMap methods first probe the
		/// tiles next to this wall. CheckAndUpdateModifiedSpecialWalls sets it back to 0.
		/// </summary>
		private uint mPreviousWallObjectId;
		/// <summary>
		/// Tile offset subtracted from both x and y of the camera target whenever
		/// SCUtilities.IsDeviceIPad returns false. For a wall at tile (20, 14) the scene moves to
		/// (18, 12) instead.
		/// </summary>
		public const int IPHONE_DECO_PLACEMENT_CONTROL_DISP = 2;
		
		/// <summary>
		/// Small walls in groups 5 and 7 are the only ones
		/// GetVisibleKitchenSmallBaseWallObjectListForGIDAndLayer returns, so only these small
		/// walls follow kitchen base-pattern changes and confirmations.
		/// </summary>
		public const int SC_KITCHEN_SMALL_WALL1_GROUP_ID = 5;
		public const int SC_KITCHEN_SMALL_WALL2_GROUP_ID = 7;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public SCWallManager()
		{
			// Zero is the "no previous special wall" value that the special-wall selection methods
			// test before probing neighbours.
			mPreviousWallObjectId = 0;
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~SCWallManager()
		{
		}

		/// <summary>
		/// Singleton instance
		/// </summary>
		public static SCWallManager Instance
		{
			// Returns the object created by the static readonly field at the end of the class, so
			// every caller of this property shares one mPreviousWallObjectId.
			get { return instance; }
		}

		private SCTileMapScene GetGameScene()
		{
			// Walks from the scene manager's current scene to its SCMainScene component, then to
			// the tile map scene's SCTileMapScene component. The final `as` yields null if that
			// component is absent, and every caller dereferences the result at once, so these
			// methods need the main scene to be current.
			return ((SCMainScene)Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent(typeof(SCMainScene))).GetTileMapScene().gameObject.GetComponent(typeof(SCTileMapScene))as SCTileMapScene;
		}
		
		/// <summary>
		/// Takes no group argument, because the two accepted groups are fixed by the small-wall
		/// constants. It returns the IDs of visible small-wall objects in group 5 or 7.
		/// </summary>
		private List<int> GetVisibleKitchenSmallBaseWallObjectListForGIDAndLayer()
		{
			List<int> objectIdList = new List<int>();
			// Small walls are cast to SCReplaceableObject rather than SCWallObject, so any
			// replaceable object of this subtype qualifies.
			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeSmallWall));
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCReplaceableObject wallObject = gameObject as SCReplaceableObject;
				
				if (wallObject != null)
				{
					if (wallObject.GetRenderElementRef().IsVisible())
					{
						if (wallObject.GetObjectGroupID() == SC_KITCHEN_SMALL_WALL1_GROUP_ID ||
						    wallObject.GetObjectGroupID() == SC_KITCHEN_SMALL_WALL2_GROUP_ID)
						{
							int gameObjectId = (int)wallObject.GetObjectID();
							// IDs stay in first-seen order and each appears only once. Because
							// Contains scans the list, building it costs time that grows with the
							// square of the number of matches.
							if (!objectIdList.Contains(gameObjectId))
							{
								objectIdList.Add(gameObjectId);
							}
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Main-area walls of one group, base subtype first and then special subtype, filtered by
		/// group only, so hidden walls are included. ReplaceWallBasePattern applies a previewed
		/// base pattern to every wall in this list.
		/// </summary>
		private List<int> GetAllObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();
			
			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall));
			List<SCGameObject> specialObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall));
			// InsertRange at Count appends the special walls after the base walls, so the returned
			// IDs list base walls first.
			objectList.InsertRange(objectList.Count, specialObjectList);
			
			foreach (SCGameObject gameObject in objectList)
			{
				// Objects of these subtypes that are not SCWallObject are skipped without notice.
				SCWallObject wallObject = gameObject as SCWallObject;
				
				if (wallObject != null)
				{
					if (wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Same result as GetAllObjectListForGIDAndLayer, narrowed to walls whose render element
		/// reports visible.
		/// </summary>
		private List<int> GetAllVisibleObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();
			
			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall));
			List<SCGameObject> specialObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall));
			objectList.InsertRange(objectList.Count, specialObjectList);
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				if (wallObject != null)
				{
					if (wallObject.GetRenderElementRef().IsVisible() && wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Visible main-area base walls of one group, excluding the special subtype.
		/// ReplaceWallObjectInTileMap uses it to test whether a region has any wall on screen and
		/// to choose the middle wall of the list as the camera target.
		/// </summary>
		public List<int> GetVisibleBaseObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();


			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall));
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				
				if (wallObject != null)
				{

					if (wallObject.GetRenderElementRef().IsVisible() && wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Main-area base walls of one group, visible or not. Base patterns are previewed,
		/// confirmed and cancelled on this list, and GetObjectIdToSelect searches it in its first
		/// pass for area 0.
		/// </summary>
		private List<int> GetBaseObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();


			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall));
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				
				if (wallObject != null)
				{

					if (wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}

		/// <summary>
		/// Main-area special walls of one group. Callers apply, confirm or cancel base patterns on
		/// these alongside the base walls, so the whole group changes together.
		/// </summary>
		private List<int> GetSpecialObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();


			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall));
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				
				if (wallObject != null)
				{

					if (wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Kitchen counterpart of GetAllObjectListForGIDAndLayer: kitchen base walls followed by
		/// kitchen special walls of one group, hidden ones included. ReplaceKitchenWallBasePattern
		/// uses it.
		/// </summary>
		private List<int> GetAllKitchenObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();
			
			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall));
			List<SCGameObject> specialObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall));
			// Appending keeps kitchen base walls ahead of kitchen special walls in the result.
			objectList.InsertRange(objectList.Count, specialObjectList);
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				if (wallObject != null)
				{
					if (wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Kitchen counterpart of GetAllVisibleObjectListForGIDAndLayer, keeping only visible
		/// kitchen base and special walls of the group.
		/// </summary>
		private List<int> GetAllVisibleKitchenObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();
			
			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall));
			List<SCGameObject> specialObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall));
			objectList.InsertRange(objectList.Count, specialObjectList);
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				if (wallObject != null)
				{
					if (wallObject.GetRenderElementRef().IsVisible() && wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Kitchen base walls of one group, visible or not. This is the list kitchen base patterns
		/// are applied to, confirmed and cancelled on, and that GetObjectIdToSelect searches for
		/// area 1.
		/// </summary>
		private List<int> GetKitchenBaseObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();


			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall));
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				
				if (wallObject != null)
				{

					if (wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Visible kitchen base walls of one group. ReplaceKitchenWallObjectInTileMap uses it to
		/// test a region and to pick its middle wall as the camera target.
		/// </summary>
		public List<int> GetVisibleKitchenBaseObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();


			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall));
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				
				if (wallObject != null)
				{

					if (wallObject.GetRenderElementRef().IsVisible() && wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Kitchen special walls of one group, visible or not. They follow the group's base
		/// pattern, and GetObjectIdToSelect searches them in its second pass for area 1.
		/// </summary>
		private List<int> GetKitchenSpecialObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();


			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall));
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				
				if (wallObject != null)
				{

					if (wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Garden counterpart of GetAllObjectListForGIDAndLayer: garden base walls followed by
		/// garden special walls of one group, hidden ones included. ReplaceGardenWallBasePattern
		/// uses it.
		/// </summary>
		private List<int> GetAllGardenObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();
			
			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall));
			List<SCGameObject> specialObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall));
			objectList.InsertRange(objectList.Count, specialObjectList);
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				if (wallObject != null)
				{
					if (wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Garden counterpart of GetAllVisibleObjectListForGIDAndLayer, keeping only visible garden
		/// base and special walls of the group.
		/// </summary>
		private List<int> GetAllVisibleGardenObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();
			
			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall));
			List<SCGameObject> specialObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall));
			objectList.InsertRange(objectList.Count, specialObjectList);
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				if (wallObject != null)
				{
					if (wallObject.GetRenderElementRef().IsVisible() && wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Garden base walls of one group, visible or not. This is the list garden base patterns
		/// are applied to, confirmed and cancelled on, and that GetObjectIdToSelect searches for
		/// area 2.
		/// </summary>
		private List<int> GetGardenBaseObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();


			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall));
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				
				if (wallObject != null)
				{

					if (wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Visible garden base walls of one group. ReplaceGardenWallObjectInTileMap uses it to test
		/// a region and to pick its middle wall as the camera target.
		/// </summary>
		public List<int> GetVisibleGardenBaseObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();


			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall));
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				
				if (wallObject != null)
				{

					if (wallObject.GetRenderElementRef().IsVisible() && wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}
		
		/// <summary>
		/// Garden special walls of one group, visible or not. They follow the group's base pattern,
		/// and GetObjectIdToSelect searches them in its second pass for area 2.
		/// </summary>
		private List<int> GetGardenSpecialObjectListForGIDAndLayer(int inGameGroupID)
		{
			List<int> objectIdList = new List<int>();


			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall));
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				
				if (wallObject != null)
				{

					if (wallObject.GetObjectGroupID() == inGameGroupID)
					{
						int gameObjectId = (int)wallObject.GetObjectID();
						if (!objectIdList.Contains(gameObjectId))
						{
							objectIdList.Add(gameObjectId);
						}
					}
				}
			}
			return objectIdList;
		}

		/// <summary>
		/// Points the object at the scene's selected entity, if there is one, and applies that
		/// entity as a special pattern. It returns SetSpecialPattern's result, or false when the
		/// object is not an SCReplaceableObject, and the ReplaceWithSpecial...Wall callers use the
		/// result to choose the redesign control order.
		/// </summary>
		private bool HandleReplaceableObject(SCGameObject inObject)
		{
			bool returnValueIsSpecialObject = false;

			SCReplaceableObject replaceableObject = inObject as SCReplaceableObject;
			if (replaceableObject != null)
			{		
				SCGameEntity gameEntity = GetGameScene().GetSelectedGameEntity();
				uint entityId = 0;
				// With no selected entity, the object keeps whatever current entity ID it already
				// had when SetSpecialPattern runs.
				if (gameEntity != null)
				{
					entityId = gameEntity.GetEntityID();
					replaceableObject.SetCurrentEntityID(entityId);
				}
				
				returnValueIsSpecialObject = replaceableObject.SetSpecialPattern();
			}

			return returnValueIsSpecialObject;
		}

		//This method sets the base pattern of the Kitchen Small Walls.
		private void SetSmallWallObjectBasePattern(SCGameObject inObject)
		{
			// Objects that are not SCReplaceableObject are left unchanged.
			SCReplaceableObject replaceableObject = inObject as SCReplaceableObject;
			if (replaceableObject != null)
			{
				SCGameEntity gameEntity = GetGameScene().GetSelectedGameEntity();
				// The selected entity's associated items hold the candidate patterns, and the
				// small wall's own entity decides which candidate it takes.
				List<SCAssociatedItemInfo> associatedItemInfoList = gameEntity.GetAssociatedItems();
				SCGameEntity gameEntityObject = replaceableObject.GetGameEntityRef();

				foreach(SCAssociatedItemInfo associatedObject in associatedItemInfoList)
				{
					// entityId restarts at 0 for every item, so SetBasePattern runs only for items
					// whose count matched. If several items match, each one is set and applied in
					// turn, and the last match is the last one applied.
					uint entityId = 0;
					if (gameEntity != null)
					{
						// Walls whose entity uses the detail schema take the item with mCount 1,
						// and the others take the item with mCount 2. For example, items (ID 31,
						// count 1) and (ID 32, count 2) give ID 31 to a detail-schema wall and ID
						// 32 to any other small wall.
						if (gameEntityObject.UsesDetailSchema())
						{
							if(associatedObject.mCount == 1)
							{
								entityId = (uint)associatedObject.mItemID;
								replaceableObject.SetCurrentEntityID(entityId);
							}
						}
						else
						{
							if(associatedObject.mCount == 2)
							{
								entityId = (uint)associatedObject.mItemID;
								replaceableObject.SetCurrentEntityID(entityId);
							}
						
						}
					}
					if (entityId != 0)
					{
						replaceableObject.SetBasePattern();
					}
				}
			}
		}

		//This method sets the Base Pattern of a wall object
		private void SetObjectBasePattern(SCGameObject inObject)
		{
			// Objects that are not SCReplaceableObject are left unchanged.
			SCReplaceableObject replaceableObject = inObject as SCReplaceableObject;
			if (replaceableObject != null)
			{
				
				SCGameEntity gameEntity = GetGameScene().GetSelectedGameEntity();
				uint entityId = 0;
				if (gameEntity != null)
				{
					entityId = gameEntity.GetEntityID();
					replaceableObject.SetCurrentEntityID(entityId);
				}
				
				// Runs even without a selected entity, in which case the object's existing current
				// entity ID is the pattern applied.
				replaceableObject.SetBasePattern();
			}
		}

		/// <summary>
		/// Previews a main-area base pattern for the given entity. It walks the entity's placement
		/// regions in order and stops at the first region that has a visible base wall in which at
		/// least one wall changed. If anything changed, the camera centres on the middle visible
		/// wall of that region and it becomes the redesign object; otherwise placement controls are
		/// hidden. It returns whether patterns were applied.
		/// </summary>
		public bool ReplaceWallObjectInTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId)
		{
			int wallObjectListCount = 0;
			// The entity must be an SCTiledGameEntity, because the direct cast throws
			// InvalidCastException for any other type.
			SCTiledGameEntity gameEntity = (SCTiledGameEntity) SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> tileRegions = gameEntity.GetPlacementRegions();
			uint objectIdToSelect = 0;
			List<int> wallObjectList = new List<int>();
			bool returnValue = false;
			
			foreach (SCTileRegions tileRegion in tileRegions)
			{
				// The region enum value doubles as the wall group ID here and throughout, matching
				// GetCanReplacePatternForGroupID.
				wallObjectList = GetVisibleBaseObjectListForGIDAndLayer((int) tileRegion);
				if (wallObjectList.Count > 0)
				{
					// The count is remembered for the middle-wall pick after the loop.
					// wallObjectList then still holds the visible walls of the region that broke
					// out, because returnValue only becomes true just before that break.
					wallObjectListCount = wallObjectList.Count;
					
					//Get the Objects in the tile map for a specific group ID.
					List<int> tileMapObjectList = GetBaseObjectListForGIDAndLayer((int) tileRegion);
					for (int i = 0; i < tileMapObjectList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) tileMapObjectList[i]);
						if (replaceableObject != null)
						{
							
							// Walls are handled in list order until one already shows the
							// requested entity. For base walls with IDs 11, 12 and 13 where 12
							// shows it, 11 gets the base pattern, the loop stops at 12 and 13
							// stays unchanged. If 11 already shows it, nothing changes in this
							// region and the search moves to the next region.
							if (replaceableObject.GetGameEntityRef().GetEntityType() == inGameEntityType && replaceableObject.GetGameEntityRef().GetEntityID() == inEntityId)
							{
								break;
							}
							
							// SetObjectBasePattern applies the scene's selected entity, not
							// inEntityId, as the wall's current entity.
							SetObjectBasePattern(replaceableObject);
							returnValue = true;
							objectIdToSelect = replaceableObject.GetObjectID();
						}
					}
					
					// Special walls in the region follow only once at least one base wall has
					// changed, so the group never shows the pattern on special walls alone.
					if (returnValue)
					{
						//Get the Objects in the tile map for a specific group ID.
						List<int> tileMapSpecialObjectList = GetSpecialObjectListForGIDAndLayer((int) tileRegion);
						
						for (int i = 0; i < tileMapSpecialObjectList.Count; i++)
						{
							SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) tileMapSpecialObjectList[i]);
							if (replaceableObject != null)
							{
								SetObjectBasePattern(replaceableObject);
							}
						}	
						
						// Stops at the first region that changed, so later placement regions keep
						// their current patterns.
						break;
					}
				}
			}
			
			// All three conditions hold together exactly when a region broke out after changes,
			// since objectIdToSelect is then nonzero and the visible list was not empty.
			if (objectIdToSelect > 0 && wallObjectListCount > 0 && returnValue)
			{
				returnValue = true;
				// The middle of the visible list becomes the camera target and redesign object.
				// With 5 visible walls the index is 5 / 2 = 2, the third wall; with 4 it is also
				// 2, the third wall.
				SCGameObject newGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) wallObjectList[(wallObjectListCount / 2)]);
				
				SCGameObjectManager.Instance.ReplaceGameObject(newGameObject.GetObjectID());
				
				CPoint tileCoord = newGameObject.GetTilePosition();
				
				if (!SCUtilities.IsDeviceIPad())
				{
					tileCoord.x = tileCoord.x - IPHONE_DECO_PLACEMENT_CONTROL_DISP;
					tileCoord.y = tileCoord.y - IPHONE_DECO_PLACEMENT_CONTROL_DISP;
				}
				GetGameScene().MoveToAreaAtPosition(tileCoord);
				// Redesign controls are reset before the new object enters redesign state, the
				// same order every base-pattern path in this class uses.
				SCGameObjectManager.Instance.ResetRedesignControl();
				SCGameObjectManager.Instance.SetRedesignStateForObject(newGameObject);
			}
			else
			{
				// No region changed, so the placement controls are hidden and false is returned.
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
			
			return returnValue;
		}

		/// <summary>
		/// Picks one main-area wall for a special pattern. When a previous special wall exists, an
		/// adjacent wall is tried first, and otherwise (or when that fails) GetObjectIdToSelect
		/// searches the entity's regions with area 0. The chosen wall becomes the replaced object,
		/// gets SetSpecialPattern and enters redesign state; if no wall is found, placement
		/// controls are hidden.
		/// </summary>
		public void ReplaceWithSpecialWallObjectInTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId)
		{
			uint objectIdToSelect = 0;
			
			// A nonzero previous ID means a special wall was just confirmed or stored, so the next
			// one should be a neighbour of it when possible.
			if (mPreviousWallObjectId > 0)
			{
				objectIdToSelect = GetNextObjectIdToSelect();
				if (objectIdToSelect == 0)
				{
					objectIdToSelect = GetObjectIdToSelect(inGameEntityType, inEntityId, 0);
				}
			}
			else
			{
				objectIdToSelect = GetObjectIdToSelect(inGameEntityType, inEntityId, 0);
			}
			
			if (objectIdToSelect > 0)
			{
				SCGameObjectManager.Instance.ReplaceGameObject(objectIdToSelect);
				SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId(objectIdToSelect);
				SCWallObject objectWall = replaceableObject as SCWallObject;
				// The direct cast holds because both selectors return either 0 or the ID of an
				// object they already checked to be an SCWallObject.
				bool isSpecial = objectWall.SetSpecialPattern();
				// A special pattern gives control order (true, true, false, false), and any other
				// result gives (false, true, false, true). The same pair appears in every
				// special-wall path in this class.
				if (isSpecial)
				{
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
				}
				else
				{
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, false, true);
				}
				
				SCGameObjectManager.Instance.SetRedesignStateForObject(replaceableObject);			
			}
			else
			{
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
		}
		
		/// <summary>
		/// Base-pattern flow for a tapped main-area wall. It rejects walls whose group is not a
		/// placement region of the selected entity, and walls that already show that entity with
		/// nothing pending. For an accepted group, stock is adjusted by
		/// CanRevertBasePatternPurchase, then every base and special wall in the group, visible or
		/// not, gets the base pattern and the tapped wall becomes the redesign object.
		/// </summary>
		public void ReplaceWallBasePattern(SCGameObject inGameObject)
		{
			// Runs before the group check, so a preview left on another group is cancelled even
			// when this tap is then rejected.
			RevertTemparilyChangedWallBasePatterns(inGameObject);
			
			// -1 is the rejection value. It also covers an inGameObject that is not an
			// SCWallObject.
			int gameGroupId = -1;
			
			SCWallObject wallObject = inGameObject as SCWallObject;
			if (wallObject != null)
			{
				gameGroupId = wallObject.GetObjectGroupID();
				
				// A wall that already shows the selected entity with no pending change would get
				// the same pattern again, so it is treated as rejected.
				if (!GetCanReplacePatternForGroupID(gameGroupId) || GetIsReplacingPatternSameAsPrevious(inGameObject))
				{
					gameGroupId = -1;
				}
			}
			
			if (gameGroupId != -1)
			{
				// It reads the wall's pattern state and its base and previous base pattern IDs, so
				// it runs before SetObjectBasePattern changes the group.
				CanRevertBasePatternPurchase(inGameObject);
				
				// Hidden walls of the group are included, so the whole group carries the new
				// pattern once it is revealed.
				List<int> objectsList = GetAllObjectListForGIDAndLayer(gameGroupId);
				for (int i = 0; i < objectsList.Count; i++)
				{
					SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsList[i]);
					if (replaceableObject != null)
					{	
						SetObjectBasePattern(replaceableObject);
					}
				}
				
				// The controls are shown before redesign control is reset and the tapped wall
				// becomes the redesign object.
				SCUserInterfaceManager.Instance().ShowPlacementControls();
				SCGameObjectManager.Instance.ResetRedesignControl();
				SCGameObjectManager.Instance.SetRedesignStateForObject(inGameObject);
			}
			else
			{
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
		}
		
		/// <summary>
		/// Special-pattern flow for a tapped main-area wall. Only walls whose group is a placement
		/// region of the selected entity proceed. Other walls' pending special patterns are
		/// refreshed first, then this wall takes the selected entity as a special pattern and
		/// becomes the redesign object. Null objects, non-walls and walls of other groups change
		/// nothing and leave the placement controls as they were.
		/// </summary>
		public void ReplaceWithSpecialWall(SCGameObject inGameObject)
		{
			if (inGameObject != null)
			{
				SCWallObject wallObject = inGameObject as SCWallObject;
				if (wallObject != null)
				{
					int gameGroupId = wallObject.GetObjectGroupID();
					
					if (GetCanReplacePatternForGroupID(gameGroupId))
					{
						// Runs before HandleReplaceableObject, so at most the tapped wall keeps a
						// pending special preview.
						RevertTemparilyChangedWallSpecialPattern(inGameObject);
						
						bool isSpecial = HandleReplaceableObject(inGameObject);
						SCUserInterfaceManager.Instance().ShowPlacementControls();
						
						if (isSpecial)
						{
							SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
						}
						else
						{
							SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, false, true);
						}
						
						SCGameObjectManager.Instance.SetRedesignStateForObject(inGameObject);
					}
				}
			}
		}
		
		//This method handle the change the wall of small Kitchen walls
		private void ReplaceKitchenSmallWallObject()
		{
			// Only visible small walls in groups 5 and 7 are updated; hidden small walls keep
			// their current pattern.
			List<int> wallObjectList = GetVisibleKitchenSmallBaseWallObjectListForGIDAndLayer();
			for (int i = 0; i < wallObjectList.Count; i++)
			{
				SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) wallObjectList[i]);
				if (replaceableObject != null)
				{	
					SetSmallWallObjectBasePattern(replaceableObject);
				}
			}
		}
		
		/// <summary>
		/// Kitchen counterpart of ReplaceWallObjectInTileMap using the kitchen base, visible and
		/// special lists. On success it also updates the visible small kitchen walls before
		/// choosing the middle wall and moving the camera.
		/// </summary>
		public bool ReplaceKitchenWallObjectInTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId)
		{
			int wallObjectListCount = 0;
			SCTiledGameEntity gameEntity = (SCTiledGameEntity) SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> tileRegions = gameEntity.GetPlacementRegions();
			uint objectIdToSelect = 0;
			List<int> wallObjectList = new List<int>();
			bool returnValue = false;
			
			foreach (SCTileRegions tileRegion in tileRegions)
			{
				wallObjectList = GetVisibleKitchenBaseObjectListForGIDAndLayer((int) tileRegion);
				if (wallObjectList.Count > 0)
				{
					wallObjectListCount = wallObjectList.Count;
					
					//Get the Objects in the tile map for a specific group ID.
					List<int> tileMapObjectList = GetKitchenBaseObjectListForGIDAndLayer((int) tileRegion);
					for (int i = 0; i < tileMapObjectList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) tileMapObjectList[i]);
						if (replaceableObject != null)
						{
							
							if (replaceableObject.GetGameEntityRef().GetEntityType() == inGameEntityType && replaceableObject.GetGameEntityRef().GetEntityID() == inEntityId)
							{
								break;
							}
							
							SetObjectBasePattern(replaceableObject);
							returnValue = true;
							objectIdToSelect = replaceableObject.GetObjectID();
						}
					}
					
					if (returnValue)
					{
						//Get the Objects in the tile map for a specific group ID.
						List<int> tileMapSpecialObjectList = GetKitchenSpecialObjectListForGIDAndLayer((int) tileRegion);
						
						for (int i = 0; i < tileMapSpecialObjectList.Count; i++)
						{
							SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) tileMapSpecialObjectList[i]);
							if (replaceableObject != null)
							{
								SetObjectBasePattern(replaceableObject);
							}
						}	
						
						break;
					}
				}
			}

			if (objectIdToSelect > 0 && wallObjectListCount > 0 && returnValue)
			{
				// Small walls are updated only when a kitchen base pattern was actually applied in
				// some region.
				ReplaceKitchenSmallWallObject();
				returnValue = true;
				// Same middle-wall pick as the main area: with 3 visible kitchen walls, index 3 /
				// 2 = 1 is chosen.
				SCGameObject newGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) wallObjectList[(wallObjectListCount / 2)]);
				
				SCGameObjectManager.Instance.ReplaceGameObject((uint)newGameObject.GetObjectID());
				
				CPoint tileCoord = newGameObject.GetTilePosition();
				
				if (!SCUtilities.IsDeviceIPad())
				{
					tileCoord.x = tileCoord.x - IPHONE_DECO_PLACEMENT_CONTROL_DISP;
					tileCoord.y = tileCoord.y - IPHONE_DECO_PLACEMENT_CONTROL_DISP;
				}
				GetGameScene().MoveToAreaAtPosition(tileCoord);
				SCGameObjectManager.Instance.ResetRedesignControl();
				SCGameObjectManager.Instance.SetRedesignStateForObject(newGameObject);
			}
			else
			{
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
			
			return returnValue;
		}

		/// <summary>
		/// Kitchen counterpart of ReplaceWithSpecialWallObjectInTileMap. It passes area 1 to
		/// GetObjectIdToSelect, so the region search reads the kitchen base and special lists,
		/// while the neighbour probe limits itself to the area of the previous special wall.
		/// </summary>
		public void ReplaceWithSpecialKitchenWallObjectInTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId)
		{
			uint objectIdToSelect = 0;
			
			if (mPreviousWallObjectId > 0)
			{
				objectIdToSelect = GetNextObjectIdToSelect();
				if (objectIdToSelect == 0)
				{
					objectIdToSelect = GetObjectIdToSelect(inGameEntityType, inEntityId, 1);
				}
			}
			else
			{
				objectIdToSelect = GetObjectIdToSelect(inGameEntityType, inEntityId, 1);
			}
			
			if (objectIdToSelect > 0)
			{
				SCGameObjectManager.Instance.ReplaceGameObject(objectIdToSelect);
				SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId(objectIdToSelect);
				SCWallObject objectWall = replaceableObject as SCWallObject;
				bool isSpecial = objectWall.SetSpecialPattern();
				if (isSpecial)
				{
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
				}
				else
				{
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, false, true);
				}
				
				SCGameObjectManager.Instance.SetRedesignStateForObject(replaceableObject);			
			}
			else
			{
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
		}
		
		/// <summary>
		/// Kitchen counterpart of ReplaceWallBasePattern, using the kitchen group list. After the
		/// group is updated and becomes the redesign object, the visible small walls in groups 5
		/// and 7 take the kitchen pattern too.
		/// </summary>
		public void ReplaceKitchenWallBasePattern(SCGameObject inGameObject)
		{
			RevertTemparilyChangedWallBasePatterns(inGameObject);
			
			int gameGroupId = -1;
			
			SCWallObject wallObject = inGameObject as SCWallObject;
			if (wallObject != null)
			{
				gameGroupId = wallObject.GetObjectGroupID();
				
				if (!GetCanReplacePatternForGroupID(gameGroupId) || GetIsReplacingPatternSameAsPrevious(inGameObject))
				{
					gameGroupId = -1;
				}
			}
			
			if (gameGroupId != -1)
			{
				CanRevertBasePatternPurchase(inGameObject);
				
				List<int> objectsList = GetAllKitchenObjectListForGIDAndLayer(gameGroupId);
				for (int i = 0; i < objectsList.Count; i++)
				{
					SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsList[i]);
					if (replaceableObject != null)
					{	
						SetObjectBasePattern(replaceableObject);
					}	
				}
				
				SCUserInterfaceManager.Instance().ShowPlacementControls();
				SCGameObjectManager.Instance.ResetRedesignControl();
				SCGameObjectManager.Instance.SetRedesignStateForObject(inGameObject);
				// Runs for any accepted kitchen group, and the small walls chosen do not depend on
				// which group was tapped.
				ReplaceKitchenSmallWallObject();
			}
			else
			{
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
		}
		
		/// <summary>
		/// Same steps as ReplaceWithSpecialWall. The area plays no part in the logic, because the
		/// wall's own group decides whether it may change.
		/// </summary>
		public void ReplaceWithSpecialKitchenWall(SCGameObject inGameObject)
		{
			if (inGameObject != null)
			{
				SCWallObject wallObject = inGameObject as SCWallObject;
				if (wallObject != null)
				{
					int gameGroupId = wallObject.GetObjectGroupID();
					
					if (GetCanReplacePatternForGroupID(gameGroupId))
					{
						RevertTemparilyChangedWallSpecialPattern(inGameObject);
						
						bool isSpecial = HandleReplaceableObject(inGameObject);
						
						SCUserInterfaceManager.Instance().ShowPlacementControls();
						
						if (isSpecial)
						{
							SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
						}
						else
						{
							SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, false, true);
						}
						
						SCGameObjectManager.Instance.SetRedesignStateForObject(inGameObject);
					}
				}
			}
		}
		
		/// <summary>
		/// Garden counterpart of ReplaceWallObjectInTileMap using the garden base, visible and
		/// special lists. Unlike the kitchen version, there are no small walls to update.
		/// </summary>
		public bool ReplaceGardenWallObjectInTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId)
		{
			int wallObjectListCount = 0;
			SCTiledGameEntity gameEntity = (SCTiledGameEntity) SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> tileRegions = gameEntity.GetPlacementRegions();
			uint objectIdToSelect = 0;
			List<int> wallObjectList = new List<int>();
			bool returnValue = false;
			
			foreach (SCTileRegions tileRegion in tileRegions)
			{
				wallObjectList = GetVisibleGardenBaseObjectListForGIDAndLayer((int) tileRegion);
				if (wallObjectList.Count > 0)
				{
					wallObjectListCount = wallObjectList.Count;
					
					//Get the Objects in the tile map for a specific group ID.
					List<int> tileMapObjectList = GetGardenBaseObjectListForGIDAndLayer((int) tileRegion);
					for (int i = 0; i < tileMapObjectList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) tileMapObjectList[i]);
						if (replaceableObject != null)
						{
							
							if (replaceableObject.GetGameEntityRef().GetEntityType() == inGameEntityType && replaceableObject.GetGameEntityRef().GetEntityID() == inEntityId)
							{
								break;
							}
							
							SetObjectBasePattern(replaceableObject);
							returnValue = true;
							objectIdToSelect = replaceableObject.GetObjectID();
						}
					}
					
					if (returnValue)
					{
						//Get the Objects in the tile map for a specific group ID.
						List<int> tileMapSpecialObjectList = GetGardenSpecialObjectListForGIDAndLayer((int) tileRegion);
						
						for (int i = 0; i < tileMapSpecialObjectList.Count; i++)
						{
							SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) tileMapSpecialObjectList[i]);
							if (replaceableObject != null)
							{
								SetObjectBasePattern(replaceableObject);
							}
						}	
						
						break;
					}
				}
			}
			
			// Same rules as the main area: success requires a region that both had visible garden
			// base walls and changed at least one of them.
			if (objectIdToSelect > 0 && wallObjectListCount > 0 && returnValue)
			{
				returnValue = true;
				SCGameObject newGameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) wallObjectList[(wallObjectListCount / 2)]);
				
				SCGameObjectManager.Instance.ReplaceGameObject(newGameObject.GetObjectID());
				
				CPoint tileCoord = newGameObject.GetTilePosition();
				
				if (!SCUtilities.IsDeviceIPad())
				{
					tileCoord.x = tileCoord.x - IPHONE_DECO_PLACEMENT_CONTROL_DISP;
					tileCoord.y = tileCoord.y - IPHONE_DECO_PLACEMENT_CONTROL_DISP;
				}
				GetGameScene().MoveToAreaAtPosition(tileCoord);
				SCGameObjectManager.Instance.ResetRedesignControl();
				SCGameObjectManager.Instance.SetRedesignStateForObject(newGameObject);
			}
			else
			{
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
			
			return returnValue;
		}

		/// <summary>
		/// Garden counterpart of ReplaceWithSpecialWallObjectInTileMap. It passes area 2, so the
		/// region search reads the garden base and special lists.
		/// </summary>
		public void ReplaceWithSpecialGardenWallObjectInTileMap(SCGameEntityTypes inGameEntityType, uint inEntityId)
		{
			uint objectIdToSelect = 0;
			
			if (mPreviousWallObjectId > 0)
			{
				objectIdToSelect = GetNextObjectIdToSelect();
				if (objectIdToSelect == 0)
				{
					objectIdToSelect = GetObjectIdToSelect(inGameEntityType, inEntityId, 2);
				}
			}
			else
			{
				objectIdToSelect = GetObjectIdToSelect(inGameEntityType, inEntityId, 2);
			}
			
			if (objectIdToSelect > 0)
			{
				SCGameObjectManager.Instance.ReplaceGameObject(objectIdToSelect);
				SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId(objectIdToSelect);
				SCWallObject objectWall = replaceableObject as SCWallObject;
				bool isSpecial = objectWall.SetSpecialPattern();
				if (isSpecial)
				{
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
				}
				else
				{
					SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, false, true);
				}
				
				SCGameObjectManager.Instance.SetRedesignStateForObject(replaceableObject);			
			}
			else
			{
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
		}
		
		/// <summary>
		/// Garden counterpart of ReplaceWallBasePattern, using the garden group list. No small
		/// walls are involved.
		/// </summary>
		public void ReplaceGardenWallBasePattern(SCGameObject inGameObject)
		{
			RevertTemparilyChangedWallBasePatterns(inGameObject);
			
			int gameGroupId = -1;
			
			SCWallObject wallObject = inGameObject as SCWallObject;
			if (wallObject != null)
			{
				gameGroupId = wallObject.GetObjectGroupID();
				
				if (!GetCanReplacePatternForGroupID(gameGroupId) || GetIsReplacingPatternSameAsPrevious(inGameObject))
				{
					gameGroupId = -1;
				}
			}
			
			
			if (gameGroupId != -1)
			{
				CanRevertBasePatternPurchase(inGameObject);
				
				List<int> objectsList = GetAllGardenObjectListForGIDAndLayer(gameGroupId);
				for (int i = 0; i < objectsList.Count; i++)
				{
					SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsList[i]);
					if (replaceableObject != null)
					{	
						SetObjectBasePattern(replaceableObject);
					}	
				}
				
				SCUserInterfaceManager.Instance().ShowPlacementControls();
				SCGameObjectManager.Instance.ResetRedesignControl();
				SCGameObjectManager.Instance.SetRedesignStateForObject(inGameObject);
			}
			else
			{
				SCUserInterfaceManager.Instance().HidePlacementControls();
			}
		}
		
		/// <summary>
		/// Same steps as ReplaceWithSpecialWall, applied to a garden wall.
		/// </summary>
		public void ReplaceWithSpecialGardenWall(SCGameObject inGameObject)
		{
			if (inGameObject != null)
			{
				SCWallObject wallObject = inGameObject as SCWallObject;
				if (wallObject != null)
				{
					int gameGroupId = wallObject.GetObjectGroupID();
					
					if (GetCanReplacePatternForGroupID(gameGroupId))
					{
						RevertTemparilyChangedWallSpecialPattern(inGameObject);
						
						bool isSpecial = HandleReplaceableObject(inGameObject);
						
						SCUserInterfaceManager.Instance().ShowPlacementControls();
						
						if (isSpecial)
						{
							SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, true, false, false);
						}
						else
						{
							SCUserInterfaceManager.Instance().SetRedesignControlOrder(false, true, false, true);
						}
						
						SCGameObjectManager.Instance.SetRedesignStateForObject(inGameObject);
					}
				}
			}
		}
		
		/// <summary>
		/// Searches the entity's placement regions in two passes and returns the first suitable
		/// wall's object ID, or 0 if none is found. inArea picks the lists: 0 main, 1 kitchen, 2
		/// garden. Before returning a wall, it sets that wall's current entity to the selected one
		/// and moves the camera to it.
		/// </summary>
		private uint GetObjectIdToSelect(SCGameEntityTypes inGameEntityType, uint inEntityId, int inArea)
		{
			SCTiledGameEntity gameEntity = (SCTiledGameEntity) SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			List<SCTileRegions> tileRegions = gameEntity.GetPlacementRegions();
			uint objectIdToSelect = 0;
			bool isWallSelected = false;
			
			foreach (SCTileRegions tileRegion in tileRegions)
			{
				CPoint tileCoord = CGeometry.CPointMake(0, 0);
				List<int> objectList = new List<int>();
				// Any other inArea leaves the list empty, so the first pass finds nothing and only
				// the second pass can select, using the main-area special lists.
				if (inArea == 0)
				{
					objectList = GetBaseObjectListForGIDAndLayer((int) tileRegion);
				}
				else if (inArea == 1)
				{
					objectList = GetKitchenBaseObjectListForGIDAndLayer((int) tileRegion);
				}
				else if (inArea == 2)
				{
					objectList = GetGardenBaseObjectListForGIDAndLayer((int) tileRegion);
				}
				
				for (int i = 0; i < objectList.Count; i++)
				{
					SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectList[i]);
					
					if (gameObject != null)
					{
						SCWallObject wallObject = gameObject as SCWallObject;
						
						if (wallObject != null)
						{
							// The first pass wants a visible plain wall that is not a special
							// object and has no pending special pattern. Unlike the second pass,
							// it does not skip walls that already show the selected entity.
							if (wallObject.GetRenderElementRef().IsVisible() && !wallObject.GetIsSpecialObject() && !wallObject.GetIsSpecialPatternModified())
							{
								SCGameEntity currentGameEntity = GetGameScene().GetSelectedGameEntity();
								uint currentEntityId = 0;
								if (currentGameEntity != null)
								{
									currentEntityId = currentGameEntity.GetEntityID();
									wallObject.SetCurrentEntityID(currentEntityId);
								}
								
								objectIdToSelect = wallObject.GetObjectID();
								isWallSelected = true;
								
								tileCoord = gameObject.GetTilePosition();
								
								// This break leaves only the inner loop; the isWallSelected check
								// below leaves the region loop.
								break;
							}
						}
					}
				}
				
				// The camera moves only once, to the wall found, with the small-screen offset
				// applied as in the other selection paths.
				if (isWallSelected)
				{
					if (!SCUtilities.IsDeviceIPad())
					{
						tileCoord.x = tileCoord.x - IPHONE_DECO_PLACEMENT_CONTROL_DISP;
						tileCoord.y = tileCoord.y - IPHONE_DECO_PLACEMENT_CONTROL_DISP;
					}
					GetGameScene().MoveToAreaAtPosition(tileCoord);
					break;
				}
			}
			
			// The special lists are searched only when no base wall qualified in any region.
			if (!isWallSelected)
			{
				foreach (SCTileRegions tileRegion in tileRegions)
				{
					bool isSpecialWallSelected = false;
					CPoint tileCoord = CGeometry.CPointMake(0, 0);
					// This pass reads the special lists of the area given by inArea.
					List<int> specialObjectList = (inArea == 1) ? GetKitchenSpecialObjectListForGIDAndLayer((int) tileRegion)
						: (inArea == 2) ? GetGardenSpecialObjectListForGIDAndLayer((int) tileRegion)
						: GetSpecialObjectListForGIDAndLayer((int) tileRegion);
					for (int i = 0; i < specialObjectList.Count; i++)
					{
						SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) specialObjectList[i]);
						
						if (gameObject != null)
						{
							SCWallObject wallObject = gameObject as SCWallObject;
							
							if (wallObject != null)
							{
								// Walls that already show the selected entity with nothing pending
								// are skipped through GetIsReplacingPatternSameAsPrevious, so the
								// next pick moves on to a wall that will actually change.
								if (wallObject.GetRenderElementRef().IsVisible() && !wallObject.GetIsSpecialPatternModified() && !GetIsReplacingPatternSameAsPrevious(wallObject))
								{
									SCGameEntity currentGameEntity = GetGameScene().GetSelectedGameEntity();
									uint currentEntityId = 0;
									if (currentGameEntity != null)
									{
										currentEntityId = currentGameEntity.GetEntityID();
										wallObject.SetCurrentEntityID(currentEntityId);
									}
									
									objectIdToSelect = wallObject.GetObjectID();
									isSpecialWallSelected = true;
									tileCoord = gameObject.GetTilePosition();
									
									break;
								}
							}
						}
					}
					
					if (isSpecialWallSelected)
					{
						if (!SCUtilities.IsDeviceIPad())
						{
							tileCoord.x = tileCoord.x - IPHONE_DECO_PLACEMENT_CONTROL_DISP;
							tileCoord.y = tileCoord.y - IPHONE_DECO_PLACEMENT_CONTROL_DISP;
						}
						GetGameScene().MoveToAreaAtPosition(tileCoord);
						break;
					}
				}
			}

			return objectIdToSelect;
		}
		
		/// <summary>
		/// From the previous special wall's tile, it probes 2 tiles away in the order up (y+2),
		/// down (y-2), right (x+2) and left (x-2). It returns the first wall that passes
		/// CheckCanReplaceAndReturnWallObjectIdAtCoord, or 0. For a previous wall at (10, 4), the
		/// probes are (10, 6), (10, 2), (12, 4) and (8, 4).
		/// </summary>
		private uint GetNextObjectIdToSelect()
		{
			uint objectIdToSelect = 0;
			if (mPreviousWallObjectId > 0)
			{
				// The direct cast matches how mPreviousWallObjectId is assigned, only ever from
				// SCWallObject IDs. A removed object gives null and the method returns 0.
				SCWallObject newGameObject = (SCWallObject) SCGameObjectManager.Instance.GetGameObjectFromId(mPreviousWallObjectId);
				if (newGameObject != null)
				{
					CPoint tileCoordStart = newGameObject.GetTilePosition();
					CPoint tileCoordVertTop = CGeometry.CPointMake(tileCoordStart.x, tileCoordStart.y + 2);
					objectIdToSelect = CheckCanReplaceAndReturnWallObjectIdAtCoord(tileCoordVertTop);
					
					// Each later probe runs only while no earlier one succeeded, so the order
					// decides which neighbour wins when several qualify.
					if (objectIdToSelect == 0)
					{
						CPoint tileCoordVertBot = CGeometry.CPointMake(tileCoordStart.x, tileCoordStart.y - 2);
						objectIdToSelect = CheckCanReplaceAndReturnWallObjectIdAtCoord(tileCoordVertBot);
					}
					
					if (objectIdToSelect == 0)
					{
						CPoint tileCoordHorzRight = CGeometry.CPointMake(tileCoordStart.x + 2, tileCoordStart.y);
						objectIdToSelect = CheckCanReplaceAndReturnWallObjectIdAtCoord(tileCoordHorzRight);
					}
					
					if (objectIdToSelect == 0)
					{
						CPoint tileCoordHorzLeft = CGeometry.CPointMake(tileCoordStart.x - 2, tileCoordStart.y);
						objectIdToSelect = CheckCanReplaceAndReturnWallObjectIdAtCoord(tileCoordHorzLeft);
					}
				}
			}
			
			return objectIdToSelect;
		}
		
		/// <summary>
		/// Accepts the object on the tile only if it is a visible wall in the same area as the
		/// previous special wall, with no pending special pattern, and not already showing the
		/// selected entity. Accepting has side effects: the wall's current entity becomes the
		/// selected one and the camera moves to it, without the small-screen offset. It returns the
		/// ID, or 0.
		/// </summary>
		private uint CheckCanReplaceAndReturnWallObjectIdAtCoord(CPoint inTileCoord)
		{
			uint objectIdAtCoord = 0;
			// Looks the tile up on the object layer across all regions, so the result can be any
			// kind of object; the checks below filter it.
			objectIdAtCoord = (uint) SCObjectLayerManager.Instance.GetObjectIdForCoordinate(inTileCoord, SCGameObjectLayer.eGameObjectLayerObject, ((uint)SCGameObjectRegion.eGameObjectRegionAll));
			SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId(objectIdAtCoord);
			SCWallObject wallObject = replaceableObject as SCWallObject;
			if (wallObject != null && wallObject.GetRenderElementRef().IsVisible() && CheckIsWallOfSameArea(wallObject) && !wallObject.GetIsSpecialPatternModified() && !GetIsReplacingPatternSameAsPrevious(wallObject))
			{
				SCGameEntity currentGameEntity = GetGameScene().GetSelectedGameEntity();
				uint currentEntityId = 0;
				if (currentGameEntity != null)
				{
					currentEntityId = currentGameEntity.GetEntityID();
					wallObject.SetCurrentEntityID(currentEntityId);
				}
				// The camera goes straight to the wall's tile, unlike the other selection paths
				// that subtract IPHONE_DECO_PLACEMENT_CONTROL_DISP on non-iPad devices.
				CPoint tileCoord = replaceableObject.GetTilePosition();
				GetGameScene().MoveToAreaAtPosition(tileCoord);
			}
			else
			{
				// Any rejection, including a tile with no wall, gives 0 so GetNextObjectIdToSelect
				// tries the next direction.
				objectIdAtCoord = 0;
			}
			return objectIdAtCoord;
		}
		
		/// <summary>
		/// Decides the area from the previous special wall's subtype: a main special wall accepts
		/// main base or special walls, and the kitchen and garden pairs work the same way. If the
		/// previous wall has a base subtype, no branch matches and the result is false.
		/// </summary>
		private bool CheckIsWallOfSameArea(SCGameObject inWallObject)
		{
			bool isWallOfSameArea = false;
			uint entitySubType = inWallObject.GetGameEntityRef().GetEntitySubType();
			// Relies on mPreviousWallObjectId naming a live object. It is reached only through
			// GetNextObjectIdToSelect, which stops early when that object is missing.
			SCGameObject prevObject = SCGameObjectManager.Instance.GetGameObjectFromId(mPreviousWallObjectId);
			if (prevObject.GetGameEntityRef().GetEntitySubType() == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall))
			{
				if (entitySubType == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall) ||
				    entitySubType == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall))
				{
					isWallOfSameArea = true;
				}
			}
			else if (prevObject.GetGameEntityRef().GetEntitySubType() == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall))
			{
				if (entitySubType == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall) ||
				    entitySubType == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall))
				{
					isWallOfSameArea = true;
				}
			}
			else if (prevObject.GetGameEntityRef().GetEntitySubType() == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall))
			{
				if (entitySubType == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall) ||
				    entitySubType == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall))
				{
					isWallOfSameArea = true;
				}
			}
			return isWallOfSameArea;
		}
		
		/// <summary>
		/// Cancels pending base patterns on base walls of all three areas whose group differs from
		/// inGameObject's group, so only one group at a time shows a previewed base pattern.
		/// Special-subtype walls are not scanned here. inGameObject must be an SCWallObject,
		/// because the cast below is direct.
		/// </summary>
		public void RevertTemparilyChangedWallBasePatterns(SCGameObject inGameObject)
		{
			List<SCGameObject> gameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall));
			List<SCGameObject> kitchenGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall));
			gameObjectList.InsertRange(gameObjectList.Count, kitchenGameObjectList);
			List<SCGameObject> gardenGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall));
			gameObjectList.InsertRange(gameObjectList.Count, gardenGameObjectList);
			
			foreach (SCGameObject gameObject in gameObjectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				if (wallObject != null)
				{
					// Walls of the tapped group keep their preview, so a repeated tap on the same
					// group does not undo it before it is reapplied.
					if (((SCWallObject)inGameObject).GetObjectGroupID() != wallObject.GetObjectGroupID() && wallObject.GetIsBasePatternModified())
					{
						wallObject.CancelBasePattern();
					}
				}
			}
		}
		
		/// <summary>
		/// Calls RefreshSelectedSpecialPattern on every wall other than inGameObject that has a
		/// pending special pattern, across all six wall subtypes, so only the tapped wall can keep
		/// a special preview.
		/// </summary>
		public void RevertTemparilyChangedWallSpecialPattern(SCGameObject inGameObject)
		{
			List<SCGameObject> gameObjectList = new List<SCGameObject>();
			GetAllWalls(gameObjectList);
			
			foreach (SCGameObject gameObject in gameObjectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				if (wallObject != null)
				{
					if (inGameObject.GetObjectID() != wallObject.GetObjectID() && wallObject.GetIsSpecialPatternModified())
					{
						wallObject.RefreshSelectedSpecialPattern();
					}
				}
			}
		}
		
		/// <summary>
		/// Confirms a base pattern for the group of the currently selected wall. The wall's entity
		/// subtype picks the area, and PlaceBasePattern then runs on every base and special wall of
		/// that group, plus the visible small walls for the kitchen. A selected wall with a special
		/// subtype matches no branch, and nothing is placed.
		/// </summary>
		public void ConfirmPlacementOfBasePattern()
		{
			int gameGroupId = -1;
			SCGameObject gameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			
			SCWallObject wallObject = gameObject as SCWallObject;
			if (wallObject != null)
			{
				gameGroupId = wallObject.GetObjectGroupID();
			}
			
			// wallObject is non-null whenever gameGroupId has left -1.
			if (gameGroupId != -1)
			{
				
				SCGameEntity entity = wallObject.GetGameEntityRef();
				// The branches compare against base subtypes only, so the selected object's
				// subtype must be a base wall subtype for any placement to happen.
				if (entity.GetEntitySubType() == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall))
				{
					List<int> objectsList = GetBaseObjectListForGIDAndLayer(gameGroupId);
					for (int i = 0; i < objectsList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).PlaceBasePattern();
						}	
					}
					
					List<int> objectsSpecialList = GetSpecialObjectListForGIDAndLayer(gameGroupId);
					for (int i = 0; i < objectsSpecialList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsSpecialList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).PlaceBasePattern();
						}	
					}
				}
				else if (entity.GetEntitySubType() == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall))
				{
					List<int> objectsList = GetKitchenBaseObjectListForGIDAndLayer(gameGroupId);
					for (int i = 0; i < objectsList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).PlaceBasePattern();
						}	
					}
					
					List<int> objectsSpecialList = GetKitchenSpecialObjectListForGIDAndLayer(gameGroupId);
					for (int i = 0; i < objectsSpecialList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsSpecialList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).PlaceBasePattern();
						}	
					}
					
					// Visible small walls in groups 5 and 7 are placed whenever any kitchen group
					// is confirmed, matching how ReplaceKitchenSmallWallObject previews them.
					List<int> smallObjectsList = GetVisibleKitchenSmallBaseWallObjectListForGIDAndLayer();
					for (int i = 0; i < smallObjectsList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) smallObjectsList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).PlaceBasePattern();
						}	
					}
				}
				else if (entity.GetEntitySubType() == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall))
				{
					List<int> objectsList = GetGardenBaseObjectListForGIDAndLayer(gameGroupId);
					for (int i = 0; i < objectsList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).PlaceBasePattern();
						}	
					}
					
					List<int> objectsSpecialList = GetGardenSpecialObjectListForGIDAndLayer(gameGroupId);
					for (int i = 0; i < objectsSpecialList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsSpecialList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).PlaceBasePattern();
						}	
					}
				}
			}
		}
		
		/// <summary>
		/// Mirror of ConfirmPlacementOfBasePattern that calls CancelBasePattern on the same sets of
		/// walls, including the visible small kitchen walls, and does nothing for a special-subtype
		/// selection.
		/// </summary>
		public void CancelPlacementOfBasePattern()
		{
			
			int gameGroupId = -1;
			SCGameObject gameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			
			SCWallObject wallObject = gameObject as SCWallObject;
			if (wallObject != null)
			{
				gameGroupId = wallObject.GetObjectGroupID();
			}
			
			if (gameGroupId != -1)
			{
				
				SCGameEntity entity = wallObject.GetGameEntityRef();
				if (entity.GetEntitySubType() == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall))
				{
					List<int> objectsList = GetBaseObjectListForGIDAndLayer(gameGroupId);
					// `i != Count` behaves like `i < Count` here, because i starts at 0 and rises
					// by one.
					for (int i = 0; i != objectsList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).CancelBasePattern();
						}	
					}
					
					List<int> objectsSpecialList = GetSpecialObjectListForGIDAndLayer(gameGroupId);
					for (int i = 0; i < objectsSpecialList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsSpecialList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).CancelBasePattern();
						}	
					}
				}
				else if (entity.GetEntitySubType() == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall))
				{
					List<int> objectsList = GetKitchenBaseObjectListForGIDAndLayer(gameGroupId);
					for (int i = 0; i < objectsList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).CancelBasePattern();
						}	
					}
					
					List<int> objectsSpecialList = GetKitchenSpecialObjectListForGIDAndLayer(gameGroupId);
					for (int i = 0; i < objectsSpecialList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsSpecialList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).CancelBasePattern();
						}	
					}
					
					List<int> kitchenSmallObjectsList = GetVisibleKitchenSmallBaseWallObjectListForGIDAndLayer();
					for (int i = 0; i != kitchenSmallObjectsList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) kitchenSmallObjectsList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).CancelBasePattern();
						}	
					}
				}
				else if (entity.GetEntitySubType() == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall))
				{
					List<int> objectsList = GetGardenBaseObjectListForGIDAndLayer(gameGroupId);
					for (int i = 0; i < objectsList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).CancelBasePattern();
						}	
					}
					
					List<int> objectsSpecialList = GetGardenSpecialObjectListForGIDAndLayer(gameGroupId);
					for (int i = 0; i < objectsSpecialList.Count; i++)
					{
						SCGameObject replaceableObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint) objectsSpecialList[i]);
						if (replaceableObject != null)
						{	
							((SCReplaceableObject)replaceableObject).CancelBasePattern();
						}	
					}
				}
			}
		}
		
		/// <summary>
		/// Confirms the selected wall's special pattern and records it as the previous special
		/// wall, so the next special selection starts by probing its neighbours.
		/// </summary>
		public void ConfirmPlacementOfSpecialPattern()
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			SCWallObject wallObject = gameObject as SCWallObject;
			if (wallObject != null)
			{
				wallObject.PlaceSpecialPattern();
				// This ID stays set until CheckAndUpdateModifiedSpecialWalls clears it.
				mPreviousWallObjectId = wallObject.GetObjectID();
			}
		}
		
		/// <summary>
		/// When the wall was modified in the new state, the purchase is undone before the pattern
		/// is cancelled: the price of the wall's own entity is refunded in coins and its decor
		/// points are deducted.
		/// </summary>
		public void CancelPlacementOfSpecialPattern()
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			SCWallObject wallObject = gameObject as SCWallObject;
			if (wallObject != null)
			{
				if (wallObject.GetIsPatternModifiedInNewState())
				{
					//Refund the amount
					int priceOfPattern = wallObject.GetGameEntityRef().GetPriceCoins();
					SCUserDetailsManager.Instance.AddToCoinsCount(priceOfPattern, true);
					
					//Deduct the decor points.
					int decorPoints = wallObject.GetGameEntityRef().GetDecorPoint();
					SCUserDetailsManager.Instance.DeductDecorPoints(decorPoints);
				}
				// Runs whether or not a refund happened, so any pending special pattern on the
				// selected wall is cancelled.
				wallObject.CancelSpecialPattern();
			}
		}
		
		/// <summary>
		/// Stores the selected wall's special pattern and, like confirming, records it as the
		/// previous special wall for the neighbour probe.
		/// </summary>
		public void StoreAndReplaceSpecialPattern()
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			SCWallObject wallObject = gameObject as SCWallObject;
			if (wallObject != null)
			{
				wallObject.StoreSpecialPattern();
				mPreviousWallObjectId = wallObject.GetObjectID();
			}
		}

		//This method checks the pattern of the small wall Kitchen walls and Confirm the state.
		private void CheckAndUpdateModifiedSmallWalls()
		{
			// GetAllSmallWalls appends into this empty list, so it ends up holding only small-wall
			// objects.
			List<SCGameObject> gameObjectList = new List<SCGameObject>();
			GetAllSmallWalls(gameObjectList);
			
			foreach (SCGameObject gameObject in gameObjectList)
			{
				SCReplaceableObject wallObject = gameObject as SCReplaceableObject;
				
				if (wallObject != null)
				{
					if (wallObject.GetIsBasePatternModified())
					{
						wallObject.ConfirmBasePattern();
					}
				}
			}
		}

		//This method checks the pattern of the Walls and Confirm the state. 
		public void CheckAndUpdateModifiedWalls()
		{
			// Commits pending base patterns on all six wall subtypes, then on small walls, and
			// then clears the current object and the scene's selected entity.
			// mPreviousWallObjectId is left as it was.
			List<SCGameObject> gameObjectList = new List<SCGameObject>();
			GetAllWalls(gameObjectList);
			
			foreach (SCGameObject gameObject in gameObjectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				if (wallObject != null)
				{
					if (wallObject.GetIsBasePatternModified())
					{
						wallObject.ConfirmBasePattern();
					}
				}
			}

			// Small walls are confirmed after the main walls and before the game state is reset.
			CheckAndUpdateModifiedSmallWalls();

			SCGameObjectManager.Instance.ResetGameState();
			SCGameObjectManager.Instance.ResetCurrentObject();
			GetGameScene().SetSelectedGameEntity(null);
		}
		
		/// <summary>
		/// Commits pending special patterns on all six wall subtypes and clears the selection.
		/// Unlike the base-pattern commit, it does not touch small walls.
		/// </summary>
		public void CheckAndUpdateModifiedSpecialWalls()
		{
			List<SCGameObject> gameObjectList = new List<SCGameObject>();
			GetAllWalls(gameObjectList);
			
			foreach (SCGameObject gameObject in gameObjectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				
				if (wallObject != null)
				{
					if (wallObject.GetIsSpecialPatternModified())
					{
						wallObject.ConfirmSpecialPattern();
					}
				}
			}
			
			SCGameObjectManager.Instance.ResetGameState();
			SCGameObjectManager.Instance.ResetCurrentObject();
			GetGameScene().SetSelectedGameEntity(null);
			// Resetting here means the next special flow starts with a region search instead of a
			// neighbour probe.
			mPreviousWallObjectId = 0;
		}
		
		/// <summary>
		/// True when inGroupID equals one of the selected entity's placement regions cast to int.
		/// For regions [3, 5], group 5 is accepted and group 7 rejected. The selected entity must
		/// be an SCTiledGameEntity, because the cast is direct.
		/// </summary>
		public bool GetCanReplacePatternForGroupID(int inGroupID)
		{
			bool returnValue = false;
			
			SCTiledGameEntity gameEntity = (SCTiledGameEntity) GetGameScene().GetSelectedGameEntity();
			List<SCTileRegions> tileRegions = gameEntity.GetPlacementRegions();
			for (int i = 0; i < tileRegions.Count; i++)
			{
				if ((int) tileRegions[i] == inGroupID)
				{
					returnValue = true;
					break;
				}
			}
			return returnValue;
		}
		
		/// <summary>
		/// True only when inGameObject already shows the selected entity, with the same type and
		/// ID, and has neither a base nor a special pattern pending. For example, a wall showing
		/// entity 12 with nothing pending, while entity 12 is selected, gives true; once a preview
		/// marks its base pattern modified, it gives false.
		/// </summary>
		public bool GetIsReplacingPatternSameAsPrevious(SCGameObject inGameObject)
		{
			bool returnValue = false;
			
			SCGameEntity gameEntity = (SCTiledGameEntity) GetGameScene().GetSelectedGameEntity();
			SCGameEntity selectedEntity = inGameObject.GetGameEntityRef();
			if (selectedEntity.GetEntityType() == gameEntity.GetEntityType() && selectedEntity.GetEntityID() == gameEntity.GetEntityID())
			{
				SCWallObject wallObject = (SCWallObject)inGameObject;
				if (wallObject.GetIsBasePatternModified() || wallObject.GetIsSpecialPatternModified())
				{
					returnValue = false;
				}
				else
				{
					returnValue = true;
				}
			}
			
			return returnValue;
		}
		
		/// <summary>
		/// When the wall's entity ID equals the selected entity's ID and the wall is not in the
		/// temporary asset state, one unit of the current base pattern ID returns to stock and the
		/// previous base pattern ID is restored from stock. Only the entity ID is compared, not the
		/// entity type.
		/// </summary>
		public void CanRevertBasePatternPurchase(SCGameObject inGameObject)
		{
			SCWallObject wallObject = (SCWallObject)inGameObject;
			if (wallObject.GetGameEntityRef().GetEntityID() == GetGameScene().GetSelectedGameEntity().GetEntityID())
			{
				if (wallObject.GetPatternState() != SCPatternState.eTemporaryAssetState)
				{
					// Adding before restoring keeps both stock moves tied to the same wall
					// reading, taken before any pattern change.
					SCGameStateManager.Instance.AddToStock((int) wallObject.GetBasePatternID(), 1);
					SCGameStateManager.Instance.RestoreFromStock((int) wallObject.GetPreviousBasePatternID());
				}
			}
		}
		
		/// <summary>
		/// When the wall's entity ID matches the selected entity's ID, it refunds the price of the
		/// wall's own entity in coins and deducts its decor points. Otherwise it changes nothing.
		/// </summary>
		public void CanRevertSpecialPatternPurchase(SCGameObject inGameObject)
		{
			SCWallObject wallObject = (SCWallObject)inGameObject;
			if (wallObject.GetGameEntityRef().GetEntityID() == GetGameScene().GetSelectedGameEntity().GetEntityID())
			{
				//Refund the amount
				int priceOfPattern = inGameObject.GetGameEntityRef().GetPriceCoins();
				SCUserDetailsManager.Instance.AddToCoinsCount(priceOfPattern, true);
				
				//Deduct the decor points.
				int decorPoints = inGameObject.GetGameEntityRef().GetDecorPoint();
				SCUserDetailsManager.Instance.DeductDecorPoints(decorPoints);
			}
		}
		
		/// <summary>
		/// For area 0, 1 or 2, it counts how many wall groups show each entity on their base walls.
		/// Groups 3 and 5 showing entity 40 and group 7 showing entity 41 give {40: 2, 41: 1}. Any
		/// other inArea scans nothing and returns an empty dictionary.
		/// </summary>
		public Dictionary<int, int> GetBasePatterenList(int inArea)
		{
			Dictionary<int, int> patternListCount = new Dictionary<int, int>();
			Dictionary<int, int> patternList = new Dictionary<int, int>();
			
			List<SCGameObject> objectList = new List<SCGameObject>();
			if (inArea == 0)
			{
				objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall));
			}
			else if (inArea == 1)
			{
				objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall));
			}
			else if (inArea == 2)
			{
				objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall));
			}
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				if (wallObject != null)
				{
					int groupID = wallObject.GetObjectGroupID();
					// A group's entity comes from the first wall met in that group; later walls of
					// the same group are ignored even if they show another entity.
					if (!patternList.ContainsKey(groupID))
					{
						patternList[groupID] = (int)wallObject.GetGameEntityRef().GetEntityID();
					}
				}
			}

			// Second step: turns the group-to-entity map into entity-to-group-count.
			foreach (int entityID in patternList.Values)
			{
				if (patternListCount.ContainsKey(entityID))
				{
					patternListCount[entityID] = patternListCount[entityID] + 1;
				}
				else
				{
					patternListCount[entityID] = 1;
				}
			}
			
			return patternListCount;
		}

		/// <summary>
		/// Appends to the caller's list, so any existing contents stay in front.
		/// </summary>
		private void GetAllSmallWalls(List<SCGameObject> inGameObjectList)
		{
			List<SCGameObject> smallWallObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(
					SCGameEntityTypes.eSCGameEntityTypeDecorative, 
					((uint)SCDecorativeSubTypes.eSCDecorativeTypeSmallWall));
			inGameObjectList.InsertRange(inGameObjectList.Count, smallWallObjectList);
		}

		/// <summary>
		/// Appends the base subtypes for main, kitchen and garden, then the special subtypes in the
		/// same order. Small walls are not included.
		/// </summary>
		private void GetAllWalls(List<SCGameObject> inGameObjectList)
		{
			List<SCGameObject> wallObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall));
			inGameObjectList.InsertRange(inGameObjectList.Count, wallObjectList);
			
			wallObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall));
			inGameObjectList.InsertRange(inGameObjectList.Count, wallObjectList);
			
			wallObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall));
			inGameObjectList.InsertRange(inGameObjectList.Count, wallObjectList);
			
			wallObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall));
			inGameObjectList.InsertRange(inGameObjectList.Count, wallObjectList);
			
			wallObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall));
			inGameObjectList.InsertRange(inGameObjectList.Count, wallObjectList);
			
			wallObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall));
			inGameObjectList.InsertRange(inGameObjectList.Count, wallObjectList);
		}

		/// <summary>
		/// Returns the object ID of the first main-area wall that reports
		/// GetIsSpecialPatternSelectedForRearrange, checking special walls before base walls. It
		/// returns 0 if no wall is flagged.
		/// </summary>
		public uint GetSelectedObjectIDToRearrange()
		{
			uint objectIdToSelect = 0;
			bool isSelected = false;
			List<SCGameObject> specialObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall));
			foreach (SCGameObject gameObject in specialObjectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				if (wallObject != null)
				{
					if (wallObject.GetIsSpecialPatternSelectedForRearrange())
					{
						objectIdToSelect = wallObject.GetObjectID();
						isSelected = true;
						break;
					}
				}
			}
			
			// Base walls are searched only when no special wall was flagged.
			if (!isSelected)
			{
				List<SCGameObject> baseObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall));
				foreach (SCGameObject gameObject in baseObjectList)
				{
					SCWallObject wallObject = gameObject as SCWallObject;
					if (wallObject != null)
					{
						if (wallObject.GetIsSpecialPatternSelectedForRearrange())
						{
							objectIdToSelect = wallObject.GetObjectID();
							break;
						}
					}
				}
			}
			return objectIdToSelect;
		}

		/// <summary>
		/// Kitchen counterpart of GetSelectedObjectIDToRearrange: kitchen special walls first, then
		/// kitchen base walls, and 0 if none is flagged.
		/// </summary>
		public uint GetSelectedKitchenObjectIDToRearrange()
		{
			uint objectIdToSelect = 0;
			bool isSelected = false;
			List<SCGameObject> specialObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall));
			foreach (SCGameObject gameObject in specialObjectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				if (wallObject != null)
				{
					if (wallObject.GetIsSpecialPatternSelectedForRearrange())
					{
						objectIdToSelect = wallObject.GetObjectID();
						isSelected = true;
						break;
					}
				}
			}
			
			if (!isSelected)
			{
				List<SCGameObject> baseObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall));
				foreach (SCGameObject gameObject in baseObjectList)
				{
					SCWallObject wallObject = gameObject as SCWallObject;
					if (wallObject != null)
					{
						if (wallObject.GetIsSpecialPatternSelectedForRearrange())
						{
							objectIdToSelect = wallObject.GetObjectID();
							break;
						}
					}
				}
			}
			
			return objectIdToSelect;
		}

		/// <summary>
		/// Garden counterpart of GetSelectedObjectIDToRearrange: garden special walls first, then
		/// garden base walls, and 0 if none is flagged.
		/// </summary>
		public uint GetSelectedGardenObjectIDToRearrange()
		{
			uint objectIdToSelect = 0;
			bool isSelected = false;
			List<SCGameObject> specialObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall));
			foreach (SCGameObject gameObject in specialObjectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				if (wallObject != null)
				{
					if (wallObject.GetIsSpecialPatternSelectedForRearrange())
					{
						objectIdToSelect = wallObject.GetObjectID();
						isSelected = true;
						break;
					}
				}
			}
			
			if (!isSelected)
			{
				List<SCGameObject> baseObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall));
				foreach (SCGameObject gameObject in baseObjectList)
				{
					SCWallObject wallObject = gameObject as SCWallObject;
					if (wallObject != null)
					{
						if (wallObject.GetIsSpecialPatternSelectedForRearrange())
						{
							objectIdToSelect = wallObject.GetObjectID();
							break;
						}
					}
				}
			}
			return objectIdToSelect;
		}

		/// <summary>
		/// Returns the pattern ID from GetSpecialPatternIDToRearrange on the first flagged wall,
		/// not its object ID. The search order is main special, then kitchen and garden special,
		/// then main base, then kitchen and garden base. It returns 0 if no wall is flagged.
		/// </summary>
		public uint GetSelectedPatternEntityIDToRearrange()
		{
			uint objectEntityIdToSelect = 0;
			bool isSelected = false;
			List<SCGameObject> specialObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall));
			foreach (SCGameObject gameObject in specialObjectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				if (wallObject != null)
				{
					if (wallObject.GetIsSpecialPatternSelectedForRearrange())
					{
						objectEntityIdToSelect = wallObject.GetSpecialPatternIDToRearrange();
						isSelected = true;
						break;
					}
				}
			}
			
			if (!isSelected)
			{
				List<SCGameObject> kitchenObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall));
				List<SCGameObject> gardenObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall));
				kitchenObjectList.InsertRange(kitchenObjectList.Count, gardenObjectList);
				foreach (SCGameObject gameObject in kitchenObjectList)
				{
					SCWallObject wallObject = gameObject as SCWallObject;
					if (wallObject != null)
					{
						if (wallObject.GetIsSpecialPatternSelectedForRearrange())
						{
							objectEntityIdToSelect = wallObject.GetSpecialPatternIDToRearrange();
							isSelected = true;
							break;
						}
					}
				}
			}
			
			if (!isSelected)
			{
				List<SCGameObject> baseObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall));
				foreach (SCGameObject gameObject in baseObjectList)
				{
					SCWallObject wallObject = gameObject as SCWallObject;
					if (wallObject != null)
					{
						if (wallObject.GetIsSpecialPatternSelectedForRearrange())
						{
							objectEntityIdToSelect = wallObject.GetSpecialPatternIDToRearrange();
							break;
						}
					}
				}
				
				// The kitchen and garden base walls are searched only while the ID is still 0.
				if (objectEntityIdToSelect == 0)
				{
					List<SCGameObject> baseKitchenObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall));
					List<SCGameObject> baseGardenObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall));
					baseKitchenObjectList.InsertRange(baseKitchenObjectList.Count, baseGardenObjectList);
					
					foreach (SCGameObject gameObject in baseKitchenObjectList)
					{
						SCWallObject wallObject = gameObject as SCWallObject;
						if (wallObject != null)
						{
							if (wallObject.GetIsSpecialPatternSelectedForRearrange())
							{
								objectEntityIdToSelect = wallObject.GetSpecialPatternIDToRearrange();
								break;
							}
						}
					}
				}
			}
			return objectEntityIdToSelect;
		}

		/// <summary>
		/// Marks the wall for redesign, selects its special pattern in redesign mode, tells the
		/// scene its entity was selected, and sets control order (true, false, false, true). It
		/// then reverts all redesigning objects before making this wall the redesign object.
		/// Non-wall IDs change nothing.
		/// </summary>
		public void SelectSpecialWallToRearrange(uint inObjectID)
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
			SCWallObject wallObject = gameObject as SCWallObject;
			if (wallObject != null)
			{
				wallObject.SetIsSelectedForRedesign(true);
				wallObject.RedesignModeSelectSpecialPattern();
				GetGameScene().ObjectSelectedOfType(wallObject.GetGameEntityRef());
				SCUserInterfaceManager.Instance().SetRedesignControlOrder(true, false, false, true);
				SCGameObjectManager.Instance.RevertAllRedesigningObject();
				SCGameObjectManager.Instance.SetRedesignStateForObject(wallObject);
			}
		}

		/// <summary>
		/// Moves a special pattern onto a target wall. It first clears redesign selection on every
		/// special wall in all areas, then marks the target, gives it the pattern ID found by
		/// GetSelectedPatternEntityIDToRearrange, and sets that pattern in redesign mode before
		/// making it the redesign object.
		/// </summary>
		public void RearrangeModeSetSpecialWall(uint inObjectID)
		{
			RearrangeModeRemovePreviousSelection();
			SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
			SCWallObject wallObject = gameObject as SCWallObject;
			if (wallObject != null)
			{
				wallObject.SetIsSelectedForRedesign(true);
				// The pattern comes from whichever wall reports a pattern selected for rearrange,
				// searched in the order GetSelectedPatternEntityIDToRearrange uses.
				uint entityID = GetSelectedPatternEntityIDToRearrange();
				wallObject.SetCurrentEntityID(entityID);
				wallObject.RedesignModeSetSpecialPattern();
				GetGameScene().ObjectSelectedOfType(wallObject.GetGameEntityRef());
				// The first control flag is true only for walls that are not special objects.
				SCUserInterfaceManager.Instance().SetRedesignControlOrder(!wallObject.GetIsSpecialObject(), true, false, true);
				SCGameObjectManager.Instance.RevertAllRedesigningObject();
				SCGameObjectManager.Instance.SetRedesignStateForObject(wallObject);
			}
		}

		/// <summary>
		/// Places the pattern on the selected wall, clears its redesign flag, and then calls
		/// RedesignModeRemoveToSelectedPattern on the source wall, searched in main, kitchen,
		/// garden order.
		/// </summary>
		public void RearrangeModePlaceSpecialWall()
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			SCWallObject wallObject = gameObject as SCWallObject;
			if (wallObject != null)
			{
				wallObject.SetIsSelectedForRedesign(false);
				wallObject.RedesignModePlaceSpecialPattern();
			}
			RearrangeModeRemoveSelected();
		}
		
		/// <summary>
		/// Cancels the redesign pattern on the selected wall and then reverts the source wall.
		/// </summary>
		public void RearrangeModeCancelSpecialWall()
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			SCWallObject wallObject = gameObject as SCWallObject;
			if (wallObject != null)
			{
				wallObject.SetIsSelectedForRedesign(false);
				wallObject.RedesignModeCancelSpecialPattern();
			}
			// Passing 0 makes the revert search all three areas for the source wall.
			RearrangeModeRevertPatternToInitialWall(0);
		}
		
		/// <summary>
		/// Same as RearrangeModeCancelSpecialWall but for the given object. Its subtype limits the
		/// source search to its own area, and a non-wall passes 0, which searches all areas.
		/// </summary>
		public void RearrangeModeCancelSpecialWallWithObject(SCGameObject inGameObject)
		{
			uint entitySubType = 0;
			SCWallObject wallObject = inGameObject as SCWallObject;
			if (wallObject != null)
			{
				wallObject.SetIsSelectedForRedesign(false);
				wallObject.RedesignModeCancelSpecialPattern();
				entitySubType = wallObject.GetGameEntityRef().GetEntitySubType();
			}
			RearrangeModeRevertPatternToInitialWall((int)entitySubType);
		}

		/// <summary>
		/// Stores the redesign pattern on the selected wall, clears its redesign flag, then
		/// finishes the source wall the same way placing does.
		/// </summary>
		public void RearrangeModeStoreSpecialWall()
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			SCWallObject wallObject = gameObject as SCWallObject;
			if (wallObject != null)
			{
				wallObject.SetIsSelectedForRedesign(false);
				wallObject.RedesignModeStoreSpecialPattern();
			}
			RearrangeModeRemoveSelected();
		}

		/// <summary>
		/// Clears the redesign flag and cancels the redesign special pattern on every
		/// special-subtype wall in all three areas. Base-subtype walls are not touched.
		/// </summary>
		public void RearrangeModeRemovePreviousSelection()
		{
			List<SCGameObject> objectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall));
			List<SCGameObject> kitchenObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall));
			objectList.InsertRange(objectList.Count, kitchenObjectList);
			List<SCGameObject> gardenObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall));
			objectList.InsertRange(objectList.Count, gardenObjectList);
			
			foreach (SCGameObject gameObject in objectList)
			{
				SCWallObject wallObject = gameObject as SCWallObject;
				if (wallObject != null)
				{
					wallObject.SetIsSelectedForRedesign(false);
					wallObject.RedesignModeCancelSpecialPattern();
				}
			}
		}

		/// <summary>
		/// Finds the source wall flagged for rearrange and calls
		/// RedesignModeRevertToSelectedPattern on it. A base or special subtype of an area searches
		/// only that area. Other values select no search, so objectIdInitialPattern stays 0 when
		/// the lookup below runs.
		/// </summary>
		public void RearrangeModeRevertPatternToInitialWall(int inEntitySubType)
		{
			uint objectIdInitialPattern = 0;
			
			// 0 means the area is unknown, so main, kitchen and garden are tried in turn until one
			// returns a nonzero ID.
			if (inEntitySubType == 0)
			{
				objectIdInitialPattern = GetSelectedObjectIDToRearrange();
				if (objectIdInitialPattern == 0)
				{
					objectIdInitialPattern = GetSelectedKitchenObjectIDToRearrange();
				}
				if (objectIdInitialPattern == 0)
				{
					objectIdInitialPattern = GetSelectedGardenObjectIDToRearrange();
				}
			}
			else if (inEntitySubType == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeWall) || 
				inEntitySubType == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall))
			{
				objectIdInitialPattern = GetSelectedObjectIDToRearrange();
			}
			else if (inEntitySubType == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall) || 
				inEntitySubType == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall))
			{
				objectIdInitialPattern = GetSelectedKitchenObjectIDToRearrange();
			}
			else if (inEntitySubType == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall) || 
				inEntitySubType == ((uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall))
			{
				objectIdInitialPattern = GetSelectedGardenObjectIDToRearrange();
			}
			
			// A 0 ID, or an ID that is not a wall, leaves every wall unchanged.
			SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId(objectIdInitialPattern);
			SCWallObject wallObject = gameObject as SCWallObject;
			if (wallObject != null)
			{
				wallObject.RedesignModeRevertToSelectedPattern();
			}
		}
		
		/// <summary>
		/// Finds the source wall flagged for rearrange, trying main, then kitchen, then garden, and
		/// calls RedesignModeRemoveToSelectedPattern on it. If none is found, nothing changes.
		/// </summary>
		public void RearrangeModeRemoveSelected()
		{
			uint objectIdInitialPattern = GetSelectedObjectIDToRearrange();
			if (objectIdInitialPattern == 0)
			{
				objectIdInitialPattern = GetSelectedKitchenObjectIDToRearrange();
			}
			if (objectIdInitialPattern == 0)
			{
				objectIdInitialPattern = GetSelectedGardenObjectIDToRearrange();
			}
			SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId(objectIdInitialPattern);
			SCWallObject wallObject = gameObject as SCWallObject;
			if (wallObject != null)
			{
				wallObject.RedesignModeRemoveToSelectedPattern();
			}
		}

		/// <summary>
		/// Created when the type is initialized; the Instance property returns this object.
		/// </summary>
		private static readonly SCWallManager instance = new SCWallManager();

	}
}
