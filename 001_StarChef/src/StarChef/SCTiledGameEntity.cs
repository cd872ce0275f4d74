/*
 * Extends SCGameEntity with a tile footprint, the tile regions the entity may stand on, a cell gap
 * and per-level upgrade records, all read by InitFromJSON. IsTileFree and IsAllowedRegion look up
 * the region of a tile on the TileSpec layer of the current tile map, and accept only a
 * non-negative region found in the placement list. IsTileFree also requires unlocked terrain and
 * then defers to SCObjectLayerManager. Getters return the stored objects themselves.
 */
namespace StarChef
{
    #region SCTiledGameEntity

    using System.Collections.Generic;
    using Neuron;
    using System;

    public class SCTiledGameEntity : SCGameEntity
    {
        #region Construction/Destruction

        /// <summary>
        /// Defaults give a 1 by 1 footprint, zero cell gap and empty lists for JSON that omits
        /// these keys.
        /// </summary>
        public SCTiledGameEntity()
        {
            mPlacementRegions               = new List<SCTileRegions>();
            mEntityLevelUpgradeInfoList     = new List<SCEntityLevelUpgradeInfo>();
            mDimensions                     = CGeometry.CSizeMake(1, 1);
            mCellGap = 0;
        }
        #endregion

        #region Private Data Members

        private CSize mDimensions;
        private List<SCTileRegions> mPlacementRegions;
        private List<SCEntityLevelUpgradeInfo> mEntityLevelUpgradeInfoList;
        private int mCellGap = 0;

        #endregion

        #region Public Methods

        public CSize GetDimension()
        {
            return mDimensions;
        }

        public bool CanPlaceInRegion(SCTileRegions inRegion)
        {
            return mPlacementRegions.Contains(inRegion);
        }
        #endregion
        #region Overriden/Implemented Methods from SCGameEntity

        public override void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            // A null dictionary keeps every default and skips the base class initialization as
            // well.
            if (null != inJsonValue)
            {
                // Super class initialization
                base.InitFromJSON(inJsonValue);

                if (inJsonValue.ContainsKey("dimension"))
                {
                    string dimStr = inJsonValue["dimension"] as string;
                    mDimensions = CGeometry.CSizeFromString(dimStr);
                }


                if (inJsonValue.ContainsKey("placement_regions"))
                {
                    // Each region is a JSON number converted to int and cast to SCTileRegions.
                    // Entries are appended, so a second load adds them again.
                    List<Object> _regions = inJsonValue["placement_regions"] as List<Object>;
                    for (int i = 0; i < _regions.Count; i++)
                    {
                        mPlacementRegions.Add((SCTileRegions)Convert.ToInt32(_regions[i]));
                    }
                }

                if (inJsonValue.ContainsKey("cell_gap"))
                {
                    mCellGap = Convert.ToInt32(inJsonValue["cell_gap"]);
                }

                if (inJsonValue.ContainsKey("l_infs"))
                {
                    // Records keep file order, so GetEntityLevelUpgradeInfoForLevel returns the
                    // first one whose level matches.
                    List<Object> list = inJsonValue["l_infs"] as List<object>;
                    for (int index = 0; index < list.Count; index++)
                    {
                        SCEntityLevelUpgradeInfo info = new SCEntityLevelUpgradeInfo();
                        info.InitFromJSON(list[index] as Dictionary<string, object>);
                        mEntityLevelUpgradeInfoList.Add(info);
                    }
                }
            }
        }

        /// <summary>
        /// When the terrain at the tile is locked it returns false and leaves both out parameters
        /// untouched. Example: with placement regions {2, 5}, a TileSpec index of 5 passes and the
        /// object layer check decides, possibly filling outBlockingObjectId. An index of 3 or -1
        /// returns false and writes that index to outMarkedRegion.
        /// </summary>
        public virtual bool IsTileFree(CPoint inTileCoord, int inLayer, int inRegion, ref SCTileRegions outMarkedRegion, ref int outBlockingObjectId, bool inShouldCheckSpecial = false)
        {
            SCTileMapScene tileMapScene             = SCGameObjectManager.Instance.GetTileMapScene();
            CTileMap tileMap                        = tileMapScene.GetTileMapInfo();
            SCTileRegions tileRegion                = (SCTileRegions)tileMap.GetTileIndexForTileCoord(inTileCoord, SCGameHeader.kTileSpecLayerName);
            List<SCTileRegions> placementRegions    = GetPlacementRegions();
             
            bool canPlace = false;
            
            if (SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(inTileCoord))
            {
	            // A negative index means the tile has no region on the TileSpec layer, so canPlace
	            // stays false.
	            if ((int)tileRegion >= 0)
	            {
	                for (int i = 0; i < placementRegions.Count; i++)
	                {
	                    if (placementRegions[i] == tileRegion)
	                    {
	                        canPlace = true;
	                        break;
	                    }
	                }
	            }

	            if (canPlace)
	            {
		            canPlace = SCObjectLayerManager.Instance.CanPlaceObjectAtLocation(inTileCoord, (SCGameObjectLayer)inLayer, (uint)inRegion, ref outBlockingObjectId, inShouldCheckSpecial);
	            }
	            else
	            {
		            outMarkedRegion = tileRegion;
	            }
	        }
            return canPlace;
        }

        /// <summary>
        /// Runs the same region test as IsTileFree without the unlock and object checks, so it can
        /// accept a locked or occupied tile.
        /// </summary>
        public bool IsAllowedRegion(CPoint inTileCoord)
        {
            SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
            CTileMap tileMap = tileMapScene.GetTileMapInfo();
            SCTileRegions tileRegion = (SCTileRegions)tileMap.GetTileIndexForTileCoord(inTileCoord, SCGameHeader.kTileSpecLayerName);
            List<SCTileRegions> placementRegions = GetPlacementRegions();

            bool retVal = false;

            if ((int)tileRegion >= 0)
            {
                for (int i = 0; i < placementRegions.Count; i++)
                {
                    if (placementRegions[i] == tileRegion)
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }

        public List<SCTileRegions> GetPlacementRegions()
        {
            return mPlacementRegions;
        }

        public int GetCellGap()
        {
            return mCellGap;
        }

        /// <summary>
        /// Linear search returning the first matching record, or null when no record has that
        /// level.
        /// </summary>
        public SCEntityLevelUpgradeInfo GetEntityLevelUpgradeInfoForLevel(int inLevel)
        {
            SCEntityLevelUpgradeInfo info = null;
            for (int index = 0; index < mEntityLevelUpgradeInfoList.Count; index++)
            {
                if (mEntityLevelUpgradeInfoList[index].GetEntityLevelNumber() == inLevel)
                {
                    info = mEntityLevelUpgradeInfoList[index];
                    break;
                }
            }

            return info;
        }
        #endregion
    }
}
#endregion
