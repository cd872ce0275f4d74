/*
 * Spawns and moves the traffic that walks or drives along configured paths on the tile map:
 * objects in public traffic regions, vehicles heading into free parking-lot slots, and a seasonal
 * gift-box walker. A lazily created singleton keeps a count of moving objects for each region and
 * two countdown timers; UpdateTraffic runs the timers down and calls PopulateParkingLotTraffic or
 * PopulateOutsideTraffic when they expire. Each spawn expands a region path into unit tile steps
 * with GetActualPathToTravel, converts them to render points with GetRenderPointsForPath, creates
 * the object with SpawnOutsideElement and hands the points to MakeOutsideElementFollowPath. The
 * follow-path animation then calls StartingToFollowPath, ReachedIntermediatePointOfPath and
 * ReachedEndOfPath. These raise the region count, turn and re-sort the object at each step, and
 * finally unregister it, lower the count and set outside population to run again.
 */
namespace StarChef
{
    using Neuron;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Spine.Unity;
    using UnityEngine;

    public class SCTrafficManager
    {
        /// <summary>
        /// Region number mapped to how many objects in it have started following a path.
        /// StartingToFollowPath adds one and ReachedEndOfPath removes one, so objects that were
        /// spawned but whose animation has not started yet are not counted.
        /// </summary>
        private Dictionary<uint, uint> mRegionTraffic;
        /// <summary>
        /// Tells UpdateTraffic to run PopulateOutsideTraffic once mOutsideCharacterDelay expires.
        /// It is set when an object (other than subtype 4) finishes its path or no outside-traffic
        /// entities are found, and cleared when AddOutsideElementToRegion finds an unused path.
        /// </summary>
        private bool mShouldTryToPopulateOutsideTraffic;
        /// <summary>
        /// Seconds left before the next outside-population attempt. It counts down in UpdateTraffic
        /// and is reset to TRAFFIC_SPAWN_DELAY after each attempt.
        /// </summary>
        private float mOutsideCharacterDelay;
        private static SCTrafficManager instance;
        /// <summary>
        /// Seconds left before the next parking-lot population attempt. It is handled the same way
        /// as mOutsideCharacterDelay, but the parking-lot attempt does not wait for a flag.
        /// </summary>
        private float mTrafficDelay;
        /// <summary>
        /// Static count of vehicle path starts, used only to space out the horn sound in
        /// StartingToFollowPath. The constructor and DeleteInstance reset it to zero.
        /// </summary>
        private static int count;
        /// <summary>
        /// Interval that both countdowns reset to: 2 seconds normally, or 120 on low-end devices.
        /// </summary>
        private float TRAFFIC_SPAWN_DELAY;
        /// <summary>
        /// Public switch for parking-lot spawning. PopulateParkingLotTraffic clears it when the
        /// parking-lot state is not 0, after which UpdateTraffic stops trying.
        /// </summary>
        public bool mPopulateParkingLotTraffic;

        //Happy holidays 
        private bool mHasGiftBoxGenerated;
        /// <summary>
        /// Render element that ShowRibonBlastAnim attaches the ribbon animation to; while it is
        /// null that method does nothing.
        /// </summary>
        CRenderElement giftRenderPart;
        /// <summary>
        /// Set back to true by RibbonFlyAnimDidEnd when the ribbon animation finishes.
        /// </summary>
        private bool mDidRibbonflyAnimEnd;
        public SCTrafficManager()
        {
            mRegionTraffic = new Dictionary<uint, uint>();
            mShouldTryToPopulateOutsideTraffic = false;
            mPopulateParkingLotTraffic = true;
            mTrafficDelay = 0;
            mOutsideCharacterDelay = 0;
            count = 0;
            TRAFFIC_SPAWN_DELAY = 2f;
            // On low-end devices the two countdowns also start at the long interval, so the first
            // spawn waits 120 seconds. Otherwise they start at 0 and the first UpdateTraffic call
            // spawns at once.
            if (SCUtilities.IsDeviceConsideredLowEnd()) // For low end devices
            {
                TRAFFIC_SPAWN_DELAY = 120f;
                mTrafficDelay = TRAFFIC_SPAWN_DELAY;
                mOutsideCharacterDelay = TRAFFIC_SPAWN_DELAY;
            }
            mHasGiftBoxGenerated = false;
            giftRenderPart = null;
            mDidRibbonflyAnimEnd = true;
        }

        /// <summary>
        /// Creates the manager on first access. No locking is done, so the first access is expected
        /// to come from a single thread.
        /// </summary>
        public static SCTrafficManager Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = new SCTrafficManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Resets the state of the existing instance instead of discarding it, so later Instance
        /// calls return the same object with its counts cleared. TRAFFIC_SPAWN_DELAY goes back to 2
        /// here whatever the device class.
        /// </summary>
        public void DeleteInstance()
        {
            mRegionTraffic.Clear();
            mShouldTryToPopulateOutsideTraffic = false;
            mTrafficDelay = 0;
            mOutsideCharacterDelay = 0;
            count = 0;
            TRAFFIC_SPAWN_DELAY = 2f;
            giftRenderPart = null;
            mDidRibbonflyAnimEnd = true;
        }

