using UnityEngine;
using System.Collections.Generic;

namespace Neuron
{

    /// <summary>
    /// Holds the map size, layers by name and tile sets keyed by first gid. Scaled tile sizes are
    /// mTileWidth/mTileHeight times mMapScale, truncated to int.
    /// </summary>
    public class CTileMap
    {
        internal int mWidth;
        internal int mHeight;
        internal float mMapScale;
        internal int mTileWidth;
        internal int mTileHeight;
        internal Dictionary<string, CTileMapLayer> mTileLayers;
        /// <summary>
        /// Besides first-gid keys, GetTileSetForGID adds cache entries keyed by looked-up gids, so
        /// this can hold more entries than mTileSetIds; walk tile sets through mTileSetIds.
        /// </summary>
        internal Dictionary<int, CTileSet> mTileSets;
        /// <summary>
        /// First gids in the order tile sets were added; chaining and lookup rely on this being
        /// ascending.
        /// </summary>
        internal List<int> mTileSetIds;
        internal int mTileObjectHeight;
        internal Dictionary<string, CRenderElement> mSceneRenderMap;

        public CTileMap()
        {
            mTileLayers = new Dictionary<string, CTileMapLayer>();
            mTileSets = new Dictionary<int, CTileSet>();
            mSceneRenderMap = new Dictionary<string, CRenderElement>();
            mTileSetIds = new List<int>(10);
        }

        public int GetMapWidth()
        {
            return mWidth;
        }

        public int GetMapHeight()
        {
            return mHeight;
        }

        public int GetMapTileWidth()
        {
            // Truncates: a 30 px tile at scale 1.25 gives 37, not 37.5.
            return (int)((float)mTileWidth * mMapScale);
        }

        public int GetMapTileHeight()
        {
            return (int)((float)mTileHeight * mMapScale);
        }

        public float GetMapScale()
        {
            return mMapScale;
        }

        public void SetMapScale(float inScale)
        {
            mMapScale = inScale;
        }

        public int GetTileObjectHeight()
        {
            return mTileObjectHeight;
        }

        public void SetTileObjectHeight(int inVal)
        {
            mTileObjectHeight = inVal;
        }

        /// <summary>
        /// Adds a new tileset to the map
        /// </summary>
        public void AddNewTileSet(string inTileSetImageName, string inTileSetName, int inImageWidth, int inImageHeight, int inTileWidth, int inTileHeight, CPoint inTileOffset)
        {
            CTileSet newTileSet = new CTileSet(inTileSetImageName, inTileSetName, inImageWidth, inImageHeight, inTileWidth, inTileHeight, inTileOffset);
            // The first tile set keeps the first gid its constructor gave it; each later one
            // starts right after the previous range. Example: last set at first gid 1 with 32
            // tiles gives 33.
            if (mTileSetIds.Count > 0)
            {
                //just add to the end
                int lastId = mTileSetIds[mTileSetIds.Count - 1];
                CTileSet lastTileSet = mTileSets[lastId];
                int firstGrid = lastTileSet.GetFirstGrid() + lastTileSet.GetTileCount();
                newTileSet.SetFirstGrid(firstGrid);
            }
            // Dictionary.Add throws if a tile set with this first gid already exists.
            mTileSets.Add(newTileSet.GetFirstGrid(), newTileSet);
            mTileSetIds.Add(newTileSet.GetFirstGrid());
        }

        /// <summary>
        /// retrieve a tile layer by its name
        /// </summary>
        public CTileMapLayer GetMapLayerByName(string inLayerName)
        {
            CTileMapLayer layer = null;
            if (mTileLayers.ContainsKey(inLayerName))
            {
                layer = mTileLayers[inLayerName];
            }
            return layer;
        }

