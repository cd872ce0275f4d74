/*
 * Rebuilds the kitchen's game objects from a profile that has already been parsed into nested
 * dictionaries and lists, then makes sure a set of fixed kitchen items exists. The method first
 * fills mUnlockedTerrainIds and mAppliancePurchaseMap and gives the unlock manager any terrain
 * group it lacks. It then walks the objects list, derives each entry's type from its entity id,
 * and either updates an existing floor or wall tile or creates, configures, places and releases a
 * new object. Cooking stations that cannot be created are recorded in mAppliancePurchaseMap, and
 * the last section spawns an appliance for each record with a non-zero entity id that has no
 * object on the map. The sub-object, default-item and purchase-restoring sections run even when
 * the input is null or empty, and the manager state ends as Idle.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
    public partial class SCGameObjectManager
    {
        /// <summary>
        /// Returns true when at least one of the try-wrapped GetNewTiledGameObject calls threw, and
        /// false otherwise, including for null or empty input. Required keys such as o_id,
        /// entity_id, o_position, e_id, chf_hrd, o_pos and o_rot are read with the dictionary
        /// indexer, so an entry that lacks one throws KeyNotFoundException out of this method.
        /// Values are read through Convert, which accepts the boxed numeric types a JSON parser
        /// produces, such as long or double.
        /// </summary>
        public bool LoadGameObjectsFromJSONObject(Dictionary<string, object> inJsonObject)
        {
            // Set to true in each catch block below and never reset, so one failed creation
            // anywhere in the load is enough to make the method return true.
            bool didExceptionOccur = false;

            // With null or empty input none of the profile keys are read, but execution still
            // falls through to the sections after this block, so a fresh profile still gets the
            // fridge, storage, dish washer, chopping table and other default items.
            if (inJsonObject != null && inJsonObject.Count > 0)
            {
                // Raised for the whole time the profile dictionary is being applied and lowered
                // again after the locked-object list is read, so the default-item sections further
                // down run with it false.
                mIsLoadingDataFromProfile = true;
                // The ids are appended to whatever mUnlockedTerrainIds already holds; this block
                // neither clears the list nor skips repeated values.
                if (inJsonObject.ContainsKey("unlkd_trrs"))
                {
                    // Convert.ToInt32 turns boxed long or double values into int; a double is
                    // rounded to the nearest integer, with halves going to the even one, so 2.5
                    // becomes 2.
                    List<object> tmpTerrainIDList = inJsonObject["unlkd_trrs"] as List<object>;
                    for (int idx = 0; idx < tmpTerrainIDList.Count; idx++)
                    {
                        mUnlockedTerrainIds.Add(Convert.ToInt32(tmpTerrainIDList[idx]));
                    }
                }
                if (inJsonObject.ContainsKey("appl_inst_lst"))
                {
                    // The map is cleared before reading appl_inst_lst, so its records come only
                    // from this profile plus any cooking stations that fail to create later in
                    // this method.
                    mAppliancePurchaseMap.Clear();
                    // Each list item must be a dictionary; e_id and chf_hrd are required, while
                    // slt_inf and last_pos are optional and leave zeros when absent.
                    List<object> tmpTerrainIDList = inJsonObject["appl_inst_lst"] as List<object>;
                    for (int idx = 0; idx < tmpTerrainIDList.Count; idx++)
                    {
                        Dictionary<string, object> tmpDataDict = tmpTerrainIDList[idx] as Dictionary<string, object>;
                        SCAppliancePurchaseInfo tmpAppliancePurchInfo = new SCAppliancePurchaseInfo();
                        // Both arrays are allocated at full size before any key is read, so later
                        // code can index every slot and both position cells without a length
                        // check, and missing data reads as zero.
                        tmpAppliancePurchInfo.mSlotData = new int[SCUtilityItem.kCookingStationMaxSlot];
                        tmpAppliancePurchInfo.mLastPos = new int[2];

                        // The entity id doubles as the map key at the end of this loop and is
                        // compared against placed objects in the restoration section near the end
                        // of the method.
                        tmpAppliancePurchInfo.mEntityId = Convert.ToUInt32(tmpDataDict["e_id"]);
                        if (tmpDataDict.ContainsKey("slt_inf"))
                        {
                            List<object> loc_list = tmpDataDict["slt_inf"] as List<object>;
                            // Bounded by both the saved list length and the slot maximum: with six
                            // saved values and a maximum of four, values 4 and 5 are dropped; with
                            // two saved values, slots 2 and 3 stay zero.
                            for (int slotIdx = 0; (slotIdx < loc_list.Count && slotIdx < SCUtilityItem.kCookingStationMaxSlot); slotIdx++)
                            {
                                tmpAppliancePurchInfo.mSlotData[slotIdx] = Convert.ToInt32(loc_list[slotIdx]);
                            }
                        }                        
                        tmpAppliancePurchInfo.mChefId = Convert.ToUInt32(tmpDataDict["chf_hrd"]);
                        // The position is kept only as a hint; the restoration section near the
                        // end uses it only when it lies inside a fixed coordinate window and
                        // otherwise spawns at the chopping table position.
                        if (tmpDataDict.ContainsKey("last_pos"))
                        {
                            List<object> tmpLoc = tmpDataDict["last_pos"] as List<object>;
                            // When last_pos is present it must hold at least two elements, x first
                            // and y second.
                            tmpAppliancePurchInfo.mLastPos[0] = Convert.ToInt32(tmpLoc[0]);
                            tmpAppliancePurchInfo.mLastPos[1] = Convert.ToInt32(tmpLoc[1]);
                        }

                        // Dictionary.Add throws ArgumentException when the key is already present,
                        // so two appl_inst_lst entries with the same e_id stop the load at this
                        // point.
                        mAppliancePurchaseMap.Add(tmpAppliancePurchInfo.mEntityId, tmpAppliancePurchInfo);
                    }
                }
                #region Check to see this is client server data mismatch
                // The unlock manager's group list is fetched once before the loop, so a group
                // added by this loop does not show up in tmpUnlockedGroupIds on later iterations.
                List<int> tmpUnlockedGroupIds = SCTerrainUnlockManager.Instance.GetUnlockedTerrainGroup();
                for (int idx = 0; idx < mUnlockedTerrainIds.Count; idx++)
                {
                    int tmpGroupId = mUnlockedTerrainIds[idx];
                    // Only groups the unlock manager does not already list are pushed into it; the
                    // saved profile list is never reduced to match the manager.
                    if (!tmpUnlockedGroupIds.Contains(tmpGroupId))
                    {
                        SCTerrainUnlockManager.Instance.AddUnlockedTerrainGroupID((uint)tmpGroupId);
                    }
                }
                #endregion

                // A missing objects key, or a value that is not a List<object>, yields null here
                // and skips object restoration entirely while the locked-object and default-item
                // sections still run.
                List<object> tmpGameObjectList = inJsonObject.ContainsKey("objects") ? inJsonObject["objects"] as List<object> : null;
                if (tmpGameObjectList != null)
                {
                    for (int idx = 0; idx < tmpGameObjectList.Count; idx++)
                    {
                        Dictionary<string, object> tmpDataDict = tmpGameObjectList[idx] as Dictionary<string, object>;
                        // The saved object id is passed into creation below; the sub-object ids
                        // stored on objects are later resolved with GetGameObjectFromId, so they
                        // depend on restored objects keeping these ids.
                        UInt32 objectID = Convert.ToUInt32(tmpDataDict["o_id"]);
                        UInt32 entityId = Convert.ToUInt32(tmpDataDict["entity_id"]);
                        // The type is the entity id divided by 1000 with integer division,
                        // dropping the remainder: an entity id of 5023 gives type 5. The sub-type
                        // is not derived from the id; it comes from the entity definition fetched
                        // below.
                        UInt32 entityTypeId = (UInt32)(entityId / 1000);
                        Neuron.CPoint objCoordinate = new Neuron.CPoint(0.0f, 0.0f);
                        List<object> tmpPositionList = tmpDataDict["o_position"] as List<object>;
                        // Positions go through Convert.ToInt32 before being widened to float, so a
                        // fractional saved coordinate such as 12.6 is placed on tile 13.
                        objCoordinate.x = (float)Convert.ToInt32(tmpPositionList[0]);
                        objCoordinate.y = (float)Convert.ToInt32(tmpPositionList[1]);
                        // When no entity definition matches the type and id, the whole entry is
                        // skipped without any record or error, since every later step sits inside
                        // the null check.
                        SCGameEntity tmpEntityRef = SCGameEntityManager.Instance.GetGameEntity((SCGameEntityTypes)entityTypeId, entityId);
                        if (tmpEntityRef != null)
                        {
                            UInt32 entitySubTypeId = tmpEntityRef.GetEntitySubType();
                            // A cooking station, or a decorative of sub-type 1, saved on a tile
                            // that is currently locked unlocks that tile's terrain group, so the
                            // saved placement takes precedence over the unlock state held by
                            // SCTerrainUnlockManager.
                            if ((entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeAppliance && entitySubTypeId == (UInt32)SCApplianceSubTypes.eSCApplianceCookingStation) ||
                               (entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeDecorative && entitySubTypeId == 1u))
                            {
                                if (!SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(objCoordinate))
                                {
                                    int tmpGroupId = SCTerrainUnlockManager.Instance.GetTerrainGroupID(objCoordinate);
                                    SCTerrainUnlockManager.Instance.AddUnlockedTerrainGroupID((UInt32)tmpGroupId);
                                }
                            }
                            // Floor entries do not create objects: they look up the tile already
                            // sitting on the base layer at the saved coordinate and copy the saved
                            // group and pattern ids onto it.
                            if (entityId > 0 && entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubTypeId == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeFloor || entitySubTypeId == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor || entitySubTypeId == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor))
                            {
                                UInt32 tmpFloorTileID = 0;                                
                                // Floors are looked up on the base layer, while walls in the next
                                // branch are looked up on the object layer at the same coordinate.
                                tmpFloorTileID = (UInt32)SCObjectLayerManager.Instance.GetObjectIdForCoordinate(objCoordinate, SCGameObjectLayer.eGameObjectLayerBase, (UInt32)SCGameObjectRegion.eGameObjectRegionAll);
                                SCGameObject tmpFloorTile = Instance.GetGameObjectFromId(tmpFloorTileID);
                                // The type test also covers a coordinate with no object, since a
                                // null reference is never an SCReplaceableObject.
                                if (tmpFloorTile is SCReplaceableObject)
                                {
                                    SCReplaceableObject tmpFloorTileObj = (SCReplaceableObject)tmpFloorTile;
                                    // All three ids are cleared before the optional keys are read,
                                    // so a key missing from the save leaves zero on the tile
                                    // instead of whatever value it held before.
                                    tmpFloorTileObj.SetObjectGroupID(0);
                                    tmpFloorTileObj.SetBasePatternID(0);
                                    tmpFloorTileObj.SetSpecialPatternID(0);
                                    if (tmpDataDict.ContainsKey("object_placement_group_id"))
                                    {
                                        tmpFloorTileObj.SetObjectGroupID(Convert.ToInt32(tmpDataDict["object_placement_group_id"]));
                                    }
                                    if (tmpDataDict.ContainsKey("base_pattern_id"))
                                    {
                                        tmpFloorTileObj.SetBasePatternID(Convert.ToInt32(tmpDataDict["base_pattern_id"]));
                                    }
                                    if (tmpDataDict.ContainsKey("special_pattern_id"))
                                    {
                                        tmpFloorTileObj.SetSpecialPatternID(Convert.ToInt32(tmpDataDict["special_pattern_id"]));
                                    }
                                    // SetObjectPattern is called only when a positive special
                                    // pattern id was loaded; with id 0 this branch does not touch
                                    // how the tile renders.
                                    if (tmpFloorTileObj.GetSpecialPatternID() > 0)
                                    {
                                        tmpFloorTileObj.SetShouldShowSpecialPattern(true);
                                        tmpFloorTileObj.SetObjectPattern();
                                    }
                                }
                                // Floor entries never reach the generic creation path below, even
                                // when no replaceable tile was found at the coordinate.
                                continue;
                            }
                            else if (entityId > 0 && entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeDecorative && (entitySubTypeId == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeWall || entitySubTypeId == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall || entitySubTypeId == (UInt32)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall))
                            {
                                UInt32 tmpWallTileID = 0;                                
                                // Same handling as floors, but the tile is taken from the object
                                // layer, where wall pieces are looked up.
                                tmpWallTileID = (UInt32)SCObjectLayerManager.Instance.GetObjectIdForCoordinate(objCoordinate, SCGameObjectLayer.eGameObjectLayerObject, (UInt32)SCGameObjectRegion.eGameObjectRegionAll);
                                SCGameObject tmpWallTile = Instance.GetGameObjectFromId(tmpWallTileID);
                                if (tmpWallTile is SCReplaceableObject)
                                {
                                    SCReplaceableObject tmpWallTileObj = (SCReplaceableObject)tmpWallTile;
                                    // Cleared first for the same reason as the floor branch: an
                                    // absent key must reset the id to zero.
                                    tmpWallTileObj.SetObjectGroupID(0);
                                    tmpWallTileObj.SetBasePatternID(0);
                                    tmpWallTileObj.SetSpecialPatternID(0);
                                    if (tmpDataDict.ContainsKey("object_placement_group_id"))
                                    {
                                        tmpWallTileObj.SetObjectGroupID(Convert.ToInt32(tmpDataDict["object_placement_group_id"]));
                                    }
                                    if (tmpDataDict.ContainsKey("base_pattern_id"))
                                    {
                                        tmpWallTileObj.SetBasePatternID(Convert.ToInt32(tmpDataDict["base_pattern_id"]));
                                    }
                                    if (tmpDataDict.ContainsKey("special_pattern_id"))
                                    {
                                        tmpWallTileObj.SetSpecialPatternID(Convert.ToInt32(tmpDataDict["special_pattern_id"]));
                                    }
                                    if (tmpWallTileObj.GetSpecialPatternID() > 0)
                                    {
                                        tmpWallTileObj.SetShouldShowSpecialPattern(true);
                                        tmpWallTileObj.SetObjectPattern();
                                    }
                                }
                                // Wall entries also stop here, whether or not a replaceable tile
                                // was found.
                                continue;
                            }

                            // Entries of these eight types go through tiled creation and
                            // placement; Ingredients and Colorable are handled by the branch after
                            // this one, and entries of any other type are not restored.
                            if (entityId > 0 && entityTypeId != (UInt32)SCGameEntityTypes.eSCGameEntityTypeNone && (entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeStorage ||
                            entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeAppliance || entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeFarmItems ||
                            entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeDecorative || entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeCollectible ||
                            entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeTerrain || entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeSpecial ||
                            entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeActor))
                            {
                                // The saved state defaults to zero and is cast from int without a
                                // range check; it is only applied to some types further down, and
                                // creation itself always uses state zero.
                                SCGameObjectStates tmpObjectState = SCGameObjectStates.eSCGameObjectStateZero;
                                tmpObjectState = SCGameObjectStates.eSCGameObjectStateZero;
                                if (tmpDataDict.ContainsKey("o_state"))
                                {
                                    tmpObjectState = (SCGameObjectStates)Convert.ToInt32(tmpDataDict["o_state"]);
                                }

                                // A terrain object that is neither a sale board nor a restaurant
                                // board is never recreated from the save.
                                if (entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeTerrain && entitySubTypeId != (UInt32)SCTerrainSubTypes.eSCTerrainTypeSaleBoard && !SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(entityId))
                                {
                                    //No need to reset coordinates for Homeboard icons
                                    continue;
                                }

                                // A sale board saved in state zero is skipped, so only sale boards
                                // with a non-zero saved state are recreated.
                                if (entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeTerrain && entitySubTypeId == (UInt32)SCTerrainSubTypes.eSCTerrainTypeSaleBoard)
                                {
                                    if (tmpObjectState == SCGameObjectStates.eSCGameObjectStateZero)
                                    {
                                        continue;
                                    }
                                }
                                else if (SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(entityId))
                                {
                                    //check if same board is already placed.
                                    bool localPlacedAlready = false;
                                    // Only the first board id that already has a placed object is
                                    // examined, and only that object; the break ends the scan
                                    // whichever way the comparison goes.
                                    List<SCGameEntityId> localBoardEntityList = SCGameEntityManager.Instance.GetRestaurantBoardIdList();
                                    foreach (SCGameEntityId localEntityId in localBoardEntityList)
                                    {
                                        List<SCGameObject> tmpBoardList = Instance.GetGameObjectsOfEntityId((UInt32)localEntityId);
                                        if (tmpBoardList.Count > 0)
                                        {
                                            SCGameObject localBoard = tmpBoardList[0];
                                            // Example: if the map holds board A and the save lists
                                            // board B, A is terminated and B is created below; if
                                            // the save lists A, the entry is skipped.
                                            if (localBoard.GetGameEntityRef().GetEntityID() != entityId)
                                            {
                                                //remove the board if entity is different
                                                TerminateGameObject(tmpBoardList[0]);
                                            }
                                            else
                                            {
                                                localPlacedAlready = true;
                                            }
                                            break;
                                        }
                                    }
                                    // Skipping here keeps two objects of the same board entity
                                    // from being placed.
                                    if (localPlacedAlready)
                                    {
                                        //Dont place same restaurant board again.
                                        continue;
                                    }
                                }

                                bool isObjectFlipped = false;
                                if (tmpDataDict.ContainsKey("is_object_flipped"))
                                {
                                    // Read before creation because creation takes the flip flag;
                                    // the same key is applied again through SetIsObjectFlipped
                                    // after creation.
                                    isObjectFlipped = Convert.ToInt32(tmpDataDict["is_object_flipped"]) > 0;
                                }
                                SCGameObject tmpGameObj = null;
                                try
                                {
                                    // Creation always starts in state zero; the saved state is
                                    // applied afterwards only for the types whose branches below
                                    // call SetObjectState.
                                    tmpGameObj = GetNewTiledGameObject(objCoordinate, (SCGameEntityTypes)entityTypeId, entityId, objectID, SCGameObjectStates.eSCGameObjectStateZero, isObjectFlipped);
                                }
                                catch (Exception)
                                {
                                    // A thrown exception is treated like a null result: the flag
                                    // is raised and the entry continues into the null-result
                                    // handling that follows.
                                    didExceptionOccur = true;
                                }
                                
                                // When creation fails, only cooking stations are remembered; an
                                // entry of any other type is dropped without any record.
                                if (tmpGameObj == null)
                                { //For ovens, remember the purchase so it can be restored later
                                    if (entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeAppliance && entitySubTypeId == (UInt32)SCApplianceSubTypes.eSCApplianceCookingStation)
                                    {
                                        // The event is sent for each failed cooking station,
                                        // including ones that already have a purchase record from
                                        // appl_inst_lst.
                                        SCEventManager.Instance.SendApplianceMiss_ApsalarEvent(entityId, true);
                                        // An existing record from appl_inst_lst takes precedence,
                                        // so the fields read below are used only when the station
                                        // had no record.
                                        if (!mAppliancePurchaseMap.ContainsKey(entityId))
                                        {
                                            SCAppliancePurchaseInfo tmpAppliancePurchInfo = new SCAppliancePurchaseInfo();
                                            // Allocated at full size for the same reason as in the
                                            // appl_inst_lst loop, so the restoration section can
                                            // index every slot.
                                            tmpAppliancePurchInfo.mSlotData = new int[SCUtilityItem.kCookingStationMaxSlot];
                                            tmpAppliancePurchInfo.mLastPos = new int[2];
                                            tmpAppliancePurchInfo.mEntityId = entityId;
                                            tmpAppliancePurchInfo.mSlotData[0] = 0;
                                            tmpAppliancePurchInfo.mSlotData[1] = 0;
                                            tmpAppliancePurchInfo.mSlotData[2] = 0;
                                            tmpAppliancePurchInfo.mSlotData[3] = 0;

                                            // The record is added before its slot data, chef and
                                            // position are filled in; the restoration section at
                                            // the end reads all of them.
                                            mAppliancePurchaseMap.Add(tmpAppliancePurchInfo.mEntityId, tmpAppliancePurchInfo);
                                            if (tmpDataDict.ContainsKey("appl_cook_info"))
                                            {
                                                List<object> tmpCookInfoList = tmpDataDict["appl_cook_info"] as List<object>;
                                                // Only slot_capacity is taken from each cook-info
                                                // item; the list is bounded by the slot maximum, and
                                                // items without the key leave that slot at zero.
                                                for (int cookInfoIdx = 0; (cookInfoIdx < tmpCookInfoList.Count && cookInfoIdx < SCUtilityItem.kCookingStationMaxSlot); cookInfoIdx++)
                                                {
                                                    Dictionary<string, object> tmpSlotInfoList = tmpCookInfoList[cookInfoIdx] as Dictionary<string, object>;
                                                    if (tmpSlotInfoList.ContainsKey("slot_capacity"))
                                                    {
                                                        tmpAppliancePurchInfo.mSlotData[cookInfoIdx] = Convert.ToInt32(tmpSlotInfoList["slot_capacity"]);
                                                    }
                                                }
                                            }

                                            // A missing chef id stays 0, and the restoration
                                            // section associates a chef only when the id is
                                            // positive.
                                            int tmpChefId = 0;
                                            if (tmpDataDict.ContainsKey("associated_chef_e_id"))
                                            {
                                                tmpChefId = Convert.ToInt32(tmpDataDict["associated_chef_e_id"]);
                                            }
                                            tmpAppliancePurchInfo.mChefId = (UInt32)tmpChefId;

                                            // The failed object's coordinate becomes the record's
                                            // last position, truncated to int, and is used again
                                            // only if it falls inside the spawn window near the
                                            // end of the method.
                                            tmpAppliancePurchInfo.mLastPos[0] = (int)objCoordinate.x;
                                            tmpAppliancePurchInfo.mLastPos[1] = (int)objCoordinate.y;
                                        }
                                    }
                                    // Nothing further is done for a failed entry, whether or not a
                                    // record was written.
                                    continue;
                                }
                                
                                // These optional per-object values are applied before placement; a
                                // missing key leaves whatever creation set.
                                if (tmpDataDict.ContainsKey("index_of_so"))
                                {
                                    tmpGameObj.SetIndexOfSubItem(Convert.ToInt32(tmpDataDict["index_of_so"]));
                                }
                                if (tmpDataDict.ContainsKey("o_state_start"))
                                {
                                    tmpGameObj.SetObjectStateStartTime(Convert.ToInt32(tmpDataDict["o_state_start"]));
                                }
                                if (tmpDataDict.ContainsKey("o_prod_count"))
                                {
                                    tmpGameObj.SetProductCount(Convert.ToInt32(tmpDataDict["o_prod_count"]));
                                }
                                if (tmpDataDict.ContainsKey("is_object_flipped"))
                                {
                                    tmpGameObj.SetIsObjectFlipped(Convert.ToInt32(tmpDataDict["is_object_flipped"]) > 0);
                                }
                                if (tmpDataDict.ContainsKey("t_group_id"))
                                {
                                    tmpGameObj.SetTerrainGroupID(Convert.ToInt32(tmpDataDict["t_group_id"]));
                                }
                                if (tmpDataDict.ContainsKey("water_count"))
                                {
                                    tmpGameObj.SetWateringCount(Convert.ToInt32(tmpDataDict["water_count"]));
                                }
                                // Coin, XP and time values are read only for farm items; the same
                                // keys on other types are ignored.
                                if (entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                                {
                                    if (tmpDataDict.ContainsKey("cns_val"))
                                    {
                                        tmpGameObj.SetCoinsValue(Convert.ToInt32(tmpDataDict["cns_val"]));
                                    }
                                    if (tmpDataDict.ContainsKey("xp_val"))
                                    {
                                        tmpGameObj.SetXPValue(Convert.ToInt32(tmpDataDict["xp_val"]));
                                    }
                                    if (tmpDataDict.ContainsKey("time"))
                                    {
                                        tmpGameObj.SetTime(Convert.ToInt32(tmpDataDict["time"]));
                                    }
                                }
                                // Each sub-object id is stored on its parent; after the load, the
                                // sub-object section below hides the base render element of each
                                // of these objects.
                                if (tmpDataDict.ContainsKey("sub_objects"))
                                {
                                    List<object> subItemList = tmpDataDict["sub_objects"] as List<object>;
                                    for (int subItemIdx = 0; subItemIdx < subItemList.Count; subItemIdx++)
                                    {
                                        tmpGameObj.AddSubObject(Convert.ToUInt32(subItemList[subItemIdx]));
                                    }
                                }
                                // Every object that reaches this point is marked purchased,
                                // whatever its type.
                                tmpGameObj.SetIsPurchased();


                                // Unlike the floor and wall branches, the ids are not reset to
                                // zero first and SetObjectPattern is not called here.
                                SCReplaceableObject tmpGameObjectAs = tmpGameObj as SCReplaceableObject;
                                if (tmpGameObjectAs != null)
                                {
                                    if (tmpDataDict.ContainsKey("object_placement_group_id"))
                                    {
                                        tmpGameObjectAs.SetObjectGroupID(Convert.ToInt32(tmpDataDict["object_placement_group_id"]));
                                    }
                                    if (tmpDataDict.ContainsKey("base_pattern_id"))
                                    {
                                        tmpGameObjectAs.SetBasePatternID(Convert.ToInt32(tmpDataDict["base_pattern_id"]));
                                    }
                                    if (tmpDataDict.ContainsKey("special_pattern_id"))
                                    {
                                        tmpGameObjectAs.SetSpecialPatternID(Convert.ToInt32(tmpDataDict["special_pattern_id"]));
                                    }
                                }
                                // Dish washers and chopping tables are placed in their creation
                                // state; every other appliance gets its saved state before
                                // placement.
                                if (entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeAppliance)
                                {
                                    if (entitySubTypeId == (UInt32)SCApplianceSubTypes.eSCApplianceDishWasher || entitySubTypeId == (UInt32)SCApplianceSubTypes.eSCApplianceChoppingTable)
                                    {
                                        PlaceGameObject(tmpGameObj, false);
                                    }
                                    else
                                    {
                                        tmpGameObj.SetObjectState(tmpObjectState);
                                        PlaceGameObject(tmpGameObj, false);
                                    }
                                    // Only BBQs and cooking stations are registered with the
                                    // restaurant manager, after they have been placed.
                                    if (entitySubTypeId == (UInt32)SCApplianceSubTypes.eSCApplianceGardenBBq || entitySubTypeId == (UInt32)SCApplianceSubTypes.eSCApplianceCookingStation)
                                    {
                                        SCRestaurentManager.Instance.RegisterAppliance(tmpGameObj.GetObjectID());
                                    }
                                    // BBQs, dish washers and cooking stations are all handled as
                                    // SCCookingStationObject, and their slot, cook-count,
                                    // construction-time and chef data are restored here.
                                    if (entitySubTypeId == (UInt32)SCApplianceSubTypes.eSCApplianceGardenBBq || entitySubTypeId == (UInt32)SCApplianceSubTypes.eSCApplianceDishWasher || entitySubTypeId == (UInt32)SCApplianceSubTypes.eSCApplianceCookingStation)
                                    {
                                        SCCookingStationObject tmpCookingStationObj = (SCCookingStationObject)tmpGameObj;
                                        if (tmpDataDict.ContainsKey("appl_cook_info"))
                                        {
                                            SCUtilityItem tmpItemRef = (SCUtilityItem)tmpCookingStationObj.GetGameEntityRef();
                                            List<SCSlotInfo> tmpCookingInfoList = tmpItemRef.GetSlotInfos();
                                            List<SCSlotCookInfo> tmpSlotCookInfoList = tmpCookingStationObj.GetSlotCookInfos();
                                            List<object> tmpJsonList = tmpDataDict["appl_cook_info"] as List<object>;
                                            // The saved list index is used as the slot index, so
                                            // the object must have at least as many slot entries
                                            // as the saved list has items.
                                            for (int jsonListIdx = 0; jsonListIdx < tmpJsonList.Count; jsonListIdx++)
                                            {
                                                SCSlotCookInfo tmpSlotInfo = tmpSlotCookInfoList[jsonListIdx];
                                                Dictionary<string, object> tmpCookInfoDict = tmpJsonList[jsonListIdx] as Dictionary<string, object>;
                                                // Each slot is reset to an idle, locked, empty state
                                                // first, so a key missing from the save gives these
                                                // defaults rather than leftover values.
                                                tmpSlotInfo.mCurrentCapacity = 0;
                                                tmpSlotInfo.mSelectedRecipeID = 0;
                                                tmpSlotInfo.mSelectedCountToCook = 0;
                                                tmpSlotInfo.mCookStartTime = 0;
                                                tmpSlotInfo.mTotalCookTime = 0;
                                                tmpSlotInfo.mCookState = SCCookStates.eSCCookStateIdle;
                                                tmpSlotInfo.mIsUnlocked = false;

                                                tmpSlotInfo.mIsJustUnlockedNow = false;
                                                if (tmpCookInfoDict.ContainsKey("slot_capacity"))
                                                {
                                                    tmpSlotInfo.mCurrentCapacity = Convert.ToUInt32(tmpCookInfoDict["slot_capacity"]);
                                                }
                                                if (tmpCookInfoDict.ContainsKey("slot_recipe_id"))
                                                {
                                                    tmpSlotInfo.mSelectedRecipeID = Convert.ToUInt32(tmpCookInfoDict["slot_recipe_id"]);
                                                }
                                                if (tmpCookInfoDict.ContainsKey("slot_sel_count"))
                                                {
                                                    tmpSlotInfo.mSelectedCountToCook = Convert.ToUInt32(tmpCookInfoDict["slot_sel_count"]);
                                                }
                                                if (tmpCookInfoDict.ContainsKey("slot_start_time"))
                                                {
                                                    tmpSlotInfo.mCookStartTime = Convert.ToInt32(tmpCookInfoDict["slot_start_time"]);
                                                }
                                                if (tmpCookInfoDict.ContainsKey("slot_tot_time"))
                                                {
                                                    tmpSlotInfo.mTotalCookTime = Convert.ToUInt32(tmpCookInfoDict["slot_tot_time"]);
                                                }
                                                if (tmpCookInfoDict.ContainsKey("slot_cook_state"))
                                                {
                                                    tmpSlotInfo.mCookState = (SCCookStates)Convert.ToInt32(tmpCookInfoDict["slot_cook_state"]);
                                                }
                                                if (tmpCookInfoDict.ContainsKey("slot_unlocked"))
                                                {
                                                    tmpSlotInfo.mIsUnlocked = Convert.ToInt32(tmpCookInfoDict["slot_unlocked"]) > 0;
                                                }
                                                if (tmpCookInfoDict.ContainsKey("slot_unlocked_just_now"))
                                                {
                                                    tmpSlotInfo.mIsJustUnlockedNow = Convert.ToInt32(tmpCookInfoDict["slot_unlocked_just_now"]) > 0;
                                                }
                                                // Capacity is raised to the entity's initial
                                                // capacity when the save holds less: saved 2 with an
                                                // initial capacity of 3 gives 3, while saved 5 stays
                                                // 5. Slots beyond the entity's own slot list are
                                                // left as saved.
                                                if (tmpCookingInfoList.Count > jsonListIdx && tmpSlotInfo.mCurrentCapacity < tmpCookingInfoList[jsonListIdx].mInitialCapacity)
                                                {
                                                    tmpSlotInfo.mCurrentCapacity = tmpCookingInfoList[jsonListIdx].mInitialCapacity;
                                                }
                                            }
                                        }
                                        if (tmpDataDict.ContainsKey("num_cooked"))
                                        {
                                            tmpCookingStationObj.SetNumberOfRecipesCooked(Convert.ToInt32(tmpDataDict["num_cooked"]));
                                        }
                                        if (tmpDataDict.ContainsKey("const_tme"))
                                        {
                                            tmpCookingStationObj.SetConstructionTime(Convert.ToInt32(tmpDataDict["const_tme"]));
                                        }
                                        // A chef is associated only when the saved id is positive,
                                        // so a missing or zero id leaves the appliance without a
                                        // chef.
                                        int tmpChefId = 0;
                                        if (tmpDataDict.ContainsKey("associated_chef_e_id"))
                                        {
                                            tmpChefId = Convert.ToInt32(tmpDataDict["associated_chef_e_id"]);
                                        }
                                        if (tmpChefId > 0)
                                        {
                                            SCRestaurentManager.Instance.AssociateChefForAppliance((uint)tmpChefId, tmpGameObj.GetObjectID(), false);
                                        }
                                    }
                                }
                                else if (entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeTerrain)
                                {
                                    tmpGameObj.SetObjectState(tmpObjectState);
                                    PlaceGameObject(tmpGameObj, false);
                                    tmpGameObj.UpdateToCurrentState();
                                }
                                else if (entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeStorage)
                                {
                                    // Storage capacity is applied only when the object really is
                                    // an SCStorageObject; placement and the state refresh happen
                                    // either way.
                                    SCStorageObject tmpStorageObj = tmpGameObj as SCStorageObject;
                                    if (tmpStorageObj != null)
                                    {
                                        if (tmpDataDict.ContainsKey("curr_capacity"))
                                        {
                                            tmpStorageObj.SetStorageCapacity(Convert.ToUInt32(tmpDataDict["curr_capacity"]));
                                        }
                                    }
                                    PlaceGameObject(tmpGameObj, false);
                                    tmpGameObj.UpdateToCurrentState();
                                }
                                else if(entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeDecorative && SCGameEntityManager.Instance.IsSpecialDecorativeEntity(entityId))
                                {
                                    SCSpecialDecorativeObject tmpSpecialDecorativeObj = tmpGameObj as SCSpecialDecorativeObject;
                                    if (tmpSpecialDecorativeObj != null)
                                    {
                                        if (tmpDataDict.ContainsKey("spl_dec_ern_strt_tim"))
                                        {
                                            tmpSpecialDecorativeObj.SetSpecialDecorativeGeneStartTime(Convert.ToDouble(tmpDataDict["spl_dec_ern_strt_tim"]));
                                        }
                                        if (tmpDataDict.ContainsKey("spl_dec_gen_stat"))
                                        {
                                            tmpSpecialDecorativeObj.SetSpecialDecorativeGenerationState(Convert.ToInt32(tmpDataDict["spl_dec_gen_stat"]));
                                        }
                                        if (tmpDataDict.ContainsKey("spl_dec_gen_cnt"))
                                        {
                                            tmpSpecialDecorativeObj.SetNoOfTimCurrencyGen(Convert.ToInt32(tmpDataDict["spl_dec_gen_cnt"]));
                                        }
                                    }
                                }
                                // This test starts a new if/else chain independent of the one
                                // above: Special objects other than the menu stand get their saved
                                // timing and level data here, and every other entry goes to the
                                // else branch further down.
                                if (entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeSpecial && entitySubTypeId != (UInt32)SCSpecialSubTypes.eSCSpecialTypeMenuStand)
                                {
                                    SCSpecialObject tmpSplObj = tmpGameObj as SCSpecialObject;
                                    if (tmpSplObj != null)
                                    {
                                        // The wine counter restores slot and stage levels, working
                                        // state and per-slot processing data; other special
                                        // objects take the collection-time branch.
                                        if (entitySubTypeId == (UInt32)SCSpecialSubTypes.eSCSpecialTypeWineCounter)
                                        {                                            
                                            if (tmpDataDict.ContainsKey("cur_slot_level"))
                                            {
                                                tmpSplObj.SetCurrentSlotLevel(Convert.ToInt32(tmpDataDict["cur_slot_level"]));
                                            }
                                            if (tmpDataDict.ContainsKey("col_stage_level"))
                                            {
                                                tmpSplObj.SetCurrentStageLevel(Convert.ToInt32(tmpDataDict["col_stage_level"]));
                                            }
                                            if (tmpDataDict.ContainsKey("cur_workin_state"))
                                            {
                                                tmpSplObj.SetCurrentWorkingState((SCSpecialObjectStates)Convert.ToInt32(tmpDataDict["cur_workin_state"]));
                                            }
                                            if (tmpDataDict.ContainsKey("wine_ctr_proc_info"))
                                            {
                                                List<SCSlotProcessInfo> tmpItemRef = tmpSplObj.GetSlotProcessInfos();
                                                List<object> tmpJsonList = tmpDataDict["wine_ctr_proc_info"] as List<object>;
                                                // The saved list index is used as the slot index, so
                                                // the object's process-info list must be at least as
                                                // long as the saved list.
                                                for (int jsonListIdx = 0; jsonListIdx < tmpJsonList.Count; jsonListIdx++)
                                                {
                                                    SCSlotProcessInfo tmpSlotInfo = tmpItemRef[jsonListIdx];
                                                    Dictionary<string, object> tmpCookInfoDict = tmpJsonList[jsonListIdx] as Dictionary<string, object>;                                                    
                                                    // Each slot's counters are cleared before the
                                                    // optional keys are read, so a missing key gives
                                                    // zero.
                                                    tmpSlotInfo.mCurrentCapacity = 0;
                                                    tmpSlotInfo.mSelectedIngreID = 0;
                                                    tmpSlotInfo.mSelectedNextIngreID = 0;
                                                    tmpSlotInfo.mSelectedCountToProcess = 0;
                                                    tmpSlotInfo.mTotalProcessTime = 0;
                                                    tmpSlotInfo.mTotalGainCount = 0;
                                                    tmpSlotInfo.mProcessStartTime = 0;
                                                    tmpSlotInfo.mRemainingTime = 0;

                                                    if (tmpCookInfoDict.ContainsKey("proc_capacity"))
                                                    {
                                                        tmpSlotInfo.mCurrentCapacity = Convert.ToUInt32(tmpCookInfoDict["proc_capacity"]);
                                                    }
                                                    if (tmpCookInfoDict.ContainsKey("proc_ingre_id"))
                                                    {
                                                        tmpSlotInfo.mSelectedIngreID = Convert.ToUInt32(tmpCookInfoDict["proc_ingre_id"]);
                                                    }
                                                    if (tmpCookInfoDict.ContainsKey("proc_nxt_ingre_id"))
                                                    {
                                                        tmpSlotInfo.mSelectedNextIngreID = Convert.ToUInt32(tmpCookInfoDict["proc_nxt_ingre_id"]);
                                                    }
                                                    if (tmpCookInfoDict.ContainsKey("proc_nxt_cnt"))
                                                    {
                                                        tmpSlotInfo.mSelectedCountToProcess = Convert.ToUInt32(tmpCookInfoDict["proc_nxt_cnt"]);
                                                    }
                                                    if (tmpCookInfoDict.ContainsKey("proc_tm_len"))
                                                    {
                                                        tmpSlotInfo.mTotalProcessTime = Convert.ToUInt32(tmpCookInfoDict["proc_tm_len"]);
                                                    }
                                                    if (tmpCookInfoDict.ContainsKey("proc_gain"))
                                                    {
                                                        tmpSlotInfo.mTotalGainCount = Convert.ToUInt32(tmpCookInfoDict["proc_gain"]);
                                                    }
                                                    if (tmpCookInfoDict.ContainsKey("proc_start_tm"))
                                                    {
                                                        tmpSlotInfo.mProcessStartTime = Convert.ToDouble(tmpCookInfoDict["proc_start_tm"]);
                                                    }
                                                    if (tmpCookInfoDict.ContainsKey("proc_rem_tm"))
                                                    {
                                                        tmpSlotInfo.mRemainingTime = Convert.ToInt32(tmpCookInfoDict["proc_rem_tm"]);
                                                    }
                                                    // Each slot listed in the save is marked unlocked,
                                                    // whatever the saved values are.
                                                    tmpSlotInfo.mIsUnlocked = true;
                                                }
                                            }                                           
                                        }
                                        else
                                        {
                                            // Collection times are read as double, unlike the int
                                            // times used for cooking slots.
                                            if (tmpDataDict.ContainsKey("col_start_time"))
                                            {
                                                tmpSplObj.SetCollectionStartTime(Convert.ToDouble(tmpDataDict["col_start_time"]));
                                            }
                                            if (tmpDataDict.ContainsKey("last_col_time"))
                                            {
                                                tmpSplObj.SetLastCollectedTime(Convert.ToDouble(tmpDataDict["last_col_time"]));
                                            }
                                            if (tmpDataDict.ContainsKey("col_val_count"))
                                            {
                                                tmpSplObj.SetCollectedValueCount(Convert.ToInt32(tmpDataDict["col_val_count"]));
                                            }
                                            if (tmpDataDict.ContainsKey("cur_workin_state"))
                                            {
                                                tmpSplObj.SetCurrentWorkingState((SCSpecialObjectStates)Convert.ToInt32(tmpDataDict["cur_workin_state"]));
                                            }                                            
                                            if (tmpDataDict.ContainsKey("cur_slot_level"))
                                            {
                                                tmpSplObj.SetCurrentSlotLevel(Convert.ToInt32(tmpDataDict["cur_slot_level"]));
                                            }
                                            if (tmpDataDict.ContainsKey("col_stage_level"))
                                            {
                                                tmpSplObj.SetCurrentStageLevel(Convert.ToInt32(tmpDataDict["col_stage_level"]));
                                            }
                                            if (tmpDataDict.ContainsKey("chck_lvl_unlck"))
                                            {
                                                tmpSplObj.SetCheckForLevelBasedUnlock(Convert.ToInt32(tmpDataDict["chck_lvl_unlck"]) > 0);
                                            }
                                            // Without the saved key, the level-unlock check is
                                            // enabled only for objects saved in state zero: an
                                            // object with no key and saved state 2 gets false.
                                            if (!tmpDataDict.ContainsKey("chck_lvl_unlck"))
                                            {
                                                tmpSplObj.SetCheckForLevelBasedUnlock(tmpObjectState == SCGameObjectStates.eSCGameObjectStateZero);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Reached by every entry outside the non-menu-stand Special
                                    // branch, including the appliances, terrain and storage
                                    // handled in the chain above.
                                    PlaceGameObject(tmpGameObj, false);
                                    if (entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeCustomer)
                                    {
                                        // Only queue and seat customer sub-types have their saved
                                        // state applied, after placement.
                                        if (entitySubTypeId == (UInt32)SCJsonKeys.CUSTOMER_SUBTYPE_QUEUE || entitySubTypeId == (UInt32)SCJsonKeys.CUSTOMER_SUBTYPE_SEAT)
                                        {
                                            tmpGameObj.SetObjectState(tmpObjectState);
                                        }
                                    }
                                    tmpGameObj.UpdateToCurrentState();
                                }
                                // Release is reached once for each object created in this branch,
                                // after all its setup; the continue statements above all run
                                // before creation or after a failed creation.
                                tmpGameObj.Release();
                            }
                            else if (entityId > 0 && entityTypeId != (UInt32)SCGameEntityTypes.eSCGameEntityTypeNone && (entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeIngredients ||
                                entityTypeId == (UInt32)SCGameEntityTypes.eSCGameEntityTypeColorable))
                            {
                                // Ingredients and colorable entries are created without a
                                // coordinate, are not placed, and are released straight away.
                                SCGameObject tmpGameObj = GetNewGameObject((SCGameEntityTypes)entityTypeId, entityId, objectID);
                                if (tmpGameObj != null)
                                {
                                    tmpGameObj.Release();
                                }
                            }
                        }
                    }
                }
                // Locked objects are appended to mLockedObjects without clearing it first; each
                // needs e_id, a two-element o_pos and o_rot.
                if (inJsonObject.ContainsKey("locked_objects"))
                {
                    List<object> tmpObjectList = inJsonObject["locked_objects"] as List<object>;
                    for (int idx = 0; idx < tmpObjectList.Count; idx++)
                    {
                        SCLockedObject tmpLockedObject = new SCLockedObject();
                        Dictionary<string, object> tmpDataDict = tmpObjectList[idx] as Dictionary<string, object>;
                        tmpLockedObject.mEntityId = Convert.ToUInt32(tmpDataDict["e_id"]);
                        List<object> objCoords = tmpDataDict["o_pos"] as List<object>;
                        tmpLockedObject.mObjectPos.x = Convert.ToInt32(objCoords[0]);
                        tmpLockedObject.mObjectPos.y = Convert.ToInt32(objCoords[1]);
                        // Any positive o_rot value counts as rotated.
                        tmpLockedObject.mIsRotated = Convert.ToInt32(tmpDataDict["o_rot"]) > 0;
                        // Each loaded locked object starts with mIsAdded false.
                        tmpLockedObject.mIsAdded = false;
                        mLockedObjects.Add(tmpLockedObject);
                    }
                }
                // Cleared only on this path; the default-item sections below run with the flag
                // down.
                mIsLoadingDataFromProfile = false;
            }
            #region Place Sub Object in their default position
            // Runs over every object in mGameObjectsList, including any that existed before this
            // load, and also when the input was null or empty.
            for (int objidx = 0; objidx < mGameObjectsList.Count; objidx++)
            {
                SCGameObject gameObj = mGameObjectsList[objidx];
                if (gameObj != null)
                {
                    List<UInt32> gameObjSubObjs = gameObj.GetSubObjects();
                    for (int subidx = 0; subidx < gameObjSubObjs.Count; subidx++)
                    {
                        // Sub-object ids with no matching object, or objects without a render
                        // element, are skipped.
                        SCGameObject subObj = GetGameObjectFromId(gameObjSubObjs[subidx]);
                        if (subObj != null && subObj.GetRenderElementRef() != null)
                        {
                            Neuron.CRenderElement subObjRenderEle = subObj.GetRenderElementRef().ChildWithTag(SCDefaults.SC_OBJECT_BASE_ELE_TAG);
                            if (subObjRenderEle != null)
                            {
                                // The tagged base child is hidden and emptied without destroying
                                // the sub-object itself.
                                subObjRenderEle.SetIsVisible(false);
                                subObjRenderEle.RemoveAllChilds(false);
                            }
                        }
                    }
                }
            }
            #endregion
            #region Place all mandatory items in their default position in the kitchen
            #region Fridge
            // Each default item below follows one pattern: look up objects of its sub-type, and
            // only when none exist create one at its fixed default position, mark it purchased and
            // release it, recording any exception in the return flag.
            List<SCGameObject> tmpStorageList = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (UInt32)SCStorageSubTypes.eSCStorageTypeRefrigerator, false);
            if (tmpStorageList.Count == 0)
            {
                SCGameObject tmpStorageObj = null;
                try
                {
                    tmpStorageObj = GetNewTiledGameObject(SCDefaults.SC_STORAGE_REFRIG_POS, SCGameEntityTypes.eSCGameEntityTypeStorage, (UInt32)SCGameEntityId.eSCGameEntityIdRefrigerator, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                }
                catch (Exception)
                {
                    didExceptionOccur = true;
                }
                if (tmpStorageObj != null)
                {
                    // The fridge is flipped before placement, as is the recipe-box storage below;
                    // the other defaults keep their unflipped creation.
                    tmpStorageObj.SetIsObjectFlipped(true);
                    tmpStorageObj.SetIsPurchased();
                    PlaceGameObject(tmpStorageObj, false);
                    tmpStorageObj.UpdateToCurrentState();
                    tmpStorageObj.Release();
                }
            }
            #endregion
            #region Recipe Box
            tmpStorageList.Clear();
            // The recipe box is created at SC_STORAGE_RECIPE_POS when no pantry-type storage
            // exists.
            tmpStorageList = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (UInt32)SCStorageSubTypes.eSCStorageTypePantry, false);
            if (tmpStorageList.Count == 0)
            {
                SCGameObject tmpStorageObj = null;
                try
                {
                    tmpStorageObj = GetNewTiledGameObject(SCDefaults.SC_STORAGE_RECIPE_POS, SCGameEntityTypes.eSCGameEntityTypeStorage, (UInt32)SCGameEntityId.eSCGameEntityIdSteamTable, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                }
                catch (Exception)
                {
                    didExceptionOccur = true;
                }
                if (tmpStorageObj != null)
                {
                    tmpStorageObj.SetIsObjectFlipped(true);
                    tmpStorageObj.SetIsPurchased();
                    PlaceGameObject(tmpStorageObj, false);
                    tmpStorageObj.UpdateToCurrentState();
                    tmpStorageObj.Release();
                }
            }
            #endregion
            #region Wooden Storage
            tmpStorageList.Clear();
            // The wooden storage is placed without flipping.
            tmpStorageList = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (UInt32)SCStorageSubTypes.eSCStorageTypeWoodenCabinet, false);
            if (tmpStorageList.Count == 0)
            {
                SCGameObject tmpStorageObj = null;
                try
                {
                    tmpStorageObj = GetNewTiledGameObject(SCDefaults.SC_STORAGE_WODRAK_POS, SCGameEntityTypes.eSCGameEntityTypeStorage, (UInt32)SCGameEntityId.eSCGameEntityIdVegRack, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                }
                catch (Exception)
                {
                    didExceptionOccur = true;
                }
                if (tmpStorageObj != null)
                {
                    tmpStorageObj.SetIsPurchased();
                    PlaceGameObject(tmpStorageObj, false);
                    tmpStorageObj.UpdateToCurrentState();
                    tmpStorageObj.Release();
                }
            }
            #endregion
            #region Dish Washer
            tmpStorageList.Clear();
            // The dish washer is looked up by appliance sub-type, so a restored dish washer from
            // the profile prevents a second one.
            tmpStorageList = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (UInt32)SCApplianceSubTypes.eSCApplianceDishWasher, false);
            if (tmpStorageList.Count == 0)
            {
                SCGameObject tmpApplianceObj = null;
                try
                {
                    tmpApplianceObj = GetNewTiledGameObject(SCDefaults.SC_DISH_WASHER_POS, SCGameEntityTypes.eSCGameEntityTypeAppliance, (UInt32)SCGameEntityId.eSCGameEntityIdDishWasher, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                }
                catch (Exception)
                {
                    didExceptionOccur = true;
                }
                if (tmpApplianceObj != null)
                {
                    tmpApplianceObj.SetIsPurchased();
                    PlaceGameObject(tmpApplianceObj, false);
                    tmpApplianceObj.UpdateToCurrentState();
                    tmpApplianceObj.Release();
                }
            }
            #endregion
            #region Chopping Table
            tmpStorageList.Clear();
            // Same check and creation as the dish washer, at the chopping table position.
            tmpStorageList = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (UInt32)SCApplianceSubTypes.eSCApplianceChoppingTable, false);
            if (tmpStorageList.Count == 0)
            {
                SCGameObject tmpApplianceObj = null;
                try
                {
                    tmpApplianceObj = GetNewTiledGameObject(SCDefaults.SC_CHOPING_TABLE_POS, SCGameEntityTypes.eSCGameEntityTypeAppliance, (UInt32)SCGameEntityId.eSCGameEntityIdChoppingTable, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                }
                catch (Exception)
                {
                    didExceptionOccur = true;
                }
                if (tmpApplianceObj != null)
                {
                    tmpApplianceObj.SetIsPurchased();
                    PlaceGameObject(tmpApplianceObj, false);
                    tmpApplianceObj.UpdateToCurrentState();
                    tmpApplianceObj.Release();
                }
            }
            #endregion
            #region Music Stage
            tmpStorageList.Clear();
            // The music stage is created and marked purchased, but unlike the fridge it is not
            // passed to PlaceGameObject or refreshed here.
            tmpStorageList = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeSpecial, (UInt32)SCSpecialSubTypes.eSCSpecialTypeStage, false);
            if (tmpStorageList.Count == 0)
            {
                SCGameObject tmpSpecialObj = null;
                try
                {
                    tmpSpecialObj = GetNewTiledGameObject(SCDefaults.SC_SINGER_STAGE_POS, SCGameEntityTypes.eSCGameEntityTypeSpecial, (UInt32)SCGameEntityId.eSCGameEntityIdSingerStage, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                }
                catch (Exception)
                {
                    didExceptionOccur = true;
                }
                if (tmpSpecialObj != null)
                {
                    tmpSpecialObj.SetIsPurchased();
                    tmpSpecialObj.Release();
                }
            }
            #endregion

            #region Wine Counter
            tmpStorageList.Clear();
            tmpStorageList = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeSpecial, (UInt32)SCSpecialSubTypes.eSCSpecialTypeWineCounter, false);
            if (tmpStorageList.Count == 0)
            {
                // The wine counter is created only when its default tile is unlocked; otherwise it
                // is queued on the default list, and IsObjectAddedToDefaultList keeps it from
                // being queued twice.
                if (SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(SCDefaults.SC_WINE_COUNTER_POS))
                {
                    SCGameObject tmpSpecialObj = null;
                    try
                    {
                        tmpSpecialObj = GetNewTiledGameObject(SCDefaults.SC_WINE_COUNTER_POS, SCGameEntityTypes.eSCGameEntityTypeSpecial, (UInt32)SCGameEntityId.eSCGameEntityIdWineCounter, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                    }
                    catch (Exception)
                    {
                        didExceptionOccur = true;
                    }
                    if (tmpSpecialObj != null)
                    {
                        tmpSpecialObj.SetIsPurchased();
                        tmpSpecialObj.Release();
                    }
                }
                else if (!IsObjectAddedToDefaultList((UInt32)SCGameEntityId.eSCGameEntityIdWineCounter))
                {
                    AddObjectToDefaultList((UInt32)SCGameEntityId.eSCGameEntityIdWineCounter, SCDefaults.SC_WINE_COUNTER_POS, false);
                }

            }
            #endregion
            #region Menu Stand
            tmpStorageList.Clear();
            // The menu stand is placed and refreshed like the storage items.
            tmpStorageList = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeSpecial, (UInt32)SCSpecialSubTypes.eSCSpecialTypeMenuStand, false);
            if (tmpStorageList.Count == 0)
            {
                SCGameObject tmpSpecialObj = null;
                try
                {
                    tmpSpecialObj = GetNewTiledGameObject(SCDefaults.SC_MENU_STAND_POS, SCGameEntityTypes.eSCGameEntityTypeSpecial, (UInt32)SCGameEntityId.eSCGameEntityIdMenuStand, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                }
                catch (Exception)
                {
                    didExceptionOccur = true;
                }
                if (tmpSpecialObj != null)
                {
                    tmpSpecialObj.SetIsPurchased();
                    PlaceGameObject(tmpSpecialObj, false);
                    tmpSpecialObj.UpdateToCurrentState();
                    tmpSpecialObj.Release();
                }
            }
            #endregion
            #endregion

            #region Place all the missing items in their default positions in the kitchen
            // Walks every purchase record, from appl_inst_lst or from failed cooking-station
            // creation, and spawns an appliance for each record with a non-zero entity id that has
            // no object of that entity on the map.
            Dictionary<UInt32, SCAppliancePurchaseInfo>.ValueCollection mAppliancePurchaseMapValues = mAppliancePurchaseMap.Values;
            for (int idx = 0; idx < mAppliancePurchaseMapValues.Count; idx++)
            {
                SCAppliancePurchaseInfo tmpAppliancePurch = mAppliancePurchaseMapValues.ElementAt(idx);
                if (tmpAppliancePurch.mEntityId > 0)
                {
                    tmpStorageList = GetGameObjectsOfEntityId(tmpAppliancePurch.mEntityId);
                    if (tmpStorageList.Count == 0)
                    {
                        // The spawn point defaults to the chopping table position and is replaced
                        // by the saved position only when both coordinates lie strictly inside the
                        // window: (120, 100) is used, while (170, 100) falls back because 170 is
                        // not below 170.
                        Neuron.CPoint tmpSpawnloc = SCDefaults.SC_CHOPING_TABLE_POS;
                        if (tmpAppliancePurch.mLastPos[0] > 100 &&
                           tmpAppliancePurch.mLastPos[0] < 170 &&
                           tmpAppliancePurch.mLastPos[1] > 85 &&
                           tmpAppliancePurch.mLastPos[1] < 120)
                        {
                            tmpSpawnloc.x = (float)tmpAppliancePurch.mLastPos[0];
                            tmpSpawnloc.y = (float)tmpAppliancePurch.mLastPos[1];
                        }
                        // The appliance is created in state two, and this call is not wrapped in
                        // try, so an exception here leaves the method instead of raising the
                        // return flag.
                        SCGameObject tmpApplianceObj = GetNewTiledGameObject(tmpSpawnloc, SCGameEntityTypes.eSCGameEntityTypeAppliance, tmpAppliancePurch.mEntityId, 0, SCGameObjectStates.eSCGameObjectStateTwo, false);
                        if (tmpApplianceObj != null)
                        {
                            tmpApplianceObj.SetIsPurchased();
                            // Each restored appliance is treated as a cooking station, and its
                            // slots are rebuilt from the record.
                            SCCookingStationObject tmpCookingStationObj = (SCCookingStationObject)tmpApplianceObj;
                            SCUtilityItem tmpItemRef = (SCUtilityItem)tmpCookingStationObj.GetGameEntityRef();
                            List<SCSlotCookInfo> tmpSlotCookInfoList = tmpCookingStationObj.GetSlotCookInfos();
                            // A slot is unlocked exactly when its recorded capacity is positive:
                            // slot data {3, 3, 0, 0} gives two unlocked slots of capacity 3 and
                            // two locked slots.
                            for (int slotidx = 0; slotidx < SCUtilityItem.kCookingStationMaxSlot; slotidx++)
                            {
                                SCSlotCookInfo tmpSlotInfo = tmpSlotCookInfoList[slotidx];
                                tmpSlotInfo.mCurrentCapacity = (uint)tmpAppliancePurch.mSlotData[slotidx];
                                tmpSlotInfo.mIsUnlocked = tmpAppliancePurch.mSlotData[slotidx] > 0;
                            }
                            //Set its current state
                            double currTime = SCGameTimeManager.Instance().GetCurrentTime();
                            // The start time is set back by the build time plus 100, so the
                            // elapsed time already exceeds the build time: with a current time of
                            // 5000 and a build time of 600 the start becomes 4300.
                            tmpCookingStationObj.SetObjectStateStartTime(currTime - tmpItemRef.GetBuildTime() - 100.0f);
                            // The recorded chef is associated before placement, and only when its
                            // id is positive.
                            if (tmpAppliancePurch.mChefId > 0)
                            {
                                SCRestaurentManager.Instance.AssociateChefForAppliance(tmpAppliancePurch.mChefId, tmpCookingStationObj.GetObjectID(), false);
                            }
                            PlaceGameObject(tmpApplianceObj, false);
                            // State two is set again after placement and then refreshed through
                            // UpdateToCurrentState.
                            tmpApplianceObj.SetObjectState(SCGameObjectStates.eSCGameObjectStateTwo);
                            tmpApplianceObj.UpdateToCurrentState();
                            tmpApplianceObj.Release();
                        }
                    }
                }
            }
            #endregion

            // Reached after every section, including for null or empty input, but not when an
            // exception escapes from a parse or an unguarded creation call.
            mGameObjectManagerState = SCGameObjectManagerStates.Idle;

            // True if any try-wrapped creation above threw, even though the rest of the load went
            // ahead.
            return didExceptionOccur;
        }
    }
}