        /// <summary>
        /// Will-start callback from MakeOutsideElementFollowPath. The animation receiver's tag is
        /// the object ID, which leads back to the game object and its terrain group. From this
        /// point the object counts toward its region's traffic limit.
        /// </summary>
        public void StartingToFollowPath(object inObject)
        {
            CRenderElement ele = ((CAnimation)inObject).GetAnimationReceiver();
            SCGameObject go = SCGameObjectManager.Instance.GetGameObjectFromId((uint)ele.GetTag());
            AddToTrafficCountForRegion((uint)go.GetTerrainGroupID());

            SCGameEntity entity = go.GetGameEntityRef();
            // Vehicles (subtypes 2 and 3) get their cart loop animation and horn only after level
            // 5; the region count above is raised at any level.
            if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() > 5)
            {
                if (entity.GetEntitySubType() == 2 || entity.GetEntitySubType() == 3)
                {

                    SkeletonAnimation skeletonAni = null;
                    // Expects a hierarchy of parent, then first child, then cart child holding the
                    // SkeletonAnimation. The childCount > 1 test guards the GetChild(0) calls, and
                    // "loop" is played only if the skeleton data defines it.
                    if (go.GetRenderElementRef().mParGameObject != null && go.GetRenderElementRef().mParGameObject.transform.childCount > 1)
                    {
                        GameObject firstChild = go.GetRenderElementRef().mParGameObject.transform.GetChild(0).gameObject;
                        GameObject cartChild = firstChild.transform.GetChild(0).gameObject;
                        skeletonAni = cartChild.GetComponent<SkeletonAnimation>();
                        if (skeletonAni != null)
                        {

                            if (skeletonAni.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop") != null)
                            {
                                skeletonAni.state.SetAnimation(0, "loop", true);
                            }
                        }
                    }
                    count++;
                    // The horn plays on the 25th vehicle start and then on every multiple of 75:
                    // 25, 75, 150, 225 and so on.
                    if (count == 25 || (count > 74 && count % 75 == 0))
                    {
                        SCAudioManager.SC_PLAY_SFX("ahooga_horn_48k");
                    }
                }
            }
        }

        /// <summary>
        /// Did-end callback. The region is read before UnregisterGameObject, so the count is
        /// lowered for the region the object belonged to.
        /// </summary>
        public void ReachedEndOfPath(object inObject)
        {
            CRenderElement ele = ((CAnimation)inObject).GetAnimationReceiver();
            SCGameObject go = SCGameObjectManager.Instance.GetGameObjectFromId((uint)ele.GetTag());
            uint regionNum = (uint)go.GetTerrainGroupID();
            SCGameObjectManager.Instance.UnregisterGameObject(go);
            ReduceTrafficCountForRegion(regionNum);

            // Any object except subtype 4 that leaves the map sets outside population to run again
            // at the next timer expiry.
            if (go.GetGameEntityRef().GetEntitySubType() != 4)
            {               
                mShouldTryToPopulateOutsideTraffic = true;
            }
        }

