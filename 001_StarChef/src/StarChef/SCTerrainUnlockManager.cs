using System.Collections.Generic;
using Neuron;

using Spine.Unity;
using UnityEngine;

namespace StarChef
{
    /// <summary>
    /// Reached through the static Instance. Construction reads the game scene's tile map, so a game
    /// scene must exist when the type is first used, and DeleteInstance puts the same object back
    /// into its constructed state instead of replacing it.
    /// </summary>
    public class SCTerrainUnlockManager
    {
        /// <summary>
        /// Created during static initialization of the class, so the constructor and its tile map
        /// lookup run when a static member is first touched.
        /// </summary>
        private static readonly SCTerrainUnlockManager instance = new SCTerrainUnlockManager();

        /// <summary>
        /// Unlocked group IDs. It is seeded with 0 on construction and reset, so group 0 counts as
        /// unlocked until a load replaces the list with the saved contents.
        /// </summary>
        protected List<int> mUnlockedTerrainGroup;
        /// <summary>
        /// Group IDs whose sale board had reached state two. UpdateConstructedTerrainToUnlock
        /// finishes them again on the next update and then empties the list; it is filled from a
        /// save and, only for the length of each save call, by CollectConstructedTerrainToUnlock.
        /// </summary>
        protected List<int> mConstructedTerrainGroupsBeforeUnlock;
        /// <summary>
        /// Object IDs of sale boards in state one. UpdateCallWhileConstruction times each of them
        /// every frame and drops an ID once its construction ends; while the list is non-empty the
        /// hammer sound loops.
        /// </summary>
        protected List<uint> mUnderConstructionTerrainObjectID;
        protected bool mIsFirstUpdate;

        /// <summary>
        /// For each group, the last progress threshold already acted on (15, 30, 50, 75 or 90), so
        /// each reveal step runs only once; the entry is removed when the group finishes.
        /// </summary>
        protected Dictionary<int, int> mGroupConstructionPercentage;

        /// <summary>
        /// Dirty flag. It is set by any change to unlock state and on every frame in which some
        /// construction is recorded, and cleared when a save writes the data.
        /// </summary>
        protected bool mIsDataUpdated;
        /// <summary>
        /// True from a save that wrote the data until UpdatedToServer receives that save's token;
        /// while true, IsDataUpdated reports true and partial saves keep writing.
        /// </summary>
        protected bool mIsSentToServer;
        /// <summary>
        /// Token given to the last save that wrote data; UpdatedToServer compares its argument
        /// against it.
        /// </summary>
        protected double mUpdateToken;

        /// <summary>
        /// Tile map of the game scene, taken at construction and again by DeleteInstance; every
        /// group lookup reads its "LevelUnlocking" layer.
        /// </summary>
        private CTileMap mTileMap;

        public SCTerrainUnlockManager()
        {
            this.mUnlockedTerrainGroup = new List<int>();
            // Group 0 starts unlocked, so IsTileCoordUnlocked and IsTerrainGroupUnlocked report
            // true for it from the start.
            this.mUnlockedTerrainGroup.Add(0);
            this.mUnderConstructionTerrainObjectID = new List<uint>();
            this.mConstructedTerrainGroupsBeforeUnlock = new List<int>();
            this.mIsFirstUpdate = true;
            
            this.mGroupConstructionPercentage = new Dictionary<int, int>();

            this.mIsDataUpdated = false;
            this.mIsSentToServer = false;
            // The user interface manager must already hold a game scene here, because static
            // initialization runs this constructor.
            this.mTileMap = SCUserInterfaceManager.Instance().GetGameScene().GetTileMapInfo();
        }

        /// <summary>
        /// Returns the shared instance to its constructed state for a new session: the looping
        /// construction sound stops, the unlocked list is reseeded with group 0, the other lists
        /// and the progress map are emptied, both save flags clear and the current scene's tile map
        /// is taken. The stored token is left unchanged.
        /// </summary>
        public void DeleteInstance()
        {
            if (SCAudioManager.SC_IS_SFX_PLAYING("cinder_block_sledge_hammer_impact_05_48k"))
            {
                SCAudioManager.SC_STOP_SFX_REPEAT("cinder_block_sledge_hammer_impact_05_48k");
            }
            this.mUnlockedTerrainGroup.Clear();
            this.mUnlockedTerrainGroup.Add(0);
            this.mUnderConstructionTerrainObjectID.Clear();
            this.mConstructedTerrainGroupsBeforeUnlock.Clear();
            this.mIsFirstUpdate = true;
            
            this.mGroupConstructionPercentage.Clear();

            this.mIsDataUpdated = false;
            this.mIsSentToServer = false;
            this.mTileMap = SCUserInterfaceManager.Instance().GetGameScene().GetTileMapInfo();
        }

        /// <summary>
        /// Stops the looping construction sound if it is still playing when this object is
        /// finalized.
        /// </summary>
        ~SCTerrainUnlockManager()
        {
            if (SCAudioManager.SC_IS_SFX_PLAYING("cinder_block_sledge_hammer_impact_05_48k"))
            {
                SCAudioManager.SC_STOP_SFX_REPEAT("cinder_block_sledge_hammer_impact_05_48k");
            }
        }

        public static SCTerrainUnlockManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Hands out the live list, not a copy, so callers that change it change unlock state
        /// without setting the dirty flag.
        /// </summary>
        public List<int> GetUnlockedTerrainGroup()
        {
            return this.mUnlockedTerrainGroup;
        }

        /// <summary>
        /// True when there is unsaved unlock data or when a written save has not yet been
        /// acknowledged through UpdatedToServer.
        /// </summary>
        public bool IsDataUpdated()
        {
            return (this.mIsDataUpdated || this.mIsSentToServer);
        }