        /// <summary>
        /// Converts a position point into a tile coordinate
        /// </summary>
        public CPoint TileCoordForPosition(CPoint inPos)
        {
            // Example with 64x32 scaled tiles, a 10-wide map and mTileObjectHeight h: mapCenter is
            // (320, h), position (352, h + 16) gives in-between coords (1, 1), sums (2, 0) and
            // tile (1, 0). PositionForTileCoord maps (1, 0) back to (352, h + 16).
            float mapTileWidth = (float)GetMapTileWidth();
            float mapTileHeight = (float)GetMapTileHeight();

            CSize mapDim = CGeometry.CSizeMake((float)mWidth * mapTileWidth, (float)mHeight * mapTileHeight);

            // Tile (0, 0) has its top vertex at the horizontal middle of the map and at
            // mTileObjectHeight vertically.
            CPoint mapCenter = CGeometry.CPointMake(mapDim.width / 2f, (float)mTileObjectHeight);

            CPoint pos;
            pos.x = inPos.x - mapCenter.x;
            pos.y = inPos.y - mapCenter.y;

            float inBetweenCoordx = (pos.x / (mapTileWidth / 2f));
            float inBetweenCoordy = (pos.y / (mapTileHeight / 2f));

            // Rotates the diamond grid into tile axes in half-tile steps, hence the division by 2
            // below.
            float tileCoordx = (inBetweenCoordx + inBetweenCoordy);
            float tileCoordy = (inBetweenCoordy - inBetweenCoordx);

            // Ceil decides which tile a boundary point falls into; swapping it for floor or round
            // shifts picks by one tile along edges.
            CPoint tileCoord = CGeometry.CPointMake(Mathf.Ceil(tileCoordx / 2f), Mathf.Ceil(tileCoordy / 2f));

            return tileCoord;
        }

        /// <summary>
        /// Converts a tile coordinate into a position point
        /// </summary>
        public CPoint PositionForTileCoord(CPoint inTileIndex)
        {
            float mapTileWidth = (float)GetMapTileWidth();
            float mapTileHeight = (float)GetMapTileHeight();
            CSize mapDim = CGeometry.CSizeMake((float)mWidth * mapTileWidth, (float)mHeight * mapTileHeight);
            CPoint mapCenter = CGeometry.CPointMake(mapDim.width / 2f, (float)mTileObjectHeight);

            CPoint viewPos = CGeometry.CPointMake(mapCenter.x, mapCenter.y);

            // Inverse of TileCoordForPosition: each step in x moves half a tile right and down,
            // each step in y half a tile left and down.
            CPoint pos = CGeometry.CPointMake(inTileIndex.x * (mapTileWidth / 2f) - inTileIndex.y * (mapTileWidth / 2f) + viewPos.x, inTileIndex.x * (mapTileHeight / 2f) + inTileIndex.y * (mapTileHeight / 2f) + viewPos.y);
            return pos;
        }

        /// <summary>
        /// returns a tileset for a given gid
        /// </summary>
        public CTileSet GetTileSetForGID(uint inGid)
        {
            CTileSet tileSetFound = null;

            //remove the flip bits
            uint gid = inGid & 0x1FFFFFFFu;

            if (mTileSets.Count > 0 && gid > 0)
            {
                // Hits when the gid equals a first gid or was cached by an earlier search.
                mTileSets.TryGetValue((int)gid, out tileSetFound);
                if (tileSetFound == null)
                {
                    //binary search
                    int lowIdx = 0;
                    int tileSetId = mTileSetIds[lowIdx];
                    tileSetFound = mTileSets[tileSetId];

                    int highIdx = mTileSetIds.Count - 1;
                    int tileSetIdHigh = mTileSetIds[highIdx];
                    CTileSet highTileSetFound = mTileSets[tileSetIdHigh];

                    // A gid from the last tile set's first gid on is that set's.
                    if (gid >= highTileSetFound.GetFirstGrid())
                    {
                        tileSetFound = highTileSetFound;
                    }

                    // While the gid lies past the low tile set, steps both ends inward one index per
                    // pass and tests each tile set's range [first gid, first gid + tile count).
                    while (gid >= tileSetFound.GetFirstGrid() + tileSetFound.GetTileCount() && gid < highTileSetFound.GetFirstGrid() && highIdx > 0)
                    {
                        highIdx -= 1;
                        lowIdx += 1;
                        tileSetId = mTileSetIds[lowIdx];
                        tileSetIdHigh = mTileSetIds[highIdx];
                        tileSetFound = mTileSets[tileSetId];
                        highTileSetFound = mTileSets[tileSetIdHigh];

                        if (gid >= tileSetFound.GetFirstGrid() && gid < (tileSetFound.GetFirstGrid() + tileSetFound.GetTileCount()))
                        {
                            break;
                        }
                        else if (gid >= highTileSetFound.GetFirstGrid() && gid < (highTileSetFound.GetFirstGrid() + highTileSetFound.GetTileCount()))
                        {
                            tileSetFound = highTileSetFound;
                            break;
                        }
                    }

                    // A search that ends on a tile set starting past the gid found none.
                    if (gid < tileSetFound.GetFirstGrid())
                    {
                        //not found in tile sets
                        tileSetFound = null;
                    }
                    else
                    {
                        //save this for quick access in future
                        mTileSets.Add((int)gid, tileSetFound);
                    }
                }
            }

            return tileSetFound;
        }

