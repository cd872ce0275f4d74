/*
 * Indexes which game objects occupy each tile of the current map and answers placement,
 * replacement and lookup queries from that index. Each cell holds a list of entries with an object
 * ID, layer and region, and an object puts an entry in every cell of its footprint, which runs
 * from its tile position toward lower x and y. AttachObjectToLayer and DetachObjectFomLayer
 * resolve an object's layer, region, size and flip, write or erase its footprint, and recurse into
 * sub-objects. The shared instance is built when the type is first used, so a scene with a tile
 * map must be current by then.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Neuron;
using StarChef;

namespace StarChef
{
	public class SCObjectLayerManager    
	{
		/// <summary>
		/// Builds the grid as mGameObjectInfoDetails[x][y], with width lists outermost and every
		/// cell an empty list; a 40x30 map yields 40 column lists of 30 cells each. The map size is
		/// read through the current scene's SCMainScene and its tile map scene, so construction
		/// requires that chain to be in place.
		/// </summary>
		private SCObjectLayerManager()
		{
			SCTileMapScene lSCTileMapScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
			CTileMap lTileMapInfo = lSCTileMapScene.GetTileMapInfo();
			int lWidth = lTileMapInfo.GetMapWidth();
			int lHeight = lTileMapInfo.GetMapHeight();
			
			this.mGameObjectInfoDetails = new List <List<LinkedList<SCGameObjectInfo>>>(lWidth);

			for (int lWidthCounter = 0; lWidthCounter < lWidth; lWidthCounter++)
			{
				List <LinkedList<SCGameObjectInfo>> lHeightInfo = new List<LinkedList<SCGameObjectInfo>>(lHeight);			
				this.mGameObjectInfoDetails.Add(lHeightInfo);

				for(int lHeightCounter = 0; lHeightCounter < lHeight; lHeightCounter++)
				{
					lHeightInfo.Add(new LinkedList<SCGameObjectInfo>());
					lHeightInfo[lHeightCounter].Clear();
				}
			}		
		}

		/// <summary>
		/// Discards every entry and rebuilds an empty grid sized to the map now loaded, so the
		/// instance stays usable afterwards; if the new map has a different size, the grid takes
		/// the new size.
		/// </summary>
		public void DeleteInstance()
		{
			this.mGameObjectInfoDetails.Clear();

			SCTileMapScene lSCTileMapScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
			CTileMap lTileMapInfo = lSCTileMapScene.GetTileMapInfo();
			int lWidth = lTileMapInfo.GetMapWidth();
			int lHeight = lTileMapInfo.GetMapHeight();
			
			this.mGameObjectInfoDetails = new List <List<LinkedList<SCGameObjectInfo>>>(lWidth);
			
			for (int lWidthCounter = 0; lWidthCounter < lWidth; lWidthCounter++)
			{
				List <LinkedList<SCGameObjectInfo>> lHeightInfo = new List<LinkedList<SCGameObjectInfo>>(lHeight);			
				this.mGameObjectInfoDetails.Add(lHeightInfo);
				
				for(int lHeightCounter = 0; lHeightCounter < lHeight; lHeightCounter++)
				{
					lHeightInfo.Add(new LinkedList<SCGameObjectInfo>());
					lHeightInfo[lHeightCounter].Clear();
				}
			}
		}

		/// <summary>
		/// The instance comes from the static initializer, not lazily, so the first read of this
		/// property runs the constructor and its scene lookup.
		/// </summary>
		public static SCObjectLayerManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Adds one entry to a single cell unless the same object ID with the same layer and region
		/// is already there, so attaching the same footprint twice leaves no duplicates; the same
		/// ID on another layer or region is kept as a separate entry.
		/// </summary>
		private void AddObjectIdForCoordinate(CPoint inCoordinate, int inObjectId, SCGameObjectLayer inLayer = SCGameObjectLayer.eGameObjectLayerNone, uint inRegion = 0)
		{
			SCGameObjectInfo lGomeObjectInfo = new SCGameObjectInfo ();
			lGomeObjectInfo.mObjectID = (uint)inObjectId;
			lGomeObjectInfo.mRegion = inRegion;
			lGomeObjectInfo.mLayer = inLayer;

			if(CheckIfObjectIdAtCoordinateAlreadyExist(inCoordinate, lGomeObjectInfo) == false)
			{
				this.mGameObjectInfoDetails[(int)inCoordinate.x][(int)inCoordinate.y].AddLast(lGomeObjectInfo);	
			}
		}

		/// <summary>
		/// Removes the first entry in the cell whose object ID matches, whatever its layer or
		/// region; negative coordinates are skipped, so footprint cells past the low edge are
		/// ignored.
		/// </summary>
		private void RemoveObjectIdForCoordinate(CPoint inCoordinate, int inObjectId , SCGameObjectLayer inLayer , uint inRegion)
		{
			SCGameObjectInfo lGomeObjectInfo = null;
			bool lFound = false;
			
			if (inCoordinate.x >= 0 && inCoordinate.y >= 0)
			{
				LinkedList <SCGameObjectInfo> lGameObjCoordinateArray = this.mGameObjectInfoDetails[(int)inCoordinate.x][(int)inCoordinate.y];
				foreach(SCGameObjectInfo lGameObjInfo in lGameObjCoordinateArray)
				{
					if(lGameObjInfo.mObjectID == inObjectId)
					{
						lFound = true;
	                    lGomeObjectInfo = lGameObjInfo;
						break;
					}
				}
				
				// The removal waits until after the loop because changing a LinkedList while a
				// foreach walks it throws.
				if(lFound)
				{
					lGameObjCoordinateArray.Remove(lGomeObjectInfo);
				}
			}
		}

		/// <summary>
		/// Returns the ID of the entry matching both region and layer, or 0 when the coordinate is
		/// past the grid's upper bounds or nothing matches; if several entries match, the last one
		/// in the list wins because the loop does not stop.
		/// </summary>
		public int GetObjectIdForCoordinate(CPoint inCoordinate, SCGameObjectLayer inLayer = SCGameObjectLayer.eGameObjectLayerNone, uint inRegion = 0)
		{
			int lObjectId = 0;

			if (inCoordinate.x < this.mGameObjectInfoDetails.Count && (int)inCoordinate.y < this.mGameObjectInfoDetails[(int)inCoordinate.x].Count)
			{
				LinkedList <SCGameObjectInfo> lGameObjCoordinateArray = this.mGameObjectInfoDetails[(int)inCoordinate.x][(int)inCoordinate.y];
				if (lGameObjCoordinateArray.Count > 0)
				{
					foreach(SCGameObjectInfo lGameObjInfo in lGameObjCoordinateArray)
					{
						if(lGameObjInfo.mRegion == inRegion && lGameObjInfo.mLayer == inLayer)
						{
							lObjectId = (int)lGameObjInfo.mObjectID;
						}					
					}
				}
			}

			return lObjectId;
		}

		/// <summary>
		/// Collects the distinct object IDs, of every layer and region, found in a block of
		/// inDimension cells ending at inCoordinate; for (5,5) and a 2x3 size it scans x 5 and 4
		/// and y 5, 4 and 3. Every cell scanned must lie inside the grid, because no bounds check
		/// is made here.
		/// </summary>
		public List <int> GetObjectIDListAtLocation(CPoint inCoordinate, CSize inDimension)
		{
			List <int> lObjectIdList = new List <int>();
			
			int lCalcXPos = 0;
			int lCalcYPos = 0;
			
			for (uint lWidthCounter = 0; lWidthCounter < inDimension.width; lWidthCounter++)
			{
				for(uint lHeightCounter=0; lHeightCounter < inDimension.height; lHeightCounter++)
				{													
					lCalcXPos = (int)(inCoordinate.x - lWidthCounter);
					lCalcYPos = (int)(inCoordinate.y - lHeightCounter);
					
					LinkedList <SCGameObjectInfo> lGameObjCoordinateArray = this.mGameObjectInfoDetails[lCalcXPos][lCalcYPos];
					if (lGameObjCoordinateArray.Count > 0)
					{
						foreach(SCGameObjectInfo lGameObjInfo in lGameObjCoordinateArray)
						{
							if(!lObjectIdList.Contains((int)lGameObjInfo.mObjectID))
							{
								lObjectIdList.Add((int)lGameObjInfo.mObjectID);
							}
						}
					}
				}
			}

			return lObjectIdList;
		}

		/// <summary>
		/// Writes the object's entry into each cell of its footprint; a flipped object swaps width
		/// and height, so a 3x1 object, once flipped, covers 1 column and 3 rows counting down from
		/// inFromPoint.
		/// </summary>
		private void AddObjectCoordinate(uint inObjectID, CPoint inFromPoint, CSize inDimension, SCGameObjectLayer inLayer = SCGameObjectLayer.eGameObjectLayerNone, uint inRegion = 0, bool inIsFlipped = false)
		{
			CSize lDimension = inDimension;
			if (inIsFlipped)
			{
				lDimension = CGeometry.CSizeMake(inDimension.height, inDimension.width);
			}
			
			for (uint lWidthCounter = 0; lWidthCounter < lDimension.width; lWidthCounter++)
			{
				for(uint lHeightCounter=0; lHeightCounter < lDimension.height; lHeightCounter++)
				{
					this.AddObjectIdForCoordinate(CGeometry.CPointMake(inFromPoint.x - lWidthCounter, inFromPoint.y - lHeightCounter), (int)inObjectID, inLayer, inRegion);
				}
			}
		}

		/// <summary>
		/// Mirrors AddObjectCoordinate cell for cell, so it must receive the same position, size,
		/// layer, region and flip used when attaching, or some cells keep their entries.
		/// </summary>
		public void RemoveObjectCoordinate(uint inObjectID, CPoint inFromPoint, CSize inDimension, SCGameObjectLayer inLayer = SCGameObjectLayer.eGameObjectLayerNone, uint inRegion = 0, bool inIsFlipped = false)
		{
			CSize lDimension = inDimension;
			if (inIsFlipped)
			{
				lDimension = CGeometry.CSizeMake(inDimension.height, inDimension.width);
			}
			
			for (uint lWidthCounter = 0; lWidthCounter < lDimension.width; lWidthCounter++)
			{
				for(uint lHeightCounter=0; lHeightCounter < lDimension.height; lHeightCounter++)
				{
					this.RemoveObjectIdForCoordinate(CGeometry.CPointMake(inFromPoint.x - lWidthCounter, inFromPoint.y - lHeightCounter), (int)inObjectID, inLayer, inRegion);
				}
			}
		}

		/// <summary>
		/// Registers an object and, recursively, its sub-objects; the object's game entity must be
		/// an SCTiledGameEntity or the cast throws. Layer and region come from SCGameEntityManager
		/// by entity type and subtype.
		/// </summary>
		public void AttachObjectToLayer(SCGameObject inGameObject)
		{
			if (inGameObject != null)
			{            
				SCTiledGameEntity lTiledEntity = (SCTiledGameEntity)inGameObject.GetGameEntityRef();
				CPoint lCoordinate = inGameObject.GetTilePosition();
				CSize lDimension = lTiledEntity.GetDimension();	
				uint lObjectID = inGameObject.GetObjectID();
				
				SCGameObjectLayer lLayer = SCGameEntityManager.Instance.GetEntityLayer(lTiledEntity.GetEntityType(), (int)lTiledEntity.GetEntitySubType());
				uint lRegion = SCGameEntityManager.Instance.GetEntityRegion(lTiledEntity.GetEntityType(), (int)lTiledEntity.GetEntitySubType());											
				SCObjectLayerManager.Instance.AddObjectCoordinate(lObjectID, lCoordinate, lDimension, lLayer, lRegion, inGameObject.GetIsObjectFlipped());
	            // Decorative subtypes 1 and 34 also claim a taller block on the Special layer,
	            // with y raised by 2 and height by 4; an unflipped 2x2 item at (10,10) adds
	            // entries for x 10 and 9 and y 12 down to 7.
	            if(lTiledEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
	            {
	                if(lTiledEntity.GetEntitySubType() == 1 || lTiledEntity.GetEntitySubType() == 34)
	                {
	                    lCoordinate.y += 2; lDimension.height += 4;
	                    SCObjectLayerManager.Instance.AddObjectCoordinate(lObjectID, lCoordinate, lDimension, SCGameObjectLayer.eGameObjectLayerSpecial, lRegion, inGameObject.GetIsObjectFlipped());
	                }
	            }
				
				// Sub-objects rejected by CanAttachOrDetachToLayer are not indexed; if an ID's
				// lookup returns null, the null check at the top ends that recursive call.
				List<uint> lSubObjects = inGameObject.GetSubObjects();
				for (int lObjectCounter = 0 ; lObjectCounter < lSubObjects.Count; lObjectCounter ++)
				{
					if (this.CanAttachOrDetachToLayer(lSubObjects[lObjectCounter]))
					{
						SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(lSubObjects[lObjectCounter]);
						this.AttachObjectToLayer(lGameObject);
					}
				}			
			}
		}
		
		/// <summary>
		/// Undoes AttachObjectToLayer for the object with this ID, using its current tile position,
		/// size and flip. Outside-traffic objects are left untouched along with their sub-objects,
		/// and an ID with no game object does nothing.
		/// </summary>
		public void DetachObjectFomLayer(uint inObjectID)
		{
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
			if (lGameObject != null)
			{			
				SCTiledGameEntity lTiledEntity = (SCTiledGameEntity)lGameObject.GetGameEntityRef();
				if(lTiledEntity.GetEntityType() != SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic)
				{
					SCGameObjectLayer lLayer = SCGameEntityManager.Instance.GetEntityLayer(lTiledEntity.GetEntityType(), (int)lTiledEntity.GetEntitySubType());
					uint lRegion = SCGameEntityManager.Instance.GetEntityRegion(lTiledEntity.GetEntityType(), (int)lTiledEntity.GetEntitySubType());
					
					SCObjectLayerManager.Instance.RemoveObjectCoordinate(inObjectID, lGameObject.GetTilePosition(), lTiledEntity.GetDimension(), lLayer, lRegion, lGameObject.GetIsObjectFlipped());
	                // Removes the same enlarged Special-layer block that AttachObjectToLayer adds
	                // for decorative subtypes 1 and 34.
	                if(lTiledEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
	                {
	                    if(lTiledEntity.GetEntitySubType() == 1 || lTiledEntity.GetEntitySubType() == 34)
	                    {
	                        CPoint lEntityPos = lGameObject.GetTilePosition();
	                        CSize lEntityDims = lTiledEntity.GetDimension();
	                        
	                        lEntityPos.y += 2; 
	                        lEntityDims.height += 4;
	                        
	                        SCObjectLayerManager.Instance.RemoveObjectCoordinate(inObjectID, lEntityPos, lEntityDims, SCGameObjectLayer.eGameObjectLayerSpecial, lRegion, lGameObject.GetIsObjectFlipped());
	                    }
	                }
					List<uint> lSubObjects = lGameObject.GetSubObjects();
					for (int lObjectCounter = 0 ; lObjectCounter < lSubObjects.Count; lObjectCounter ++)
					{
						if (this.CanAttachOrDetachToLayer(lSubObjects[lObjectCounter]))
						{
							this.DetachObjectFomLayer(lSubObjects[lObjectCounter]);
						}
					}			
				}
			}
		}
		
		/// <summary>
		/// Returns false only for farm items of subtype 2 or 3; any other object, and an ID with no
		/// game object, may be attached or detached.
		/// </summary>
		public bool CanAttachOrDetachToLayer(uint inObjectID)
		{
			bool lReturn = true;
			
			SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
			if(lGameObject != null)
			{
				SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();
				SCGameEntityTypes lType = lGameEntity.GetEntityType();
				uint lSubType = lGameEntity.GetEntitySubType();
				
				if(lType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
				{
					if(lSubType == 2 || lSubType == 3)
					{
						lReturn = false;
					}
				}
			}
			
			return lReturn;
		}

		/// <summary>
		/// Checks one cell for a conflict with a new object of the given layer and region; on
		/// failure it writes the blocking entry's ID to outBlockingObjectId, which otherwise keeps
		/// the value passed in. Only same-layer entries conflict, except that with
		/// inShouldCheckSpecial a Special-layer entry of the same region also blocks.
		/// </summary>
		public bool CanPlaceObjectAtLocation(CPoint inCoordinate, SCGameObjectLayer inLayer, uint inRegion, ref int outBlockingObjectId, bool inShouldCheckSpecial = false)
		{
			bool lCanPlaceObject = true;
			uint lBlockingObjectId = 0;

			LinkedList <SCGameObjectInfo> lGameObjCoordinateArray = this.mGameObjectInfoDetails[(int)inCoordinate.x][(int)inCoordinate.y];

			if (lGameObjCoordinateArray.Count > 0)
			{
				// Region rules for same-layer entries: equal regions clash, 1 and 2 each clash
				// with 5, an existing region 4 clashes with everything, and an incoming 4 clashes
				// with 1, 2, 3 and 5. Placing region 1 over region 3 is allowed, while placing it
				// over 5 is not.
				foreach (SCGameObjectInfo lGameObjInfo in lGameObjCoordinateArray)
				{
					// The ID is taken before the tests, so after a break it names the entry that
					// caused the conflict.
					lBlockingObjectId = lGameObjInfo.mObjectID;
					if(lGameObjInfo.mLayer == inLayer)
					{
						if(lGameObjInfo.mRegion == inRegion)
						{
							lCanPlaceObject = false;
							break;
						}

						if(inRegion == 1 && lGameObjInfo.mRegion == 5)
						{
							lCanPlaceObject = false;
							break;
						}

						if(inRegion == 2 && lGameObjInfo.mRegion == 5)
						{
							lCanPlaceObject = false;
							break;
						}

						if(inRegion == 5)
						{
							if(lGameObjInfo.mRegion == 1 || lGameObjInfo.mRegion == 2)
							{
								lCanPlaceObject = false;
								break;
							}
						}

						if(lGameObjInfo.mRegion == 4 && lGameObjInfo.mRegion != inRegion)
						{
							lCanPlaceObject = false;
							break;
						}

						if(inRegion == 4)
						{
							if(lGameObjInfo.mRegion == 1 || lGameObjInfo.mRegion == 2 || lGameObjInfo.mRegion == 3 || lGameObjInfo.mRegion == 5)
							{
								lCanPlaceObject = false;
								break;
							}
						}
					}
	                if(inShouldCheckSpecial && lGameObjInfo.mLayer == SCGameObjectLayer.eGameObjectLayerSpecial && lGameObjInfo.mRegion == inRegion)
	                {
	                    lCanPlaceObject = false;
	                    break;
	                }
				}
			}
			
			if(!lCanPlaceObject)
			{
				outBlockingObjectId = (int)lBlockingObjectId;
			}
			
			return lCanPlaceObject;
		}

		/// <summary>
		/// Reports whether some entry in the cell, on any layer, has a region the new object can
		/// take over: the same region, 1 or 2 against 5 either way, or an incoming 4 over 1, 2 or
		/// 5. An empty cell returns false.
		/// </summary>
		public bool CanReplaceObjectAtLocation(CPoint inCoordinate, SCGameObjectLayer inLayer, uint inRegion)
		{
			bool lCanReplaceObject = false;
			
			LinkedList <SCGameObjectInfo> lGameObjCoordinateArray = this.mGameObjectInfoDetails[(int)inCoordinate.x][(int)inCoordinate.y];
			
			if (lGameObjCoordinateArray.Count > 0)
			{
				foreach (SCGameObjectInfo lGameObjInfo in lGameObjCoordinateArray)
				{
					if(lGameObjInfo.mRegion == inRegion)
					{
						lCanReplaceObject = true;
						break;
					}
					
					if(inRegion == 1 && lGameObjInfo.mRegion == 5)
					{
						lCanReplaceObject = true;
						break;
					}
					
					if(inRegion == 2 && lGameObjInfo.mRegion == 5)
					{
						lCanReplaceObject = true;
						break;
					}
					
					if(inRegion == 5)
					{
						if(lGameObjInfo.mRegion == 1 || lGameObjInfo.mRegion == 2)
						{
							lCanReplaceObject = true;
							break;
						}
					}

					if(inRegion == 4)
					{
						if(lGameObjInfo.mRegion == 1 || lGameObjInfo.mRegion == 2 || lGameObjInfo.mRegion == 5)
						{
							lCanReplaceObject = true;
							break;
						}
					}
				}

				// A second pass refuses an incoming region 4 whenever the cell holds an
				// Object-layer entry of region 3, even if another entry matched above.
				if(lCanReplaceObject)
				{
					foreach (SCGameObjectInfo lGameObjInfo in lGameObjCoordinateArray)
					{
						if(inRegion == 4 && lGameObjInfo.mLayer == SCGameObjectLayer.eGameObjectLayerObject && lGameObjInfo.mRegion == 3)
						{
							lCanReplaceObject = false;
							break;
						}
					}
				}
			}

			return lCanReplaceObject;
		}

		#region PrivateMethods
		/// <summary>
		/// An entry counts as a duplicate only when ID, layer and region all match; a coordinate
		/// past the grid's upper bounds reports false.
		/// </summary>
		private bool CheckIfObjectIdAtCoordinateAlreadyExist(CPoint inCoordinate, SCGameObjectInfo inObjectInfo)
		{
			bool lAlreadyExist = false;

			if (this.mGameObjectInfoDetails.Count > (int)inCoordinate.x && this.mGameObjectInfoDetails[(int)inCoordinate.x].Count > (int)inCoordinate.y)
			{
				LinkedList <SCGameObjectInfo> lGameObjCoordinateArray = this.mGameObjectInfoDetails[(int)inCoordinate.x][(int)inCoordinate.y];
				foreach(SCGameObjectInfo lGameObjInfo in lGameObjCoordinateArray)
				{
					if(lGameObjInfo.mObjectID == inObjectInfo.mObjectID && lGameObjInfo.mLayer == inObjectInfo.mLayer && lGameObjInfo.mRegion == inObjectInfo.mRegion)
					{
						lAlreadyExist = true;
					}
				}
			}

			return lAlreadyExist;
		}
		#endregion	
			
		#region Data
		/// <summary>
		/// Indexed [x][y]; entries in a cell keep insertion order, which decides which match
		/// GetObjectIdForCoordinate returns.
		/// </summary>
		private List <List <LinkedList <SCGameObjectInfo>>> mGameObjectInfoDetails = null;
		private static readonly SCObjectLayerManager instance = new SCObjectLayerManager();
		#endregion
	}
}