        // Public Methods
        public void CheckIsLockedArea(CPoint inTouchPoint)
        {
            // Turns the touch into a tile on the "LevelUnlocking" layer and picks one response,
            // checked in this order: star requirement, level requirement, catering order count for
            // the snack street, sale board state for a locked group, catering tap for an unlocked
            // catering group. A touch on a tile without a tileset on that layer does nothing.
            SCTileMapScene lTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
            CPoint lTransformedTouchPoint = lTileMapScene.renderElement.GetTransformedPoint(inTouchPoint);  // Transformed to sub pixel details
            CPoint lTileCoord = this.mTileMap.TileCoordForPosition(lTransformedTouchPoint);    // Tile Coordinates At Touch Point 
            CTileSet lTileset = this.mTileMap.GetTileSetForTileCoord(lTileCoord, "LevelUnlocking"); // Tileset For The Given Tile Coord
            int tileGIDTest = mTileMap.GetTileIndexForTileCoord(lTileCoord, "LevelUnlocking");  // Tile GID For That Tile Coord
            if (lTileset != null)
            {
                // Extract Properties nd act accordingly
                Dictionary<string, string> tileProperties = lTileset.GetTileProperties(tileGIDTest);
                string propValue = string.Empty;
                // When the key is absent, TryGetValue sets propValue to null, which passes the
                // empty-string test below; Convert.ToInt32 of a null string returns 0, so such a
                // tile goes through the checks as group 0.
                tileProperties.TryGetValue("terrainGroupID", out propValue);
                if (propValue != string.Empty)
                {
                    int lTerrainGroupID = System.Convert.ToInt32(propValue);
                    // The plot config supplies two requirements per group: a level number and a
                    // star value, where a star value of 0 means the level rule applies instead.
                    int lUnlockedByLevelNumber = SCTerrainPlotConfigManager.Instance().GetUnlockLevelNumberForTerrainPlot(lTerrainGroupID);
                    int lCurrentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    int lUnlockedByStarValue = SCTerrainPlotConfigManager.Instance().GetUnlockStarValueForTerrainPlot(lTerrainGroupID);
                    int lCurrentStarValue = (int)SCUserDetailsManager.Instance.GetStarRating();

                    // Example: a star requirement of 40 with 35 stars shows the star dialog (mode
                    // 1) for 40 whatever the level. With a star requirement of 0, a level
                    // requirement of 12 and level 9, the next branch shows the level dialog (mode
                    // 0) for 12. A met requirement falls through to the later checks.
                    if (lUnlockedByStarValue != 0 && lCurrentStarValue < lUnlockedByStarValue)
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowTerrainLockedDialog(lUnlockedByStarValue, lTileCoord, 1);
                    }
                    else if (lUnlockedByStarValue == 0 && lCurrentLevel < lUnlockedByLevelNumber)
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowTerrainLockedDialog(lUnlockedByLevelNumber, lTileCoord, 0);
                    }
                    else if(lTerrainGroupID==(int)SCTerrainGroups.eSCTerrainGroupSnackStreet && SCUserDetailsManager.Instance.GetCompletedCateringOrderCount()<SCGameVariablesConfigManager.Instance().GetCateringCountToUnlockExtendedArea())
                    {
                        // The snack street additionally needs a configured number of completed
                        // catering orders; its dialog still receives the level number and mode 0.
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowTerrainLockedDialog(lUnlockedByLevelNumber, lTileCoord, 0);
                    }
                    else if (!IsTerrainGroupUnlocked(lTerrainGroupID))
                    {
                        //Check the status and act accordingly
                        List<SCGameObject> lTerrainObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                            (uint)SCTerrainSubTypes.eSCTerrainTypeSaleBoard);

                        // Only the first sale board whose stored group matches is acted on, so a
                        // group with several boards answers through the first one returned.
                        int lObjectCount = lTerrainObjects.Count;
                        for (int i = 0; i < lObjectCount; i++)
                        {
                            SCGameObject lTerrainObject = lTerrainObjects[i];

                            uint lObjId = lTerrainObject.GetObjectID();
                            if (lTerrainObject.GetTerrainGroupID() == lTerrainGroupID)
                            {
                                // States are tested in order; a board in state three or later
                                // matches no branch, but the loop still stops at it, so later
                                // boards of the group are not consulted.
                                if (lTerrainObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateZero)
                                {
                                    this.ShowConstructNowDialog(lObjId);
                                }
                                else if (lTerrainObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateOne)
                                {
                                    this.ShowUnderConstructionDialog(lObjId);
                                }
                                else if (lTerrainObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateTwo)
                                {
                                    this.InaugurateConstructedRegion(lObjId);
                                }
                                break;
                            }
                        }
                    }
                    else if(IsTerrainGroupUnlocked(lTerrainGroupID))
                    {
                        // Unlocked groups react to taps only for the three catering plots; any
                        // other unlocked group ignores the touch.
                        if(lTerrainGroupID==(int)SCTerrainGroups.eSCTerrainGroupJazzBar || lTerrainGroupID==(int)SCTerrainGroups.eSCTerrainGroupBarParty
                            || lTerrainGroupID==(int)SCTerrainGroups.eSCTerrainGroupSnackStreet)
                        {
                            SCUserInterfaceManager.Instance().CateringPlotTapped(lTerrainGroupID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same touch-to-tile lookup as CheckIsLockedArea, returning only the group ID, or 0 when
        /// no tileset covers the tile or the tile has no "terrainGroupID" property.
        /// </summary>
        public int GetTerrainGroupIDForTouchPoint(CPoint inTouchPoint)
        {
            int lTerrainGroupId = 0;
            SCTileMapScene lTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
            CPoint lTransformedTouchPoint = lTileMapScene.renderElement.GetTransformedPoint(inTouchPoint);  // Transformed to sub pixel details
            CPoint lTileCoord = this.mTileMap.TileCoordForPosition(lTransformedTouchPoint);    // Tile Coordinates At Touch Point 
            CTileSet lTileset = this.mTileMap.GetTileSetForTileCoord(lTileCoord, "LevelUnlocking"); // Tileset For The Given Tile Coord
            int tileGIDTest = mTileMap.GetTileIndexForTileCoord(lTileCoord, "LevelUnlocking");  // Tile GID For That Tile Coord
            if (lTileset != null)
            {
                //Extract Properties nd act accordingly
                Dictionary<string, string> tileProperties = lTileset.GetTileProperties(tileGIDTest);
                if (tileProperties.ContainsKey("terrainGroupID"))
                {
                    lTerrainGroupId = System.Convert.ToInt32(tileProperties["terrainGroupID"]);
                }
            }
            return lTerrainGroupId;
        }

        public CPoint GetTileCoordForTerrainGroupID(int inTerrainGroupID)
        {
            // Returns the centre tile of the plot's configured area using integer division.
            // Example: origin (10, 20) and size (6, 4) give ((10 + 16) / 2, (20 + 24) / 2) = (13,
            // 22); an odd sum such as 10 + 15 truncates 25 / 2 to 12.
            CPoint lTileCoord = CGeometry.CPointZero;
            CRect lTerrainPlotRect = SCTerrainPlotConfigManager.Instance().GetTerrainAreaForTerrainPlot(inTerrainGroupID);
            lTileCoord.x = ((int)(lTerrainPlotRect.origin.x + (lTerrainPlotRect.origin.x + lTerrainPlotRect.size.width))) /2 ;
            lTileCoord.y= ((int)(lTerrainPlotRect.origin.y + (lTerrainPlotRect.origin.y + lTerrainPlotRect.size.height))) / 2;
            return lTileCoord;
        }

        public void GetTileCoordMinAndMaxForTerrainGroupID(int inTerrainGroupID, out CPoint outMinCoord, out CPoint outMaxPoint)
        {
            // Min is the area's origin and max is origin plus size, so max lies one past the last
            // tile on each axis; the ribbon coordinate lists loop up to but not including max.
            CRect lTerrainPlotRect = SCTerrainPlotConfigManager.Instance().GetTerrainAreaForTerrainPlot(inTerrainGroupID);
            outMinCoord=CGeometry.CPointMake(lTerrainPlotRect.origin.x,lTerrainPlotRect.origin.y);
            outMaxPoint=CGeometry.CPointMake(lTerrainPlotRect.origin.x+lTerrainPlotRect.size.width,lTerrainPlotRect.origin.y+lTerrainPlotRect.size.height);
        }

        public void ShowForSaleBannerForPlotID(int inPlotID)
        {
            // A sale board is placed at most once per plot: if any sale board already stores this
            // group ID, the call does nothing, so repeated calls do not stack boards.
            if (!CheckIsShowingTerrainPlot(inPlotID))
            {
                // Before the board appears, the restaurant separator for the group is removed, the
                // plot is shown and its covering ground objects and patch decoratives are
                // terminated.
                SCGameObjectManager.Instance.RemoveRestaurantSeperatorForGroupID(inPlotID);
                SCGameObjectManager.Instance.ShowTerrainPlotWithGroupID(inPlotID);
                
                this.RemoveAllGardenDecorative(inPlotID);
                CPoint lPlotCoordinate = this.GetTileCoordForTerrainGroupID(inPlotID);
                // The first sale board entity in the list is used; when none is defined, no board
                // is placed but the clearing above has already happened.
                List<SCGameEntity> lTerrainEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                    (int)SCTerrainSubTypes.eSCTerrainTypeSaleBoard);
                if (lTerrainEntities.Count > 0)
                {
                    // The board stands on the plot's centre tile in state zero, so a tap on the
                    // plot offers construction through CheckIsLockedArea.
                    SCGameObject lTerrainObject = SCGameObjectManager.Instance.GetNewTiledGameObject(lPlotCoordinate,
                    SCGameEntityTypes.eSCGameEntityTypeTerrain, lTerrainEntities[0].GetEntityID(), 0,
                    SCGameObjectStates.eSCGameObjectStateZero, false);

                    if (lTerrainObject != null)
                    {
                        lTerrainObject.SetTerrainGroupID(inPlotID);
                        lTerrainObject.SetIsPurchased();
                        // The for-sale animation lives in a build child; the board's own graphic
                        // is cleared and tinted with the clear colour so only that child shows,
                        // and Release then drops this method's reference to the new object.
                        this.CreateAnimationElement(lTerrainObject);
                        this.AddBeforeConstructionAnimation(lTerrainObject);
                        lTerrainObject.GetRenderElementRef().ClearGraphics();
                        lTerrainObject.GetRenderElementRef().SetColor(SCDefaults.SC_CLEAR_COLOR);
                        lTerrainObject.Release();
                    }
                }
            }
        }

        public void ShowConstructNowDialog(uint inObjectID)
        {
            SCUserInterfaceManager.Instance().ShowTerrainConstructionDialog(inObjectID);
        }

        public void ShowUnderConstructionDialog(uint inObjectID)
        {
            SCUserInterfaceManager.Instance().ShowTerrainUnderConstructionDialog(inObjectID);
        }

        /// <summary>
        /// Moves a built plot from state two to state three and starts its opening sequence: the
        /// group is added to the unlocked list, the ribbon-cutting end animation and a ribbon blast
        /// play on the board, and the plot edge balloons switch to their flying animation. The ID
        /// must resolve to an object, since it is used directly.
        /// </summary>
        public void InaugurateConstructedRegion(uint inObjectID)
        {
            SCGameObject lTerrainObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
            // In state three no branch of CheckIsLockedArea matches any more, so further taps on
            // the board do nothing.
            lTerrainObject.SetObjectState(SCGameObjectStates.eSCGameObjectStateThree);
            lTerrainObject.GetRenderElementRef().SetColor(SCDefaults.SC_CLEAR_COLOR);

            //Add Inauguration Animations
            CPoint lTileCoord = lTerrainObject.GetTilePosition();
            // The unlocked group is read from the tile layer at the board's position, while the
            // balloon step below uses the group stored on the board.
            int lGroupID = this.GetTerrainGroupID(lTileCoord);
            this.AddUnlockedTerrainGroupID((uint)lGroupID);

            this.AddRibbonCuttingEndAnimation(lTerrainObject);
            this.AddRibbonBlastAnimationToObject(lTerrainObject);

            this.AddBalloonFlyAnimationToPlotEdges(lTerrainObject.GetTerrainGroupID());

            // A collectible tied to terrain unveiling is granted when the config returns a
            // non-zero ID: its dialog is shown and the task's count rises by 1.
            uint lCollectibleID = SCCollectiblesConfigManager.Instance().CanShowCollectible(SCCollectibleTasks.eSCCollectibleTerrainUnveiling);
            if (lCollectibleID > 0)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCollectibleCollectedDialog(lCollectibleID, 0, false, false, 3);
                SCCollectiblesConfigManager.Instance().UpdateCollectibleCount(SCCollectibleTasks.eSCCollectibleTerrainUnveiling, 1);
            }
        }

        /// <summary>
        /// Final cleanup once a plot is open: flat fences, plot edges and decorative fences on the
        /// group's tiles are terminated, then the sale board itself. An unknown object ID does
        /// nothing.
        /// </summary>
        public void OpenConstructedTerrainForUse(uint inObjectID)
        {
            SCGameObject lTerrainObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
            if (lTerrainObject != null)
            {
                CPoint lTileCoord = lTerrainObject.GetTilePosition();
                int lGroupID = this.GetTerrainGroupID(lTileCoord);
                RemoveFenceForGroupID(lGroupID);
                SCGameObjectManager.Instance.TerminateGameObject(lTerrainObject);
            }
        }
        
        // Animations For Terrain Construction    
        public void CompletedRibbonCuttingAnimation(uint inObjectID)
        {
            // Next step after the ribbon is cut: the board's build child is rebuilt and given the
            // non-looping balloon fly animation, which carries the scene's
            // CompletedBaloonAnimation handler for its end, and the group's ribbon pieces are
            // removed. Unknown IDs are ignored.
            SCGameObject lTerrainObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
            if (lTerrainObject != null)
            {
                CPoint lTileCoord = lTerrainObject.GetTilePosition();
                int lGroupID = this.GetTerrainGroupID(lTileCoord);

                // Removing and then recreating gives a fresh build child, so the balloon fly
                // animation loads into an element that holds no earlier animation.
                RemoveAnimationElement(lTerrainObject);
                CreateAnimationElement(lTerrainObject);
                AddAfterConstructionEndAnimation(lTerrainObject);

                //Remove Ribbon From Terrain
                this.RemoveRibbonForTerrrainWithGroupID(lGroupID);
            }
        }
        
        public void CompletedBaloonAnimation(uint inObjectID)
        {
            // Last visual stage: all children of the board and of the group's plot edges are
            // cleared, the board plays the fence fade with the scene's
            // CompletedTerrainConstruction as its end handler, the group's fences fade, and the
            // restaurant separator for the group is added back.
            SCGameObject lTerrainObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
            if (lTerrainObject != null)
            {
                CPoint lTileCoord = lTerrainObject.GetTilePosition();
                int lGroupID = this.GetTerrainGroupID(lTileCoord);

                this.RemoveSubElementOfObject(lTerrainObject);
                this.RemoveSubElementOfTerrainEdgeElements(lGroupID);
                this.AddFadeAnimation(lTerrainObject);
                this.ShowFenceFadeAnimationForGroupID(lGroupID);
                
                SCUserInterfaceManager.Instance().GetGameScene().AddRestaurantSeperatorForTerrainID(lGroupID);
            }
        }

        /// <summary>
        /// Removes every child of the object's render element, including the build child made by
        /// CreateAnimationElement and the ribbon blast child.
        /// </summary>
        private void RemoveSubElementOfObject(SCGameObject inGameObject)
        {
            CRenderElement lRenderElement = inGameObject.GetRenderElementRef();
            lRenderElement.RemoveAllChilds(false);
        }

        // Terrain Group ID For Tile Coord
        public int GetTerrainGroupID(CPoint inTileCoord)
        {
            // Central lookup used by almost every method here: the group is the integer
            // "terrainGroupID" property of the tile at this coordinate on the "LevelUnlocking"
            // layer, or 0 when no tileset covers that tile. Wherever it is called, objects belong
            // to a group by where they stand, not by the group ID they store.
            int lTerrainGroupId = 0;
            CTileSet lTileset = this.mTileMap.GetTileSetForTileCoord(inTileCoord, "LevelUnlocking"); // Tileset For The Given Tile Coord
            int tileGIDTest = mTileMap.GetTileIndexForTileCoord(inTileCoord, "LevelUnlocking");  // Tile GID For That Tile Coord
            if (lTileset != null)
            {
                //Extract Properties nd act accordingly
                Dictionary<string, string> tileProperties = lTileset.GetTileProperties(tileGIDTest);
                string propValue = string.Empty;
                // A missing key leaves propValue null, which passes the test below;
                // Convert.ToInt32 turns a null string into 0, the same as the default.
                tileProperties.TryGetValue("terrainGroupID", out propValue);
                if (propValue != string.Empty)
                {
                    lTerrainGroupId = System.Convert.ToInt32(propValue);
                }
            }
            return lTerrainGroupId;
        }

        /// <summary>
        /// True whenever a tileset covers the tile on the "LevelUnlocking" layer, even when that
        /// tile carries no group property.
        /// </summary>
        public bool IsInTerrainGroup(CPoint inTileCoord)
        {
            bool lIsInGroup = false;
            CTileSet lTileset = this.mTileMap.GetTileSetForTileCoord(inTileCoord, "LevelUnlocking"); // Tileset For The Given Tile Coord
            if (lTileset != null)
            {
                lIsInGroup = true;
            }
            return lIsInGroup;
        }

        public bool IsTileCoordUnlocked(CPoint inTileCoord)
        {
            // Three cases: a tile off the layer is unlocked; a tile on the layer without a group
            // property is locked; otherwise the tile is unlocked only when its group is in the
            // unlocked list. Example: a tile of group 3 while the list holds {0, 5} gives false.
            bool lIsUnlocked = true;
            Dictionary<string, string> lTileProperties = null;
            bool lIsInGroup = this.mTileMap.GetTilePropertiesForTileCoord(inTileCoord, "LevelUnlocking", ref lTileProperties);
            if (lIsInGroup)
            {
                lIsUnlocked = false;
                // A tile on the layer with no "terrainGroupID" entry stays locked here, whereas
                // GetTerrainGroupID would report 0 for it, a group that starts unlocked.
                if (lTileProperties.ContainsKey("terrainGroupID"))
                {
                    int lTerrainGroupId = System.Convert.ToInt32(lTileProperties["terrainGroupID"]);
                    lIsUnlocked = this.mUnlockedTerrainGroup.Contains(lTerrainGroupId);
                }
            }
            return lIsUnlocked;
        }
        
        /// <summary>
        /// The group is added only once, but the object manager is notified and the dirty flag set
        /// on every call, including repeats and the groups loaded from "unlkd_trrs".
        /// </summary>
        public void AddUnlockedTerrainGroupID(uint inGroupID)
        {
            if (!this.mUnlockedTerrainGroup.Contains((int)inGroupID))
            {
                this.mUnlockedTerrainGroup.Add((int)inGroupID);
            }
            SCGameObjectManager.Instance.TerrainPlotWithGroupIDUnlockDidFinish((int)inGroupID);
            this.mIsDataUpdated = true;
        }

        /// <summary>
        /// Linear scan over the unlocked list; the loop does not stop at a match, so it always
        /// walks the whole list.
        /// </summary>
        public bool IsTerrainGroupUnlocked(int inTerrainGroupID)
        {
            bool lTerrainUnlocked = false;
            for (int i = 0; i < this.mUnlockedTerrainGroup.Count; i++)
            {
                int lGroupId = this.mUnlockedTerrainGroup[i];
                if (lGroupId == inTerrainGroupID)
                {
                    lTerrainUnlocked = true;
                }
            }
            return lTerrainUnlocked;
        }

        /// <summary>
        /// Starts timed construction for a sale board: the ID is recorded without a duplicate
        /// check, the start time is stamped, the state becomes one and the board shows its entity's
        /// image at index 1 with the hammer animation in a fresh build child. The ID must resolve
        /// to an object.
        /// </summary>
        public void BeginTerrainUnlocking(uint inGameObjectID)
        {
            this.mUnderConstructionTerrainObjectID.Add(inGameObjectID);
            SCGameObject lTerrainObject = SCGameObjectManager.Instance.GetGameObjectFromId(inGameObjectID);

            // UpdateCallWhileConstruction measures progress from this stamp, and
            // ConstructTerrainInstantly shifts it back to finish early.
            lTerrainObject.SetObjectStateStartTime(SCGameTimeManager.Instance().GetCurrentTime());
            lTerrainObject.SetObjectState(SCGameObjectStates.eSCGameObjectStateOne);
            SCGameEntity lGameEntity = lTerrainObject.GetGameEntityRef();

            string lEntityImagePath = SCGameEntityManager.Instance.GetImagePath(lGameEntity.GetEntityType(), (int)lGameEntity.GetEntitySubType());
            // The path is the entity type's image folder and the entity's image name at index 1
            // joined by a slash; CheckObjectShowingConstructionAnimation rebuilds the same path
            // when it repairs a board.
            string lImagePath = lEntityImagePath + "/" + lGameEntity.GetImageName(1);

            lTerrainObject.GetRenderElementRef().SetGraphics(SCUtilities.GetStringArray(lImagePath));
            lTerrainObject.GetRenderElementRef().SetColor(SCDefaults.SC_CLEAR_COLOR);

            //Remove Before Construction Animation And Add Construction Animation
            this.RemoveAnimationElement(lTerrainObject);
            this.CreateAnimationElement(lTerrainObject);
            this.AddConstructionAnimation(lTerrainObject);

            CPoint lTileCoord = lTerrainObject.GetTilePosition();
            int lGroupID = this.GetTerrainGroupID(lTileCoord);

            // Raw ground objects of the group are removed and its fences placed with texture
            // variant 1; FinishTerrainUnlocking later switches them to variant 2.
            this.ApplyFenceToTerrainGroup(lGroupID);

            // A positive reduction in seconds for this plot is recorded with the user details;
            // zero or a negative value records nothing.
            int lRemaningTimeReducedInSeconds = SCTelraRaManager.Instance().GetReducedConstructionTimeForPlot(lGroupID);
            if (lRemaningTimeReducedInSeconds > 0)
            {
                SCUserDetailsManager.Instance.AddReducedPlotConstructionInfoForTerrainId(lGroupID, lRemaningTimeReducedInSeconds);
            }

            // The object manager is told the group's unlock started, and the dirty flag makes the
            // next save write the new under-construction ID.
            SCGameObjectManager.Instance.TerrainPlotWithGroupIDUnlockDidStart(lGroupID);
            this.mIsDataUpdated = true;
        }

        /// <summary>
        /// Moves a board to state two, either when its timer runs out or when a saved state-two
        /// group is replayed: the board graphic is cleared, the ribbon-cutting begin animation
        /// plays on the board, a fresh build child gets the looping balloon animation, the plot
        /// edges get balloons, ribbon pieces are laid over the plot and the fences switch to
        /// texture variant 2. The ID must resolve to an object.
        /// </summary>
        public void FinishTerrainUnlocking(uint inGameObjectID)
        {
            SCGameObject lTerrainObject = SCGameObjectManager.Instance.GetGameObjectFromId(inGameObjectID);
            lTerrainObject.SetObjectState(SCGameObjectStates.eSCGameObjectStateTwo);
            CPoint lTileCoord = lTerrainObject.GetTilePosition();
            int lGroupID = this.GetTerrainGroupID(lTileCoord);
            lTerrainObject.GetRenderElementRef().ClearGraphics();
            lTerrainObject.GetRenderElementRef().SetColor(SCDefaults.SC_CLEAR_COLOR);

            // The ribbon-cutting animation goes onto the board's own element while the build child
            // is absent; the build child is created again only afterwards, for the balloon
            // animation.
            this.RemoveAnimationElement(lTerrainObject);
            this.AddRibbonCuttingBeginAnimation(lTerrainObject);
            this.CreateAnimationElement(lTerrainObject);
            this.AddAfterConstructionBeginAnimation(lTerrainObject);
            this.AddBalloonAnimationToPlotEdges(lGroupID);

            // Laying the ribbon first removes the group's raw ground objects again, then places
            // tail pieces and a head piece over the plot area.
            this.AddRibbonToTerrrainWithGroupID(lGroupID);
            this.UpdateFenceForGroupID(lGroupID);
        }

        public bool HasStartedTerrainUnlocking()
        {
            bool lHasStarted = false;
            if (this.mUnderConstructionTerrainObjectID.Count > 0)
            {
                lHasStarted = true;
            }
            return lHasStarted;
        }

        /// <summary>
        /// Unlike BeginTerrainUnlocking, this only records the ID, skipping one already present,
        /// and changes no object state or visuals.
        /// </summary>
        public void AddUnderConstructionTerrainObjectID(uint inObjectID)
        {
            if (!this.mUnderConstructionTerrainObjectID.Contains(inObjectID))
            {
                this.mUnderConstructionTerrainObjectID.Add(inObjectID);
            }
        }

        /// <summary>
        /// Per-frame driver: prepares sale boards still lacking their for-sale animation, advances
        /// timed construction, then finishes groups restored as built.
        /// </summary>
        public void UpdateTerrainToUnlock()
        {
            this.UpdateCallBeforeConstruction();
            this.UpdateCallWhileConstruction();
            this.UpdateCallAfterConstruction();
        }

        /// <summary>
        /// Sets up sale boards in state zero that have no build child yet, giving them the for-sale
        /// animation, a cleared own graphic and a shown plot; boards that already have a build
        /// child are skipped, so each is set up once.
        /// </summary>
        public void UpdateCallBeforeConstruction()
        {

            List<SCGameObject> lTerrainObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                (uint)SCTerrainSubTypes.eSCTerrainTypeSaleBoard);
          
            //Remove Animations From Newly Added Unlocking Regions And Add Before Construction Animations
            int lObjectCount = lTerrainObjects.Count;
            for (int i = 0; i < lObjectCount; i++)
            {
                SCGameObject lTerrainObject = lTerrainObjects[i];
                // The build-child check is what keeps this per-frame loop from reloading the
                // animation on every frame.
                if (lTerrainObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateZero && !this.CheckAnimationElementExist(lTerrainObject))
                {
                        
                    this.CreateAnimationElement(lTerrainObject);
                    this.AddBeforeConstructionAnimation(lTerrainObject);
                    lTerrainObject.GetRenderElementRef().ClearGraphics();
                    lTerrainObject.GetRenderElementRef().SetColor(SCDefaults.SC_CLEAR_COLOR);
                    SCGameObjectManager.Instance.ShowTerrainPlotWithGroupID(lTerrainObject.GetTerrainGroupID());
                }
            }
        }