        /// <summary>
        /// Part-followed callback, called as each path point is reached. It turns the render-space
        /// point back into a tile by adding the draw offset that GetRenderPointsForPath subtracted.
        /// It then updates the tile position and uses x + y of that tile as the z order, the same
        /// rule SpawnOutsideElement uses at spawn time.
        /// </summary>
        public void ReachedIntermediatePointOfPath(object inInfo)
        {
            NextPathSegmentEndedInfo info = (NextPathSegmentEndedInfo)inInfo;
            CPoint pos = info.mNextPoint;
            SCGameObject go = SCGameObjectManager.Instance.GetGameObjectFromId(info.mRenderElementTag);
            CRenderElement ele = go.GetRenderElementRef();
            SCGameEntity entity = go.GetGameEntityRef();
            SCTileMapScene tileScene = SCUserInterfaceManager.Instance().GetGameScene();
            CTileMap tileMapInfo = tileScene.GetTileMapInfo();
            CRenderElement zordereEle = tileMapInfo.GetTileMapLayerRenderElement("Objects");
            CPoint drawOffset = entity.GetDrawOffset(0);
            CPoint finalCoord = CGeometry.CPointMake(pos.x + drawOffset.x, pos.y + drawOffset.y);
            CPoint newTilePos = tileMapInfo.TileCoordForPosition(finalCoord);
            CPoint scaleVal = ele.GetScaleValue();
            go.SetTilePosition(newTilePos);
            ele.SetZOrder((int)newTilePos.x + (int)newTilePos.y);

            if (entity.GetEntitySubType() == 2 || entity.GetEntitySubType() == 3)
            {
                // Comparing the next point with the current frame origin gives the direction of
                // travel. Moving to a smaller y flips a vehicle; moving to a larger or equal y
                // unflips it.
                if (pos.y < ele.GetFrame().origin.y)
                {
                    if (!go.GetIsObjectFlipped())
                    {
                        go.SetIsObjectFlipped(true);
                    }
                }
                else
                {
                    if (go.GetIsObjectFlipped())
                    {
                        go.SetIsObjectFlipped(false);
                    }
                }
                bool facingPositive = false;
                // Moving left gives a positive x scale and moving right a negative one. If x is
                // unchanged, the scale is kept and facingPositive stays false.
                if (pos.x < ele.GetFrame().origin.x)
                {
                    ele.SetScaleValue(CGeometry.CPointMake(Math.Abs(scaleVal.x), Math.Abs(scaleVal.y)));
                    facingPositive = true;
                }
                else if(pos.x > ele.GetFrame().origin.x)
                {
                    ele.SetScaleValue(CGeometry.CPointMake(-Math.Abs(scaleVal.x), Math.Abs(scaleVal.y)));
                }

                SkeletonAnimation skeletonAni = null;
                if (ele.mParGameObject != null && ele.mParGameObject.transform.childCount > 1)
                {
                    GameObject firstChild = ele.mParGameObject.transform.GetChild(0).gameObject;
                    GameObject cartChild = firstChild.transform.GetChild(0).gameObject;
                    skeletonAni = cartChild.GetComponent<SkeletonAnimation>();
                    if (skeletonAni != null)
                    {
                        if (skeletonAni.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop") != null)
                        {
                            skeletonAni.state.SetAnimation(0, "loop", true);
                        }
                    }

                    // The cart child's own x scale is set to the same sign as facingPositive. When
                    // x did not change, facingPositive is false, so the cart gets a negative x
                    // scale even though the parent scale was left alone.
                    if (firstChild != null && firstChild.transform.childCount > 0 && firstChild.transform.GetChild(0).GetComponent<SkeletonAnimation>() != null)
                    {
                        Vector3 cartScale = firstChild.transform.localScale;
                        if (facingPositive)
                        {
                            cartScale.x = Mathf.Abs(cartScale.x);
                        }
                        else
                        {
                            cartScale.x = -Mathf.Abs(cartScale.x);
                        }
                        firstChild.transform.localScale = cartScale;
                    }                   
                }
            }
            else
            {
                if (pos.x < ele.GetFrame().origin.x)
                {
                    ele.SetScaleValue(CGeometry.CPointMake(Math.Abs(scaleVal.x), Math.Abs(scaleVal.y)));                    
                }
                else if (pos.x > ele.GetFrame().origin.x)                    
                {
                    ele.SetScaleValue(CGeometry.CPointMake(-Math.Abs(scaleVal.x), Math.Abs(scaleVal.y)));                    
                }
            }

            // Re-sorts the Objects layer after the z order change so draw order follows the new
            // tile.
            zordereEle.Sort();

            if (SCGameVariablesConfigManager.Instance().GetIsHalloweenThemeActive())
            {
            }
        }
        
        #region Parking Lot
        /// <summary>
        /// Spawns vehicles into free parking slots. Only parking-lot state 0, an existing and
        /// unlocked parking lot, and a slot level above 0 allow spawning. Any other state turns
        /// parking-lot spawning off for good through mPopulateParkingLotTraffic.
        /// </summary>
        public void PopulateParkingLotTraffic()
        {
            SCUserParkingLotInfo info = SCUserDetailsManager.Instance.GetParkingLotInfo();
            if (info.GetState() == 0)
            {
                List<SCGameObject> parkingLots = SCGameObjectManager.Instance.GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeSpecial, (uint)SCTerrainGroups.eParkingLot);
                if (parkingLots.Count != 0)
                {
                    if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked((int)SCTerrainGroups.eParkingLot))
                    {
                        SCParkingLotObject parkingLotGo = (SCParkingLotObject)parkingLots[0];
                        SCUtilityItem parkingLotUI = (SCUtilityItem)parkingLotGo.GetGameEntityRef();
                        if (parkingLotGo.GetCurrentSlotLevel() > 0) // Means if at least one spae is available
                        {
                            List<int> freeSlots = new List<int>();
                            // Collects slot indexes 0 to slot level minus 1 as long as the lot has
                            // any slot infos. Whether each slot is actually free is checked later,
                            // in the loop below, after shuffling.
                            for (int index = 0; index < parkingLotGo.GetCurrentSlotLevel(); ++index)
                            {
                                if (parkingLotUI.GetSlotInfos().Count > 0)
                                {
                                    freeSlots.Add(index);
                                }
                            }

                            // Shuffling makes the slot tried first random rather than always slot
                            // 0.
                            random_shuffle(freeSlots);

                            for (int index = 0; index < freeSlots.Count; ++index)
                            {
                                SCParkingSlotObject emptySlot = parkingLotGo.GetParkingSlot(freeSlots[index]);
                                SCSlotInfo slotInfo = parkingLotUI.GetSlotInfos()[freeSlots[index]];
                                // IsAnyVehicleMoving is checked for every slot. If the vehicle
                                // just spawned reports IsFollowPathOn, the remaining slots are
                                // skipped in this pass.
                                if (emptySlot != null && slotInfo != null && emptySlot.IsFree() && !IsAnyVehicleMoving())
                                {
                                    List<int> regionForPath = new List<int>();
                                    regionForPath.Add(parkingLotUI.GetEntryRegion());
                                    regionForPath.Add(slotInfo.mEntryRegion);
                                    // Only entities that can be placed in both the lot entry
                                    // region and the slot entry region are candidates.
                                    List<SCTiledGameEntity> allowedGameEntities = GetAllowedGameEntities(regionForPath);
                                    if (allowedGameEntities.Count != 0)
                                    {
                                        // Paths from the entry region that end where a slot-region
                                        // path begins are joined into one route; one of them is
                                        // picked at random.
                                        List<List<CPoint>> finalPaths = GetCombinedPaths((uint)parkingLotUI.GetEntryRegion(), (uint)slotInfo.mEntryRegion);
                                        if (finalPaths.Count != 0)
                                        {
                                            int randPathNumber = UnityEngine.Random.Range(0, finalPaths.Count);
                                            List<CPoint> finalPath = finalPaths[randPathNumber];

                                            List<CPoint> actualPath = GetActualPathToTravel(finalPath);                                          
                                            // Random.value times the count picks a uniform index.
                                            // For example, 0.6 with 5 entities gives index 3.
                                            SCTiledGameEntity randomEntity = allowedGameEntities[(int)(UnityEngine.Random.value * allowedGameEntities.Count)];

                                            SCVehicle vehicle = (SCVehicle)SpawnOutsideElement(randomEntity.GetEntityID(), actualPath[0]);
                                            if (vehicle != null)
                                            {
                                                // The vehicle is recorded with the entry region and
                                                // the index of the combined path, and the slot and
                                                // vehicle store each other's IDs. This is what
                                                // IsAlreadyExistsTrafic and the slot bookkeeping
                                                // later see.
                                                vehicle.SetTerrainGroupID(parkingLotUI.GetEntryRegion());
                                                vehicle.SetIndexOfSubItem(randPathNumber);
                                                emptySlot.SetVehicleID((int)vehicle.GetObjectID());
                                                vehicle.SetParkingSlotID(emptySlot.GetID());


                                                vehicle.SetPath(actualPath);
                                                vehicle.SetFollowPathOn();

                                                SCGameObjectManager.Instance.SwitchMode(vehicle);
                                                vehicle.Release();
                                            }
                                        }																				
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                mPopulateParkingLotTraffic = false;
            }
        }

        #endregion
        #region happy holiday
        /// <summary>
        /// Shows the seasonal gift walker. Collectible state 3 is accepted only in the player's own
        /// scene and state 4 only in a friend's scene; any other combination does nothing.
        /// </summary>
        public void ActivateHalloweenThemeInTerrain(CPoint giftBoxPosition, int inCollectibleState)
        {
            bool isAcceptableSeason = false;
            mDidRibbonflyAnimEnd = true;
            if (inCollectibleState == 3 && SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                isAcceptableSeason = true;
            }
            else if (inCollectibleState == 4 && SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
            {
                isAcceptableSeason = true;
            }
            if (isAcceptableSeason)
            {
                // Traffic region 31 supplies the gift walker's path; only its first path is used.
                SCTrafficRegion giftRegion = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(31);
                mHasGiftBoxGenerated = false;
                if (giftRegion != null)
                {
                    List<CPoint> path = giftRegion.mRegionPaths[0];
                    List<CPoint> actualPath = new List<CPoint>();
                    actualPath = GetActualPathToTravel(path);
                    uint inGameEntityID = 13007;
                    List<CPoint> renderPointsForPath = GetRenderPointsForPath(inGameEntityID, actualPath);
                    SCGameEntity giftEntity = SCGameEntityManager.Instance.GetGameEntity(inGameEntityID);
                    // The gift object is created directly with GetNewTiledGameObject rather than
                    // SpawnOutsideElement. Its terrain group is set to 31, so its start and end
                    // callbacks count it under that region.
                    SCGameObject go = SCGameObjectManager.Instance.GetNewTiledGameObject(actualPath[0], (SCGameEntityTypes)giftEntity.GetEntityType(), giftEntity.GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero);
                    float givenScale = 0f;
                    Vector3 scaleObj = new Vector3(givenScale, -givenScale, 1.0f);
                    if (go != null)
                    {
                        go.GetRenderElementRef().mParGameObject.GetComponentInChildren<SkeletonAnimation>().transform.localScale = scaleObj;
                    }

                    if (go != null)
                    {
                        go.SetTerrainGroupID(31);
                        go.SetIndexOfSubItem(0);
                        MakeOutsideElementFollowPath(go.GetObjectID(), renderPointsForPath);
                        // The camera is moved to the gift-box position shifted by -8 in x and -10
                        // in y.
                        CPoint adjustedPos = giftBoxPosition;
                        adjustedPos.x -= 8;
                        adjustedPos.y -= 10;
                        SCUserInterfaceManager.Instance().GetGameScene().MoveToPoint(adjustedPos, null, true);
                        SCGameObjectManager.Instance.SwitchMode(go);
                        go.Release();
                    }
                }
            }
        }
        #endregion
        public void PopulateOutsideTraffic()
        {
            PopulateOutsideTraffic(false);
        }
            /// <summary>
            /// Walks every configured traffic region. Regions with a traffic limit above zero and
            /// the public bit set in their type mask are asked for up to mMaxRegionTraffic new
            /// objects.
            /// </summary>
            public void PopulateOutsideTraffic(bool inShouldAddInMiddleOfPath = false)
        {
            List<SCTrafficRegion> regions = SCTrafficDetailsConfigManager.Instance.GetTrafficRegions();

            for (int index = 0; index < regions.Count; ++index)
            {
                SCTrafficRegion currentReg = regions[index];
                // mType is a bit mask; AND-ing with the public flag tests only that bit, so a
                // region can carry other flags as well.
                if (currentReg.mMaxRegionTraffic > 0 && ((currentReg.mType & (uint)ECTrafficRegions.eSCTrafficRegionPublic) > 0))
                {
                    AddOutsideElementToRegion(currentReg.mRegionNumber, currentReg.mMaxRegionTraffic, inShouldAddInMiddleOfPath);
                }
            }
        }
        
        /// <summary>
        /// Subtypes 0 and 1 are built as character objects with a hand-made render element. Every
        /// other entity is created through GetNewTiledGameObject, and any exception there,
        /// including a null entity, ends with null being returned.
        /// </summary>
        public SCGameObject SpawnOutsideElement(uint inEntityID, CPoint inSpawnPoint)
        {
            SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity(inEntityID);
            if (entity != null && (entity.GetEntitySubType() == 1 || entity.GetEntitySubType() == 0))
            {
                SCTileMapScene tileScene = SCUserInterfaceManager.Instance().GetGameScene();
                CTileMap tileMapInfo = tileScene.GetTileMapInfo();
                SCCharacterObject ret = null;
                // A character return value stays null if the tile map or its Objects layer is
                // missing, so callers must check the result for null.
                if(tileMapInfo != null)
                {
                    CRenderElement zordereEle = tileMapInfo.GetTileMapLayerRenderElement("Objects");
                    if (zordereEle != null)
                    {
                        CRenderElement img = new GameObject().AddComponent<Neuron.CRenderElement>();
                        CPoint spawnPos = tileMapInfo.PositionForTileCoord(inSpawnPoint);
                        CSize imgSize = entity.GetImageSize(0);
                        CPoint drawOffset = entity.GetDrawOffset(0);
                        // The frame origin is the tile's map position minus the entity's draw
                        // offset, matching the points from GetRenderPointsForPath. For example,
                        // tile position (400,300) with offset (20,50) gives origin (380,250).
                        img.SetFrame(CGeometry.CRectMake(spawnPos.x - drawOffset.x, spawnPos.y - drawOffset.y, imgSize.width, imgSize.height));
                        img.SetZOrder((int)inSpawnPoint.x + (int)inSpawnPoint.y);
                        img.SetColor(SCDefaults.SC_CLEAR_COLOR);
                        img.SetScaleValue(new CPoint(SCDefaults.kTileMapTileScale, SCDefaults.kTileMapTileScale));
                        
                        img.SetIsVisible(true);

                        zordereEle.AddChild(img);
                        zordereEle.Sort();
                        ret = new SCCharacterObject(entity.GetEntityType(), entity.GetEntityID(), img);
                        SCGameObjectManager.Instance.RegisterGameObject(ret);
                        CRenderElement animationChild = new GameObject().AddComponent<CRenderElement>();
                        animationChild.SetFrame(CGeometry.CRectMake(0, 0, imgSize.width, imgSize.height));
                        // Child element with a fixed tag added under the object's element.
                        animationChild.SetTag(11202);
                        img.AddChild(animationChild);
                        animationChild.Release();

                        List<SCOutfitSetInfo> outfitSets = ((SCCharacterEntity)entity).GetOutfitSets();
                        int rand = 0;
                        // When the entity has outfit sets, one is chosen uniformly; Range is
                        // max-exclusive, so with 3 sets the result is 0, 1 or 2.
                        if (outfitSets.Count != 0)
                        {
                            rand = UnityEngine.Random.Range(0, outfitSets.Count);
                            ret.SetOutfitSetID(rand);
                        }

                        ret.SetTilePosition(inSpawnPoint);
                        ret.InitializeCharacterWithExpression("walk");

                        // For this entity ID the "show" expression is applied after "walk".
                        if (entity.GetEntityID() == 13007)
                        {
                            ret.InitializeCharacterWithExpression("show"); 
                        }

                        SCUnityCharacterLoader.Instance.StartAnimation((int)ret.GetObjectID());
                        // If the item child has frames, the first frame's first animation is set
                        // to AlwaysPlay.
                        CRenderElement child = img.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
                        if (child != null && child.GetSubElements().Count > 0)
                        {
                            CRenderElement firstFrame = child.GetSubElements()[0];
                            if (firstFrame != null)
                            {
                                List<CAnimation> animations = firstFrame.Animations();
                                if (animations != null && animations.Count > 0)
                                {
                                    animations[0].AlwaysPlay = true;
                                }
                            }
                        }

                        img.Release();
                    }
                }
                
                return ret;
            }
            else
            {
                SCGameObject go = null;
                try
                {
                    go = SCGameObjectManager.Instance.GetNewTiledGameObject(inSpawnPoint, (SCGameEntityTypes)entity.GetEntityType(), entity.GetEntityID(),0,SCGameObjectStates.eSCGameObjectStateZero);
                }
                catch (Exception)
                {

                }
                return go;
            }
        }            
            /// <summary>
            /// True as soon as any outside-traffic vehicle (subtype 2 or 3) is following a path.
            /// The parking-lot spawner uses it so that only one vehicle drives at a time.
            /// </summary>
            public bool IsAnyVehicleMoving()
        {
            bool ret = false;
            List<SCGameObject> outsideTraffics = SCGameObjectManager.Instance.GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic);
            for (int index = 0; index < outsideTraffics.Count; ++index)
            {
                SCGameEntity trafficEntity = outsideTraffics[index].GetGameEntityRef();
                if (trafficEntity.GetEntitySubType() == 2 || trafficEntity.GetEntitySubType() == 3)
                {
                    SCVehicle vhcle = (SCVehicle)outsideTraffics[index];
                    if (vhcle.IsFollowPathOn())
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }        
        /// <summary>
        /// Attaches a follow-path animation to the object and routes its start, per-point and end
        /// events back to this manager. Speed is 250 for vehicles (subtypes 2 and 3), 0 for subtype
        /// 4 and 80 for everything else.
        /// </summary>
        public void MakeOutsideElementFollowPath(uint inObjectID, List<CPoint> inActualPath)
        {
            CRenderElement ele = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID).GetRenderElementRef();
            SCGameEntity gameEntity = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID).GetGameEntityRef();

            uint speed = 0;

            if (gameEntity.GetEntitySubType() == 2 || gameEntity.GetEntitySubType() == 3)
            {
                speed = 250;
            }
            else if (gameEntity.GetEntitySubType() != 4)
            {
                speed = 80;
            }

            SCFollowPathAnimation ani = new SCFollowPathAnimation();
            ani.Init(speed,inActualPath);
            ani.SetHandlerTarget(this);
            ani.SetAnimationWillStartSelector(StartingToFollowPath);
            ani.SetPartFollowedSelector(ReachedIntermediatePointOfPath);
            ani.SetAnimationDidEndSelector(ReachedEndOfPath);
            ele.AddAnimation(ani);
            ani.Release();
        }

        /// <summary>
        /// Spawns up to inCount objects on one randomly chosen path of the region. The capacity
        /// check is made only once, before the loop, so a single call can go above
        /// mMaxRegionTraffic. All objects spawned in one call share that path index.
        /// </summary>
        public void AddOutsideElementToRegion(uint inRegionNum, uint inCount = 1, bool shouldAddInMiddleOfPath = false)
        {
            SCTrafficRegion trafficRegion = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(inRegionNum);

            if (trafficRegion != null && GetCurrentTrafficCountForRegion(inRegionNum) < trafficRegion.mMaxRegionTraffic)
            {
                int pathIndex = 0;
                int index = 0;
                // Tries at most 7 random path indexes to find one that no outside-traffic object
                // is already using. If all 7 are taken, nothing is spawned and the populate flag
                // is left as it was.
                do
                {
                    pathIndex = UnityEngine.Random.Range(0, trafficRegion.mRegionPaths.Count);
                    ++index;
                } while (IsAlreadyExistsTrafic(inRegionNum, pathIndex) && index < 7);
                if (!IsAlreadyExistsTrafic(inRegionNum, pathIndex))
                {
                    mShouldTryToPopulateOutsideTraffic = false;
                    List<CPoint> path = trafficRegion.mRegionPaths[pathIndex];
                    Dictionary<uint, SCGameEntity> gameEntities = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic);
                    if (gameEntities != null)
                    {
                        // When the parking lot exists and is unlocked, its object is kept here so
                        // cars and other vehicle types can be kept off public paths below.
                        SCParkingLotObject parkingLotGo = null;
                        List<SCGameObject> parkingLots = SCGameObjectManager.Instance.GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeSpecial, (uint)SCTerrainGroups.eParkingLot);
                        if (parkingLots.Count != 0)
                        {
                            if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked((int)SCTerrainGroups.eParkingLot))
                            {
                                parkingLotGo = (SCParkingLotObject)parkingLots[0];
                            }
                        }

                        // Keeps only ids whose subtype is not the Halloween ghost. The following loop
                        // indexes into this filtered list by position.
                        List<uint> gameEntityIds = new List<uint>(gameEntities.Count);
                        gameEntityIds.Clear();
                        foreach (KeyValuePair<uint, SCGameEntity> item in gameEntities)
                        {
                            SCGameEntity ent = SCGameEntityManager.Instance.GetGameEntity(item.Key);
                            if (ent.GetEntitySubType() != (uint)SCOutsideTrafficSpecialSubtypes.eSCHalloweenGhost)
                            {
                                gameEntityIds.Add(item.Key);
                            }
                        }

                        uint inCounter = 0;
                        uint index_02 = 0;
                        // An entity is allowed if one of its placement regions equals this region.
                        // While the unlocked lot has at least one slot level, car and others
                        // subtypes are removed, leaving those vehicles to the parking-lot spawner.
                        List<uint> allowedGameEntityIds = new List<uint>(gameEntities.Count);
                        for (index_02 = 0; index_02 < gameEntityIds.Count; ++index_02)
                        {
                            SCTiledGameEntity tileEntity = (SCTiledGameEntity)gameEntities[gameEntityIds[(int)index_02]];
                            if (tileEntity != null)
                            {
                                List<SCTileRegions> placementRegions = tileEntity.GetPlacementRegions();
                                bool canAdd = false;
                                for (int index_01 = 0; index_01 < placementRegions.Count; ++index_01)
                                {
                                    if ((uint)placementRegions[index_01] == inRegionNum)
                                    {
                                        canAdd = true;
                                    }
                                }

                                if (parkingLotGo != null && parkingLotGo.GetCurrentSlotLevel() > 0)
                                {
                                    if (tileEntity.GetEntitySubType() == (uint)SCOutsideTrafficSpecialSubtypes.eSCOutsideTrafficCar || tileEntity.GetEntitySubType() == (uint)SCOutsideTrafficSpecialSubtypes.eSCOutsideTrafficOthers)
                                    {
                                        canAdd = false;
                                    }
                                }

                                if (canAdd)
                                {
                                    allowedGameEntityIds.Add(gameEntityIds[(int)index_02]);
                                }
                            }
                        }

                        if (allowedGameEntityIds.Count > 0)
                        {
                            for (inCounter = 0; inCounter < inCount; ++inCounter)
                            {              
                                List<CPoint> actualPath = new List<CPoint>();
                                actualPath = GetActualPathToTravel(path);

                                int randEntryIndex = UnityEngine.Random.Range(0, allowedGameEntityIds.Count);
                                uint randEntityID = allowedGameEntityIds[randEntryIndex];

                                // Starting mid-path drops a random number of leading steps. With
                                // 10 steps and a random value of 0.35, 3 steps are removed and the
                                // object appears at the old step 3.
                                if (shouldAddInMiddleOfPath)
                                {
                                    uint randomIndex = (uint)(UnityEngine.Random.value * actualPath.Count);
                                    for (int i = 0; i < randomIndex; i++)
                                    {
                                        actualPath.RemoveAt(0);
                                    }
                                }

                                // Render points are computed from the possibly shortened path, so
                                // the spawn tile actualPath[0] and the first animation point
                                // match.
                                List<CPoint> renderPointsForPath = GetRenderPointsForPath(randEntityID, actualPath);

                                SCGameObject go = SpawnOutsideElement(randEntityID, actualPath[0]);
                                if (go != null)
                                {
                                    go.SetTerrainGroupID((int)inRegionNum);
                                    go.SetIndexOfSubItem(pathIndex);                                

                                    MakeOutsideElementFollowPath(go.GetObjectID(), renderPointsForPath);

                                    SCGameObjectManager.Instance.SwitchMode(go);
                                    go.Release();
                                }
                            }
                        }
                    }
                    else
                    {
                        // No outside-traffic entities are known yet, so population is set to be
                        // tried again at the next timer expiry.
                        mShouldTryToPopulateOutsideTraffic = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stored count for the region, or 0 if the region has no entry yet.
        /// </summary>
        public int GetCurrentTrafficCountForRegion(uint inRegionNumber)
        {
            int onTerrian = 0;
            foreach (KeyValuePair<uint, uint> regTraffic in mRegionTraffic)
            {
                if (regTraffic.Key == inRegionNumber)
                {
                    onTerrian += (int)regTraffic.Value;
                }
            }

            return onTerrian;
        }
            /// <summary>
            /// Adds inCount to the region's entry, creating it with inCount if the region is new.
            /// The loop stops right after the update, before the enumerator is advanced again.
            /// </summary>
            public void AddToTrafficCountForRegion(uint inRegionNum, uint inCount = 1)
        {
            bool isBrandNew = true;
            foreach (KeyValuePair<uint, uint> regTraffic in mRegionTraffic)
            {
                if (regTraffic.Key == inRegionNum)
                {
                    isBrandNew = false;
                    mRegionTraffic[inRegionNum] += inCount;
                    break;
                }
            }

            if (isBrandNew)
            {
                mRegionTraffic.Add(inRegionNum, inCount);
            }
        }

        /// <summary>
        /// Lowers the count but clamps at 0, so the unsigned value cannot wrap. For example, 1
        /// minus 3 gives 0, not a huge number. Unknown regions are left alone.
        /// </summary>
        public void ReduceTrafficCountForRegion(uint inRegionNum, uint inCount = 1)
        {
            foreach (KeyValuePair<uint, uint> regTraffic in mRegionTraffic)
            {
                if (regTraffic.Key == inRegionNum)
                {
                    if (regTraffic.Value >= inCount)
                    {
                        mRegionTraffic[inRegionNum] -= inCount;
                    }
                    else
                    {
                        mRegionTraffic[inRegionNum] = 0;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Returns every outside-traffic entity whose CanPlaceInRegion accepts the single region.
        /// </summary>
        public List<SCTiledGameEntity> GetAllowedGameEntities(int inTrafficRegion)
        {
            Dictionary<uint, SCGameEntity> gameEntities = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic);
            List<SCTiledGameEntity> allowedGameEntityIds = new List<SCTiledGameEntity>(gameEntities.Count);
            foreach (KeyValuePair<uint, SCGameEntity> item in gameEntities)
            {
                SCTiledGameEntity tileEntity = (SCTiledGameEntity)item.Value;
                if (tileEntity != null && tileEntity.CanPlaceInRegion((SCTileRegions)inTrafficRegion))
                {
                    allowedGameEntityIds.Add(tileEntity);
                }
            }

            return allowedGameEntityIds;
        }

        /// <summary>
        /// An entity qualifies only if it can be placed in every listed region; checking stops at
        /// the first region that fails. An empty list starts canAdd as false, so no entity
        /// qualifies.
        /// </summary>
        public List<SCTiledGameEntity> GetAllowedGameEntities(List<int> inTrafficRegions)
        {
            Dictionary<uint, SCGameEntity> gameEntities = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic);
            List<SCTiledGameEntity> allowedGameEntityIds = new List<SCTiledGameEntity>(gameEntities.Count);
            foreach (KeyValuePair<uint, SCGameEntity> item in gameEntities)
            {
                SCTiledGameEntity tileEntity = (SCTiledGameEntity)item.Value;
                bool canAdd = inTrafficRegions.Count != 0;
                for (int index = 0; index < inTrafficRegions.Count && canAdd; ++index)
                {
                    canAdd = canAdd && tileEntity.CanPlaceInRegion((SCTileRegions)inTrafficRegions[index]);
                }
                if (canAdd)
                {
                    allowedGameEntityIds.Add(tileEntity);
                }
            }
            return allowedGameEntityIds;
        }

        /// <summary>
        /// Expands a list of corner points into single-tile steps. Each segment adds only the tiles
        /// strictly between its two ends, and only the final input point is appended. For
        /// [(5,2),(5,5),(3,5)] the result is (5,3),(5,4),(4,5),(3,5).
        /// </summary>
        public List<CPoint> GetActualPathToTravel(List<CPoint> inPath)
        {
            List<CPoint> actualPath = new List<CPoint>();
            
            for (int index = 0; index < inPath.Count - 1; ++index)
            {
                CPoint current = inPath[index];
                CPoint next = inPath[index + 1];
                // A change in y is handled first and moves along y only, keeping current.x. A
                // change in x is handled only when y is equal.
                if (current.y != next.y)
                {
                    // The loop repeats until the offset exactly reaches next, so the coordinates
                    // are expected to differ by whole numbers.
                    uint export = 1;
                    if (current.y > next.y)
                    {
                        for (; current.y - export != next.y; ++export)
                        {
                            actualPath.Add(CGeometry.CPointMake(current.x, current.y - export));
                        }
                    }
                    else
                    {
                        for (; (current.y + export) != next.y; ++export)
                        {
                            actualPath.Add(CGeometry.CPointMake(current.x, current.y + export));
                        }
                    }
                }
                else if (current.x != next.x)
                {                    
                    uint export = 1;
                    if (current.x > next.x)
                    {
                        for (; current.x - export != next.x; ++export)
                        {
                            actualPath.Add(CGeometry.CPointMake(current.x - export, current.y));
                        }
                    }
                    else
                    {
                        for (; current.x + export != next.x; ++export)
                        {
                            actualPath.Add(CGeometry.CPointMake(current.x + export, current.y));
                        }
                    }
                }
                else
                {

                }
            }
            // An empty input gives an empty list; a single point gives just that point.
            if (inPath.Count >0)
            {
                actualPath.Add(inPath[inPath.Count - 1]);
            }
            return actualPath;
        }

        /// <summary>
        /// Converts tile coordinates to map positions minus the entity's draw offset.
        /// ReachedIntermediatePointOfPath adds the offset back to find the tile.
        /// </summary>
        public List<CPoint>  GetRenderPointsForPath (uint inEntityID, List<CPoint> inPath)
        {            
            SCTileMapScene tileScene = SCUserInterfaceManager.Instance().GetGameScene();
            CTileMap tileMapInfo = tileScene.GetTileMapInfo();

            SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity(inEntityID);

            List<CPoint> ret = new List<CPoint>();
            CPoint drawOffset = entity.GetDrawOffset(0);
            for (int index = 0; index < inPath.Count; ++index)
            {
                CPoint point = tileMapInfo.PositionForTileCoord(inPath[index]);
                point.x -= drawOffset.x;
                point.y -= drawOffset.y;
                ret.Add(point);
            }
            return ret;
        }

        /// <summary>
        /// Joins every path of the first region with every path of the second region that starts
        /// where it ends. The shared point appears twice, and GetActualPathToTravel adds nothing
        /// for a zero-length step, so the duplicate drops out.
        /// </summary>
        public List<List<CPoint>> GetCombinedPaths(uint inFirstRegion, uint inSecondRegion)
        {
            List<List<CPoint>> ret = new List<List<CPoint>>();
            SCTrafficRegion firstRegion = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(inFirstRegion);
            SCTrafficRegion secondRegion = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(inSecondRegion);

            if (firstRegion != null && secondRegion != null)
            {
                for (int index = 0; index < firstRegion.mRegionPaths.Count; ++index)
                {
                    List<CPoint> firstPath = firstRegion.mRegionPaths[index];                   
                    for (int index_c = 0; index_c < 1; ++index_c)
                    {
                        for (int index_01 = 0; index_01 < secondRegion.mRegionPaths.Count; ++index_01)
                        {
                            List<CPoint> secondPath = secondRegion.mRegionPaths[index_01];
                            for (int index_02 = 0; index_02 < 1; ++index_02)
                            {
                                {                                       
                                    // For example, first path [(1,1),(1,4)] and second path
                                    // [(1,4),(3,4)] give [(1,1),(1,4),(1,4),(3,4)].
                                    if (CGeometry.CPointEqualToPoint(firstPath[firstPath.Count - 1], secondRegion.mRegionPaths[index_01][0]))
                                    {
                                        List<CPoint> finalPath = new List<CPoint>();

                                        finalPath.AddRange(firstPath);
                                        finalPath.AddRange(secondRegion.mRegionPaths[index_01].Skip(0));
                                        ret.Add(finalPath);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// A region and path pair is taken if any outside-traffic object carries that terrain group
        /// ID and sub-item index; AddOutsideElementToRegion sets both when it spawns.
        /// </summary>
        public bool IsAlreadyExistsTrafic(uint inRegionNum, int inIndex)
        {
            bool ret = false;
            List<SCGameObject> outsideTraffics = SCGameObjectManager.Instance.GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic);
            foreach (SCGameObject trafficObject in outsideTraffics)
            {
                if (trafficObject.GetTerrainGroupID() == inRegionNum && trafficObject.GetIndexOfSubItem() == inIndex)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// In-place shuffle: each position swaps with a random position from itself to the end.
        /// Range is max-exclusive, so the last element can only swap with itself.
        /// </summary>
        public void random_shuffle(List<int> elementList)
        {
            for (int index = 0; index < elementList.Count; ++index)
            {
                int currentElement = elementList[index];
                int value = UnityEngine.Random.Range(index, elementList.Count);
                elementList[index] = elementList[value];
                elementList[value] = currentElement;
            }
        }

        /// <summary>
        /// Called with elapsed time. Both countdowns decrease by inVal, and each resets to
        /// TRAFFIC_SPAWN_DELAY only when its attempt runs. Parking-lot spawning runs only when no
        /// vehicle is moving. Outside spawning also needs mShouldTryToPopulateOutsideTraffic.
        /// </summary>
        public void UpdateTraffic(float inVal)
        {
            float val = inVal;
            mTrafficDelay -= val;
            if (mTrafficDelay <= 0)
            {
                if (!IsAnyVehicleMoving() && mPopulateParkingLotTraffic)
                {
                    PopulateParkingLotTraffic();
                }
                mTrafficDelay = TRAFFIC_SPAWN_DELAY;
            }
            mOutsideCharacterDelay -= val;
            if (mShouldTryToPopulateOutsideTraffic && mOutsideCharacterDelay <= 0)
            {
                PopulateOutsideTraffic();
                mOutsideCharacterDelay = TRAFFIC_SPAWN_DELAY;
            }
        }

        /// <summary>
        /// Terminates every object of the outside-traffic entity type, including the walkers in
        /// public regions as well as parked vehicles.
        /// </summary>
        public void DeleteParkingLotVehicles()
        {
            List<SCGameObject> outsideTraffics = SCGameObjectManager.Instance.GetGameObjectsOfEntityType(SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic);
            for (int index = 0; index < outsideTraffics.Count; ++index)
            {
                SCGameObjectManager.Instance.TerminateGameObject(outsideTraffics[index]);
            }
        }

        #region HappyHoliday HalloWeen
        /// <summary>
        /// Adds a ribbon spine animation under giftRenderPart at half scale. Its frame origin is
        /// half the gift frame's size, plus 20 in y. RibbonFlyAnimDidEnd is given as the completion
        /// callback.
        /// </summary>
        public void ShowRibonBlastAnim()
        {
            if (giftRenderPart != null)
            {
                CRenderElement ribonEleMove = new GameObject().AddComponent<Neuron.CRenderElement>();
                CRect ele_Frame = giftRenderPart.GetFrame();
                ribonEleMove.SetFrame(CGeometry.CRectMake(ele_Frame.size.width / 2, ele_Frame.size.height/2 + 20, ele_Frame.size.width, ele_Frame.size.height));
                ribonEleMove.SetIsVisible(true);
                giftRenderPart.AddChild(ribonEleMove);
                CPoint ele_ScaleValue;
                ele_ScaleValue.x = 0.5f;
                ele_ScaleValue.y = 0.5f;
                ribonEleMove.SetScaleValue(ele_ScaleValue);
                SCTileMapScene tileScene = SCUserInterfaceManager.Instance().GetGameScene();
                SCSchemaManager.Instance.LoadSpineAnimationForElement(ribonEleMove, tileScene.renderScene, "particles/ribbon_fly", string.Empty, false, 0, RibbonFlyAnimDidEnd);
                ribonEleMove.Release();
                ribonEleMove = null;
            }
        }
        /// <summary>
        /// Completion callback: detaches the ribbon element from its parent and marks the ribbon
        /// animation as finished.
        /// </summary>
        public void RibbonFlyAnimDidEnd(object inObject)
        {
            CRenderElement ele = ((CRenderElement)inObject);
            if (ele != null)
            {
                ele.RemoveFromParent();              
            }
            mDidRibbonflyAnimEnd = true;
        }
        #endregion
        }
}
