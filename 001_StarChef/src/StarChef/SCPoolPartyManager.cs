/*
 * Runs the pool-party feature through one shared instance. It plans a party by filling the saved
 * SCUserPoolPartyInfo with settings, general and special recipes and guests, then moves it through
 * integer states 0 to 6. Each state change goes through SetPartyState, which calls OnExit for the
 * old state and OnEnter for the new one, then saves. Setup and LoadParty rebuild the scene objects
 * for the saved state (boards, callouts, guests, waiter, table and trash graphics) without
 * changing it. While the party is in state 3, Update adds timed special-recipe requests and
 * happiness bubbles, and the touch handlers turn taps into recipe serving, instant purchase and
 * happiness collection. Nearly all state lives in the user's pool-party info; the only field here
 * tracks an open instant dialog.
 */
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using StarChef;

namespace StarChef
{
    ////////////////////////////////////
    //  PoolParty Manager Class ///////
    //////////////////////////////////
    public class SCPoolPartyManager
    {
        /// <summary>
        /// Shared instance built by the static field initializer; the class reaches its peer
        /// managers through similar accessors. The constructor stays public, so other instances
        /// could still be created, but they would share no field with this one.
        /// </summary>
        private static readonly SCPoolPartyManager instance = new SCPoolPartyManager();
        /// <summary>
        /// Tag of the instant-purchase dialog that FillRecipesForRequest opens, with 0 meaning none
        /// is open. EndParty closes the dialog only when this is above 0, and DoInstantFill,
        /// DoInstantFail and EndParty each set it back to 0.
        /// </summary>
        private int mInstantDialogTag;
        public static SCPoolPartyManager Instance {
            get { return instance; }
        }

        public SCPoolPartyManager()
        {
            // No instant dialog is tracked at creation, so EndParty will not try to close one
            // until FillRecipesForRequest sets the tag.
            mInstantDialogTag = 0;
        }

        // Destructor
        ~SCPoolPartyManager()
        {
        }

        /// <summary>
        /// Resets every pool-party visual to a neutral look and then calls LoadParty to respawn
        /// what the saved state needs. Clearing comes first because the Spawn methods skip creation
        /// when an object of their entity id already exists, so leftovers would otherwise be kept
        /// instead of rebuilt.
        /// </summary>
        public void Setup()
        {
            // Also clears guests and the waiter, so LoadParty can spawn them again for an active
            // party without duplicates. Dirty and maintenance boards that still report unclean
            // dishes survive this call.
            RemoveAllPartyObjects();
            // Trash starts shown as empty and the table graphic starts at index 2. LoadParty then
            // switches both for the states that need another look, such as index 0 while active
            // and 1 afterwards.
            ShowTrash(false);
            ShowTable(2);
            // Setup headers
            List<SCGameObject> curObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10156);
            for(int i=0;i<curObjectList.Count;i++)
            {
                SCGameObject curObject = curObjectList[i];
                CRenderElement curObjectRenderElement = curObject.GetRenderElementRef();
                CRenderElement headerGraphicalElement = curObjectRenderElement.ChildWithTag(11310);
                if(headerGraphicalElement != null)
                {
                    headerGraphicalElement.ClearGraphics();
                    headerGraphicalElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                    headerGraphicalElement.SetIsVisible(false);
                }
                
                // Each guest_pos sub-element is cleared but kept visible. Null entries in the
                // returned list are skipped, so a partly built object does not stop the loop.
                List<CRenderElement> guestPosList = curObject.GetOutputSubElements("guest_pos");
                for(int j=0;j<guestPosList.Count;j++)
                {
                    if(guestPosList[j] != null)
                    {
                        guestPosList[j].ClearGraphics();
                        guestPosList[j].SetColor(SCDefaults.SC_CLEAR_COLOR);
                        guestPosList[j].SetIsVisible(true);
                    }
                }
            }
            
            // Setup party buttons 
            List<SCGameObject> startPartyObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10155);
            // Only the first object of entity id 10155 is reset, the same id GetRandomSliderId
            // chooses from. Children 11302 and 11303 are cleared to the clear color, but their
            // visibility is left as it was.
            if(startPartyObjectList.Count >0)
            {
                SCGameObject startPartyObject = (SCGameObject)startPartyObjectList[0];
                CRenderElement partyObjectRenderElement = startPartyObject.GetRenderElementRef();
                CRenderElement partyButtonGraphicalElement = partyObjectRenderElement.ChildWithTag(11302);
                if(partyButtonGraphicalElement != null)
                {
                    partyButtonGraphicalElement.ClearGraphics();
                    partyButtonGraphicalElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                }
                partyButtonGraphicalElement = partyObjectRenderElement.ChildWithTag(11303);
                if(partyButtonGraphicalElement !=null)
                {
                    partyButtonGraphicalElement.ClearGraphics();
                    partyButtonGraphicalElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                }
            }
            