        /// <summary>
        /// Does its work only while some construction is recorded; with none, it stops the hammer
        /// sound loop on every call.
        /// </summary>
        public void UpdateCallWhileConstruction()
        {

            if (this.mUnderConstructionTerrainObjectID.Count > 0)
            {
                //Update Construction Status For Task
                if (!SCAudioManager.SC_IS_SFX_PLAYING("cinder_block_sledge_hammer_impact_05_48k"))
                {
                    // The looping sound starts only when it is not already playing, so calling
                    // this every frame does not restart it.
                    SCAudioManager.SC_PLAY_SFX_REPEAT("cinder_block_sledge_hammer_impact_05_48k");
                }
                // Finished IDs are gathered here and removed after the loop, because removing from
                // mUnderConstructionTerrainObjectID inside its own foreach would throw an
                // InvalidOperationException.
                List<uint> lIDsToBeRemoved = new List<uint>();
                foreach (uint inObjectID in this.mUnderConstructionTerrainObjectID)
                {
                    // Check Current Construction Status For Terrain Objects With IDs
                    SCGameObject lTerrainObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
                    // IDs whose object cannot be found are skipped but stay in the list.
                    if (lTerrainObject != null)
                    {
                        // Elapsed whole seconds since the state-one stamp. A negative value,
                        // meaning a start time later than now, resets the stamp to now and counts
                        // as zero elapsed.
                        int lProgressTimeIntervalSeconds = (int)(SCGameTimeManager.Instance().GetCurrentTime() - lTerrainObject.GetObjectStateStartTime());

                        //Safety Check 
                        if (lProgressTimeIntervalSeconds < 0)
                        {
                            lTerrainObject.SetObjectStateStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                            lProgressTimeIntervalSeconds = 0;
                        }

                        int lTotalTimeIntervalSeconds = SCTerrainPlotConfigManager.Instance().GetUnlockConstructionTimeForTerrainPlot(lTerrainObject.GetTerrainGroupID());
                        // Remaining seconds. Example: total 600 and elapsed 620 give -20, which
                        // finishes; exactly 0 remaining does not finish yet and goes through the
                        // threshold branch instead.
                        int lTimeIntervalToCheckTowards = lTotalTimeIntervalSeconds - lProgressTimeIntervalSeconds;
                        CPoint lObjectTilePosition = lTerrainObject.GetTilePosition();
                        // The group for the reveal and the progress map comes from the tile under
                        // the board, while the total time above used the board's stored group.
                        int lTerrainGroupID = this.GetTerrainGroupID(lObjectTilePosition);
                        
                        if (lTimeIntervalToCheckTowards < 0)
                        {
                            // Finishing runs FinishTerrainUnlocking for the visuals, reveals 100
                            // percent of the plot and drops the group's threshold entry, so a
                            // later construction of the same group starts from zero again.
                            this.FinishTerrainUnlocking(inObjectID); // call the terrain finish method
                            this.UnlockTerrainByPercent(100, lTerrainGroupID); // unlock terrain for the group id

                            if (this.mGroupConstructionPercentage.ContainsKey(lTerrainGroupID))
                            {
                                this.mGroupConstructionPercentage.Remove(lTerrainGroupID);
                            }
                            lIDsToBeRemoved.Add(inObjectID);
                        }
                        else
                        {
                            // A group with no entry starts at 0, so the first call can fire any
                            // threshold. With a total time of 0 the division below gives NaN,
                            // every comparison is false and nothing is revealed; the plot then
                            // finishes once one second has passed.
                            int lStartValue = 0;
                            if (this.mGroupConstructionPercentage.ContainsKey(lTerrainGroupID))
                            {
                                lStartValue = this.mGroupConstructionPercentage[lTerrainGroupID];
                            }
                            // Progress in percent. Only the highest crossed threshold not yet
                            // recorded fires per call, and at the top two steps the reveal runs
                            // ahead of the stored value. Example: total 1000 and elapsed 620 give
                            // 62; with 30 stored, the 50 branch reveals 50 and stores 50; at 800
                            // elapsed, 80 percent reveals 80 and stores 75. A jump from 0 straight
                            // to 95 reveals 95 at once.
                            float lConstructionProgress = (float)((double)lProgressTimeIntervalSeconds / (double)lTotalTimeIntervalSeconds * 100.0);
                            if (lConstructionProgress > 90 && lStartValue < 90)
                            {
                                this.UnlockTerrainByPercent(95, lTerrainGroupID);
                                this.mGroupConstructionPercentage[lTerrainGroupID] = 90;
                            }
                            else if (lConstructionProgress > 75 && lStartValue < 75)
                            {
                                this.UnlockTerrainByPercent(80, lTerrainGroupID);
                                this.mGroupConstructionPercentage[lTerrainGroupID] = 75;
                            }
                            else if (lConstructionProgress > 50 && lStartValue < 50)
                            {
                                this.UnlockTerrainByPercent(50, lTerrainGroupID);
                                this.mGroupConstructionPercentage[lTerrainGroupID] = 50;
                            }
                            else if (lConstructionProgress > 30 && lStartValue < 30)
                            {
                                this.UnlockTerrainByPercent(30, lTerrainGroupID);
                                this.mGroupConstructionPercentage[lTerrainGroupID] = 30;
                            }
                            else if (lConstructionProgress > 15 && lStartValue < 15)
                            {
                                this.UnlockTerrainByPercent(15, lTerrainGroupID);
                                this.mGroupConstructionPercentage[lTerrainGroupID] = 15;
                            }
                            // Restores the hammer animation and fence if the board's build child
                            // has gone missing; when the child exists this does nothing.
                            this.CheckObjectShowingConstructionAnimation(lTerrainObject);
                        }
                    }
                }

                foreach (uint inObjectID in lIDsToBeRemoved)
                {
                    if (this.mUnderConstructionTerrainObjectID.Contains(inObjectID))
                    {
                        this.mUnderConstructionTerrainObjectID.Remove(inObjectID);
                    }
                }

                // Set on every call while any construction is recorded, so each save made during
                // construction writes the unlock data.
                this.mIsDataUpdated = true;
            }
            else
            {
                SCAudioManager.SC_STOP_SFX_REPEAT("cinder_block_sledge_hammer_impact_05_48k");
            }
        }

        /// <summary>
        /// The replay runs only when saved state-two groups are waiting.
        /// </summary>
        public void UpdateCallAfterConstruction()
        {
            if (this.mConstructedTerrainGroupsBeforeUnlock.Count > 0)
            {
                this.UpdateConstructedTerrainToUnlock();
            }
        }