        /// <summary>
        /// retrieve tileset that matches the image name
        /// </summary>
        public CTileSet GetTileSetFromImageName(string inImageName)
        {
            CTileSet tileSet = null;
            for (int i = 0; i < mTileSetIds.Count; i++)
            {
                int tileSetId = mTileSetIds[i];
                CTileSet aTileSet = mTileSets[tileSetId];
                string imageName = aTileSet.GetTileSetImageName();
                // Compares the bare file name: "maps/court.png" matches "court". The image name
                // needs a dot after its last slash, otherwise the Substring length is negative and
                // it throws.
                int slashPos = imageName.LastIndexOf("/");
                int dotPos = imageName.LastIndexOf(".");
                string stripped = imageName.Substring(slashPos + 1, (dotPos - slashPos - 1));
                if (stripped == inImageName)
                {
                    tileSet = aTileSet;
                    break;
                }
            }
            return tileSet;
        }

        /// <summary>
        ///  get the tileset that belongs to the GID at a certain tile coordinate
        /// </summary>
        /// <param name="inTileCoord">In tile coordinate.</param>
        /// <param name="inLayerName">In layer name.</param>
        public CTileSet GetTileSetForTileCoord(CPoint inTileCoord, string inLayerName)
        {
            CTileSet tileSet = null;
            // The layer name must exist here and in the methods below; an unknown name leaves
            // layer null and the next call throws.
            CTileMapLayer layer = GetMapLayerByName(inLayerName);
            uint gid = layer.GetGIDAtTileCoord(inTileCoord);
            tileSet = GetTileSetForGID(gid);
            return tileSet;
        }

        /// <summary>
        ///  get the tile index that belongs to the GID at a certain tile coordinate
        /// </summary>
        /// <param name="inTileCoord">In tile coordinate.</param>
        /// <param name="inLayerName">In layer name.</param>
        public int GetTileIndexForTileCoord(CPoint inTileCoord, string inLayerName)
        {
            int tileIndex = -1;
            CTileMapLayer layer = GetMapLayerByName(inLayerName);
            uint gid = layer.GetGIDAtTileCoord(inTileCoord);
            CTileSet tileSet = GetTileSetForGID(gid);
            if (tileSet != null)
            {
                tileIndex = tileSet.GetTileIndexForGID(gid);
            }
            return tileIndex;
        }