            // Setup Status boards
            List<SCGameObject> statusBoardList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10162);
            // Only the first status board is used, here and in UpdateStatusBoards and
            // ShowStatusBoardsHappinessAnimation. The overlay child 11388 stays hidden until
            // ShowStatusBoardsHappinessAnimation shows it again.
            if(statusBoardList.Count > 0)
            {
                SCGameObject statusBoard = statusBoardList[0];
                CRenderElement statusBoardRenderElement = statusBoard.GetRenderElementRef();
                CRenderElement happinessGraphicalElement = statusBoardRenderElement.ChildWithTag(11388);
                if(happinessGraphicalElement != null)
                {
                    happinessGraphicalElement.ClearGraphics();
                    happinessGraphicalElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                    happinessGraphicalElement.SetIsVisible(false);
                }
                CRenderElement happinessIcon = statusBoardRenderElement.ChildWithTag(11331);
                // Icon child 11331 gets its guide animation, and UpdateStatusBoards then sets its
                // texture from the current happiness level. The lookup is not null-checked, so the
                // board schema must contain tag 11331.
                SCSchemaManager.Instance.LoadGuideAnimationForElement(happinessIcon, "guide/skewed_text2", false);
                UpdateStatusBoards();
            }
            
            // Setup party tables
            List<SCGameObject> tableObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 36, false);
            for(int i=0;i<tableObjectList.Count;i++)
            {
                List<CRenderElement> guestPosList = tableObjectList[i].GetOutputSubElements("guest_pos");
                for(int j=0;j<guestPosList.Count;j++)
                {
                    if(guestPosList[j] != null)
                    {
                        guestPosList[j].ClearGraphics();
                        guestPosList[j].SetColor(SCDefaults.SC_CLEAR_COLOR);
                        guestPosList[j].SetIsVisible(true);
                    }
                }
            }
            
            // Setup happiness slider
            List<SCGameObject> happinessSliderList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10173);
            // On the first entity-10173 object, the speaker (spk_anms) and note (m_nots) animation
            // elements are made visible with cleared graphics. ShowPoolStageMusicAnimation later
            // loads animations into these same elements when a social bubble is tapped.
            if(happinessSliderList.Count > 0)
            {
                SCGameObject happinessSlider = happinessSliderList[0];
                List<CRenderElement> happinessSpeakerAnimationList = happinessSlider.GetOutputSubElements("spk_anms");
                List<CRenderElement> happinessNoteAnimationList = happinessSlider.GetOutputSubElements("m_nots");
                for (int i = 0; i < happinessSpeakerAnimationList.Count; i++)
                {
                    CRenderElement happinessSpeakerAnimation = happinessSpeakerAnimationList[i];
                    if (happinessSpeakerAnimation != null)
                    {
                        happinessSpeakerAnimation.SetIsVisible(true);
                        happinessSpeakerAnimation.SetColor(SCDefaults.SC_CLEAR_COLOR);
                        happinessSpeakerAnimation.ClearGraphics();
                    }
                }
                for (int i = 0; i < happinessNoteAnimationList.Count; i++)
                {
                    CRenderElement happinessNoteAnimation = happinessNoteAnimationList[i];
                    if (happinessNoteAnimation != null)
                    {
                        happinessNoteAnimation.SetIsVisible(true);
                        happinessNoteAnimation.SetColor(SCDefaults.SC_CLEAR_COLOR);
                        happinessNoteAnimation.ClearGraphics();
                    }
                }
                
            }
            
            // Runs last so that the objects for the saved state are spawned on top of the freshly
            // reset scene.
            LoadParty();
        }

        /// <summary>
        /// Places a single bouncing menu callout at the fixed tile (176, 180), but only in the
        /// player's own scene. If a callout of entity id 10177 already exists, none is added, so
        /// repeated calls from OnEnter and LoadParty stay idempotent.
        /// </summary>
        public void SpawnMenuCallout()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                List<SCGameObject> calloutObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10177);
                if (calloutObjectList.Count == 0)
                {
                    // Unlike the reward callout and the boards, this callout uses a hard-coded
                    // tile rather than the traffic-region-29 positions from GetPopupTilePositions.
                    SCGameObject calloutObject = SCGameObjectManager.Instance.GetNewTiledGameObject(CGeometry.CPointMake(176, 180), SCGameEntityTypes.eSCGameEntityTypeTerrain, 10177, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                    if(calloutObject != null)
                    {
                        SCGameObjectManager.Instance.PlaceGameObject(calloutObject, false);

                        SCSchemaManager.Instance.LoadGuideAnimationForElement(calloutObject.GetRenderElementRef(), "guide/attribute_tutorial_bounce", true);

                        // The local reference is released only after placement and the animation
                        // setup, which are the last uses of calloutObject in this method.
                        calloutObject.Release();
                    }
                }

                // Id 6026 is also the entity id RemoveAllWaiterObjects clears. While the academy
                // reports that character in training, pool-party callouts are switched off. This
                // check runs even when the callout already existed.
                if (SCAcademyManager.Instance().IsTraningCharacterWithEntityId(6026))
                {
                    SCAcademyManager.Instance().ShouldShowCalloutsInPoolParty(false);
                }
            }
        }
        
        /// <summary>
        /// Places one bouncing reward callout of entity id 10176 at GetPopupTilePosition, only in
        /// the player's own scene and only when none exists yet. OnEnter(4) and LoadParty call it,
        /// and OnExit(4) removes it.
        /// </summary>
        public void SpawnRewardCallout()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                List<SCGameObject> calloutObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10176);
                if (calloutObjectList.Count == 0)
                {
                    SCGameObject calloutObject = SCGameObjectManager.Instance.GetNewTiledGameObject(GetPopupTilePosition(), SCGameEntityTypes.eSCGameEntityTypeTerrain, 10176, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                    SCGameObjectManager.Instance.PlaceGameObject(calloutObject, false);

                    SCSchemaManager.Instance.LoadGuideAnimationForElement(calloutObject.GetRenderElementRef(), "guide/attribute_tutorial_bounce", true);


                    calloutObject.Release();
                }
            }
        }
        
        /// <summary>
        /// Ensures a dirty board of entity id 10171 exists at the maintenance popup tile and shows
        /// its bouncing callout. With boards already present, it reuses one without unclean dishes,
        /// or adds another when every board has some.
        /// </summary>
        public void SpawnDirtyBoard()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                List<SCGameObject> dirtyObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171);
                SCGameObject dirtyBoard = null;
                // The first board is placed at GetMaintenancePopupTilePosition, which is the
                // second region-29 point when there are two or more, so it stays clear of the
                // reward callout at the first point.
                if (dirtyObjectList.Count == 0)
                {
                    dirtyBoard = SCGameObjectManager.Instance.GetNewTiledGameObject(GetMaintenancePopupTilePosition(), SCGameEntityTypes.eSCGameEntityTypeTerrain, 10171, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                    SCGameObjectManager.Instance.PlaceGameObject(dirtyBoard, false);
                    dirtyBoard.Release();
                }
                else
                {
                    // Any board without unclean dishes is reused. A new board is placed only when
                    // none of them is clean.
                    bool foundCleanSlot = false;
                    // The loop has no break, so when several boards qualify the last one in list
                    // order becomes dirtyBoard.
                    foreach (SCGameObject dirtyObject in dirtyObjectList)
                    {
                        if (!dirtyObject.ContainsUncleanDishes())
                        {
                            foundCleanSlot = true;
                            dirtyBoard = dirtyObject;
                        }
                    }
                    if (!foundCleanSlot)
                    {
                        dirtyBoard = SCGameObjectManager.Instance.GetNewTiledGameObject(GetMaintenancePopupTilePosition(), SCGameEntityTypes.eSCGameEntityTypeTerrain, 10171, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                        SCGameObjectManager.Instance.PlaceGameObject(dirtyBoard, false);
                        dirtyBoard.Release();
                    }
                }
                // Child 11561 of the chosen board gets the maintenance_callout schema from the
                // tile-map scene, cleared graphics, visibility and a bounce.
                // ShowPoolPartyDirtyDialog only reacts to a board while this child is visible.
                if (dirtyBoard != null)
                {
                    CRenderElement dirtyBoardRenderElement = dirtyBoard.GetRenderElementRef();
                    CRenderElement calloutRenderElement = dirtyBoardRenderElement.ChildWithTag(11561);
                    if (calloutRenderElement != null)
                    {
                        SCSchemaManager.Instance.LoadSceneSchemaForElement(calloutRenderElement, SCGameObjectManager.Instance.GetTileMapScene().renderScene, "terrain/maintenance_callout", true);
                        calloutRenderElement.ClearGraphics();
                        calloutRenderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                        calloutRenderElement.SetIsVisible(true);
                        SCSchemaManager.Instance.LoadGuideAnimationForElement(calloutRenderElement, "guide/attribute_tutorial_bounce", true);
                    }
                }
            }
        }
        
        /// <summary>
        /// Does the same as SpawnDirtyBoard for entity id 10172 at the same maintenance popup tile:
        /// it creates a board when none exists, reuses the last one without unclean dishes, or adds
        /// a new one. No callout schema or animation is loaded here.
        /// </summary>
        public void SpawnMaintenanceBoard()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                List<SCGameObject> maintenanceObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10172);
                SCGameObject maintenanceBoard = null;
                if (maintenanceObjectList.Count == 0)
                {
                    maintenanceBoard = SCGameObjectManager.Instance.GetNewTiledGameObject(GetMaintenancePopupTilePosition(), SCGameEntityTypes.eSCGameEntityTypeTerrain, 10172, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                    SCGameObjectManager.Instance.PlaceGameObject(maintenanceBoard, false);
                    maintenanceBoard.Release();
                }
                else
                {
                    bool foundCleanSlot = false;
                    // As in SpawnDirtyBoard, there is no break, so the last qualifying board in
                    // list order is picked.
                    foreach (SCGameObject maintenanceObject in maintenanceObjectList)
                    {
                        if (!maintenanceObject.ContainsUncleanDishes())
                        {
                            foundCleanSlot = true;
                            maintenanceBoard = maintenanceObject;
                        }
                    }
                    if (!foundCleanSlot)
                    {
                        maintenanceBoard = SCGameObjectManager.Instance.GetNewTiledGameObject(GetMaintenancePopupTilePosition(), SCGameEntityTypes.eSCGameEntityTypeTerrain, 10172, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                        SCGameObjectManager.Instance.PlaceGameObject(maintenanceBoard, false);
                        maintenanceBoard.Release();
                    }
                }
                if (maintenanceBoard != null)
                {
                    CRenderElement maintenanceBoardRenderElement = maintenanceBoard.GetRenderElementRef();
                    CRenderElement calloutRenderElement = maintenanceBoardRenderElement.ChildWithTag(12563);
                }
            }
        }

        /// <summary>
        /// Spawns every planned guest for a party that is just starting. After a shuffle, the first
        /// four guests get DoParty straight away and the rest get GoToParty with a growing offset.
        /// StartParty calls this right after SetPartyState(3).
        /// </summary>
        public void StartCharacterSimulation()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();

                List<SCUserPoolPartyGuestInfo> userPoolPartyGuestInfos;
                userPoolPartyGuestInfos = userPoolPartyInfo.GetGuestInfos(); 
        
                // The shuffle runs on the list GetGuestInfos returns, so which four guests start
                // partying at once and the arrival order of the rest change from one start to the
                // next.
                random_shuffle<SCUserPoolPartyGuestInfo>(userPoolPartyGuestInfos);
                float offset = 0;
                // Existing guest objects are removed first so that running this again does not
                // leave duplicate guests in the scene.
                RemoveAllGuestObjects();
                for (int i = 0; i < userPoolPartyGuestInfos.Count; i++)
                {
                    SCUserPoolPartyGuestInfo userPoolPartyGuestInfo = userPoolPartyGuestInfos[i];
                    // A guest whose config entry or game entity cannot be found is skipped. Its
                    // stored object id is not updated.
                    SCPoolPartyGuestInfo poolPartyGuestInfo = SCPoolPartyConfigManager.Instance.GetGuestInfoWithEntityId(userPoolPartyGuestInfo.GetEntityId());
                    SCCharacterEntity guestEntity = (SCCharacterEntity)SCGameEntityManager.Instance.GetGameEntity((uint)userPoolPartyGuestInfo.GetEntityId());
                    if (i < 4) // When resuming halfway done guest party
                    {
                        if (poolPartyGuestInfo != null && guestEntity != null)
                        {
                            // Every guest spawns at tile (245, 190). The object id is stored so
                            // that GetRandomChairId, GetRandomShowerRoomId and the tile pickers
                            // can find this guest again through GetGameObjectFromId.
                            SCCharacterObject characterObject = SCPoolPartyGuestManager.Instance.SpawnGuest(guestEntity, CGeometry.CPointMake(245, 190), userPoolPartyGuestInfo.GetCasualOutfitIndex(), 0);
                            userPoolPartyGuestInfo.SetObjectId((int)characterObject.GetObjectID());
                            characterObject.InitializeCharacterWithExpression("walk");
                            SCUnityCharacterLoader.Instance.StartAnimation((int)characterObject.GetObjectID());
                            SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessagePoolPartyGuestDoParty, 0, characterObject.GetObjectID(), 0, null);
                        }
                    }
                    else
                    {
                        if (poolPartyGuestInfo != null && guestEntity != null)
                        {
                            SCCharacterObject characterObject = SCPoolPartyGuestManager.Instance.SpawnGuest(guestEntity, CGeometry.CPointMake(245, 190), userPoolPartyGuestInfo.GetCasualOutfitIndex(), 0);
                            userPoolPartyGuestInfo.SetObjectId((int)characterObject.GetObjectID());
                            characterObject.InitializeCharacterWithExpression("walk");
                            SCUnityCharacterLoader.Instance.StartAnimation((int)characterObject.GetObjectID());
                            // The running offset goes out as the message's fourth argument. The
                            // first four guests send 0 instead, through DoParty.
                            SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessagePoolPartyGuestGoToParty, 0, characterObject.GetObjectID(), offset, null);
                            // The offset grows by 6 after an odd index and by 4 after an even one.
                            // Indices 4, 5, 6 and 7 send 0, 4, 10 and 14. Skipped guests do not
                            // advance it.
                            if ((i % 2) > 0)
                            {
                                offset += 6;
                            }
                            else
                            {
                                offset += 4;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores an active party, for example when LoadParty runs in state 3. It spawns every
        /// valid guest at (245, 190) like StartCharacterSimulation, but sends them all DoParty with
        /// no offset, so nobody walks in.
        /// </summary>
        public void SetupCharacterSimulation()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();

                List<SCUserPoolPartyGuestInfo> userPoolPartyGuestInfos;
                userPoolPartyGuestInfos = userPoolPartyInfo.GetGuestInfos(); 
        
                random_shuffle<SCUserPoolPartyGuestInfo>(userPoolPartyGuestInfos);
                RemoveAllGuestObjects();
                for (int i = 0; i < userPoolPartyGuestInfos.Count; i++)
                {
                    SCUserPoolPartyGuestInfo userPoolPartyGuestInfo = userPoolPartyGuestInfos[i];
                    SCPoolPartyGuestInfo poolPartyGuestInfo = SCPoolPartyConfigManager.Instance.GetGuestInfoWithEntityId(userPoolPartyGuestInfo.GetEntityId());
                    SCCharacterEntity guestEntity = (SCCharacterEntity)SCGameEntityManager.Instance.GetGameEntity((uint)userPoolPartyGuestInfo.GetEntityId());
                    if (poolPartyGuestInfo != null && guestEntity != null)
                    {
                        SCCharacterObject characterObject = SCPoolPartyGuestManager.Instance.SpawnGuest(guestEntity, CGeometry.CPointMake(245, 190), userPoolPartyGuestInfo.GetCasualOutfitIndex(), 0);
                        userPoolPartyGuestInfo.SetObjectId((int)characterObject.GetObjectID());
                        characterObject.InitializeCharacterWithExpression("walk");
                        SCUnityCharacterLoader.Instance.StartAnimation((int)characterObject.GetObjectID());
                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessagePoolPartyGuestDoParty, 0, characterObject.GetObjectID(), 0, null);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces any pool-party waiter with a new one at tile (183, 181) and sends it the walk
        /// message, only in the player's own scene. OnEnter(3) and LoadParty call it when a party
        /// is active.
        /// </summary>
        public void StartWaiterSimulation()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                // Old waiters are removed first, so calling this again keeps exactly one new
                // waiter.
                RemoveAllWaiterObjects();
                SCCharacterObject waiter = SCWaiterManager.Instance.SpawnPoolPartyWaiter(CGeometry.CPointMake(183, 181));
                SCUnityCharacterLoader.Instance.StartAnimation((int)waiter.GetObjectID());
                SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessagePoolPartyWaiterWalk, 0, waiter.GetObjectID(), 0, null);
            }
        }

        /// <summary>
        /// Switches every trash object of entity id 10174 between its two looks. Child 11501 is
        /// visible when isFull is false, and child 11502 is visible when it is true. A missing
        /// child is skipped.
        /// </summary>
        public void ShowTrash(bool isFull)
        {
            List<SCGameObject> trashObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10174);
            foreach (SCGameObject trashObject in trashObjectList) // Should be only 1
            {
                SCGameObject curObject = trashObject;
                CRenderElement renderElement = curObject.GetRenderElementRef();
                if (renderElement != null)
                {
                    CRenderElement item1 = null;
                    item1 = renderElement.ChildWithTag(11501);
                    if (item1 != null)
                    {
                        item1.SetIsVisible(!isFull);
                    }
                    item1 = renderElement.ChildWithTag(11502);
                    if (item1 != null)
                    {
                        item1.SetIsVisible(isFull);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the graphics index of child 11353 on every decorative subtype-37 object, the same
        /// set used as pin boards for recipe requests. The code uses 0 while active, 1 after the
        /// party and 2 when not planned.
        /// </summary>
        public void ShowTable(int inState)
        {
            List<SCGameObject> tableObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 37, false);
            foreach (SCGameObject tableObject in tableObjectList) // Should be only 1
            {
                SCGameObject curObject = tableObject;
                CRenderElement renderElement = curObject.GetRenderElementRef();
                if (renderElement != null)
                {
                    CRenderElement item1 = null;
                    item1 = renderElement.ChildWithTag(11353);
                    // Out-of-range states are ignored rather than applied. With 3 graphics,
                    // indices 0 to 2 take effect and 3 leaves the current graphic unchanged.
                    if (item1 != null && item1.GetGraphics().Count > inState)
                    {
                        item1.SetCurrentGraphicsIndex(inState);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the party's scene objects in a fixed order: guests, waiter, bubbles, boards and
        /// both callouts. Boards that still have unclean dishes are not removed, because of the
        /// rules in RemoveAllDirtyBoards and RemoveAllMaintenanceBoards.
        /// </summary>
        public void RemoveAllPartyObjects()
        {
            RemoveAllGuestObjects();
            RemoveAllWaiterObjects();
            RemoveAllHappinessBubbles();
            RemoveAllDirtyBoards();
            RemoveAllMaintenanceBoards();
            RemoveAllMenuCallouts();
            RemoveAllRewardCallouts();
        }
        
        /// <summary>
        /// Terminates every object of the pool-party guest entity type.
        /// </summary>
        public void RemoveAllGuestObjects()
        {
            List<SCGameObject> guestGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypePoolPartyGuest);
            foreach(SCGameObject guestGameObject in guestGameObjects)
            {
                if(guestGameObject != null)
                {
                    // Before termination, extra retains on the render element are released until
                    // its retain count is 1, so the element is not held past the termination by
                    // leftover references.
                    if (guestGameObject.GetRenderElementRef().GetRetainCount() > 1) {
                        while (guestGameObject.GetRenderElementRef().GetRetainCount() > 1) {
                            guestGameObject.GetRenderElementRef().Release();
                        }
                    }
                    SCGameObjectManager.Instance.TerminateGameObject(guestGameObject);
                }
            }
        }
        
        public void RemoveAllWaiterObjects()
        {
            // Entity id 6026 is the same id the academy check in SpawnMenuCallout uses. Every such
            // object is terminated, not only the one StartWaiterSimulation spawned.
            List<SCGameObject> waiterObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(6026);
            foreach(SCGameObject waiterObject in waiterObjects)
            {
                if(waiterObject != null)
                {
                    SCGameObjectManager.Instance.TerminateGameObject(waiterObject);
                }
            }
        }
        
        public void RemoveAllHappinessBubbles()
        {
            // Entity id 10170 is the happiness bubble that CheckAndShowGuestHappinessBubbles
            // creates. The saved bubble infos are left untouched, so the bubbles can be shown
            // again later.
            List<SCGameObject> happinessObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10170);
            foreach(SCGameObject happinessObject in happinessObjects)
            {
                SCGameObjectManager.Instance.TerminateGameObject(happinessObject);
            }
        }
        
        /// <summary>
        /// Only boards whose ContainsUncleanDishes is false are terminated. A board that still
        /// reports unclean dishes stays in place, even after OnExit(5).
        /// </summary>
        public void RemoveAllDirtyBoards()
        {
            List<SCGameObject> dirtyObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171);
            foreach (SCGameObject dirtyObject in dirtyObjects)
            {
                if (!dirtyObject.ContainsUncleanDishes())
                {
                    SCGameObjectManager.Instance.TerminateGameObject(dirtyObject);
                }
            }
        }
        
        /// <summary>
        /// The same rule applies to maintenance boards of entity id 10172: a board is kept while it
        /// reports unclean dishes.
        /// </summary>
        public void RemoveAllMaintenanceBoards()
        {
            List<SCGameObject> maintenanceObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10172);
            foreach (SCGameObject maintenanceObject in maintenanceObjects)
            {
                if (!maintenanceObject.ContainsUncleanDishes())
                {
                    SCGameObjectManager.Instance.TerminateGameObject(maintenanceObject);
                }
            }
        }
        
        /// <summary>
        /// Removes all menu callouts of entity id 10177, so the next SpawnMenuCallout can place a
        /// fresh one.
        /// </summary>
        public void RemoveAllMenuCallouts()
        {
            List<SCGameObject> calloutObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10177);
            foreach(SCGameObject calloutObject in calloutObjects)
            {
                SCGameObjectManager.Instance.TerminateGameObject(calloutObject);
            }
        }
        
        /// <summary>
        /// Removes all reward callouts of entity id 10176, which OnExit(4) calls when the reward
        /// state ends.
        /// </summary>
        public void RemoveAllRewardCallouts()
        {
            List<SCGameObject> calloutObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10176);
            foreach(SCGameObject calloutObject in calloutObjects)
            {
                SCGameObjectManager.Instance.TerminateGameObject(calloutObject);
            }
        }
        
        /// <summary>
        /// Writes the party's rewards into the user info: rating id, chef-hat reward, XP and
        /// early-bird bonus XP. Nothing is written unless a config entry matches the saved party id
        /// and the user info returns a rating. EndParty calls this before it clears the guest and
        /// request lists.
        /// </summary>
        public void CalculateRewards()
        {
            SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            SCPoolPartyInfo poolPartyInfo = SCPoolPartyConfigManager.Instance.GetPoolPartyInfoWithId(userPoolPartyInfo.GetId());
            if (poolPartyInfo != null)
            {
                int dishesServedCount = userPoolPartyInfo.GetServedSpecialRecipesCount();
                int guestHappiness = userPoolPartyInfo.GetGuestHappiness();
                SCPoolPartyRatingInfo ratingInfo = userPoolPartyInfo.GetRatingInfo();
                if (ratingInfo != null)
                {
                    userPoolPartyInfo.SetRatingId(ratingInfo.GetId());
                    // The chef-hat reward is drawn from the rating's probability set, and the
                    // reward id and amount are stored only when both lookups succeed. Otherwise
                    // the earlier chef-hat values remain.
                    SCRewardProbabilityInfo chefHatProbability = SCChefHatsConfigManager.Instance.GetChefHatsRewardProbabilityInfoWithId(ratingInfo.GetRewardChefHatsId());
                    if (chefHatProbability != null)
                    {
                        SCRewardItemInfo chefHatReward = SCUserDetailsManager.Instance.GetChefHatsRewardItemInfo(chefHatProbability);
                        if (chefHatReward != null)
                        {
                            userPoolPartyInfo.SetRewardChefHatsId(chefHatReward.GetId());
                            userPoolPartyInfo.SetRewardChefHatsAmount(chefHatReward.GetAmount());
                        }
                    }
                    
                    // XP is the base plus per-dish and per-happiness parts. With base 100, 5
                    // dishes at 20 and happiness 30 at 2, the total is 100 + 100 + 60 = 260.
                    int totalXp = ratingInfo.GetRewardXP() + (dishesServedCount * ratingInfo.GetRewardXPDishesMultiplier()) + (guestHappiness * ratingInfo.GetRewardXPGuestHappinessMultiplier());
                    userPoolPartyInfo.SetRewardXP(totalXp);
                    
                    int rewardBonusXp = 0;                    
                    // Preparation time runs from the recipe-fill start, stamped by OnEnter(2), to
                    // the party start, stamped by OnEnter(3).
                    double partyPrepDuration = userPoolPartyInfo.GetPartyStartTime() - userPoolPartyInfo.GetRecipeFillStartTime();
                    // When preparation took as long as the bonus window or longer,
                    // SetRewardBonusXP is not called here and the stored bonus stays as it was.
                    if (partyPrepDuration < userPoolPartyInfo.GetRecipeFillBonusDuration()) {
                        double timeSaved = userPoolPartyInfo.GetRecipeFillBonusDuration() - partyPrepDuration;
                        if (timeSaved > 0 && userPoolPartyInfo.GetRecipeFillBonusFactor() > 0)
                        {
                            SCEventManager.Instance.SendPoolPartyEarlyBirdEvent((int)timeSaved);
                            // The bonus is the saved time divided by the factor, rounded up. With
                            // a window of 3600, preparation of 1000 and a factor of 100, 2600 is
                            // saved and ceil(26.0) gives a bonus of 26. The early-bird event
                            // reports the saved time truncated to an int.
                            rewardBonusXp = (int)System.Math.Ceiling(timeSaved / userPoolPartyInfo.GetRecipeFillBonusFactor());
                        }
                        userPoolPartyInfo.SetRewardBonusXP(rewardBonusXp > 0 ? rewardBonusXp : 0);
                    }
                }
            }
        }
        
        /// <summary>
        /// Collects every point of traffic region 29, path by path in order. If the region is
        /// missing or has no points, it returns the single point (190, 179), so the list always has
        /// at least one entry.
        /// </summary>
        public List<CPoint> GetPopupTilePositions()
        {
            List<CPoint> results = new List<CPoint>();
            SCTrafficRegion region = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(29);
            if (region != null)
            {
                for(int i=0; i<region.mRegionPaths.Count; i++)
                {
                    for(int j=0; j<region.mRegionPaths[i].Count; j++)
                    {
                        results.Add(region.mRegionPaths[i][j]);
                    }
                }
            }
            if (results.Count == 0)
            {
                results.Add(CGeometry.CPointMake(190, 179));
            }
            return results;
        }
        
        /// <summary>
        /// Returns the first popup position, where SpawnRewardCallout places its callout.
        /// GetPopupTilePositions is evaluated twice.
        /// </summary>
        public CPoint GetPopupTilePosition()
        {
            if (GetPopupTilePositions().Count > 0)
            {
                return GetPopupTilePositions()[0];
            }
            return CGeometry.CPointZero;
        }
        
        /// <summary>
        /// Returns the second popup position when there are two or more, otherwise the first. With
        /// only the fallback point (190, 179), dirty and maintenance boards share the reward
        /// callout's tile.
        /// </summary>
        public CPoint GetMaintenancePopupTilePosition()
        {
            List<CPoint> positions = GetPopupTilePositions();
            if (positions.Count > 1)
            {
                return positions[1];
            }
            return positions[0];
        }
        
        /// <summary>
        /// Runs the entry actions of a party state: callouts, table and trash looks, boards, the
        /// waiter and start timestamps. SetPartyState calls it after the new state is stored.
        /// Unknown states do nothing.
        /// </summary>
        public void OnEnter(int inState)
        {
            SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            switch (inState)
            {
                case 0: // Not Planned
                    ShowTable(2);
                    // The table graphic is reset and all party objects are removed before the menu
                    // callout is spawned, so a party that has returned to state 0 starts from a
                    // clean scene.
                    RemoveAllPartyObjects();
                    SpawnMenuCallout();
                    break;
                case 1: // Planned
                    SpawnMenuCallout();
                    break;
                case 2: // Preparing
                    // Stamps the start of recipe filling. CalculateRewards measures preparation
                    // time from this value.
                    userPoolPartyInfo.SetRecipeFillStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                    SpawnMenuCallout();
                    break;
                case 3: // Active
                    // Stamps the party start that CalculateRewards compares against the fill start
                    // for the early-bird bonus.
                    userPoolPartyInfo.SetPartyStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                    List<SCGameObject> startButtonObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10173); // Happiness Slider
                    if (startButtonObjects.Count > 0)
                    {
                        SCGameObject startButtonObject = startButtonObjects[0];
                        // The first entity-10173 object loops its running animation until
                        // OnExit(3) sends it to its end state.
                        startButtonObject.GotoRunningState("loop", "end", true);
                    }
                    ShowTable(0);
                    // Only the waiter starts here. Guests are spawned by StartCharacterSimulation,
                    // which StartParty calls after SetPartyState.
                    StartWaiterSimulation();
                    break;
                case 4: // Finished
                    ShowTable(1);
                    ShowTrash(true);
                    SpawnRewardCallout();
                    break;
                case 5: // Dirty
                    ShowTable(1);
                    SpawnDirtyBoard();
                    ShowTrash(true);
                    break;
                case 6: // Maintenance
                    ShowTable(1);
                    // Stamps when maintenance began before the board is spawned. Update leaves
                    // state 6 once IsMaintenanceActive reports false.
                    userPoolPartyInfo.SetMaintenanceStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                    SpawnMaintenanceBoard();
                    ShowTrash(true);
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Runs the exit actions of a party state before SetPartyState stores the next one. States
        /// 0 and 1 have no exit work, so the menu callout stays until Preparing ends.
        /// </summary>
        public void OnExit(int inState)
        {
            switch (inState)
            {
                case 0: // Not Planned
                    break;
                case 1: // Planned
                    break;
                case 2: // Preparing
                    RemoveAllMenuCallouts();
                    break;
                case 3: // Active
                    List<SCGameObject> startButtonObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10173); // Happiness Slider
                    if (startButtonObjects.Count > 0)
                    {
                        SCGameObject startButtonObject = startButtonObjects[0];
                        // Stops the slider loop that OnEnter(3) or LoadParty started.
                        startButtonObject.GotoEndState();
                    }
					ShowTable (1);
                    break;
                case 4: // Finished
                    RemoveAllRewardCallouts();
                    break;
                case 5: // Dirty
                    // Leaving the Dirty state removes only the dirty boards without unclean
                    // dishes, following the rule in RemoveAllDirtyBoards.
                    RemoveAllDirtyBoards();
                    break;
                case 6: // Maintenance
                    RemoveAllMaintenanceBoards();
                    // Trash returns to its empty look only when Maintenance ends. States 4 and 5
                    // keep the full look set on entry.
                    ShowTrash(false);
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// The only place in this class that changes the party state. The order matters: OnExit
        /// sees the old state, the new state is stored, and OnEnter sees the new one. Setting the
        /// same state again still runs both exit and entry.
        /// </summary>
        public void SetPartyState(int inState)
        {
            SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            OnExit(userPoolPartyInfo.GetState());
            userPoolPartyInfo.SetState(inState);
            OnEnter(userPoolPartyInfo.GetState());
            // The user state is saved after OnEnter, so timestamps that OnEnter writes, such as
            // the party start, are in the save.
            SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);
        }

        /// <summary>
        /// Setting state 3 first makes OnEnter stamp the party start time and start the waiter. The
        /// guests are spawned afterwards, and then the completion event goes out with value 1.
        /// </summary>
        public void StartParty()
        {
            SetPartyState(3);
            StartCharacterSimulation();
            SCEventManager.Instance.SendPoolPartyCompletionEvent(1);
        }

        /// <summary>
        /// Rebuilds the scene objects for the saved state without changing the state or any
        /// timestamp, so a party already in progress resumes as it was. It runs only in the
        /// player's own scene and is the last step of Setup.
        /// </summary>
        public void LoadParty()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {

                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                switch (userPoolPartyInfo.GetState())
                {
                    case 0: // Not Planned
                        // In state 0 the menu callout appears only once terrain group 21 is
                        // unlocked. ScheduleLocalNotifications checks the same group.
                        if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(21))
                        {
                            SpawnMenuCallout();
                        }
                        break;
                    case 1: // Planned
                        SpawnMenuCallout();
                        break;
                    case 2: // Preparing
                        SpawnMenuCallout();
                        break;
                    case 3: // Active
                        // Guests are restored with SetupCharacterSimulation, so all of them party
                        // at once instead of walking in as on a fresh start.
                        SetupCharacterSimulation();
                        List<SCGameObject> startButtonObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10173); // Happiness Slider
                        if (startButtonObjects.Count > 0)
                        {
                            SCGameObject startButtonObject = startButtonObjects[0];
                            startButtonObject.GotoRunningState("loop", "end", true);
                        }
                        StartWaiterSimulation();
                        ShowTable(0);
                        break;
                    case 4: // Finished
                        ShowTrash(true);
                        SpawnRewardCallout();
                        ShowTable(1);
                        break;
                    case 5: // Dirty
                        SpawnDirtyBoard();
                        ShowTrash(true);
                        ShowTable(1);
                        break;
                    case 6: // Maintenance
                        SpawnMaintenanceBoard();
                        ShowTrash(true);
                        ShowTable(1);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Finishes an active party. Update calls it once IsActive turns false in state 3. Rewards
        /// are computed before any list is cleared, because they read served dishes and happiness
        /// from the same user info.
        /// </summary>
        public void EndParty()
        {
            SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            CalculateRewards();
            // With the party no longer active, these two calls take their hide branches: recipe
            // popups are hidden and bubble objects that match a saved bubble are terminated before
            // the infos are removed.
            CheckAndShowSpecialRecipeRequests();
            CheckAndShowGuestHappinessBubbles();
            userPoolPartyInfo.RemoveAllGuestHappinessBubbleInfos();
            userPoolPartyInfo.RemoveAllGuestInfos();
            userPoolPartyInfo.RemoveAllSpecialRecipeRequestInfos();
            // Scene objects are removed before the state change, so OnEnter(4) puts its reward
            // callout and trash look on a cleared scene.
            RemoveAllPartyObjects();
            SetPartyState(4);
            SCEventManager.Instance.SendPoolPartyCompletionEvent(2);
            // A still-open instant-purchase dialog is closed through its close button and the tag
            // is cleared, so a late purchase cannot act on the removed request list.
            if(mInstantDialogTag> 0) {
                SCUserInterfaceScene scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene() ;
                if(scene != null) {
                    InstantDialog instantDialog = SceneHandler.Instance().GetDialogScene<InstantDialog>(mInstantDialogTag) ;
                    if(instantDialog != null)
                        instantDialog.CloseButtonTapped();
                }
                mInstantDialogTag = 0;
            }
            
        }
                        
        /// <summary>
        /// Picks up to GetOptionCount recipe ids from inRecipeIds for one recipe category. It keeps
        /// recipes unlocked at the player's level, favors those within GetLevelOffset levels of it,
        /// and returns them in random order. The list passed in is cleared and refilled, so callers
        /// pass a copy.
        /// </summary>
        public List<int> GenerateRecipes(SCPoolPartyRecipeCategoryInfo inRecipeCategoryInfo, List<int> inRecipeIds)
        {
            List<int>result = new List<int>();
            if (inRecipeCategoryInfo != null)
            {
                int playerLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                Dictionary<int, List<int>> filteredLevelRecipes = new Dictionary<int, List<int>>();
                List<int> recipeIds = inRecipeIds;
                for (int i = 0; i < recipeIds.Count; i++)
                {
                    SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity((uint)recipeIds[i]);
                    if (recipe != null)
                    {
                        int recipeUnlockLevel = recipe.GetUnlockLevel();
                        // A garden-restaurant recipe is skipped until the garden restaurant is
                        // built. After that, its unlock level rises by the built level, so unlock
                        // 12 with built level 3 becomes 15.
                        if (recipe.IsGardenRestaurantRecipe()) {
                            if (SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() > 0) {
                                recipeUnlockLevel += SCGameStateManager.Instance.GetGardenRestaurantContructedLevel();
                            } else {
                                continue;
                            }
                        }
                        // Recipes are grouped by their effective unlock level so that whole levels
                        // can be accepted or rejected below.
                        AddToIntIntArrayMap(filteredLevelRecipes, recipeUnlockLevel, recipeIds[i]);
                    }
                }
                recipeIds.Clear();
                // With player level 20 and offset 5, the lower limit is 15, and levels 15 to 20
                // are always taken.
                int lowerLevelLimit = (playerLevel - inRecipeCategoryInfo.GetLevelOffset());
                // Levels go in the dictionary's enumeration order, which the code does not sort.
                // Levels above the player are skipped. A lower level is added while fewer than
                // GetSampleCount ids are collected, and once that count is reached the loop stops,
                // leaving any level not yet visited out.
                foreach (KeyValuePair<int, List<int>> entry in filteredLevelRecipes)
                {
                    if (playerLevel >= entry.Key)
                    {
                        if (lowerLevelLimit <= entry.Key)
                        {
                            recipeIds.AddRange(entry.Value);
                        }
                        else if (recipeIds.Count < inRecipeCategoryInfo.GetSampleCount())
                        {
                            recipeIds.AddRange(entry.Value);
                        }
                        else if (recipeIds.Count >= inRecipeCategoryInfo.GetSampleCount())
                        {
                            break;
                        }
                    }
                }
                random_shuffle<int>(recipeIds);
                bool considerExcessiveItems = SCGameVariablesConfigManager.Instance().ShouldConsiderExcessiveItemsForOrders();
                int infiniteLoopAvoidanceCount = 0;
                // Draws random ids until the option count is met or the pool is empty. Each pick
                // is removed, so no id is returned twice.
                while (result.Count < inRecipeCategoryInfo.GetOptionCount() && recipeIds.Count > 0)
                {
                    int randomIdIdx = Random.Range(0, recipeIds.Count);
                    if (considerExcessiveItems)
                    {
                        int recipeId = recipeIds[randomIdIdx];
                        bool shouldPick = SCOrderManager.Instance.HasExcessItemsInStore(recipeId);
                        infiniteLoopAvoidanceCount++;
                        // When excess items count, a draw is kept if the store has excess of that
                        // recipe, or once the miss counter passes the pool size. With 3 ids and no
                        // excess, three draws are rejected and the fourth is taken, then the
                        // counter resets.
                        if (shouldPick || infiniteLoopAvoidanceCount > recipeIds.Count)
                        {
                            result.Add(recipeIds[randomIdIdx]);
                            recipeIds.RemoveAt(randomIdIdx);
                            infiniteLoopAvoidanceCount = 0;
                        }
                    }
                    else
                    {
                        result.Add(recipeIds[randomIdIdx]);
                        recipeIds.RemoveAt(randomIdIdx);
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Adds one category's general recipes to the user's party and returns true when at least
        /// one id was chosen. Each recipe's need count is the category cook time divided by the
        /// recipe's build time, capped by the general maximum and never below 1.
        /// </summary>
        public bool GenerateRecipes(SCPoolPartyInfo inPoolPartyInfo, SCRecipeSubTypes inType)
        {
            bool result = false;
            if (inPoolPartyInfo != null)
            {
                SCPoolPartyRecipeCategoryInfo appetizerInfo = inPoolPartyInfo.GetRecipeCategoryInfoWithType((int)inType);
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                if (appetizerInfo != null)
                {
                    int recipeCookTime = appetizerInfo.GetCookTime();
                    List<int> recipeIds = new List<int>();
                    // A copy of the config ids is passed on, since GenerateRecipes clears and
                    // refills the list it gets.
                    recipeIds.AddRange(appetizerInfo.GetRecipeIds());
                    List<int> recipes = GenerateRecipes(appetizerInfo, recipeIds);
                    for (int i = 0; i < recipes.Count; i++)
                    {
                        // The result turns true for any chosen id, even one whose entity lookup
                        // below fails and which is therefore never added.
                        result = true;  // Mark 'true' if atleast one recipe is present
                        SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity((uint)recipes[i]);
                        if (recipeEntity != null)
                        {
                            SCUserPoolPartyRecipeInfo userPoolPartyRecipeInfo = new SCUserPoolPartyRecipeInfo();
                            userPoolPartyRecipeInfo.SetId(recipes[i]);
                            int recipeBuildTime = recipeEntity.GetTotalBuildTime();
                            // With cook time 600 and build time 120, integer division gives 5,
                            // which is then capped at the configured maximum. A build time of 0
                            // gives 1, and a cook time below the build time gives 0, which is
                            // stored as 1.
                            int needCount = recipeBuildTime > 0 ? ((recipeCookTime / recipeBuildTime) ) : 1;
                            needCount = needCount > SCGameVariablesConfigManager.Instance().GetMaxPoolPartyGeneralRecipeNeedCount() ? SCGameVariablesConfigManager.Instance().GetMaxPoolPartyGeneralRecipeNeedCount() : needCount;
                            userPoolPartyRecipeInfo.SetNeedCount(needCount > 0 ? needCount : 1);
                            userPoolPartyInfo.AddRecipeInfo(userPoolPartyRecipeInfo);
                            userPoolPartyRecipeInfo.Release();
                        }
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Adds the special recipes to the user's party and returns true when at least one id was
        /// chosen. It excludes recipes already picked as general ones and computes need counts like
        /// the general path, but with the special maximum.
        /// </summary>
        public bool GenerateSpecialRecipes(SCPoolPartyInfo inPoolPartyInfo)
        {
            bool result = false;
            if (inPoolPartyInfo != null)
            {
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                SCPoolPartyRecipeCategoryInfo specialRecipesInfo = inPoolPartyInfo.GetSpecialRecipeCategoryInfo();
                // The category info is used without a null check. CheckAndGenerateParty confirms
                // it is non-null before it calls this method.
                int recipeCookTime = specialRecipesInfo.GetCookTime();
                List<int> recipeIds = new List<int>();
                recipeIds.AddRange(specialRecipesInfo.GetRecipeIds());
                List<SCUserPoolPartyRecipeInfo> generalRecipeInfos = userPoolPartyInfo.GetRecipeInfos();
                // Removing the general recipe ids keeps the special list disjoint from them, so
                // this method must run after the four general GenerateRecipes calls.
                foreach (SCUserPoolPartyRecipeInfo generalRecipeInfo in generalRecipeInfos)
                {
                    recipeIds.RemoveAll(x => x == generalRecipeInfo.GetId());
                }
                List<int> recipes = GenerateRecipes(specialRecipesInfo, recipeIds);
                for (int i = 0; i < recipes.Count; i++)
                {
                    result = true;  // Mark 'true' if atleast one recipe is present
                    SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity((uint)recipes[i]);
                    if (recipeEntity != null)
                    {
                        SCUserPoolPartyRecipeInfo userPoolPartyRecipeInfo = new SCUserPoolPartyRecipeInfo();
                        userPoolPartyRecipeInfo.SetId(recipes[i]);
                        int recipeBuildTime = recipeEntity.GetTotalBuildTime();
                        int needCount = recipeBuildTime > 0 ? ((recipeCookTime / recipeBuildTime) ) : 1;
                        needCount = needCount > SCGameVariablesConfigManager.Instance().GetMaxPoolPartySpecialRecipeNeedCount() ? SCGameVariablesConfigManager.Instance().GetMaxPoolPartySpecialRecipeNeedCount() : needCount;
                        userPoolPartyRecipeInfo.SetNeedCount(needCount > 0 ? needCount : 1);
                        userPoolPartyInfo.AddSpecialRecipeInfo(userPoolPartyRecipeInfo);
                        userPoolPartyRecipeInfo.Release();
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Adds a random number of guests for each configured guest type and returns true when the
        /// user's guest list is non-empty afterwards. Guests already in the list count toward that
        /// result and toward outfit choice.
        /// </summary>
        public bool GenerateGuests() 
        {
            SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            List<SCPoolPartyGuestInfo> poolPartyGuests = SCPoolPartyConfigManager.Instance.GetGuestInfos();
            for (int i = 0; i < poolPartyGuests.Count; i++)
            {
                SCPoolPartyGuestInfo poolPartyGuestInfo = poolPartyGuests[i];
                // Guest types with a maximum of 0 or below, or with no outfit pairs, are skipped.
                if (poolPartyGuestInfo.GetMaxCount() > 0 && poolPartyGuestInfo.GetOutfitsPairs().Count > 0)
                {
                    // Random.Range with ints excludes its upper bound, so the count lies from min
                    // to max inclusive. With min 2 and max 4, Range(0, 3) gives 0 to 2, and so 2
                    // to 4 guests.
                    int randomGuestCount = poolPartyGuestInfo.GetMinCount() + Random.Range(0, poolPartyGuestInfo.GetMaxCount() - poolPartyGuestInfo.GetMinCount() + 1);
                    while (randomGuestCount-- > 0)
                    {
                        SCUserPoolPartyGuestInfo userPoolPartyGuestInfo = new SCUserPoolPartyGuestInfo();
                        userPoolPartyGuestInfo.SetEntityId(poolPartyGuestInfo.GetEntityId());
                        userPoolPartyGuestInfo.SetObjectId(0);
                        List<int> availableOutfitPairIndexSet = new List<int>();
                        // Outfit pairs already worn by a guest of the same entity are left out.
                        // Each new guest is added before the next one is generated, so two guests
                        // of one type get different pairs while free pairs remain.
                        for (int j = 0; j < poolPartyGuestInfo.GetOutfitsPairs().Count; j++)
                        {
                            bool alreadyPresent = false;
                            for (int k = 0; k < userPoolPartyInfo.GetGuestInfos().Count; k++)
                            {
                                SCUserPoolPartyGuestInfo consideringGuest = userPoolPartyInfo.GetGuestInfos()[k];
                                if (consideringGuest.GetEntityId() == poolPartyGuestInfo.GetEntityId() &&
                                    consideringGuest.GetOutfitPairIndex() == j)
                                {
                                    alreadyPresent = true;
                                    break;
                                }
                            }
                            if (!alreadyPresent)
                            {
                                availableOutfitPairIndexSet.Add(j);
                            }
                        }
                        int randomOutfitPairIndex = 0;
                        if (availableOutfitPairIndexSet.Count > 0)
                        {
                            randomOutfitPairIndex = availableOutfitPairIndexSet[Random.Range(0, availableOutfitPairIndexSet.Count)];
                        }
                        else
                        {
                            // Once every pair of this guest type is taken, any pair may repeat.
                            randomOutfitPairIndex = Random.Range(0, poolPartyGuestInfo.GetOutfitsPairs().Count);
                        }
                        userPoolPartyGuestInfo.SetOutfitPairIndex(randomOutfitPairIndex);

                        userPoolPartyInfo.AddGuestInfo(userPoolPartyGuestInfo);
                    }
                }
            }
            
            return userPoolPartyInfo.GetGuestInfos().Count > 0;    // Considered a success if atleast one guest is present
        }
        
        /// <summary>
        /// Plans a new party when the saved state is 0 and the config has a party. It resets and
        /// refills the user info, then moves to state 1 only when every setting is positive and
        /// every recipe category and the guest list are non-empty. Otherwise the state stays 0, so
        /// the next call tries again from Reset.
        /// </summary>
        public void CheckAndGenerateParty()
        {
            /* Quick return in case there are no pool parties available in the game definition */
            if (SCPoolPartyConfigManager.Instance.GetPoolPartyInfos().Count <= 0)
            {
                return;
            }

            SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            if (userPoolPartyInfo.GetState() == 0)  // "Not Planned" state
            {
                SCPoolPartyInfo poolPartyInfo = SCPoolPartyConfigManager.Instance.GetPoolPartyInfo();
                if (poolPartyInfo != null)
                {
                    int level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    SCPoolPartyRecipeCategoryInfo specialRecipesInfo = poolPartyInfo.GetSpecialRecipeCategoryInfo();
                    SCPoolPartyGuestHappinessInfo guestHappinessInfo = poolPartyInfo.GetGuestHappinessInfo();
                    SCPoolPartyMaintenanceInfo maintenanceInfo = poolPartyInfo.GetMaintenanceInfo();
                    // All three sub-infos are needed, since their values feed the settings below.
                    // Without them nothing is reset or generated.
                    if (specialRecipesInfo != null && guestHappinessInfo != null && maintenanceInfo != null)
                    {
                        /* Reinitialize user pool party info */
                        userPoolPartyInfo.Reset();
                        
                        /* Set the basic info */
                        userPoolPartyInfo.SetId(poolPartyInfo.GetId());
                        userPoolPartyInfo.SetLevel(level);
                        userPoolPartyInfo.SetDuration(poolPartyInfo.GetDuration());
                        userPoolPartyInfo.SetMaxSpecialRecipeRequestCount(specialRecipesInfo.GetRequestCount());
                        userPoolPartyInfo.SetGuestHappinessPerBubble(guestHappinessInfo.GetHappiness());
                        userPoolPartyInfo.SetMaxGuestHappinessBubbleCount(guestHappinessInfo.GetMaxHappinessBubbleCount());
                        userPoolPartyInfo.SetRecipeFillBonusDuration(poolPartyInfo.GetRecipeFillBonusDuration());
                        userPoolPartyInfo.SetRecipeFillBonusFactor(poolPartyInfo.GetRecipeFillBonusFactor());
                        userPoolPartyInfo.SetMaintenanceDuration(maintenanceInfo.GetDuration());
                        userPoolPartyInfo.SetMaintenanceCoins(maintenanceInfo.GetRequiredCoins());
                        
                        /* Generate all the data required for the party - General/Special recipes, Guests */
                        bool appetizersPresent = GenerateRecipes(poolPartyInfo, SCRecipeSubTypes.eSCRecipeTypeAppetizer);
                        bool beveragesPresent = GenerateRecipes(poolPartyInfo, SCRecipeSubTypes.eSCRecipeTypeBeverages);
                        bool dessertsPresent = GenerateRecipes(poolPartyInfo, SCRecipeSubTypes.eSCRecipeTypeDesserts);
                        bool mainCoursesPresent = GenerateRecipes(poolPartyInfo, SCRecipeSubTypes.eSCRecipeTypeMainCourse);
                        bool specialRecipesPresent = GenerateSpecialRecipes(poolPartyInfo);
                        bool guestsPresent = GenerateGuests();
                        
                        // The party id may be 0, but every other setting must be positive. The
                        // maximum counts become divisors for the request and bubble intervals, so
                        // a zero there would break that spacing.
                        if (userPoolPartyInfo.GetId() >= 0 &&
                            userPoolPartyInfo.GetLevel() > 0 &&
                            userPoolPartyInfo.GetDuration() > 0 &&
                            userPoolPartyInfo.GetGuestHappinessPerBubble() > 0 &&
                            userPoolPartyInfo.GetMaxGuestHappinessBubbleCount() > 0 &&
                            userPoolPartyInfo.GetMaxSpecialRecipeRequestCount() > 0 &&
                            userPoolPartyInfo.GetRecipeFillBonusDuration() > 0 &&
                            userPoolPartyInfo.GetRecipeFillBonusFactor() > 0 &&
                            userPoolPartyInfo.GetMaintenanceDuration() > 0 &&
                            userPoolPartyInfo.GetMaintenanceCoins() > 0 &&
                            appetizersPresent &&
                            beveragesPresent &&
                            dessertsPresent &&
                            mainCoursesPresent &&
                            specialRecipesPresent &&
                            guestsPresent)
                        {
                            SetPartyState(1);   // "Planned" state
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Schedules local notifications for the current party, only once terrain group 21 is
        /// unlocked. In state 3 it may schedule party end, next special request and next happiness
        /// bubble, and in state 6 maintenance end. Each notice is skipped when its localized text
        /// comes back equal to its key.
        /// </summary>
        public void ScheduleLocalNotifications()
        {
            if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(21))
            {
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                switch (userPoolPartyInfo.GetState())
                {
                    case 3: // Active
                        // The party-end notice fires after the remaining party time and is skipped
                        // when none is left.
                        double remainingTime = userPoolPartyInfo.GetRemainingPartyTime();
                        if (remainingTime > 0) {
                            string partyCompleteValue = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_PP_CMPLTD");
                            if( partyCompleteValue != "LOC_NOTI_PP_CMPLTD")
                                SCLocalNotificationManager.Instance.GenerateLocalNotification(partyCompleteValue, remainingTime, 0);
                        }
                        
                        // A next-request notice is scheduled only when no request is open and the
                        // request limit is not reached. The delay mirrors the interval test in
                        // CheckAndGenerateSpecialRecipeRequests.
                        if (!IsAnySpecialRecipeRequestOpen())
                        {
                            if (userPoolPartyInfo.GetSpecialRecipeRequestInfos().Count > 0 &&
                                userPoolPartyInfo.GetSpecialRecipeRequestCount() < userPoolPartyInfo.GetMaxSpecialRecipeRequestCount())
                            {
                                SCUserPoolPartyRecipeRequestInfo requestInfo = userPoolPartyInfo.GetSpecialRecipeRequestInfos()[0];
                                double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                                double timeElapsed = System.Math.Abs(currentTime - requestInfo.GetRequestClosedTime());
                                // With duration 3600 and 4 requests, the interval is 900. If 250
                                // have passed since the last close, the notice fires in 650, but
                                // only when that is before the party ends.
                                double intervalToGenerateRequest = userPoolPartyInfo.GetDuration() / userPoolPartyInfo.GetMaxSpecialRecipeRequestCount();
                                double intervalLeft = intervalToGenerateRequest - timeElapsed;
                                if (intervalLeft > 0 && intervalLeft < userPoolPartyInfo.GetRemainingPartyTime())
                                {
                                    string specialRecipeRequestValue = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_PP_SPL_RCP_RQ_AVLBE");
                                    if( specialRecipeRequestValue != "LOC_NOTI_PP_SPL_RCP_RQ_AVLBE")
                                        SCLocalNotificationManager.Instance.GenerateLocalNotification(specialRecipeRequestValue, intervalLeft, 0);
                                }
                            }
                        }
                        
                        // The bubble notice applies the same timing to the first bubble's
                        // collection time and the bubble limit, matching
                        // CheckAndGenerateGuestHappinessBubbles.
                        if (!IsAnyGuestHappinessBubbleActive())
                        {
                            if (userPoolPartyInfo.GetGuestHappinessBubbleInfos().Count > 0 &&
                                userPoolPartyInfo.GetGuestHappinessBubbleCount() < userPoolPartyInfo.GetMaxGuestHappinessBubbleCount())
                            {
                                SCUserPoolPartyGuestHappinessBubbleInfo bubbleInfo = userPoolPartyInfo.GetGuestHappinessBubbleInfos()[0];
                                double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                                double timeElapsed = System.Math.Abs(currentTime - bubbleInfo.GetRewardCollectedTime());
                                double intervalToGenerateRequest = userPoolPartyInfo.GetDuration() / userPoolPartyInfo.GetMaxGuestHappinessBubbleCount();
                                double intervalLeft = intervalToGenerateRequest - timeElapsed;
                                if (intervalLeft > 0 && intervalLeft < userPoolPartyInfo.GetRemainingPartyTime())
                                {
                                    string guestHappinessValue = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_PP_GST_HPY_BBL_AVLBE");
                                    if( guestHappinessValue != "LOC_NOTI_PP_GST_HPY_BBL_AVLBE")
                                        SCLocalNotificationManager.Instance.GenerateLocalNotification(guestHappinessValue, intervalLeft, 0);
                                }
                            }
                        }
                        break;
                    case 6: // Maintenance
                        // The maintenance-end notice fires after the remaining maintenance time
                        // and is skipped when none is left.
                        double maintenanceRemainingTime = userPoolPartyInfo.GetRemainingMaintenanceTime();
                        if (maintenanceRemainingTime > 0) {
                            string partyMaintenanceValue = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_PP_MNTNCE_CMPLTD");
                            if( partyMaintenanceValue != "LOC_NOTI_PP_MNTNCE_CMPLTD")
                                SCLocalNotificationManager.Instance.GenerateLocalNotification(partyMaintenanceValue, maintenanceRemainingTime, 0);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the object id of a random entity-10156 object that no guest's current state
        /// holds as its shower room. When all are held, any one is returned, and 0 when none exist.
        /// </summary>
        public int GetRandomShowerRoomId()
        {
            int showerRoomGameObjectId = 0;
            List<int> availableShowerRoomGameObjectIds = new List<int>();
            List<int> occupiedShowerRoomGameObjectIds = new List<int>();
            
            List<SCGameObject> showerRoomGameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10156);
            SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            List<SCUserPoolPartyGuestInfo> poolPartyGuestInfos = userPoolPartyInfo.GetGuestInfos();
            for (int i = 0; i < poolPartyGuestInfos.Count; i++)
            {
                SCCharacterObject characterObject =
                    (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(
                        (uint)poolPartyGuestInfos[i].GetObjectId());
                // Guests without an object or a state machine are ignored. The current state is
                // cast to the pool-party guest state, and any id above 0 counts as taken.
                if (characterObject != null && characterObject.GetStateMachine() != null)
                {
                    SCPoolPartyGuestState guestState =
                        (SCPoolPartyGuestState)characterObject.GetStateMachine().GetCurrentState();
                    if (guestState.GetShowerRoomId() > 0)
                    {
                        occupiedShowerRoomGameObjectIds.Add(guestState.GetShowerRoomId());
                    }
                }
            }
            foreach (SCGameObject showerRoomObject in showerRoomGameObjects)
            {
                if (!occupiedShowerRoomGameObjectIds.Contains((int)showerRoomObject.GetObjectID()))
                {
                    availableShowerRoomGameObjectIds.Add((int)showerRoomObject.GetObjectID());
                }
            }
            if (availableShowerRoomGameObjectIds.Count > 0)
            {
                showerRoomGameObjectId =
                availableShowerRoomGameObjectIds[Random.Range(0, availableShowerRoomGameObjectIds.Count)];
            }
            else if(showerRoomGameObjects.Count > 0)
            {
                showerRoomGameObjectId =
                    (int)
                        showerRoomGameObjects[Random.Range(0, showerRoomGameObjects.Count)]
                            .GetObjectID();
            }
            return showerRoomGameObjectId;
        }

        /// <summary>
        /// Chooses a free dance tile for the guest, first from traffic region 24 and then from
        /// region 25, returning the zero point when neither gives one. Each region has its own
        /// per-guest-type limit from GetMaxCountInRegionWithId, ids 1 and 4.
        /// </summary>
        public CPoint GetRandomTilePositionToDance(SCGameObject inObject)
        {
            CPoint result = CGeometry.CPointZero;
            if (inObject != null)
            {
                List<CPoint> availableTilePositionSetToDance = new List<CPoint>();
                int occupiedCount = 0;
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                List<SCUserPoolPartyGuestInfo> poolPartyGuestInfos = userPoolPartyInfo.GetGuestInfos();
                SCPoolPartyGuestInfo poolPartyGuestInfo = SCPoolPartyConfigManager.Instance.GetGuestInfoWithEntityId((int)inObject.GetGameEntityRef().GetEntityID());
                List<SCCharacterObject> occupiedCharacters = new List<SCCharacterObject>();
                // A guest counts as occupying a tile when its current state holds a non-zero dance
                // tile. The zero point means that no tile is held.
                for (int i = 0; i < poolPartyGuestInfos.Count; i++)
                {
                    SCCharacterObject guestObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)poolPartyGuestInfos[i].GetObjectId());
                    if (guestObject != null)
                    {
                        SCPoolPartyGuestState guestState = (SCPoolPartyGuestState)guestObject.GetStateMachine().GetCurrentState();
                        if (!CGeometry.CPointEqualToPoint(guestState.GetDanceTilePosition(), CGeometry.CPointZero))
                        {
                            occupiedCharacters.Add(guestObject);
                        }
                    }
                }
                SCTrafficRegion regionDetails = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(24);
                if (regionDetails != null)
                {
                    for (int i = 0; i < regionDetails.mRegionPaths.Count; i++)
                    {
                        for (int j = 0; j < regionDetails.mRegionPaths[i].Count; j++)
                        {
                            bool isOccupied = false;
                            // A point is free when no occupying guest stands on it. occupiedCount
                            // counts only the guests of the same entity as inObject that stand on
                            // this region's points.
                            for (int k = 0; k < occupiedCharacters.Count; k++)
                            {
                                if (CGeometry.CPointEqualToPoint(((SCPoolPartyGuestState)occupiedCharacters[k].GetStateMachine().GetCurrentState()).GetDanceTilePosition(), regionDetails.mRegionPaths[i][j]))
                                {
                                    isOccupied = true;
                                    if (occupiedCharacters[k].GetGameEntityRef().GetEntityID() == inObject.GetGameEntityRef().GetEntityID()) {
                                        occupiedCount++;
                                    }
                                    break;
                                }
                            }
                            if (!isOccupied)
                            {
                                availableTilePositionSetToDance.Add(regionDetails.mRegionPaths[i][j]);
                            }
                        }
                    }
                    // A tile is chosen only while fewer same-type guests than the limit dance
                    // here. With a limit of 2 and two such guests already on region-24 points, the
                    // search moves on to region 25.
                    if (occupiedCount < poolPartyGuestInfo.GetMaxCountInRegionWithId(1) && availableTilePositionSetToDance.Count > 0)
                    {
                        result = availableTilePositionSetToDance[Random.Range(0, availableTilePositionSetToDance.Count)];
                    }
                }
                // The second region starts a fresh count and pool, but reuses the list of
                // occupying guests built above.
                if (CGeometry.CPointEqualToPoint(result, CGeometry.CPointZero))
                {
                    occupiedCount = 0;
                    availableTilePositionSetToDance.Clear();
                    SCTrafficRegion regionDetails2 = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(25);
                    if (regionDetails2 != null)
                    {
                        for (int i = 0; i < regionDetails2.mRegionPaths.Count; i++)
                        {
                            for (int j = 0; j < regionDetails2.mRegionPaths[i].Count; j++)
                            {
                                bool isOccupied = false;
                                for (int k = 0; k < occupiedCharacters.Count; k++)
                                {
                                    if (CGeometry.CPointEqualToPoint(((SCPoolPartyGuestState)occupiedCharacters[k].GetStateMachine().GetCurrentState()).GetDanceTilePosition(), regionDetails2.mRegionPaths[i][j]))
                                    {
                                        isOccupied = true;
                                        if (occupiedCharacters[k].GetGameEntityRef().GetEntityID() == inObject.GetGameEntityRef().GetEntityID()) {
                                            occupiedCount++;
                                        }
                                        break;
                                    }
                                }
                                if (!isOccupied)
                                {
                                    availableTilePositionSetToDance.Add(regionDetails2.mRegionPaths[i][j]);
                                }
                            }
                        }
                        if (occupiedCount < poolPartyGuestInfo.GetMaxCountInRegionWithId(4) && availableTilePositionSetToDance.Count > 0)
                        {
                            result = availableTilePositionSetToDance[Random.Range(0, availableTilePositionSetToDance.Count)];
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Chooses a free float tile from traffic region 26 in the same way as the dance search,
        /// using each guest state's float tile and limit id 3. There is no second region, so the
        /// zero point comes back when none is free or the limit is reached.
        /// </summary>
        public CPoint GetRandomTilePositionToFloat(SCGameObject inObject)
        {
            CPoint result = CGeometry.CPointZero;
            if (inObject != null)
            {
                List<CPoint> availableTilePositionSetToFloat = new List<CPoint>();
                int occupiedCount = 0;
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                List<SCUserPoolPartyGuestInfo> poolPartyGuestInfos = userPoolPartyInfo.GetGuestInfos();
                SCPoolPartyGuestInfo poolPartyGuestInfo = SCPoolPartyConfigManager.Instance.GetGuestInfoWithEntityId((int)inObject.GetGameEntityRef().GetEntityID());
                List<SCCharacterObject> occupiedCharacters = new List<SCCharacterObject>();
                for (int i = 0; i < poolPartyGuestInfos.Count; i++)
                {
                    SCCharacterObject guestObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)poolPartyGuestInfos[i].GetObjectId());
                    if (guestObject != null)
                    {
                        SCPoolPartyGuestState guestState = (SCPoolPartyGuestState)guestObject.GetStateMachine().GetCurrentState();
                        if (!CGeometry.CPointEqualToPoint(guestState.GetFloatTilePosition(), CGeometry.CPointZero))
                        {
                            occupiedCharacters.Add(guestObject);
                        }
                    }
                }
                SCTrafficRegion regionDetails = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(26);
                if (regionDetails != null)
                {
                    for (int i = 0; i < regionDetails.mRegionPaths.Count; i++)
                    {
                        for (int j = 0; j < regionDetails.mRegionPaths[i].Count; j++)
                        {
                            bool isOccupied = false;
                            for (int k = 0; k < occupiedCharacters.Count; k++)
                            {
                                if (CGeometry.CPointEqualToPoint(((SCPoolPartyGuestState)occupiedCharacters[k].GetStateMachine().GetCurrentState()).GetFloatTilePosition(), regionDetails.mRegionPaths[i][j]))
                                {
                                    isOccupied = true;
                                    if (occupiedCharacters[k].GetGameEntityRef().GetEntityID() == inObject.GetGameEntityRef().GetEntityID()) {
                                        occupiedCount++;
                                    }
                                    break;
                                }
                            }
                            if (!isOccupied)
                            {
                                availableTilePositionSetToFloat.Add(regionDetails.mRegionPaths[i][j]);
                            }
                        }
                    }
                    if (occupiedCount < poolPartyGuestInfo.GetMaxCountInRegionWithId(3) && availableTilePositionSetToFloat.Count > 0)
                    {
                        result = availableTilePositionSetToFloat[Random.Range(0, availableTilePositionSetToFloat.Count)];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a random unoccupied decorative subtype-36 object id as the guest's chair. It
        /// returns 0 when inObject is null, when guests of the same type already hold as many
        /// chairs as limit id 2 allows, or when every chair is taken.
        /// </summary>
        public int GetRandomChairId(SCGameObject inObject)
        {
            int chairId = 0;
            if (inObject != null)
            {
                List<int> availableChairIdSet = new List<int>();
                List<int> occupiedChairIdSet = new List<int>();

                int occupiedChairCount = 0;
                List<SCGameObject> chairObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 36, false);
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                List<SCUserPoolPartyGuestInfo> poolPartyGuestInfos = userPoolPartyInfo.GetGuestInfos();
                SCPoolPartyGuestInfo poolPartyGuestInfo = SCPoolPartyConfigManager.Instance.GetGuestInfoWithEntityId((int)inObject.GetGameEntityRef().GetEntityID());
                for (int i = 0; i < poolPartyGuestInfos.Count; i++)
                {
                    SCCharacterObject characterObject =
                        (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(
                            (uint)poolPartyGuestInfos[i].GetObjectId());
                    if (characterObject != null && characterObject.GetStateMachine() != null)
                    {
                        SCPoolPartyGuestState guestState =
                            (SCPoolPartyGuestState)characterObject.GetStateMachine().GetCurrentState();
                        // Every held chair is marked as occupied, but only chairs held by guests
                        // of the same entity count toward that type's limit.
                        if (guestState.GetChairId() > 0)
                        {
                            occupiedChairIdSet.Add(guestState.GetChairId());
                            if (characterObject.GetGameEntityRef().GetEntityID() == inObject.GetGameEntityRef().GetEntityID())
                            {
                                occupiedChairCount++;
                            }
                        }
                    }
                }
                
                
                if (occupiedChairCount < poolPartyGuestInfo.GetMaxCountInRegionWithId(2))
                {
                    foreach (SCGameObject chairObject in chairObjects)
                    {
                        if (!occupiedChairIdSet.Contains((int)chairObject.GetObjectID()))
                        {
                            availableChairIdSet.Add((int)chairObject.GetObjectID());
                        }
                    }
                    if (availableChairIdSet.Count > 0)
                    {
                        chairId = availableChairIdSet[Random.Range(0, availableChairIdSet.Count)];
                    }
                }
            }
            return chairId;
        }
        
        /// <summary>
        /// Returns a random entity-10155 object id that no guest's state holds as its slider, or 0
        /// when all are held or none exist. Unlike chairs and tiles, there is no per-type limit.
        /// </summary>
        public int GetRandomSliderId(SCGameObject inObject)
        {
            int sliderId = 0;
            if (inObject != null)
            {
                List<int> availableSliderIdSet = new List<int>();
                List<int> occupiedSliderIdSet = new List<int>();
            
                List<SCGameObject> sliderObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10155);
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                List<SCUserPoolPartyGuestInfo> poolPartyGuestInfos = userPoolPartyInfo.GetGuestInfos();
                for (int i = 0; i < poolPartyGuestInfos.Count; i++)
                {
                    SCCharacterObject characterObject =
                        (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(
                            (uint)poolPartyGuestInfos[i].GetObjectId());
                    if (characterObject != null && characterObject.GetStateMachine() != null)
                    {
                        SCPoolPartyGuestState guestState =
                            (SCPoolPartyGuestState)characterObject.GetStateMachine().GetCurrentState();
                        if (guestState.GetSliderId() > 0)
                        {
                            occupiedSliderIdSet.Add(guestState.GetSliderId());
                        }
                    }
                }
                foreach (SCGameObject sliderObject in sliderObjects)
                {
                    if (!occupiedSliderIdSet.Contains((int)sliderObject.GetObjectID()))
                    {
                        availableSliderIdSet.Add((int)sliderObject.GetObjectID());
                    }
                }
                if (availableSliderIdSet.Count > 0)
                {
                    sliderId = availableSliderIdSet[Random.Range(0, availableSliderIdSet.Count)];
                }
            }
            return sliderId;
        }
        
        /// <summary>
        /// True when any saved special-recipe request has state 1.
        /// CheckAndGenerateSpecialRecipeRequests and ScheduleLocalNotifications wait while one is
        /// in that state.
        /// </summary>
        public bool IsAnySpecialRecipeRequestOpen() {
            bool result = false;
            SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            for (int i = 0; i < userPoolPartyInfo.GetSpecialRecipeRequestInfos().Count; i++) {
                if (userPoolPartyInfo.GetSpecialRecipeRequestInfos()[i].GetState() == 1) {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the next special-recipe request once a full interval (duration ÷ maximum request
        /// count) has passed since the last one closed. This class keeps a single request info,
        /// adding it only when the list is empty and reusing entry 0 afterwards. UpdateStateActive
        /// calls this each frame.
        /// </summary>
        public void CheckAndGenerateSpecialRecipeRequests()
        {
            if (!IsAnySpecialRecipeRequestOpen())
            {
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                if (userPoolPartyInfo.GetSpecialRecipeRequestCount() < userPoolPartyInfo.GetMaxSpecialRecipeRequestCount())
                {
                    SCUserPoolPartyRecipeRequestInfo requestInfo = null;
                    if (userPoolPartyInfo.GetSpecialRecipeRequestInfos().Count == 0)
                    {
                        // The new entry gets id 1, the list count after it is added, and a closed
                        // time of now, so the first request also waits a full interval.
                        requestInfo = new SCUserPoolPartyRecipeRequestInfo();
                        userPoolPartyInfo.AddSpecialRecipeRequestInfo(requestInfo);
                        requestInfo.SetId(userPoolPartyInfo.GetSpecialRecipeRequestInfos().Count);
                        requestInfo.SetRequestClosedTime(SCGameTimeManager.Instance().GetCurrentTime());
                        requestInfo.Release();
                    }
                    else
                    {
                        requestInfo = userPoolPartyInfo.GetSpecialRecipeRequestInfos()[0];
                    }
                    // Only states 0 and 2 can reopen. A request in state 1 is still waiting to be
                    // served.
                    if (requestInfo.GetState() == 0 || requestInfo.GetState() == 2)  // Open or Closed
                    {
                        double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                        // Abs means that a closed time later than the current time also counts as
                        // elapsed, by its distance from now.
                        double timeElapsed = System.Math.Abs(currentTime - requestInfo.GetRequestClosedTime());
                        double intervalToGenerateRequest = userPoolPartyInfo.GetDuration() / userPoolPartyInfo.GetMaxSpecialRecipeRequestCount();
                        if (timeElapsed >= intervalToGenerateRequest)
                        {
                            List<SCUserPoolPartyRecipeInfo> specialRecipeInfos = userPoolPartyInfo.GetSpecialRecipeInfos();
                            List<SCGameObject> pinBoardObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 37, false);
                            if (specialRecipeInfos.Count > 0 && pinBoardObjects.Count > 0)
                            {
                                // The table index points into the decorative subtype-37 list, so
                                // later lookups rely on that list keeping the same order. Both the
                                // board and the recipe are picked at random, and the request count
                                // goes up by one.
                                requestInfo.SetTableIndex(Random.Range(0, pinBoardObjects.Count));
                                SCGameObject pinBoardObject = pinBoardObjects[requestInfo.GetTableIndex()];
                                SCUserPoolPartyRecipeInfo recipeInfo = specialRecipeInfos[Random.Range(0, specialRecipeInfos.Count)];
                                requestInfo.SetRecipeId(recipeInfo.GetId());
                                requestInfo.SetState(1);    // Active
                                requestInfo.SetTableEntityId((int)pinBoardObject.GetGameEntityRef().GetEntityID());
                                userPoolPartyInfo.SetSpecialRecipeRequestCount(userPoolPartyInfo.GetSpecialRecipeRequestCount() + 1);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Keeps each request's pin-board popups in step with its state, only in the player's own
        /// scene. An active request on an active party shows the collapsed callout with the recipe
        /// icon. Any other case hides both popups and pauses the callout.
        /// </summary>
        public void CheckAndShowSpecialRecipeRequests()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                List<SCUserPoolPartyRecipeRequestInfo> requestInfos = userPoolPartyInfo.GetSpecialRecipeRequestInfos();
                for (int i = 0; i < requestInfos.Count; i++)
                {
                    SCUserPoolPartyRecipeRequestInfo requestInfo = requestInfos[i];
                    List<SCGameObject> pinBoardObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 37, false);
                    // A stored table index outside the current list of subtype-37 objects is
                    // skipped instead of shown.
                    if (0 <= requestInfo.GetTableIndex() && requestInfo.GetTableIndex() < pinBoardObjects.Count)
                    {
                        SCGameObject pinBoardObject = pinBoardObjects[requestInfo.GetTableIndex()];
                        List<CRenderElement> listPopOutRenderElement = pinBoardObject.GetOutputSubElements("popup_r");
                        List<CRenderElement> listPopInRenderElement = pinBoardObject.GetOutputSubElements("popup");
                        if (listPopOutRenderElement.Count > 0 && listPopInRenderElement.Count > 0)
                        {
                            CControlElement pinBoardOut = listPopOutRenderElement[0].gameObject.GetComponent<CControlElement>();
                            CControlElement pinBoardIn = listPopInRenderElement[0].gameObject.GetComponent<CControlElement>();
                            if (pinBoardOut != null && pinBoardIn != null)
                            {
                                if (requestInfo.GetState() == 1 && userPoolPartyInfo.IsActive())
                                {
                                    // The callout is set up only when both popups are hidden, so
                                    // an open callout or an expanded popup is left as it is.
                                    // Attaching the request info lets
                                    // HandleRecipeCalloutTouchEndEvent find it from the tapped
                                    // element.
                                    if(!pinBoardOut.renderElement.IsVisible() && 
                                    !pinBoardIn.renderElement.IsVisible())
                                    {
                                        pinBoardOut.AddTarget(HandleRecipeCalloutTouchEndEvent, CTouchEventType.CTouchEnd);
                                        pinBoardOut.renderElement.SetInfo(requestInfo);
                                        pinBoardOut.renderElement.SetIsVisible(true);
                                        
                                        CRenderElement recipeItem = pinBoardOut.renderElement.ChildWithTag(11553);
                                        recipeItem.RemoveAllChilds(false);
                                        SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity((uint)requestInfo.GetRecipeId());
                                        SCGameObjectManager.Instance.FillItemForElement(recipeItem, recipeEntity.GetEntityType(), (int)recipeEntity.GetEntityID(), true, true);
                                        
                                        pinBoardOut.renderElement.ResumeAnimations();
                                    }
                                }
                                else
                                {
                                    // Hiding both popups also closes an expanded popup that
                                    // HandleRecipeCalloutTouchEndEvent opened.
                                    pinBoardOut.renderElement.SetIsVisible(false);
                                    pinBoardOut.renderElement.PauseAnimations();
                                    pinBoardIn.renderElement.SetIsVisible(false);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Serves the request's special recipe from stock when enough is cooked or when inSkip is
        /// set. It then closes the request and restarts its interval. With too little stock it
        /// opens an instant-purchase dialog for the shortfall, and DoInstantFill later calls back
        /// with inSkip set to true.
        /// </summary>
        public void FillRecipesForRequest(SCUserPoolPartyRecipeRequestInfo inRequestInfo, bool inSkip)
        {
            if (inRequestInfo != null)
            {
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                SCUserPoolPartyRecipeInfo recipeInfo = userPoolPartyInfo.GetSpecialRecipeInfoWithId(inRequestInfo.GetRecipeId());
                Dictionary<uint, uint> cookedRecipesRef = SCGameStateManager.Instance.GetCookedRecipes();
                // A recipe that is missing from the cooked map counts as 0 in stock.
                int haveCount = (int)(cookedRecipesRef.ContainsKey((uint)inRequestInfo.GetRecipeId()) ? cookedRecipesRef[(uint)inRequestInfo.GetRecipeId()] : 0);
                int neededCount = (int)recipeInfo.GetNeedCount();
                if (haveCount >= neededCount || inSkip)
                {
                    // The full need count is passed to UseRecipe even when inSkip bypasses the
                    // stock check.
                    SCGameStateManager.Instance.UseRecipe((uint)inRequestInfo.GetRecipeId(),(int)recipeInfo.GetNeedCount());
                    SCGameEntity inEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inRequestInfo.GetRecipeId());
                    if(inEntity != null) {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageDeductionUI( inEntity, (int)recipeInfo.GetNeedCount() ) ;
						SCEventManager.Instance.SendPoolPartyRecipeServedEvent(inEntity.GetEntityName());
					}
					// The serve count goes up by one, and state 2 with the current time as closed
					// time starts the wait for the next request. Refreshing then hides this
					// request's popups.
					recipeInfo.SetServeCount(recipeInfo.GetServeCount() + 1);
                    inRequestInfo.SetState(2);
                    inRequestInfo.SetRequestClosedTime(SCGameTimeManager.Instance().GetCurrentTime());
                    CheckAndShowSpecialRecipeRequests();
                } 
                else {
					// The price covers only the missing part. Have 2 and need 5 would price 3
					// recipes through GetBypassCashCount.
					int instantPrice = GetBypassCashCount (inRequestInfo.GetRecipeId (), (int)recipeInfo.GetNeedCount ()); 
					List<InstantPurchaseInfo> needsList = new List<InstantPurchaseInfo>();
					InstantPurchaseInfo info ;

					info = new InstantPurchaseInfo ();
					info.mEntityId = inRequestInfo.GetRecipeId ();
					info.mHaveCount = haveCount;
					info.mNeedCount = neededCount ;
					needsList.Add(info) ; 
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInstantDialog(SCInstantType.eSCInstantCounterItem, (uint)instantPrice, 
						needsList,
						new CSelectorWithParam(DoInstantFill),
						new CSelectorWithParam(DoInstantFail), null ) ;

					// Marks the dialog as open so that EndParty can close it if the party ends
					// first.
					mInstantDialogTag = 28002;
                }
            }
        }

		/// <summary>
		/// Purchase callback of the instant dialog. It serves entry 0, the single request info this
		/// class keeps, with the stock check bypassed.
		/// </summary>
		public void DoInstantFill(object inObj)
        {
            SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            FillRecipesForRequest(userPoolPartyInfo.GetSpecialRecipeRequestInfos()[0], true);
            mInstantDialogTag = 0;
        }

		/// <summary>
		/// Cancel callback of the instant dialog, which only clears the tag so EndParty does not
		/// try to close a dialog that is gone.
		/// </summary>
		public void DoInstantFail(object inObj )
        {
			mInstantDialogTag = 0;
        }
		
		/// <summary>
		/// Prices the missing copies of a recipe in cash. The ingredients' goodies are summed and
		/// converted to cash, and time-based cash is added for cooking sub-recipes and the recipe
		/// itself. A stock at or above the need gives 0.
		/// </summary>
		public int GetBypassCashCount(int inRecipeId, int inNeededCount)
		{
			int instantPriceInCash = 0;
			int instaPriceInGoodies = 0 ;
			Dictionary<uint ,uint>recipies = SCGameStateManager.Instance.GetCookedRecipes() ;
			SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity( (uint) inRecipeId );
			int neededRecipesCount = inNeededCount ;
			if(recipies.ContainsKey( (uint)inRecipeId)){
				// With need 5 and stock 2, three copies are priced. A stock above the need makes
				// this negative, and then no price is added.
				neededRecipesCount = (int)( inNeededCount - (long) recipies[(uint)inRecipeId] ) ;
			}
			
			if(recipeEntity!=null && neededRecipesCount > 0) {
				List<SCAssociatedItemInfo> associatedItems = recipeEntity.GetAssociatedItems () ;
				
				int totalItemsRequired = 0 ;
				int totalBuildTimeCost = 0 ;
				for (int index = 0; index < associatedItems.Count; index++) {
					SCGameEntity itemEntity = SCGameEntityManager.Instance.GetGameEntity ( (uint) associatedItems [index].mItemID);
					// Each ingredient is needed its count times the missing copies. Count 2 with 3
					// missing gives 6.
					int neededpartRecipesCount = associatedItems [index].mCount * neededRecipesCount;
					// For a sub-recipe ingredient, the goodies of its own ingredients are used.
					// Sub-items worth 1×2 + 3×1 = 5 goodies with 3 copies needed add 15 goodies.
					// Plain items add their goodies times the copies, for example 4 × 6 = 24.
					if (itemEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeRecipe) {
						int subItemsRequired = 0 ;
						SCGameEntity subRecipeEntity = SCGameEntityManager.Instance.GetGameEntity((uint) associatedItems[index].mItemID);
						List<SCAssociatedItemInfo> subAssociatedItems = subRecipeEntity.GetAssociatedItems () ;
						for (int subindex = 0; subindex < subAssociatedItems.Count; subindex++) {
							SCGameEntity subItemEntity = SCGameEntityManager.Instance.GetGameEntity ((uint)subAssociatedItems [subindex].mItemID);
							subItemsRequired += (subItemEntity.GetGoodiesRequired () * subAssociatedItems [subindex].mCount);
						}
						instaPriceInGoodies += subItemsRequired * neededpartRecipesCount;
						// Cash for the sub-recipe's build time over all needed copies is assigned
						// to totalBuildTimeCost and then added to totalItemsRequired.
						totalBuildTimeCost =(int) SCGameVariablesConfigManager.Instance ().GetEquivalentCashForTime ((uint)(subRecipeEntity.GetBuildTime() * neededpartRecipesCount), SCTimeLinearType.eSCPurposeRecipeCook);
						totalItemsRequired += totalBuildTimeCost;
					} else {
						instaPriceInGoodies += (itemEntity.GetGoodiesRequired()*neededpartRecipesCount);
					}
					
				}
				
				// Cash price = cash for all goodies + cash for cooking the sub-recipes and the missing
				// recipes' build time.
				instantPriceInCash +=(int) SCGameVariablesConfigManager.Instance().GetEquivalentCashForGoodies((uint)instaPriceInGoodies) ;
				instantPriceInCash += totalItemsRequired;
				// Cash for building the missing copies of the recipe itself is added last.
				totalBuildTimeCost = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(recipeEntity.GetBuildTime ()*neededRecipesCount),SCTimeLinearType.eSCPurposeRecipeCook); ;
				instantPriceInCash +=totalBuildTimeCost;
			}
			return instantPriceInCash;
		}

        /// <summary>
        /// True when any saved bubble info has state 1. Generation and bubble notifications wait
        /// while one is in that state.
        /// </summary>
        public bool IsAnyGuestHappinessBubbleActive() {
            bool result = false;
            SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            for (int i = 0; i < userPoolPartyInfo.GetGuestHappinessBubbleInfos().Count; i++) {
                if (userPoolPartyInfo.GetGuestHappinessBubbleInfos()[i].GetState() == 1) {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Activates the next happiness bubble once a full interval (duration ÷ maximum bubble
        /// count) has passed since the last reward was collected, and gives it a tile from traffic
        /// region 27. This class keeps a single bubble info, adding it only when the list is empty
        /// and reusing entry 0 afterwards.
        /// </summary>
        public void CheckAndGenerateGuestHappinessBubbles()
        {
            if (!IsAnyGuestHappinessBubbleActive())
            {
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                if (userPoolPartyInfo.GetGuestHappinessBubbleCount() < userPoolPartyInfo.GetMaxGuestHappinessBubbleCount())
                {
                    SCUserPoolPartyGuestHappinessBubbleInfo bubbleInfo = null;
                    if (userPoolPartyInfo.GetGuestHappinessBubbleInfos().Count == 0)
                    {
                        // The new entry gets id 0 and a collection time of now, so the first
                        // bubble waits a full interval after the party starts.
                        bubbleInfo = new SCUserPoolPartyGuestHappinessBubbleInfo();
                        bubbleInfo.SetId(userPoolPartyInfo.GetGuestHappinessBubbleInfos().Count);
                        bubbleInfo.SetRewardCollectedTime(SCGameTimeManager.Instance().GetCurrentTime());
                        userPoolPartyInfo.AddGuestHappinessBubbleInfo(bubbleInfo);
                        bubbleInfo.Release();
                    }
                    else
                    {
                        bubbleInfo = userPoolPartyInfo.GetGuestHappinessBubbleInfos()[0];
                    }
                    if (bubbleInfo.GetState() == 0 || bubbleInfo.GetState() == 2)
                    {
                        double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                        double timeElapsed = System.Math.Abs(currentTime - bubbleInfo.GetRewardCollectedTime());
                        double intervalToGenerateRequest = userPoolPartyInfo.GetDuration() / userPoolPartyInfo.GetMaxGuestHappinessBubbleCount();
                        if (timeElapsed >= intervalToGenerateRequest)
                        {
                            // Clearing the tile to the zero point forces a fresh random pick,
                            // unless the zero point is itself one of region 27's points. If the
                            // region gives no point, the bubble stays inactive and the check runs
                            // again on a later frame.
                            bubbleInfo.SetTilePosition(CGeometry.CPointZero);
                            CheckAndUpdateGuestHappinessBubbleTilePosition(bubbleInfo);
                            if (!CGeometry.CPointEqualToPoint(bubbleInfo.GetTilePosition(), CGeometry.CPointZero))
                            {
                                bubbleInfo.SetState(1);  // Active
                                bubbleInfo.SetType(0); // Social
                                userPoolPartyInfo.SetGuestHappinessBubbleCount(userPoolPartyInfo.GetGuestHappinessBubbleCount() + 1);                                
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Keeps the bubble's tile when it is one of traffic region 27's points, otherwise sets a
        /// random point of that region. It leaves the tile unchanged when the region is missing or
        /// empty.
        /// </summary>
        public void CheckAndUpdateGuestHappinessBubbleTilePosition(SCUserPoolPartyGuestHappinessBubbleInfo inBubbleInfo)
        {
            List<CPoint> positions = new List<CPoint>();
            bool recalculatePosition = true;
            SCTrafficRegion tileRegion = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(27);
            if (tileRegion != null)
            {
                // Scanning stops once the current tile is found. positions is then incomplete, but
                // it is only used when nothing matched, and in that case it holds every point.
                for(int i=0; i<tileRegion.mRegionPaths.Count && recalculatePosition; i++)
                {
                    for(int j=0; j<tileRegion.mRegionPaths[i].Count; j++)
                    {
                        positions.Add(tileRegion.mRegionPaths[i][j]);
                        if (CGeometry.CPointEqualToPoint(tileRegion.mRegionPaths[i][j], inBubbleInfo.GetTilePosition()))
                        {
                            recalculatePosition = false;    // No need to recalculate if previous position is present in the path list
                            break;
                        }
                    }
                }
            }
            if (recalculatePosition)
            {
                if (positions.Count > 0)
                {
                    inBubbleInfo.SetTilePosition(positions[Random.Range(0, positions.Count)]);
                }
            }
        }
        
        /// <summary>
        /// Makes the bubble objects match the saved bubble infos, only in the player's own scene. A
        /// bubble with state 1 on an active party gets an object if none stands on its tile. Any
        /// other bubble has its object at that tile terminated.
        /// </summary>
        public void CheckAndShowGuestHappinessBubbles()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                List<SCUserPoolPartyGuestHappinessBubbleInfo> bubbleInfos = userPoolPartyInfo.GetGuestHappinessBubbleInfos();
                for (int i = 0; i < bubbleInfos.Count; i++)
                {
                    // A bubble's object is found by tile position, so two bubbles on one tile
                    // would share an object.
                    List<SCGameObject> bubbleObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10170);
                    SCGameObject bubbleObject = null;
                    for (int j = 0; j < bubbleObjects.Count; j++)
                    {
                        if (CGeometry.CPointEqualToPoint(bubbleObjects[j].GetTilePosition(), bubbleInfos[i].GetTilePosition()))
                        {
                            bubbleObject = bubbleObjects[j];
                            break;
                        }
                    }
                    if (bubbleInfos[i].GetState() == 1 && userPoolPartyInfo.IsActive())
                    {
                        if (bubbleObject == null)
                        {
                            // A bubble of type 0 or 2 may be placed beside a dancing guest. Other
                            // types just get a region-27 tile.
                            if (bubbleInfos[i].GetUserPoolPartyGuestType() == 0 || bubbleInfos[i].GetUserPoolPartyGuestType() == 2) // Social or Happy
                            {
                                bool placedNearGuest = false;
                                List<SCUserPoolPartyGuestInfo> userPoolPartyGuestInfos = userPoolPartyInfo.GetGuestInfos();
                                List<SCCharacterObject> occupiedCharacters = new List<SCCharacterObject>();
                                for (int j = 0; j < userPoolPartyGuestInfos.Count; j++)
                                {
                                    SCCharacterObject guestObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)userPoolPartyGuestInfos[j].GetObjectId());
                                    if (guestObject != null)
                                    {
                                        SCPoolPartyGuestState guestState = (SCPoolPartyGuestState)guestObject.GetStateMachine().GetCurrentState();
                                        // Only guests whose state reports guest state 5 are
                                        // candidates.
                                        if (guestState.GetGuestState() == 5) // Dance state
                                        {
                                            occupiedCharacters.Add(guestObject);
                                        }
                                    }
                                }
                                if (occupiedCharacters.Count > 0)
                                {
                                    // A type-2 bubble always goes beside a dancer. A type-0 bubble
                                    // does so when Random.Range(0, 2), which gives 0 or 1, returns
                                    // 1.
                                    if (bubbleInfos[i].GetUserPoolPartyGuestType() == 2 || Random.Range(0, 2) > 0)
                                    {
                                        SCCharacterObject guestObject = occupiedCharacters[Random.Range(0, occupiedCharacters.Count)];
                                        CPoint tilePosition = guestObject.GetTilePosition();
                                        // The bubble sits 4 tiles below the guest on both axes, so
                                        // a guest at (20, 30) gets a bubble at (16, 26). The guest
                                        // is sent the request-play message and the bubble gets
                                        // type 2.
                                        tilePosition.x -= 4;
                                        tilePosition.y -= 4;
                                        SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessagePoolPartyGuestRequestPlay, 0, guestObject.GetObjectID(), 0, null);
                                        bubbleInfos[i].SetTilePosition(tilePosition);
                                        bubbleInfos[i].SetType(2);
                                        placedNearGuest = true;
                                    }
                                }
                                // Without a dancer, or when the coin toss fails, the bubble gets a
                                // region-27 tile and type 1.
                                if (!placedNearGuest)
                                {
                                    CheckAndUpdateGuestHappinessBubbleTilePosition(bubbleInfos[i]);
                                    bubbleInfos[i].SetType(1);
                                }
                            }
                            else
                            {
                                CheckAndUpdateGuestHappinessBubbleTilePosition(bubbleInfos[i]);
                            }
                            // The new object gets the bubble info attached, which the touch and
                            // collection handlers later read back.
                            bubbleObject = SCGameObjectManager.Instance.GetNewTiledGameObject(bubbleInfos[i].GetTilePosition(), SCGameEntityTypes.eSCGameEntityTypeTerrain, 10170, 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                            SCGameObjectManager.Instance.PlaceGameObject(bubbleObject, false);
                            bubbleObject.GetRenderElementRef().SetInfo(bubbleInfos[i]);
                            bubbleObject.Release();
                            
                            CRenderElement bubbleIconElement = bubbleObject.GetRenderElementRef().ChildWithTag(11583);
                            if (bubbleIconElement != null)
                            {
                                // The icon is drawn at 0.8 scale, and CollectGuestHappiness later
                                // uses this icon's frame as the start of its collection animation.
                                bubbleIconElement.SetScaleValue(CGeometry.CPointMake(0.8f, 0.8f));
                            }

                            SCSchemaManager.Instance.LoadGuideAnimationForElement(bubbleObject.GetRenderElementRef(), "guide/happiness_bounce_anim", true);
                        }
                    }
                    else
                    {
                        // Bubbles that are collected, inactive or belong to an ended party lose
                        // their scene object.
                        if (bubbleObject != null)
                        {
                            SCGameObjectManager.Instance.TerminateGameObject(bubbleObject);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Collapses any expanded recipe popup back to its callout when the current touch point
        /// lies outside both the pin board and the popup. This is checked for every decorative
        /// subtype-37 object.
        /// </summary>
        public void HideActiveUIDialogs()
        {
            List<SCGameObject> pinBoardObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 37, false);
            foreach (SCGameObject pinBoardObject in pinBoardObjects)
            {
                SCGameObject curObject = pinBoardObject;
                CRenderElement curRenderElement = curObject.GetRenderElementRef(); 
                List<CRenderElement> listPopOutRenderElement = curObject.GetOutputSubElements("popup_r");
                List<CRenderElement> listPopInRenderElement = curObject.GetOutputSubElements("popup");
                if (listPopOutRenderElement.Count > 0  && listPopInRenderElement.Count > 0)
                {
                    if (listPopOutRenderElement[0] != null && listPopInRenderElement[0] != null)
                    {
                        CControlElement pinBoardOut = listPopOutRenderElement[0].gameObject.GetComponent<CControlElement>();
                        CControlElement pinBoardIn = listPopInRenderElement[0].gameObject.GetComponent<CControlElement>();
                        if (pinBoardIn.renderElement != null && pinBoardIn.renderElement.IsVisible() && 
                        !CGeometry.CRectContainsPoint(curRenderElement.GetTouchRect(), CEventManager.Instance().GetTouchPoint())  && 
                         !CGeometry.CRectContainsPoint(pinBoardIn.renderElement.GetTouchRect(), CEventManager.Instance().GetTouchPoint()))
                        {
                            pinBoardOut.renderElement.SetIsVisible(true);
                            pinBoardOut.renderElement.ResumeAnimations();
                            pinBoardIn.renderElement.SetIsVisible(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serves a request without bypassing the stock check. A null request does nothing.
        /// </summary>
        public void HandleSpecialRecipeRequest(SCUserPoolPartyRecipeRequestInfo inRequest)
        {
            if (inRequest != null)
            {
                FillRecipesForRequest(inRequest, false);
            }
        }
        
        /// <summary>
        /// Expands a tapped recipe callout into the full popup, only while the object manager is
        /// Idle. The request comes from the info that CheckAndShowSpecialRecipeRequests attached to
        /// the callout. Its table index is checked against the current subtype-37 list before use.
        /// </summary>
        public void HandleRecipeCalloutTouchEndEvent(object target)
        {
            if (SCGameObjectManager.Instance.GetGameObjectManagerStates() == SCGameObjectManagerStates.Idle)
            {
                if (target != null)
                {
                    CControlElement pinBoardOut = (CControlElement)target;
                    SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                    SCUserPoolPartyRecipeRequestInfo requestInfo = (SCUserPoolPartyRecipeRequestInfo)pinBoardOut.renderElement.GetInfo();
                    SCUserPoolPartyRecipeInfo recipeInfo = userPoolPartyInfo.GetSpecialRecipeInfoWithId(requestInfo.GetRecipeId());
                    List<SCGameObject> pinBoardObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 37, false);
                    if (0 <= requestInfo.GetTableIndex() && requestInfo.GetTableIndex() < pinBoardObjects.Count)
                    {
                        SCGameObject pinBoardObject = pinBoardObjects[requestInfo.GetTableIndex()];
                        List<CRenderElement> listPopOutRenderElement = pinBoardObject.GetOutputSubElements("popup_r");
                        List<CRenderElement> listPopInRenderElement = pinBoardObject.GetOutputSubElements("popup");
                        if (listPopOutRenderElement.Count > 0 && listPopInRenderElement.Count > 0)
                        {
                            CControlElement pinBoardOutElement = listPopOutRenderElement[0].gameObject.GetComponent<CControlElement>();
                            CControlElement pinBoardInElement = listPopInRenderElement[0].gameObject.GetComponent<CControlElement>();
                            if (pinBoardOutElement != null && pinBoardInElement != null)
                            {
                                CRenderElement itemFrameRenderElement = pinBoardInElement.renderElement.ChildWithTag(11513);
                                CTextImageElement haveCountLeftElement = pinBoardInElement.renderElement.ChildWithTag<CTextImageElement>(13511, true);
                                CTextImageElement haveCountRightElement = pinBoardInElement.renderElement.ChildWithTag<CTextImageElement>(13351, true);
                                CTextImageElement needCountElement = pinBoardInElement.renderElement.ChildWithTag<CTextImageElement>(13512, true);
                                CControlElement requestButtonControlElement = pinBoardInElement.renderElement.ChildWithTag<CControlElement>(12512, true);
                                
                                itemFrameRenderElement.RemoveAllChilds(false);
                                SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity((uint)requestInfo.GetRecipeId());
                                SCGameObjectManager.Instance.FillItemForElement(itemFrameRenderElement, recipeEntity.GetEntityType(), (int)recipeEntity.GetEntityID(), true, true);

                                Dictionary<uint, uint> cookedRecipesReference = SCGameStateManager.Instance.GetCookedRecipes();
                                // A recipe missing from the cooked map counts as 0 in stock, as in
                                // FillRecipesForRequest.
                                int haveCount = (int)(cookedRecipesReference.ContainsKey((uint)requestInfo.GetRecipeId()) ? cookedRecipesReference[(uint)requestInfo.GetRecipeId()] : 0);
                                int neededCount = (int)recipeInfo.GetNeedCount();
                                // The stock number uses the red style whenever it is below the
                                // need. Have 3 and need 5 shows "3" in red next to "/5".
                                SCTextConfigManager.Instance().ApplyConfigToTextElement(haveCountRightElement, haveCount >= neededCount ? "pp_rcp_rq_hve": "pp_rcp_rq_hve_red");
                                haveCountRightElement.SetText(CUtilities.CStringWithFormat("%d", haveCount));
                                haveCountLeftElement.SetText(CUtilities.CStringWithFormat("/%d", neededCount));
                                
                                SCTextConfigManager.Instance().ApplyConfigToTextElement(needCountElement, "pp_rcp_rq_btn");
                                // The request button carries the same request info, so
                                // HandleRecipeRequestTouchEndEvent can serve it.
                                requestButtonControlElement.AddTarget(HandleRecipeRequestTouchEndEvent, CTouchEventType.CTouchEnd);
                                requestButtonControlElement.renderElement.SetInfo(requestInfo);
                                
                                // The callout is hidden and paused while the popup is open.
                                // HideActiveUIDialogs or CheckAndShowSpecialRecipeRequests switch
                                // them back.
                                pinBoardOutElement.renderElement.SetIsVisible(false);
                                pinBoardOutElement.renderElement.PauseAnimations();
                                pinBoardInElement.renderElement.SetIsVisible(true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serves the request attached to the tapped popup button, only while the object manager is
        /// Idle. The stock check is not bypassed, so a shortfall opens the instant-purchase dialog.
        /// </summary>
        public void HandleRecipeRequestTouchEndEvent(object target)
        {
            if (SCGameObjectManager.Instance.GetGameObjectManagerStates() == SCGameObjectManagerStates.Idle)
            {
                CControlElement recipeRequestButtonControlElement = (CControlElement)target;
                int tag = recipeRequestButtonControlElement.renderElement.GetTag();
                SCUserPoolPartyRecipeRequestInfo userPartyRecipeRequestInfo = (SCUserPoolPartyRecipeRequestInfo)recipeRequestButtonControlElement.renderElement.GetInfo();
                if (userPartyRecipeRequestInfo != null)
                {
                    FillRecipesForRequest(userPartyRecipeRequestInfo, false);
                }
            }
        }
        
        /// <summary>
        /// A tap on a table acts like a tap on its recipe callout, but only while that callout is
        /// visible.
        /// </summary>
        public void HandleTableTouchEndEvent(SCGameObject inTable)
        {
            if (SCGameObjectManager.Instance.GetGameObjectManagerStates() == SCGameObjectManagerStates.Idle)
            {
                if (inTable != null)
                {
                    List<CRenderElement> listPopOutRenderElement = inTable.GetOutputSubElements("popup_r");
                    if (listPopOutRenderElement.Count > 0)
                    {
                        CControlElement pinBoardOut = listPopOutRenderElement[0].gameObject.GetComponent<CControlElement>();
                        if (pinBoardOut.renderElement.IsVisible())
                        {
                            HandleRecipeCalloutTouchEndEvent(pinBoardOut);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Handles a tap on a visible happiness bubble while the object manager is Idle, then hides
        /// the bubble. A bubble whose GetUserPoolPartyGuestType is 2 sends the play message to the
        /// first guest found in guest state 7. Other bubbles start the stage music animation, and
        /// CollectGuestHappiness runs when that animation ends.
        /// </summary>
        public void HandleGuestHappinessBubbleTouchEndEvent(SCGameObject inBubble)
        {
            if (SCGameObjectManager.Instance.GetGameObjectManagerStates() == SCGameObjectManagerStates.Idle)
            {
                CRenderElement bubbleRenderElement = inBubble.GetRenderElementRef();
                if (bubbleRenderElement.IsVisible())
                {
                    SCUserPoolPartyGuestHappinessBubbleInfo bubbleInfo = bubbleRenderElement.GetInfo() as SCUserPoolPartyGuestHappinessBubbleInfo;
                    if (bubbleInfo != null)
                    {
                        if (bubbleInfo.GetUserPoolPartyGuestType() == 2) // Happy
                        {
                            SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                            List<SCUserPoolPartyGuestInfo> userPoolPartyGuestInfos = userPoolPartyInfo.GetGuestInfos();
                            for (int i = 0; i < userPoolPartyGuestInfos.Count; i++)
                            {
                                SCCharacterObject guestObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)userPoolPartyGuestInfos[i].GetObjectId());
                                if (guestObject != null)
                                {
                                    SCPoolPartyGuestState guestState = (SCPoolPartyGuestState)guestObject.GetStateMachine().GetCurrentState();
                                    if (guestState != null)
                                    {
                                        if (guestState.GetGuestState() == 7) // Request
                                        {
                                            // Only the first matching guest is messaged, with the
                                            // bubble's object id as the message sender.
                                            SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessagePoolPartyGuestPlay, inBubble.GetObjectID(), guestObject.GetObjectID(), 0, null);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else            // Social
                        {
                            ShowPoolStageMusicAnimation(inBubble);
                        }
                        // The bubble is hidden but not terminated.
                        // CheckAndShowGuestHappinessBubbles removes it once collection sets the
                        // bubble info to state 2.
                        bubbleRenderElement.SetIsVisible(false);
                    }
                }
            }
        }
        
        /// <summary>
        /// A tap on a guest in guest state 7 is handled as a tap on the first happiness bubble
        /// object, however many bubbles exist.
        /// </summary>
        public void HandleGuestTouchEndEvent(SCGameObject inGuest)
        {
            if (inGuest != null)
            {
                SCPoolPartyGuestState guestState = (SCPoolPartyGuestState)((SCCharacterObject)inGuest).GetStateMachine().GetCurrentState();
                if (guestState != null)
                {
                    if (guestState.GetGuestState() == 7) // Request
                    {
                        List<SCGameObject> bubbleObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10170);
                        if (bubbleObjects.Count > 0)
                        {
                            HandleGuestHappinessBubbleTouchEndEvent(bubbleObjects[0]);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds one bubble's happiness to the party total and marks the bubble collected, which
        /// starts the next bubble interval. It then plays the collection animation from the
        /// bubble's icon and refreshes the bubbles, which removes the collected bubble's object.
        /// </summary>
        public void CollectGuestHappiness(SCGameObject inBubble)
        {
            if (inBubble != null)
            {
                CRenderElement bubbleRenderElement = inBubble.GetRenderElementRef();
                SCUserPoolPartyGuestHappinessBubbleInfo bubbleInfo = bubbleRenderElement.GetInfo() as SCUserPoolPartyGuestHappinessBubbleInfo;
                if (bubbleInfo != null)
                {
                    SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                    userPoolPartyInfo.SetGuestHappiness(userPoolPartyInfo.GetGuestHappiness() + userPoolPartyInfo.GetGuestHappinessPerBubble());
                    bubbleInfo.SetRewardCollectedTime(SCGameTimeManager.Instance().GetCurrentTime());
                    bubbleInfo.SetState(2);
                    // The animation starts from the icon's frame. With the bubble at (100, 200)
                    // and the icon at offset (10, 5) with size 40×40, it starts at (110, 205) with
                    // size 40×40, and without the icon the whole bubble frame is used.
                    CRect bubbleFrame = bubbleRenderElement.GetFrame();
                    CRenderElement bubbleIconElement = bubbleRenderElement.ChildWithTag(11583);
                    if (bubbleIconElement != null)
                    {
                        bubbleFrame.origin.x += bubbleIconElement.GetFrame().origin.x;
                        bubbleFrame.origin.y += bubbleIconElement.GetFrame().origin.y;
                        bubbleFrame.size = bubbleIconElement.GetFrame().size;
                    }
                    SCAnimationManager.Instance.ShowPoolPartyGuestHappinessCollectionAnimation(bubbleFrame);
                    CheckAndShowGuestHappinessBubbles();
                }
            }
        }
        
        /// <summary>
        /// Opens the dirty-board dialog for the single board of entity id 10171. With several
        /// boards, it visits each one: a board without unclean dishes is used itself, and any other
        /// falls back to the first board in the list.
        /// </summary>
        public void ShowPoolPartyDirtyDialog()
        {
            List<SCGameObject> dirtyBoardObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171);
            if (dirtyBoardObjects.Count == 1)
            {
                SCGameObject dirtyBoard = dirtyBoardObjects[0];
                ShowPoolPartyDirtyDialog(dirtyBoard);
            }
            else if (dirtyBoardObjects.Count > 1)
            {
                foreach (SCGameObject dirtyBoard in dirtyBoardObjects)
                {
                    SCGameObject targetDirtyBoard = dirtyBoardObjects[0];
                    if (!dirtyBoard.ContainsUncleanDishes()) {
                        targetDirtyBoard = dirtyBoard;
                    }
                    ShowPoolPartyDirtyDialog(targetDirtyBoard);
                }
            }
        }
        
        /// <summary>
        /// Shows the localized training header and description at the fixed tile (184, 179). A
        /// missing key falls back to the empty default string passed to the lookup.
        /// </summary>
        public void ShowPoolPartyWaiteressUnderTrainingDialog()
        {
            string trainingHeaderStringKey = "POOL_PRTY_TRAIN_HDR";
            string trainingDescStringKey = "POOL_PRTY_TRAIN__DESC";
            string finalTrainingHeaderString = CLocalizationManager.Instance().GetLocalizedStringForKey(trainingHeaderStringKey, string.Empty);
            string finalTrainingDescString = CLocalizationManager.Instance().GetLocalizedStringForKey(trainingDescStringKey, string.Empty);
            CPoint trainingDialogPosition;
            trainingDialogPosition.x = 184;
            trainingDialogPosition.y = 179;
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowUnlockAtDialog(finalTrainingHeaderString, finalTrainingDescString, trainingDialogPosition);
        }
        
        /// <summary>
        /// Moves the camera to the board and opens the dirty dialog, but only while the board's
        /// callout child 11561 is visible, as set by SpawnDirtyBoard.
        /// </summary>
        public void ShowPoolPartyDirtyDialog(SCGameObject dirtyBoard)
        {
            CRenderElement dirtyBoardRenderElement = dirtyBoard.GetRenderElementRef();
            CRenderElement calloutRenderElement = dirtyBoardRenderElement.ChildWithTag(11561);
            if (calloutRenderElement != null && calloutRenderElement.IsVisible())
            {
                CPoint dirtyBoardTilePosition = dirtyBoard.GetTilePosition();
                CSize dirtyBoardDimension = ((SCTiledGameEntity)dirtyBoard.GetGameEntityRef()).GetDimension();
                // The camera target is the board's tile minus its dimensions, so a board at (50,
                // 60) with size 2×3 centers on (48, 57).
                dirtyBoardTilePosition.x -= dirtyBoardDimension.width;
                dirtyBoardTilePosition.y -= dirtyBoardDimension.height;
                SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(dirtyBoardTilePosition, null, true);
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowPoolPartyDirtyDialog();
            }
        }
        
        /// <summary>
        /// Chooses maintenance boards of entity id 10172 the same way ShowPoolPartyDirtyDialog
        /// chooses dirty boards.
        /// </summary>
        public void ShowPoolPartyMaintenanceDialog()
        {
            List<SCGameObject> maintenanceBoardObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10172);
            if (maintenanceBoardObjects.Count == 1)
            {
                SCGameObject maintenanceBoard = maintenanceBoardObjects[0];
                ShowPoolPartyMaintenanceDialog(maintenanceBoard);
            }
            else if (maintenanceBoardObjects.Count > 1)
            {
                foreach (SCGameObject maintenanceBoard in maintenanceBoardObjects)
                {
                    SCGameObject targetMaintenanceBoard = maintenanceBoardObjects[0];
                    if (!maintenanceBoard.ContainsUncleanDishes()) {
                        targetMaintenanceBoard = maintenanceBoard;
                    }
                    ShowPoolPartyMaintenanceDialog(targetMaintenanceBoard);
                }
            }
        }
        
        /// <summary>
        /// Moves the camera to a maintenance board and opens its dialog when callout child 12563 is
        /// visible or a recovery animation is running on the board.
        /// </summary>
        public void ShowPoolPartyMaintenanceDialog(SCGameObject maintenanceBoard)
        {
            CRenderElement maintenanceBoardRenderElement = maintenanceBoard.GetRenderElementRef();
            CRenderElement calloutRenderElement = null;
            // The element with SC_OBJECT_ITEM_ELE_TAG holds the Unity object checked below.
            // Without it, the board's own render element is used.
            if ((calloutRenderElement = maintenanceBoardRenderElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG, false)) == null) {
                calloutRenderElement = maintenanceBoardRenderElement;
            }
			
			bool recoveryRunning = false;
			// With more than one child under the element's Unity GameObject, the Spine
			// SkeletonAnimation on the first grandchild decides: if it is active and enabled,
			// recovery counts as running.
			if(calloutRenderElement.mParGameObject != null && calloutRenderElement.mParGameObject.transform.childCount > 1) {
				GameObject recoveryAnimGO = calloutRenderElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
				Spine.Unity.SkeletonAnimation anim = recoveryAnimGO.GetComponent<Spine.Unity.SkeletonAnimation>();
				recoveryRunning = anim.isActiveAndEnabled ;
			}
			
			CRenderElement dirtyCallout = maintenanceBoardRenderElement.ChildWithTag (12563) ;
			if (( dirtyCallout!=null && dirtyCallout.IsVisible()) || recoveryRunning)
            {
                CPoint maintenanceBoardTilePosition = maintenanceBoard.GetTilePosition();
                CSize maintenanceBoardDimension = ((SCTiledGameEntity)maintenanceBoard.GetGameEntityRef()).GetDimension();
                maintenanceBoardTilePosition.x -= maintenanceBoardDimension.width;
                maintenanceBoardTilePosition.y -= maintenanceBoardDimension.height;
                SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(maintenanceBoardTilePosition, null, true);
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowPoolPartyMaintenanceDialog();
            }
        }
        
        /// <summary>
        /// Plays the stage music for a social bubble on the first entity-10173 object. The static
        /// speakers are hidden and the speaker jump and music note animations start. The bubble
        /// goes into each note element's info, and each note's end callback leads to
        /// CollectGuestHappiness.
        /// </summary>
        public void ShowPoolStageMusicAnimation(SCGameObject inBubble)
        {
            List<SCGameObject> stageObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10173);
            if (stageObjects.Count > 0)
            {
                SCGameObject stageObject = stageObjects[0];
                List<CRenderElement> spksRenderElements = stageObject.GetOutputSubElements("spks");
                List<CRenderElement> spkRenderElements = stageObject.GetOutputSubElements("spk_anms");
                List<CRenderElement> noteRenderElements = stageObject.GetOutputSubElements("m_nots");
                // The static speakers (spks) are hidden while the animated ones play.
                // PoolStageSpeakerAnimationDidEnd shows them again.
                for (int i = 0; i < spksRenderElements.Count; i++)
                {
                    if (spksRenderElements[i] != null)
                    {
                        spksRenderElements[i].SetIsVisible(false);
                    }
                }
                for (int i = 0; i < spkRenderElements.Count; i++)
                {
                    CRenderElement renderElement = spkRenderElements[i]; 
                    if (renderElement != null)
                    {
                        CRenderScene renderScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().renderScene;
                        // Each speaker element plays the jump animation once, with a count of 1,
                        // and reports back to PoolStageSpeakerAnimationDidEnd.
                        SCSchemaManager.Instance.LoadAnimationForElement(renderElement, renderScene, "terrain/pool_speaker_jump_anim", string.Empty, "assets/images/terrain", false, 1, new AniamtionSelector(PoolStageSpeakerAnimationDidEnd));
                    }
                }
                for (int i = 0; i < noteRenderElements.Count; i++)
                {
                    CRenderElement renderElement = noteRenderElements[i];
                    if (renderElement != null)
                    {
                        renderElement.SetInfo(inBubble);
                        CRenderScene renderScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene().renderScene;
                        SCSchemaManager.Instance.LoadAnimationForElement(renderElement, renderScene, "ui/music_speed_note_anim", string.Empty, "assets/images/ui_graphics/collection_scene", false, 1, new AniamtionSelector(PoolStageMusicNoteAnimationDidEnd));
                    } else {
                        // A null note element collects the happiness at once, since no animation
                        // callback would do it.
                        CollectGuestHappiness(inBubble);
                    }
                }
            }
        }
        
        /// <summary>
        /// Called when a speaker jump ends. It hides the animated speaker and makes every hidden
        /// static speaker on the first entity-10173 object visible again.
        /// </summary>
        public void PoolStageSpeakerAnimationDidEnd(UnityEngine.Object inObject)
        {
            if (inObject != null)
            {
                CRenderElement renderElement = (CRenderElement)inObject;
                renderElement.SetIsVisible(false);
                List<SCGameObject> stageObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10173);
                if (stageObjects.Count > 0)
                {
                    SCGameObject stageObject = stageObjects[0];
                    List<CRenderElement> spksRenderElements = stageObject.GetOutputSubElements("spks");
                    for (int i = 0; i < spksRenderElements.Count; i++)
                    {
                        if (!spksRenderElements[i].IsVisible())
                        {
                            spksRenderElements[i].SetIsVisible(true);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Called when a music note ends. It hides the note and, when the parent element has tag
        /// 11593, collects happiness for the bubble found in that parent's info.
        /// </summary>
        public void PoolStageMusicNoteAnimationDidEnd(object inObject)
        {
            if (inObject != null)
            {
                CRenderElement renderElement = (CRenderElement)inObject;
                renderElement.SetIsVisible(false);
                if (renderElement.GetParentElement().GetTag() == 11593) // m_nots
                {
                    SCGameObject bubble = (SCGameObject)renderElement.GetParentElement().GetInfo();
                    CollectGuestHappiness(bubble);
                }
            }
        }
        
        /// <summary>
        /// Shows the happiness animation on overlay 11388 of the first status board, bounces icon
        /// 11331 and refreshes the icon texture. The end callback hides the overlay again.
        /// </summary>
        public void ShowStatusBoardsHappinessAnimation()
        {
            List<SCGameObject> statusBoardObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10162);
            if (statusBoardObjects.Count > 0)
            {
                SCGameObject statusBoardObject = statusBoardObjects[0];
                CRenderElement statusBoardRenderElement = statusBoardObject.GetRenderElementRef();
                CRenderElement happinessAnimationElement = statusBoardRenderElement.ChildWithTag(11388);
                CRenderElement happinessIcon = statusBoardRenderElement.ChildWithTag(11331);
                happinessAnimationElement.SetIsVisible(true);
                SCAnimationManager.Instance.LoadHappinessAnimation(happinessAnimationElement, StatusBoardHappinessAnimationDidEnd);
                SCSchemaManager.Instance.LoadGuideAnimationForElement(happinessIcon, "guide/happiness_bounce_anim", false);
                UpdateStatusBoards();
            }
        }
        
        /// <summary>
        /// End callback of the status-board happiness animation. It hides the overlay, which Setup
        /// also keeps hidden.
        /// </summary>
        public void StatusBoardHappinessAnimationDidEnd(object inObject)
        {
            if (inObject != null)
            {
                CRenderElement renderElement = (CRenderElement)inObject;
                renderElement.SetIsVisible(false);
            }
        }
        
        /// <summary>
        /// Callback for the end of reward collection that moves the party from state 4 to state 5
        /// (Dirty). It then refreshes the status board, which now shows level 0.
        /// </summary>
        public void RewardCollectionDidEnd(object inObject)
        {
            SetPartyState(5);
            UpdateStatusBoards();
        }
        
        /// <summary>
        /// Sets the first status board's happiness icon from the party's happiness level. The level
        /// counts only while the party is active or in state 4 and is 0 otherwise. Levels 0 to 3
        /// each map to one texture.
        /// </summary>
        public void UpdateStatusBoards()
        {
            List<SCGameObject> statusBoardObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10162);
            if (statusBoardObjects.Count > 0)
            {
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                SCGameObject statusBoardObject = statusBoardObjects[0];
                CRenderElement statusBoardRenderElement = statusBoardObject.GetRenderElementRef();
                CRenderElement happinessIcon = statusBoardRenderElement.ChildWithTag(11331);
                int happinessLevel = 0;
                if(userPoolPartyInfo.IsActive() || userPoolPartyInfo.GetState() == 4) {
                    happinessLevel = userPoolPartyInfo.GetGuestHappinessLevel();
                }
                // A level outside 0 to 3, or a missing icon, leaves the current graphic as it is.
                if (happinessIcon != null && 0 <= happinessLevel && happinessLevel <= 3)
                {
                    List<string> textures = new List<string>();
                    if (happinessLevel == 0)
                    {
                        textures.Add("assets/images/ui_graphics/pool_party_scene/party_happiness_icon_001_d.png");
                    }
                    else if (happinessLevel == 1)
                    {
                        textures.Add("assets/images/ui_graphics/pool_party_scene/party_happiness_icon_001.png");
                    }
                    else if (happinessLevel == 2)
                    {
                        textures.Add("assets/images/ui_graphics/pool_party_scene/party_happiness_icon_002.png");
                    }
                    else if (happinessLevel == 3)
                    {
                        textures.Add("assets/images/ui_graphics/pool_party_scene/party_happiness_icon_003.png");
                    }
                    if (textures.Count > 0)
                    {
                        // The graphics are replaced only when the first texture changes, so
                        // calling this every time does not reload an icon that is already right.
                        if (happinessIcon.GetGraphics().Count == 0 || happinessIcon.GetGraphics()[0] != textures[0])
                        {
                            happinessIcon.SetGraphics(textures);
                        }
                    }
                }
             }
        }
        
        /// <summary>
        /// Per-frame work of an active party. Generation runs before display, so a request or
        /// bubble opened this frame is shown in the same frame.
        /// </summary>
        public void UpdateStateActive(float inDelta)
        {
            CheckAndGenerateSpecialRecipeRequests();
            CheckAndShowSpecialRecipeRequests();
            CheckAndGenerateGuestHappinessBubbles();
            CheckAndShowGuestHappinessBubbles();
        }

        /// <summary>
        /// Per-frame driver, only in the player's own scene. In state 3 it runs the active-party
        /// work until IsActive turns false and then calls EndParty, which moves to state 4. In
        /// state 6 it returns to state 0 once maintenance is no longer active.
        /// </summary>
        public void Update(float inDelta)
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
                if (userPoolPartyInfo != null)
                {
                    switch (userPoolPartyInfo.GetState())
                    {
                        case 3: // Active
                            if (userPoolPartyInfo.IsActive())
                            {
                                UpdateStateActive(inDelta);
                            }
                            else
                            {
                                EndParty();
                            }
                            break;
                        case 6: // Maintenance
                            if (!userPoolPartyInfo.IsMaintenanceActive())
                            {
                                SetPartyState(0);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Shuffles the list in place. Each position swaps with a random position at or after it,
        /// and Random.Range excludes its upper bound, so the pick lies in index to Count − 1. For
        /// [A, B, C], picks of 2, 1, 2 give [C, B, A]. An empty list is left unchanged.
        /// </summary>
        public void random_shuffle<T>(List<T> elementList)
        {
            for(int index = 0; index < elementList.Count; index++) {
                T currElement = elementList[index] ;
                int randomIndex = Random.Range(index, elementList.Count) ;
                elementList[index] = elementList[randomIndex] ;
                elementList[randomIndex] = currElement ;
            }
        }


        /// <summary>
        /// Adds value to the list under key, creating the list when the key is missing or maps to
        /// null. GenerateRecipes uses it to group recipe ids by unlock level.
        /// </summary>
        private void AddToIntIntArrayMap(Dictionary<int,List<int>> dictionary, int key, int value)
        {
            if (dictionary.ContainsKey(key))
            {
                if (dictionary[key] == null)
                {
                    dictionary[key] = new List<int>();
                }
            }
            else
            {
                dictionary.Add(key, new List<int>());
            }
            dictionary[key].Add(value); 
        }

        /// <summary>
        /// Maps each recipe id to how many more copies the party still needs, as need count minus
        /// fill count. General recipes count only when IsSelected returns 1, while every special
        /// recipe counts. Recipes already filled are left out.
        /// </summary>
        public Dictionary<uint, int> GetPoolPartyRecipeList()
        {
            Dictionary<uint, int> recipeList = new Dictionary<uint, int>();

            SCUserPoolPartyInfo userPoolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
            if (userPoolPartyInfo != null)
            {
                List<SCUserPoolPartyRecipeInfo> generalRecipes = userPoolPartyInfo.GetRecipeInfos();
                List<SCUserPoolPartyRecipeInfo> specialRecipes = userPoolPartyInfo.GetSpecialRecipeInfos();

                for (int i = 0; i < generalRecipes.Count; i++)
                {
                    SCUserPoolPartyRecipeInfo generalRecipeInfo = generalRecipes[i];
                    if (generalRecipeInfo != null && generalRecipeInfo.IsSelected() == 1)
                    {
                        int neededCount = generalRecipeInfo.GetNeedCount() - generalRecipeInfo.GetFillCount();
                        if (neededCount > 0)
                        {
                            if (!recipeList.ContainsKey((uint)generalRecipeInfo.GetId()))
                            {
                                recipeList.Add((uint)generalRecipeInfo.GetId(), 0);
                            }
                            // An id found in both lists has its shortfalls added together. General
                            // id 7 short by 3 and special id 7 short by 4 give 7.
                            recipeList[(uint)generalRecipeInfo.GetId()] += neededCount;
                        }
                    }
                }

                for (int i = 0; i < specialRecipes.Count; i++)
                {
                    SCUserPoolPartyRecipeInfo specialRecipeInfo = specialRecipes[i];
                    if (specialRecipeInfo != null)
                    {
                        int neededCount = specialRecipeInfo.GetNeedCount() - specialRecipeInfo.GetFillCount();
                        if (neededCount > 0)
                        {
                            if (!recipeList.ContainsKey((uint)specialRecipeInfo.GetId()))
                            {
                                recipeList.Add((uint)specialRecipeInfo.GetId(), 0);
                            }
                            recipeList[(uint)specialRecipeInfo.GetId()] += neededCount;
                        }
                    }
                }
            }

            return recipeList;
        }
    }
}