        /// <summary>
        /// Fills the build child with the for-sale animation. When the load produced a child
        /// transform, the skeleton is scaled up by 1.2, the element is resized to the skeleton,
        /// "loop" plays if present and a text label is attached to the "text" slot; otherwise the
        /// entity is handled as an SCUtilityItem and its "board_text" and "board" output places are
        /// configured. Without a build child nothing happens, so CreateAnimationElement must run
        /// first.
        /// </summary>
        public void AddBeforeConstructionAnimation(SCGameObject inGameObject)
        {
            CRenderElement lAnimationElement = inGameObject.GetRenderElementRef().ChildWithTag((uint)SCGameObjectManager.SC_OBJECT_BUILD_ELE_TAG);
            if (lAnimationElement != null)
            {
                SCTileMapScene lTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                SCSchemaManager.Instance.LoadSpineAnimationForElement(lAnimationElement, lTileMapScene.renderScene, "terrain/for_sale", string.Empty, true);

                // Anchor at half the frame width and the full frame height, taken from the frame
                // before it is resized below. Example: a 100 by 60 frame gets anchor (50, 60).
                lAnimationElement.SetAnchorPoint(CGeometry.CPointMake(lAnimationElement.Frame.size.width / 2, lAnimationElement.Frame.size.height));
                lAnimationElement.ClearGraphics();
                lAnimationElement.SetColor(SCDefaults.SC_CLEAR_COLOR);

                if (lAnimationElement.transform.childCount > 0)
                {
                    // The skeleton sits two levels down, on the first child of the first child of
                    // the build element.
                    GameObject animationTransform = lAnimationElement.transform.GetChild(0).GetChild(0).gameObject;
                    SkeletonAnimation skeletonAnimation = animationTransform.GetComponent<SkeletonAnimation>();

                    Spine.SkeletonData skeletonData = skeletonAnimation.SkeletonDataAsset.GetSkeletonData(true);
                    Vector3 lCurrentScale = skeletonAnimation.transform.localScale;
                    // Multiplies the skeleton's current local scale by 1.2 rather than setting a
                    // fixed size.
                    skeletonAnimation.transform.localScale = lCurrentScale * 1.2f;

                    CRect lNewFrame = lAnimationElement.GetFrame();

                    lNewFrame.origin.x = 0;
                    lNewFrame.origin.y = 0;
                    // The frame becomes the skeleton data's width and height at origin (0, 0),
                    // replacing the size copied from the parent frame.
                    lNewFrame.size.width = skeletonData.Width;
                    lNewFrame.size.height = skeletonData.Height;
                    lAnimationElement.SetFrame(lNewFrame);

                    // Skeletons without an animation named "loop" keep whatever state the load
                    // left them in.
                    if (skeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop") != null)
                    {
                        skeletonAnimation.state.SetAnimation(0, "loop", true);
                    }

                    Spine.Slot slot = skeletonAnimation.skeleton.FindSlot("text");
                    if (slot != null)
                    {
						// Any existing child named after the slot is deactivated and destroyed
						// before a new one is made, so the label is not doubled; Object.Destroy
						// only takes effect at the end of the frame, which is why it is also
						// deactivated at once.
						Transform letterSlot = animationTransform.transform.Find (slot.Data.Name);
						if (letterSlot != null) {
							letterSlot.gameObject.SetActive (false);
							UnityEngine.Object.Destroy (letterSlot.gameObject);
						}
                        Spine.Attachment attachment = slot.Attachment;
                        Spine.RegionAttachment region = attachment as Spine.RegionAttachment;
                        // A label is built only for a region attachment. The new sprite object
                        // follows the slot's bone, including its local scale but not skeleton
                        // flips, so the text moves with the board.
                        if (region != null)
                        {
                            GameObject newSprite = new GameObject(slot.Data.Name, typeof(SpriteRenderer), typeof(BoneFollower));

                            newSprite.transform.SetParent(animationTransform.transform);
                            Spine.Unity.BoneFollower boneFollower = newSprite.GetComponent<BoneFollower>();
                            boneFollower.SkeletonRenderer = skeletonAnimation.GetComponent<SkeletonRenderer>();
                            boneFollower.bone = slot.Bone;
                            boneFollower.followLocalScale = true;
                            boneFollower.followSkeletonFlip = false;

                            // The text container takes the build element's sorting layer so the
                            // label draws in the same layer as the animation.
                            CRenderElement lTextContainer = (new GameObject()).AddComponent<CRenderElement>();
                            lTextContainer.transform.SetParent(newSprite.transform, false);

                            lTextContainer.SetColor(SCDefaults.SC_CLEAR_COLOR);
                            lTextContainer.SortingLayer = lAnimationElement.SortingLayer;
                            lTextContainer.SetFrame(CGeometry.CRectMake(0, 0, 84, 22));
                            // The 84 by 22 container is offset from the region's position.
                            // Example: region X 10 and Y 5 give anchor (-(10 - 42), -(5 - 12)) =
                            // (32, 7).
                            lTextContainer.SetAnchorPoint(CGeometry.CPointMake(-(region.X - 42), (-(region.Y - 12))));
                            lTextContainer.SetIsVisible(true);

                            var lTextImageObject = (new GameObject()).AddComponent<CTextImageElement>();
                            lTextContainer.AddChild(lTextImageObject.renderElement);
                            // A Y scale of -1 flips the text image vertically inside its
                            // container.
                            lTextImageObject.renderElement.SetScaleValue(CGeometry.CPointMake(1, -1));
                            lTextImageObject.SetShouldDisplayAsTexImage(false);
                            lTextImageObject.renderElement.SetFrame(CGeometry.CRectMake(0, 0, 84, 22));
                           
                            // Text appearance comes from the "name_board_txt" text config; Release
                            // then drops this method's reference once the element is attached to
                            // the container.
                            SCTextConfigManager.Instance().ApplyConfigToTextElement(lTextImageObject, "name_board_txt");
                            lTextImageObject.renderElement.SetIsVisible(true);
                            lTextImageObject.renderElement.Release();
                        }

                    }
                }
                else
                {
                    // Path without a child transform. The direct cast requires the entity to be an
                    // SCUtilityItem and throws an InvalidCastException otherwise. Its output
                    // places map a name to a list of child tags inside the build element.
                    SCUtilityItem utilityObject = (SCUtilityItem)inGameObject.GetGameEntityRef();
                    Dictionary<string, List<int>> utilityOutputPlaces = utilityObject.GetOutputPlaces();
                    if (utilityOutputPlaces.ContainsKey("board_text"))
                    {
                        List<int> utilityTextIndices = utilityOutputPlaces["board_text"];

                        for (int i = 0; i < utilityTextIndices.Count; i++)
                        {
                            // Each tag listed under "board_text" is looked up as a text element;
                            // tags without a matching text element are skipped.
                            CTextImageElement lTextElement = lAnimationElement.ChildWithTag<CTextImageElement>(utilityTextIndices[i], true);
                            if (lTextElement != null)
                            {
                                SCTextConfigManager.Instance().ApplyConfigToTextElement(lTextElement, "name_board_txt");
                                lTextElement.renderElement.SetIsVisible(true);
                            }
                        }
                    }

                    if (utilityOutputPlaces.ContainsKey("board"))
                    {
                        List<int> utilityElementIndices = utilityOutputPlaces["board"];

                        for (int i = 0; i < utilityElementIndices.Count; i++)
                        {
                            CRenderElement lRenderElement = lAnimationElement.ChildWithTag(utilityElementIndices[i]);
                            if (lRenderElement != null)
                            {
                                // Each board element's first graphic path gets the sale board
                                // image folder put in front. Example: "board_a" with folder F
                                // becomes "F/board_a", and the element is given that single path.
                                List<string> graphicsList = lRenderElement.GetGraphics();
                                if (graphicsList.Count > 0)
                                {
                                    string lImagePath = graphicsList[0];
                                    string lImagePathPrefix = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeTerrain, (int)SCTerrainSubTypes.eSCTerrainTypeSaleBoard);
                                    lImagePath = lImagePathPrefix + "/" + lImagePath;
                                    graphicsList.Clear();
                                    graphicsList.Add(lImagePath);
                                    lRenderElement.SetGraphics(graphicsList);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the object already has the child tagged SC_OBJECT_BUILD_ELE_TAG;
        /// UpdateCallBeforeConstruction uses this to prepare each board only once.
        /// </summary>
        public bool CheckAnimationElementExist(SCGameObject inGameObject)
        {
            bool lExists = false;
            CRenderElement lAnimationElement = inGameObject.GetRenderElementRef().ChildWithTag((uint)SCGameObjectManager.SC_OBJECT_BUILD_ELE_TAG);
            if (lAnimationElement != null)
            {
                lExists = true;
            }
            return lExists;
        }

        /// <summary>
        /// Reloads the for-sale animation only when the build child exists: its animations are
        /// removed and AddBeforeConstructionAnimation runs again on the same child.
        /// </summary>
        public void ResetBeforeConstructionAnimation(SCGameObject inGameObject)
        {
            CRenderElement lAnimationElement = inGameObject.GetRenderElementRef().ChildWithTag((uint)SCGameObjectManager.SC_OBJECT_BUILD_ELE_TAG);
            if (lAnimationElement != null)
            {
                //Remove Animation And Add Again
                lAnimationElement.RemoveAllAnimations();
                this.AddBeforeConstructionAnimation(inGameObject);
            }
        }

        /// <summary>
        /// Matches sale boards by their stored group ID, not by tile position, and stops at the
        /// first match.
        /// </summary>
        public bool CheckIsShowingTerrainPlot(int inPlotId)
        {
            bool lIsShowing = false;
            List<SCGameObject> lTerrainObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                (uint)SCTerrainSubTypes.eSCTerrainTypeSaleBoard);

            int lTotalObjectCount = lTerrainObjects.Count;
            for (int i = 0; i < lTotalObjectCount; i++)
            {
                SCGameObject lTerrainObject = lTerrainObjects[i];
                if (lTerrainObject.GetTerrainGroupID() == inPlotId)
                {
                    lIsShowing = true;
                    break;
                }
            }
            return lIsShowing;
        }

        /// <summary>
        /// Moves the build child to x 40 and y 0 with its current size, loads the looping balloon
        /// animation into it and then applies SwitchMode to the object. Without a build child
        /// nothing happens.
        /// </summary>
        public void AddAfterConstructionBeginAnimation(SCGameObject inGameObject)
        {
            CRenderElement lAnimationElement = inGameObject.GetRenderElementRef().ChildWithTag((uint)SCGameObjectManager.SC_OBJECT_BUILD_ELE_TAG);
            if (lAnimationElement != null)
            {
                SCTileMapScene lTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                CRect lCurrentFrame = lAnimationElement.GetFrame();
                lAnimationElement.SetFrame(CGeometry.CRectMake(40, 0, lCurrentFrame.size.width, lCurrentFrame.size.height));
                SCSchemaManager.Instance.LoadSpineAnimationForElement(lAnimationElement, lTileMapScene.renderScene, "terrain/inauguration_balloon_anim", string.Empty, true);
                SCGameObjectManager.Instance.SwitchMode(inGameObject);
            }
        }
        
        /// <summary>
        /// Loads the balloon fly animation without looping and attaches the scene's
        /// CompletedBaloonAnimation as the handler for its end; SetInfo stores the game object on
        /// the element.
        /// </summary>
        public void AddAfterConstructionEndAnimation(SCGameObject inGameObject)
        {
            CRenderElement lAnimationElement = inGameObject.GetRenderElementRef().ChildWithTag((uint)SCGameObjectManager.SC_OBJECT_BUILD_ELE_TAG);
            if (lAnimationElement != null)
            {
                SCTileMapScene lTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                SCSchemaManager.Instance.LoadSpineAnimationForElement(lAnimationElement, lTileMapScene.renderScene, "terrain/inauguration_balloon_fly_anim", string.Empty, false, 0, new AniamtionSelector(lTileMapScene.CompletedBaloonAnimation));
                lAnimationElement.SetInfo(inGameObject);
                SCGameObjectManager.Instance.SwitchMode(inGameObject);
            }
        }

        //Ribbon Cutting Anims
        public void AddRibbonCuttingBeginAnimation(SCGameObject inGameObject)
        {
            // Loads the looping construction-complete animation onto the board's own element with
            // no end handler and raises its z order by 20 before sorting. More than one child
            // transform selects the Spine path, which plays "idle" once; otherwise the Animator is
            // held and each segmented animation runs from "stop" to "begin".
            CRenderElement lAnimationElement = inGameObject.GetRenderElementRef();
            if (lAnimationElement != null)
            {
                SCTileMapScene lTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                SCSchemaManager.Instance.LoadSpineAnimationForElement(lAnimationElement, lTileMapScene.renderScene, "terrain/construction_complete_anim", string.Empty, true, 0, null);

                // Send the element Above everything 
                lAnimationElement.SetZOrder(lAnimationElement.GetZorder() + 20);
                lAnimationElement.Sort();

                if (lAnimationElement.transform.childCount > 1)
                {
                    GameObject animationTransform = lAnimationElement.transform.GetChild(0).GetChild(0).gameObject;
                    SkeletonAnimation skeletonAnimation = animationTransform.GetComponent<SkeletonAnimation>();

                    // play idle animation
                    if (skeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("idle") != null)
                    {
                        skeletonAnimation.state.SetAnimation(0, "idle", false);
                    }
                }
                else
                {
                    // This path works on the element's container object; its Animator, if any, is
                    // enabled but given speed 0.
                    GameObject animationTransform = lAnimationElement.m_Container.gameObject;
                    Animator animator = animationTransform.GetComponent<Animator>();

                    // hold the animator on its first frame
                    if (animator != null)
                    {
                        animator.enabled = true;
                        animator.speed = 0f;
                    }

                    // play idle animation
                    List<CAnimation> lRenderElementAnimations = lAnimationElement.Animations();
                    for (int i = 0; i < lRenderElementAnimations.Count; i++)
                    {
                        CSegmentedAnimation lSegmentedAnimation = lRenderElementAnimations[i] as CSegmentedAnimation;

                        if (lSegmentedAnimation != null)
                        {
                            lSegmentedAnimation.SetAnimationReceiver(lAnimationElement);
                            // Each segmented animation is pointed at the element as its receiver,
                            // played from "stop" to "begin", started and unpaused.
                            lSegmentedAnimation.PlayAnimation("stop", "begin", true);

                            lSegmentedAnimation.StartNamedAniamtion();
                            lSegmentedAnimation.SetIsPaused(false);
                        }
                    }
                }

                SCGameObjectManager.Instance.SwitchMode(inGameObject);
            }
        }

        public void AddRibbonCuttingEndAnimation(SCGameObject inGameObject)
        {
            // Reloads the construction-complete animation without looping, with the scene's
            // CompletedRibbonCutting handler for its end. The Spine path plays "loop" once and
            // stores the game object on the element; the other path stores it on the container,
            // runs the Animator at normal speed on the state named after its base controller plus
            // "_end", and ends each segmented animation without looping.
            CRenderElement lAnimationElement = inGameObject.GetRenderElementRef();
            if (lAnimationElement != null)
            {
                SCTileMapScene lTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                SCSchemaManager.Instance.LoadSpineAnimationForElement(lAnimationElement, lTileMapScene.renderScene, "terrain/construction_complete_anim", string.Empty, false, 0, new AniamtionSelector(lTileMapScene.CompletedRibbonCutting));

                if (lAnimationElement.transform.childCount > 1)
                {
                    GameObject animationTransform = lAnimationElement.transform.GetChild(0).GetChild(0).gameObject;
                    SkeletonAnimation skeletonAnimation = animationTransform.GetComponent<SkeletonAnimation>();

                    // play end animation
                    if (skeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop") != null)
                    {
                        skeletonAnimation.state.SetAnimation(0, "loop", false);
                    }
                    lAnimationElement.SetInfo(inGameObject);
                }
                else
                {
                    lAnimationElement.m_Container.SetInfo(inGameObject);
                    GameObject animationTransform = lAnimationElement.m_Container.gameObject;
                    Animator animator = animationTransform.GetComponent<Animator>();

                    if (animator != null)
                    {
                        CRenderElement renderElement = animationTransform.GetComponent<CRenderElement>();
                        animator.enabled = true;
                        animator.speed = 1f;

                        // Animator.Play takes a state hash. Example: a base controller named
                        // "ribbon" plays the state "ribbon_end" on layer 0.
                        int lEndAnimName = Animator.StringToHash(renderElement.BaseController.name + "_end");
                        animator.Play(lEndAnimName, 0);
                    }

                    // play end animation
                    List<CAnimation> lRenderElementAnimations = lAnimationElement.Animations();
                    for (int i = 0; i < lRenderElementAnimations.Count; i++)
                    {
                        CSegmentedAnimation lSegmentedAnimation = lRenderElementAnimations[i] as CSegmentedAnimation;

                        if (lSegmentedAnimation != null)
                        {
                            lSegmentedAnimation.SetAnimationReceiver(lAnimationElement);
                            lSegmentedAnimation.PlayAnimation("stop", "end", true);
                            lSegmentedAnimation.EndNamedAniamtion();
                            lSegmentedAnimation.SetLoop(false);

                            lSegmentedAnimation.SetIsPaused(false);
                        }
                    }
                }

                SCGameObjectManager.Instance.SwitchMode(inGameObject);
            }
        }
        public void AddRibbonBlastAnimationToObject(SCGameObject inGameObject)
        {
            // Adds a separate cloned child the size of the board and plays the ribbon blast once
            // inside it, so it runs beside the ribbon animation on the board's own element;
            // Release drops this method's reference after the child is attached.
            CRenderElement lBlastRenderElement = inGameObject.GetRenderElementRef();
            if (lBlastRenderElement != null)
            {
                CRenderElement animationElement = SCUnityAnimationController.Instance().GetClonedRenderElement();
                CRect parentFrame = lBlastRenderElement.GetFrame();
                animationElement.SetFrame(CGeometry.CRectMake(0, 0, parentFrame.size.width, parentFrame.size.height));
                animationElement.SetIsVisible(true);

                lBlastRenderElement.AddChild(animationElement);

                SCTileMapScene lTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                SCSchemaManager.Instance.LoadSpineAnimationForElement(animationElement, lTileMapScene.renderScene, "terrain/ribbon_blast_anim", string.Empty, false);
                animationElement.Release();

                SCGameObjectManager.Instance.SwitchMode(inGameObject);
            }
        }

        //Remove Fence
        public void AddFadeAnimation(SCGameObject inGameObject)
        {
            // Tints the board with the clear colour and plays the fence fade guide animation once,
            // with the scene's CompletedTerrainConstruction as its end handler; the game object is
            // stored as the element's info.
            CRenderElement lAnimatedElement = inGameObject.GetRenderElementRef();
            if (lAnimatedElement != null)
            {
                lAnimatedElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                SCTileMapScene lTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                SCSchemaManager.Instance.LoadGuideAnimationForElement(lAnimatedElement, "terrain/construction_fence_fade_anim", false, lTileMapScene.CompletedTerrainConstruction);
                lAnimatedElement.SetInfo(inGameObject);
            }
        }

        //Create OverlayElement 
        public void CreateAnimationElement(SCGameObject inGameObject)
        {
            // The build child is created only when missing, so repeated calls add no second child;
            // callers that need a fresh one call RemoveAnimationElement first. The child is a
            // clone from the animation controller, sized to the object's frame at (0, 0), visible
            // and tagged with SC_OBJECT_BUILD_ELE_TAG, the tag every animation method here looks
            // for.
            CRenderElement lAnimationElement = inGameObject.GetRenderElementRef().ChildWithTag((int)SCGameObjectManager.SC_OBJECT_BUILD_ELE_TAG);
            if (lAnimationElement == null)
            {
                CRenderElement lNewElement = SCUnityAnimationController.Instance().GetClonedRenderElement();
                CRect parentFrame = inGameObject.GetRenderElementRef().GetFrame();
                lNewElement.SetFrame(CGeometry.CRectMake(0, 0, parentFrame.size.width, parentFrame.size.height));
                lNewElement.SetIsVisible(true);
                lNewElement.SetTag((int)SCGameObjectManager.SC_OBJECT_BUILD_ELE_TAG);
                inGameObject.GetRenderElementRef().AddChild(lNewElement);
                lNewElement.Release();
            }
        }

        //Construction Animation
        public void AddConstructionAnimation(SCGameObject inGameObject)
        {

            // Loads the looping hammer animation into the build child; without a build child
            // nothing happens.
            CRenderElement lAnimationElement = inGameObject.GetRenderElementRef().ChildWithTag((uint)SCGameObjectManager.SC_OBJECT_BUILD_ELE_TAG);
            if (lAnimationElement != null)
            {
                SCTileMapScene lTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                SCSchemaManager.Instance.LoadSpineAnimationForElement(lAnimationElement, lTileMapScene.renderScene, "terrain/construction_hammer_anim", string.Empty, true);
                SCGameObjectManager.Instance.SwitchMode(inGameObject);
            }
        }

        public void RemoveAnimationElement(SCGameObject inGameObject)
        {
            // Removes only the tagged build child; other children stay.
            CRenderElement lAnimationElement = inGameObject.GetRenderElementRef().ChildWithTag((uint)SCGameObjectManager.SC_OBJECT_BUILD_ELE_TAG);
            if (lAnimationElement != null)
            {
                inGameObject.GetRenderElementRef().RemoveChild(lAnimationElement);
            }
        }

        public void CheckObjectShowingConstructionAnimation(SCGameObject inGameObject)
        {
            // Repairs a state-one board that has lost its build child: its graphic returns to
            // image index 1, the hammer animation is rebuilt, the plot is shown and the fence
            // reapplied with variant 1. It is called each frame for boards still under
            // construction, so it acts once each time the child disappears.
            CRenderElement lAnimationElement = inGameObject.GetRenderElementRef().ChildWithTag((uint)SCGameObjectManager.SC_OBJECT_BUILD_ELE_TAG);
            if (lAnimationElement == null)
            {
                SCGameEntity lGameEntity = inGameObject.GetGameEntityRef();

                string lEntityImagePath = SCGameEntityManager.Instance.GetImagePath(lGameEntity.GetEntityType(), (int)lGameEntity.GetEntitySubType());
                string lImagePath = lEntityImagePath + "/" + lGameEntity.GetImageName(1);
                inGameObject.GetRenderElementRef().SetGraphics(SCUtilities.GetStringArray(lImagePath));
                inGameObject.GetRenderElementRef().SetColor(SCDefaults.SC_CLEAR_COLOR);

                RemoveAnimationElement(inGameObject);
                CreateAnimationElement(inGameObject);
                AddConstructionAnimation(inGameObject);
                CPoint lTileCoord = inGameObject.GetTilePosition();
                int lGroupID = this.GetTerrainGroupID(lTileCoord);
                // The group taken from the tile is shown and fenced again, as in
                // BeginTerrainUnlocking.
                SCGameObjectManager.Instance.ShowTerrainPlotWithGroupID(lGroupID);
                this.ApplyFenceToTerrainGroup(lGroupID);
            }
        }

        /// <summary>
        /// True when some sale board storing this group ID is in state two.
        /// </summary>
        public bool IsTerrainConstructedAndYetToUnlock(int inGroupId)
        {
            bool lIsConstructed = false;
            List<SCGameObject> lTerrainObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                            (uint)SCTerrainSubTypes.eSCTerrainTypeSaleBoard);

            int lNumObjects = lTerrainObjects.Count;
            for (int i = 0; i < lNumObjects; i++)
            {
                SCGameObject lTerrainObject = lTerrainObjects[i];
                if ((lTerrainObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateTwo) && (lTerrainObject.GetTerrainGroupID() == inGroupId))
                {
                    lIsConstructed = true;
                    break;
                }
            }
            return lIsConstructed;
        }

        /// <summary>
        /// Appends the stored group of every state-two sale board and marks data dirty when any
        /// exists. Groups already in the list are appended again.
        /// </summary>
        public void CollectConstructedTerrainToUnlock()
        {
            List<SCGameObject> lTerrainObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                            (uint)SCTerrainSubTypes.eSCTerrainTypeSaleBoard);

            //Collect Terrain Groups That Finished Construction
            int lObjectCount = lTerrainObjects.Count;
            for (int i = 0; i < lObjectCount; i++)
            {
                SCGameObject lTerrainObject = lTerrainObjects[i];

                if (lTerrainObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateTwo)
                {
                    this.mConstructedTerrainGroupsBeforeUnlock.Add(lTerrainObject.GetTerrainGroupID());
                    this.mIsDataUpdated = true;
                }
            }
        }

        /// <summary>
        /// Each saved group is matched to the first sale board storing that group, which is
        /// finished and fully revealed; groups with no board are skipped and the list is emptied
        /// afterwards either way. Example: a save listing group 4 restores that group's ribbon,
        /// balloons and variant-2 fences on the first update after loading.
        /// </summary>
        public void UpdateConstructedTerrainToUnlock()
        {
            List<SCGameObject> lTerrainObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                            (uint)SCTerrainSubTypes.eSCTerrainTypeSaleBoard);

            //Finish Unlocking For Saved Constructed Terrain Groups
            int lSavedCount = this.mConstructedTerrainGroupsBeforeUnlock.Count;
            int lObjectCount = lTerrainObjects.Count;
            for (int i = 0; i < lSavedCount; i++)
            {
                for (int j = 0; j < lObjectCount; j++)
                {
                    SCGameObject lTerrainObject = lTerrainObjects[j];
                    // Matching uses the board's stored group ID, and the break stops at the first
                    // matching board for each saved group; a group listed twice is finished twice.
                    if (lTerrainObject.GetTerrainGroupID() == this.mConstructedTerrainGroupsBeforeUnlock[i])
                    {
                        this.FinishTerrainUnlocking(lTerrainObject.GetObjectID());
                        this.UnlockTerrainByPercent(100, lTerrainObject.GetTerrainGroupID());
                        break;
                    }
                }
            }
            this.mConstructedTerrainGroupsBeforeUnlock.Clear();
        }

        /// <summary>
        /// Raw ground objects of the group are removed first, then flat fences and plot edges
        /// standing on the group's tiles are placed in the "Objects" layer with texture variant 1
        /// and tinted for night or day.
        /// </summary>
        private void ApplyFenceToTerrainGroup(int inGroupID)
        {
            this.RemoveAllPatchesAndTerrainObjects(inGroupID);
            // Plot edges are appended to the fence list so one loop handles both subtypes.
            List<SCGameObject> lFenceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                          (uint)SCTerrainSubTypes.eSCTerrainTypeConstructionFenceFlat);

            List<SCGameObject> lDecorativFenceObject = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                         (uint)SCTerrainSubTypes.eSCTerrainTypePlotEdge);

            for (int i = 0; i < lDecorativFenceObject.Count; i++)
            {
                SCGameObject lDecorativeFence = lDecorativFenceObject[i];
                lFenceObjects.Add(lDecorativeFence);
            }

            for (int i = 0; i < lFenceObjects.Count; i++)
            {
                SCGameObject lFenceObject = lFenceObjects[i];
                //Check If Coordinate Belongs to Group IDs
                CPoint lFenceTileCoord = lFenceObject.GetTilePosition();
                // Membership comes from the tile layer: a fence standing on a tile of this group
                // counts, whatever group it stores.
                int lFenceGroupID = this.GetTerrainGroupID(lFenceTileCoord);
                if (lFenceGroupID == inGroupID)
                {

                    SCGameEntity lEntity = lFenceObject.GetGameEntityRef();
                    CRenderElement lOwnerElement = lFenceObject.GetRenderElementRef();

                    SCGameObjectManager.Instance.PlaceRenderElementInTerrain(lOwnerElement, mTileMap, "Objects",
                        (uint)lFenceTileCoord.x, (uint)lFenceTileCoord.y, (SCTiledGameEntity)lEntity, 1, lFenceObject.GetIsObjectFlipped());
                    SCGameObjectManager.Instance.SetTextureForElement(lOwnerElement, (SCTiledGameEntity)lEntity, lFenceObject.GetIsObjectFlipped(),
                        1);
                    // Night mode gives the construction mix colour; otherwise white replaces any
                    // earlier tint.
                    if (SCGameObjectManager.Instance.CanSwitchToNightMode())
                    {
                        lOwnerElement.SetColor(SCDefaults.SC_NIGHT_MODE_PLOT_CONSTRUCTION_OBJECT_MIX_COLOR);
                    }
                    else
                    {
                        lOwnerElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                    }

                }
            }
        }

        /// <summary>
        /// Collects the tile positions of flat fences and plot edges that stand on tiles of this
        /// group.
        /// </summary>
        private List<CPoint> GetCoordinateListOfFenceForGroupID(int inGroupID)
        {
            List<CPoint> lPointList = new List<CPoint>();
            List<SCGameObject> lFenceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                          (uint)SCTerrainSubTypes.eSCTerrainTypeConstructionFenceFlat);

            List<SCGameObject> lDecorativFenceObject = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                         (uint)SCTerrainSubTypes.eSCTerrainTypePlotEdge);

            for (int i = 0; i < lDecorativFenceObject.Count; i++)
            {
                SCGameObject lDecorativeFence = lDecorativFenceObject[i];
                lFenceObjects.Add(lDecorativeFence);
            }

            for (int i = 0; i < lFenceObjects.Count; i++)
            {
                SCGameObject lFenceObject = lFenceObjects[i];
                //Check If Coordinate Belongs to Group IDs
                CPoint lFenceTileCoord = lFenceObject.GetTilePosition();
                int lFenceGroupID = GetTerrainGroupID(lFenceTileCoord);
                if (lFenceGroupID == inGroupID)
                {
                    lPointList.Add(lFenceTileCoord);
                }
            }
            return lPointList;
        }

