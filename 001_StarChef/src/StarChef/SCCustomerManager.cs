/*
 * Spawns restaurant customers as character objects on the tile map and sends each one to a chair
 * or counter with a move message. SpawnNewCustomerGroup and SpawnNewCustomerForWineCounter choose
 * customer subtypes, applying level, language and per-subtype share limits, then call
 * SpawnNewCustomer for each member. SpawnNewCustomer picks a random entity and outfit of that
 * subtype and chooses a spawn tile from tutorial and table state. It also steers away from an
 * entity/outfit pair already spawned in the current group, then hands off to SpawnCustomer, which
 * builds the render elements, registers the object and attaches a customer state machine. The
 * shared singleton keeps the pairs spawned since the last group started and a count of consecutive
 * duplicate rejections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Neuron;
using UnityEngine;

namespace StarChef
{
    /// <summary>
    /// Records one spawned entity ID with the outfit index it was given, so later spawns in the
    /// same group can detect a repeated combination.
    /// </summary>
    public class SCSpawnedCustomerDetails
    {
        public uint mEntityId = 0;
        public uint mOutfitIndex = 0;
    }

    public class SCCustomerManager
    {
        /// <summary>
        /// Created once when the class is first used; the private constructor keeps every caller on
        /// this one instance, so the spawned list and attempt counter below are shared by all
        /// callers.
        /// </summary>
        private static readonly SCCustomerManager instance = new SCCustomerManager();
        /// <summary>
        /// Entity/outfit pairs spawned since SpawnNewCustomerGroup last cleared the list;
        /// wine-counter spawns add to it without clearing it.
        /// </summary>
        private List<SCSpawnedCustomerDetails> mSpawnedIDs = null;
        /// <summary>
        /// Counts duplicate rejections since the last real spawn; SpawnNewCustomer resets it to 0
        /// whenever it actually spawns a customer.
        /// </summary>
        private uint mSpawnAttempCount = 0;

        private SCCustomerManager()
        {
            mSpawnedIDs = new List<SCSpawnedCustomerDetails>();
            mSpawnAttempCount = 0;
        }

        public static SCCustomerManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns a new customer of inSubType. It returns null only when inCheckForDuplicate is
        /// true and the pick repeats a pair already spawned; every other path spawns one. Callers
        /// in this class Release the returned object after dispatching its move message.
        /// </summary>
        private SCCharacterObject SpawnNewCustomer(uint inTableId, SCCustomerSubTypes inSubType, bool inCheckForDuplicate = false, int inOutfitIndex = -1)
        {
            Dictionary<uint, SCGameEntity> entityList = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeCustomer, (int)inSubType);
            // Unity's integer Random.Range excludes the upper bound, so idx is 0 to Count-1. The
            // keys are copied into an array because a dictionary key collection cannot be indexed
            // directly.
            int idx = UnityEngine.Random.Range(0, entityList.Count);
            ICollection eKeys = entityList.Keys;
            uint[] uiarray = new uint[eKeys.Count];
            eKeys.CopyTo(uiarray, 0);
            SCCharacterEntity characterEntity = (SCCharacterEntity) entityList[uiarray[idx]];

            // Get sets
            List<SCOutfitSetInfo> outfitSetList = characterEntity.GetOutfitSets();
            // Random starting outfit: with three outfit sets this is 0, 1 or 2.
            int outfitIndex = UnityEngine.Random.Range(0, outfitSetList.Count);

            CPoint spawnPoint;

            // Tutorial placement starts from the default tutorial point and is replaced for
            // particular tutorial steps. Under the type-2 schema the level-1 point wins because it
            // is checked last.
            if (SCTutorialManager.Instance().GetIsTutorialActive())
            {
                spawnPoint = SCDefaults.SC_CUSTOMER_TUT_SPAWN_POINT;

                uint currentTutorialNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
                if (currentTutorialNumber == 40 ||
                    currentTutorialNumber == 171)
                {
                    spawnPoint = SCDefaults.SC_CUSTOMER_TUT_CLOSE_SPAWN_POINT;
                }

                if (SCUtilities.IsTutorialSchemaType2())
                {
                    if (currentTutorialNumber == 1103 ||
                        currentTutorialNumber == 1 ||
                        currentTutorialNumber == 3)
                    {
                        spawnPoint = SCDefaults.SC_CUSTOMER_TUT_LVL1_SPAWN_POINT;
                    }
                }
            }
            else
            {
                // Outside tutorials a garden table gets its own spawn tile. On level 1 under the
                // type-2 schema, the level-1 point overrides both, garden tables included.
                spawnPoint = SCDefaults.SC_CUSTOMER_SPAWN_POINT;
                SCGameObject tableObj = SCGameObjectManager.Instance.GetGameObjectFromId(inTableId);
                // The null checks let an unknown table ID, or a table with no entity, fall back to
                // the regular spawn point.
                if( tableObj != null && tableObj.GetGameEntityRef()!= null &&
                    tableObj.GetGameEntityRef().GetEntitySubType() == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)
                {
                    spawnPoint =  SCDefaults.SC_GARDEN_CUSTOMER_SPAWN_POINT;
                }


                if (SCUtilities.IsTutorialSchemaType2())
                {
                    uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    if (currentLevel == 1)
                    {
                        spawnPoint = SCDefaults.SC_CUSTOMER_TUT_LVL1_SPAWN_POINT;
                    }
                }

            }

            bool exist = false;
            // On a matching pair the scan first tries to switch to another outfit of the same
            // entity, and only rejects when no other outfit exists.
            for (int i = 0; i < mSpawnedIDs.Count; i++)
            {
                SCSpawnedCustomerDetails cDetails = mSpawnedIDs[i];
                if (cDetails.mEntityId == characterEntity.GetEntityID() &&
                    cDetails.mOutfitIndex == outfitIndex)
                {
                    bool gotNewOutfit = false;
                    // Takes the first outfit index that differs from the matched one: with three
                    // outfits, a match on 0 picks 1 and a match on 2 picks 0. Only an entity with
                    // a single outfit leaves gotNewOutfit false.
                    for (int j = 0; j < outfitSetList.Count; j++)
                    {
                        if (cDetails.mOutfitIndex != j)
                        {
                            outfitIndex = j;
                            gotNewOutfit = true;
                            break;
                        }
                    }

                    // With a single outfit the pair counts as a duplicate: the attempt counter
                    // grows and the scan stops.
                    if (gotNewOutfit == false)
                    {
                        exist = true;
                        ++mSpawnAttempCount;
                        DebugLog.Log(string.Format("\n\n Already Exist: {0}", characterEntity.GetEntityID()));
                        break;
                    }
                }
            }

            // Gives up on avoiding duplicates after three rejections in a row. The counter is
            // reset only on a spawn, so the first two rejections give null to a checking caller
            // and the third accepts the repeat.
            if (exist == true && mSpawnAttempCount >= 3)
            {
                exist = false;
            }

            // An explicit outfit index replaces the random one and always spawns, even for a
            // duplicate pair.
            if (inOutfitIndex >= 0)
            {
                outfitIndex = inOutfitIndex;
                exist = false;
            }

            SCCharacterObject customer = null;
            // Spawns with object ID 0 and records the pair, so later members of the group steer
            // away from it; the counter restarts for the next customer.
            if (exist == false)
            {
                mSpawnAttempCount = 0;
                customer = SpawnCustomer(characterEntity, spawnPoint, outfitIndex, 0);
                
                SCSpawnedCustomerDetails scDetail = new SCSpawnedCustomerDetails();
                scDetail.mEntityId = characterEntity.GetEntityID();
                scDetail.mOutfitIndex = (uint)outfitIndex;
                mSpawnedIDs.Add(scDetail);
            }

            // Without duplicate checking, a rejected pick is spawned anyway but not added to
            // mSpawnedIDs. Because SpawnCustomer builds its object with new, only a checking
            // caller can receive null.
            if (customer == null && inCheckForDuplicate == false)
            {
                mSpawnAttempCount = 0;
                customer = SpawnCustomer(characterEntity, spawnPoint, outfitIndex, 0);
            }

            return customer;
        }

        /// <summary>
        /// Builds the customer's render element on the tile map's Objects layer at tile
        /// inSpawnPoint, registers the character object under inObjectId, and gives it a customer
        /// state machine. This method releases the elements and states it created once they are
        /// attached; the returned object is left to the caller.
        /// </summary>
        public SCCharacterObject SpawnCustomer(SCCharacterEntity inCharEntity, CPoint inSpawnPoint, int inOutfitIndex, uint inObjectId)
        {
            // The current scene must carry an SCMainScene component with a tile map scene for this
            // lookup chain to reach the tile map.
            SCTileMapScene tilemapScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();

            CTileMap tilemap = tilemapScene.GetTileMapInfo();

            CRenderElement layer = tilemap.GetTileMapLayerRenderElement("Objects");

            CRenderElement characterLayer = (CRenderElement)SCUnityAnimationController.Instance().GetClonedRenderElement(false);

            // Converts the tile coordinate to a pixel position, then shifts it by the draw offset
            // of image 0 so the frame sits where that image expects.
            CPoint position = tilemap.PositionForTileCoord(inSpawnPoint);
			CSize size = inCharEntity.GetImageSize(0);
			CPoint drawOffset = inCharEntity.GetDrawOffset(0);
			position.x = position.x - drawOffset.x;
			position.y = position.y - drawOffset.y;
            characterLayer.SetFrame(CGeometry.CRectMake(position.x, position.y, size.width, size.height));
            // Depth follows the tile coordinate sum: a spawn tile of (10, 4) gets z order 14,
            // higher than any tile whose x plus y is smaller.
            characterLayer.SetZOrder((int)(inSpawnPoint.x + inSpawnPoint.y));
            characterLayer.SetColor(SCDefaults.SC_CLEAR_COLOR);
            characterLayer.SetScaleValue(new CPoint(SCDefaults.kTileMapTileScale, SCDefaults.kTileMapTileScale));
            layer.AddChild(characterLayer);

            SCCharacterObject customer = new SCCharacterObject(inCharEntity.GetEntityType(), inCharEntity.GetEntityID(), characterLayer);

            if (customer != null)
            {
                // Registration comes first; the customer state below is built from
                // customer.GetObjectID(), which is read only after this call.
                SCGameObjectManager.Instance.RegisterGameObject(customer, inObjectId);

                // Hidden red footprint marker: as wide as the entity's tile dimension and half as
                // tall. It is tagged as the object base and sent behind the other children.
                CRenderElement tileCenterObj = (CRenderElement)SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                CSize tileSize = tilemap.GetSizeForTileSize(inCharEntity.GetDimension());
                CPoint debugDrawOffset = inCharEntity.GetDrawOffset(0);
                // Both fields of the fetched offset are overwritten from drawOffset. With a 64x32
                // tile size and a draw offset of (40, 20), the marker frame starts at (8, 4) and
                // is 64 by 16.
                debugDrawOffset.x = drawOffset.x - tileSize.width / 2.0f;
                debugDrawOffset.y = drawOffset.y - tileSize.height / 2.0f;
                tileCenterObj.SetFrame(CGeometry.CRectMake(debugDrawOffset.x, debugDrawOffset.y, tileSize.width, (tileSize.height / 2.0f)));
                tileCenterObj.SetTag(SCDefaults.SC_OBJECT_BASE_ELE_TAG);
                characterLayer.AddChild(tileCenterObj);
                tileCenterObj.SendToBack();
                tileCenterObj.SetColor(SCDefaults.SC_RED_COLOR);
                tileCenterObj.SetIsVisible(false);
                // Released only after AddChild has attached it to characterLayer.
                tileCenterObj.Release();

                // Add overlay layer
                CRenderElement test = new GameObject().AddComponent<CRenderElement>();
                // Full image size at the layer origin, tagged as the item element so it can be
                // found by that tag later.
                test.SetFrame(CGeometry.CRectMake(0, 0, size.width, size.height));
                test.SetTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);

                characterLayer.SortingLayer = "Objects";
                characterLayer.AddChild(test);
                test.Release();

                // Outfit, tile position and the walk expression are applied before the state
                // machine is attached.
                customer.SetOutfitSetID(inOutfitIndex);

                customer.SetTilePosition(inSpawnPoint);

                customer.InitializeCharacterWithExpression("walk");

                // The state is keyed by the registered object ID. Both the state and the machine
                // are released only after SetStateMachine hands them to the customer.
                SCStateMachine pStateMachine = new SCStateMachine();
                SCState pState = new SCCustomerState(customer.GetObjectID());
                pStateMachine.SetCurrentState(pState);

                customer.SetStateMachine(pStateMachine);

                pState.Release();
                pStateMachine.Release();
            }
            // Released after being added to the Objects layer and passed to the character object.
            characterLayer.Release();

            return customer;
        }

        /// <summary>
        /// Seats a group at table inTableId. It picks a group size, resets the duplicate list,
        /// works out which subtypes may appear, then either draws two members independently or
        /// plays one of several group scenarios. Each member gets a move-to-chair message with its
        /// seat index. Table ID 0 spawns nothing.
        /// </summary>
        public void SpawnNewCustomerGroup(uint inTableId, uint inMaxCustomerCount)
        {
            uint targetId = (uint)inTableId;
            if (targetId == 0)
            {
                return;
            }

            SCCharacterObject customer;
            int customerCount;

            if (inMaxCustomerCount == 2)
            {
                customerCount = 2;
            }
            else
            {
                // Unity's integer Range excludes its upper bound: a maximum of 4 gives 2 plus 0, 1
                // or 2, so 2 to 4; a maximum of 3 gives 2 or 3.
                customerCount = 2 + UnityEngine.Random.Range(0, (int)(inMaxCustomerCount - 1));
            }

            // Starting a group forgets earlier pairs, so only pairs spawned from here on are
            // avoided.
            mSpawnedIDs.Clear();

            uint currentLvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

            // Ratio control: 15% limit
            int blackFemales = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeCustomer, (int)SCCustomerSubTypes.eSCCustomerTypeFemaleBlack, false).Count;
            int blackMales = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeCustomer, (int)SCCustomerSubTypes.eSCCustomerTypeMaleBlack, false).Count;
            int chineseFemales = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeCustomer, (int)SCCustomerSubTypes.eSCCustomerTypeFemaleChinees, false).Count;
            int chineseMales = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeCustomer, (int)SCCustomerSubTypes.eSCCustomerTypeMaleChinees, false).Count;

            int totalCustomers = SCGameObjectManager.Instance.GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypeCustomer).Count;

            // A subtype is allowed while its share of all current customers is at most 0.15: 1 of
            // 10 (0.1) passes, 2 of 10 (0.2) does not. In a scene with no customers every
            // restricted subtype is disallowed, so that group draws only white subtypes.
            bool allowBlackFemale = totalCustomers > 0 ? ((float)blackFemales / (float)totalCustomers) <= (0.15f) : false;
            bool allowBlackMale = totalCustomers > 0 ? ((float)blackMales / (float)totalCustomers) <= (0.15f) : false;
            bool allowChineseFemale = totalCustomers > 0 ? ((float)chineseFemales / (float)totalCustomers) <= (0.15f) : false;
            bool allowChineseMale = totalCustomers > 0 ? ((float)chineseMales / (float)totalCustomers) <= (0.15f) : false;

            string langCode = SCUtilities.GetSelectedLanguage();
            // Outside the two Chinese language settings, Chinese subtypes stay off until level 20.
            if (langCode != "zh-Hans" &&
                langCode != "zh-Hant")
            {
                if (currentLvl < 20)
                {
                    allowChineseFemale = false;
                    allowChineseMale = false;
                }
            }

            // Two-customer groups: each member's subtype is drawn on its own and spawned with
            // duplicate checking.
            if (customerCount <= 2)
            {
                uint currentIndex = SCTutorialManager.Instance().GetCurrentTutorialNumber();

                for (int i = 0; i < customerCount; ++i)
                {
                    customer = null;

                    do
                    {
                        // Gives 0 to 5, one value for each subtype in the chain below.
                        int rand = UnityEngine.Random.Range(0, 6);
                        SCCustomerSubTypes type = SCCustomerSubTypes.eSCCustomerTypeFemaleWhite;
                        if (rand == 0)
                        {
                            type = SCCustomerSubTypes.eSCCustomerTypeFemaleWhite;
                        }
                        else if (rand == 1)
                        {
                            type = SCCustomerSubTypes.eSCCustomerTypeMaleWhite;
                        }
                        else if (rand == 2)
                        {
                            type = SCCustomerSubTypes.eSCCustomerTypeFemaleBlack;
                        }
                        else if (rand == 3)
                        {
                            type = SCCustomerSubTypes.eSCCustomerTypeMaleBlack;
                        }
                        else if (rand == 4)
                        {
                            type = SCCustomerSubTypes.eSCCustomerTypeFemaleChinees;
                        }
                        else if (rand == 5)
                        {
                            type = SCCustomerSubTypes.eSCCustomerTypeMaleChinees;
                        }

                        // To make black/chinese population lower in the early levels
                        if (currentLvl < 5)
                        {
                            if (type == SCCustomerSubTypes.eSCCustomerTypeMaleBlack)
                            {
                                type = SCCustomerSubTypes.eSCCustomerTypeMaleWhite;
                            }
                            else if (type == SCCustomerSubTypes.eSCCustomerTypeFemaleBlack)
                            {
                                type = SCCustomerSubTypes.eSCCustomerTypeFemaleWhite;
                            }
                            else if (type == SCCustomerSubTypes.eSCCustomerTypeMaleChinees)
                            {
                                type = SCCustomerSubTypes.eSCCustomerTypeMaleWhite;
                            }
                            else if (type == SCCustomerSubTypes.eSCCustomerTypeFemaleChinees)
                            {
                                type = SCCustomerSubTypes.eSCCustomerTypeFemaleWhite;
                            }
                        }

                        // Ratio check
                        if (type == SCCustomerSubTypes.eSCCustomerTypeMaleBlack && allowBlackMale == false)
                        {
                            type = SCCustomerSubTypes.eSCCustomerTypeMaleWhite;
                        }
                        else if (type == SCCustomerSubTypes.eSCCustomerTypeFemaleBlack && allowBlackFemale == false)
                        {
                            type = SCCustomerSubTypes.eSCCustomerTypeFemaleWhite;
                        }

                        // Ratio check
                        if (type == SCCustomerSubTypes.eSCCustomerTypeMaleChinees && allowChineseMale == false)
                        {
                            type = SCCustomerSubTypes.eSCCustomerTypeMaleWhite;
                        }
                        else if (type == SCCustomerSubTypes.eSCCustomerTypeFemaleChinees && allowChineseFemale == false)
                        {
                            type = SCCustomerSubTypes.eSCCustomerTypeFemaleWhite;
                        }

                        // A duplicate rejection returns null, so the loop draws a subtype again.
                        // The third rejection in a row is accepted, so the loop always ends with a
                        // customer.
                        customer = SpawnNewCustomer(targetId, type, true);
                    } while (customer == null);

                    // On tutorial step 11 both customers are moved to fixed positions and sent to
                    // chair 0; otherwise member i goes to chair i.
                    if (currentIndex == 11)
                    {
                        if (i == 0)
                        {
                            SCGameObjectManager.Instance.RepositionGameObject(customer, CGeometry.CPointMake(105f, 139f));
                        }
                        else
                        {
                            SCGameObjectManager.Instance.RepositionGameObject(customer, CGeometry.CPointMake(105f, 134f));
                        }

                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                               targetId,
                                                               customer.GetObjectID(),
                                                               0,
                                                               null);
                    }
                    else
                    {
                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                                    targetId,
                                                                    customer.GetObjectID(),
                                                                    (uint)i,
                                                                    null);
                    }

                    // Drops the reference returned by SpawnNewCustomer once its message has gone
                    // out.
                    customer.Release();

                    customer = null;

                }
            }
            else
            {
                // Pick a scenario
                SCGroupScenaios scenario = (SCGroupScenaios)UnityEngine.Random.Range(0, 7);

                // Scenario value 0 and eBlackFamilyScenario both seat a family drawn from white
                // subtypes. If the drawn value matches none of the branches, no customer is
                // spawned.
                if (scenario == 0 || scenario == SCGroupScenaios.eBlackFamilyScenario)
                {
                    // Family
                    uint childCount = (uint)Mathf.Min(UnityEngine.Random.Range(0, 2) + 1, (int)inMaxCustomerCount - 2);
                    // childCount is 1 or 2, capped at inMaxCustomerCount minus 2. This branch
                    // needs a group of at least 3, so a maximum of 3 always gives one child.
                    // Parents are spawned without duplicate checking, so they are never null.
                    SCCharacterObject mom = SpawnNewCustomer(targetId, SCCustomerSubTypes.eSCCustomerTypeFemaleWhite);
                    SCCharacterObject dad = SpawnNewCustomer(targetId, SCCustomerSubTypes.eSCCustomerTypeMaleWhite);
                    if (childCount == 1)
                    {
                        // 1 Child
                        SCCharacterObject child = SpawnNewCustomer(targetId, UnityEngine.Random.Range(0, 2) == 0 ? SCCustomerSubTypes.eSCCustomerTypeBoyWhite : SCCustomerSubTypes.eSCCustomerTypeGirlWhite);
                        // One child: the child takes seat 0 and the parents seats 1 and 2 in
                        // random order.
                        int dadSpot = 2;
                        int babySpot = 1;
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            dadSpot = 1;
                            babySpot = 2;
                        }

                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                               targetId,
                                                               child.GetObjectID(),
                                                               0,
                                                               null);
                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                               targetId,
                                                               mom.GetObjectID(),
                                                               (uint)babySpot,
                                                               null);
                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                               targetId,
                                                               dad.GetObjectID(),
                                                               (uint)dadSpot,
                                                               null);
                        child.Release();
                    }
                    else
                    {
                        // 2 children
                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                               targetId,
                                                               mom.GetObjectID(),
                                                               (uint)0,
                                                               null);

                        // With two children mom takes seat 0, the children seats 1 and 2, and dad
                        // seat 3, one past the last child.
                        for (uint i = 0; i < childCount; i++)
                        {
                            // Each child is spawned, sent to its seat and released before the next
                            // one is drawn.
                            SCCharacterObject child = SpawnNewCustomer(targetId, UnityEngine.Random.Range(0, 2) == 0 ? SCCustomerSubTypes.eSCCustomerTypeBoyWhite : SCCustomerSubTypes.eSCCustomerTypeGirlWhite);
                            SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                               targetId,
                                                               child.GetObjectID(),
                                                               (uint)(i + 1),
                                                               null);
                            child.Release();
                        }

                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                               targetId,
                                                               dad.GetObjectID(),
                                                               (uint)(childCount + 1),
                                                               null);
                    }

                    mom.Release();
                    dad.Release();
                }
                else if (scenario == SCGroupScenaios.eCollegeGangScenario ||
                         scenario == SCGroupScenaios.eMiddleAgeScenario)
                {
                    // Gang
                    int blackF = 0;
                    int blackM = 0;
                    int chineseF = 0;
                    int chineseM = 0;
                    // Each member draws one of six subtypes. The group counters grow on every
                    // draw, rejected ones included, so a restricted subtype appears at most once
                    // per group, and not at all when disallowed.
                    for (int i = 0; i < customerCount; ++i)
                    {
                        int rand = UnityEngine.Random.Range(0, 6);
                        SCCustomerSubTypes type;
                        switch (rand)
                        {
                            case 0: type = SCCustomerSubTypes.eSCCustomerTypeFemaleBlack; blackF++; break;
                            case 1: type = SCCustomerSubTypes.eSCCustomerTypeFemaleWhite; break;
                            case 2: type = SCCustomerSubTypes.eSCCustomerTypeMaleWhite; break;
                            case 3: type = SCCustomerSubTypes.eSCCustomerTypeMaleBlack; blackM++; break;
                            case 4: type = SCCustomerSubTypes.eSCCustomerTypeFemaleChinees; chineseF++; break;
                            case 5: type = SCCustomerSubTypes.eSCCustomerTypeMaleChinees; chineseM++; break;
                            default: type = SCCustomerSubTypes.eSCCustomerTypeNone; break;
                        }

                        // Make sure we don't break the ratio
                        if ((type == SCCustomerSubTypes.eSCCustomerTypeMaleBlack && (!allowBlackMale || (blackM > 1 && allowBlackMale))) ||
                            (type == SCCustomerSubTypes.eSCCustomerTypeFemaleBlack && (!allowBlackFemale || (blackF > 1 && allowBlackFemale))) ||
                            (type == SCCustomerSubTypes.eSCCustomerTypeFemaleChinees && (!allowChineseFemale || (chineseF > 1 && allowChineseFemale))) ||
                            (type == SCCustomerSubTypes.eSCCustomerTypeMaleChinees && (!allowChineseMale || (chineseM > 1 && allowChineseMale))))
                        {
                            // A rejected draw repeats the same seat index. White subtypes are
                            // never rejected, so the loop ends.
                            --i;
                            continue;
                        }

                        customer = SpawnNewCustomer(targetId, type);

                        // Move it to chair
                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                               targetId,
                                                               customer.GetObjectID(),
                                                               (uint)i,
                                                               null);
                        customer.Release();
                    }
                }
                else if (scenario == SCGroupScenaios.eOnlyCouplesScenario)
                {
                    // Couples
                    int blackM = 0;
                    int chineseM = 0;
                    // As many couples as fit in customerCount; the man sits at even seat 2*i and
                    // the woman at the next odd seat.
                    int coupleCount = customerCount / 2;
                    // type carries over between couples, but every draw reassigns it, since
                    // Range(0, 3) always hits one of the three cases.
                    SCCustomerSubTypes type = SCCustomerSubTypes.eSCCustomerTypeMaleWhite;
                    for (int i = 0; i < coupleCount; ++i)
                    {
                        // Male
                        int rand = UnityEngine.Random.Range(0, 3);
                        switch (rand)
                        {
                            case 0: type = SCCustomerSubTypes.eSCCustomerTypeMaleBlack; blackM++; break;
                            case 1: type = SCCustomerSubTypes.eSCCustomerTypeMaleWhite; break;
                            case 2: type = SCCustomerSubTypes.eSCCustomerTypeMaleChinees; chineseM++; break;
                        }

                        // Make sure we don't break the ratio
                        if ((type == SCCustomerSubTypes.eSCCustomerTypeMaleBlack && (!allowBlackMale || (blackM > 1 && allowBlackMale))) ||
                            (type == SCCustomerSubTypes.eSCCustomerTypeMaleChinees && (!allowChineseMale || (chineseM > 1 && allowChineseMale))))
                        {
                            // A disallowed or second black or Chinese man in the group becomes a
                            // white man rather than being redrawn.
                            type = SCCustomerSubTypes.eSCCustomerTypeMaleWhite;
                        }

                        customer = SpawnNewCustomer(targetId, type);

                        // Move it to chair
                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                               targetId,
                                                               customer.GetObjectID(),
                                                               (uint)(2 * i),
                                                               null);
                        customer.Release();

                        // Female
                        type = UnityEngine.Random.Range(0, 2) == 0 ? SCCustomerSubTypes.eSCCustomerTypeFemaleWhite : SCCustomerSubTypes.eSCCustomerTypeFemaleBlack;
                        // This increments the scene-wide count read at the start, not a group
                        // counter. With one black female already in the scene the count reaches 2
                        // and the pick turns white; with none, the first is kept and any later one
                        // in the group turns white.
                        if (type == SCCustomerSubTypes.eSCCustomerTypeFemaleBlack)
                        {
                            blackFemales++;
                            if (allowBlackFemale == false || (blackFemales > 1 && allowBlackFemale))
                            {
                                type = SCCustomerSubTypes.eSCCustomerTypeFemaleWhite;
                            }
                        }

                        customer = SpawnNewCustomer(targetId, type);

                        // Move it to chair
                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                               targetId,
                                                               customer.GetObjectID(),
                                                               (uint)(1 + 2 * i),
                                                               null);
                        customer.Release();
                    }
                }
                else if (scenario == SCGroupScenaios.eLadiesOnlyScenario)
                {
                    // Ladies
                    int blackF = 0;
                    int chineseF = 0;
                    // Integer division caps black and Chinese ladies at customerCount / 3 each: 3
                    // to 5 customers allow one of each, 6 allow two.
                    int ratio = Mathf.FloorToInt(customerCount / 3);
                    for (int i = 0; i < customerCount; ++i)
                    {
                        int rand = UnityEngine.Random.Range(0, 3);
                        SCCustomerSubTypes type = SCCustomerSubTypes.eSCCustomerTypeFemaleWhite;
                        switch (rand)
                        {
                            case 0: type = SCCustomerSubTypes.eSCCustomerTypeFemaleWhite; break;
                            case 1: type = SCCustomerSubTypes.eSCCustomerTypeFemaleBlack; blackF++; break;
                            case 2: type = SCCustomerSubTypes.eSCCustomerTypeFemaleChinees; chineseF++; break;
                        }

                        if ((type == SCCustomerSubTypes.eSCCustomerTypeFemaleBlack && (!allowBlackFemale || (blackF > ratio && allowBlackFemale))) ||
                            (type == SCCustomerSubTypes.eSCCustomerTypeFemaleChinees && (!allowChineseFemale || (chineseF > ratio && allowChineseFemale))))
                        {
                            // A rejected draw retries the same seat; white ladies always pass, so
                            // the loop ends.
                            --i;
                            continue;
                        }

                        customer = SpawnNewCustomer(targetId, type);

                        // Move it to chair
                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                               targetId,
                                                               customer.GetObjectID(),
                                                               (uint)i,
                                                               null);
                        customer.Release();
                    }
                }
                else if (scenario == SCGroupScenaios.eMenOnlyScenario)
                {
                    // Men
                    int blackM = 0;
                    int chineseM = 0;
                    // Same cap as the ladies branch: customerCount / 3 of each restricted subtype,
                    // for example 1 for four men.
                    int ratio = Mathf.FloorToInt(customerCount / 3);
                    for (int i = 0; i < customerCount; ++i)
                    {
                        int rand = UnityEngine.Random.Range(0, 3);
                        SCCustomerSubTypes type = SCCustomerSubTypes.eSCCustomerTypeMaleWhite;
                        switch (rand)
                        {
                            case 0: type = SCCustomerSubTypes.eSCCustomerTypeMaleWhite; break;
                            case 1: type = SCCustomerSubTypes.eSCCustomerTypeMaleBlack; blackM++; break;
                            case 2: type = SCCustomerSubTypes.eSCCustomerTypeMaleChinees; chineseM++; break;
                        }

                        if ((type == SCCustomerSubTypes.eSCCustomerTypeMaleBlack && (!allowBlackMale || (blackM > ratio&& allowBlackMale))) ||
                            (type == SCCustomerSubTypes.eSCCustomerTypeMaleChinees && (!allowChineseMale || (chineseM > ratio && allowChineseMale))))
                        {
                            // A rejected draw retries the same seat; white men always pass.
                            --i;
                            continue;
                        }

                        customer = SpawnNewCustomer(targetId, type);

                        // Move it to chair
                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveToChair,
                                                               targetId,
                                                               customer.GetObjectID(),
                                                               (uint)i,
                                                               null);
                        customer.Release();
                    }
                }
            }
        }

        /// <summary>
        /// Sends one customer of a uniformly random subtype to counter inCounterId at position
        /// inPosIndex. No level, language or share limits apply, and duplicates are not rejected.
        /// </summary>
        public void SpawnNewCustomerForWineCounter(uint inCounterId, int inPosIndex)
        {
            int rand = UnityEngine.Random.Range(0, 6);
            SCCustomerSubTypes type = SCCustomerSubTypes.eSCCustomerTypeFemaleWhite;

            switch (rand)
            {
                case 0:
                    type = SCCustomerSubTypes.eSCCustomerTypeFemaleWhite;
                    break;
                case 1:
                    type = SCCustomerSubTypes.eSCCustomerTypeFemaleBlack;
                    break;
                case 2:
                    type = SCCustomerSubTypes.eSCCustomerTypeFemaleChinees;
                    break;
                case 3:
                    type = SCCustomerSubTypes.eSCCustomerTypeMaleWhite;
                    break;
                case 4:
                    type = SCCustomerSubTypes.eSCCustomerTypeMaleBlack;
                    break;
                case 5:
                    type = SCCustomerSubTypes.eSCCustomerTypeMaleChinees;
                    break;
            }

            // Without duplicate checking SpawnNewCustomer always returns a customer, so it is not
            // null here.
            SCCharacterObject customer = SpawnNewCustomer(inCounterId, type);

            Dictionary<string, object> pInDict = new Dictionary<string, object>();
            // The position index is sent both as the message argument and under the "idx" key of
            // the payload.
            pInDict.Add("idx", inPosIndex);

            SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageMoveCustomerToCounter,
                                                            inCounterId,
                                                            customer.GetObjectID(),
                                                            inPosIndex,
                                                            pInDict);
            customer.Release();
        }
    }
}
