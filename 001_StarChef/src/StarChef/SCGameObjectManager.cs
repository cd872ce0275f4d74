/*
 * Keeps one shared registry of placed game objects and indexes each object several ways: a sorted
 * map by object id, a draw list, a nested map by entity type and then entity, and an update list
 * for a subset of types. RegisterGameObject assigns or adopts an id, retains the object, displaces
 * whatever already holds that id, and fills every index. UnregisterGameObject clears the type map
 * and purchased entries, recurses into sub-objects and queues the id, and UnregisterAllGameObject
 * later walks that queue. Ids come from two counters, a static one starting at 1000 and a dynamic
 * one starting at 20000, chosen by entity type and subtype. Lookup methods build fresh filtered
 * lists, and DeleteInstance resets everything on the same instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

using Neuron;

namespace StarChef
{
	public partial class SCGameObjectManager 
	{
		/// <summary>
		/// Fixed tag numbers. RegisterGameObject tags each render element with its object id, so
		/// these constants share one number space with object ids.
		/// </summary>
		public const int SC_OBJECT_BASE_ELE_TAG = 11201;
		public const int SC_OBJECT_ITEM_ELE_TAG = 11202;
		public const int SC_OBJECT_ITEM_SUB_TAG = 11203;
		public const int SC_OBJECT_BUILD_ELE_TAG = 11204;

		public const int SC_RECIPE_BASE_ELE_TAG = 17201;
		public const int SC_RECIPE_IMAGE_ELE_TAG = 17202;
		public const int SC_WATERING_INDICATOR_TAG = 95455;
		public const int SC_HELP_INDICATOR_TAG = 95456;
		public const int SC_HELPER_INDICATOR_TAG = 95457;
		public const int SC_LIKE_TROPHY_TAP_ANIM_TAG = 10000;
		public const int SC_ACADEMY_PROFILE_INDICATOR_TAG = 95458;
		public const int SC_ACADEMY_TRAINING_INDICATOR_TAG = 21000;
		public const int SC_ACADEMY_PROFILE_PIC_TAG = 21001;
		public const int SC_WORKSHOP_TRAINING_INDICATOR_TAG = 22000;

		/// <summary>
		/// Ids at or above this value passed to RegisterGameObject are adopted as given and never
		/// advance the id counters. For example, registering with 10000050 leaves
		/// mDynamicObjectCurrentId unchanged.
		/// </summary>
		public const uint kCachedObjectIdStart = 9999999;
		/// <summary>
		/// Created lazily by Instance and kept for the life of the program; DeleteInstance resets
		/// its state but does not replace it.
		/// </summary>
		static SCGameObjectManager mInstance;
	
		/// <summary>
		/// Both counters hold the last id handed out, and GetUniqueObjectId increments before
		/// returning, so the first static id is 1001 and the first dynamic id is 20001.
		/// </summary>
		uint mStaticObjectCurrentId;
		uint mDynamicObjectCurrentId; 
		/// <summary>
		/// Primary index from object id to object. Add throws on a duplicate key, which is why
		/// RegisterGameObject removes any existing holder of an id before adding.
		/// </summary>
		SortedDictionary<uint,SCGameObject> mGameObjectsMap;
		List<SCGameObject> mGameObjectsList;
		/// <summary>
		/// Holds only the objects whose raw type or subtype matches the list checked in
		/// RegisterGameObject.
		/// </summary>
		List<SCGameObject> mGameObjectsUpdateList;
		/// <summary>
		/// Outer key is the entity type cast to uint; inner key is the entity itself. One entity
		/// can map to many placed objects, so each value is a list.
		/// </summary>
		Dictionary<uint, Dictionary<SCGameEntity, List<SCGameObject>>> mGameObjectTypeMap;
		SCGameObjectManagerStates mGameObjectManagerState;
		SCGameObjectManagerNewObjectType mGameObjectManagerNewObjectType;
		SCGameObject mCurrentObject;
		SCGameObject mPreviousObject;
		SCGameObject mTempReplaceableObject;
		SCGameObject mUpgradingObject;
		/// <summary>
		/// Maps an old object id to a newer one. GetGameObjectFromId follows it for one hop and
		/// drops entries whose target is no longer registered.
		/// </summary>
		Dictionary<uint, uint> mUpgradeIdList;
		CPoint mObjectTouchPointOffset;
		uint mSelectedReplaceableObjectID;
		List<SCLockedObject> mLockedObjects;
		List<SCLockedObject> mDefaultObjects;
		/// <summary>
		/// Ids queued by UnregisterGameObject and UnregisterAllGameObject; in the code shown, only
		/// DeleteInstance clears it.
		/// </summary>
		List<uint> mUnregisteredGameObjects;
		/// <summary>
		/// Object ids; UnregisterGameObject removes an id from here when it unregisters that
		/// object.
		/// </summary>
		List<uint> mPurchasedObjects;
		Dictionary<uint, uint> mStoredInInventoryObjects;
		SCTileMapScene mTilemapScene;
		bool mIsTappedCurrentObject = false;
		bool mIsSelectedToRearrange = false;
		bool mIsLoadingDataFromProfile = false;
		bool mCanReplaceObject = false;
		bool mSwitchToNightMode = false;
		List<uint> mWallDecorativeAreaTileObjectIds;
		List<int> mUnlockedTerrainIds;

		// --- Delayed object loading ---//
		List<uint> mGameobjectsKeys;
		List<Dictionary<string, object>> mDelayedLoadElements;
		bool mDelayedLoadElementsChanged;
		Dictionary<uint, Dictionary<uint, List<SCGameObject>>> mStoredGameObjectTypeIDMap;

		GameObject mStoredGameObjectElements;

		bool mIsgeneratingGameObjects;
		bool mCanGenerateGameObejcts;
		// ------------------------------//

		GameObject mLoadedElementList;
		Dictionary<uint, SCAppliancePurchaseInfo> mAppliancePurchaseMap;

		/// <summary>
		/// Builds empty collections with preset capacities and resets both id counters to their
		/// starting values. It then tries to resolve the tile map scene, and the lookup may fail
		/// and leave it null.
		/// </summary>
		public SCGameObjectManager()
		{
			mGameObjectsMap = new SortedDictionary<uint, SCGameObject>();
			mGameObjectsList = new List<SCGameObject>(1000);
			mGameObjectsUpdateList = new List<SCGameObject>(1000);
			mGameObjectTypeMap = new Dictionary<uint, Dictionary<SCGameEntity, List<SCGameObject>>>(1000);
			mGameObjectManagerState = SCGameObjectManagerStates.Idle;
			mGameObjectManagerNewObjectType = SCGameObjectManagerNewObjectType.None;
			mCurrentObject = null;
			mPreviousObject = null;
			mTempReplaceableObject = null;
			mUpgradingObject = null;
			mIsTappedCurrentObject = false;
			mCanReplaceObject = false;
			mSelectedReplaceableObjectID = 0;
			mUnregisteredGameObjects = new List<uint>(20);
			mPurchasedObjects = new List<uint>(1000);
			mStoredInInventoryObjects = new Dictionary<uint, uint>(20);
			mDefaultObjects = new List<SCLockedObject>(10);
			mLockedObjects = new List<SCLockedObject>(10);
			mUpgradeIdList = new Dictionary<uint, uint>();
			mStaticObjectCurrentId = 1000;
			mDynamicObjectCurrentId = 20000;
			mIsLoadingDataFromProfile = false;
			mIsSelectedToRearrange = false;
			mSwitchToNightMode = false;
			mWallDecorativeAreaTileObjectIds = new List<uint>();
			mUnlockedTerrainIds = new List<int>();
			mDelayedLoadElements = new List<Dictionary<string, object>>();
			mStoredGameObjectTypeIDMap = new Dictionary<uint, Dictionary<uint, List<SCGameObject>>>();

			// Each step of the scene-to-tile-map chain is null-checked, so a missing scene leaves
			// mTilemapScene null instead of throwing; GetTileMapScene retries later.
			CRenderScene currentScene = CSceneManager.Instance().CurrentScene();
			if(currentScene != null)
			{
				SCMainScene channelScene = currentScene.gameObject.GetComponent<SCMainScene>();

				if(channelScene != null)
				{
					CRenderScene tm = channelScene.GetTileMapScene();
					if(tm != null)
					{
						mTilemapScene = tm.gameObject.GetComponent<SCTileMapScene>();
					}
				}
			}
			// Constructing a Unity GameObject adds it to the active scene, so every construction
			// of this manager creates one more object named "StoredGameObjects".
			mStoredGameObjectElements = new GameObject ("StoredGameObjects");

			mIsgeneratingGameObjects = false;
			mCanGenerateGameObejcts = false;
			mAppliancePurchaseMap = new Dictionary<uint, SCAppliancePurchaseInfo>();

		}

		/// <summary>
		/// Created on first access, and every caller afterwards shares that one instance and its
		/// maps.
		/// </summary>
		public static SCGameObjectManager Instance
		{
			get{
				if(mInstance == null)
				{
					mInstance = new SCGameObjectManager();
				}
				return mInstance;
			}
		}

		public SCGameObject GetCurrentSelectedGameObject()
		{
			return mCurrentObject;
		}

		/// <summary>
		/// Retries the same lookup chain as the constructor until it succeeds, then caches the
		/// result. Any exception during the lookup leaves the field null, so callers must handle a
		/// null return.
		/// </summary>
		public SCTileMapScene GetTileMapScene()
		{
			if(mTilemapScene == null)
			{
				try {
					if(CSceneManager.Instance().CurrentScene()!=null) {
						SCMainScene channelScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
						if(channelScene != null)
						{
							CRenderScene tm = channelScene.GetTileMapScene();
							if(tm != null)
							{
								mTilemapScene = tm.gameObject.GetComponent<SCTileMapScene>();
							}
						}
					}
				} catch {mTilemapScene = null;};
			}
			return mTilemapScene;
		}

		public uint GetSelectedReplaceableObject()
		{
			return mSelectedReplaceableObjectID;
		}

		public SCGameObjectManagerStates GetGameObjectManagerStates()
		{
			return mGameObjectManagerState;
		}

		/// <summary>
		/// Resets the manager in place. UnregisterAllGameObject must run first, because it reads
		/// mGameObjectsMap to detach layers and back up objects before the map is cleared below.
		/// </summary>
		public void DeleteInstance()
		{
			UnregisterAllGameObject();
			mGameObjectsMap.Clear();
			mGameObjectsList.Clear();
			mGameObjectsUpdateList.Clear();
			mGameObjectTypeMap.Clear();
			mGameObjectManagerState = SCGameObjectManagerStates.Idle;
			mGameObjectManagerNewObjectType = SCGameObjectManagerNewObjectType.None;
			mCurrentObject = null;
			mPreviousObject = null;
			mTempReplaceableObject = null;
			mUpgradingObject = null;
			mIsTappedCurrentObject = false;
			mCanReplaceObject = false;
			mSelectedReplaceableObjectID = 0;
			mUnregisteredGameObjects.Clear();
			mPurchasedObjects.Clear();
			mStoredInInventoryObjects.Clear();
			mDefaultObjects.Clear();
			mLockedObjects.Clear();
			mUpgradeIdList.Clear();
			// Counters return to their constructor values, so ids issued after a reset start again
			// at 1001 and 20001.
			mStaticObjectCurrentId = 1000;
			mDynamicObjectCurrentId = 20000;
			mIsLoadingDataFromProfile = false;
			mIsSelectedToRearrange = false;
			mSwitchToNightMode = false;
			mWallDecorativeAreaTileObjectIds.Clear();
			mUnlockedTerrainIds.Clear();
			mDelayedLoadElements.Clear();
			mDelayedLoadElementsChanged = true;
			mAppliancePurchaseMap.Clear();
			// Unlike the constructor, this chain has no null checks, so a current scene with an
			// SCMainScene component and a tile map scene is a precondition of DeleteInstance.
			mTilemapScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
		}

		/// <summary>
		/// Does nothing when the type or entity key is missing. An entity whose list becomes empty
		/// keeps its key, holding an empty list.
		/// </summary>
		public void RemoveObjectIdFromGameObjectTypeMap(SCGameEntityTypes inEntityType, SCGameEntity inEntity, SCGameObject inObject )
		{
			if(mGameObjectTypeMap.ContainsKey((uint)inEntityType))
			{
				if(mGameObjectTypeMap[(uint)inEntityType].ContainsKey(inEntity))
				{
					mGameObjectTypeMap[(uint)inEntityType][inEntity].Remove(inObject);

				}
			}
		}

		/// <summary>
		/// Creates the inner dictionary and list on demand. It does not check for duplicates, so
		/// adding the same object twice lists it twice.
		/// </summary>
		public void AddObjectIdToGameObjectTypeMap(SCGameEntityTypes inEntityType, SCGameEntity inEntity, SCGameObject inObject)
		{
			if(!mGameObjectTypeMap.ContainsKey((uint)inEntityType))
			{
				mGameObjectTypeMap.Add((uint)inEntityType, new Dictionary<SCGameEntity, List<SCGameObject>>());
			}
			if(!mGameObjectTypeMap[(uint)inEntityType].ContainsKey(inEntity))
			{
				mGameObjectTypeMap[(uint)inEntityType].Add(inEntity, new List<SCGameObject>());
			}
			mGameObjectTypeMap[(uint)inEntityType][inEntity].Add(inObject);
		}

		/// <summary>
		/// Picks the static counter for the decorative subtypes listed, for terrain except subtypes
		/// 8, 11, 12, 13, 14, 17, 27 and 28, for every store, for appliance subtypes 2 and 6, and
		/// for parking lot parts. Everything else takes the dynamic counter. For example, with
		/// counters at 1000 and 20000, a decorative subtype 2 gets 1001, while an appliance subtype
		/// 1 gets 20001.
		/// </summary>
		public uint GetUniqueObjectId(SCGameEntity inEntity)
		{
			uint uniqueId = 0;
			SCGameEntityTypes entityType = inEntity.GetEntityType();
			uint entitySubType = inEntity.GetEntitySubType();
			if((entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 2) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 16) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 27) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 3) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 14) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 25) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 5) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 15) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 26) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 4) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 17) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 28) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 13) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 36) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 39) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 38) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 40) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 37) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain && entitySubType != 14 && entitySubType != 17 && 
			    entitySubType != 27 && entitySubType != 28 && entitySubType != 8 && entitySubType != 11 && 
			    entitySubType != 12 && entitySubType != 13) ||
			   entityType == SCGameEntityTypes.eSCGameEntityTypeStore ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance && entitySubType == 2) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance && entitySubType == 6) ||
			   entityType == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart )
			{
				mStaticObjectCurrentId += 1;
				uniqueId = mStaticObjectCurrentId;
			}else{
				mDynamicObjectCurrentId += 1;
				uniqueId = mDynamicObjectCurrentId;
			}
			
			return uniqueId;
		}

		/// <summary>
		/// Uses the same static/dynamic classification as GetUniqueObjectId, so the two conditions
		/// must be changed together. It raises the matching counter to an adopted id so that later
		/// ids come after it.
		/// </summary>
		public void CheckAndUpdatedUniqueObjectId(SCGameEntity inEntity, uint inObjectID)
		{
			SCGameEntityTypes entityType = inEntity.GetEntityType();
			uint entitySubType = inEntity.GetEntitySubType();
			if((entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 2) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 16) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 27) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 3) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 14) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 25) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 5) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 15) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 26) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 4) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 17) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 28) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 13) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 36) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 39) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 38) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 40) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 37) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain && entitySubType != 14 && entitySubType != 28 && entitySubType != 17 && 
			    entitySubType != 27 && entitySubType != 8 && entitySubType != 11 && 
			    entitySubType != 12 && entitySubType != 13) ||
			   entityType == SCGameEntityTypes.eSCGameEntityTypeStore ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance && entitySubType == 2) ||
			   (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance && entitySubType == 6) ||
			   entityType == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart )
			{
				// Only raises the counter, never lowers it. Loading static id 1500 with the
				// counter at 1000 sets it to 1500, so the next static id is 1501; loading 900
				// afterwards leaves 1500.
				if(inObjectID > mStaticObjectCurrentId)
				{
					mStaticObjectCurrentId = inObjectID;
				}
			}else{
				if(inObjectID > mDynamicObjectCurrentId)
				{
					mDynamicObjectCurrentId = inObjectID;
				}
			}
		}

		/// <summary>
		/// An inObjectID of 0 means "allocate a fresh id". A nonzero id is adopted, and it advances
		/// the counters only when it is below kCachedObjectIdStart.
		/// </summary>
		public void RegisterGameObject(SCGameObject inGameObject, uint inObjectID = 0)
		{			
			SCGameEntity gameObjEntityRef = inGameObject.GetGameEntityRef();

			if(inObjectID == 0)
			{
				uint uniqueId = GetUniqueObjectId(gameObjEntityRef);
				inGameObject.SetObjectID(uniqueId);
			}else{
				inGameObject.SetObjectID(inObjectID);
				if(inObjectID < kCachedObjectIdStart)
				{
					CheckAndUpdatedUniqueObjectId(gameObjEntityRef, inObjectID);
				}
			}
			// The render element's tag is set to the object id, so it must be set after the id is
			// final.
			inGameObject.GetRenderElementRef().SetTag(inGameObject.GetObjectID());

			// The object is retained here on every registration, including re-registration of an
			// id that is already mapped.
			inGameObject.Retain();

			// If another object already holds this id, it is displaced first so that the Add on
			// the map below does not throw.
			if(mGameObjectsMap.ContainsKey(inGameObject.GetObjectID()))
			{	// Previous object not removed this may be a bug
				SCGameObject prevObjToRemove = mGameObjectsMap[inGameObject.GetObjectID()];
				SCGameEntity prevObjEntityRef = prevObjToRemove.GetGameEntityRef();
				// The two cases differ in how the displaced object is cleared. For the same entity
				// type and entity id, only the map and list entries are removed. For a different
				// entity, the old object is also removed from the type map, detached from its
				// layer by entity id, and released.
				if(prevObjEntityRef.GetEntityType()==gameObjEntityRef.GetEntityType() && 
				   prevObjEntityRef.GetEntityID()==gameObjEntityRef.GetEntityID())
				{	// Regsitering the same type of object again , so just remove the obj from the game object maps list, and add them back again. 
					mGameObjectsMap.Remove(inGameObject.GetObjectID());
					mGameObjectsList.Remove(inGameObject);
					mGameObjectsUpdateList.Remove(inGameObject);
				}else{
					DebugLog.Log(string.Format("Removed previous objectID : {0} and name : {1} with :{2}",
					                           inGameObject.GetObjectID(), prevObjToRemove.GetGameEntityRef().GetEntityName(), 
					                           gameObjEntityRef.GetEntityName()));
					// Indexes the type map directly, which assumes the previous object was
					// registered through this method and so has its type and entity keys present.
					mGameObjectTypeMap[(uint)prevObjEntityRef.GetEntityType()][prevObjEntityRef].Remove(prevObjToRemove);
		
					SCObjectLayerManager.Instance.DetachObjectFomLayer(prevObjToRemove.GetGameEntityRef().GetEntityID()); 
					prevObjToRemove.Release();
					mGameObjectsMap.Remove(inGameObject.GetObjectID());
					// The replaced object is also dropped from the draw and update lists.
					mGameObjectsList.Remove(prevObjToRemove);
					mGameObjectsUpdateList.Remove(prevObjToRemove);
				}
			}

			// From here the object is added to every index: the id map, the type map, the draw
			// list, and conditionally the update list.
			mGameObjectsMap.Add(inGameObject.GetObjectID(), inGameObject);
			// For faster access type
			uint type = (uint)gameObjEntityRef.GetEntityType();
			if(!mGameObjectTypeMap.ContainsKey(type))
			{
				mGameObjectTypeMap.Add(type, new Dictionary<SCGameEntity, List<SCGameObject>>());
			}
			if(!mGameObjectTypeMap[type].ContainsKey(gameObjEntityRef))
			{
				mGameObjectTypeMap[type].Add(gameObjEntityRef, new List<SCGameObject>());
			}
			mGameObjectTypeMap[type][gameObjEntityRef].Add(inGameObject);

			// For drawing sorted order
			mGameObjectsList.Add(inGameObject);

			// List of all objects that needs updating 
			if( type == 1 || 
			   type == 8 ||
			   type == 6 || 
			   type == 4 ||
			   type == 3 ||
			   type == 2 ||
			   type == 11 ||
			   type == 13 ||
			   type == 16 ||
			    (type == 10 && 
			     (gameObjEntityRef.GetEntitySubType() == 7 || 
			      gameObjEntityRef.GetEntitySubType() == 8 ||
			      gameObjEntityRef.GetEntitySubType() == 14 ||
			      gameObjEntityRef.GetEntitySubType() == 28 ||
			      gameObjEntityRef.GetEntitySubType() == 17 ||
			      gameObjEntityRef.GetEntitySubType() == 27 )))
			 {
				mGameObjectsUpdateList.Add(inGameObject);
			}
			// Runs last, after the object is fully indexed under its final id.
			CheckAndAddToPurchasedObjects( inGameObject );

		}

		/// <summary>
		/// Tries a direct id hit first, then one redirect through mUpgradeIdList. For example, if
		/// 20005 maps to 20010 and 20010 is registered, that object is returned; otherwise the
		/// mapping is deleted and null is returned.
		/// </summary>
		public SCGameObject GetGameObjectFromId(uint inObjectId)
		{		
			SCGameObject obj = null;
			if(mGameObjectsMap.ContainsKey(inObjectId))
			{
				obj = mGameObjectsMap[inObjectId];
			}
			if(obj == null)
			{
				if(mUpgradeIdList.ContainsKey(inObjectId))
				{
					if(mGameObjectsMap.ContainsKey(mUpgradeIdList[inObjectId]))
					{
						obj = mGameObjectsMap[mUpgradeIdList[inObjectId]];
					}else{
						mUpgradeIdList.Remove(inObjectId);
					}
				}
			}
			return obj;
		}

		/// <summary>
		/// Flattens every entity list under the type into a new list, skipping null entries.
		/// Callers can modify the result without touching the index.
		/// </summary>
		public List<SCGameObject> GetGameObjectsOfEntityType(SCGameEntityTypes inGameEntity)
		{
			List<SCGameObject> objectList = new List<SCGameObject>(100);
			if(mGameObjectTypeMap.ContainsKey((uint)inGameEntity))
			{
				Dictionary<SCGameEntity,List<SCGameObject>> typeLookup = mGameObjectTypeMap[(uint)inGameEntity];
				var vals = typeLookup.Values;
				for(int i = 0; i < vals.Count; ++i)
				{
					var list = vals.ElementAt(i);
					for(int j = 0; j < list.Count; ++j)
					{
						var val = list[j];
						if(val != null)
						{
							objectList.Add(val);
						}
					}
				}
			}

			return objectList;
		}

		/// <summary>
		/// The purchase test reduces to "not onlyPurchased, or IsPurchased()", so by default every
		/// non-null object of the subtype is returned.
		/// </summary>
		public List<SCGameObject> GetGameObjectsOfEntitySubType(
			SCGameEntityTypes inGameEntity, uint inEntitySubType, bool onlyPurchased = false )
		{
			List<SCGameObject> objectList = new List<SCGameObject>(100);
			if(mGameObjectTypeMap.Count > 0 && mGameObjectTypeMap.ContainsKey((uint)inGameEntity) )
			{
				Dictionary<SCGameEntity,List<SCGameObject>> typeLookup = mGameObjectTypeMap[(uint)inGameEntity];
				var keys = typeLookup.Keys;
				for(int k = 0; k < keys.Count; ++k)
				{
					var key = keys.ElementAt(k);
					if(key.GetEntitySubType() == inEntitySubType)
					{
						List<SCGameObject> objList = typeLookup[key];
						for(int obj = 0; obj < objList.Count; ++obj)
						{
							SCGameObject val = objList[obj];
							if(val != null)
							{
								if( !onlyPurchased || (onlyPurchased && val.IsPurchased() ) )
								{
									objectList.Add(val);
								}
							}
						}
					}
				}
			}
			return objectList;
		} 

		/// <summary>
		/// Keeps only entities that match both the subtype and the entity id, and returns all of
		/// their placed objects.
		/// </summary>
		public List<SCGameObject> GetGameObjects(SCGameEntityTypes inGameEntity, uint inEntitySubType, uint inEntityId)
		{
			List<SCGameObject> objectList = new List<SCGameObject>(100);
			if(mGameObjectTypeMap.Count > 0 && mGameObjectTypeMap.ContainsKey((uint)inGameEntity) )
			{
				Dictionary<SCGameEntity,List<SCGameObject>> typeLookup = mGameObjectTypeMap[(uint)inGameEntity];
				var keys = typeLookup.Keys;
				for(int k = 0; k < keys.Count; ++k)
				{
					var key = keys.ElementAt(k);
					if(key.GetEntitySubType() == inEntitySubType && key.GetEntityID() == inEntityId)
					{
						List<SCGameObject> objList = typeLookup[key];
						for(int obj = 0; obj < objList.Count; ++obj)
						{
							SCGameObject val = objList[obj];
							if(val != null)
							{
								objectList.Add(val);
							}
						}
					}
				}
			}
			return objectList;
		}

		/// <summary>
		/// Drops every object that is not an SCReplaceableObject, and drops replaceable objects in
		/// the temporary asset state. The input list is left unchanged and a new list is returned.
		/// </summary>
		public List<SCGameObject> RemoveTemporaryObjectsFromList(List<SCGameObject> inObjectList)
		{
			List<SCGameObject> objectList = new List<SCGameObject>(100);
			if(inObjectList.Count > 0)
			{
				foreach(SCGameObject obj in inObjectList)
				{
					var objRef = obj as SCReplaceableObject;
					if(objRef != null && objRef.GetPatternState() != SCPatternState.eTemporaryAssetState)
					{
						objectList.Add(objRef);
					}
				}
			}
			return objectList; 
		}

		/// <summary>
		/// An entity id of 0 looks up the None type key. Otherwise the entity object returned by
		/// SCGameEntityManager is used as the inner dictionary key, so objects are found only if
		/// that entity matches the key used at registration.
		/// </summary>
		public List<SCGameObject> GetGameObjectsOfEntityId(uint inEntityId)
		{
			List<SCGameObject> objectList = new List<SCGameObject>(100);

			SCGameEntityTypes gameEntType = SCGameEntityTypes.eSCGameEntityTypeNone;
			if(inEntityId > 0)
			{
				gameEntType = SCGameEntity.GetGameEntityType(inEntityId);
			}
			if(mGameObjectTypeMap != null && mGameObjectTypeMap.ContainsKey((uint)gameEntType))
			{
				Dictionary<SCGameEntity,List<SCGameObject>> typeLookup = mGameObjectTypeMap[(uint)gameEntType];
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityId);
				if(typeLookup != null && gameEntity != null && typeLookup.ContainsKey(gameEntity))
				{
					List<SCGameObject> objList = typeLookup[gameEntity];
					for(int obj = 0; obj < objList.Count; ++obj)
					{
						var val = objList[obj];
						if(val != null)
						{
							objectList.Add(val);
						}
					}
				}
			}
			return objectList;
		}

		/// <summary>
		/// Walks every entity of the type and keeps the non-null objects whose terrain group id
		/// equals the one given.
		/// </summary>
		public List<SCGameObject> GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes inGameEntity, 
		                                                                       uint inTerrainGroupId)
		{
			List<SCGameObject> objectList = new List<SCGameObject>(100);
			if(mGameObjectTypeMap != null && mGameObjectTypeMap.Count > 0 && mGameObjectTypeMap.ContainsKey((uint)inGameEntity ))
			{
				Dictionary<SCGameEntity,List<SCGameObject>> typeLookup = mGameObjectTypeMap[(uint)inGameEntity];
				if(typeLookup != null)
				{
					var vals = typeLookup.Values;
					for(int i = 0; i < vals.Count; ++i)
					{
						var list = vals.ElementAt(i);
						for(int j = 0; j < list.Count; ++j)
						{
							var val = list[j];
							if(val != null && val.GetTerrainGroupID() == inTerrainGroupId)
							{
								objectList.Add(val);
							}
						}
					}
				}
			}
			return objectList;
		}

		/// <summary>
		/// Adds the subtype filter, and also requires GetRetainCount() to be at least 0.
		/// </summary>
		public List<SCGameObject> GetGameObjectsOfEntitySubTypeWithTerrainGroupId(
			SCGameEntityTypes inGameEntity, uint inEntitySubType, uint inTerrainGroupId)
		{
			List<SCGameObject> objectList = new List<SCGameObject>(100);
			if(mGameObjectTypeMap.Count > 0 && mGameObjectTypeMap.ContainsKey((uint)inGameEntity))
			{
				Dictionary<SCGameEntity,List<SCGameObject>> typeLookup = mGameObjectTypeMap[(uint)inGameEntity];
				if(typeLookup != null)
				{
					var keys = typeLookup.Keys;
					for(int k = 0; k < keys.Count; ++k)
					{
						var key = keys.ElementAt(k);
						if(key.GetEntitySubType() == inEntitySubType)
						{
							List<SCGameObject> objList = typeLookup[key];
							for(int obj = 0; obj < objList.Count; ++obj)
							{
								SCGameObject val = objList[obj];
								if(val != null && val.GetTerrainGroupID() == inTerrainGroupId && val.GetRetainCount() >= 0)
								{
									objectList.Add(val);
								}
							}
						}
					}
				}
			}
			return objectList;
		}

		/// <summary>
		/// Collects ids first and removes them from the map in a second pass, because removing
		/// entries from a SortedDictionary while enumerating it throws. The second pass also walks
		/// ids queued earlier by UnregisterGameObject; the ContainsKey check skips any that are no
		/// longer mapped.
		/// </summary>
		void UnregisterAllGameObject()
		{
			// This unregister all game objects, used rarely by Deletion of mScene or resetting new user data
			// Remove all game objects in map
			foreach(KeyValuePair<uint, SCGameObject> entry in mGameObjectsMap)
			{
				SCGameObject objToUnregister = entry.Value;
				mUnregisteredGameObjects.Add(objToUnregister.GetObjectID());
				mGameObjectsList.Remove(objToUnregister);
			}
			mGameObjectsList.Clear();
			mGameObjectsUpdateList.Clear ();

			for(uint i = 0; i < mUnregisteredGameObjects.Count; ++i)
			{
				if(mGameObjectsMap.ContainsKey(mUnregisteredGameObjects[(int)i]))
				{
					SCObjectLayerManager.Instance.DetachObjectFomLayer(mUnregisteredGameObjects[(int)i]);
					// The object is backed up before its map entry is removed, because the lookup
					// on this line needs the entry to still be there.
					StoreGameObjectInBackupMap(mGameObjectsMap[mUnregisteredGameObjects[(int)i]]);
					mGameObjectsMap.Remove(mUnregisteredGameObjects[(int)i]);
				}
			}
			mGameObjectTypeMap.Clear();
		}

		/// <summary>
		/// Does nothing if the id is not mapped. Only the type map and the purchased list are
		/// updated here: the id map, draw list and update list keep the object. Its id is queued in
		/// mUnregisteredGameObjects, which UnregisterAllGameObject later walks.
		/// </summary>
		public void UnregisterGameObject(SCGameObject inGameObject)
		{
			uint objID = inGameObject.GetObjectID();
			
			if(mGameObjectsMap.ContainsKey(objID))
			{
				SCGameObject objToUnregister = mGameObjectsMap[objID];
				// For faster access type
				SCGameEntity gameEntityRef = objToUnregister.GetGameEntityRef();
				objToUnregister.SetMovedToStore();
				// Indexes the type map directly, which assumes the object was registered through
				// RegisterGameObject so that both keys exist.
				mGameObjectTypeMap[(uint)gameEntityRef.GetEntityType()][gameEntityRef].Remove(objToUnregister);


				string name = gameEntityRef.GetEntityName();
				if(objToUnregister.GetSubObjects().Count>0)
				{
					// Recurses on each sub-object id, resolving it through GetGameObjectFromId, so
					// a sub-object redirected by mUpgradeIdList is unregistered under its newer
					// id.
					for(int i = 0; i < objToUnregister.GetSubObjects().Count; ++i)
					{
						UnregisterGameObject(GetGameObjectFromId(objToUnregister.GetSubObjects()[i]));
					}
				}
				mUnregisteredGameObjects.Add(inGameObject.GetObjectID());
				
				if(mPurchasedObjects.Contains( objID ) )
				{
					mPurchasedObjects.Remove( objID );
					DebugLog.Log("Object removed from purchased on screen list.." + name);
				}
			}
		}
	}
}