        /// <summary>
        /// Same placement as ApplyFenceToTerrainGroup, but with texture variant 2 and without
        /// removing ground objects first; FinishTerrainUnlocking uses it once construction ends.
        /// </summary>
        private void UpdateFenceForGroupID(int inGroupID)
        {
            List<SCGameObject> lFenceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                          (uint)SCTerrainSubTypes.eSCTerrainTypeConstructionFenceFlat);

            List<SCGameObject> lDecorativFenceObject = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                         (uint)SCTerrainSubTypes.eSCTerrainTypePlotEdge);

            for (int i = 0; i < lDecorativFenceObject.Count; i++)
            {
                SCGameObject lDecorativeFence = lDecorativFenceObject[i];
                lFenceObjects.Add(lDecorativeFence);
            }

            for (int i = 0; i < lFenceObjects.Count; i++)
            {
                SCGameObject lFenceObject = lFenceObjects[i];
                //Check If Coordinate Belongs to Group IDs
                CPoint lFenceTileCoord = lFenceObject.GetTilePosition();
                int lFenceGroupID = this.GetTerrainGroupID(lFenceTileCoord);
                if (lFenceGroupID == inGroupID)
                {

                    SCGameEntity lEntity = lFenceObject.GetGameEntityRef();
                    CRenderElement lOwnerElement = lFenceObject.GetRenderElementRef();
                    CPoint lPointCoordinate = lFenceObject.GetTilePosition();

                    SCGameObjectManager.Instance.PlaceRenderElementInTerrain(lOwnerElement, mTileMap, "Objects",
                        (uint)lPointCoordinate.x, (uint)lPointCoordinate.y, (SCTiledGameEntity)lEntity, 1, lFenceObject.GetIsObjectFlipped());
                    SCGameObjectManager.Instance.SetTextureForElement(lOwnerElement, (SCTiledGameEntity)lEntity, lFenceObject.GetIsObjectFlipped(),
                        2);
                    if (SCGameObjectManager.Instance.CanSwitchToNightMode())
                    {
                        lOwnerElement.SetColor(SCDefaults.SC_NIGHT_MODE_PLOT_CONSTRUCTION_OBJECT_MIX_COLOR);
                    }
                    else
                    {
                        lOwnerElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                    }

                }
            }
        }

        /// <summary>
        /// Terminates flat fences, plot edges and decorative fences standing on the group's tiles.
        /// Decorative fences are gathered only here, not in the placement or fade methods.
        /// </summary>
        private void RemoveFenceForGroupID(int inGroupID)
        {
            List<SCGameObject> lFenceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                (uint)SCTerrainSubTypes.eSCTerrainTypeConstructionFenceFlat);

            List<SCGameObject> lRibbonFenceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                   (uint)SCTerrainSubTypes.eSCTerrainTypePlotEdge);

            for (int i = 0; i < lRibbonFenceObjects.Count; i++)
            {
                SCGameObject lFenceObject = lRibbonFenceObjects[i];
                lFenceObjects.Add(lFenceObject);
            }

            // The same variable is reused for the decorative fence list, whose objects join the
            // combined list.
            lRibbonFenceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                   (uint)SCTerrainSubTypes.eSCTerrainTypeConstructionFenceDecorative);

            for (int i = 0; i < lRibbonFenceObjects.Count; i++)
            {
                SCGameObject lFenceObject = lRibbonFenceObjects[i];
                lFenceObjects.Add(lFenceObject);
            }


            for (int i = 0; i < lFenceObjects.Count; i++)
            {
                SCGameObject lFenceObject = lFenceObjects[i];
                //Check If Coordinate Belongs to Group IDs
                CPoint lFenceTileCoord = lFenceObject.GetTilePosition();
                int lFenceGroupID = this.GetTerrainGroupID(lFenceTileCoord);
                if (lFenceGroupID == inGroupID)
                {
                    SCGameObjectManager.Instance.TerminateGameObject(lFenceObject);
                }
            }
        }

        /// <summary>
        /// Plays the fence fade guide animation on each flat fence and plot edge of the group;
        /// decorative fences are left out, as are objects without a render element.
        /// </summary>
        private void ShowFenceFadeAnimationForGroupID(int inGroupID)
        {
            List<SCGameObject> lFenceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                (uint)SCTerrainSubTypes.eSCTerrainTypeConstructionFenceFlat);

            List<SCGameObject> lRibbonFenceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                   (uint)SCTerrainSubTypes.eSCTerrainTypePlotEdge);

            foreach (SCGameObject lFenceObject in lRibbonFenceObjects)
            {
                lFenceObjects.Add(lFenceObject);
            }

            foreach (SCGameObject lFenceObject in lFenceObjects)
            {
                //Check If Coordinate Belongs to Group IDs
                CPoint lFenceTileCoord = lFenceObject.GetTilePosition();
                int lFenceGroupID = this.GetTerrainGroupID(lFenceTileCoord);
                if (lFenceGroupID == inGroupID)
                {
                    CRenderElement lOwnerElement = lFenceObject.GetRenderElementRef();
                    if(lOwnerElement!=null)
                    {
                        SCSchemaManager.Instance.LoadGuideAnimationForElement(lOwnerElement, "terrain/construction_fence_fade_anim");
                    }
                }
            }
        }

        /// <summary>
        /// Gives each plot edge of the group a new child at offset (-50, -150) with the edge's
        /// size, holding the looping balloon animation; Release drops this method's reference once
        /// it is attached.
        /// </summary>
        private void AddBalloonAnimationToPlotEdges(int inGroupID)
        {
            List<SCGameObject> lRibbonFenceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                   (uint)SCTerrainSubTypes.eSCTerrainTypePlotEdge);

            foreach (SCGameObject lFenceObject in lRibbonFenceObjects)
            {
                //Check If Coordinate Belongs to Group IDs
                CPoint lFenceTileCoord = lFenceObject.GetTilePosition();
                int lFenceGroupID = this.GetTerrainGroupID(lFenceTileCoord);
                if (lFenceGroupID == inGroupID)
                {
                    CRenderElement lOwnerElement = lFenceObject.GetRenderElementRef();

                    CRenderElement lAnimatedElement = (new GameObject()).AddComponent<CRenderElement>();
                    CRect lCurrentFrame = lOwnerElement.GetFrame();
                    lAnimatedElement.SetFrame(CGeometry.CRectMake(-50, -150, lCurrentFrame.size.width, lCurrentFrame.size.height));
                    lAnimatedElement.SetIsVisible(true);
                    lOwnerElement.AddChild(lAnimatedElement);

                    if (lAnimatedElement != null)
                    {
                        SCTileMapScene lTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                        SCSchemaManager.Instance.LoadSpineAnimationForElement(lAnimatedElement, lTileMapScene.renderScene, "terrain/inauguration_balloon_anim", string.Empty, true);
                    }
                    lAnimatedElement.Release();
                    SCGameObjectManager.Instance.SwitchMode(lFenceObject);
                }
            }
        }

        /// <summary>
        /// Like AddBalloonAnimationToPlotEdges, but it first removes every child of each edge,
        /// which takes away the earlier balloons, and then loads the balloon fly animation.
        /// </summary>
        private void AddBalloonFlyAnimationToPlotEdges(int inGroupID)
        {
            List<SCGameObject> lRibbonFenceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                   (uint)SCTerrainSubTypes.eSCTerrainTypePlotEdge);

            foreach (SCGameObject lFenceObject in lRibbonFenceObjects)
            {
                //Check If Coordinate Belongs to Group IDs
                CPoint lFenceTileCoord = lFenceObject.GetTilePosition();
                int lFenceGroupID = this.GetTerrainGroupID(lFenceTileCoord);
                if (lFenceGroupID == inGroupID)
                {
                    CRenderElement lOwnerElement = lFenceObject.GetRenderElementRef();
                    lOwnerElement.RemoveAllChilds(false);
                    
                    CRenderElement lAnimatedElement = (new GameObject()).AddComponent<CRenderElement>();
                    CRect lCurrentFrame = lOwnerElement.GetFrame();
                    lAnimatedElement.SetFrame(CGeometry.CRectMake(-50, -150, lCurrentFrame.size.width, lCurrentFrame.size.height));
                    lAnimatedElement.SetIsVisible(true);
                    lOwnerElement.AddChild(lAnimatedElement);

                    if (lAnimatedElement != null)
                    {
                        SCTileMapScene lTileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
                        SCSchemaManager.Instance.LoadSpineAnimationForElement(lAnimatedElement, lTileMapScene.renderScene, "terrain/inauguration_balloon_fly_anim", string.Empty, true);
                    }
                    lAnimatedElement.Release();
                    SCGameObjectManager.Instance.SwitchMode(lFenceObject);
                }
            }
        }

        /// <summary>
        /// Clears every child of the group's plot edges, which removes the balloons added above.
        /// </summary>
        private void RemoveSubElementOfTerrainEdgeElements(int inGroupID)
        {
            List<SCGameObject> lRibbonFenceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                  (uint)SCTerrainSubTypes.eSCTerrainTypePlotEdge);

            foreach (SCGameObject lFenceObject in lRibbonFenceObjects)
            {
                //Check If Coordinate Belongs to Group IDs
                CPoint lFenceTileCoord = lFenceObject.GetTilePosition();
                int lFenceGroupID = this.GetTerrainGroupID(lFenceTileCoord);
                if (lFenceGroupID == inGroupID)
                {
                    CRenderElement lOwnerElement = lFenceObject.GetRenderElementRef();
                    lOwnerElement.RemoveAllChilds(false);
                }
            }
        }

        /// <summary>
        /// Lays the ribbon over the plot after removing its raw ground objects: a row of tail
        /// pieces along x at the middle y, a column along y at the middle x on every second tile,
        /// and a head piece at the centre. At least one tail entity must be defined, since the
        /// first is indexed directly; the head is placed only when one is defined.
        /// </summary>
        private void AddRibbonToTerrrainWithGroupID(int inGroupID)
        {
            this.RemoveAllPatchesAndTerrainObjects(inGroupID);
            CPoint lMinCoord = CGeometry.CPointZero;
            CPoint lMaxCoord = CGeometry.CPointZero;
            this.GetTileCoordMinAndMaxForTerrainGroupID(inGroupID, out lMinCoord, out lMaxCoord);

            List<SCGameEntity> lUnlockingPillarEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                    (int)SCTerrainSubTypes.eSCTerrainTypePlotRibbonHead);

            List<SCGameEntity> lUnlockingRibbonEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                   (int)SCTerrainSubTypes.eSCTerrainTypePlotRibbonTail);

            // Example: min (10, 20) and max (16, 24) give row tiles x 10 to 15 at y 22, column
            // tiles at y 20 and 22 with x 13, and the head at (13, 22).
            List<CPoint> lRibbonComponentPoints = GetNormalRibbonCoordinateList(lMinCoord, lMaxCoord);


            foreach (CPoint lPoint in lRibbonComponentPoints)
            {
                SCGameObject lRibbonObject = SCGameObjectManager.Instance.GetNewTiledGameObject(lPoint,
                    SCGameEntityTypes.eSCGameEntityTypeTerrain, lUnlockingRibbonEntities[0].GetEntityID(), 0,
                    SCGameObjectStates.eSCGameObjectStateZero, false);
                CRenderElement lOwnerElement = lRibbonObject.GetRenderElementRef();
                lRibbonObject.SetIsPurchased();
                lRibbonObject.SetTerrainGroupID(inGroupID);
                // Row pieces are marked flipped and column pieces are not; both get z order plus
                // 15 and the head plus 16, so the head draws above the ribbon.
                lRibbonObject.SetIsObjectFlipped(true);
                lOwnerElement.SetZOrder(lOwnerElement.GetZorder() + 15);
                lRibbonObject.Release();
            }

            List<CPoint> lFlippedRibbonComponentPoints = GetFlippedRibbonCoordinateList(lMinCoord, lMaxCoord);
            foreach (CPoint lPoint in lFlippedRibbonComponentPoints)
            {
                SCGameObject lRibbonObject = SCGameObjectManager.Instance.GetNewTiledGameObject(lPoint,
                    SCGameEntityTypes.eSCGameEntityTypeTerrain, lUnlockingRibbonEntities[0].GetEntityID(), 0,
                    SCGameObjectStates.eSCGameObjectStateZero, false);
                lRibbonObject.SetIsPurchased();
                lRibbonObject.SetTerrainGroupID(inGroupID);
                CRenderElement lOwnerElement = lRibbonObject.GetRenderElementRef();
                lOwnerElement.SetZOrder(lOwnerElement.GetZorder() + 15);
                lRibbonObject.Release();
            }
            CPoint lPillarCoordinate;
            lPillarCoordinate.x = ((int)(lMinCoord.x + lMaxCoord.x)) / 2;
            lPillarCoordinate.y = ((int)(lMinCoord.y + lMaxCoord.y)) / 2;
            if (lUnlockingPillarEntities.Count > 0)
            {
                SCGameObject lPillarObject = SCGameObjectManager.Instance.GetNewTiledGameObject(lPillarCoordinate,
             SCGameEntityTypes.eSCGameEntityTypeTerrain, lUnlockingPillarEntities[0].GetEntityID(), 0,
             SCGameObjectStates.eSCGameObjectStateZero, false);
                lPillarObject.SetIsPurchased();
                lPillarObject.SetTerrainGroupID(inGroupID);
                CRenderElement lOwnerElement = lPillarObject.GetRenderElementRef();
                lOwnerElement.SetZOrder(lOwnerElement.GetZorder() + 16);
                lPillarObject.Release();
            }

        }

        /// <summary>
        /// Points run from min x up to but not including max x; y is the midpoint with integer
        /// division. An area of zero width gives an empty list.
        /// </summary>
        private List<CPoint> GetNormalRibbonCoordinateList(CPoint inMinTileCoord, CPoint inMaxTileCoord)
        {
            List<CPoint> lPointList = new List<CPoint>();
            int lXDifference = (int)(inMaxTileCoord.x - inMinTileCoord.x);

            for (int x = 0; x < lXDifference; x++)
            {
                lPointList.Add(CGeometry.CPointMake(inMinTileCoord.x + x, (int)(inMinTileCoord.y + inMaxTileCoord.y) / 2));
            }
            return lPointList;
        }

        /// <summary>
        /// Steps y by 2 from min y while below max y, so a height of 5 gives offsets 0, 2 and 4.
        /// The x midpoint here is divided without the int cast used elsewhere.
        /// </summary>
        private List<CPoint> GetFlippedRibbonCoordinateList(CPoint inMinTileCoord, CPoint inMaxTileCoord)
        {
            List<CPoint> lPointList = new List<CPoint>();
            int lYDifference = (int)(inMaxTileCoord.y - inMinTileCoord.y);

            for (int y = 0; y < lYDifference; y = y + 2)
            {
                lPointList.Add(CGeometry.CPointMake((inMinTileCoord.x + inMaxTileCoord.x) / 2, inMinTileCoord.y + y));
            }
            return lPointList;
        }

        /// <summary>
        /// Finds tail pieces and then head pieces standing on the group's tiles, hides each and
        /// terminates it. Membership comes from the tile layer, not from the group set on the
        /// piece.
        /// </summary>
        private void RemoveRibbonForTerrrainWithGroupID(int inGroupID)
        {
            List<SCGameObject> lRibbonPillarObject = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                   (uint)SCTerrainSubTypes.eSCTerrainTypePlotRibbonTail);

            foreach (SCGameObject lRibbonObject in lRibbonPillarObject)
            {
                CPoint lRibbonTileCoord = lRibbonObject.GetTilePosition();
                int lRibbonGroupID = this.GetTerrainGroupID(lRibbonTileCoord);
                if (lRibbonGroupID == inGroupID)
                {
                    lRibbonObject.GetRenderElementRef().SetIsVisible(false);
                    SCGameObjectManager.Instance.TerminateGameObject(lRibbonObject);
                }
            }
            lRibbonPillarObject.Clear();
            lRibbonPillarObject = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                   (uint)SCTerrainSubTypes.eSCTerrainTypePlotRibbonHead);

            foreach (SCGameObject lRibbonObject in lRibbonPillarObject)
            {
                CPoint lRibbonTileCoord = lRibbonObject.GetTilePosition();
                int lRibbonGroupID = this.GetTerrainGroupID(lRibbonTileCoord);
                if (lRibbonGroupID == inGroupID)
                {
                    lRibbonObject.GetRenderElementRef().SetIsVisible(false);
                    SCGameObjectManager.Instance.TerminateGameObject(lRibbonObject);
                }
            }


        }

        /// <summary>
        /// Reveals part of a plot by position in the manager's object list for the group: the first
        /// round(count × percent / 100) IDs are processed, grass and patch ground and parking lot
        /// patches are hidden, and other objects are shown. Group-specific extras run next, and the
        /// manager is then told the percentage.
        /// </summary>
        private void UnlockTerrainByPercent(int inPercentage, int inTerrainGroupID)
        {
            List<uint> lPlotObjectIds = SCGameObjectManager.Instance.GetObjectIdListForTerrainGroupID(inTerrainGroupID);

            // Math.Round rounds halves to even. Example with 7 objects: 15 gives 1, 30 gives 2, 50
            // gives round(3.5) = 4, 80 gives 6, 95 gives 7, 100 gives 7; with 5 objects, 50 gives
            // round(2.5) = 2.
            int lCount = (int)System.Math.Round(lPlotObjectIds.Count * ((double)inPercentage / (double)100));
            for (int i = 0; i < lCount; i++)
            {
                int lObjId = (int)lPlotObjectIds[i];
                // IDs are taken in list order, so which objects appear at each step follows the
                // order the manager returns; each listed ID must resolve to an object, since its
                // entity is read straight away.
                SCGameObject lSCGameObjectElem = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lObjId);
                SCGameEntity lSCGameEntity = lSCGameObjectElem.GetGameEntityRef();

                // The retain count condition belongs only to the parking lot patch test; all other
                // objects reach the else branch, where they are shown when their retain count is
                // not negative.
                if ((lSCGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeTerrain
                    && (lSCGameEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypePlotGrass
                    || lSCGameEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypePatch))
                    || (lSCGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart
                    && lSCGameEntity.GetEntitySubType() == (uint)SCParkingLotPartSubTypes.eSCParkingLotPartPatch
                    && lSCGameObjectElem.GetRetainCount() >= 0))
                {
                    if (lSCGameObjectElem != null && lSCGameObjectElem.GetRenderElementRef() != null)
                    {
                        lSCGameObjectElem.GetRenderElementRef().SetIsVisible(false);
                    }
                }
                else
                {
                    if (lSCGameObjectElem != null && lSCGameObjectElem.GetRetainCount() >= 0)
                    {
                        if (lSCGameObjectElem != null)
                        {
                            if (lSCGameObjectElem.GetRenderElementRef() != null)
                            {
                                lSCGameObjectElem.ShowObject();
                            }
                        }
                    }
                }
            }

            // Parking lot bricks in this group become visible only on a call with exactly 50
            // percent.
            if (inTerrainGroupID == (int)SCTerrainGroups.eSCTerrainGroupParkingLotExtension && inPercentage == 50)
            {
                List<SCGameObject> lParkingLotPartObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeParkingLotPart,
                       (uint)SCParkingLotPartSubTypes.eSCParkingLotPartBrick, (uint)inTerrainGroupID);
                for (int i = 0; i < lParkingLotPartObjects.Count; i++)
                {
                    if (lParkingLotPartObjects[i].GetRenderElementRef() != null)
                    {
                        lParkingLotPartObjects[i].GetRenderElementRef().SetIsVisible(true);
                    }
                }
            }
            else if (inTerrainGroupID == (int)SCTerrainGroups.eSCTerrainGroupGarden)
            {
                // Garden: decorative-type objects among the same first IDs are hidden, then every
                // object of entity 10066 or 10119 storing this group is hidden, whatever the
                // percentage.
                for (int i = 0; i < lCount; i++)
                {
                    int lObjId = (int)lPlotObjectIds[i];
                    SCGameObject lSCGameObjectElem = SCGameObjectManager.Instance.GetGameObjectFromId((uint)lObjId);
                    SCGameEntity lSCGameEntity = lSCGameObjectElem.GetGameEntityRef();

                    if (lSCGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                    {
                        lSCGameObjectElem.GetRenderElementRef().SetIsVisible(false);
                    }
                }

                List<SCGameObject> lFlowerObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10066u);

                List<SCGameObject> lTreeObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10119u);

                lFlowerObjects.AddRange(lTreeObjects);

                for (int i = 0; i < lFlowerObjects.Count; i++)
                {
                    if (lFlowerObjects[i].GetTerrainGroupID() == inTerrainGroupID)
                    {
                        if (lFlowerObjects[i].GetRenderElementRef() != null)
                            lFlowerObjects[i].GetRenderElementRef().SetIsVisible(false);
                    }
                }
            }
            else if (inTerrainGroupID == (int)SCTerrainGroups.eSCTerrainGroupLimitedEdition)
            {
                // These two groups each hide the objects of one fixed entity ID, together with a
                // nested child object, regardless of the percentage.
                HideObjectWithEntityId(10187u, inTerrainGroupID);
            }
            else if (inTerrainGroupID == (int)SCTerrainGroups.eSCTerrainGroupHarvestMaxima)
            {
                HideObjectWithEntityId(10190u, inTerrainGroupID);
            }


            // Sent on every call, including the 100 percent call made when a group finishes.
            SCGameObjectManager.Instance.TerrainPlotWithGroupIDUnlockProgress(inTerrainGroupID, inPercentage);
        }

        /// <summary>
        /// Hides each object with this entity ID and stored group, then deactivates the GameObject
        /// two levels below its parent game object.
        /// </summary>
        private void HideObjectWithEntityId(uint inEntityId, int inTerrainGroupID)
        {
            List<SCGameObject> lFlowerObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(inEntityId);
            for (int i = 0; i < lFlowerObjects.Count; i++)
            {
                if (lFlowerObjects[i].GetTerrainGroupID() == inTerrainGroupID)
                {
                    if (lFlowerObjects[i].GetRenderElementRef() != null)
                    {
                        CRenderElement lRenderElement = lFlowerObjects[i].GetRenderElementRef();
                        lRenderElement.SetIsVisible(false);

                        if (lRenderElement.mParGameObject.transform.GetChild(0) != null
                            && lRenderElement.mParGameObject.transform.GetChild(0).GetChild(0) != null)
                        {
                            GameObject animationTransform = lRenderElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                            if (animationTransform != null)
                            {
                                animationTransform.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the ground objects covering a plot before its fence, ribbon or sale board is
        /// placed; which objects go depends on the group. The parking lot extension, catering
        /// groups and garden select by the group stored on objects, while the meadow, limited
        /// edition, harvest maxima and all other groups select by the tile layer lookup. Other
        /// groups lose raw grass only.
        /// </summary>
        public void RemoveAllPatchesAndTerrainObjects(int inGroupID)
        {
            if (inGroupID == (int)SCTerrainGroups.eSCTerrainGroupParkingLotExtension)
            {
                // Parking lot extension: its parking lot patches go first, then raw grass and
                // landscape patches, all chosen by stored group.
                List<SCGameObject> lParkingLotPartObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeParkingLotPart,
                       (uint)inGroupID);
                for (int i = 0; i < lParkingLotPartObjects.Count; i++)
                {
                    SCGameObject lParkingLotPart = lParkingLotPartObjects[i];
                    SCGameEntity lParkingLotEntity = lParkingLotPart.GetGameEntityRef();
                    if (lParkingLotEntity.GetEntitySubType() == (uint)SCParkingLotPartSubTypes.eSCParkingLotPartPatch)
                    {
                        SCGameObjectManager.Instance.TerminateGameObject(lParkingLotPart);
                    }
                }

                lParkingLotPartObjects.Clear();
                lParkingLotPartObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                       (uint)inGroupID);
                for (int i = 0; i < lParkingLotPartObjects.Count; i++)
                {
                    SCGameObject lParkingLotPart = lParkingLotPartObjects[i];
                    SCGameEntity lParkingLotEntity = lParkingLotPart.GetGameEntityRef();
                    if (lParkingLotEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeRawGrass
                        || lParkingLotEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeLandscapePatchWithDecorative)
                    {
                        SCGameObjectManager.Instance.TerminateGameObject(lParkingLotPart);
                    }
                }

            }
            else if (inGroupID == (int)SCTerrainGroups.eSCTerrainGroupMeadow)
            {
                // Meadow: raw grass, patches and unveiling decoratives from the whole scene are
                // combined and then filtered by tile group; InsertRange at the current count
                // appends.
                List<SCGameObject> lParkingLotPartObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                       (uint)SCTerrainSubTypes.eSCTerrainTypeRawGrass);

                List<SCGameObject> lDecorativeMeadow = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                     (uint)SCTerrainSubTypes.eSCTerrainTypePatch);

                /// Add Decorative Meadows to the list as well 
                lParkingLotPartObjects.InsertRange(lParkingLotPartObjects.Count, lDecorativeMeadow);

                lDecorativeMeadow = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                    (uint)SCTerrainSubTypes.eSCTerrainTypeUnveilingDecorative);

                lParkingLotPartObjects.InsertRange(lParkingLotPartObjects.Count, lDecorativeMeadow);

                for (int i = 0; i < lParkingLotPartObjects.Count; i++)
                {
                    SCGameObject lParkingLotPart = lParkingLotPartObjects[i];
                    CPoint lParkingPosition = lParkingLotPart.GetTilePosition();

                    int lGroudId = this.GetTerrainGroupID(lParkingPosition);
                    if (lGroudId == inGroupID)
                    {
                        SCGameObjectManager.Instance.TerminateGameObject(lParkingLotPart);
                    }
                }
            }
            else if (inGroupID == (int)SCTerrainGroups.eSCTerrainGroupJazzBar
                || inGroupID == (int)SCTerrainGroups.eSCTerrainGroupBarParty
                || inGroupID == (int)SCTerrainGroups.eSCTerrainGroupSnackStreet)
            {
                // Catering plots also lose unveiling decoratives and unveiling FF objects, chosen
                // by stored group.
                List<SCGameObject> lParkingLotPartObjects = new List<SCGameObject>();
                lParkingLotPartObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                        (uint)inGroupID);
                for (int i = 0; i < lParkingLotPartObjects.Count; i++)
                {
                    SCGameObject lParkingLotPart = lParkingLotPartObjects[i];
                    SCGameEntity lParkingLotEntity = lParkingLotPart.GetGameEntityRef();
                    if (lParkingLotEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeRawGrass
                        || lParkingLotEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeLandscapePatchWithDecorative
                        || lParkingLotEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeUnveilingDecorative
                        || lParkingLotEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeUnveilingFF)
                    {
                        SCGameObjectManager.Instance.TerminateGameObject(lParkingLotPart);
                    }
                }
            }
            else if (inGroupID == (int)SCTerrainGroups.eSCTerrainGroupGarden)
            {
                // The garden also loses objects of entity 10066 or 10119 storing this group, the
                // same IDs UnlockTerrainByPercent hides for the garden.
                List<SCGameObject> lParkingLotPartObjects = new List<SCGameObject>();
                lParkingLotPartObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                        (uint)inGroupID);
                for (int i = 0; i < lParkingLotPartObjects.Count; i++)
                {
                    SCGameObject lParkingLotPart = lParkingLotPartObjects[i];
                    SCGameEntity lParkingLotEntity = lParkingLotPart.GetGameEntityRef();
                    if (lParkingLotEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeRawGrass
                        || lParkingLotEntity.GetEntitySubType() == (uint)SCTerrainSubTypes.eSCTerrainTypeLandscapePatchWithDecorative
                        || lParkingLotEntity.GetEntityID() == 10119u
                        || lParkingLotEntity.GetEntityID() == 10066u)
                    {
                        SCGameObjectManager.Instance.TerminateGameObject(lParkingLotPart);
                    }
                }
            }

            else if (inGroupID == (int)SCTerrainGroups.eSCTerrainGroupLimitedEdition
                || inGroupID == (int)SCTerrainGroups.eSCTerrainGroupHarvestMaxima)
            {
                // Limited edition and harvest maxima use the same three subtypes and tile filter
                // as the meadow.
                List<SCGameObject> lParkingLotPartObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                       (uint)SCTerrainSubTypes.eSCTerrainTypeRawGrass);

                List<SCGameObject> lDecorativePatches = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                     (uint)SCTerrainSubTypes.eSCTerrainTypePatch);

                lParkingLotPartObjects.InsertRange(lParkingLotPartObjects.Count, lDecorativePatches);

                lDecorativePatches = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                    (uint)SCTerrainSubTypes.eSCTerrainTypeUnveilingDecorative);

                lParkingLotPartObjects.InsertRange(lParkingLotPartObjects.Count, lDecorativePatches);

                for (int i = 0; i < lParkingLotPartObjects.Count; i++)
                {
                    SCGameObject lParkingLotPart = lParkingLotPartObjects[i];
                    CPoint lParkingPosition = lParkingLotPart.GetTilePosition();

                    int lGroudId = this.GetTerrainGroupID(lParkingPosition);
                    if (lGroudId == inGroupID)
                    {
                        SCGameObjectManager.Instance.TerminateGameObject(lParkingLotPart);
                    }
                }
            }


            else
            {
                // Any other group: only raw grass standing on its tiles.
                List<SCGameObject> lParkingLotPartObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                        (uint)SCTerrainSubTypes.eSCTerrainTypeRawGrass);
                for (int i = 0; i < lParkingLotPartObjects.Count; i++)
                {
                    SCGameObject lParkingLotPart = lParkingLotPartObjects[i];
                    CPoint lParkingPosition = lParkingLotPart.GetTilePosition();
                    int lGroudId = this.GetTerrainGroupID(lParkingPosition);
                    if (lGroudId == inGroupID)
                    {
                        SCGameObjectManager.Instance.TerminateGameObject(lParkingLotPart);
                    }
                }
            }
        }

        /// <summary>
        /// For the meadow, limited edition and harvest maxima, terminates patch-subtype terrain
        /// standing on the group's tiles; other groups are left untouched.
        /// </summary>
        public void RemoveAllGardenDecorative(int inGroupID)
        {
            if (inGroupID == (int)SCTerrainGroups.eSCTerrainGroupMeadow
                || inGroupID == (int)SCTerrainGroups.eSCTerrainGroupLimitedEdition
                || inGroupID == (int)SCTerrainGroups.eSCTerrainGroupHarvestMaxima)
            {
                List<SCGameObject> lFlowers = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain,
                 (uint)SCTerrainSubTypes.eSCTerrainTypePatch);

                for (int i = 0; i < lFlowers.Count; i++)
                {
                    SCGameObject lFlower = lFlowers[i];
                    CPoint lFlowerTileCoord = lFlower.GetTilePosition();
                    int lFlowerGroupID = this.GetTerrainGroupID(lFlowerTileCoord);
                    if (lFlowerGroupID == inGroupID)
                    {
                        SCGameObjectManager.Instance.TerminateGameObject(lFlower);
                    }
                }

            }
        }

        /// <summary>
        /// Restores unlock state from a save dictionary. Under "terrain_unlock", "unlocked_terrain"
        /// replaces the unlocked list, so group 0 stays only if it was saved, while
        /// "under_construction" and "group_before_unlock" are appended to the current lists. A
        /// top-level "unlkd_trrs" list then unlocks each group through AddUnlockedTerrainGroupID,
        /// which also notifies the object manager and sets the dirty flag. Missing keys and values
        /// of other types are skipped, except that "unlkd_trrs" must be a list.
        /// </summary>
        public void LoadSavedTerrainUnlockInfo(Dictionary<string, object> inJsonObject)
        {
            if (inJsonObject != null)
            {
                if (inJsonObject.ContainsKey("terrain_unlock"))
                {
                    Dictionary<string, object> lTerrainUnlockInfo =
                        inJsonObject["terrain_unlock"] as Dictionary<string, object>;

                    if (lTerrainUnlockInfo != null)
                    {
                        if (lTerrainUnlockInfo.ContainsKey("unlocked_terrain"))
                        {
                            List<object> lUnlockedTerrainObject =
                                lTerrainUnlockInfo["unlocked_terrain"] as List<object>;
                            if (lUnlockedTerrainObject != null)
                            {
                                // A new list is assigned rather than the old one cleared, so a
                                // list obtained earlier from GetUnlockedTerrainGroup no longer
                                // reflects the state.
                                this.mUnlockedTerrainGroup = new List<int>();
                                for (int i = 0; i < lUnlockedTerrainObject.Count; i++)
                                {
                                    this.mUnlockedTerrainGroup.Add(System.Convert.ToInt32(lUnlockedTerrainObject[i]));
                                }
                            }
                        }

                        if (lTerrainUnlockInfo.ContainsKey("under_construction"))
                        {
                            List<object> lUnderConstructionObject =
                                lTerrainUnlockInfo["under_construction"] as List<object>;
                            if (lUnderConstructionObject != null)
                            {
                                for (int i = 0; i < lUnderConstructionObject.Count; i++)
                                {
                                    // Convert.ToUInt32 throws an OverflowException for a negative
                                    // entry.
                                    this.mUnderConstructionTerrainObjectID.Add(System.Convert.ToUInt32(lUnderConstructionObject[i]));
                                }
                            }
                        }

                        if (lTerrainUnlockInfo.ContainsKey("group_before_unlock"))
                        {
                            List<object> lConstructedGroupIDObject =
                                lTerrainUnlockInfo["group_before_unlock"] as List<object>;
                            if (lConstructedGroupIDObject != null)
                            {
                                for (int i = 0; i < lConstructedGroupIDObject.Count; i++)
                                {
                                    // Restored groups are finished and revealed again by
                                    // UpdateConstructedTerrainToUnlock on the next update.
                                    this.mConstructedTerrainGroupsBeforeUnlock.Add(System.Convert.ToInt32(lConstructedGroupIDObject[i]));
                                }
                            }
                        }
                    }
                }

                if (inJsonObject.ContainsKey("unlkd_trrs"))
                {
                    List<object> lConstructedTerrains = inJsonObject["unlkd_trrs"] as List<object>;

                    for (int i = 0; i < lConstructedTerrains.Count; i++)
                    {
                        AddUnlockedTerrainGroupID(System.Convert.ToUInt32(lConstructedTerrains[i]));
                    }
                }
            }
        }

        /// <summary>
        /// Writes "terrain_unlock" into the writer when data is dirty, when a written save is still
        /// unacknowledged, or when inOnlyUpdated is false. State-two boards are first collected so
        /// their groups are saved, and afterwards the before-unlock list is cut back to its earlier
        /// length. Example: 1 pending group plus 2 collected gives 3 written, and RemoveRange(1, 2)
        /// leaves the original 1.
        /// </summary>
        public void SaveTerrainUnlockInfoToJSONWriter(Dictionary<string, object> inWriter, bool inOnlyUpdated, double inToken)
        {
            //Update Constructed Terrain To Unlock List
            int lPendingGroupCount = this.mConstructedTerrainGroupsBeforeUnlock.Count;
            // Collecting sets the dirty flag whenever any board is in state two, so a save made
            // while one exists always writes.
            this.CollectConstructedTerrainToUnlock();

            if (this.mIsDataUpdated || this.mIsSentToServer || !inOnlyUpdated)
            {
                Dictionary<string, object> lTerrainUnlockInfo = new Dictionary<string, object>();

                // Empty lists are left out of the dictionary, and a later load then leaves the
                // matching current list as it is.
                if (this.mUnlockedTerrainGroup.Count > 0)
                {
                    List<int> lUnlockedTerrainObject = new List<int>(this.mUnlockedTerrainGroup.Count);
                    foreach (int lGroupId in this.mUnlockedTerrainGroup)
                    {
                        lUnlockedTerrainObject.Add(lGroupId);
                    }

                    //Add To Save Dictionary
                    lTerrainUnlockInfo.Add("unlocked_terrain", lUnlockedTerrainObject.ToArray());
                }

                if (this.mUnderConstructionTerrainObjectID.Count > 0)
                {
                    List<int> lUnderConstructionObject = new List<int>(this.mUnderConstructionTerrainObjectID.Count);
                    foreach (uint lObjectId in this.mUnderConstructionTerrainObjectID)
                    {
                        // Object IDs are written as signed ints and read back with
                        // Convert.ToUInt32.
                        lUnderConstructionObject.Add((int)lObjectId);
                    }

                    //Add To Save Dictionary
                    lTerrainUnlockInfo.Add("under_construction", lUnderConstructionObject.ToArray());
                }


                if (this.mConstructedTerrainGroupsBeforeUnlock.Count > 0)
                {
                    List<int> lConstructedGroupIDObject = new List<int>();
                    foreach (int lGroupID in this.mConstructedTerrainGroupsBeforeUnlock)
                    {
                        lConstructedGroupIDObject.Add(lGroupID);
                    }

                    //Add To Save Dictionary
                    lTerrainUnlockInfo.Add("group_before_unlock", lConstructedGroupIDObject.ToArray());
                }

                //Add To Master Dictionary
                inWriter.Add("terrain_unlock", lTerrainUnlockInfo);
                // After writing, the dirty flag clears and the sent flag holds until
                // UpdatedToServer receives this token. Dictionary.Add throws if the writer already
                // holds a "terrain_unlock" key.
                this.mIsDataUpdated = false;
                this.mIsSentToServer = true;
                this.mUpdateToken = inToken;
            }
            // Groups collected only for this save are not kept for the next update.
            this.mConstructedTerrainGroupsBeforeUnlock.RemoveRange(lPendingGroupCount, this.mConstructedTerrainGroupsBeforeUnlock.Count - lPendingGroupCount);
        }

        /// <summary>
        /// Acknowledges a save: the sent flag clears only when the token matches the one stored by
        /// the last writing save, both cut to int first. Example: 1234.7 and 1234.2 both become
        /// 1234 and match; an older token leaves the flag set, so IsDataUpdated stays true.
        /// </summary>
        public void UpdatedToServer(double inToken)
        {
            if (this.mIsSentToServer && (int)inToken == (int)this.mUpdateToken)
            {
                this.mIsSentToServer = false;
            }
        }
        
        /// <summary>
        /// Completes the construction time without changing state: the start stamp moves back by
        /// the remaining seconds so elapsed equals the total. Example: total 600 and elapsed 200
        /// move the stamp 400 seconds earlier; remaining is then 0, so UpdateCallWhileConstruction
        /// finishes it only once at least one more second has passed. The ID must resolve to an
        /// object.
        /// </summary>
        public void ConstructTerrainInstantly(int inTerrainObjectID)
        {
            SCGameObject lTerrainObject = SCGameObjectManager.Instance.GetGameObjectFromId((uint)inTerrainObjectID);
            // A start time later than now is first reset to now, the same rule as in
            // UpdateCallWhileConstruction.
            int lProgressTimeIntervalSeconds = (int)(SCGameTimeManager.Instance().GetCurrentTime() - lTerrainObject.GetObjectStateStartTime());

            //Safety Check 
            if (lProgressTimeIntervalSeconds < 0)
            {
                lTerrainObject.SetObjectStateStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                lProgressTimeIntervalSeconds = 0;
            }

            int lTotalTimeIntervalSeconds = SCTerrainPlotConfigManager.Instance().GetUnlockConstructionTimeForTerrainPlot(lTerrainObject.GetTerrainGroupID());
            int lTimeDifference = lTotalTimeIntervalSeconds - lProgressTimeIntervalSeconds;
            lTerrainObject.SetObjectStateStartTime(lTerrainObject.GetObjectStateStartTime() - lTimeDifference);
        }

        /// <summary>
        /// Unlocks a group directly without construction: it joins the unlocked list, its raw
        /// ground objects are removed and every object of the plot is revealed. The parameter is
        /// used as a group ID throughout.
        /// </summary>
        public void UnlockTerrainWithGroupID(int inTerrainObjectID)
        {
            this.AddUnlockedTerrainGroupID((uint)inTerrainObjectID);
            this.RemoveAllPatchesAndTerrainObjects(inTerrainObjectID);
            this.UnlockTerrainByPercent(100, inTerrainObjectID);
        }

        /// <summary>
        /// Schedules one local notification per under-construction board with time left, firing
        /// after its remaining seconds; boards that cannot be found or are already past their time
        /// get none.
        /// </summary>
        public void AddAnyTerrainPlotRelatedLocalNotification()
        {
            if (this.mUnderConstructionTerrainObjectID.Count > 0)
            {
                foreach (uint inObjectID in this.mUnderConstructionTerrainObjectID)
                {
                    // Check Current Construction Status For Terrain Objects With IDs
                    SCGameObject lTerrainObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
                    if (lTerrainObject != null)
                    {
                        int lProgressTimeIntervalSeconds = (int)(SCGameTimeManager.Instance().GetCurrentTime() - lTerrainObject.GetObjectStateStartTime());
                        int lTotalTimeIntervalSeconds = SCTerrainPlotConfigManager.Instance().GetUnlockConstructionTimeForTerrainPlot(lTerrainObject.GetTerrainGroupID());
                        int lTimeIntervalToCheckTowards = lTotalTimeIntervalSeconds - lProgressTimeIntervalSeconds;

                        if (lTimeIntervalToCheckTowards > 0)
                        {
                            string lNotiText = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_PLOT_CONSTRUCT");

                            // When the lookup returns the key itself unchanged, no notification is
                            // scheduled.
                            if (lNotiText != "LOC_NOTI_PLOT_CONSTRUCT")
                                SCLocalNotificationManager.Instance.GenerateLocalNotification(lNotiText, lTimeIntervalToCheckTowards,
                                    0);
                        }
                    }
                }
            }
        }
    }
}
