/*
 * Serializes the scene's game objects into a dictionary tree for JSON output. One pass over
 * mGameObjectsMap skips characters, stores and several entity subtypes. Basic floor, wall and
 * small-wall tiles are folded into per-tile maps, and every other purchased object becomes a
 * dictionary of its position, state and type-specific data. During the pass, cooking appliances
 * update mAppliancePurchaseMap, including unpurchased ones that had started work. After the loop
 * the tile maps, unadded locked objects, merged unlocked terrain ids and all appliance purchase
 * records are appended as further top-level keys.
 */
using System;
using System.Collections.Generic;
namespace StarChef
{
	public partial class SCGameObjectManager
	{
		/// <summary>
		/// Every key is written with Dictionary.Add, so inWriter must not already hold any of the
		/// top-level keys used here ("objects", "object_ids", "appl_cnt" and the rest), or an
		/// ArgumentException stops the save partway. Besides writing, the call changes
		/// mAppliancePurchaseMap and mUnlockedTerrainIds, and may move one object's tile position.
		/// </summary>
		public void SaveGameObjectsToJSONWriter(Dictionary<string, object> inWriter)
		{
			// Shared by every appliance in the loop; the appliance branch resets its chef, slot
			// data and entity id before each use, so one appliance's data does not carry into the
			// next.
			SCAppliancePurchaseInfo purchaseInfo = default(SCAppliancePurchaseInfo);
			SCTileMapScene tileMapScene = GetTileMapScene();
			Neuron.CTileMap tileMapInfo = tileMapScene.GetTileMapInfo();
			// Keyed by tile index, with the entity id as value; SortedDictionary makes the
			// "basic_*" arrays written after the loop come out in ascending tile-index order.
			SortedDictionary<int, int> floorTiles = new SortedDictionary<int, int>();
			SortedDictionary<int, int> wallTiles = new SortedDictionary<int, int>();
			SortedDictionary<int, int> smallWallTiles = new SortedDictionary<int, int>();
			List<Dictionary<string, object>> objectList = new List<Dictionary<string, object>>();
			List<int> objectIds = new List<int>();
			int applianceCount = 0;
			// The order of the filters below matters: each early continue means later branches
			// only see objects that passed every earlier test.
			foreach (KeyValuePair<uint, SCGameObject> entry in mGameObjectsMap)
			{
				SCGameObject sceneObject = entry.Value;
				SCGameEntity gameEntityRef = sceneObject.GetGameEntityRef();
				// Objects with no entity reference can't be classified and are left out of the
				// save entirely.
				if (gameEntityRef == null)
				{
					continue;
				}
				SCGameEntityTypes entityType = gameEntityRef.GetEntityType();
				uint entitySubType = gameEntityRef.GetEntitySubType();
				// Character-like entities (actors, customers, outside traffic, pool guests) are
				// never saved by this method.
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeActor || entityType == SCGameEntityTypes.eSCGameEntityTypeCustomer || entityType == SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic || entityType == SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest)
				{
					continue;
				}
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance && (entitySubType == 2 || entitySubType == 6))
				{
					continue;
				}
				// Floor tiles are not saved as objects, only as a tile index and entity id. If two
				// floor objects resolve to the same tile index, the one met first in the map's
				// enumeration is kept and later ones are ignored.
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == 3 || entitySubType == 14 || entitySubType == 25))
				{
					int floorId = (int)gameEntityRef.GetEntityID();
					SCTileRegions floorTileIndex = (SCTileRegions)tileMapInfo.GetTileIndexForTileCoord(sceneObject.GetTilePosition(), "TileSpec");
					if (!floorTiles.ContainsKey((int)floorTileIndex))
					{
						floorTiles.Add((int)floorTileIndex, floorId);
					}
					continue;
				}
				// Same per-tile collapsing as for floors, applied to the wall subtypes.
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == 2 || entitySubType == 16 || entitySubType == 27))
				{
					int wallId = (int)gameEntityRef.GetEntityID();
					SCTileRegions wallTileIndex = (SCTileRegions)tileMapInfo.GetTileIndexForTileCoord(sceneObject.GetTilePosition(), "TileSpec");
					if (!wallTiles.ContainsKey((int)wallTileIndex))
					{
						wallTiles.Add((int)wallTileIndex, wallId);
					}
					continue;
				}
				// Small walls get their own map so they are written under a separate
				// "basic_small_walls" key.
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubType == 13)
				{
					int smallWallId = (int)gameEntityRef.GetEntityID();
					SCTileRegions smallWallTileIndex = (SCTileRegions)tileMapInfo.GetTileIndexForTileCoord(sceneObject.GetTilePosition(), "TileSpec");
					if (!smallWallTiles.ContainsKey((int)smallWallTileIndex))
					{
						smallWallTiles.Add((int)smallWallTileIndex, smallWallId);
					}
					continue;
				}
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeStore)
				{
					continue;
				}
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubType == 36 || entitySubType == 39 || entitySubType == 38 || entitySubType == 40 || entitySubType == 37))
				{
					continue;
				}
				// Terrain that is not the restaurant board is saved only when its subtype is 8 and
				// its state is strictly between Zero and Three. A restaurant-board terrain object
				// skips these checks and goes on to the purchase test.
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeTerrain && !SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(gameEntityRef.GetEntityID()))
				{
					if (entitySubType != 8)
					{
						continue;
					}
					if (sceneObject.GetObjectState() == SCGameObjectStates.eSCGameObjectStateZero || sceneObject.GetObjectState() >= SCGameObjectStates.eSCGameObjectStateThree)
					{
						continue;
					}
				}
				// Objects that are unpurchased, or moved to the store, never reach "objects"; the
				// inner branch only records appliance usage for them.
				if (!sceneObject.IsPurchased() || sceneObject.IsMovedToStore())
				{
					// A subtype-1 appliance counts as having started work when its state is above
					// Zero and its start time is positive. In that case a miss event is sent and
					// the appliance's purchase record is created or refreshed, so "appl_inst_lst"
					// still keeps its last position, chef and largest slot capacities.
					if (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance && entitySubType == 1 && sceneObject.GetObjectState() > SCGameObjectStates.eSCGameObjectStateZero && sceneObject.GetObjectStateStartTime() > 0.0)
					{
						uint entityID = gameEntityRef.GetEntityID();
						SCEventManager.Instance.SendApplianceMiss_ApsalarEvent(entityID, sceneObject.IsPurchased());
						if (!mAppliancePurchaseMap.ContainsKey(entityID))
						{
							SCAppliancePurchaseInfo newInfo=new SCAppliancePurchaseInfo();
							newInfo.mSlotData = new int[4];
							newInfo.mLastPos = new int[2];
							newInfo.mEntityId = entityID;
							mAppliancePurchaseMap.Add(entityID, newInfo);
						}
						SCAppliancePurchaseInfo missedInfo = mAppliancePurchaseMap[entityID];
						// A stored record whose mEntityId is 0 counts as empty and is rebuilt with
						// fresh arrays before use.
						if (missedInfo.mEntityId == 0)
						{
							missedInfo.mSlotData = new int[4];
							missedInfo.mLastPos = new int[2];
							missedInfo.mEntityId = entityID;
							mAppliancePurchaseMap[entityID] = missedInfo;
						}
						// The position and slot arrays are shared with the map entry, so writes
						// into them land in mAppliancePurchaseMap.
						missedInfo.mLastPos[0] = (int)sceneObject.GetTilePosition().x;
						missedInfo.mLastPos[1] = (int)sceneObject.GetTilePosition().y;
						// The direct cast requires every subtype-1 appliance reaching here to be
						// an SCCookingStationObject; any other type throws InvalidCastException.
						SCCookingStationObject cookingStation = (SCCookingStationObject)sceneObject;
						SCCharacterObject associatedChef = cookingStation.GetAssociatedChef();
						uint chefId = 0u;
						if (associatedChef != null)
						{
							chefId = associatedChef.GetGameEntityRef().GetEntityID();
						}
						else
						{
							// Without a live chef object, the restaurant manager's stored
							// association is used instead. Values of 1 or below count as no chef,
							// so chefId stays 0.
							int chefAssociation = SCRestaurentManager.Instance.GetChefAssociationFor(cookingStation.GetObjectID());
							if (chefAssociation > 1)
							{
								chefId = (uint)chefAssociation;
							}
						}
						// A chef id already on the record is kept; the current chef only fills a
						// record whose chef id is 0.
						missedInfo.mChefId = ((missedInfo.mChefId > 0) ? missedInfo.mChefId : chefId);
						List<SCSlotCookInfo> slotCookInfos = cookingStation.GetSlotCookInfos();
						for (int i = 0; i < slotCookInfos.Count; i++)
						{
							SCSlotCookInfo slotCookInfo = slotCookInfos[i];
							// Only the first four slots are tracked, and each keeps the largest
							// unlocked capacity seen. For example, a stored 2 with a current
							// capacity of 3 becomes 3, while a current capacity of 1 leaves it at
							// 2.
							if (i < 4 && missedInfo.mSlotData[i] < slotCookInfo.mCurrentCapacity && slotCookInfo.mIsUnlocked)
							{
								missedInfo.mSlotData[i] = (int)slotCookInfo.mCurrentCapacity;
							}
						}
					}
					continue;
				}
				// Entity 1004 is checked when it sits at x 120 or more on a tile that is not
				// unlocked. It is then moved to a random tile with x in 109–118 and y in 90–99,
				// since Unity's integer Random.Range excludes the upper bound. The move also
				// applies to the live object, not just the saved data.
				if (gameEntityRef.GetEntityID() == 1004)
				{
					Neuron.CPoint tilePosition = sceneObject.GetTilePosition();
					if (tilePosition.x >= 120f && !SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(tilePosition))
					{
						tilePosition.x = (float)(UnityEngine.Random.Range(0, 10) + 109);
						tilePosition.y = (float)(UnityEngine.Random.Range(0, 10) + 90);
						sceneObject.SetTilePosition(tilePosition);
					}
				}
				// From here the object is saved, and its object id is also collected in objectIds
				// for the "object_ids" list.
				Dictionary<string, object> objectData = new Dictionary<string, object>();
				objectData.Add("o_id", sceneObject.GetObjectID());
				objectIds.Add((int)sceneObject.GetObjectID());
				objectData.Add("entity_id", gameEntityRef.GetEntityID());
				List<int> position = new List<int>();
				position.Add((int)sceneObject.GetTilePosition().x);
				position.Add((int)sceneObject.GetTilePosition().y);
				// Positions are cast to int, which truncates; for example, a tile x of 12.7 is
				// saved as 12.
				objectData.Add("o_position", position.ToArray());
				objectData.Add("is_object_flipped", sceneObject.GetIsObjectFlipped());
				if (sceneObject.GetSubObjects().Count > 0)
				{
					List<int> subObjects = new List<int>();
					for (int j = 0; j < sceneObject.GetSubObjects().Count; j++)
					{
						subObjects.Add((int)sceneObject.GetSubObjects()[j]);
					}
					objectData.Add("sub_objects", subObjects.ToArray());
				}
				if (sceneObject.GetIndexOfSubItem() >= 0)
				{
					objectData.Add("index_of_so", sceneObject.GetIndexOfSubItem());
				}
				// The optional fields below are written only when non-default (state not 0,
				// positive times and counts), so a reader must treat a missing key as zero.
				if (sceneObject.GetObjectState() != 0)
				{
					objectData.Add("o_state", (int)sceneObject.GetObjectState());
				}
				if (sceneObject.GetObjectStateStartTime() > 0.0)
				{
					objectData.Add("o_state_start", sceneObject.GetObjectStateStartTime());
				}
				if (sceneObject.GetProductCount() > 0)
				{
					objectData.Add("o_prod_count", sceneObject.GetProductCount());
				}
				if (sceneObject.GetTerrainGroupID() > 0)
				{
					objectData.Add("t_group_id", sceneObject.GetTerrainGroupID());
				}
				if (sceneObject.GetWateringCount() > 0)
				{
					objectData.Add("water_count", sceneObject.GetWateringCount());
				}
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
				{
					if (sceneObject.GetCoinsValue() > 0)
					{
						objectData.Add("cns_val", sceneObject.GetCoinsValue());
					}
					if (sceneObject.GetXPValue() > 0)
					{
						objectData.Add("xp_val", sceneObject.GetXPValue());
					}
					if (sceneObject.GetTime() != 0)
					{
						objectData.Add("time", sceneObject.GetTime());
					}
				}
				// Replaceable objects of any entity type also save their placement group and
				// pattern ids.
				SCReplaceableObject replaceableObject = sceneObject as SCReplaceableObject;
				if (replaceableObject != null)
				{
					objectData.Add("object_placement_group_id", replaceableObject.GetObjectGroupID());
					objectData.Add("base_pattern_id", (int)replaceableObject.GetBasePatternID());
					objectData.Add("special_pattern_id", (int)replaceableObject.GetSpecialPatternID());
				}
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeStorage)
				{
					SCStorageObject storageObject = sceneObject as SCStorageObject;
					if (storageObject != null)
					{
						objectData.Add("curr_capacity", storageObject.GetStorageCapacity());
					}
				}
				// Appliance subtypes 1, 3 and 5 all save chef, cook count, construction time and
				// slot data. Only subtype 1 adds to "appl_cnt" and gets a purchase record.
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeAppliance && (entitySubType == 1 || entitySubType == 3 || entitySubType == 5))
				{
					if (entitySubType == 1)
					{
						applianceCount++;
					}
					// For subtypes 3 and 5, mEntityId stays 0 after this reset, which turns off
					// the slot-capacity update inside the slot loop below.
					purchaseInfo.mChefId = 0u;
					purchaseInfo.mSlotData = new int[4];
					purchaseInfo.mEntityId = 0u;
					if (entitySubType == 1)
					{
						uint applianceEntityId = gameEntityRef.GetEntityID();
						if (!mAppliancePurchaseMap.ContainsKey(applianceEntityId))
						{
							SCAppliancePurchaseInfo newPurchaseInfo=new SCAppliancePurchaseInfo();
							newPurchaseInfo.mSlotData = new int[4];
							newPurchaseInfo.mLastPos = new int[2];
							newPurchaseInfo.mEntityId = applianceEntityId;
							mAppliancePurchaseMap.Add(applianceEntityId, newPurchaseInfo);
						}
						purchaseInfo = mAppliancePurchaseMap[applianceEntityId];
						// Same empty-record rebuild as in the unpurchased branch above.
						if (purchaseInfo.mEntityId == 0)
						{
							purchaseInfo=new SCAppliancePurchaseInfo();
							purchaseInfo.mSlotData = new int[4];
							purchaseInfo.mLastPos = new int[2];
							purchaseInfo.mEntityId = applianceEntityId;
							mAppliancePurchaseMap[applianceEntityId] = purchaseInfo;
						}
						purchaseInfo.mLastPos[0] = (int)sceneObject.GetTilePosition().x;
						purchaseInfo.mLastPos[1] = (int)sceneObject.GetTilePosition().y;
					}
					SCCookingStationObject station = (SCCookingStationObject)sceneObject;
					SCCharacterObject stationChef = station.GetAssociatedChef();
					uint stationChefId = 0u;
					if (stationChef != null)
					{
						objectData.Add("associated_chef_e_id", (int)stationChef.GetGameEntityRef().GetEntityID());
						stationChefId = stationChef.GetGameEntityRef().GetEntityID();
					}
					else
					{
						// As in the unpurchased branch, associations of 1 or less are ignored, and
						// in that case no "associated_chef_e_id" key is written.
						int stationChefAssociation = SCRestaurentManager.Instance.GetChefAssociationFor(station.GetObjectID());
						if (stationChefAssociation > 1)
						{
							objectData.Add("associated_chef_e_id", stationChefAssociation);
							stationChefId = (uint)stationChefAssociation;
						}
					}
					purchaseInfo.mChefId = ((purchaseInfo.mChefId > 0) ? purchaseInfo.mChefId : stationChefId);
					objectData.Add("num_cooked", (int)station.GetNumberOfRecipesCooked());
					objectData.Add("const_tme", station.GetConstructionTime());
					List<SCSlotCookInfo> stationSlots = station.GetSlotCookInfos();
					List<Dictionary<string, object>> cookInfoList = new List<Dictionary<string, object>>();
					for (int k = 0; k < stationSlots.Count; k++)
					{
						SCSlotCookInfo stationSlot = stationSlots[k];
						Dictionary<string, object> slotData = new Dictionary<string, object>();
						// Locked slots are left out of "appl_cook_info", so an entry's array index
						// need not match its slot index.
						if (stationSlot.mIsUnlocked)
						{
							slotData.Add("slot_capacity", (int)stationSlot.mCurrentCapacity);
							slotData.Add("slot_recipe_id", stationSlot.mSelectedRecipeID);
							slotData.Add("slot_sel_count", (int)stationSlot.mSelectedCountToCook);
							slotData.Add("slot_start_time", (int)stationSlot.mCookStartTime);
							slotData.Add("slot_tot_time", (int)stationSlot.mTotalCookTime);
							slotData.Add("slot_cook_state", (int)stationSlot.mCookState);
							slotData.Add("slot_unlocked", stationSlot.mIsUnlocked);
							slotData.Add("slot_unlocked_just_now", stationSlot.mIsJustUnlockedNow);
							cookInfoList.Add(slotData);
						}
						// mEntityId is above 0 only for subtype 1, which limits the
						// running-maximum capacity update to tracked appliances.
						if (purchaseInfo.mEntityId > 0 && k < 4 && purchaseInfo.mSlotData[k] < stationSlot.mCurrentCapacity && stationSlot.mIsUnlocked)
						{
							purchaseInfo.mSlotData[k] = (int)stationSlot.mCurrentCapacity;
						}
					}
					objectData.Add("appl_cook_info", cookInfoList.ToArray());
				}
				// Special objects of subtype 1 get no extra fields. Subtype 2 writes per-slot
				// process info, plus its levels and working state only when positive. Every other
				// subtype writes all its collection fields unconditionally.
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeSpecial && entitySubType != 1)
				{
					SCSpecialObject specialObject = sceneObject as SCSpecialObject;
					if (specialObject != null)
					{
						if (entitySubType == 2)
						{
							List<Dictionary<string, object>> processInfoList = new List<Dictionary<string, object>>();
							List<SCSlotProcessInfo> slotProcessInfos = specialObject.GetSlotProcessInfos();
							for (int l = 0; l < slotProcessInfos.Count; l++)
							{
								Dictionary<string, object> processData = new Dictionary<string, object>();
								SCSlotProcessInfo processInfo = slotProcessInfos[l];
								// Locked process slots are skipped, so "wine_ctr_proc_info" may
								// have fewer entries than the object has slots.
								if (processInfo.mIsUnlocked)
								{
									processData.Add("proc_capacity", (int)processInfo.mCurrentCapacity);
									processData.Add("proc_ingre_id", (int)processInfo.mSelectedIngreID);
									processData.Add("proc_nxt_ingre_id", (int)processInfo.mSelectedNextIngreID);
									processData.Add("proc_nxt_cnt", (int)processInfo.mSelectedCountToProcess);
									processData.Add("proc_tm_len", (int)processInfo.mTotalProcessTime);
									processData.Add("proc_gain", processInfo.mTotalGainCount);
									processData.Add("proc_start_tm", processInfo.mProcessStartTime);
									processData.Add("proc_rem_tm", (double)processInfo.mRemainingTime);
									processInfoList.Add(processData);
								}
							}
							objectData.Add("wine_ctr_proc_info", processInfoList.ToArray());
							if (specialObject.GetCurrentSlotLevel() > 0)
							{
								objectData.Add("cur_slot_level", specialObject.GetCurrentSlotLevel());
							}
							if (specialObject.GetCurrentStageLevel() > 0)
							{
								objectData.Add("col_stage_level", specialObject.GetCurrentStageLevel());
							}
							if (specialObject.GetCurrentWorkingState() > 0)
							{
								objectData.Add("cur_workin_state", (int)specialObject.GetCurrentWorkingState());
							}
						}
						else
						{
							objectData.Add("col_start_time", specialObject.GetCollectionStartTime());
							objectData.Add("last_col_time", specialObject.GetLastCollectedTime());
							objectData.Add("col_val_count", specialObject.GetCollectedValueCount());
							objectData.Add("cur_workin_state", (int)specialObject.GetCurrentWorkingState());
							objectData.Add("cur_slot_level", specialObject.GetCurrentSlotLevel());
							objectData.Add("col_stage_level", specialObject.GetCurrentStageLevel());
							objectData.Add("chck_lvl_unlck", specialObject.CheckForLevelBasedUnlock());
						}
					}
				}
				// Decorative entities that the entity manager marks as special also save their
				// currency-generation start time, state and count.
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && SCGameEntityManager.Instance.IsSpecialDecorativeEntity(gameEntityRef.GetEntityID()))
				{
					SCSpecialDecorativeObject specialDecorative = sceneObject as SCSpecialDecorativeObject;
					if (specialDecorative != null)
					{
						objectData.Add("spl_dec_ern_strt_tim", specialDecorative.GetSpecialDecorativeGeneStartTime());
						objectData.Add("spl_dec_gen_stat", specialDecorative.GetSpecialDecorativeGenerationState());
						objectData.Add("spl_dec_gen_cnt", specialDecorative.GetNoOfTimCurrencyGen());
					}
				}
				objectList.Add(objectData);
			}
			// "objects" and "object_ids" stay in step: each saved object adds exactly one entry to
			// each, in the same order.
			inWriter.Add("objects", objectList);
			inWriter.Add("object_ids", objectIds);
			inWriter.Add("appl_cnt", applianceCount);
			// Each tile map becomes an array of records holding "tile_index" and an id, in
			// ascending tile order; small walls reuse the "wall_id" key.
			List<Dictionary<string, object>> floors = new List<Dictionary<string, object>>();
			foreach (KeyValuePair<int, int> floorEntry in floorTiles)
			{
				Dictionary<string, object> floorData = new Dictionary<string, object>();
				floorData.Add("tile_index",floorEntry.Key);
				floorData.Add("floor_id", floorEntry.Value);
				floors.Add(floorData);
			}
			inWriter.Add("basic_floors", floors.ToArray());
			List<Dictionary<string, object>> walls = new List<Dictionary<string, object>>();
			foreach (KeyValuePair<int, int> wallEntry in wallTiles)
			{
				Dictionary<string, object> wallData = new Dictionary<string, object>();
				wallData.Add("tile_index",wallEntry.Key);
				wallData.Add("wall_id", wallEntry.Value);
				walls.Add(wallData);
			}
			inWriter.Add("basic_walls", walls.ToArray());
			List<Dictionary<string, object>> smallWalls = new List<Dictionary<string, object>>();
			foreach (KeyValuePair<int, int> smallWallEntry in smallWallTiles)
			{
				Dictionary<string, object> smallWallData = new Dictionary<string, object>();
				smallWallData.Add("tile_index",smallWallEntry.Key);
				smallWallData.Add("wall_id", smallWallEntry.Value);
				smallWalls.Add(smallWallData);
			}
			inWriter.Add("basic_small_walls", smallWalls.ToArray());
			List<Dictionary<string, object>> lockedObjects = new List<Dictionary<string, object>>();
			// Only locked objects whose mIsAdded is false are written, each with its entity id,
			// int-truncated position and rotation flag.
			for (int m = 0; m < mLockedObjects.Count; m++)
			{
				if (!mLockedObjects[m].mIsAdded)
				{
					Dictionary<string, object> lockedData = new Dictionary<string, object>();
					lockedData.Add("e_id",(int)mLockedObjects[m].mEntityId);
					List<int> lockedPos = new List<int>();
					lockedPos.Add((int)mLockedObjects[m].mObjectPos.x);
					lockedPos.Add((int)mLockedObjects[m].mObjectPos.y);
					lockedData.Add("o_pos", lockedPos);
					lockedData.Add("o_rot", mLockedObjects[m].mIsRotated);
					lockedObjects.Add(lockedData);
				}
			}
			inWriter.Add("locked_objects", lockedObjects.ToArray());
			// The manager's unlocked groups are merged into the mUnlockedTerrainIds field, not a
			// local list. Ids therefore build up across saves, and only ids not already present
			// are appended.
			List<int> unlockedTerrainGroup = SCTerrainUnlockManager.Instance.GetUnlockedTerrainGroup();
			foreach (int terrainId in unlockedTerrainGroup)
			{
				if (!mUnlockedTerrainIds.Contains(terrainId))
				{
					mUnlockedTerrainIds.Add(terrainId);
				}
			}
			inWriter.Add("unlkd_trrs", mUnlockedTerrainIds.ToArray());
			List<Dictionary<string, object>> applianceList = new List<Dictionary<string, object>>();
			// Records are written for every entry in the map, including ones created in earlier
			// saves and ones for unpurchased appliances. Each record is expected to hold four slot
			// values and two position values, since those indexes are read directly.
			foreach (KeyValuePair<uint, SCAppliancePurchaseInfo> applianceEntry in mAppliancePurchaseMap)
			{
				SCAppliancePurchaseInfo applianceInfo = applianceEntry.Value;
				Dictionary<string, object> applianceData = new Dictionary<string, object>();
				applianceData.Add("e_id", applianceInfo.mEntityId);
				List<int> slotInfo = new List<int>();
				slotInfo.Add(applianceInfo.mSlotData[0]);
				slotInfo.Add(applianceInfo.mSlotData[1]);
				slotInfo.Add(applianceInfo.mSlotData[2]);
				slotInfo.Add(applianceInfo.mSlotData[3]);
				applianceData.Add("slt_inf", slotInfo);
				applianceData.Add("chf_hrd", applianceInfo.mChefId);
				List<int> lastPos = new List<int>();
				lastPos.Add(applianceInfo.mLastPos[0]);
				lastPos.Add(applianceInfo.mLastPos[1]);
				applianceData.Add("last_pos", lastPos);
				applianceList.Add(applianceData);
			}
			inWriter.Add("appl_inst_lst", applianceList.ToArray());
		}
	}
}
