/*
 * Adds tile-map placement rules, isometric frame math and texture set-up for walls, wall
 * decorations, pillars and other entities, plus a coroutine that renders one entity into a
 * snapshot texture. A placement check starts from a touch point and converts it through the
 * tilemap scene's transform into a tile coordinate. It then searches a diagonal of tiles for a 2x2
 * block of wall objects and tests two candidate tiles next to it. GetCellFrame turns tile
 * positions into frames, and PlaceRenderElementInTerrain, CalculateObjectTouchPointOffset and the
 * snapshot code build on it. Several methods read the shared mCurrentObject and mTilemapScene
 * fields, so those must be set before the methods are called. The snapshot coroutine has to be run
 * by Unity's coroutine runner and hands its texture only to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Neuron;
using UnityEngine;
namespace StarChef
{
    /// <summary>
    /// Sc game object manager.
    /// </summary>
    public partial class SCGameObjectManager
    {
        /// <summary>
        /// Terrains the plot with group ID unlock did finish.
        /// </summary>
        /// <param name="inTerrainGroupID">In terrain group I.</param>
        public void TerrainPlotWithGroupIDUnlockDidFinish(int inTerrainGroupID)
        {
            // Only groups 18 and 21 have follow-up work; any other group ID matches no case and
            // the method does nothing.
            switch (inTerrainGroupID)
            {
                case 18:
                {
                    // Each parking-lot part registered to group 18 gets its Neuron control element
                    // switched on; parts whose render object has no CControlElement component are
                    // skipped.
                    List<SCGameObject> parkingLotParts = GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeParkingLotPart, (uint)inTerrainGroupID);
                    for (int i = 0; i < parkingLotParts.Count; i++)
                    {
                        Neuron.CControlElement controlElement = parkingLotParts[i].GetRenderElementRef().gameObject.GetComponent<Neuron.CControlElement>();
                        if(controlElement != null)
                        {
                            controlElement.SetIsActive(true);
                        }
                    }

                    // The parking-lot manager is called only once a game scene exists and reports
                    // loading complete. An unlock raised during the initial load therefore only
                    // enables the controls and leaves the lot state as it is.
                    if(SCUserInterfaceManager.Instance().GetGameScene() != null && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted())
                    {
                        SCUserParkingLotInfo parkingLotInfo = SCUserDetailsManager.Instance.GetParkingLotInfo();
                        SCParkingLotManager.Instance.SetParkingLotState(0);
                    }
                }
                    break;
                case 21:
                {
                    // Walks every object registered to group 21. Only decorative entities are
                    // placed and made visible; objects of other entity types in the group are left
                    // untouched.
                    List<uint> restaurantObjectIds = GetObjectIdListForTerrainGroupID(inTerrainGroupID);
                    foreach (uint objId in restaurantObjectIds)
                    {
                        // Each listed ID is expected to resolve to a game object, because the
                        // result is used directly to read its entity.
                        SCGameObject gameObj = SCGameObjectManager.Instance.GetGameObjectFromId(objId);
                        SCGameEntity gameEntity = gameObj.GetGameEntityRef();
                        if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                        {
                            this.PlaceGameObject(gameObj, false);
                            gameObj.GetRenderElementRef().SetIsVisible(true);
                        }
                    }
                    // Pool-water terrain tiles of the same group get their control elements
                    // enabled, the same way the parking-lot parts are for group 18.
                    List<SCGameObject> parkingLotParts = GetGameObjectsOfEntitySubTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeTerrain, (uint)SCTerrainSubTypes.eSCTerrainTypePoolWater, (uint)inTerrainGroupID);
                    for (int i = 0; i < parkingLotParts.Count; i++)
                    {
                        Neuron.CControlElement controlElement = parkingLotParts[i].GetRenderElementRef().gameObject.GetComponent<Neuron.CControlElement>();
                        if(controlElement != null)
                        {
                            controlElement.SetIsActive(true);
                        }
                    }

                    // As for group 18, the party logic waits for a loaded game scene. A party is
                    // loaded only when the stored pool party state is idle, so an unlock never
                    // reloads a party that is in any other state.
                    if(SCUserInterfaceManager.Instance().GetGameScene() != null && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted())
                    {
                        SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                        if (poolPartyInfo.GetState() == (int)SCPoolPartyState.eSCPoolPartyStateIdle)
                        {
                            SCPoolPartyManager.Instance.LoadParty();
                        }
                    }
                }
                    break;
            }
        }

        /// <summary>
        /// Removes the restaurant seperator for group I.
        /// </summary>
        /// <param name="inPlotID">In plot I.</param>
        public void RemoveRestaurantSeperatorForGroupID(int inPlotID)
        {
            // Collects every restaurant-separator terrain object and terminates those whose
            // terrain group equals inPlotID; separators in other groups stay in place.
            List<SCGameObject> currObjects = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, (uint)SCTerrainSubTypes.eSCTerrainTypeRestaurantSeperator, false);
            for (int i = 0; i < currObjects.Count; i++)
            {
                if (currObjects[i].GetTerrainGroupID() == inPlotID)
                {
                    this.TerminateGameObject(currObjects[i]);
                }
            }
        }

        /// <summary>
        /// Gets the is entity is wall decorative or pillar.
        /// </summary>
        /// <returns><c>true</c>, if is entity is wall decorative or pillar was gotten, <c>false</c> otherwise.</returns>
        /// <param name="inGameEntity">In game entity.</param>
        public bool GetIsEntityIsWallDecorativeOrPillar(SCGameEntity inGameEntity)
        {
            bool retVal = false;
            uint entityType = inGameEntity.GetEntitySubType();
            // True only for a decorative entity whose subtype is one of twelve: top, middle and
            // full wall decor for the restaurant, kitchen and garden, plus the three pillar kinds.
            // The type is checked first, so an entity of another type with a matching subtype
            // number is still rejected.
            if (inGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
            {
                if (entityType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop
                    || entityType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle
                    || entityType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull
                    || entityType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop
                    || entityType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle
                    || entityType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull
                    || entityType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop
                    || entityType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle
                    || entityType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull 
                    || entityType == (uint)SCDecorativeSubTypes.eSCDecorativeTypePillar
                    || entityType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar
                    || entityType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar)
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Gets the is entity is restaurant board.
        /// </summary>
        /// <returns><c>true</c>, if is entity is restaurant board was gotten, <c>false</c> otherwise.</returns>
        /// <param name="inGameEntity">In game entity.</param>
        public bool GetIsEntityIsRestaurantBoard(SCGameEntity inGameEntity)
        {
            bool retVal = false;
            int entityId = (int)inGameEntity.GetEntityID();
            // The answer rests entirely on the entity manager's set of board IDs; the entity's
            // type and subtype are not consulted.
            if(SCGameEntityManager.Instance.IsEntityIdRestaurantBoard((uint)entityId))
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Gets the is entity is table.
        /// </summary>
        /// <returns><c>true</c>, if is entity is table was gotten, <c>false</c> otherwise.</returns>
        /// <param name="inGameEntity">In game entity.</param>
        public bool GetIsEntityIsTable(SCGameEntity inGameEntity)
        {
            bool retVal = false;
            SCGameEntityTypes entityType = inGameEntity.GetEntityType();
            uint entitySubtype = inGameEntity.GetEntitySubType();

            // Only decorative tables and garden tables count; other decorative subtypes and all
            // other entity types return false.
            if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
            {
                if (entitySubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable
                    || entitySubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        public bool canMoveTable()
        {
            bool retVal = false;
            // Tables can be moved only from level 4 upward: level 3 gives false, level 4 gives
            // true.
            uint curUserLvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            if (curUserLvl > 3) {
                retVal = true;    
            }

            return retVal;
        }

        /// <summary>
        /// Determines whether this instance can wall decorative or pillar allowed to place the specified inOutTileCoordinate inGameEntity.
        /// </summary>
        /// <returns><c>true</c> if this instance can wall decorative or pillar allowed to place the specified inOutTileCoordinate inGameEntity; otherwise, <c>false</c>.</returns>
        /// <param name="inOutTileCoordinate">In out tile coordinate.</param>
        /// <param name="inGameEntity">In game entity.</param>
        public bool GetIsWallDecorativeOrPillarAllowedToPlace(ref CPoint inOutTileCoordinate, SCGameEntity inGameEntity)
        {
            // Searches a diagonal line of tiles for a 2x2 wall block and, when one is found, tries
            // two tiles beside it with the placement test. On success inOutTileCoordinate holds
            // the tile that passed; with no wall found it is left unchanged.
            bool retVal = false;
            
            // The first pass starts 8 tiles further along both axes and steps back one tile each
            // time. For an input of (10,10) it checks (18,18), (17,17) and so on down to (11,11),
            // stopping at the first wall block.
            CPoint tileCoord = inOutTileCoordinate;
            tileCoord.x += 8;
            tileCoord.y += 8;
            
            for(uint i = 0; i < 8; i++)
            {
                if(this.GetIsWallExistAtCoordinate(tileCoord))
                {
                    retVal = true;
                    inOutTileCoordinate = tileCoord;
                    break;
                }
                else
                {
                    tileCoord.x--;
                    tileCoord.y--;
                }
            }

            // If that pass found nothing, a second pass walks the other way from the original
            // tile, decrementing before each check: from (10,10) it checks (9,9) down to (5,5),
            // five tiles in all.
            if(!retVal)
            {
                tileCoord = inOutTileCoordinate;
                for (int i=4; i >= 0; i--)
                {
                    tileCoord.x--;
                    tileCoord.y--;
                    
                    if(this.GetIsWallExistAtCoordinate(tileCoord))
                    {
                        retVal = true;
                        inOutTileCoordinate = tileCoord;
                        break;
                    }
                }
            }

            // With a wall found, the candidate is first the wall tile shifted 2 along x, and if
            // that fails, the wall tile shifted 2 along y. For a wall at (12,12) the candidates
            // are (14,12) and then (12,14).
            if(retVal)
            {
                tileCoord = inOutTileCoordinate;
                tileCoord.x += 2;
                
                if(CanPlaceItemWithEntityAtCoordinate(inGameEntity, tileCoord))
                {
                    retVal = true;
                    inOutTileCoordinate = tileCoord; 
                }
                else
                {
                    tileCoord.x -= 2;
                    tileCoord.y += 2;
                    
                    if(CanPlaceItemWithEntityAtCoordinate(inGameEntity, tileCoord))
                    {
                        retVal = true;
                        inOutTileCoordinate = tileCoord; 
                    }
                    else
                    {
                        // When neither candidate passes, the result is false, but
                        // inOutTileCoordinate still holds the wall tile written by the search
                        // rather than the caller's original value.
                        retVal = false;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Gets the is wall exist at coordinate.
        /// </summary>
        /// <returns><c>true</c>, if is wall exist at coordinate was gotten, <c>false</c> otherwise.</returns>
        /// <param name="inCoordinate">In coordinate.</param>
        public bool GetIsWallExistAtCoordinate(CPoint inCoordinate)
        {
            // A wall counts as present only if all four tiles of the 2x2 block ending at
            // inCoordinate hold a wall object. For (6,6) these are (6,6), (6,5), (5,6) and (5,5);
            // the first tile without one ends both loops with false.
            bool retVal = true;
            for(int indexX=0; indexX<(2); indexX++)
            {
                for(int indexY=0; indexY<(2); indexY++)
                {
                    CPoint tempCoordinate = CGeometry.CPointMake(inCoordinate.x - indexX, inCoordinate.y - indexY);
                    
                    int objID = SCObjectLayerManager.Instance.GetObjectIdForCoordinate(tempCoordinate, SCGameObjectLayer.eGameObjectLayerObject, 3u);
                    // Anything on the tile that is not an SCWallObject, or a null lookup result,
                    // makes the as-cast yield null and fails the block.
                    SCWallObject wallObject = (Instance.GetGameObjectFromId((uint)objID)) as SCWallObject;
                    if (wallObject == null)
                    {
                        retVal = false;
                        break;
                    }
                }
                if(!retVal)
                    break;
            }
            
            return retVal;
        }
        
        /// <summary>
        /// Places the wall decorative or pillar.
        /// </summary>
        public void PlaceWallDecorativeOrPillar()
        {
            // Works on mCurrentObject, which must be set and must have a child tagged
            // SC_OBJECT_BASE_ELE_TAG. The base element is flagged and prepared before its tiles
            // are tinted.
            this.ShowRedesignControlForObject(mCurrentObject);
            CRenderElement baseElement = mCurrentObject.GetRenderElementRef().ChildWithTag(SC_OBJECT_BASE_ELE_TAG);
            baseElement.SetIsObjectBaseElement(true);
            this.PrepareBaseRectElement(mCurrentObject);
            
            // The base tiles turn light green when the decoration can be placed or can replace an
            // existing one, and light red otherwise; null sub-elements are skipped in every
            // branch.
            if(mCurrentObject.CanPlaceWallDecorative())
            {
                List<CRenderElement> subElements = baseElement.GetSubElements();
                for(int index=0; index<subElements.Count; index++)
                {
                    if(subElements[index] != null)
                    {
                        subElements[index].SetColor(SCDefaults.SC_GREEN_LT_COLOR);
                    }
                }
            }
            else if (mCurrentObject.CanReplaceWallDecorative())
            {
                List<CRenderElement> subElements = baseElement.GetSubElements();
                for(int index=0; index<subElements.Count; index++)
                {
                    if(subElements[index] != null)
                    {
                        subElements[index].SetColor(SCDefaults.SC_GREEN_LT_COLOR);
                    }
                }
            }
            else
            {
                List<CRenderElement> subElements = baseElement.GetSubElements();
                for(int index=0; index<subElements.Count; index++)
                {
                    if(subElements[index] != null)
                    {
                        subElements[index].SetColor(SCDefaults.SC_RED_LT_COLOR);
                    }
                }
            }
        }
        
        /// <summary>
        /// Determines whether this instance can place wall decorative at position the specified inGameObject inTouchPoint.
        /// </summary>
        /// <returns><c>true</c> if this instance can place wall decorative at position the specified inGameObject inTouchPoint; otherwise, <c>false</c>.</returns>
        /// <param name="inGameObject">In game object.</param>
        /// <param name="inTouchPoint">In touch point.</param>
        public bool CanPlaceWallDecorativeAtPosition(SCGameObject inGameObject, CPoint inTouchPoint)
        {
            bool retVal = false;
            // The direct cast throws if the entity is not an SCTiledGameEntity, so only tiled
            // entities may be passed here.
            SCTiledGameEntity gameEntity = (SCTiledGameEntity)inGameObject.GetGameEntityRef();
            CTileMap tileMap = mTilemapScene.GetTileMapInfo();
            // The input point is transformed into the tilemap render element's space before the
            // tile lookup, so the tile coordinate follows the map's current transform rather than
            // the raw input point.
            CPoint touchPoint = mTilemapScene.renderElement.GetTransformedPoint(inTouchPoint, false);
            CPoint tileCoordinate = tileMap.TileCoordForPosition(touchPoint);
            // Entities that can jump a full tile are first snapped down to a coordinate with odd x
            // and even y by GetBiggerTileCoordinate, and the wall search starts from there.
            if(SCGameEntityManager.Instance.GetCanJumpFullTile(gameEntity.GetEntityType(), (int)gameEntity.GetEntitySubType()))
            {
                tileCoordinate = GetBiggerTileCoordinate(tileCoordinate);
            }
            // The coordinate moved by the search is a local copy and is discarded; only the
            // yes-or-no answer reaches the caller.
            retVal = GetIsWallDecorativeOrPillarAllowedToPlace(ref tileCoordinate, gameEntity);
            return retVal;
        }
        
        /// <summary>
        /// Determines whether this instance should retain previous wall decorative the specified currentObject previousObject.
        /// </summary>
        /// <returns><c>true</c> if this instance should retain previous wall decorative the specified currentObject previousObject; otherwise, <c>false</c>.</returns>
        /// <param name="currentObject">Current object.</param>
        /// <param name="previousObject">Previous object.</param>
        public bool ShouldRetainPreviousWallDecorative(SCGameObject currentObject, SCGameObject previousObject)
        {
            // The answer is false only when both entities share a type, their subtypes differ, and
            // the current subtype is a pillar or wall decoration, unless a pillar is being
            // followed by wall decoration.
            bool retVal = false;
            SCGameEntity currGameEntity = currentObject.GetGameEntityRef();
            SCGameEntity prevGameEntity = previousObject.GetGameEntityRef();

                // Entities of different types always keep the previous decoration.
                if(currGameEntity.GetEntityType() == prevGameEntity.GetEntityType())
                {
                    uint currSubType= currGameEntity.GetEntitySubType();
                    uint prevSubType = prevGameEntity.GetEntitySubType();

                    // An identical subtype keeps the previous one, for example wall top decor
                    // followed by wall top decor.
                    if(currSubType == prevSubType)
                    {
                        retVal = true;
                    }
                    else
                    {
                        // A pillar of any area followed by wall decoration of any area keeps the
                        // previous object: a previous Pillar with a current KitchenWallDecorTop
                        // gives true.
                        if(prevSubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypePillar
                            || prevSubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar
                            || prevSubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar)
                        {
                            if(currSubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop
                                || currSubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle
                                || currSubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull
                                || currSubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop
                                || currSubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle
                                || currSubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull
                                || currSubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop
                                || currSubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle
                                || currSubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull)
                            {
                                retVal = true;
                            }
                        }

                        // A current subtype outside the pillar and wall-decor families also keeps
                        // it. False is left for cases such as WallDecorTop followed by
                        // WallDecorMiddle, WallDecorTop followed by Pillar, or Pillar followed by
                        // KitchenPillar.
                        if(currSubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypePillar
                            && currSubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar
                            && currSubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar
                            && currSubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop
                            && currSubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle
                            && currSubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull
                            && currSubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop
                            && currSubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle
                            && currSubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull
                            && currSubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop
                            && currSubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle
                            && currSubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull)
                        {
                            retVal = true;
                        }
                    }
                }
                else
                {
                    retVal = true;
                }
                
            return retVal;
        }
        
        /// <summary>
        /// Calculates the object touch point offset.
        /// </summary>
        /// <returns>The object touch point offset.</returns>
        /// <param name="inTouchPoint">In touch point.</param>
        public CPoint CalculateObjectTouchPointOffset(CPoint inTouchPoint)
        {
            // Returns how far the current object's sprite origin sits from the cell frame of the
            // tile under the touch. A sprite at (120,40) over a cell frame at (100,30) gives
            // (20,10).
            CPoint retVal = CGeometry.CPointMake(0, 0);
            
            CTileMap tileMap = mTilemapScene.GetTileMapInfo();
            CPoint touchPoint = mTilemapScene.renderElement.GetTransformedPoint(inTouchPoint, false);
            CPoint tileCoordinate = tileMap.TileCoordForPosition(touchPoint);
            
            // The cell frame uses the Objects layer, the current object's entity and its present
            // state, so the offset is measured against the frame for the state it is drawn in now.
            CRect cellFrame = GetCellFrame(tileMap, "Objects", (uint)tileCoordinate.x, (uint)tileCoordinate.y, (SCTiledGameEntity)mCurrentObject.GetGameEntityRef(), (int)mCurrentObject.GetObjectState());
            CRect spriteFrame = mCurrentObject.GetRenderElementRef().GetFrame();
            retVal = CGeometry.CPointMake(spriteFrame.origin.x - cellFrame.origin.x, spriteFrame.origin.y - cellFrame.origin.y);
            
            return retVal;
        }
        
        /// <summary>
        /// Gets the bigger tile coordinate.
        /// </summary>
        /// <returns>The bigger tile coordinate.</returns>
        /// <param name="inTileCoordinate">In tile coordinate.</param>
        public CPoint GetBiggerTileCoordinate(CPoint inTileCoordinate)
        {
            // Snaps a tile so x is odd and y is even, decrementing each axis at most once: (4,5)
            // becomes (3,4), and (3,4) stays as it is.
            CPoint retVal = inTileCoordinate;
            // Values are truncated to int before the parity test. A C# remainder of a negative
            // number is -1 or 0, never 1, so every negative x is decremented.
            if((int)retVal.x % 2 != 1)
            {
                retVal.x--;
            }
            // y is decremented whenever its remainder is non-zero, which covers both positive and
            // negative odd values.
            if((int)retVal.y % 2 != 0)
            {
                retVal.y--;
            }
            return retVal;
        }
        
        /// <summary>
        /// Gets the cell frame.
        /// </summary>
        /// <returns>The cell frame.</returns>
        /// <param name="inTileMap">In tile map.</param>
        /// <param name="inLayerName">In layer name.</param>
        /// <param name="inTilePosX">In tile position x.</param>
        /// <param name="inTilePosY">In tile position y.</param>
        /// <param name="inEntity">In entity.</param>
        /// <param name="inState">In state.</param>
        public CRect GetCellFrame(CTileMap inTileMap, string inLayerName, uint inTilePosX, uint inTilePosY, SCGameEntity inEntity, int inState = 0, bool inIsFlipped = false)
        {
            // The named layer must exist, since its size is read straight away; it is used only to
            // work out the map width for the anchor.
            CTileMapLayer mapLayer = inTileMap.GetMapLayerByName(inLayerName);
            int tileWidth = inTileMap.GetMapTileWidth();
            int tileHeight = inTileMap.GetMapTileHeight();
            // The map's pixel size is the layer's tile count times the tile size. The anchor sits
            // at half that width and at the tile object height, which is where tile (0,0) lands
            // before any entity offset.
            CSize mapSize = CGeometry.CSizeMake(mapLayer.GetLayerSize().width*tileWidth, mapLayer.GetLayerSize().height*tileHeight);
            CPoint mapAnchorPoint = CGeometry.CPointMake(mapSize.width/2, inTileMap.GetTileObjectHeight());
    
            // With a null entity the size and drawing offset stay zero, so the result is a
            // zero-size rect at the bare tile position.
            CSize entitySize = CGeometry.CSizeZero;
            CPoint entityDrawingOffset = CGeometry.CPointZero;
            if(inEntity != null)
            {
                entitySize = inEntity.GetImageSize(inState);
                SCGameEntityTypes entityType = inEntity.GetEntityType();
                int entitySubType = (int)inEntity.GetEntitySubType();

                // Walls of every kind, and chairs with more than one image info, always take the
                // entity's own draw offset, even when they match the current object.
                bool isObjectsNeededInTheirState = (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && 
                                                     (entitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeWall || 
                                                      entitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall || 
                                                      entitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall ||
                                                      entitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall ||
                                                      entitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall ||
                                                      entitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall ||
                                                      (entitySubType == (int)SCDecorativeSubTypes.eSCDecorativeTypeChair && inEntity.GetImageInfos().Count > 1))) ;

                // For any other entity whose type and ID match mCurrentObject, the current
                // object's drawing offset for inState is used; inIsFlipped is not consulted on
                // this path.
                if (mCurrentObject != null && mCurrentObject.GetGameEntityRef().GetEntityType() == inEntity.GetEntityType() && 
                    mCurrentObject.GetGameEntityRef().GetEntityID() == inEntity.GetEntityID() && !isObjectsNeededInTheirState )
                {
                    entityDrawingOffset = mCurrentObject.GetDrawingOffset(inState);
                }
                else
                {
                    // Otherwise the offset comes from the entity itself, using the flipped variant
                    // when inIsFlipped is set.
                    if(inIsFlipped)
                    {
                        entityDrawingOffset =  inEntity.GetFlippedDrawOffset(inState);
                    }
                    else
                    {
                        entityDrawingOffset =  inEntity.GetDrawOffset(inState);
                    }
                }
            }

            CPoint pos = CGeometry.CPointMake(mapAnchorPoint.x, mapAnchorPoint.y);
            // Isometric projection: x = (tileX - tileY) * tileWidth/2 + anchorX - offsetX and y =
            // (tileX + tileY) * tileHeight/2 + anchorY - offsetY. With 64x32 tiles and a
            // 10-tile-wide layer the anchor x is 320, so tile (3,1) with no offset lands at x 384
            // and at y 64 plus the anchor y.
            CRect retVal = CGeometry.CRectMake(inTilePosX*(tileWidth/2f) - inTilePosY*(tileWidth/2f) + pos.x - entityDrawingOffset.x,
                                               inTilePosX*(tileHeight/2f) + inTilePosY*(tileHeight/2f) + pos.y - entityDrawingOffset.y,
                                               entitySize.width, entitySize.height);
            return retVal;
        }
        
        /// <summary>
        /// Places the render element in terrain.
        /// </summary>
        /// <param name="inElement">In element.</param>
        /// <param name="inTileMap">In tile map.</param>
        /// <param name="inLayerName">In layer name.</param>
        /// <param name="inTilePosX">In tile position x.</param>
        /// <param name="inTilePosY">In tile position y.</param>
        /// <param name="inEntity">In entity.</param>
        /// <param name="inState">In state.</param>
        public void PlaceRenderElementInTerrain(CRenderElement inElement, CTileMap inTileMap, string inLayerName, uint inTilePosX, uint inTilePosY, SCGameEntity inEntity, int inState = 0, bool inIsFlipped = false)
        {
            // A null element is ignored. The z-order is tileX + tileY, so every tile on one
            // diagonal shares a value: (3,1) and (2,2) both get 4, and tiles with a larger sum get
            // a larger z-order.
            if(inElement != null)
            {
                CRect frame = GetCellFrame(inTileMap, inLayerName, inTilePosX, inTilePosY, inEntity, inState, inIsFlipped);
                inElement.SetFrame(frame, false);
                inElement.SetZOrder((int)(inTilePosX + inTilePosY));
            }
        }
        /// <summary>
        /// Sets the texture for element.
        /// </summary>
        /// <param name="inElement">In element.</param>
        /// <param name="inEntity">In entity.</param>
        /// <param name="inState">In state.</param>
        public void SetTextureForElement(CRenderElement inElement, SCGameEntity inEntity, bool isRotated = false, int inState = 0)
        {
            // Builds the texture path from the entity's image name for inState, dropping
            // everything up to and including the first '/'. 'a/b.png' becomes 'b.png' and
            // 'a/b/c.png' becomes 'b/c.png'. A name without '/' gives IndexOf -1, so the whole
            // name is kept.
            string imageName = inEntity.GetImageName(inState);
            int nameOffset = imageName.IndexOf("/");
            string strippedImageName = imageName.Substring(nameOffset+1, imageName.Length - (nameOffset+1));
            
            // The folder comes from the entity manager and depends only on the entity's type and
            // subtype, not on inState.
            string imagePath = SCGameEntityManager.Instance.GetImagePath(inEntity.GetEntityType(), (int)inEntity.GetEntitySubType());
            List<string> graphics = new List<string>();
            graphics.Add(imagePath + "/" + strippedImageName);
            inElement.SetGraphics(graphics);
            
            int posX = 0;
            int posY = 0;
            CSize entitySize = inEntity.GetImageSize(inState);

            // The texture rect always starts at (0,0) and spans the full image size for inState.
            inElement.SetTex(CGeometry.CRectMake(posX, posY, entitySize.width, entitySize.height));
            // Horizontal flipping is carried by the sign of the x scale. Taking absolute values
            // first means repeated calls set the flip state instead of toggling it, and the
            // existing scale magnitude is kept.
            CPoint tempPoint = inElement.GetScaleValue();
            if(isRotated)
            {
                inElement.SetScaleValue(CGeometry.CPointMake(-Mathf.Abs(tempPoint.x), Mathf.Abs(tempPoint.y)));
            }
            else
            {
                inElement.SetScaleValue(CGeometry.CPointMake(Mathf.Abs(tempPoint.x), Mathf.Abs(tempPoint.y)));
            }
        }

        public void SetTextureForElementWithImage(CRenderElement inElement, string inImagePath, CSize inSize, bool isRotated = false)
        {
            // Same texture and flip handling as SetTextureForElement, but the caller's path is
            // used as given and the caller's size sets the texture rect.
            List<string> graphics = new List<string>();
            graphics.Add(inImagePath);
            inElement.SetGraphics(graphics);
            
            int posX = 0;
            int posY = 0;
            
            inElement.SetTex(CGeometry.CRectMake(posX, posY, inSize.width, inSize.height));
            CPoint tempPoint = inElement.GetScaleValue();
            if(isRotated)
            {
                inElement.SetScaleValue(CGeometry.CPointMake(-Mathf.Abs(tempPoint.x), Mathf.Abs(tempPoint.y)));
            }
            else
            {
                inElement.SetScaleValue(CGeometry.CPointMake(Mathf.Abs(tempPoint.x), Mathf.Abs(tempPoint.y)));
            }
        }

#region Get the snapshot of an entity

        /// <summary>
        /// Coroutine that renders one entity into a Texture2D. It builds a temporary render
        /// element, fits it inside inElement, poses animations, waits, moves extra child objects to
        /// the RenderTexture layer, captures, restores layers, releases the temporary element and
        /// passes the texture to callBk. The callback is the only way the result leaves the
        /// coroutine.
        /// </summary>
        public IEnumerator GetTextureForGameObject(System.Action<Texture2D> callBk, CRenderElement inElement, SCGameEntity inEntity, string inFileName, bool isUnlocked = false, bool inShouldAddBg = false)
        {
            CRenderElement itemElement = null;
            var tileMap = mTilemapScene.GetTileMapInfo();
            SCGameEntityTypes entityType = inEntity.GetEntityType();
            uint entitySubType = inEntity.GetEntitySubType();
            // Walls, pillars, wall decor, floors and crops each get a dedicated generator that
            // fills itemElement through its ref parameter. The branches are tested in order and
            // the first match wins.
            if(entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall))
            {
                
                // Restaurant and kitchen special walls share one generator; garden special walls
                // have their own in the next branch.
                GenerateSpecialWallForElement(ref itemElement, inEntity);
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall)
            {
                GenerateSpecialGardenWallForElement(ref itemElement, inEntity);
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall))
            {
                
                GenerateWallForElement(ref itemElement, inEntity);
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypePillar || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar))
            {
                
                // Only the pillar and wall-decor generators receive inShouldAddBg; the other
                // branches ignore it.
                GeneratePillarForElement(ref itemElement, inEntity, inShouldAddBg);
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle || 
                entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle || 
                entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull))
            {
                
                GenerateWallDecorForElement(ref itemElement, inEntity, inShouldAddBg);
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle || 
                entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull))
            {
                
                GenerateGardenWallDecorForElement(ref itemElement, inEntity, inShouldAddBg);
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor))
            {
                
                GenerateFloorForElement(ref itemElement, inEntity);
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor))
            {
                
                GenerateSpecialFloorForElement(ref itemElement, inEntity);
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf || entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropMedium || entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree || entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig))
            {
                // Crops of all four sizes are drawn by the seed generator.
                GenerateSeedForElement(ref itemElement, inEntity);
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
            {
                // Recipes are drawn on a cloned, transparent element sized to inElement's frame,
                // showing the dish in its completed cook state.
                itemElement = SCUnityAnimationController.Instance().GetClonedRenderElement();
                itemElement.SetName("ItemElement");
                itemElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                itemElement.SetFrame(inElement.GetFrame(), false);
                FillRecipeForElement(itemElement, (int)inEntity.GetEntityID(), SCCookStates.eSCCookStateComplete, true);
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeActor && (entitySubType == (uint)SCActorSubTypes.eSCActorTypeFemaleChef || entitySubType == (uint)SCActorSubTypes.eSCActorTypeMaleChef || entitySubType == (uint)SCActorSubTypes.eSCActorTypeMaleLineCook))
            {
                // Chef and line-cook actors use their image at index 1, loaded from the chefs
                // folder under the default image path, with a frame at the origin sized to that
                // image.
                string imagePath = inEntity.GetImageName(1);
                imagePath = SCDefaults.kSCImagePath + "/chefs/" + imagePath;
                CSize imageSize = inEntity.GetImageSize(1);

                itemElement = SCUnityAnimationController.Instance().GetClonedRenderElement();
                itemElement.SetName("ItemElement");
                itemElement.SetFrame(CGeometry.CRectMake(0,0, imageSize.width, imageSize.height), false);
                itemElement.SetGraphics(SCUtilities.GetStringArray(imagePath));
            }
            else
            {
                // Every other entity is framed as if at tile (0,0) of the Objects layer with state
                // 4. It is then textured, made transparent, tagged as the item element and given
                // its initial state.
                CRect temp = GetCellFrame(tileMap, "Objects", 0, 0, inEntity, 4);
                
                itemElement = GetElementForEntity((SCTiledGameEntity)inEntity, inElement.SortingLayer, false);
                
                UpdateElementDetailsForEntity(itemElement, inEntity);

                itemElement.SetFrame(temp, false);
                SetTextureForElement(itemElement, inEntity);
                itemElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                itemElement.SetTag(SC_OBJECT_ITEM_ELE_TAG);

                LoadInitialStateForElement(inEntity, itemElement);
                if(entityType == SCGameEntityTypes.eSCGameEntityTypeStore && entitySubType== (uint)SCStoreSubTypes.eSCStoreTypeChef)
                {
                    // For chef stores, the cast to SCUtilityItem and the 'de_state' key must both
                    // be valid, since the cast throws and the dictionary indexer throws when the
                    // key is missing.
                    List<int> currIndex = ((SCUtilityItem)inEntity).GetOutputPlaces()["de_state"];
                    for(int index=0; index<currIndex.Count; index++)
                    {
                        CRenderElement currElement = itemElement.ChildWithTag(currIndex[index]);
                        if(null != currElement)
                        {
                            List<string> currGraphics = currElement.GetGraphics();
                            if(currGraphics.Count > 0)
                            {
                                string graphicGraphic = currGraphics[0];
                                // A first graphic whose name ends in '_d' just before its
                                // extension loses that suffix. For 'oven_d.png' the last '_' is at
                                // 4 and the last '.' is at 6, so the symbol is '_d' and the name
                                // becomes 'oven.png'. Other suffixes, or no '_' before the '.',
                                // leave the name unchanged.
                                int extIdx = graphicGraphic.LastIndexOf(".");
                                int undIdx = graphicGraphic.LastIndexOf("_");
                                string stateSym = (undIdx >= 0 && extIdx > undIdx) ? graphicGraphic.Substring(undIdx, extIdx - undIdx) : "";

                                if(extIdx >=0 && stateSym == "_d")
                                {
                                    string currValue = graphicGraphic.Substring(0, undIdx);
                                    string currExt = graphicGraphic.Substring(extIdx, graphicGraphic.Length - extIdx);
                                    graphicGraphic = currValue + currExt;
                                }

                                // The graphics list is then replaced by that single name, dropping
                                // any further entries, and the child is made visible.
                                currGraphics.Clear();

                                currGraphics.Add(graphicGraphic);
                                currElement.SetGraphics(currGraphics);
                                currElement.SetIsVisible(true);
                            }
                        }
                    }

                }
            }
            
            Neuron.CRect itemRect = itemElement.GetFrame();
            Neuron.CRect eleRec = inElement.GetFrame();
            // The item is centred in inElement using its unscaled size and then given a uniform
            // scale from the smaller axis ratio whenever that ratio is below 1. For a 200x50 item
            // in a 100x100 slot the ratios are 0.5 and 2, so both become 0.5.
            itemRect.origin = new CPoint((eleRec.size.width - itemRect.size.width)/2, (eleRec.size.height - itemRect.size.height)/2);
            
            CPoint scaleVal;
            
            scaleVal.x = eleRec.size.width / itemRect.size.width;
            scaleVal.y = eleRec.size.height / itemRect.size.height;
            
            if (scaleVal.x < 1 && scaleVal.x <= scaleVal.y) {
                scaleVal.y = scaleVal.x;
            }
            else if(scaleVal.y < 1 && scaleVal.y <= scaleVal.x){
                scaleVal.x = scaleVal.y;
            }
            else {
                // When the item fits on both axes it keeps scale 1 and is bottom-aligned instead:
                // a 50x80 item in a 100x100 slot gets origin (25,20).
                scaleVal.x = scaleVal.y = 1.0f;
                itemRect.origin = new CPoint((eleRec.size.width - itemRect.size.width)/2, eleRec.size.height - itemRect.size.height);
            }



            // Per-type overrides replace the fitted scale or nudge the origin. Floors get scale
            // 0.5 and y +32, and other actors get scale 1.2 and y -20. Floor decor gets y -20 at
            // its fitted scale, and the hedge maze terrain gets x +20 and y -10.
            if(entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor
                || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor))
            {
                scaleVal.x = scaleVal.y = 0.5f;
                itemRect.origin.y += 32;
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeActor && (entitySubType != (uint)SCActorSubTypes.eSCActorTypeFemaleChef && entitySubType != (uint)SCActorSubTypes.eSCActorTypeMaleChef && entitySubType != (uint)SCActorSubTypes.eSCActorTypeMaleLineCook))
            {
                scaleVal.x = scaleVal.y = 1.2f;
                itemRect.origin.y -= 20;
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloorDecor)
            {
                itemRect.origin.y -= 20;
            }
            else if(entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain && inEntity.GetEntityID() == (uint)SCObjects.OBJ_ID_HEDGE_MAZE)
            {
                itemRect.origin.x += 20;
                itemRect.origin.y -= 10;
            }

            itemElement.SetFrame(itemRect, false);
            itemElement.SetScaleValue(scaleVal);
            
            // The item becomes a child of inElement, whose own colour is cleared while the
            // snapshot is prepared and set back to white after capture.
            inElement.AddChild(itemElement, false);
            inElement.SetAnchorPoint(new CPoint(0,0));
            inElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
            
            // An item with no sub-elements but with graphics is set to white; items built from
            // sub-elements keep the colours their set-up gave them.
            if(itemElement.GetSubElements().Count == 0 && itemElement.Graphics.Count > 0)
            {
                itemElement.SetColor(SCDefaults.SC_WHITE_COLOR);
            }

            // The capture rect is a unit rect at the origin, passed unchanged to
            // GetTextureForRenderElement.
            CRect camRect = CGeometry.CRectMake(0,0, 1, 1);

            List<CRenderElement> subelements = itemElement.GetSubElements();
            // Sub-elements that have children of their own are posed before capture. Segmented
            // animations advance one frame. An Animator found on the element or its container is
            // set to always animate, stepped by 0.1 s, and its first current clip on layer 0 is
            // sampled at 0.1 s.
            for (int i = 0; i < subelements.Count; ++i)
            {
                CRenderElement subElem = subelements[i];
                if(subElem.GetSubElements().Count > 0)
                {
                    var animations = subElem.Animations();
                    for (int j = 0; j < animations.Count; j++)
                    {
                        var segAnimation = animations[j] as Neuron.CSegmentedAnimation;
                        if (segAnimation != null)
                            segAnimation.UpdateToNextFrame();
                    }

                    var animator = subElem.GetComponent<Animator>();
                    if (animator == null && subElem.m_Container != null)
                        animator = subElem.m_Container.GetComponent<Animator>();

                    if (animator != null)
                    {
                        animator.updateMode = AnimatorUpdateMode.Normal;
                        animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                        animator.Update(0.1f);
                        var clipInfos = animator.GetCurrentAnimatorClipInfo(0);
                        if (clipInfos.Length > 0)
                            clipInfos[0].clip.SampleAnimation(subElem.gameObject, 0.1f);
                    }
                }
            }
            
// Yields 0.2 s before the layer set-up and capture; the else branch below waits another 0.2 s when
// there are no extra child objects, making 0.4 s in that case.
yield return new WaitForSeconds(0.2f);

            // With more than one child under the item's parent object, child 0 and, if present,
            // child 2 move to the RenderTexture layer together with their first child. That
            // grandchild is placed at half the item frame height, the parent is scaled by the
            // fitted scale, and child 2's grandchild also sits at z -0.75.
            if (itemElement.mParGameObject != null && itemElement.mParGameObject.transform.childCount > 1)
            {
                int dummyLayer = LayerMask.NameToLayer("RenderTexture");
                GameObject dummyParent1 = itemElement.mParGameObject.transform.GetChild(0).gameObject;
                Transform child1 = dummyParent1.transform.GetChild(0);
                float childX = 0;
                float childY = itemElement.GetFrame().size.height/2;
                child1.localPosition = new UnityEngine.Vector3(childX, childY, 0);;
                dummyParent1.transform.localScale = new Vector3(scaleVal.x, scaleVal.y, 1);
                dummyParent1.layer = dummyLayer;
                dummyParent1.transform.GetChild(0).gameObject.layer = dummyLayer;
                dummyParent1 = null;

                if (itemElement.mParGameObject != null && itemElement.mParGameObject.transform.childCount > 2)
                {
                    dummyParent1 = itemElement.mParGameObject.transform.GetChild(2).gameObject;
                }

                if (dummyParent1 != null)
                {
                    Transform child3 = dummyParent1.transform.GetChild(0);
                    float child3X = 0;
                    float child3Y = itemElement.GetFrame().size.height/2;

                    child3.localPosition = new UnityEngine.Vector3(child3X, child3Y, -0.75f);
                    dummyParent1.transform.localScale = new Vector3(scaleVal.x, scaleVal.y, 1);
                    dummyParent1.layer = dummyLayer;
                    dummyParent1.transform.GetChild(0).gameObject.layer = dummyLayer;
                }

                // Once the extra objects are set up, the item's own colour is cleared before
                // capture.
                itemElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
            }

            float finalScale = 1.0f;
            // Captures at scale 1; the last argument is the inverse of isUnlocked.
            Texture2D texObj = Neuron.CRenderElement.GetTextureForRenderElement(itemElement, camRect, inFileName, finalScale, !isUnlocked);

            // After capture inElement is made white again, and the children moved to the
            // RenderTexture layer return to Default, using the same child-count checks as before.
            inElement.SetAnchorPoint(new CPoint(0,0));
            inElement.SetColor(SCDefaults.SC_WHITE_COLOR);

            if (itemElement.mParGameObject != null && itemElement.mParGameObject.transform.childCount > 1)
            {
                int dummyLayer = LayerMask.NameToLayer("Default");
                GameObject dummyParent1 = itemElement.mParGameObject.transform.GetChild(0).gameObject;
                dummyParent1.layer = dummyLayer;
                dummyParent1.transform.GetChild(0).gameObject.layer = dummyLayer;
                dummyParent1 = null;

                if (itemElement.mParGameObject != null && itemElement.mParGameObject.transform.childCount > 2)
                {
                    dummyParent1 = itemElement.mParGameObject.transform.GetChild(2).gameObject;
                }

                if (dummyParent1 != null)
                {
                    dummyParent1.layer = dummyLayer;
                    dummyParent1.transform.GetChild(0).gameObject.layer = dummyLayer;
                }

            }
            // The temporary item element is released first, and only then is the texture handed to
            // callBk.
            itemElement.Release();
            callBk(texObj);
            yield return null;
        }
#endregion
        
    }
}
