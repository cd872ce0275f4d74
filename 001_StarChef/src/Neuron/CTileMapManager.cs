/*
 * Turns a tile map asset into a CTileMap, then into scene objects. LoadTileMapFromFile reads the
 * asset's bytes through Resources and parses a fixed binary layout of header, layers and tilesets
 * into the map's internal fields. LoadTileMapToScene then builds one element per tile layer, with
 * a touch-enabled child for each non-empty cell, and records each layer element on the map.
 * GetMapTileIndex and IsInsideMapLayer run the isometric projection backwards to place an element
 * on the grid. ReleaseTileMap empties the map's collections.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Neuron
{
    /// <summary>
    /// Manages the loading of tile maps
    /// </summary>
    public class CTileMapManager
    {
        /// <summary>
        /// Created on the first Instance() call; the private constructor leaves Instance() as the
        /// only way to get a manager.
        /// </summary>
        private static CTileMapManager _instance = null;
        private CTileMapManager()
        {
        }

        public static CTileMapManager Instance()
        {
            if (_instance == null)
            {
                _instance = new CTileMapManager();
            }
            return _instance;
        }

        byte[] ReadTileMap(string file)
        {
            byte[] byteArray = null;
            // Resources.Load wants a path relative to a Resources folder with no extension, so
            // "Assets/Resources/Maps/level1.bytes" becomes "Maps/level1". A path without
            // "/Resources/" is passed on unchanged.
            int dirIndex = file.LastIndexOf("/Resources/");
            if (dirIndex >= 0)
            {
                file = file.Substring(dirIndex + "/Resources/".Length);
                file = CUtilities.StringByDeletingPathExtenstion(file);
            }
            TextAsset loadedTileMap = Resources.Load(file, typeof(TextAsset)) as TextAsset;
            // Returns null when no TextAsset loads; the asset is unloaded only after its bytes are
            // taken.
            if (null != loadedTileMap)
            {
                byteArray = loadedTileMap.bytes;
                Resources.UnloadAsset(loadedTileMap);
            }
            return byteArray;
        }

        /// <summary>
        /// Loads a saved tile map from storage.
        /// </summary>
        /// <returns>The filled tile map.</returns>
        /// <param name="inString">In string.</param>
        public CTileMap LoadTileMapFromFile(string inString)
        {
            CTileMap newTileMap = null;
            string path = CPathUtilities.GetEffectivePathForPath(inString);
            byte[] byteData = ReadTileMap(path);
            // No asset means the caller gets null, not an empty map.
            if (byteData == null)
            {
                return null;
            }
            if (newTileMap == null)
            {
                newTileMap = new CTileMap();
            }


            using (MemoryStream memStr = new MemoryStream(byteData))
            {
                using (BinaryReader inFile = new BinaryReader(memStr))
                {
                    // The layout has no field markers, so reads must follow the written order
                    // exactly; version, orientation and opacity are read only to move the stream
                    // past them.
                    int version = inFile.ReadInt32();

                    newTileMap.mWidth = inFile.ReadInt32();
                    newTileMap.mHeight = inFile.ReadInt32();
                    string orientation = inFile.ReadString();
                    newTileMap.mTileWidth = inFile.ReadInt32();
                    newTileMap.mTileHeight = inFile.ReadInt32();

                    int layers = inFile.ReadInt32();
                    for (int i = 0; i < layers; i++)
                    {
                        CTileMapLayer layer = new CTileMapLayer();
                        layer.mLayerName = inFile.ReadString();
                        string layerType = inFile.ReadString();
                        layer.mLayerWidth = inFile.ReadInt32();
                        layer.mLayerHeight = inFile.ReadInt32();
                        layer.mLayerOrigin.x = inFile.ReadInt32();
                        layer.mLayerOrigin.y = inFile.ReadInt32();
                        double opacity = inFile.ReadDouble();
                        layer.mIsVisible = inFile.ReadBoolean();
                        int numTiles = inFile.ReadInt32();
                        for (int j = 0; j < numTiles; j++)
                        {
                            int index = inFile.ReadInt32();
                            uint gid = inFile.ReadUInt32();
                            // Keys are row-major cell indices, and gids are stored with their flip
                            // bits; PrepareRenderElement masks those bits later.
                            layer.mTileData.Add(index, gid);
                        }
                        // Only "tilelayer" records enter mTileLayers; other layers are parsed just
                        // to stay aligned. A repeated tile layer name makes Dictionary.Add throw.
                        if (string.Compare(layerType, "tilelayer") == 0)
                        {
                            newTileMap.mTileLayers.Add(layer.GetLayerName(), layer);
                        }
                    }

                    layers = inFile.ReadInt32();
                    for (int i = 0; i < layers; i++)
                    {
                        CTileSet tileSet = new CTileSet();
                        tileSet.mFirstGrid = inFile.ReadInt32();
                        tileSet.mTileSetImageName = inFile.ReadString();
                        tileSet.mImageWidth = inFile.ReadInt32();
                        tileSet.mImageHeight = inFile.ReadInt32();
                        tileSet.mMargin = inFile.ReadInt32();
                        tileSet.mTileSetName = inFile.ReadString();
                        tileSet.mSpacing = inFile.ReadInt32();
                        tileSet.mTileWidth = inFile.ReadInt32();
                        tileSet.mTileHeight = inFile.ReadInt32();
                        tileSet.mTileOffset = new CPoint(0f, 0f);
                        // A positive flag means an x,y offset pair follows; otherwise the offset
                        // stays (0, 0).
                        int offsetVal = inFile.ReadInt32();
                        if (offsetVal > 0)
                        {
                            CPoint offset;
                            offset.x = inFile.ReadInt32();
                            offset.y = inFile.ReadInt32();
                            tileSet.mTileOffset = offset;
                        }
                        int numTiles = inFile.ReadInt32();
                        for (int j = 0; j < numTiles; j++)
                        {
                            string tileId = inFile.ReadString();
                            int numProperties = inFile.ReadInt32();
                            Dictionary<string, string> properties = new Dictionary<string, string>();
                            for (int k = 0; k < numProperties; k++)
                            {
                                string propName = inFile.ReadString();
                                string propVal = inFile.ReadString();
                                properties.Add(propName, propVal);
                            }
                            // Tile ids arrive as strings, and Convert.ToInt32 throws on
                            // non-numeric text; a repeated id or property name throws from
                            // Dictionary.Add.
                            tileSet.mTileProperties.Add(System.Convert.ToInt32(tileId), properties);
                        }
                        // Counts columns times rows with integer division, so partial edge tiles
                        // are dropped: a 520x256 image of 64x32 tiles gives 8 * 8 = 64. A zero
                        // tile size throws DivideByZeroException.
                        tileSet.mTileCount = tileSet.mImageWidth / tileSet.mTileWidth * (tileSet.mImageHeight / tileSet.mTileHeight);
                        // The key is the first gid that GetTileSetForGID looks up, and a repeated
                        // first gid throws. mTileSetIds keeps file order, which that search treats
                        // as ascending.
                        newTileMap.mTileSets.Add(tileSet.GetFirstGrid(), tileSet);
                        try
                        {
                            newTileMap.mTileSetIds.Add(tileSet.GetFirstGrid());
                        }
                        catch (System.Exception tileSetException)
                        {
                            DebugLog.Log(tileSetException.Message);
                        }
                    }

                    newTileMap.mMapScale = 1f;
                    // Sets the vertical centre used by the position conversions: 20 rows of 32 px
                    // give 640 / 6 = 106 (integer division).
                    newTileMap.mTileObjectHeight = (newTileMap.mHeight * newTileMap.mTileHeight) / 6;
                }
            }

            return newTileMap;
        }

        public void LoadTileMapToScene(CTileMap inTileMap, CRenderScene inScene, string inImagePath)
        {
            if (inTileMap != null)
            {
                //do each layer in the map
                foreach (KeyValuePair<string, CTileMapLayer> layerPair in inTileMap.mTileLayers)
                {
                    CTileMapLayer mapLayer = layerPair.Value;
                    //get the size of the map in render space
                    CRenderElement mapLayerElement = new GameObject().AddComponent<CRenderElement>();
                    mapLayerElement.SetColor(CGeometry.CRectMake(1.0f, 0, 0, 0));
                    // For example, a 10x10 layer of 64x32 tiles spans 640x320, plus
                    // mTileObjectHeight, the offset GetCellFrame adds to every tile.
                    CSize mapSize = CGeometry.CSizeMake(mapLayer.mLayerWidth * inTileMap.mTileWidth, mapLayer.mLayerHeight * inTileMap.mTileHeight);
                    mapSize.height += inTileMap.mTileObjectHeight;
                    mapLayerElement.SetFrame(CGeometry.CRectMake(mapLayer.mLayerOrigin.x, mapLayer.mLayerOrigin.y, mapSize.width, mapSize.height));


                    mapLayerElement.SetIsVisible(mapLayer.mIsVisible);
                    // Cells are looked up by row-major index, so x = 3, y = 2 on a 10-wide map
                    // reads key 23.
                    for (int y = 0; y < inTileMap.mHeight; y++)
                    {
                        for (int x = 0; x < inTileMap.mWidth; x++)
                        {

                            //create a tile object if necessary
                            uint idx = mapLayer.mTileData[y * inTileMap.mWidth + x];
                            // A gid of 0 marks an empty cell, which gets no element.
                            if (idx > 0)
                            {
                                CControlElement tileElement = new GameObject().AddComponent<CControlElement>();
                                inTileMap.PrepareRenderElement(tileElement.renderElement, mapLayer, idx, x, y, inImagePath);
                                tileElement.AddTarget(new CControlElement.TouchHandler(inScene.HandleTouchBeginEvent), CTouchEventType.CTouchBegin);
                                tileElement.AddTarget(new CControlElement.TouchHandler(inScene.HandleTouchEndEvent), CTouchEventType.CTouchEnd);
                                tileElement.SetIsActive(true);
                                mapLayerElement.AddChild(tileElement.renderElement);
                            }
                        }
                    }
                    mapLayerElement.SetZOrder(100.0f);

                    inScene.renderElement.AddChild(mapLayerElement);
                    // MapRenderElementForLayer keeps an existing entry for this name, so loading a
                    // map twice leaves the first element registered.
                    inTileMap.MapRenderElementForLayer(mapLayer, mapLayerElement);
                }
            }
        }

        public void AddTileToMap(CRenderElement inElement, CRenderElement inRenderLayer, CPoint inTileIndex)
        {
            if (inRenderLayer != null && inElement != null)
            {
                // A child with the same tag already present is not added again, and only its z
                // order changes. Tile (3, 4) gets z order 7.
                if (inRenderLayer.ChildWithTag(inElement.GetTag()) == null)
                {
                    inRenderLayer.AddChild(inElement);
                }

                inElement.SetZOrder((int)(inTileIndex.x + inTileIndex.y));
            }
        }

        public CPoint GetMapTileIndex(CRenderElement inElement, CTileMap inMapInfo, string inLayerName, CTileSet inTileSet)
        {
            // Returned when the map or element is null or the layer is unknown; IsInsideMapLayer
            // depends on it lying off the grid.
            CPoint mapTileIndex = CGeometry.CPointMake(-1f, -1f);
            if (inMapInfo != null && inElement != null && inMapInfo.mTileLayers.ContainsKey(inLayerName))
            {
                CTileMapLayer layer = inMapInfo.mTileLayers[inLayerName];
                CSize mapDim = CGeometry.CSizeMake(layer.mLayerWidth * inMapInfo.mTileWidth, layer.mLayerHeight * inMapInfo.mTileHeight);
                // Reverses the isometric placement using raw tile sizes without map scale. The
                // origin is taken relative to the map centre, shifted down by the frame height,
                // and corrected by the tileset offset.
                CPoint mapCenter = CGeometry.CPointMake(mapDim.width / 2f, (float)inMapInfo.mTileObjectHeight);
                CRect frame = inElement.GetFrame();
                frame.origin.x -= mapCenter.x;
                frame.origin.y -= mapCenter.y - frame.size.height;
                if (inTileSet != null)
                {
                    frame.origin.x -= inTileSet.mTileOffset.x;
                    frame.origin.y -= inTileSet.mTileOffset.y;
                }
                float inBetweenCoordx = (frame.origin.x / (inMapInfo.mTileWidth / 2));
                float inBetweenCoordy = (frame.origin.y / (inMapInfo.mTileHeight / 2));

                // For example, with 64x32 tiles, a 10x10 layer and mTileObjectHeight 53, a frame
                // at (352, 37) of height 32 gives offsets (32, 16), sums (2, 0) and index (1, 0).
                float tileCoordx = (inBetweenCoordx + inBetweenCoordy);
                float tileCoordy = (inBetweenCoordy - inBetweenCoordx);


                // Halves before flooring, so the result is a whole tile index.
                mapTileIndex = CGeometry.CPointMake(Mathf.Floor(tileCoordx / 2f), Mathf.Floor(tileCoordy / 2f));
            }
            return mapTileIndex;
        }

        //function convert a render element frame location to map coordinates to see if it's in the map
        public bool IsInsideMapLayer(CRenderElement inElement, CTileMap inMapInfo, string inLayerName, CTileSet inTileSet)
        {
            bool mapContains = false;
            CPoint tileIndex = GetMapTileIndex(inElement, inMapInfo, inLayerName, inTileSet);

            if (inMapInfo != null && inElement != null && inMapInfo.mTileLayers.ContainsKey(inLayerName))
            {
                CTileMapLayer layer = inMapInfo.mTileLayers[inLayerName];
                // On a 10x10 layer, (1, 0) is inside, while (10, 0) and the (-1, -1) fallback are
                // not.
                mapContains = (tileIndex.x >= 0 && tileIndex.x < layer.mLayerWidth && tileIndex.y >= 0 && tileIndex.y < layer.mLayerHeight);
            }
            return mapContains;
        }

        public void SaveTileMapToFile(CTileMap inTileMap, string inPath)
        {
            //No Save functionality for you!!11!
            DebugLog.Log("!!! No Save !!!");
        }

        public void ReleaseTileMap(CTileMap inTileMap)
        {
            if (inTileMap != null)
            {
                // Tileset entries listed in mTileSetIds are nulled first, and Clear then also
                // drops entries cached by GetTileSetForGID. The map is left empty but still
                // usable.
                inTileMap.mTileLayers.Clear();
                for (int i = 0; i != inTileMap.mTileSetIds.Count; i++)
                {
                    int mapId = inTileMap.mTileSetIds[i];
                    CTileSet tileSet = inTileMap.mTileSets[mapId];
                    if (tileSet != null)
                    {
                        inTileMap.mTileSets[mapId] = null;
                    }
                }
                inTileMap.mTileSets.Clear();
                inTileMap.mTileSetIds.Clear();
            }
        }

    }
}
