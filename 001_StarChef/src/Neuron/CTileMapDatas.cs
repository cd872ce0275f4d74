/*
 * Holds tile map data read from parsed JSON. CTileMapKeys names the JSON fields. CTileMapLayer
 * keeps one layer's gids keyed by a flat row-major cell index, and CTileSet holds one tileset's
 * image and tile geometry plus its properties. A gid read from a layer becomes a tile index inside
 * a tileset through GetTileIndexForGID, and per-tile properties are looked up by that index.
 * LoadTilesetFromJSON fills a CTileSet from one entry of the tilesets array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Neuron
{
/// <summary>
/// Values such as "name", "width", "x" and "y" repeat because the same field name is read from
/// different JSON objects: the map, a tileset, a tile offset or a layer.
/// </summary>
public class CTileMapKeys
{
  public const string kTileMapWidthKey = "width";
  public const string kTileMapHeightKey = "height";
  public const string kTileMapTileWidthKey = "tilewidth";
  public const string kTileMapTileHeightKey = "tileheight";
  public const string kTileMapTileSetKey = "tilesets";
  public const string kTileMapTileSetNameKey = "name";
  public const string kTileMapTileSetImageWidthKey = "imagewidth";
  public const string kTileMapTileSetImageHeightKey = "imageheight";
  public const string kTileMapTileSetFirstGridKey = "firstgid";
  public const string kTileMapTileSetMarginKey = "margin";
  public const string kTileMapTileSetImageKey = "image";
  public const string kTileMapTileSetSpacingKey = "spacing";
  public const string kTileMapTileSetTileOffsetKey = "tileoffset";
  public const string kTileMapTileSetOffsetXKey = "x";
  public const string kTileMapTileSetOffsetYKey = "y";
  public const string kTileMapTileSetPropertiesKey = "properties";
  public const string kTileMapTileSetTilePropertiesKey="tileproperties";
  public const string kTileMapLayersKey = "layers";
  public const string kTileMapLayerNameKey = "name";
  public const string kTileMapLayerVisibleKey = "visible";
  public const string kTileMapLayerDataKey = "data";
  public const string kTileMapLayerWidthKey = "width";
  public const string kTileMapLayerHeightKey = "height";
  public const string kTileMapLayerOriginXKey = "x";
  public const string kTileMapLayerOriginYKey = "y";
  public const string kTileMapLayerTypeKey = "type";
  public const string kTileMapLayerNameTileKey = "tilelayer";
}

public class CTileMapLayer
{
	/// <summary>
	/// Row length in tiles, used to convert between a flat index and an (x, y) coordinate. It must
	/// be non-zero before those conversions run.
	/// </summary>
	internal int 						mLayerWidth;
	internal int 						mLayerHeight;
	internal string 					mLayerName;
	/// <summary>
	/// Maps a flat cell index (y * width + x) to a gid. A missing key reads as 0.
	/// </summary>
	internal Dictionary<int, uint>		mTileData;
	internal bool						mIsVisible;
  internal CPoint mLayerOrigin;

	public CTileMapLayer()
	{
		mLayerName = string.Empty;
		mTileData = new Dictionary<int, uint>();
	}
	
	public CPoint GetLayerOrigin()
	{
		return mLayerOrigin;
	}
	
	public bool IsVisible()
	{
		return mIsVisible;
	}
	
	public void RemoveObjectAtTileCoord(CPoint inTileCoord)
	{
	}
	
	public Dictionary<int, uint> GetTileData()
	{
		return mTileData;
	}

	public CPoint GetTileIndexForDataIndex(int index)
	{
		CPoint retVal;
		retVal = new CPoint();
		
		// Row-major: with width 10, index 23 gives x 3 and y 2. A width of 0 throws
		// DivideByZeroException.
		int x = index % (int)(mLayerWidth);
		int y = index / (int)(mLayerWidth);
		
		retVal.x = x;
		retVal.y = y;
		return retVal;
	}
	
	public uint GetGIDAtTileCoord(CPoint inTileIndex)
	{
    // Inverse of GetTileIndexForDataIndex: (3, 2) with width 10 gives index 23. The coordinate is
    // not compared with the layer size; the result depends only on whether the flat index has an
    // entry.
    int index = (int)(inTileIndex.y * mLayerWidth + inTileIndex.x);
    uint gid = 0;
    if (mTileData.ContainsKey(index))
    {
      gid = mTileData[index];
    }
    return gid;
	}
	
	public void AddObjectAtTileCoord(CPoint inTileCoord, uint inGid)
	{

	}
	
	public CSize GetLayerSize()
	{
		return CGeometry.CSizeMake(mLayerWidth, mLayerHeight);
	}
	
	public CSize GetLayerTileSize()
	{
		return CGeometry.CSizeMake(0,0);
	}
	
	public string GetLayerName()
	{
		return mLayerName;
	}

  public List<List<uint>> GetDataForRange(CPoint inStartTileCoord, CSize inRangeSize)
  {
    // Sizes are truncated to int. The result is indexed [x][y], column first. For start (2, 1) and
    // size 2 x 3, retVal[1][2] holds the gid at (3, 3), and empty cells come back as 0.
    int rangeWidth = (int)inRangeSize.width;
    int rangeHeight = (int)inRangeSize.height;
    List<List<uint>> retVal = new List<List<uint>>(rangeWidth);
    for (int x = 0; x < rangeWidth; x++)
    {
      retVal.Add(new List<uint>(rangeHeight));
      for (int y = 0; y < rangeHeight; y++)
      {
        retVal[x].Add(GetGIDAtTileCoord(CGeometry.CPointMake(inStartTileCoord.x + x, inStartTileCoord.y + y)));
      }
    }
    return retVal;
  }
}


public class CTileSet
{
  /// <summary>
  /// First gid of this tileset. Layer gids at or above it are turned into tile indexes relative to
  /// it.
  /// </summary>
  internal int mFirstGrid;
  internal int mSpacing;
  internal int mMargin;
  internal string mTileSetImageName;
  internal string mTileSetName;
  internal int mImageWidth;
  internal int mImageHeight;
  internal int mTileWidth;
  internal int mTileHeight;
  internal CPoint mTileOffset;
  internal Dictionary<string, string> mProperties;
  /// <summary>
  /// Empty dictionary that GetTileProperties hands out for a tile with no properties.
  /// </summary>
  internal Dictionary<string, string> mProp;
  /// <summary>
  /// Per-tile properties keyed by local tile index, the value that GetTileIndexForGID returns.
  /// </summary>
  internal Dictionary<int, Dictionary<string,string>> mTileProperties;
  internal int mTileCount;

  public CTileSet()
  {
    mFirstGrid = 0;
    mSpacing = 0;
    mMargin = 0;
    mTileSetImageName = string.Empty;
    mTileSetName = string.Empty;
    mImageWidth = 0;
    mImageHeight = 0;
    mTileWidth = 0;
    mTileHeight = 0;
    mTileOffset = CGeometry.CPointMake(0,0);
    mProperties = new Dictionary<string, string>();
    mTileProperties = new Dictionary<int, Dictionary<string, string>>();
    mTileCount = 0;
    mProp = new Dictionary<string,string>();
  }
  
  public CTileSet(string inTileSetImageName, string inTileSetName, int inImageWidth, int inImageHeight, int inTileWidth, int inTileHeight, CPoint inTileOffset)
  {
    mFirstGrid = 0;
    mSpacing = 0;
    mMargin = 0;
    mTileSetImageName = inTileSetImageName;
    mTileSetName = inTileSetName;
    mImageWidth = inImageWidth;
    mImageHeight = inImageHeight;
    mTileWidth = inTileWidth;
    mTileHeight = inTileHeight;
    mTileOffset = inTileOffset;
    mTileOffset = CGeometry.CPointMake(0, 0);
    mProperties = new Dictionary<string, string>();
    mTileProperties = new Dictionary<int, Dictionary<string, string>>();
    // Counts whole tiles only, because integer division drops partial tiles. A 500 x 256 image
    // with 64 x 64 tiles gives 7 * 4 = 28. A tile width or height of 0 throws
    // DivideByZeroException.
    mTileCount = mImageWidth / mTileWidth * (mImageHeight / mTileHeight);
    mProp = new Dictionary<string, string>();
  }
  
  public int GetFirstGrid()
  {
    return mFirstGrid;
  }
  
  public int GetSpacing()
  {
    return mSpacing;
  }
  
  public int GetMargin()
  {
    return mMargin;
  }
  
  public string GetTileSetImageName()
  {
    return mTileSetImageName;
  }
  
  public string GetTileSetName()
  {
    return mTileSetName;
  }
  
  public int GetImageWidth()
  {
    return mImageWidth;
  }
  
  public int GetImageHeight()
  {
    return mImageHeight;
  }
  
  public int GetTileWidth()
  {
    return mTileWidth;
  }
  
  public int GetTileHeight()
  {
    return mTileHeight;
  }
  
  public CPoint GetTileOffset()
  {
    return mTileOffset;
  }
  
  public Dictionary<string, string> GetProperties()
  {
    return mProperties;
  }

  public Dictionary<string,string> GetTileProperties(int inIndex)
  {
      // Returns the stored dictionary, not a copy. Every tile without an entry gets the same mProp
      // instance, so a change made through it shows for all such tiles.
      return mTileProperties.ContainsKey(inIndex) ? mTileProperties[inIndex]: mProp;
  }
  
  public int GetTileCount()
  {
    return mTileCount;
  }

  public void SetFirstGrid(int inVal)
  {
    mFirstGrid = inVal;
  }
  
  public void SetSpacing(int inVal)
  {
    mSpacing = inVal;
  }
  
  public void SetMargin(int inVal)
  {
    mMargin = inVal;
  }
  
  public void SetTileSetImageName(string inVal)
  {
    mTileSetImageName = inVal;
  }
  
  public void SetTileSetName(string inVal)
  {
    mTileSetName = inVal;
  }
  
  public void SetImageWidth(int inVal)
  {
    mImageWidth = inVal;
  }
  
  public void SetImageHeight(int inVal)
  {
    mImageHeight = inVal;
  }
  
  public void SetTileWidth(int inVal)
  {
    mTileWidth = inVal;
  }
  
  public void SetTileHeight(int inVal)
  {
    mTileHeight = inVal;
  }
  
  public void SetTileOffset(CPoint inVal)
  {
    mTileOffset = inVal;
  }

  public int GetTileIndexForGID(uint inGid)
  {
    int index = -1;
    // Clears the three top flip flag bits of the gid before subtracting firstgid. A gid below firstgid returns
    // -1.
    uint tempVal = inGid & 0x1FFFFFFFu;
    // Example: firstgid 2049 and gid 0x80000803 mask to 2051, giving index 2. The uint and int
    // operands are compared as long, so a negative firstgid does not wrap.
    if (tempVal >= mFirstGrid)
    {
      index = (int)(tempVal - mFirstGrid);
    }
    return index;
  }

  public int GetGIDForTileIndex(uint inTileId)
  {
    // Inverse of GetTileIndexForGID, with no flip bits: firstgid 2049 and index 2 give 2051. The
    // sum is computed as long and then cast to int.
    return (int)(mFirstGrid + inTileId);
  }

  public void LoadTilesetFromJSON(Dictionary<string, object> inJsonValue)
  {
    // A null dictionary leaves the tileset unchanged. Keys read with the indexer are required and
    // throw KeyNotFoundException when missing. tileoffset, properties and tileproperties are
    // optional and are read with TryGetValue.
    if (inJsonValue != null)
    {
      mTileSetName = inJsonValue[CTileMapKeys.kTileMapTileSetNameKey] as string;
      // Convert.ToInt32 accepts any boxed number the parser produced. A fractional double is
      // rounded, and null gives 0.
      mTileWidth = Convert.ToInt32(inJsonValue[CTileMapKeys.kTileMapTileWidthKey]);
      mTileHeight = Convert.ToInt32(inJsonValue[CTileMapKeys.kTileMapTileHeightKey]);
      // a.k.a Height and Width of *image*. tileset has 2 fields - image width/height, and tilewidth/height.
      mImageWidth = Convert.ToInt32(inJsonValue[CTileMapKeys.kTileMapTileSetImageWidthKey]);
      mImageHeight = Convert.ToInt32(inJsonValue[CTileMapKeys.kTileMapTileSetImageHeightKey]);
      // start from firstGrid value, use 
      // "firstgid":2049,
      mFirstGrid = Convert.ToInt32(inJsonValue[CTileMapKeys.kTileMapTileSetFirstGridKey]);
      mMargin = Convert.ToInt32(inJsonValue[CTileMapKeys.kTileMapTileSetMarginKey]);
      // image :"Iso_Tileset_A.png"
      mTileSetImageName = inJsonValue[CTileMapKeys.kTileMapTileSetImageKey] as string;
      mSpacing = Convert.ToInt32(inJsonValue[CTileMapKeys.kTileMapTileSetSpacingKey]);
      // The offset is reset, so a tileset without tileoffset has none even if one was set before.
      mTileOffset = new CPoint(0,0);
      object jsonObj = null;
      inJsonValue.TryGetValue(CTileMapKeys.kTileMapTileSetTileOffsetKey, out jsonObj);
      if (jsonObj != null)
      {
        Dictionary<string, object> tileOffsetDict = jsonObj as Dictionary<string, object>;
        mTileOffset.x = Convert.ToInt32(tileOffsetDict[CTileMapKeys.kTileMapTileSetOffsetXKey]);
        mTileOffset.y = Convert.ToInt32(tileOffsetDict[CTileMapKeys.kTileMapTileSetOffsetYKey]);
      }
      // Runs after the four sizes above are read, using the same whole-tile rule as the
      // constructor.
      mTileCount = mImageWidth / mTileWidth * (mImageHeight / mTileHeight);
      jsonObj = null;
      inJsonValue.TryGetValue(CTileMapKeys.kTileMapTileSetPropertiesKey, out jsonObj);
      if (jsonObj != null)
      {
        Dictionary<string, object> propertiesDict = jsonObj as Dictionary<string, object>;
        foreach (KeyValuePair<string, object> pair in propertiesDict)
        {
          // Non-string values become null through the as cast. Nothing is cleared first, so
          // loading twice into the same tileset makes Add throw ArgumentException on the first
          // repeated key.
          mProperties.Add(pair.Key,pair.Value as string);
        }
      }
      jsonObj = null;
      inJsonValue.TryGetValue(CTileMapKeys.kTileMapTileSetTilePropertiesKey, out jsonObj);
      if (jsonObj != null)
      {
          // The cast needs the parser to produce object-valued dictionaries; any other
          // shape gives null and the foreach throws.
          Dictionary<string, object> tilePropertiesDict = jsonObj as Dictionary<string, object>;
          foreach (KeyValuePair<string, object> pair in tilePropertiesDict)
          {
              Dictionary<string,string> tProperties = new Dictionary<string,string>();
              // Keys are tile indexes written as strings, so "5" becomes 5. A non-numeric key
              // throws FormatException.
              int index = Convert.ToInt32(pair.Key);
              Dictionary<string, object> vals = pair.Value as Dictionary<string, object>;
              foreach(KeyValuePair<string,object> pv in vals)
              {
                  tProperties.Add(pv.Key,pv.Value as string);
              }
              mTileProperties.Add(index, tProperties);
          }
      }
    }
  }
 }
}
