/*
 * Manages the kitchen's special scene objects. It spawns line cooks and a second gardener from
 * stove count and tile unlocks, and unlocks special items by star rating. It shows the name board,
 * chef store, like trophy and fortune hut by level and tutorial state, and pushes storage
 * capacities into the game state. It also works out storage upgrades, toggles the chef store
 * callout, drops chairs that no table owns, and builds recipe images. Most methods find objects
 * through this manager's type, subtype or id lookups and use only the first match. Child render
 * elements are then located through tag lists in the entity's output places. State shared across
 * calls is mostly object state (the chef store moves from Zero to One) and stored user values such
 * as the like level. The two DidEnd methods write a fixed rotation onto text that the Show methods
 * had reset to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Neuron;

namespace StarChef
{
    public partial class SCGameObjectManager
    {
        // Entity - Object Mapping
        public void CheckAndSpownLinecooks()
        {
            // Gathers every cooking-station appliance and counts the male and female line cooks
            // already present. A cook is only requested when none of its subtype exists, so
            // repeated calls do not ask for a second cook of the same kind.
            List<SCGameObject> appliances = Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceCookingStation);
            int maleLineCooksCount                                              = Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeActor, (uint)SCActorSubTypes.eSCActorTypeMaleLineCook).Count;
            int femaleLineCooksCount                                            = Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeActor, (uint)SCActorSubTypes.eSCActorTypeFemaleLineCook).Count;

            // A stove counts as available when its object state compares at or above
            // eSCGameObjectStateTwo. This relies on the ordering of the state enum, so stoves in
            // lower states are ignored.
            int availableStoveCount = 0;
            for (int iter = 0; iter < appliances.Count; iter++)
            {
                if (appliances[iter].GetObjectState() >= SCGameObjectStates.eSCGameObjectStateTwo)
                {
                     availableStoveCount++;
                }
            }
                
            // Whether a line cook spawns depends on the number of available stoves, whether that
            // line cook is already there and whether that character is in academy training.
            if (availableStoveCount >= 1 && maleLineCooksCount == 0 && !SCAcademyManager.Instance().IsTraningCharacterWithEntityId(6010))
            {
                SCLineCookManager.Instance.SpawnNewLineCook(SCActorSubTypes.eSCActorTypeMaleLineCook);
            }
            
            // The female cook needs strictly more than one available stove, while the male cook
            // needs one or more. With one ready stove only the male can spawn; with two both can,
            // each subject to its own academy check (6010 for the male branch, 6009 for the female
            // branch).
            if (availableStoveCount > 1 && femaleLineCooksCount == 0 && !SCAcademyManager.Instance().IsTraningCharacterWithEntityId(6009))
            {
                SCLineCookManager.Instance.SpawnNewLineCook(SCActorSubTypes.eSCActorTypeFemaleLineCook);
            }
        }
        
        /// <summary>
        /// Spawns another gardener only when the tile at SC_GARDENER_2_DEFAULT_POS is unlocked and
        /// exactly one gardener exists. With zero gardeners, or two or more, nothing happens, so
        /// the method adds at most one and does nothing once the count moves past one.
        /// </summary>
        public void CheckAndSpownGardener()
        {
            if (SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(SCDefaults.SC_GARDENER_2_DEFAULT_POS) == true)
            {
                int gardenersCount      = SCGardenerManager.Instance.GetGardenersCount();
                if (gardenersCount == 1)
                {
                    SCGardenerManager.Instance.SpawnNewGardener(1);
                }
            }
        }

        /// <summary>
        /// Walks every special-type object and unlocks it once the player's star rating reaches the
        /// unlock rating configured for its entity id.
        /// </summary>
        public void CheckAndUnlockSpecialObjects()
        {
            List<SCGameObject> objects   = GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypeSpecial);
            for (int iter = 0; iter < objects.Count; iter++)
            {
                // Each object of this entity type is cast to SCSpecialObject and its entity to
                // SCUtilityItem. An object of another class under this type would raise
                // InvalidCastException and stop the loop.
                SCSpecialObject specialObject    = (SCSpecialObject)(objects[iter]);
                SCUtilityItem specialItem       = (SCUtilityItem)(specialObject.GetGameEntityRef());
                
                int unlockStarRating            = SCStarRatingConfigManager.Instance().GetUnlockStarRatingForItem(specialItem.GetEntityID());
                int currentStarRating           = (int)SCUserDetailsManager.Instance.GetStarRating();
                bool shouldUnlock = true;
                // Entity 11002 is held back while the player is on level 10 and tutorial step 111
                // is not yet completed. On any other level, or once that step is done, it follows
                // the normal star-rating rule.
                if (specialItem.GetEntityID() == 11002)
                {
                    if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() == 10)
                        if (!SCTutorialManager.Instance().IsTutorialStepCompleted(111))
                            shouldUnlock = false;
                }
                // Example: an unlock rating of 3 with a current rating of 3 unlocks the object,
                // while a current rating of 2 does not. This method only ever calls UnlockObject
                // and never locks anything back.
                if (shouldUnlock && currentStarRating >= unlockStarRating)
                {
                    specialObject.UnlockObject();
                }
            }
        }

        public void ApplyZodersForObjects()
        {
            // Small walls, pillars and soil farm items are appended into one list so a single loop
            // recomputes z-order from each object's current position.
            List<SCGameObject> wallCounters          = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (uint)SCDecorativeSubTypes.eSCDecorativeTypeSmallWall);
            List<SCGameObject> wallSupports          = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (uint)SCDecorativeSubTypes.eSCDecorativeTypePillar);
            wallCounters.AddRange(wallSupports);

            List<SCGameObject> farmItems             = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeFarmItems, (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil);
            wallCounters.AddRange(farmItems);

            for (int iter = 0; iter < wallCounters.Count; iter++)
            {
                SetZOrderToCurrentPositionOfObject(wallCounters[iter]);
            }
        }
        
        // Level Unlocking
        public void ShowRestaurentNameInBoard(bool withAnimation = false)
        {
            // The board is searched by entity id 10086, then 10184, then 10185. Only the first
            // object of the first id with any match is used. UpdateNameBoardGameObjectDidEnd
            // repeats the same chain, so the two must be changed together.
            List<SCGameObject> restaurentNameInfo    = GetGameObjectsOfEntityId(10086);
            if (restaurentNameInfo.Count == 0)
            {
                restaurentNameInfo = GetGameObjectsOfEntityId(10184);
            }
            if (restaurentNameInfo.Count == 0)
            {
                restaurentNameInfo = GetGameObjectsOfEntityId(10185);
            }
            if (restaurentNameInfo.Count > 0)
            {
                SCGameObject nameInfo    = restaurentNameInfo[0];
                
                int currentLevel        = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                // The board shows when the tutorial handler allows it or when the level is above
                // 5. Example: on level 6 it shows whatever the tutorial says; on level 5 it
                // depends on the tutorial alone.
                if (SCTutorialManager.Instance().GetTutorialHandler().CanShowNameBoard() == true || currentLevel > 5)
                {
                    nameInfo.GetRenderElementRef().SetIsVisible(true);

                    SCUtilityItem currItem                      = (SCUtilityItem)nameInfo.GetGameEntityRef();
                    Dictionary< string, List<int> > placeDict   = currItem.GetOutputPlaces();
                    // The "name_text" output place lists the tags of the text children inside the
                    // board. Each found child is configured with a key built from its loop
                    // position, then given the restaurant name and rendered as a texture image.
                    if (placeDict.ContainsKey("name_text") == true)
                    {
                        CRenderElement bgEle        = nameInfo.GetRenderElementRef();
                        List<int> nameTextplaceTags = placeDict["name_text"].ToList();
                        for (int iter = 0; iter < nameTextplaceTags.Count; iter++)
                        {
                            CTextImageElement nameTextEle       = bgEle.ChildWithTag<CTextImageElement>(nameTextplaceTags[iter], true);
                            if (null != nameTextEle)
                            {
                                SCTextConfigManager.Instance().ApplyConfigToTextElement(nameTextEle, CUtilities.CStringWithFormat("name_board_0%02d", new object[] { iter }));
                                nameTextEle.renderElement.SetIsVisible(true);
                                nameTextEle.SetText(SCUserDetailsManager.Instance.GetRestaurantName());
                                nameTextEle.SetShouldDisplayAsTexImage(true);
                                // Rotation is reset to zero here and the skewed-text guide
                                // animation is loaded. UpdateNameBoardGameObjectDidEnd later
                                // writes a fixed tilt directly onto the Transform.
                                nameTextEle.renderElement.SetRotationAngle(0.0f);
                                SCSchemaManager.Instance.LoadGuideAnimationForElement(nameTextEle.renderElement, "guide/skewed_text", false);
                            }
                        }
                    }
                    // The special animation only plays in the visible branch; a hidden board never
                    // animates.
                    if (withAnimation)
                    {
                        Instance.GetTileMapScene().ShowSpecialAnimForElement(nameInfo.GetRenderElementRef());
                    }
                }
                else if (null != nameInfo.GetRenderElementRef())
                {
                    nameInfo.GetRenderElementRef().SetIsVisible(false);
                }
            }
        }

        /// <summary>
        /// Writes a local rotation of Euler(-180, 0, -26) onto the Transform of every name_text
        /// child of the board, using the same id fallback chain as ShowRestaurentNameInBoard. It
        /// does not check whether the board is visible or whether the tutorial and level conditions
        /// hold, so it also tilts text on a hidden board.
        /// </summary>
        protected internal void UpdateNameBoardGameObjectDidEnd()
        {
            List<SCGameObject> restaurentNameInfo    = GetGameObjectsOfEntityId(10086);
            if (restaurentNameInfo.Count == 0)
            {
                restaurentNameInfo = GetGameObjectsOfEntityId(10184);
            }
            if (restaurentNameInfo.Count == 0)
            {
                restaurentNameInfo = GetGameObjectsOfEntityId(10185);
            }
            if (restaurentNameInfo.Count > 0)
            {
                SCGameObject nameInfo               = restaurentNameInfo[0];
                SCUtilityItem currItem              = (SCUtilityItem)nameInfo.GetGameEntityRef();
                Dictionary< string, List<int> > placeDict   = currItem.GetOutputPlaces();
                if (placeDict.ContainsKey("name_text") == true)
                {
                    CRenderElement bgEle        = nameInfo.GetRenderElementRef();
                    List<int> nameTextplaceTags = placeDict["name_text"].ToList();
                    for (int iter = 0; iter < nameTextplaceTags.Count; iter++)
                    {
                        CTextImageElement nameTextEle       = bgEle.ChildWithTag<CTextImageElement>(nameTextplaceTags[iter], true);
                        if (null != nameTextEle)
                        {
                            Transform trans = nameTextEle.renderElement.gameObject.GetComponent<Transform>();
                            trans.localRotation = Quaternion.Euler(-180.0f, 0.0f, -26.0f);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the first object with entity id 10118 is considered. Example: with an unlock level
        /// of 8, level 8 shows the unlocked element and switches mode for it, while level 7 shows
        /// the locked element.
        /// </summary>
        public void CheckAndUnlockFortuneHut()
        {
            List<SCGameObject> fortuneHuts   = Instance.GetGameObjectsOfEntityId(10118);
            if (fortuneHuts.Count > 0)
            {
                SCGameObject hutObject      = fortuneHuts[0];
                SCGameEntity fortuneHutEntity   = hutObject.GetGameEntityRef();
                int unlockReqLevel              = fortuneHutEntity.GetUnlockLevel();
                int currLevelNumber             = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                if (currLevelNumber >= unlockReqLevel)
                {
                    hutObject.ShowUnlockedElement();
                    Instance.SwitchMode(hutObject);
                }
                else
                {
                    hutObject.ShowLockedElement();
                }
            }
        }

        /// <summary>
        /// Setup runs only while the store is in eSCGameObjectStateZero and either the tutorial
        /// allows it or the level is 9 or more. The state is set to One at the end, so later calls
        /// skip the whole block until something resets the state.
        /// </summary>
        public void ShowRestaurentChefStore(bool withAnimation = false)
        {
            List<SCGameObject> chefStores    = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStore, (uint)SCStoreSubTypes.eSCStoreTypeChef);
            if (chefStores.Count > 0)
            {
                SCGameObject chefStore      = chefStores[0];
                int currentLevel            = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                if (chefStore.GetObjectState() == SCGameObjectStates.eSCGameObjectStateZero)
                {
                    if (SCTutorialManager.Instance().GetTutorialHandler().CanEnableChefStore() == true || currentLevel >= 9)
                    {
                        CRenderElement chefStoreEle              = chefStore.GetRenderElementRef();
                        
                        SCUtilityItem currItem                  = (SCUtilityItem)chefStore.GetGameEntityRef();
                        Dictionary< string, List<int> > placeDict   = currItem.GetOutputPlaces();
                        List<SCAnimationPlaceInfo> animationInfos   = currItem.GetAnimationPlaceInfos();

                        string imgPath                          = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeStore, (int)SCStoreSubTypes.eSCStoreTypeChef);

                        // Every direct sub-element of the store is made visible before the
                        // per-place adjustments below hide or change particular children.
                        List<CRenderElement> storeSubElements   = chefStoreEle.GetSubElements();
                        for (int iter = 0; iter < storeSubElements.Count; iter++)
                        {
                            CRenderElement storeInstanceEle     = storeSubElements[iter] as CRenderElement;
                            storeInstanceEle.SetIsVisible(true);
                        }
                        
                        // Only preloaded animation infos are handled. Each tagged child gets its
                        // animation loaded, and every segmented animation on it is stepped one
                        // frame, told to play from "stop" to "begin", started and unpaused.
                        for (int placeIter = 0; placeIter < animationInfos.Count; placeIter++)
                        {
                            if (animationInfos[placeIter].mIsPreloaded == true)
                            {
                                string animPath                     = animationInfos[placeIter].mAnimName;
                                List<int> placePositions            = animationInfos[placeIter].mTags;
                                for (int innerIter = 0; innerIter < placePositions.Count; innerIter++)
                                {
                                    CRenderElement storeInnerEle    = chefStoreEle.ChildWithTag(placePositions[innerIter], false);
                                    if (storeInnerEle != null)
                                    {
                                        // The smoke animation loads with the stove image path
                                        // instead of the store board path; the other animations
                                        // keep the store board path.
                                        string animImgPath                  = imgPath;
                                        if (animPath == "appliances/smoke_anim")
                                        {
                                            animImgPath = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeAppliance, (int)SCApplianceSubTypes.eSCApplianceCookingStation);
                                        }
                                        SCSchemaManager.Instance.LoadAnimationForElement(storeInnerEle, mTilemapScene.renderScene, animPath, string.Empty, animImgPath, true);
                                        List<CAnimation> animations     = storeInnerEle.Animations();
                                        for (int animIter = 0; animIter < animations.Count; animIter++)
                                        {
                                            CSegmentedAnimation segAnim = animations[animIter] as CSegmentedAnimation;
                                            if (segAnim != null)
                                            {
                                                segAnim.UpdateToNextFrame();
                                                segAnim.PlayAnimation("stop", "begin", true);
                                                segAnim.StartNamedAniamtion();
                                                segAnim.SetIsPaused(false);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        
                        // Each output-place key is handled separately: "night_mode" children are
                        // hidden, "de_state" children have their graphic renamed and are shown,
                        // and "store_text" children are rotated and configured. Keys matching none
                        // of these are ignored.
                        foreach(KeyValuePair<string, List<int>> entry in placeDict) 
                        {
                            if (entry.Key == "night_mode")
                            {
                                List<int> placePositions    = entry.Value;
                                for (int placeIter = 0; placeIter < placePositions.Count; placeIter++)
                                {
                                    CRenderElement nightModeLayout    = chefStoreEle.ChildWithTag(placePositions[placeIter]);
                                    if (nightModeLayout != null)
                                    {
                                        nightModeLayout.SetIsVisible(false);
                                    }
                                }
                            }
                            else if (entry.Key == "de_state")
                            {
                                List<int> placePositions    = entry.Value;
                                for (int placeIter = 0; placeIter < placePositions.Count; placeIter++)
                                {
                                    CRenderElement deStateEle    = chefStoreEle.ChildWithTag(placePositions[placeIter]);
                                    if (deStateEle != null)
                                    {
                                        List<string> graphics  = deStateEle.GetGraphics();
                                        if (graphics.Count > 0)
                                        {
                                            string fileName     = graphics[0];
                                            // The "_d" part must sit between the last '_' and the
                                            // last '.'. Example: "counter_d.png" gives index 9 and
                                            // underIndex 7, so compareStr is "_d" and the name
                                            // becomes "counter.png". Names like "counter_dx.png",
                                            // or names lacking a dot or an underscore, stay
                                            // unchanged.
                                            int index           = fileName.LastIndexOf(".");
                                            int underIndex      = fileName.LastIndexOf("_");
                                            string compareStr   = (index != -1 && underIndex != -1 && underIndex < index) ? fileName.Substring(underIndex, index - underIndex) : string.Empty;
                                            if (index != -1 && compareStr == "_d")
                                            {
                                                string replaceName  = fileName.Substring(0, underIndex);
                                                string extentionStr = fileName.Substring(index, fileName.Length - index);
                                                fileName            = replaceName + extentionStr;
                                            }

                                            // The list from GetGraphics is emptied and refilled
                                            // with just the one name, so any graphics after the
                                            // first are dropped before it is set back.
                                            graphics.Clear();

                                            graphics.Add(fileName);
                                            deStateEle.SetGraphics(graphics);
                                            deStateEle.SetIsVisible(true);
                                        }
                                    }
                                }
                            }
                            
                            // The header text config and the skewed-text guide are applied only
                            // when the entity's subtype is the chef store; the zero rotation
                            // applies to every store_text child.
                            if (entry.Key == "store_text")
                            {
                                List<int> placePositions    = entry.Value;
                                for (int placeIter = 0; placeIter < placePositions.Count; placeIter++)
                                {
                                    CRenderElement storeTextEle    = chefStoreEle.ChildWithTag(placePositions[placeIter]);
                                    if (storeTextEle != null)
                                    {
                                        storeTextEle.SetRotationAngle(0.0f);
                                        CTextImageElement textElement = storeTextEle.gameObject.GetComponent<CTextImageElement>();
                                        if (currItem.GetEntitySubType() == (uint)SCStoreSubTypes.eSCStoreTypeChef)
                                        {
                                            SCTextConfigManager.Instance().ApplyConfigToTextElement(textElement, "chef_store_hdr"); 
                                            SCSchemaManager.Instance.LoadGuideAnimationForElement(storeTextEle, "guide/skewed_text", false);
                                        }
                                        // On iPad the font shrinks by 13 from whatever size the
                                        // element has at this point, e.g. 40 becomes 27. The whole
                                        // block runs only once per Zero state, so the reduction is
                                        // not applied again on later calls.
                                        if (SCUtilities.IsDeviceIPad() == true && textElement != null)
                                        {
                                            textElement.SetFontWithSize(textElement.GetFontName(), textElement.GetFontSize() - 13);
                                        }
                                    }
                                }
                            }
                        }
                        if (withAnimation)
                        {
                            Instance.GetTileMapScene().ShowSpecialAnimForElement(chefStore.GetRenderElementRef());
                        }
                        // Moving to eSCGameObjectStateOne is what keeps the setup above from
                        // running again on the next call.
                        chefStore.SetObjectState(SCGameObjectStates.eSCGameObjectStateOne);
                    }
                }
            }
        }
        
        public void ShowRestaurantLikeTrophy(bool withAnimation = false)
        {
            // The trophy is looked up through GetGameObjects with the terrain type, 7 and entity
            // 10102, and only the first match is used.
            List<SCGameObject> likeTrophies = GetGameObjects(SCGameEntityTypes.eSCGameEntityTypeTerrain, 7, 10102);
            if (likeTrophies != null && likeTrophies.Count > 0)
            {
                SCGameObject likeTrophy             = likeTrophies[0];
                CRenderElement likeTrophyEle        = likeTrophy.GetRenderElementRef();
                int currentLevel            = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                // The trophy only shows from the restaurant vote level given by the game variables
                // config; below it, the trophy is hidden.
                if (currentLevel >= SCGameVariablesConfigManager.Instance().GetRestaurantVoteLevel())
                {
                    // In the player's own scene the count is the larger of the stored likes and
                    // the number of likers, e.g. stored 12 and 15 likers gives 15. In another
                    // user's scene this is replaced by the bot likes when the visited id is a bot
                    // id, otherwise by the friend likes.
                    int currentLikeCount        = SCUserDetailsManager.Instance.GetRestaurantLikes();
                    if (SCRestaurantLikeManager.Instance.GetLikersInfos().Count > currentLikeCount)
                    {
                        currentLikeCount            = SCRestaurantLikeManager.Instance.GetLikersInfos().Count;
                    }
                    if (SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneSelf)
                    {
                        SCUserFaceBookInfo fbInfo       = SCUserDetailsManager.Instance.GetFaceBookInfo();
                        if (SCBotConfigManager.Instance().CheckIsBotId(fbInfo.mFaceBookID) == true)
                        {
                            currentLikeCount                = SCUserDetailsManager.Instance.GetBotRestaurantLikes();
                        }
                        else
                        {
                            currentLikeCount                = SCUserDetailsManager.Instance.GetFriendRestaurantLikes();
                        }
                    }
                    if (null != likeTrophyEle)
                    {
                        likeTrophyEle.SetIsVisible(true);
                                                
                        CTextImageElement likeTextEle           = null;
                        CRenderElement trophyIconEle            = null;
                        
                        // The text child with tag 11468 is configured and its rotation zeroed only
                        // when it is centre aligned. The count is always formatted with "{0:n0}",
                        // which adds group separators from the current culture, e.g. 12345 becomes
                        // "12,345" under an English culture.
                        likeTextEle     = likeTrophyEle.ChildWithTag<CTextImageElement>(11468, true);
                        if (null != likeTextEle)
                        {
                            if (likeTextEle.GetTextAlignment() == TextAlignment.Center)
                            {
                                SCTextConfigManager.Instance().ApplyConfigToTextElement(likeTextEle, "rest_lke_cnt"); 
                                likeTextEle.renderElement.SetRotationAngle(0.0f);
                                SCSchemaManager.Instance.LoadGuideAnimationForElement(likeTextEle.renderElement, "guide/skewed_text", false);
                            }
                            likeTextEle.SetText(string.Format("{0:n0}", currentLikeCount));
                        }
                        
                        // Tag 9468 is the icon child. The index chosen is the first one whose
                        // "trpy_grps_lks" threshold is not below the count, or the last index when
                        // every threshold is exceeded. Example: with thresholds [10, 50, 100], a
                        // count of 30 picks 1 and a count of 500 picks 2.
                        trophyIconEle     = likeTrophyEle.ChildWithTag(9468);
                        if (trophyIconEle != null)
                        {
                            Dictionary< string, List<int> > placeDict        = ((SCUtilityItem)likeTrophy.GetGameEntityRef()).GetOutputPlaces();
                            if (placeDict.ContainsKey("trpy_grps_lks"))
                            {
                                List<int> trophyLevels    = placeDict["trpy_grps_lks"];
                                for (int iter = 0; iter < trophyLevels.Count; iter++)
                                {
                                    if (currentLikeCount <= trophyLevels[iter]
                                        || iter == trophyLevels.Count-1)
                                    {
                                        // The graphic index is only set when the icon has that
                                        // many graphics; otherwise the icon keeps its current
                                        // graphic while the level is still stored.
                                        if (iter < trophyIconEle.GetGraphics().Count)
                                        {
                                            trophyIconEle.SetCurrentGraphicsIndex(iter);
                                        }
                                        // Only in the player's own scene, the stored like level is
                                        // updated and the status event sent. This happens only
                                        // when the level changed, so repeated calls at the same
                                        // level send nothing.
                                        if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                                        {
                                            int currentTrophyLevel      = SCUserDetailsManager.Instance.GetRestaurantLikeLevel();
                                            if (currentTrophyLevel != iter)
                                            {
                                                SCUserDetailsManager.Instance.SetRestaurantLikeLevel(iter);
                                                SCEventManager.Instance.SendLikeRestaurantStatus(iter, (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }

                        // An existing tap animation is found by SC_LIKE_TROPHY_TAP_ANIM_TAG.
                        // Tagging the newly loaded one below lets later calls find it instead of
                        // loading a duplicate.
                        List<CAnimation> animations     = likeTrophyEle.Animations();
                        CSegmentedAnimation tapAnim     = null;
                        for (int iter = 0; iter < animations.Count; iter++)
                        {
                            if (animations[iter].GetTag() == SC_LIKE_TROPHY_TAP_ANIM_TAG)
                            {
                                tapAnim     = (CSegmentedAnimation)(animations[iter]);
                                break;
                            }
                        }
                        bool shouldAnim     = false;
                        // The bounce is wanted only in the player's own scene, and only while the
                        // like dialog has not been shown yet or someone liked recently. In every
                        // other case an existing tap animation is removed.
                        if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                        {
                            if ( SCUserDetailsManager.Instance.HasShownRestaurantLikeDialog() == false 
                                 || SCRestaurantLikeManager.Instance.HasAnyPlayerLikedRecently() == true)
                            {
                                shouldAnim  = true;
                            }
                        }
                        if (shouldAnim == true)
                        {
                            if (tapAnim == null)
                            {
                                tapAnim     = SCSchemaManager.Instance.LoadGuideAnimationForElement(likeTrophyEle, "guide/attribute_tutorial_bounce", true);
                                if (null != tapAnim)
                                {
                                    tapAnim.SetTag(SC_LIKE_TROPHY_TAP_ANIM_TAG);
                                }
                            }
                        }
                        else if (tapAnim != null)
                        {
                            likeTrophyEle.RemoveAnimation(tapAnim);
                        }
                        
                    }
                    // The special animation plays whenever the level condition holds, independent
                    // of the like count and the tap animation.
                    if (withAnimation)
                    {
                        Instance.GetTileMapScene().ShowSpecialAnimForElement(likeTrophyEle);
                    }
                }
                else if (null != likeTrophyEle)
                {
                    likeTrophyEle.SetIsVisible(false);
                }
            }
        }

        /// <summary>
        /// Writes the same fixed Euler(-180, 0, -26) local rotation onto the like-count text (tag
        /// 11468) as the name board gets. It uses the same trophy lookup and does not check the
        /// level condition.
        /// </summary>
        protected internal void UpdateLikeTrophyGameObjectDidEnd()
        {
            List<SCGameObject> likeTrophies = GetGameObjects(SCGameEntityTypes.eSCGameEntityTypeTerrain, 7, 10102);
            if (likeTrophies != null && likeTrophies.Count > 0)
            {
                SCGameObject likeTrophy             = likeTrophies[0];
                CRenderElement likeTrophyEle        = likeTrophy.GetRenderElementRef();
                if (null != likeTrophyEle)
                {
                    CTextImageElement likeTextEle           = null;
                    likeTextEle     = likeTrophyEle.ChildWithTag<CTextImageElement>(11468, true);
                    if (null != likeTextEle)
                    {
                        Transform trans = likeTextEle.renderElement.gameObject.GetComponent<Transform>();
                        trans.localRotation = Quaternion.Euler(-180.0f, 0.0f, -26.0f);
                    }
                }
            }
        }

        public void UpdateStorageCapacityToGameState()
        {
            // The capacity of the first pantry, refrigerator and wooden cabinet is copied into the
            // matching game-state maximum. A storage subtype with no object leaves its game-state
            // value untouched.
            List<SCGameObject> woodenCrates  = Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (uint)SCStorageSubTypes.eSCStorageTypePantry);
            if (woodenCrates.Count > 0)
            {
                SCStorageObject woodenCrateObject    = (SCStorageObject)(woodenCrates[0]);
                SCGameStateManager.Instance.SetMaxAvailableRecipeCount((int)woodenCrateObject.GetStorageCapacity());
            }

            List<SCGameObject> refrigerators = Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (uint)SCStorageSubTypes.eSCStorageTypeRefrigerator);
            if (refrigerators.Count > 0)
            {
                SCStorageObject refrigeratorObject  = (SCStorageObject)(refrigerators[0]);
                SCGameStateManager.Instance.SetMaxRefrigeratorIngredientsCount((int)refrigeratorObject.GetStorageCapacity());
            }

            List<SCGameObject> woodenCabinets = Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (uint)SCStorageSubTypes.eSCStorageTypeWoodenCabinet);
            if (woodenCabinets.Count > 0)
            {
                SCStorageObject woodenCabinetObject = (SCStorageObject)(woodenCabinets[0]);
                SCGameStateManager.Instance.SetMaxWoodenCabinetIngredientsCount((int)woodenCabinetObject.GetStorageCapacity());
            }
        }

        // Upgrading
        public bool CanUpgradeStorageCapacity(SCStorageSubTypes inStorageType)
        {   
            // Uses the first storage of the given subtype and returns false when there is none.
            bool canUpgrade     = false;
            List<SCGameObject> storages      = Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, (uint)inStorageType);
            if (storages.Count > 0)
            {
                SCStorageObject storage = (SCStorageObject)storages[0];
                // At the top level GetNewStorageCapacity returns the last level's capacity, so
                // current and new are equal and the result is false.
                canUpgrade  = GetCurrentStorageCapacityCount(storage.GetObjectID()) < GetNewStorageCapacity(storage.GetObjectID());
            }
            return canUpgrade;
        }
        /// <summary>
        /// Same test by object id. An unknown id makes both helpers return 0, and 0 &lt; 0 gives
        /// false.
        /// </summary>
        public bool CanUpgradeStorageCapacity(UInt32 inStorageObjectId)
        {   
            bool canUpgrade     = false;
            canUpgrade  = GetCurrentStorageCapacityCount(inStorageObjectId) < GetNewStorageCapacity(inStorageObjectId);
            return canUpgrade;
        }

        /// <summary>
        /// Returns 0 when no object has this id. An object found under the id that is not an
        /// SCStorageObject makes the cast throw.
        /// </summary>
        public UInt32 GetCurrentStorageCapacityCount(UInt32 inStorageObjectId)
        {   
            UInt32 currentStorageCount  = 0;
            SCGameObject gameObject     = GetGameObjectFromId(inStorageObjectId);
            if (gameObject != null)
            {
                SCStorageObject storage = (SCStorageObject)gameObject;
                currentStorageCount     = storage.GetStorageCapacity();
            }

            return currentStorageCount;
        }
        
        /// <summary>
        /// Returns the capacity of the first upgrade level, in list order, that exceeds the current
        /// capacity. Example: levels [20, 40, 60] with current 40 gives 60; current 10 gives 20;
        /// current 60 runs the loop to the end and falls back to the last level, 60. An empty list,
        /// or an unknown id, gives 0.
        /// </summary>
        public UInt32 GetNewStorageCapacity(UInt32 inStorageObjectId)
        {   
            UInt32 newStorageCount      = 0;
            SCGameObject gameObject     = GetGameObjectFromId(inStorageObjectId);
            
            if (gameObject != null)
            {
                SCStorageObject storage = (SCStorageObject)gameObject;
                
                SCUtilityItem gameEntity    = (SCUtilityItem)storage.GetGameEntityRef();

                UInt32 currentCapacity      = storage.GetStorageCapacity();

                List<SCStorageUpgrade> capacityLevels  = gameEntity.GetUpgradeStates();
                int iter = 0;
                for (; iter < capacityLevels.Count; iter++)
                {   
                    if (currentCapacity < capacityLevels[iter].mCapacity)
                    {
                        newStorageCount     = capacityLevels[iter].mCapacity;
                        break;
                    }
                }
                
                // The loop reaching the end means no level exceeded the current capacity, so the
                // last level is returned. The Count check stops this fallback from indexing an
                // empty list.
                if (iter >= capacityLevels.Count && capacityLevels.Count > 0)
                {   
                    newStorageCount     = capacityLevels[capacityLevels.Count-1].mCapacity;
                }
            }
            return newStorageCount;
        }
        
        public void ShowChefStoreCallout(bool shouldShow)
        {
            List<SCGameObject> chefStores    = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStore, (uint)SCStoreSubTypes.eSCStoreTypeChef);
            if (chefStores.Count > 0)
            {
                SCGameObject chefStore              = chefStores[0];

                SCUtilityItem currItem              = (SCUtilityItem)chefStore.GetGameEntityRef();
                CRenderElement baseEle              = null;
                // The store's item child with SC_OBJECT_ITEM_ELE_TAG is used as the base when
                // present; otherwise the store's root element is used.
                if ((baseEle = chefStore.GetRenderElementRef().ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG, false)) == null)
                    baseEle                         = chefStore.GetRenderElementRef();

                // The Spine skeleton is read from the first child of the first child under the
                // base's parent game object, but only when that parent has more than one child.
                if (baseEle.mParGameObject.transform.childCount > 1)
                {
                    GameObject baseGO                   = baseEle.mParGameObject.transform.GetChild( 0 ).GetChild( 0 ).gameObject;
                    Spine.Unity.SkeletonAnimation sk    = baseGO.GetComponent< Spine.Unity.SkeletonAnimation >();
                    Spine.Slot trySlot                  = sk.skeleton.FindSlot("coin_location");
                    if (trySlot != null)
                    {
                        // Any previous "coin_location" child is destroyed before a new one is
                        // made. The new object takes the slot's data name, which FindSlot matched
                        // as "coin_location", so the next call finds and removes it and callouts
                        // do not stack.
                        Transform retrievedTransform    = baseGO.transform.Find("coin_location");
                        if (retrievedTransform != null)
                        {
                            retrievedTransform.gameObject.SetActive(false);
                            GameObject.DestroyImmediate(retrievedTransform.gameObject);
                        }
                        if (shouldShow == true)
                        {
                            // Only a region attachment gives the X and Y used for placement; any
                            // other attachment type leaves the callout unbuilt even when
                            // shouldShow is true.
                            Spine.RegionAttachment reginAttachment  = trySlot.Attachment as Spine.RegionAttachment;
                            if (reginAttachment != null)
                            {
                                GameObject targetGameObj       = new GameObject( trySlot.Data.Name );
                                targetGameObj.transform.SetParent( baseGO.transform );
                                // The holder sits 80 units above the attachment at z -0.035 and
                                // has its Y scale flipped to -1.
                                targetGameObj.GetComponent<Transform>().localPosition = new Vector3( reginAttachment.X, reginAttachment.Y + 80.0f, -0.035f );
                                targetGameObj.transform.localScale     = new Vector3( 1.0f, -1.0f, 1.0f );

                                // The callout gets a 160 by 160 frame, z-order level 3 and the
                                // base's sorting layer. It loads "store/coin_rotation" in the
                                // player's own scene and "store/notification_anim" elsewhere.
                                CRect animRect                  = CGeometry.CRectMake(0, 0, 160, 160);
                                CRenderElement calloutAnimEle   = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                                calloutAnimEle.m_ZorderLevel    = 3;
                                calloutAnimEle.SetFrame(animRect);
                                calloutAnimEle.SortingLayer     = baseEle.SortingLayer;
                                calloutAnimEle.transform.SetParent( targetGameObj.transform, worldPositionStays: true );
                                
                                if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                                {
                                    SCSchemaManager.Instance.LoadSpineAnimationForElement(calloutAnimEle, GetTileMapScene().renderScene, "store/coin_rotation", string.Empty, true);
                                }
                                else
                                {
                                    SCSchemaManager.Instance.LoadSpineAnimationForElement(calloutAnimEle, GetTileMapScene().renderScene, "store/notification_anim", string.Empty, true);
                                }
                            }
                        }
                    }
                }
                
                Dictionary< string, List<int> > placeDict   = currItem.GetOutputPlaces();
                foreach(KeyValuePair<string, List<int>> entry in placeDict) 
                {
                    if (entry.Key == "popup")
                    {
                        List<int> placePositions    = entry.Value.ToList();
                        for (int iter = 0; iter < placePositions.Count; iter++)
                        {
                            CRenderElement calloutEle    = chefStore.GetRenderElementRef().ChildWithTag(placePositions[iter]);
                            if (null != calloutEle)
                            {
                                // Popup tags alternate by position: the player's own scene uses
                                // even positions and other scenes use odd ones. Example: with four
                                // tags, own scene uses 0 and 2, others use 1 and 3. Tags at
                                // non-matching positions are always hidden.
                                if ( (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && iter % 2 == 0)
                                    || (SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneSelf && iter % 2 == 1))
                                {
                                    calloutEle.SetIsVisible(shouldShow);
                                    // The animation is loaded only when the callout is visible and
                                    // has no sub-elements yet, so it is loaded once and not again
                                    // on later calls.
                                    if (calloutEle.IsVisible() && calloutEle.GetSubElements().Count == 0)
                                    {
                                        string imgPath                      = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeStore, (int)SCStoreSubTypes.eSCStoreTypeChef);
                                        if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                                        {
                                            SCSchemaManager.Instance.LoadAnimationForElement(calloutEle, GetTileMapScene().renderScene, "store/chef_outlet_coin_anim", string.Empty, imgPath, true);
                                        }
                                        else
                                        {
                                            SCSchemaManager.Instance.LoadAnimationForElement(calloutEle, GetTileMapScene().renderScene, "store/notification_anim", string.Empty, imgPath, true);
                                        }
                                    }
                                }
                                else
                                {
                                    calloutEle.SetIsVisible(false);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Object Refresh
        public void RefreshGameObjects()
        {
            // Despite the variable name, the first list holds chair decoratives. A chair whose
            // object id appears in no table's sub-object list counts as orphaned.
            List<SCGameObject> hangingBaskets    = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (uint)SCDecorativeSubTypes.eSCDecorativeTypeChair);
            List<SCGameObject> tables            = GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable);
            List<UInt32> allSubObjects          = new List<UInt32>();
            for(int iter = 0; iter < tables.Count; iter++)
            {
                List<UInt32> subObjects     = tables[iter].GetSubObjects();
                allSubObjects.InsertRange(allSubObjects.Count, subObjects);
            }
            
            // Orphan ids are collected first and unregistered in a separate loop, so nothing is
            // removed while the chair list is still being walked. Contains on a list makes the
            // check linear in the total number of table sub-objects for each chair.
            List<UInt32> orphanObjects          = new List<UInt32>();
            for(int iter = 0; iter < hangingBaskets.Count; iter++)
            {
                UInt32 basketObjId              = hangingBaskets[iter].GetObjectID();
                if (allSubObjects.Contains(basketObjId) == false)
                {
                    orphanObjects.Add(basketObjId);
                }
            }
            
            for(int iter = 0; iter < orphanObjects.Count; iter++)
            {
                SCGameObject basket             = GetGameObjectFromId(orphanObjects[iter]);
                UnregisterGameObject(basket);
                DebugLog.Log(string.Format("Releasing Orphan Chair With ID : {0}", orphanObjects[iter]));
            }
        }

        // Helpers
        public void FillRecipeForElement(CRenderElement inElement, int inRecipeID, SCCookStates inCookState, bool needsScale)
        {
            // Updates the element before its frame is read. It then adds up to two children: an
            // optional base image tagged SC_RECIPE_BASE_ELE_TAG and the top recipe image tagged
            // SC_RECIPE_IMAGE_ELE_TAG. Nothing is added when the recipe entity is not found.
            CRenderElement.UpdateElement(inElement);
            SCGameEntity inRecipeEntity     = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, (uint)inRecipeID);
            if (inRecipeEntity != null)
            {
                string imgPath              = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeRecipe, 0);
                
                CSize parentSize            = inElement.GetFrame().size;
                CSize childSize             = inRecipeEntity.GetImageSize(0);
                
                // The scale is parent size over image size on each axis. The anchor sits at the
                // image's horizontal centre, at the image height plus 5% of the parent height.
                CPoint recipeImgScale       = new CPoint(parentSize.width / childSize.width, parentSize.height / childSize.height);
                CPoint anchorPoint          = new CPoint(childSize.width / 2.0f, childSize.height + (parentSize.height * 0.05f) );

                // Only the x scale decides the mobile variant. Example: a 100-wide parent with a
                // 400-wide image gives 0.25, below 0.3, so the image size drops to 150 and the
                // scale becomes about 0.667. The file names also get "_m" below.
                bool displayMobile          = recipeImgScale.x < 0.3f;
                if (displayMobile == true)
                {
                    childSize.width     *= 0.375f;
                    childSize.height    *= 0.375f;

                    recipeImgScale      = new CPoint(parentSize.width / childSize.width, parentSize.height / childSize.height);
                    anchorPoint         = new CPoint(childSize.width / 2.0f, childSize.height + (parentSize.height * 0.05f) );
                }

                // The base image needs more than one image info. Outside the started and half-done
                // states it uses image 1. In those states it uses image 2 when there are at least
                // three images, and is skipped when there are exactly two.
                if  (inRecipeEntity.GetImageInfos().Count > 1)
                {
                    int imgIndex        = 1;
                    bool addPlateImage  = false;
                    if (inCookState == SCCookStates.eSCCookStateStarted || inCookState == SCCookStates.eSCCookStateHalfDone)
                    {
                        addPlateImage   = true;
                        if (inRecipeEntity.GetImageInfos().Count > 2)
                            imgIndex    = 2;
                    }
                    if (addPlateImage == false || (addPlateImage == true && imgIndex == 2))
                    {
                        CRenderElement plateRecipeEle   = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                        plateRecipeEle.SetFrame( CGeometry.CRectMake( ( parentSize.width - childSize.width ) / 2.0f, ( parentSize.height - childSize.height ), childSize.width, childSize.height) );
                        string middleImgPath        = inRecipeEntity.GetImageName(imgIndex);
                        if (displayMobile == true)
                        {
                            // "_m" goes before the last '.', e.g. "soup.png" becomes "soup_m.png".
                            // A name without a dot is used unchanged.
                            int index               = middleImgPath.LastIndexOf(".");
                            if (index != -1)
                            {
                                string replaceName  = middleImgPath.Substring(0, index);
                                string extentionStr = middleImgPath.Substring(index, middleImgPath.Length - index);
                                middleImgPath       = replaceName + "_m" + extentionStr;
                            }
                        }
                        string plateImgPath         = imgPath + "/" + middleImgPath;

                        plateRecipeEle.SetGraphics(SCUtilities.GetStringArray(plateImgPath));
                        if (needsScale == true)
                        {
                            plateRecipeEle.SetScaleValue(recipeImgScale);
                            plateRecipeEle.SetAnchorPoint(anchorPoint);
                        }
                        plateRecipeEle.SetTag(SC_RECIPE_BASE_ELE_TAG);
                        
                        inElement.AddChild(plateRecipeEle);
                    
                        plateRecipeEle.Release();
                    }
                }
                CRenderElement recipeEle    = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                // The top image is centred horizontally and aligned to the parent's bottom edge.
                // Example: a 100 by 100 parent with a 150 by 150 image gives x -25 and y -50.
                recipeEle.SetFrame( CGeometry.CRectMake( ( parentSize.width - childSize.width ) / 2.0f, parentSize.height - childSize.height, childSize.width, childSize.height ) );
                
                string topImgPath                   = inRecipeEntity.GetImageName(0);
                if (displayMobile == true)
                {
                    int index               = topImgPath.LastIndexOf(".");
                    if (index != -1)
                    {
                        string replaceName  = topImgPath.Substring(0, index);
                        string extentionStr = topImgPath.Substring(index, topImgPath.Length - index);
                        topImgPath          = replaceName + "_m" + extentionStr;
                    }
                }
                string topRecipeImgPath             = imgPath + "/" + topImgPath;

                recipeEle.SetGraphics(SCUtilities.GetStringArray(topRecipeImgPath));
                if (needsScale == true)
                {
                    recipeEle.SetScaleValue(recipeImgScale);
                    recipeEle.SetAnchorPoint(anchorPoint);
                }
                recipeEle.SetTag(SC_RECIPE_IMAGE_ELE_TAG);
                // Z-order 2 puts the top image above the base image added earlier.
                recipeEle.SetZOrder(2);
                
                inElement.AddChild(recipeEle);
                
                // Release follows AddChild for each cloned element, in that order, as with the
                // base image.
                recipeEle.Release();
            }
        }
    }
}
