/*
 * Runs placed utility items of subtypes SC_UTILITY_STAGE, SC_UTILITY_SPECIAL_COUNTER and
 * SC_UTILITY_PARKING. It covers timed value accrual, per-slot process records for the counter,
 * terrain visuals and payouts. UnlockObject sets the object state that Update requires, unlocks
 * counter slots by player level and picks their ingredients through GenerateIngredientForSlot. For
 * non-counter items, Update moves mCurrentWorkingState from idle through started and half done to
 * complete; CollectValues pays out and drops back to idle so the next Update restarts the fill.
 * The timing fields are shared: Update writes them, ReturnActorFromTraining shifts them,
 * AddAnySpecialObjectLocalNotification reads them and CollectValues clears them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Neuron;

namespace StarChef
{
    /// <summary>
    /// Game object for a utility item whose entity reference must be an SCUtilityItem; every method
    /// casts GetGameEntityRef() to that type and would throw InvalidCastException otherwise.
    /// Behaviour branches on the item's subtype and on whether it uses a detail schema.
    /// </summary>
    public class SCSpecialObject : SCGameObject
    {
        /// <summary>
        /// One record per slot info of the item, in the same order, so index i here pairs with
        /// GetSlotInfos()[i]; it stays empty for subtypes other than SC_UTILITY_SPECIAL_COUNTER.
        /// </summary>
        protected List<SCSlotProcessInfo> mSlotProcessInfos;
        /// <summary>
        /// Object IDs of characters spawned by UpdateTheTerrainUI; it holds at most one entry, and
        /// entry 0 is looked up as the actor in Update, PlayActorAnimation and
        /// ReturnActorFromTraining.
        /// </summary>
        protected List<uint> mActors;
        /// <summary>
        /// Used as an index into the slot infos: UpgradeStage reads entry mCurrentSlotLevel, while
        /// Update and the notifications read entry mCurrentSlotLevel - 1 and treat 0 as no
        /// reduction; it is also compared against the number in level_ output-place keys.
        /// </summary>
        protected int mCurrentSlotLevel;
        /// <summary>
        /// Progress inside the current slot level; UpgradeStage resets it to 0 whenever it reaches
        /// that slot's mInitialCapacity.
        /// </summary>
        protected int mCurrentStageLevel;
        /// <summary>
        /// Game time at which the current fill began; 0 means no fill is running, and
        /// ReturnActorFromTraining relies on that to skip shifting it.
        /// </summary>
        protected double mCollectionStartTime;
        /// <summary>
        /// Game time up to which gain has been credited; Update keeps it behind the current time by
        /// the part of a unit not yet earned.
        /// </summary>
        protected double mLastCollectedTime;
        /// <summary>
        /// Earliest game time for the next customer spawn; 0 lets ShowCustomersForUnlockedCounter
        /// spawn at once.
        /// </summary>
        protected double mNextCustomerTime;
        /// <summary>
        /// One-shot guard so the visuals for the current state (running animation, callout, hidden
        /// actor) are applied once; code that changes the state sets it back to false.
        /// </summary>
        protected bool mIsStateUpdated;
        /// <summary>
        /// Gates the level_ key handling in UpdateTheTerrainUI; Initialize sets it to true.
        /// </summary>
        protected bool mCheckForLevelBasedUnlock;
        /// <summary>
        /// Value accrued by the timed fill, capped at GetMaxCollectedValueCount for the current
        /// slot level; CollectValues adds it to the product count and pays it out for stage and
        /// parking items.
        /// </summary>
        protected int mCollectedValueCount;
        /// <summary>
        /// Last seen value of 1 plus the number of counter slots whose remaining time went below 0;
        /// any change resets the counter to idle so the callout is evaluated again.
        /// </summary>
        protected int mWineCounterFlag;
        protected SCSpecialObjectStates mCurrentWorkingState;

        /// <summary>
        /// Serves both as the retry limit in GenerateIngredientForSlot and as the base delay in
        /// seconds between customer spawns.
        /// </summary>
        public const int SC_WINECTR_CUST_SPOWN_DURATION = 10;

        #region Constructors

        public SCSpecialObject(SCGameEntityTypes inEntityType, uint inEntityID, CRenderElement inRenderPartRef)
            : base(inEntityType, inEntityID, inRenderPartRef)
        {
            Initialize();
        }

        /// <summary>
        /// Resets every working field and replaces both lists, so the same code serves first
        /// construction and ReInitialize; slot records are built only for the counter subtype.
        /// </summary>
        private void Initialize()
        {
            mCurrentSlotLevel = 0;
            mCurrentStageLevel = 0;
            mCollectionStartTime = 0;
            mLastCollectedTime = 0;
            mNextCustomerTime = 0;
            mCurrentWorkingState = SCSpecialObjectStates.eSCSpecialObjectStateIdle;
            mCollectedValueCount = 0;
            mActors = new List<uint>();
            mWineCounterFlag = 0;
            mIsStateUpdated = false;
            mCheckForLevelBasedUnlock = true;
            mSlotProcessInfos = new List<SCSlotProcessInfo>();
            SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
            if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_SPECIAL_COUNTER &&
                mSlotProcessInfos.Count == 0)
            {
                // Builds one locked, empty record per configured slot; UnlockObject unlocks them
                // and GenerateIngredientForSlot fills in the ingredient and count.
                for (int lSlotCounter = 0; lSlotCounter < lUtilityItemRef.GetSlotInfos().Count; lSlotCounter++)
                {
                    SCSlotProcessInfo lSlotProcessInfo = new SCSlotProcessInfo();
                    lSlotProcessInfo.mIsUnlocked = false;
                    lSlotProcessInfo.mSelectedIngreID = 0;
                    lSlotProcessInfo.mSelectedNextIngreID = 0;
                    lSlotProcessInfo.mProcessStartTime = 0;
                    lSlotProcessInfo.mCurrentCapacity = 0;
                    lSlotProcessInfo.mSelectedCountToProcess = 0;
                    lSlotProcessInfo.mTotalProcessTime = 0;
                    lSlotProcessInfo.mTotalGainCount = 0;
                    lSlotProcessInfo.mRemainingTime = 0;
                    lSlotProcessInfo.mIsCustomerPresent = false;

                    mSlotProcessInfos.Add(lSlotProcessInfo);
                }
            }
        }

        /// <summary>
        /// Base state is reset first, then Initialize discards the old slot records and actor IDs
        /// by creating fresh lists.
        /// </summary>
        public override void ReInitialize()
        {
            base.ReInitialize();
            Initialize();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Slot records are cleared before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            mSlotProcessInfos.Clear();
            base.Dispose();
        }

        #endregion

        /// <summary>
        /// Sets eSCGameObjectStateOne before anything else, then restarts detail-schema visuals,
        /// prepares counter slots and finally redraws the terrain elements.
        /// </summary>
        public virtual void UnlockObject()
        {
            mObjectState = SCGameObjectStates.eSCGameObjectStateOne;

            SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
            // Detail-schema items restart from their initial visual state; clearing the guard lets
            // Update apply the next state's visuals once.
            if (lUtilityItemRef.UsesDetailSchema())
            {
                mIsStateUpdated = false;
                GotoInitialState();
            }

            if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_SPECIAL_COUNTER)
            {
                int lCurrentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                // Walks every slot record, pairing each with the slot info at the same index.
                for (int lSlotCounter = 0; lSlotCounter < mSlotProcessInfos.Count; lSlotCounter++)
                {
                    SCSlotInfo lSlotInfo = lUtilityItemRef.GetSlotInfos()[lSlotCounter];
                    SCSlotProcessInfo lSlotProcessInfo = mSlotProcessInfos[lSlotCounter];
                    // A still-locked slot gets its level check, the upgrade event and a fresh
                    // ingredient, whether or not the check unlocks it.
                    if (lSlotProcessInfo.mIsUnlocked == false)
                    {
                        // A slot unlocks once the player's level reaches its mUnlockLevel: an
                        // unlock level of 5 opens at level 5 but not at level 4.
                        lSlotProcessInfo.mIsUnlocked = lSlotInfo.mUnlockLevel <= lCurrentLevel ? true : false;
                        SCEventManager.Instance.SendNewWineCounterUpgradeEvent(lSlotInfo.mEntryRegion);
                        GenerateIngredientForSlot(lSlotCounter);
                    }

                    // Covers slots that were already unlocked, and retries any slot whose first
                    // pick produced no ingredient, for example when no fill info exists for the
                    // level.
                    if (lSlotProcessInfo.mSelectedNextIngreID == 0)
                    {
                        GenerateIngredientForSlot(lSlotCounter);
                    }
                }
            }

            // Redraws the visuals without the fade and shine animations.
            UpdateTheTerrainUI(false);
        }

        /// <summary>
        /// Picks a random ingredient for the slot from the current level's fill info and works out
        /// how many of it the slot's capacity holds, writing both into the slot record as the next
        /// selection. An out-of-range slot or missing fill info leaves the record untouched.
        /// </summary>
        public void GenerateIngredientForSlot(int inSlotId)
        {
            SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
            uint lSelectedIngID = 0;
            if (inSlotId < mSlotProcessInfos.Count)
            {
                int lCurrentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                SCSlotInfo lSlotInfo = lUtilityItemRef.GetSlotInfos()[inSlotId];
                SCWineCtrFillInfo lWineCounterFillInfo = SCWineCounterFillInfoManager.Instance.GetWineCouterFillInfo(lCurrentLevel);
                SCSlotProcessInfo lSlotProcessInfo = mSlotProcessInfos[inSlotId];
                if (lWineCounterFillInfo != null)
                {
                    int lTotalFitsInCounter = 0;
                    // Capacity grows by the level's rate for the slot's region: an initial
                    // capacity of 100 with a rate of 20 gives 120.
                    float lTotalCountInCounter = (float)lSlotInfo.mInitialCapacity;
                    if (lSlotInfo.mEntryRegion == SCDefaults.SC_WINECTR_SLOT_REGION_FRUIT)
                    {
                        lTotalCountInCounter += (lSlotInfo.mInitialCapacity * lWineCounterFillInfo.mFruitCountIncRete) / 100.0f;
                    }
                    else
                    {
                        lTotalCountInCounter += (lSlotInfo.mInitialCapacity * lWineCounterFillInfo.mRecipeCountIncRete) / 100.0f;
                    }
                    
                    int lTryCount = 0;
                    // Picks again at random while nothing fits, up to
                    // SC_WINECTR_CUST_SPOWN_DURATION tries.
                    do
                    {
                        // If the region matches neither branch or its list is empty,
                        // lSelectedIngID keeps the value from the previous try, starting at 0.
                        if (lSlotInfo.mEntryRegion == SCDefaults.SC_WINECTR_SLOT_REGION_FRUIT &&
                            lWineCounterFillInfo.mFruitList.Count > 0)
                        {
                            // Random.value scaled by the list length and truncated gives the
                            // index.
                            int lRndIndex = (int)(UnityEngine.Random.value * lWineCounterFillInfo.mFruitList.Count);
                            lSelectedIngID = (uint)lWineCounterFillInfo.mFruitList[lRndIndex];
                        }
                        else if (lSlotInfo.mEntryRegion == SCDefaults.SC_WINECTR_SLOT_REGION_RECIPE &&
                            lWineCounterFillInfo.mRecipeList.Count > 0)
                        {
                            int lRndIndex = (int)(UnityEngine.Random.value * lWineCounterFillInfo.mRecipeList.Count);
                            lSelectedIngID = (uint)lWineCounterFillInfo.mRecipeList[lRndIndex];
                        }

                        SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity(lSelectedIngID);
                        // An entity that cannot be found leaves the fit count unchanged, so the
                        // loop tries again.
                        if (lGameEntity != null)
                        {
                            int lTime = lGameEntity.GetBuildTime();
                            if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems &&
                                (lGameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig ||
                                 lGameEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree))
                            {
                                // Trees and bushes are measured by harvest time rather than build
                                // time.
                                lTime = lGameEntity.GetHarvestTime();
                            }
                            else if (lGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                            {
                                // A recipe's time also includes the build time of each associated
                                // item that is itself a recipe; associated items of other types
                                // add nothing.
                                int lAssociatedRecipeTime = 0;
                                List<SCAssociatedItemInfo> lItemInfos = lGameEntity.GetAssociatedItems();
                                for (int llCounter = 0; llCounter < lItemInfos.Count; llCounter++)
                                {
                                    SCGameEntity lAssociatedEntity = SCGameEntityManager.Instance.GetGameEntity((uint)lItemInfos[llCounter].mItemID);
                                    if (lAssociatedEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                                    {
                                        lAssociatedRecipeTime += lAssociatedEntity.GetBuildTime();
                                    }
                                }
                                lTime += lAssociatedRecipeTime;
                            }

                            // A capacity of zero or less forces a count of one.
                            if (lTotalCountInCounter <= 0.0f)
                            {
                                lTotalFitsInCounter = 1;
                            }

                            // Rounds capacity over time to the nearest whole number: capacity 120
                            // with a time of 30 gives 4, and with 50 gives floor(2.9) = 2. A time
                            // of 120 or more leaves the count at 0, and the loop tries again.
                            if (lTime < lTotalCountInCounter)
                            {
                                lTotalFitsInCounter = UnityEngine.Mathf.FloorToInt((lTotalCountInCounter / lTime) + 0.5f);
                            }
                        }

                        lTryCount++;
                    }
                    while (lTotalFitsInCounter <= 0 && lTryCount < SC_WINECTR_CUST_SPOWN_DURATION);

                    // Stored even when every try failed, in which case the count is 0 and the ID
                    // is the last one picked.
                    lSlotProcessInfo.mSelectedNextIngreID = lSelectedIngID;
                    lSlotProcessInfo.mSelectedCountToProcess = (uint)lTotalFitsInCounter;
                }
            }
        }

        /// <summary>
        /// Shows or hides the item's child elements for the current state; items without a detail
        /// schema instead get the image for mObjectState. inCanAnimate chooses fades with a shine
        /// effect over instant alpha changes.
        /// </summary>
        public virtual void UpdateTheTerrainUI(bool inCanAnimate)
        {
            SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
            CRenderElement lRenderElement = GetRenderElementRef();

            #region Objects with detail schema

            if (lUtilityItemRef.UsesDetailSchema())
            {
                // Maps output-place keys to lists of child element tags; missing keys and tags
                // without a child are skipped.
                Dictionary<string, List<int>> lOutputPlaces = lUtilityItemRef.GetOutputPlaces();
                if (lOutputPlaces.ContainsKey("locked"))
                {
                    List<int> lLockedTags = lOutputPlaces["locked"];
                    for (int lCtr = 0; lCtr < lLockedTags.Count; lCtr++)
                    {
                        CRenderElement lChildElement = lRenderElement.ChildWithTag(lLockedTags[lCtr]);
                        if (null != lChildElement)
                        {
                            lChildElement.SetIsVisible(false);
                        }
                    }
                }

                if (lOutputPlaces.ContainsKey("unlocked"))
                {
                    List<int> lUnLockedTags = lOutputPlaces["unlocked"];
                    for (int lCtr = 0; lCtr < lUnLockedTags.Count; lCtr++)
                    {
                        CRenderElement lChildElement = lRenderElement.ChildWithTag(lUnLockedTags[lCtr]);
                        if (null != lChildElement)
                        {
                            lChildElement.SetIsVisible(true);
                        }
                    }
                }

                // Each actor slot is hidden and cleared on every call, and a character is created
                // only while mActors is empty, so later calls keep the one already spawned.
                if (lOutputPlaces.ContainsKey("actor"))
                {
                    List<int> lActorTags = lOutputPlaces["actor"];
                    for (int lCtr = 0; lCtr < lActorTags.Count; lCtr++)
                    {
                        CRenderElement lChildElement = lRenderElement.ChildWithTag(lActorTags[lCtr]);
                        if (null != lChildElement)
                        {
                            lChildElement.SetIsVisible(false);
                            lChildElement.ClearGraphics();
                            lChildElement.SortingLayer = lRenderElement.SortingLayer;
                            Dictionary<uint, SCGameEntity> lCharacterEntities = null;
                            // Stage items draw from singers and counter items from bartenders; any
                            // other subtype leaves the slot hidden.
                            if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_STAGE)
                            {
                                lCharacterEntities = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeSinger);
                            }
                            else if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_SPECIAL_COUNTER)
                            {
                                lCharacterEntities = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeActor, (int)SCActorSubTypes.eSCActorTypeBarTender);
                            }

                            if (null != lCharacterEntities)
                            {
                                if (mActors.Count == 0)
                                {
                                    // The keys are copied into an array so a random position can
                                    // be indexed; the index is Random.value scaled by the entry
                                    // count and truncated.
                                    int lRndIndex = (int)(UnityEngine.Random.value * lCharacterEntities.Count);
                                    var distinctKeys = lCharacterEntities.Keys;
                                    uint[] charIDs = new uint[distinctKeys.Count];
                                    distinctKeys.CopyTo(charIDs, 0);
                                    SCCharacterEntity lCharEntity = (SCCharacterEntity)lCharacterEntities[charIDs[lRndIndex]];
                                    CRenderElement lCharacterElement = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                                    CSize charSize = lCharEntity.GetImageSize();
                                    lCharacterElement.SetFrame(CGeometry.CRectMake(0, 0, charSize.width, charSize.height));
                                    lCharacterElement.SetZOrder(lChildElement.GetZorder());
                                    // The negative x scale mirrors the character horizontally at
                                    // the tile map scale.
                                    lCharacterElement.SetScaleValue(CGeometry.CPointMake(-1 * SCDefaults.kTileMapTileScale, 1 * SCDefaults.kTileMapTileScale));
                                    lCharacterElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                    lChildElement.AddChild(lCharacterElement);
                                    lCharacterElement.SortingLayer = lChildElement.SortingLayer;
                                    SCCharacterObject lCharacterObj = new SCCharacterObject(lCharEntity.GetEntityType(), lCharEntity.GetEntityID(), lCharacterElement);
                                    // Registration lets later calls find the character by ID
                                    // through GetGameObjectFromId.
                                    SCGameObjectManager.Instance.RegisterGameObject(lCharacterObj);
                                    CRenderElement lBubbleElement = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                                    lBubbleElement.SetFrame(CGeometry.CRectMake(0, 0, charSize.width, charSize.height));
                                    lBubbleElement.SetTag(SCDefaults.SC_CHARACTER_BUBBLE_TAG);
                                    lCharacterElement.AddChild(lBubbleElement);
									lBubbleElement.Release();
                                    List<SCOutfitSetInfo> lOutfits = lCharEntity.GetOutfitSets();
                                    int lOutfitSetId = 0;
                                    if(lOutfits.Count > 0)
                                    {
                                        // A random outfit set is chosen only when the entity has
                                        // at least one; otherwise SetOutfitSetID is not called.
                                        lOutfitSetId = (int)(UnityEngine.Random.value * lOutfits.Count);
                                        lCharacterObj.SetOutfitSetID(lOutfitSetId);
                                    }
                                    lCharacterObj.SetTilePosition(new CPoint(0, 0));
                                    lCharacterObj.InitializeCharacterWithExpression("idle");
                                    SCUnityCharacterLoader.Instance.StartAnimation((int)lCharacterObj.GetObjectID());
                                    // mActors is cleared before adding, so it never holds more
                                    // than this one ID.
                                    mActors.Clear();
                                    mActors.Add(lCharacterObj.GetObjectID());
									lCharacterObj.Release();
                                }

                                // The slot becomes visible whenever a character set exists for the
                                // subtype, including calls that reuse the existing character.
                                lChildElement.SetIsVisible(true);
                                lChildElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                            }
                        }
                    }
                }

                // Keys of the form level_N show their elements once mCurrentSlotLevel reaches N:
                // with slot level 2, level_2 is shown and level_3 is hidden.
                if (CheckForLevelBasedUnlock())
                {
                    string lLevelUnlockKey = "level_";
                    foreach (KeyValuePair<string, List<int>> lEntry in lOutputPlaces)
                    {
                        // IndexOf returning 0 means the key starts with the prefix.
                        if (lEntry.Key.IndexOf(lLevelUnlockKey) == 0)
                        {
                            // Int32.Parse throws FormatException when the text after the prefix is
                            // not an integer.
                            int lUnlockingLevel =
                                Int32.Parse(lEntry.Key.Substring(lLevelUnlockKey.Length,
                                                                 lEntry.Key.Length - lLevelUnlockKey.Length));
                            List<int> lElementTags = lEntry.Value;
                            for (int lCtr = 0; lCtr < lElementTags.Count; lCtr++)
                            {
                                CRenderElement lChildElement = lRenderElement.ChildWithTag(lElementTags[lCtr]);
                                if (null != lChildElement)
                                {
                                    bool lIsVisibleState = lUnlockingLevel <= GetCurrentSlotLevel() ? true : false;
                                    lChildElement.SetIsVisible(lIsVisibleState);
                                    if (lIsVisibleState)
                                    {
                                        // When complete, visible elements that are also animation
                                        // place tags are hidden again; in other states their
                                        // animations resume, while hidden elements have theirs
                                        // paused.
                                        if (mCurrentWorkingState == SCSpecialObjectStates.eSCSpecialObjectStateComplete)
                                        {
                                            List<SCAnimationPlaceInfo> lPlaceInfos =
                                                lUtilityItemRef.GetAnimationPlaceInfos();
                                            for (int lCounter = 0; lCounter < lPlaceInfos.Count; lCounter++)
                                            {
                                                List<int> lAniTags = lPlaceInfos[lCounter].mTags;
                                                if (lAniTags.Contains(lElementTags[lCtr]))
                                                {
                                                    lChildElement.SetIsVisible(false);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            lChildElement.ResumeAnimations();
                                        }
                                    }
                                    else
                                    {
                                        lChildElement.PauseAnimations();
                                    }

                                    // Convert.ToInt32 gives 1 for visible and 0 for hidden; the
                                    // current alpha is truncated before the compare, so an alpha
                                    // of 0.5 counts as 0 and only a real flip triggers a change.
                                    int lAlphaValue = Convert.ToInt32(lIsVisibleState);
                                    if (lAlphaValue != (int)lChildElement.GetAlpha())
                                    {
                                        if (inCanAnimate)
                                        {
                                            // Finds the tile map scene through the main scene
                                            // component so the shine animation can be loaded into
                                            // its render scene.
                                            SCTileMapScene lTileMapScene = ((UnityEngine.Component)((UnityEngine.Component)CSceneManager.Instance().CurrentScene()).gameObject.GetComponent<SCMainScene>().GetTileMapScene()).gameObject.GetComponent<SCTileMapScene>();
                                            // Fades to the new alpha over half a second.
                                            CFadeAnimation lFAni = new CFadeAnimation().Init(0.5f, lAlphaValue);
                                            lChildElement.AddAnimation(lFAni);

                                            CRenderElement lShineElement = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                                            lShineElement.SetFrame(CGeometry.CRectMake(0, 0, 82, 90));
                                            lShineElement.SetZOrder(1);
                                            CRect shineFrame = lShineElement.GetFrame();
                                            // Centres the shine horizontally: a child 200 wide and
                                            // the 82-wide shine give x = 59.
                                            shineFrame.origin.x = (lChildElement.GetFrame().size.width - lShineElement.GetFrame().size.width) / 2;
                                            lShineElement.SetFrame(shineFrame);
                                            lChildElement.AddChild(lShineElement);  // Add it as sub render element on current attribute render element
											lShineElement.Release();

											lShineElement.SetIsVisible(true);
											lShineElement.SetAlpha(1);
                                            // RibbonBlastAnimDidEnd runs when the animation ends
                                            // and detaches the shine element.
                                            SCSchemaManager.Instance.LoadSpineAnimationForElement(lShineElement, lTileMapScene.renderScene, "terrain/ribbon_blast_anim",
                                                string.Empty, false, 0, RibbonBlastAnimDidEnd);
											lShineElement.SetScaleValue(CGeometry.CPointMake(0.25f, 0.25f));
                                        }
                                        else
                                        {
                                            // Without animation the alpha is set directly.
                                            lChildElement.SetAlpha(lAlphaValue);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            #region Objects without detail schema

            else if (null != lRenderElement)
            {
                lRenderElement.SetColor(SCDefaults.SC_WHITE_COLOR);
                lRenderElement.SetIsVisible(true);
                // The image path comes from the entity type and subtype, and the name from the
                // current object state; the two are joined with a slash.
                string lImagePath = SCGameEntityManager.Instance.GetImagePath(lUtilityItemRef.GetEntityType(),
                                                                              (int)
                                                                              lUtilityItemRef.GetEntitySubType());
                string lImageName = lUtilityItemRef.GetImageName((int)mObjectState);
                lImageName = lImagePath + "/" + lImageName;
                lRenderElement.SetGraphics(SCUtilities.GetStringArray(new[] { lImageName }));
            }

            #endregion
        }

        #region Stage Functions
        /// <summary>
        /// Advances the stage one step, and when the step count reaches the current slot's
        /// mInitialCapacity the slot level goes up and the count restarts. With a capacity of 3,
        /// three calls raise the slot level by one; once the slot level equals the number of slot
        /// infos, calls do nothing.
        /// </summary>
        public virtual void UpgradeStage()
        {
            SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
            List<SCSlotInfo> lLevelInfos = lUtilityItemRef.GetSlotInfos();
            if (mCurrentSlotLevel < lLevelInfos.Count)
            {
                SCSlotInfo lLevelInfo = lLevelInfos[mCurrentSlotLevel];
                mCurrentStageLevel++;
                if (mCurrentStageLevel >= lLevelInfo.mInitialCapacity)
                {
                    mCurrentSlotLevel++;
                    mCurrentStageLevel = 0;
                }
            }
        }
        #endregion

        #region Collect Values

        /// <summary>
        /// Returns the most a fill can accrue at a slot level counted from 1. A level from 1 to the
        /// slot count reads mMaxLimit of entry level - 1, a higher level reads the last entry, and
        /// 0 or below falls back to the item's XP gain; stage items then add the academy bonus.
        /// </summary>
        public int GetMaxCollectedValueCount(int inSlotLevel)
        {
            SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
            int lMaxCollectedValueCount = 0;
            if (null != lUtilityItemRef)
            {
                if (inSlotLevel > 0 && inSlotLevel <= lUtilityItemRef.GetSlotInfos().Count)
                {
                    SCSlotInfo lSlotInfo = lUtilityItemRef.GetSlotInfos()[inSlotLevel - 1];
                    lMaxCollectedValueCount = (int)lSlotInfo.mMaxLimit;
                }
                else if (null != lUtilityItemRef.GetSlotInfos() && inSlotLevel > lUtilityItemRef.GetSlotInfos().Count)
                {
                    lMaxCollectedValueCount = (int)lUtilityItemRef.GetSlotInfos()[lUtilityItemRef.GetSlotInfos().Count - 1].mMaxLimit;
                }
                else
                {
                    lMaxCollectedValueCount = lUtilityItemRef.GetXPGain();
                }

                // Bonus value from Academy
                if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_STAGE)
                {
                    int lBiasPerXPGainYield = SCAcademyManager.Instance().GetBonusPerForEntityWithId((int)SCGameEntityId.eSCGameEntityIdSinger);
                    // The bonus percent is applied and rounded: a maximum of 200 with a 15 percent
                    // bonus adds 30, giving 230.
                    int lBieasedXPGain = (int)UnityEngine.Mathf.RoundToInt(lMaxCollectedValueCount * (lBiasPerXPGainYield / 100.0f));
                    lMaxCollectedValueCount += lBieasedXPGain;
                }
            }
            return lMaxCollectedValueCount;
        }

        /// <summary>
        /// Pays out for the item's subtype and reports achievements and events. It then returns the
        /// item to idle with nothing accrued and no start time, so the next Update begins a new
        /// fill. For the counter subtype, inIndex selects the slot record whose gain is paid.
        /// </summary>
        public void CollectValues(UnityEngine.Vector3 inPosition, int inIndex = 0)
        {
            SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
            SCUserInterfaceScene lUserInterfaceSceneRef = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            // The product count grows by mCollectedValueCount for every subtype, before the
            // subtype-specific payout.
            SetProductCount(GetProductCount() + mCollectedValueCount);
            if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_STAGE)
            {
                // When the collectible list for the given subtype argument has an entry, the first
                // one is shown in the collected dialog instead of XP being granted.
                List<SCGameEntity> lCollectibles = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 10);
                if (lCollectibles.Count > 0)
                {
                    SCGameEntity lEntity = lCollectibles[0];
                    if (null != lEntity)
                    {
                        lUserInterfaceSceneRef.ShowCollectibleCollectedDialog(lEntity.GetEntityID(), mCollectedValueCount, false, false, 3);
                    }
                }
                else
                {
                    SCUserDetailsManager.Instance.AddXP(mCollectedValueCount);
                    lUserInterfaceSceneRef.ShowXpCollectingAnimation(inPosition, mCollectedValueCount);
                }

                SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCStarOfMelodies_I, mCollectedValueCount, true);
                SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCStarOfMelodies_II, mCollectedValueCount, true);
                SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCStarOfMelodies_III, mCollectedValueCount, true);
                SCEventManager.Instance.SendCollectSourceEvent((int)CollectionSource.Stage, mCollectedValueCount, (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
            }
            else if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_SPECIAL_COUNTER)
            {
                // The slot's own gain is paid here rather than mCollectedValueCount, so inIndex
                // must be a valid slot index.
                SCSlotProcessInfo lSlotProcessInfo = mSlotProcessInfos[inIndex];
                List<SCGameEntity> lCollectible = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 8);
                if (lCollectible.Count > 0)
                {
                    SCGameEntity lEntity = lCollectible[0];
                    if (null != lEntity)
                    {
                        lUserInterfaceSceneRef.ShowCollectibleCollectedDialog(lEntity.GetEntityID(), (int)lSlotProcessInfo.mTotalGainCount, false, true, 2);
                    }
                }
                else
                {
                    SCUserDetailsManager.Instance.AddToCoinsCount((int)lSlotProcessInfo.mTotalGainCount, false, false);
                    lUserInterfaceSceneRef.ShowCoinsCollectingAnimation(inPosition, (int)lSlotProcessInfo.mTotalGainCount);
                }

                SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCWineAndDine_I, lSlotProcessInfo.mTotalGainCount, true);
                SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCWineAndDine_II, lSlotProcessInfo.mTotalGainCount, true);
                SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCWineAndDine_III, lSlotProcessInfo.mTotalGainCount, true);
                SCEventManager.Instance.SendCollectSourceEvent((int)CollectionSource.FillWineCounter, (int)lSlotProcessInfo.mTotalGainCount, (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());

                int lBiasPerPremiumCoinYield = SCAcademyManager.Instance().GetBonusPerForEntityWithId(0x178a);
                float lGainWithoutBias = (float)lSlotProcessInfo.mTotalGainCount;
                // Recovers the bonus part already included in the gain: a gain of 120 with a 20
                // percent bonus gives 120 - 120 / 1.2 = 20, which is reported only when above 0.
                int lActBiasValue = UnityEngine.Mathf.RoundToInt(lGainWithoutBias - (lGainWithoutBias / (1 + (lBiasPerPremiumCoinYield / 100.0f))));
                if (lActBiasValue > 0)
                {
                    SCEventManager.Instance.SendCoinSourcesByLevelEvent((int)SCEventCoinSourcesByLevel.eSCEventCashSourcesByLevelAttributeSourceAcademyChefOther, lActBiasValue);
                }

                // Clears the finished run but keeps mIsUnlocked and the next selection
                // (mSelectedNextIngreID and mSelectedCountToProcess), so the slot is ready for
                // another run.
                lSlotProcessInfo.mSelectedIngreID = 0;
                lSlotProcessInfo.mProcessStartTime = 0;
                lSlotProcessInfo.mCurrentCapacity = 0;
                lSlotProcessInfo.mTotalProcessTime = 0;
                lSlotProcessInfo.mTotalGainCount = 0;
                lSlotProcessInfo.mRemainingTime = 0;
            }
            else if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_PARKING)
            {

                // Same collectible check as the other subtypes, with its own subtype argument;
                // otherwise the value is added as cash.
                List<SCGameEntity> lCollectible = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 7);
                if (lCollectible.Count > 0)
                {
                    SCGameEntity lEntity = lCollectible[0];
                    if (null != lEntity)
                    {
                        lUserInterfaceSceneRef.ShowCollectibleCollectedDialog(lEntity.GetEntityID(), mCollectedValueCount, false, false, 3);
                    }
                }
                else
                {
                    SCUserDetailsManager.Instance.AddToCashCount(mCollectedValueCount, false, false);
                    lUserInterfaceSceneRef.ShowCashCollectingAnimation(inPosition, mCollectedValueCount);
                }

                SCEventManager.Instance.SendCashSourcesByLevel((int)SCEventCashSourcesByLevel.eSCEventCashSourcesByLevelAttributeSourceParkingLot, mCollectedValueCount);
                SCEventManager.Instance.SendCollectSourceEvent((int)CollectionSource.Parking, mCollectedValueCount, (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
            }

            // Reset for all subtypes; idle makes Update restart timing for timed items and
            // evaluate the callout again for the counter.
            mCollectedValueCount = 0;
            mCollectionStartTime = 0;
            mCurrentWorkingState = SCSpecialObjectStates.eSCSpecialObjectStateIdle;
        }
        #endregion

        /// <summary>
        /// Switches to training and clears the guard, so Update hides the actor and callout once.
        /// </summary>
        public void SendActorForTraining()
        {
            mIsStateUpdated = false;
            mCurrentWorkingState = SCSpecialObjectStates.eSCSpecialObjectStateTraining;
        }

        /// <summary>
        /// Brings the actor back and resumes the fill without crediting time spent away. Both
        /// timing fields move forward by the gap since mLastCollectedTime, so their difference is
        /// kept: start 100 and last 160 with a return at 400 give start 340 and last 400.
        /// </summary>
        public void ReturnActorFromTraining()
        {
            mCurrentWorkingState = SCSpecialObjectStates.eSCSpecialObjectStateStarted;
            double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
            double lTrainingTime = lCurrentTime - mLastCollectedTime;
            // Zero means not running, so zero fields are left as they are.
            if (mLastCollectedTime > 0)
            {
                mLastCollectedTime += lTrainingTime;
            }

            if (mCollectionStartTime > 0)
            {
                mCollectionStartTime += lTrainingTime;
            }

            SCCharacterObject lActor = null;
            if (mActors.Count > 0)
            {
                // The cast assumes the registered object is an SCCharacterObject.
                lActor = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mActors[0]);
            }

            if (lActor != null)
            {
                lActor.ShowObject();
            }
        }

        #region Update Functions

        /// <summary>
        /// Does nothing until UnlockObject has set eSCGameObjectStateOne. Counter items track slot
        /// timers and the callout; other items with both a build time and an XP gain run the timed
        /// fill state machine.
        /// </summary>
        public override void Update(float inVal)
        {
            if (mObjectState == SCGameObjectStates.eSCGameObjectStateOne)
            {
                SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
                SCCharacterObject lActor = null;
                if (mActors.Count > 0)
                {
                    lActor = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mActors[0]);
                }

                double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
                if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_SPECIAL_COUNTER)
                {
                    // Stays true unless some running slot still has time left, including when no
                    // slot is running at all.
                    bool lIsAnyWineReady = true;
                    // Starts at 1 and counts slots whose remaining time is below 0: with three
                    // running slots and one overdue it becomes 2. A remaining time of exactly 0
                    // counts neither as overdue nor as still running.
                    int lActiveFlag = 1;
                    for (int lSlotCounter = 0; lSlotCounter < mSlotProcessInfos.Count; lSlotCounter++)
                    {
                        SCSlotProcessInfo lSlotProcessInfo = mSlotProcessInfos[lSlotCounter];
                        if (lSlotProcessInfo.mProcessStartTime > 0)
                        {
                            double lPassedTime = lCurrentTime - lSlotProcessInfo.mProcessStartTime;
                            // A start time in the future (the clock moved back) is reset so the
                            // slot counts as half done: with a total of 60, the start becomes now
                            // minus 30.
                            if (lPassedTime < 0)
                            {
                                lSlotProcessInfo.mProcessStartTime = lCurrentTime - (lSlotProcessInfo.mTotalProcessTime / 2.0);
                                lPassedTime = lCurrentTime - lSlotProcessInfo.mProcessStartTime;
                            }

                            lSlotProcessInfo.mRemainingTime = (int)(lSlotProcessInfo.mTotalProcessTime - lPassedTime);
                            if (lSlotProcessInfo.mRemainingTime < 0)
                            {
                                lActiveFlag++;
                            }

                            if (lIsAnyWineReady && lSlotProcessInfo.mRemainingTime > 0)
                            {
                                lIsAnyWineReady = false;
                            }
                        }
                    }

                    // A change in the overdue count outside training drops the counter to idle, so
                    // the block below shows or hides the callout.
                    if (mWineCounterFlag != lActiveFlag && mCurrentWorkingState != SCSpecialObjectStates.eSCSpecialObjectStateTraining)
                    {
                        mWineCounterFlag = lActiveFlag;
                        mCurrentWorkingState = SCSpecialObjectStates.eSCSpecialObjectStateIdle;
                    }

                    bool lUpdateState = false;
                    // Idle lasts a single call here: the callout is shown when any slot is
                    // overdue, and the state moves to half done until the flag changes again.
                    if (mCurrentWorkingState == SCSpecialObjectStates.eSCSpecialObjectStateIdle)
                    {
                        ShowCollectionCallout(mWineCounterFlag > 1);
                        mCurrentWorkingState = SCSpecialObjectStates.eSCSpecialObjectStateHalfDone;
                        lUpdateState = true;
                    }
                    else if (mCurrentWorkingState == SCSpecialObjectStates.eSCSpecialObjectStateTraining
                         && mIsStateUpdated == false && null != lActor)
                    {
                        ShowCollectionCallout(false);
                        lActor.HideObject();
                        mIsStateUpdated = true;
                    }

                    if (lUpdateState)
                    {
                        // With nothing still running the actor returns to the default expression;
                        // otherwise the work animation plays.
                        if (lIsAnyWineReady)
                        {
                            if (null != lActor && lActor.GetCurrentExpression() != SCDefaults.SC_DEFAULT_EXPRESSION_KEY)
                            {
                                lActor.SetCurrentExpression(SCDefaults.SC_DEFAULT_EXPRESSION_KEY);
                            }
                        }
                        else
                        {
                            PlayActorAnimation();
                        }
                    }
                }
                else if (lUtilityItemRef.GetBuildTime() > 0 && lUtilityItemRef.GetXPGain() > 0)
                {
                    List<SCSlotInfo> lSlotInfos = lUtilityItemRef.GetSlotInfos();
                    // Idle starts a new fill at the current time, with nothing accrued and the
                    // callout hidden.
                    if (mCurrentWorkingState == SCSpecialObjectStates.eSCSpecialObjectStateIdle)
                    {
                        mCollectionStartTime = lCurrentTime;
                        mLastCollectedTime = lCurrentTime;
                        mCurrentWorkingState = SCSpecialObjectStates.eSCSpecialObjectStateStarted;
                        mCollectedValueCount = 0;
                        mIsStateUpdated = false;
                        ShowCollectionCallout(false);
                    }
                    else if (mCurrentWorkingState == SCSpecialObjectStates.eSCSpecialObjectStateStarted ||
                             mCurrentWorkingState == SCSpecialObjectStates.eSCSpecialObjectStateHalfDone)
                    {
                        float lReductionPercentage = 1;
                        // GetMaxCollectedValueCount treats its argument as counted from 1,
                        // matching the mCurrentSlotLevel - 1 index used below.
                        int maxCollectedValueCount = GetMaxCollectedValueCount(mCurrentSlotLevel);
                        if (mCurrentSlotLevel > 0)
                        {
                            SCSlotInfo lLevelInfo = lSlotInfos[mCurrentSlotLevel - 1];
                            // The reduction value is the percentage of the build time that is
                            // removed; level 0 keeps the full time.
                            lReductionPercentage = (100 - (float)lLevelInfo.mCookTimeReduction) / 100;
                        }

                        int lBuildTime = (int)(lUtilityItemRef.GetBuildTime() * lReductionPercentage);
                        // A cook time reduction above 0 shortens the fill. Example: a build time
                        // of 600 with a reduction value of 50 gives 300 seconds; a max of 150 then
                        // gives 0.5 per second. A reduced build time of 0 gives an infinite rate.
                        float lGainRate = (float)maxCollectedValueCount / lBuildTime;
                        // Time since the fill began; a negative value (the clock moved back)
                        // restarts both timing fields at the current time.
                        int lDeductedTime = (int)(lCurrentTime - mCollectionStartTime);
                        if (lDeductedTime < 0)
                        {
                            mCollectionStartTime = lCurrentTime;
                            mLastCollectedTime = lCurrentTime;
                            lDeductedTime = (int)(lCurrentTime - mCollectionStartTime);
                        }

                        // lRemainingTime works out to the time not yet credited, the current time
                        // minus mLastCollectedTime.
                        int lElapsedTime = (int)(mLastCollectedTime - mCollectionStartTime);
                        int lRemainingTime = lDeductedTime - lElapsedTime;
                        // Credits whole units only. At 0.5 per second, 7 uncredited seconds give 3
                        // units and 1 wasted second, so mLastCollectedTime is set 1 second behind
                        // now and that second counts next time; below one unit nothing changes.
                        if (lGainRate * lRemainingTime >= 1)
                        {
                            int lCollectedValue = (int)(lGainRate * lRemainingTime);
                            int lWastedTime = (int)(lRemainingTime - (lCollectedValue / lGainRate));
                            mLastCollectedTime = lCurrentTime - lWastedTime;
                            mCollectedValueCount += lCollectedValue;
                            // Caps at the maximum, so any extra elapsed time is discarded.
                            if (mCollectedValueCount > maxCollectedValueCount)
                            {
                                mCollectedValueCount = maxCollectedValueCount;
                            }
                        }

                        // Started moves to half done at 50 percent of the maximum; a fill that
                        // reaches the maximum in one step still passes through half done first and
                        // completes on a later call.
                        float lHalfDoneValue = (float)mCollectedValueCount / maxCollectedValueCount;
                        if (mCurrentWorkingState == SCSpecialObjectStates.eSCSpecialObjectStateStarted
                            && lHalfDoneValue >= 0.5f)
                        {
                            mCurrentWorkingState = SCSpecialObjectStates.eSCSpecialObjectStateHalfDone;
                            GotoRunningState("loop", "end");
                            mIsStateUpdated = true;
                        }
                        else if (mCurrentWorkingState == SCSpecialObjectStates.eSCSpecialObjectStateHalfDone &&
                            mCollectedValueCount >= maxCollectedValueCount)
                        {
                            // Completion clears both timing fields and the guard, so the complete
                            // branch applies its visuals once.
                            mCurrentWorkingState = SCSpecialObjectStates.eSCSpecialObjectStateComplete;
                            mCollectionStartTime = 0;
                            mLastCollectedTime = 0;
                            mIsStateUpdated = false;
                        }
                        else if (mIsStateUpdated == false)
                        {
                            // Applies the running animation once for a fill that has not shown it
                            // yet, for example after returning from training.
                            GotoRunningState("loop", "end");
                            mIsStateUpdated = true;
                        }
                        // Runs on every call while filling, giving the random expression switches
                        // in PlayActorAnimation repeated chances.
                        PlayActorAnimation();
                    }
                    else if (mCurrentWorkingState == SCSpecialObjectStates.eSCSpecialObjectStateComplete)
                    {
                        // In a friend's scene the complete item keeps its working animation
                        // without a callout; in the player's own scene the actor goes back to the
                        // default expression and the callout is shown.
                        if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
                        {
                            if (mIsStateUpdated == false)
                            {
                                PlayActorAnimation();
                                GotoRunningState("loop", "end");
                                mIsStateUpdated = true;
                            }
                        }
                        else
                        {
                            if (null != lActor && lActor.GetCurrentExpression() != SCDefaults.SC_DEFAULT_EXPRESSION_KEY)
                            {
                                lActor.SetCurrentExpression(SCDefaults.SC_DEFAULT_EXPRESSION_KEY);
                            }

                            if (mIsStateUpdated == false)
                            {
                                ShowCollectionCallout(true);
                                GotoRunningState("loop", "end");
                                mIsStateUpdated = true;
                            }
                        }
                    }
                    else if (mCurrentWorkingState == SCSpecialObjectStates.eSCSpecialObjectStateTraining &&
                             mIsStateUpdated == false)
                    {
                        // Training hides the actor and callout and moves to the end state, once
                        // per entry into training.
                        if (null != lActor)
                        {
                            lActor.HideObject();
                        }

                        ShowCollectionCallout(false);
                        GotoEndState();
                        mIsStateUpdated = true;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Sets the actor's expression for the item's subtype; it changes only from the expressions
        /// it checks for, so an actor in any other expression is left alone.
        /// </summary>
        protected void PlayActorAnimation()
        {
            SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
            SCCharacterObject lActor = null;
            if (mActors.Count > 0)
            {
                lActor = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mActors[0]);
            }

            if (null != lActor)
            {
                if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_STAGE)
                {
                    // A stage actor switches from the default expression to singing.
                    if (lActor.GetCurrentExpression() == SCDefaults.SC_DEFAULT_EXPRESSION_KEY)
                    {
                        lActor.SetCurrentExpression(SCDefaults.SINGING_EXPRESSION_KEY);
                    }
                }
                else if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_SPECIAL_COUNTER)
                {
                    // A counter actor starts shaking from the default expression, then switches
                    // between shaking and tossing only on one specific random draw, so each call
                    // has a small chance of a switch.
                    int lRndCounter = (int)(UnityEngine.Random.value * 1000);
                    if (lActor.GetCurrentExpression() == SCDefaults.SC_DEFAULT_EXPRESSION_KEY)
                    {
                        lActor.SetCurrentExpression(SCDefaults.SHAKING_EXPRESSION_KEY);
                    }

                    if (lRndCounter == SCDefaults.SC_RANDOM_SHAKE_VALUE && lActor.GetCurrentExpression() == SCDefaults.TOSSING_EXPRESSION_KEY)
                    {
                        lActor.SetCurrentExpression(SCDefaults.SHAKING_EXPRESSION_KEY);
                    }
                    else if (lRndCounter == SCDefaults.SC_RANDOM_TOSS_VALUE && lActor.GetCurrentExpression() == SCDefaults.SHAKING_EXPRESSION_KEY)
                    {
                        lActor.SetCurrentExpression(SCDefaults.TOSSING_EXPRESSION_KEY);
                    }
                }
            }
        }

        /// <summary>
        /// Completion callback for the shine animation started in UpdateTheTerrainUI; it casts its
        /// argument to CRenderElement and detaches it, ignoring null.
        /// </summary>
        public void RibbonBlastAnimDidEnd(object inObj)
        {
            if (null != inObj)
            {
                CRenderElement lRenderElement = (CRenderElement)inObj;
                lRenderElement.RemoveFromParent();
            }
        }

        /// <summary>
        /// Schedules local notifications for work still in progress; the text is sent only when the
        /// localized lookup returns something other than the key itself, which is treated as
        /// missing.
        /// </summary>
        public void AddAnySpecialObjectLocalNotification()
        {
            SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
            if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_SPECIAL_COUNTER)
            {
                // One notification per counter slot still running, delayed by the mRemainingTime
                // that Update last computed.
                for (int lCounter = 0; lCounter < mSlotProcessInfos.Count; lCounter++)
                {
                    SCSlotProcessInfo lSlotProcessInfo = mSlotProcessInfos[lCounter];
                    if (lSlotProcessInfo.mRemainingTime > 0)
                    {
                        string lLocKey = SCDefaults.SC_LOCALNOTI_WINE_COUNTER_READY;
                        string lNotiText = CLocalizationManager.Instance().GetLocalizedStringForKey(lLocKey, string.Empty);
                        if (lNotiText != lLocKey)
                        {
                            SCLocalNotificationManager.Instance.GenerateLocalNotification(lNotiText, lSlotProcessInfo.mRemainingTime, 0);
                        }
                    }
                }
            }
            else
            {
                // Timed items estimate the time left from the reduced build time alone: a build
                // time of 600 with a reduction of 25 gives 450, and a fill started 100 seconds ago
                // leaves 350.
                List<SCSlotInfo> lSlotInfos = lUtilityItemRef.GetSlotInfos();
                double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
                if (mCurrentWorkingState == SCSpecialObjectStates.eSCSpecialObjectStateStarted ||
                            mCurrentWorkingState == SCSpecialObjectStates.eSCSpecialObjectStateHalfDone)
                {
                    float lReductionPercentage = 1;
                    if (mCurrentSlotLevel > 0)
                    {
                        SCSlotInfo lLevelInfo = lSlotInfos[mCurrentSlotLevel - 1];
                        lReductionPercentage = (100 - (float)lLevelInfo.mCookTimeReduction) / 100;
                    }

                    int lBuildTime = (int)(lUtilityItemRef.GetBuildTime() * lReductionPercentage);
                    int lDeductedTime = (int)(lCurrentTime - mCollectionStartTime);
                    int lRemainingTime = lBuildTime - lDeductedTime;
                    if (lRemainingTime > 0)
                    {
                        string lLocKey = string.Empty;
                        if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_STAGE)
                        {
                            lLocKey = SCDefaults.SC_LOCALNOTI_STAGE_READY;
                        }
                        else if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_SPECIAL_COUNTER)
                        {
                            lLocKey = SCDefaults.SC_LOCALNOTI_WINE_COUNTER_READY;
                        }
                        else if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_PARKING)
                        {
                            lLocKey = SCDefaults.SC_LOCALNOTI_PARKING_READY;
                        }

                        string lNotiText = CLocalizationManager.Instance().GetLocalizedStringForKey(lLocKey, string.Empty);
                        if (lNotiText != lLocKey)
                        {
                            SCLocalNotificationManager.Instance.GenerateLocalNotification(lNotiText, lRemainingTime, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the callout elements listed under SC_COLL_CALLOUT_KEY. When they are
        /// shown on an item of type eSCGameEntityTypeSpecial, it loads the subtype's callout schema
        /// and restarts the bounce animation.
        /// </summary>
        public void ShowCollectionCallout(bool inVal)
        {
            SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
            Dictionary<string, List<int>> lOutputPlaces = lUtilityItemRef.GetOutputPlaces();
            foreach (KeyValuePair<string, List<int>> lEntry in lOutputPlaces)
            {
                if (lEntry.Key == SCDefaults.SC_COLL_CALLOUT_KEY)
                {
                    List<int> lElementTags = lEntry.Value;
                    for (int lCtr = 0; lCtr < lElementTags.Count; lCtr++)
                    {
                        CRenderElement lChildElement = mRenderElementRef.ChildWithTag(lElementTags[lCtr]);
                        if (null != lChildElement)
                        {
                            lChildElement.SetIsVisible(inVal);
                            if (lChildElement.IsVisible() && GetGameEntityRef().GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeSpecial)
                            {
                                if (GetGameEntityRef().GetEntitySubType() == SCDefaults.SC_UTILITY_STAGE)
                                {
                                    // The schema is loaded only when the element already has a sub
                                    // element list.
                                    if (lChildElement.GetSubElements() != null)
                                    {
                                        SCSchemaManager.Instance.LoadSceneSchemaForElement(lChildElement, SCGameObjectManager.Instance.GetTileMapScene().renderScene, SCDefaults.SING_COLLECTION_CALLOUT_PATH);
                                        lChildElement.ClearGraphics();
                                        lChildElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                    }
                                }
                                else if (GetGameEntityRef().GetEntitySubType() == SCDefaults.SC_UTILITY_SPECIAL_COUNTER)
                                {
                                    if (lChildElement.GetSubElements() != null)
                                    {
                                        SCSchemaManager.Instance.LoadSceneSchemaForElement(lChildElement, SCGameObjectManager.Instance.GetTileMapScene().renderScene, SCDefaults.WINE_COLLECTION_CALLOUT_PATH);
                                        lChildElement.ClearGraphics();
                                        lChildElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                                    }

                                    // Every sub element of the counter callout is made visible and
                                    // updated each time the callout shows.
                                    List<CRenderElement> lCollCalloutSubElms = lChildElement.GetSubElements();
                                    if (null != lCollCalloutSubElms)
                                    {
                                        for (int llCounter = 0; llCounter < lCollCalloutSubElms.Count; llCounter++)
                                        {
                                            lCollCalloutSubElms[llCounter].SetIsVisible(true);
                                            CRenderElement.UpdateElement(lCollCalloutSubElms[llCounter]);
                                        }
                                    }
                                }

                                // Existing animations are removed before the bounce is loaded
                                // again.
                                lChildElement.RemoveAllAnimations();
                                SCSchemaManager.Instance.LoadGuideAnimationForElement(lChildElement, SCDefaults.BOUNCE_ANIMATION_PATH);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spawns at most one customer per call, for the first unlocked, running slot that has time
        /// left and no customer, then schedules the next spawn.
        /// </summary>
        public void ShowCustomersForUnlockedCounter()
        {
            SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
            double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
            // Spawning is allowed when no time is scheduled (0) or the scheduled time has passed.
            bool lSetNewCustomer = mNextCustomerTime > 0 ? (mNextCustomerTime < lCurrentTime) : true;
            if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_SPECIAL_COUNTER &&
                lSetNewCustomer)
            {
                for (int lSlotCounter = 0; lSlotCounter < mSlotProcessInfos.Count; lSlotCounter++)
                {
                    SCSlotProcessInfo lSlotProcessInfo = mSlotProcessInfos[lSlotCounter];
                    if (lSlotProcessInfo.mIsUnlocked &&
                        lSlotProcessInfo.mProcessStartTime > 0 &&
                        lSlotProcessInfo.mRemainingTime > 0 &&
                        lSlotProcessInfo.mIsCustomerPresent == false &&
                        lSetNewCustomer)
                    {
                        SCCustomerManager.Instance.SpawnNewCustomerForWineCounter(GetObjectID(), lSlotCounter);
                        lSlotProcessInfo.mIsCustomerPresent = true;
                        int lFinalDelay = SC_WINECTR_CUST_SPOWN_DURATION;
                        int lHalfOfDelay = lFinalDelay / 2;
                        // The delay is 10 plus a random offset between -5 and 5, truncated toward
                        // zero: a Random.value of 0 gives 5 seconds, and 0.73 gives 10 + 2 = 12.
                        int lRndValue = (int)(UnityEngine.Random.value * lFinalDelay - lHalfOfDelay);
                        lFinalDelay += lRndValue;
                        mNextCustomerTime = lCurrentTime + lFinalDelay;
                        // Clearing the flag stops the loop from spawning for later slots in the
                        // same call.
                        lSetNewCustomer = false;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the slot as free of a customer so ShowCustomersForUnlockedCounter can spawn
        /// another; it does nothing for other subtypes, for indexes at or beyond the slot count, or
        /// for locked slots.
        /// </summary>
        public void LeaveCustomerFromPosition(int inIndex)
        {
            SCUtilityItem lUtilityItemRef = (SCUtilityItem)GetGameEntityRef();
            if (lUtilityItemRef.GetEntitySubType() == SCDefaults.SC_UTILITY_SPECIAL_COUNTER &&
                inIndex < mSlotProcessInfos.Count)
            {
                SCSlotProcessInfo lSlotProcessInfo = mSlotProcessInfos[inIndex];
                if (lSlotProcessInfo.mIsUnlocked &&
                    lSlotProcessInfo.mIsCustomerPresent)
                {
                    lSlotProcessInfo.mIsCustomerPresent = false;
                }
            }
        }

        #region "Getters and Setters"

        /// <summary>
        /// Returns the live list, so callers change the same records that Update and CollectValues
        /// use.
        /// </summary>
        public List<SCSlotProcessInfo> GetSlotProcessInfos()
        {
            return mSlotProcessInfos;
        }

        public int GetCurrentSlotLevel()
        {
            return mCurrentSlotLevel;
        }

        /// <summary>
        /// There is no range check; the value is used directly as a slot-info index by UpgradeStage
        /// and Update.
        /// </summary>
        public void SetCurrentSlotLevel(int inVal)
        {
            mCurrentSlotLevel = inVal;
        }

        public int GetCurrentStageLevel()
        {
            return mCurrentStageLevel;
        }

        public void SetCurrentStageLevel(int inVal)
        {
            mCurrentStageLevel = inVal;
        }

        public double GetCollectionStartTime()
        {
            return mCollectionStartTime;
        }

        /// <summary>
        /// Setting 0 marks no fill as running for ReturnActorFromTraining.
        /// </summary>
        public void SetCollectionStartTime(double inVal)
        {
            mCollectionStartTime = inVal;
        }

        public SCSpecialObjectStates GetCurrentWorkingState()
        {
            return mCurrentWorkingState;
        }

        /// <summary>
        /// The working state drives Update's branches; setting it here leaves mIsStateUpdated
        /// unchanged.
        /// </summary>
        public void SetCurrentWorkingState(SCSpecialObjectStates inVal)
        {
            mCurrentWorkingState = inVal;
        }

        /// <summary>
        /// Setting false skips the level_ key handling in UpdateTheTerrainUI.
        /// </summary>
        public void SetCheckForLevelBasedUnlock(bool inVal)
        {
            mCheckForLevelBasedUnlock = inVal;
        }

        public bool CheckForLevelBasedUnlock()
        {
            return mCheckForLevelBasedUnlock;
        }

        public int GetCollectedValueCount()
        {
            return mCollectedValueCount;
        }

        public void SetCollectedValueCount(int inVal)
        {
            mCollectedValueCount = inVal;
        }

        public double GetLastCollectedTime()
        {
            return mLastCollectedTime;
        }

        public void SetLastCollectedTime(double inVal)
        {
            mLastCollectedTime = inVal;
        }

        #endregion
    }
}
