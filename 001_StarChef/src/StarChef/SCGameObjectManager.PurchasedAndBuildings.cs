/*
 * Decides which placed objects count as purchased and offers lookups, filters and visual updates
 * for objects the manager already holds: placement tinting, restricted-floor highlighting, the
 * singer stage, soil-plot crops, special decoratives, the restaurant board and the academy and
 * workshop callouts. Most methods find objects through the manager's type, subtype or entity-id
 * queries and act on the first match. Floor highlighting needs GetAllWallDecorativeAreaTiles to
 * fill mWallDecorativeAreaTileObjectIds before ColorFloorWithRegionId can affect anything. The
 * restaurant board methods share mUpgradingObject, and the placement and special-decorative
 * handlers read mCurrentObject, so that field must be set before they run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Neuron;

namespace StarChef{
    public partial class SCGameObjectManager{
        
        #region Purchased Object Handling
        /// <summary>
        /// Adds the object's id to mPurchasedObjects when its entity type and subtype match the
        /// cases below. Appliances, actors, stores, storage and special objects always match;
        /// decorative and farm items match only for the listed subtypes; terrain matches only for
        /// subtype 7. Nothing checks whether the id is already in the list, so calling this twice
        /// for one object stores its id twice.
        /// </summary>
        public void CheckAndAddToPurchasedObjects(SCGameObject inGameObject){
            SCGameEntity entityref = inGameObject.GetGameEntityRef();
            SCGameEntityTypes typ = entityref.GetEntityType();
            uint subtype = entityref.GetEntitySubType();
            bool result = false;
            if(typ == SCGameEntityTypes.eSCGameEntityTypeAppliance){
                result = true;
            }else if(typ == SCGameEntityTypes.eSCGameEntityTypeDecorative){
                if(subtype == 1 || // Curb Border
                   subtype == 8 || // VIP Mats
                   subtype == 9 || // Yellow Line
                   subtype == 10 || // Loading Zone
                   subtype == 11 || // Moving Lane
                   subtype == 24 || // Rerstricted Area
                   subtype == 12 ||  // Tables
                   subtype == 22 || // Sink of Middle Kitchen
                   subtype == 18 ||// Entrance Wall Section
                   subtype == 19 ||  // Exit Wall Section
                   subtype == 20 ||  // Right Wall Section
                   subtype == 23 || // Interior Wall Section
                   subtype == 21 ||  // Middle Wall Section
                   subtype == 29 ||
                   subtype == 30 ||
                   subtype == 31 ||
                   subtype == 33 ||
				   subtype == 32 ||
				   subtype == 34
				   ){
                    result = true;
                }                
            }else if(typ == SCGameEntityTypes.eSCGameEntityTypeFarmItems){
                if(subtype == 1 || // Soil
                   subtype == 4 || // Silo Sprouts
                   subtype == 5 // Farm Animals
                    ){
                    result = true;
                }
            }else if(typ == SCGameEntityTypes.eSCGameEntityTypeActor){
                result = true;
            }else if(typ == SCGameEntityTypes.eSCGameEntityTypeStore){
                result = true;
            }else if(typ == SCGameEntityTypes.eSCGameEntityTypeStorage){
                result = true;
            }else if(typ == SCGameEntityTypes.eSCGameEntityTypeSpecial){
                result = true;
            }else if(typ == SCGameEntityTypes.eSCGameEntityTypeTerrain && subtype == 7){
                result = true;
            }
            
            
            
            // Unmatched types leave result false, so the object is silently skipped.
            if(result){
                mPurchasedObjects.Add(inGameObject.GetObjectID());
            }
        }

        /// <summary>
        /// Returns the manager's own list rather than a copy, so a caller that changes it changes
        /// mPurchasedObjects.
        /// </summary>
        public List<uint> GetListOfPurchasedObjectsOnScreen(){
            return mPurchasedObjects;
        }

        /// <summary>
        /// Counts placed objects of exactly this entity. The query narrows the search to the same
        /// type and subtype, and the id comparison then drops other entities that share that
        /// subtype. Example: three objects of the subtype, two with this entity's id, gives 2.
        /// </summary>
        public int GetObjectCountOfEntity(SCGameEntity inEntity){
            int result = 0;
            List<SCGameObject>  lstGameObjects= GetGameObjectsOfEntitySubType(inEntity.GetEntityType(), inEntity.GetEntitySubType());
            for(int i=0;i<lstGameObjects.Count; i++){
                SCGameEntity aGameEntity = lstGameObjects[i].GetGameEntityRef();
                if(aGameEntity.GetEntityID() == inEntity.GetEntityID()){
                    result ++;
                }
            }
            return result;
        }

        /// <summary>
        /// Shows or hides, with alpha, only the special objects of subtypes 1, 2, 4 and 5; the
        /// other special subtypes are left as they are.
        /// </summary>
        public void EnableAllNonRearrangableObjects(bool inState){
            List<SCGameObject>  lstGameObjects= GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypeSpecial);
            for(int i=0;i<lstGameObjects.Count; i++){
                SCGameEntity aGameEntity = lstGameObjects[i].GetGameEntityRef();
                uint subType = aGameEntity.GetEntitySubType();
                if(subType == 1 || subType == 2 || subType == 4 || subType == 5){
                    lstGameObjects[i].EnabledObjectWithAlpha(inState, true);
                }
            }
        }
        #endregion
        
        #region Placement control handling

        /// <summary>
        /// Requires mCurrentObject to be set. Finds the base element tagged SC_OBJECT_BASE_ELE_TAG,
        /// marks it as the object base, builds its rectangle children if it has none, shows the
        /// redesign control and tints every child green or red according to whether the object fits
        /// where it currently stands. Without a tagged base element nothing happens.
        /// </summary>
        private void UpdateRedesignControlAndBaseElement(){
            CRenderElement redesigncontrol = mCurrentObject.GetRenderElementRef().ChildWithTag(SC_OBJECT_BASE_ELE_TAG);
            if(redesigncontrol != null){
                redesigncontrol.SetIsObjectBaseElement(true);
                List<CRenderElement> subEles = redesigncontrol.GetSubElements();
                if(subEles.Count == 0){
                    PrepareBaseRectElement(mCurrentObject);
                }
                ShowRedesignControlForObject(mCurrentObject);
                // Both branches skip null children so one missing cell does not stop the rest from
                // being tinted.
                if(mCurrentObject.CanItemBePlacedAtCurrentPosition()){
                    for(int i=0;i<subEles.Count; i++){
                        if(subEles[i] != null){
                            subEles[i].SetColor(SCDefaults.SC_GREEN_LT_COLOR);
                        }
                    }
                }else{
                    for(int i=0;i<subEles.Count; i++){
                        if(subEles[i] != null){
                            subEles[i].SetColor(SCDefaults.SC_RED_LT_COLOR);
                        }
                    }
                }

            }
        }
        #endregion
        
        #region Filters

        /// <summary>
        /// Returns true when the object is NOT purchased, meaning true marks an item for removal,
        /// not an item to keep.
        /// </summary>
        public bool SCGameObjectManagerFilterNonPurchased(SCGameObject inGameObject){
            bool result = false;
            // Check for purchased.
            if(!inGameObject.IsPurchased()){
                result = true;
            }
            return result;
        }

        
        public void RemoveNonPurchasedItems(ref List<SCGameObject> inList){
            // Walks from the end so each RemoveAt shifts only elements that were already checked.
            // A forward loop would skip the item after every removed one.
            for(int i = inList.Count - 1;i >= 0; i--){
                if(SCGameObjectManagerFilterNonPurchased(inList[i])){
                    inList.RemoveAt(i);
                }
            }
        }
                                
        #endregion
        
        #region Cannot Place error animation

        public void ShowCannotPlaceAnimationOnObjectWithId(uint inObjectId){
            SCGameObject gameobj = GetGameObjectFromId(inObjectId);
            if(gameobj != null){
                gameobj.ApplyAlertShakeGuideAnimation();
            }
        }

        #endregion
        #region Walls and floors

        /// <summary>
        /// Tints or restores the floor tiles of one group id, using only the ids gathered by
        /// GetAllWallDecorativeAreaTiles; if that list is empty, nothing changes. With inState true
        /// the matching tiles turn red, and RemoveAllColoredFloorTiles on the tilemap is scheduled
        /// to run one second later. With inState false each matching tile gets the night look
        /// through SwitchMode when night mode is possible, and white otherwise.
        /// </summary>
        public void ColorFloorWithRegionId(int inRegion, bool inState){
            // Color tiles according to region Id.
            if(inState){
                mTilemapScene.renderElement.PerformSelectorAfterDelay(mTilemapScene.RemoveAllColoredFloorTiles, 1f);
            }
            foreach(uint id in mWallDecorativeAreaTileObjectIds){
                // Ids whose object is gone, or is not a floor object, give null here and are
                // skipped.
                SCFloorObject floor = GetGameObjectFromId(id) as SCFloorObject;
                if(floor != null){
                    if(floor.GetObjectGroupID() == inRegion){
                        CRenderElement floorEle = floor.GetRenderElementRef();
                        if(inState){
                            floorEle.SetColor(SCDefaults.SC_RED_LT_COLOR);
                        }else{
                            if(CanSwitchToNightMode()){
                                SwitchMode(floor);
                            }else{
                                floorEle.SetColor(SCDefaults.SC_WHITE_COLOR);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Collects decorative objects of subtypes 3, 5, 14, 15, 25 and 26 into one list. It then
        /// appends to mWallDecorativeAreaTileObjectIds the ids of the floor objects whose
        /// ShouldShowRestrictedArea accepts their own group id. The id list is not cleared first,
        /// so each extra call appends the same ids again.
        /// </summary>
        public void GetAllWallDecorativeAreaTiles(){
            List<SCGameObject> dObjects = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3);
            List<SCGameObject> entObjects = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 5);
            // Inserting at dObjects.Count appends, keeping the subtype order 3, 5, 14, 15, 25, 26.
            dObjects.InsertRange(dObjects.Count,entObjects);
            entObjects.Clear();
            
            entObjects = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 14);
            dObjects.InsertRange(dObjects.Count,entObjects);
            entObjects.Clear();
            
            entObjects = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 15);
            dObjects.InsertRange(dObjects.Count,entObjects);
            entObjects.Clear();

            entObjects = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 25);
            dObjects.InsertRange(dObjects.Count,entObjects);
            entObjects.Clear();
            
            entObjects = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, 26);
            dObjects.InsertRange(dObjects.Count,entObjects);
            entObjects.Clear();
            
            foreach(SCGameObject objitem in dObjects){
                SCFloorObject floor = objitem as SCFloorObject;
                if(floor != null){
                    if(floor.ShouldShowRestrictedArea(floor.GetObjectGroupID())){
                        mWallDecorativeAreaTileObjectIds.Add(floor.GetObjectID());
                    }
                }
            }
        }

        /// <summary>
        /// Restores groups 16 and 17 to their normal or night colour by calling
        /// ColorFloorWithRegionId with inState false. Tiles of other groups are not touched.
        /// </summary>
        public void RemoveColoredFloor(){
            ColorFloorWithRegionId(16, false);
            ColorFloorWithRegionId(17, false);
        }
        #endregion

        #region singer stage
        
        /// <summary>
        /// Works on the first special object of subtype 4. The cast to SCSpecialObject throws if
        /// that object is of another class.
        /// </summary>
        public void AddSomeXpToSingerStage(){
            List<SCGameObject> stageObjs = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeSpecial, 4);
            SCSpecialObject stage = stageObjs.Count > 0 ? (SCSpecialObject)stageObjs[0] : null;
            if(stage != null){
                SCUtilityItem yourStage = (SCUtilityItem)stage.GetGameEntityRef();
                if(yourStage.GetEntitySubType() == 4){
                    double currenttime = SCGameTimeManager.Instance().GetCurrentTime();
                    double collectedTime = stage.GetCollectionStartTime();
                    // Pushes the collection start back so that at least 10000 time units count as
                    // elapsed. Example: current time 50000 and start 45000 give 5000 elapsed, so
                    // the start becomes 40000. When 10000 or more have already passed, the start
                    // is left alone.
                    if((currenttime - collectedTime) < 10000.0){
                        stage.SetCollectionStartTime(currenttime - 10000.0);
                    }
                    // Now check for the value.
                    int collectedvalue = stage.GetCollectedValueCount();
                    // Only an empty count is raised to 10; an existing positive count is kept as
                    // it is.
                    if(collectedvalue == 0){
                        // If xp is n't there add some value.
                        stage.SetCollectedValueCount(10);
                    }
                }
            }
        }
        #endregion
        
        #region Height map

        /// <summary>
        /// Acts only on farm items of subtype 1. Each sub-object id is resolved and its render
        /// element brought to the front, and ids that no longer resolve are skipped.
        /// </summary>
        public void BringCropToFrontIfSoilPlot(SCGameObject inGameObject){
            SCGameEntity gameEntity = inGameObject.GetGameEntityRef();
            if(gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems && gameEntity.GetEntitySubType() == 1){
                List<uint> subObjects = inGameObject.GetSubObjects();// This returns sub objects of soil plot.
                foreach(uint id in subObjects){
                    SCGameObject sobj = GetGameObjectFromId(id);
                    if(sobj != null){
                        CRenderElement subEle = sobj.GetRenderElementRef();
                        subEle.BringToFront();
                    }
                }
            }
        }
        #endregion
        
        #region Special options
        
        /// <summary>
        /// Uses mCurrentObject and acts only when it is a special decorative. State 3 collects the
        /// currency, 2 opens the status scene and 1 opens the renew dialog. Any other state does
        /// nothing.
        /// </summary>
        private void HandleSpecialDecorativeTapped(){
            SCSpecialDecorativeObject specialDec = mCurrentObject as SCSpecialDecorativeObject;
            if(specialDec != null){
                int state = specialDec.GetSpecialDecorativeGenerationState();
                if(state == 3){
                    // Collect generated currency.
                    specialDec.CollectGeneratedCurrency();
                }else if(state == 2){
                    // Generating show timer alert.
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowSpecialDecorativeStatusScene(((uint)specialDec.GetObjectID()));
                }else if(state == 1){
                    // Need to renew.
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowSpecialDecorativeRenewDialog(((uint)specialDec.GetObjectID()));
                }
            }
        }
        /// <summary>
        /// Reads the slots of the first object with entity id 11003 and returns each
        /// next-ingredient id that has a positive id and a positive count, once each, in slot
        /// order. Example: slots (5,2), (5,1), (7,0), (0,3) give [5]. If no such object exists the
        /// list is empty. The cast throws if the object is not an SCSpecialObject.
        /// </summary>
        public List<int> GetWineCounterRequiredItems(){
            List<int> result = new List<int>();
            List<SCGameObject> oven = GetGameObjectsOfEntityId(11003);
            if(oven.Count > 0){
                SCSpecialObject mixer = (SCSpecialObject)oven[0];
                if(mixer != null){
                    List<SCSlotProcessInfo> infos = mixer.GetSlotProcessInfos();
                    for(int i=0;i<infos.Count; i++){
                        SCSlotProcessInfo info = infos[i];
                        if(info.mSelectedNextIngreID > 0 && info.mSelectedCountToProcess > 0 && !result.Contains((int)info.mSelectedNextIngreID)){
                            result.Add((int)info.mSelectedNextIngreID);
                        }
                    }
                }
            }
            return result;
        }
        
        # region Restaurant Board
        
        /// <summary>
        /// Follows the order of the entity manager's board id list and takes the first board id
        /// that has a placed object. If none has one, mUpgradingObject keeps its earlier value
        /// instead of being cleared.
        /// </summary>
        public void SetUpgradingRestaurantBoard(){
            List<SCGameEntityId> restauBoardIdList = SCGameEntityManager.Instance.GetRestaurantBoardIdList();
            SCGameObject gameObj = null;
            foreach(SCGameEntityId boardId in restauBoardIdList){
                List<SCGameObject> boardObjects = GetGameObjectsOfEntityId((uint)boardId);
                if(boardObjects.Count > 0){
                    gameObj = boardObjects[0];
                    break;
                }
            }
            if(gameObj != null){
                mUpgradingObject = gameObj;
            }
        }
        
        /// <summary>
        /// Stores and then unregisters the held board before dropping the reference. The board name
        /// is hidden even when no board was held.
        /// </summary>
        public void RemoveUpgradingRestaurantBoard(){
            if(mUpgradingObject != null){
                StoreGameObject(mUpgradingObject);
                UnregisterGameObject(mUpgradingObject);
                mUpgradingObject = null;
            }
            ShowRestaurentNameInBoard(false);
        }
        
        
        /// <summary>
        /// Drops the reference only; unlike RemoveUpgradingRestaurantBoard it neither stores nor
        /// unregisters the object.
        /// </summary>
        public void ResetUpgradingRestaurantBoard(){
            mUpgradingObject = null;
        }
        #endregion
        #region Academy miniupdates
        
        /// <summary>
        /// Shows the callout on the first object with entity id 10187, creating it only once. The
        /// tag set on creation lets later calls find the panel with ChildWithTag and skip straight
        /// to updating it. When the academy manager has no slot, the panel is hidden and detached,
        /// so the next call builds a new one.
        /// </summary>
        public void CheckAndShowAcademyProfilePic(){
            List<SCGameObject> academyEntities = Instance.GetGameObjectsOfEntityId(10187);
            if(academyEntities.Count > 0){
                SCGameObject academygoj = academyEntities[0];
                if(academygoj != null){
                    CRenderElement academyRootEle = academygoj.GetRenderElementRef();
                    // Look for profile pic.
                    CRenderElement titlePanelObj = academyRootEle.ChildWithTag(SC_ACADEMY_TRAINING_INDICATOR_TAG);
                    if(titlePanelObj == null){
                        // Add title panel similiar to production title panel.
                        titlePanelObj = SCUnityAnimationController.Instance().GetClonedRenderElement();
                        SCSchemaManager.Instance.LoadSceneSchemaForElement(titlePanelObj, mTilemapScene.renderScene,
                                                                           "terrain/academy_profile_callout");
                        titlePanelObj.SetTag(SC_ACADEMY_TRAINING_INDICATOR_TAG);
                        titlePanelObj.SetIsVisible(false);
                        titlePanelObj.SetColor(SCDefaults.SC_CLEAR_COLOR);
                        titlePanelObj.ClearGraphics();
                        // The panel sits one step above the item element; with no item element it
                        // falls back to 100, giving 101.
                        float minz = 100.0f;
                        CRenderElement itemele = academyRootEle.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
                        if(itemele != null){
                            minz = itemele.GetZorder();
                        }
                        titlePanelObj.SetZOrder(minz + 1.0f);
                        // Set Scale.
                        titlePanelObj.SetScaleValue(new CPoint((titlePanelObj.GetScaleValue().x * 0.75f), (titlePanelObj.GetScaleValue().y * 0.75f)));
                        // Set Frame.
                        CRect placeFrame = titlePanelObj.GetFrame();
                        // Horizontal offset is a quarter-and-a-bit of the spare width. Example:
                        // root width 300 and panel width 120 give (300-120)/4.5 = 40. The vertical
                        // offset is fixed at 430.
                        placeFrame.origin.x = ((academyRootEle.GetFrame().size.width - placeFrame.size.width)/4.5f);
                        placeFrame.origin.y = 430.0f;
                        titlePanelObj.SetFrame(placeFrame, false);
                        // Add production panel to upgradable object root render element.
                        academyRootEle.AddChild(titlePanelObj, false);
                        titlePanelObj.Release();
                        SCSchemaManager.Instance.LoadGuideAnimationForElement(titlePanelObj, "guide/attribute_tutorial_bounce", true);
                    }
                    // Always true at this point, since the panel was either found or just created.
                    if(titlePanelObj != null){
                        if(!titlePanelObj.IsVisible()){
                            titlePanelObj.SetIsVisible(true);
                        }
                        SCAcademySlotInfo upgradingSlot = SCAcademyManager.Instance().GetSlotInfoWithMinimumDuration();
                        if(upgradingSlot != null){
                            CRenderElement academyProfilePic = titlePanelObj.ChildWithTag(SC_ACADEMY_PROFILE_PIC_TAG, false);
                            if(academyProfilePic != null){
                                string actorimagePath = SCGameEntityManager.Instance.GetAcademyActorNameInfo((uint)upgradingSlot.GetUpgradingEntityId());
                                // The path is built from the actor name returned for the slot's
                                // entity. Example: a name "x" gives
                                // assets/images/character/academy/x_pp.png.
                                string actorFullPath = "assets/images/character/academy/" + actorimagePath + "_pp.png";
                                academyProfilePic.SetGraphics(SCUtilities.GetStringArray(actorFullPath, null));
                            }
                        }else{
                            titlePanelObj.SetIsVisible(false);
                            titlePanelObj.RemoveFromParent();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Hides and detaches the academy callout if it exists; CheckAndShowAcademyProfilePic will
        /// then create a new one on its next call.
        /// </summary>
        public void RemoveAcademyProfilePic(){
            List<SCGameObject> academyEntities = Instance.GetGameObjectsOfEntityId(10187);
            if(academyEntities.Count > 0){
                SCGameObject academygoj = academyEntities[0];
                if(academygoj != null){
                    CRenderElement academyRootEle = academygoj.GetRenderElementRef();
                    CRenderElement titlePanelObj = academyRootEle.ChildWithTag(SC_ACADEMY_TRAINING_INDICATOR_TAG);
                    if(titlePanelObj != null){
                        titlePanelObj.SetIsVisible(false);
                        titlePanelObj.RemoveFromParent();
                    }
                }
            }
        }
        #endregion
        #region Workshop miniupdates
        
        /// <summary>
        /// Same flow as the academy callout, on the first object with entity id 10190, with its own
        /// tag, schema and placement. Picture content depends on the entity being upgraded:
        /// appliances of subtype 1 are drawn as an item, and anything else gets an image from the
        /// workshop manager.
        /// </summary>
        public void CheckAndShowWorkshopProfilePic(){
            List<SCGameObject> workshopEntities = Instance.GetGameObjectsOfEntityId(10190);
            if(workshopEntities.Count > 0){
                SCGameObject workshopgoj = workshopEntities[0];
                if(workshopgoj != null){
                    CRenderElement workshopRootEle = workshopgoj.GetRenderElementRef();
                    // Look for profile pic.
                    CRenderElement titlePanelObj = workshopRootEle.ChildWithTag(SC_WORKSHOP_TRAINING_INDICATOR_TAG);
                    if(titlePanelObj == null){
                        // Add title panel similiar to production title panel.
                        titlePanelObj = SCUnityAnimationController.Instance().GetClonedRenderElement();
                        SCSchemaManager.Instance.LoadSceneSchemaForElement(titlePanelObj, mTilemapScene.renderScene,
                                                                           "terrain/workshop_profile_callout");
                        titlePanelObj.SetTag(SC_WORKSHOP_TRAINING_INDICATOR_TAG);
                        titlePanelObj.SetIsVisible(false);
                        titlePanelObj.SetColor(SCDefaults.SC_CLEAR_COLOR);
                        titlePanelObj.ClearGraphics();
                        float minz = 100.0f;
                        CRenderElement itemele = workshopRootEle.ChildWithTag(SC_OBJECT_ITEM_ELE_TAG);
                        if(itemele != null){
                            minz = itemele.GetZorder();
                        }
                        titlePanelObj.SetZOrder(minz + 1.0f);
                        // Set Scale.
                        titlePanelObj.SetScaleValue(new CPoint((titlePanelObj.GetScaleValue().x * 0.75f), (titlePanelObj.GetScaleValue().y * 0.75f)));
                        // Set Frame.
                        CRect placeFrame = titlePanelObj.GetFrame();
                        // Centred horizontally. Example: root width 300 and panel width 120 give
                        // (300-120)/2 = 90. The panel sits 80 above the root origin.
                        placeFrame.origin.x = ((workshopRootEle.GetFrame().size.width - placeFrame.size.width)/2.0f);
                        placeFrame.origin.y = -80.0f;
                        titlePanelObj.SetFrame(placeFrame, false);
                        // Add production panel to upgradable object root render element.
                        workshopRootEle.AddChild(titlePanelObj, false);
                        titlePanelObj.Release();
                        SCSchemaManager.Instance.LoadGuideAnimationForElement(titlePanelObj, "guide/attribute_tutorial_bounce", true);
                    }
                    if(titlePanelObj != null){
                        if(!titlePanelObj.IsVisible()){
                            titlePanelObj.SetIsVisible(true);
                        }
                        SCWorkshopSlotInfo upgradingSlot = SCWorkshopManager.Instance().GetSlotInfoWithMinimumDuration();
                        if(upgradingSlot != null){
                            // The picture child is looked up with the academy picture tag, so the
                            // workshop callout schema must tag its picture the same way.
                            CRenderElement workshopProfilePic = titlePanelObj.ChildWithTag(SC_ACADEMY_PROFILE_PIC_TAG, false);
                            if(workshopProfilePic != null){
                                // Remove all childs.
                                uint entityId = (uint)upgradingSlot.GetUpgradingEntityId();
                                SCGameEntity gameentity = SCGameEntityManager.Instance.GetGameEntity(entityId);
                                // Clears children first so that an item filled for an earlier
                                // appliance does not stay under a new picture.
                                workshopProfilePic.RemoveAllChilds(false);
                                if(gameentity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance && gameentity.GetEntitySubType() == 1){
                                    workshopProfilePic.ClearGraphics();
                                    workshopProfilePic.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                    // Upgrading entity is appliance.
                                    FillItemForElement(workshopProfilePic, gameentity.GetEntityType(), (int)entityId, true, true);
                                    CRenderElement.UpdateElement(workshopProfilePic);
                                }else{
                                    workshopProfilePic.ClearGraphics();
                                    string actorimagePath = SCWorkshopManager.Instance().GetWorkshopEntityImagePathForID(entityId);
                                    workshopProfilePic.SetGraphics(SCUtilities.GetStringArray(actorimagePath, null));
                                    workshopProfilePic.SetColor(SCDefaults.SC_WHITE_COLOR);
                                    CRenderElement.UpdateElement(workshopProfilePic);
                                }
                            }
                        }else{
                            titlePanelObj.SetIsVisible(false);
                            titlePanelObj.RemoveFromParent();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Hides and detaches the workshop callout if it exists, so the next show call builds it
        /// again.
        /// </summary>
        public void RemoveWorkshopProfilePic(){
            List<SCGameObject> workshopEntities = Instance.GetGameObjectsOfEntityId(10190);
            if(workshopEntities.Count > 0){
                SCGameObject workshopgoj = workshopEntities[0];
                if(workshopgoj != null){
                    CRenderElement workshopRootEle = workshopgoj.GetRenderElementRef();
                    CRenderElement titlePanelObj = workshopRootEle.ChildWithTag(SC_WORKSHOP_TRAINING_INDICATOR_TAG);
                    if(titlePanelObj != null){
                        titlePanelObj.SetIsVisible(false);
                        titlePanelObj.RemoveFromParent();
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