        /// <summary>
        /// get tile properties for certain tile coordinate
        /// </summary>
        /// <param name="inTileCoord">In tile coordinate.</param>
        /// <param name="inLayerName">In layer name.</param>
        /// <param name="outTileProperties">Out tile properties.</param>
        public bool GetTilePropertiesForTileCoord(CPoint inTileCoord, string inLayerName, ref Dictionary<string, string> outTileProperties)
        {
            int tileIndex = -1;
            CTileMapLayer layer = GetMapLayerByName(inLayerName);
            uint gid = layer.GetGIDAtTileCoord(inTileCoord);
            CTileSet tileSet = GetTileSetForGID(gid);
            bool success = false;
            if (tileSet != null)
            {
                tileIndex = tileSet.GetTileIndexForGID(gid);
                // outTileProperties is replaced with whatever the tile set returns; on false it is
                // left untouched.
                outTileProperties = tileSet.GetTileProperties(tileIndex);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Gets the tile map data for a range of tiles.
        /// </summary>
        public List<List<uint>> GetTileMapData(CPoint inTileCoord, CSize inRangeSize, string inLayerName)
        {
            CTileMapLayer layer = GetMapLayerByName(inLayerName);
            return layer.GetDataForRange(inTileCoord, inRangeSize);
        }

        /// <summary>
        /// Gets the tile map data tile indices for a range of tiles.
        /// </summary>
        public List<List<uint>> GetTileMapDataTileIndices(CPoint inTileCoord, CSize inRangeSize, string inLayerName)
        {
            CTileMapLayer layer = GetMapLayerByName(inLayerName);
            List<List<uint>> tileMapData = layer.GetDataForRange(inTileCoord, inRangeSize);
            // The outer list has one entry per unit of width and each inner list one per unit of
            // height, matching how the range data is indexed here. Empty or unknown gids become 0.
            int rowCount = (int)inRangeSize.width;
            int columnCount = (int)inRangeSize.height;
            List<List<uint>> tileIndices = new List<List<uint>>(rowCount);
            //convert the tile map data to tile indices
            for (int col = 0; col < rowCount; col++)
            {
                tileIndices.Add(new List<uint>(columnCount));
                for (int row = 0; row < columnCount; row++)
                {
                    CTileSet tileSet = GetTileSetForGID(tileMapData[col][row]);
                    if (tileSet != null)
                    {
                        tileIndices[col].Add((uint)tileSet.GetTileIndexForGID(tileMapData[col][row]));
                    }
                    else
                    {
                        tileIndices[col].Add(0);
                    }
                }
            }
            return tileIndices;
        }

        /// <summary>
        /// Returns the view size of the given tile size in scene coordinates.
        /// </summary>
        /// <returns>.</returns>
        /// <param name="inTileSize">In tile size.</param>
        public CSize GetSizeForTileSize(CSize inTileSize)
        {
            CSize returnSize = CGeometry.CSizeMake(inTileSize.width * GetMapTileWidth(), inTileSize.height * GetMapTileHeight());
            return returnSize;
        }

        /// <summary>
        /// Returns "the view" size of the given rectangle by calculating in terms of the length of the isometric tile's diagonal size.
        /// For example, setting the size for a basketball court game, a 3x5 grid size sets the width to 3 * length of diagonal tile width and 5 * length of the diagonal tile height.
        /// This method is used as a reference together with GetTileSizeForSize() method (reverse calculation).
        /// </summary>
        /// <returns>.</returns>
        /// <param name="inTileSize">In tile size.</param>
        public CSize GetRectSizeForTileSize(CSize inTileSize)
        {
            // Example with 64x32 scaled tiles: half sizes 32 and 16, diagonal sqrt(1280) ≈ 35.78,
            // so a 3x5 size gives about 107.3 x 178.9.
            float tileWidthDiag = GetMapTileWidth() / 2f;
            float tileHeightDiag = GetMapTileHeight() / 2f;
            float tileDiagonal = Mathf.Sqrt(tileWidthDiag * tileWidthDiag + tileHeightDiag * tileHeightDiag);
            CSize returnSize = CGeometry.CSizeMake(inTileSize.width * tileDiagonal, inTileSize.height * tileDiagonal);
            return returnSize;
        }

        /// <summary>
        /// Returns the tile size based on a given view size
        /// </summary>
        /// <returns>The tile size for size.</returns>
        /// <param name="inEleSize">In ele size.</param>
        public CSize GetTileSizeForSize(CSize inEleSize)
        {
            CSize returnSize = CGeometry.CSizeMake(inEleSize.width / GetMapTileWidth(), inEleSize.height / GetMapTileHeight());
            return returnSize;
        }

        //helper function that returns the cell frame
        public CRect GetCellFrame(CTileMapLayer inLayerInfo, int inTilePosX, int inTilePosY, CTileSet inTileSet)
        {
            float mapTileWidth = (float)GetMapTileWidth();
            float mapTileHeight = (float)GetMapTileHeight();

            // Uses the layer's size rather than mWidth/mHeight; the two must agree for frames to
            // line up with TileCoordForPosition.
            CSize mapDim = CGeometry.CSizeMake(inLayerInfo.GetLayerSize().width * mapTileWidth, inLayerInfo.GetLayerSize().height * mapTileHeight);

            CPoint mapCenter = CGeometry.CPointMake(mapDim.width / 2f, (float)mTileObjectHeight);
            // Shifts left by half a map tile so the frame's x is the cell's left edge, and offsets
            // y by half a map tile minus the image height so images taller than a map tile keep
            // the same bottom edge.
            CPoint viewPos = CGeometry.CPointMake(mapCenter.x - mapTileWidth / 2f, mapCenter.y + mapTileHeight / 2f - (float)inTileSet.GetTileHeight());
            // The tile set's own tile size and offset are used unscaled, while cell spacing uses
            // the scaled map tile size.
            CRect inFrame = CGeometry.CRectMake(inTilePosX * (mapTileWidth / 2f) - inTilePosY * (mapTileWidth / 2f) + viewPos.x + inTileSet.GetTileOffset().x, inTilePosX * (mapTileHeight / 2f) + inTilePosY * (mapTileHeight / 2f) + viewPos.y + inTileSet.GetTileOffset().y, inTileSet.GetTileWidth(), inTileSet.GetTileHeight());
            return inFrame;
        }

        public void PrepareRenderElement(CRenderElement inElement, CTileMapLayer inLayerInfo, uint inTileID, int inTilePosX, int inTilePosY, string inAssetPath)
        {
            // Bit 31 mirrors the texture: the rect origin moves to the tile's right edge and its
            // width is negated.
            bool inFlipVertically = (inTileID & ((uint)1 << 31)) == ((uint)1 << 31);
            uint gid = inTileID & 0x1FFFFFFFu;

            CTileSet tileSet = GetTileSetForGID(gid);
            if (gid > 0)
            {
                CRect viewRect = GetCellFrame(inLayerInfo, inTilePosX, inTilePosY, tileSet);
                inElement.SetFrame(viewRect);
                inElement.SetColor(CGeometry.CRectMake(1.0f, 1.0f, 1.0f, 1.0f));
                string imageName = tileSet.GetTileSetImageName();
                int slashPos = imageName.LastIndexOf("/");
                // Keeps the extension, unlike GetTileSetFromImageName; inAssetPath must end with
                // its own separator.
                string stripped = imageName.Substring(slashPos + 1, imageName.Length - (slashPos + 1));


                List<string> texList = new List<string>(1);
                texList.Add(inAssetPath + stripped);
                inElement.SetGraphics(texList);
                // Tiles are read row by row from the sheet. Example: 32x32 tiles, 256 px sheet,
                // gid 10 past the first gid: 320 % 256 = 64 for x, and 320 / 256 = row 1, so y =
                // 32.
                int imageX = tileSet.GetTileWidth() * ((int)gid - tileSet.GetFirstGrid()) % tileSet.GetImageWidth();
                int imageY = tileSet.GetTileWidth() * ((int)gid - tileSet.GetFirstGrid()) / tileSet.GetImageWidth() * tileSet.GetTileHeight();
                if (inFlipVertically)
                {
                    inElement.SetTex(CGeometry.CRectMake(imageX + tileSet.GetTileWidth(), imageY, -tileSet.GetTileWidth(), tileSet.GetTileHeight()));
                }
                else
                {
                    inElement.SetTex(CGeometry.CRectMake(imageX, imageY, tileSet.GetTileWidth(), tileSet.GetTileHeight()));
                }

                //set the zorder based off position. Isometric, items lower on the screen are placed on top
                inElement.SetZOrder(inTilePosX + inTilePosY);
            }
        }

        ///  return a list of all map layer names
        public List<string> GetLayerNames()
        {
            List<string> names = new List<string>(mTileLayers.Count);
            foreach (KeyValuePair<string, CTileMapLayer> pair in mTileLayers)
            {
                names.Add(pair.Key);
            }
            return names;
        }

        public void MapRenderElementForLayer(CTileMapLayer inlayerInfo, CRenderElement inElement)
        {
            // The first element registered for a layer name wins; later ones are ignored until
            // ClearLayerMapToRenderElement.
            if (!mSceneRenderMap.ContainsKey(inlayerInfo.GetLayerName()))
            {
                mSceneRenderMap.Add(inlayerInfo.GetLayerName(), inElement);
            }
        }

        public void ClearLayerMapToRenderElement()
        {
            mSceneRenderMap.Clear();
        }

        public CRenderElement GetTileMapLayerRenderElement(string inLayerName)
        {
            CRenderElement layerElement = null;
            if (mSceneRenderMap.ContainsKey(inLayerName))
            {
                layerElement = mSceneRenderMap[inLayerName];
            }
            return layerElement;
        }

        //loading the map

        public void LoadTilesetsFromJSON(List<Dictionary<string, System.Object>> inJsonValue)
        {
            for (int i = 0; i < inJsonValue.Count; i++)
            {
                CTileSet tileSet = new CTileSet();
                Dictionary<string, System.Object> tileSetData = inJsonValue[i];
                tileSet.LoadTilesetFromJSON(tileSetData);
                // A duplicate first gid throws here, outside the try, ending the load. Tile sets
                // must arrive in ascending first-gid order for GetTileSetForGID.
                mTileSets.Add(tileSet.GetFirstGrid(), tileSet);
                try
                {
                    mTileSetIds.Add(tileSet.GetFirstGrid());
                }
                catch (System.Exception tileSetException)
                {
                    DebugLog.Log(tileSetException.Message);
                }
            }
        }

    }
}
