/*
 * Moves one vehicle across the tile map using a bit-flag state machine of path following, pausing
 * and parking. Turning FollowPath on builds a tagged path animation. Its callbacks update tile
 * position, z-order and facing at each point, and clear FollowPath at the end. That exit parks the
 * vehicle, advances a truck's object state and notifies its manager, or unregisters the vehicle.
 * Update polls park timers each frame; when a park ends it picks the next path and turns
 * FollowPath on again. Parking stops the moving look and opens a truck's shop view, and leaving a
 * truck's shop stop closes it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Neuron;
using Spine.Unity;

namespace StarChef
{
    public class SCVehicle : SCGameObject
    {
        /// <summary>
        /// Bit set of SCVehicleState flags. Several can be on at once, such as Park together with
        /// FollowPath, and IsOn tests each one by masking.
        /// </summary>
        private int mState;
        /// <summary>
        /// Tile points that the next follow-path animation is built from. SetPath replaces it, and
        /// it starts empty.
        /// </summary>
        private List<CPoint> mPath;
        /// <summary>
        /// How long a park lasts, compared against differences of SCGameTimeManager's current time.
        /// This class sets it only when parking in a lot slot, so trucks keep whatever value was
        /// last set (0 after Initialize).
        /// </summary>
        private int mParkDuration;
        /// <summary>
        /// Game time when the current park began. The food-truck branch of Update treats 0 as not
        /// started and skips its status checks.
        /// </summary>
        private double mParkStartTime;
        /// <summary>
        /// Index into the parking lot's slot list, or -1 when the vehicle holds no slot. OnExit
        /// parks the vehicle only when this is 0 or more.
        /// </summary>
        private int mParkingSlotID;
        /// <summary>
        /// Speed handed to the follow-path animation each time a path starts; it stays 250 until
        /// SetSpeed changes it.
        /// </summary>
        private int mSpeed;
        /// <summary>
        /// Accumulates Update's inVal. Parked food trucks use it to space out status checks, and
        /// the truck park branches reset it when a new path starts.
        /// </summary>
        private float mDeltaVal;

        /// <summary>
        /// Shared by every vehicle instance. It counts path starts of outside-traffic cars after
        /// level 5 to decide when the horn plays, and is never reset here.
        /// </summary>
        private static int count = 0;
        public SCVehicle(SCGameEntityTypes inEntityType, uint inEntityID, CRenderElement inRenderPartRef)
        : base(inEntityType, inEntityID, inRenderPartRef)
        {
            // Sets the defaults. ReInitialize repeats this so a reused vehicle drops its old
            // state, path and slot.
            Initialize();
        }

        void Initialize()
        {
            // Clearing the whole mask turns every flag off without running any OnExit handler.
            mState = 0;
            mParkDuration = 0;
            mParkStartTime = 0.0f;
            mParkingSlotID = -1;
            mSpeed = 250;
            mDeltaVal = 0;

            // A new empty list is created rather than clearing the old one, so a list handed in
            // earlier through SetPath is not altered.
            mPath = new List<CPoint>();
        }

        public override void ReInitialize()
        {
            base.ReInitialize();
            // Base state is reset first, then this class's fields.
            Initialize();
        }

        /// <summary>
        /// Gives the vehicle its moving look. It loops the spine "loop" animation when the asset
        /// has one and resumes the first sub-element's animations. Each child of that sub-element
        /// whose graphics include a name containing "_glow_night" gets alpha 1 and colour-rect
        /// height 1.
        /// </summary>
        void Start()
        {
            CRenderElement renderElement = GetRenderElementRef();
            SkeletonAnimation skeletonAnimation = null;
            // The skeleton is looked up at the first child's first child, and only when the parent
            // object has more than one child.
            if (renderElement.mParGameObject != null && renderElement.mParGameObject.transform.childCount > 1)
            {
                GameObject vehicleGO = renderElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                skeletonAnimation = vehicleGO.GetComponent<SkeletonAnimation>();
                // The animation is played only when the skeleton data has it, so a name the asset
                // lacks is never passed to SetAnimation.
                if (skeletonAnimation != null && skeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop") != null)
                {
                    skeletonAnimation.state.SetAnimation(0, "loop", true);
                }
            }

            if (renderElement.GetSubElements().Count > 0)
            {
                CRenderElement headlightElement = renderElement.GetSubElements()[0];
                headlightElement.ResumeAnimations();
                List<CRenderElement> subElements = headlightElement.GetSubElements();
                for (int i = 0; i < subElements.Count; i++)
                {
                    List<string> graphics = subElements[i].GetGraphics();
                    for (int j = 0; j < graphics.Count; j++)
                    {
                        // Case-insensitive match anywhere in the name. The break stops at the
                        // first matching graphic, so each child is updated once.
                        if (graphics[j].LastIndexOf("_glow_night", System.StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            subElements[i].SetAlpha(1);
                            CRect rectVal = subElements[i].GetColor();
                            // Height of the colour rect is set to 1 here and to 0 in Stop, in step
                            // with alpha.
                            rectVal.size.height = 1;
                            subElements[i].SetColor(rectVal);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses Start for a parked vehicle. It plays "idle" once, rewinds and pauses the first
        /// sub-element's segmented animations, and hides the glow children with alpha 0 and colour
        /// height 0.
        /// </summary>
        void Stop()
        {
            CRenderElement renderElement = GetRenderElementRef();
            SkeletonAnimation skeletonAnimation = null;
            if (renderElement.mParGameObject != null && renderElement.mParGameObject.transform.childCount > 1)
            {
                GameObject vehicleGO = renderElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                skeletonAnimation = vehicleGO.GetComponent<SkeletonAnimation>();
                if(skeletonAnimation != null && skeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("idle") != null)
                {
                    skeletonAnimation.state.SetAnimation(0, "idle", false);
                }
            }

            if (renderElement.GetSubElements().Count > 0)
            {
                CRenderElement headlightElement = renderElement.GetSubElements()[0];

                List<CAnimation> animations = headlightElement.Animations();
                for(int i = 0; i < animations.Count; i++)
                {
                    // Only segmented animations are rewound; other kinds are just paused below.
                    CSegmentedAnimation anim = animations[i] as CSegmentedAnimation;
                    if(anim != null)
                    {
                        // A reset followed by one frame step sets the frame the pause below will
                        // freeze on.
                        anim.ResetAniamtion();
                        anim.UpdateToNextFrame();
                    }
                }

                // Pausing after the rewind keeps the sub-element from animating while parked.
                headlightElement.PauseAnimations();

                List<CRenderElement> subElements = headlightElement.GetSubElements();
                for(int i = 0; i < subElements.Count; i++)
                {
                    List<string> graphics = subElements[i].GetGraphics();
                    for (int j = 0; j < graphics.Count; j++)
                    {
                        if (graphics[j].LastIndexOf("_glow_night", System.StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            subElements[i].SetAlpha(0);
                            CRect rectVal = subElements[i].GetColor();
                            rectVal.size.height = 0;
                            subElements[i].SetColor(rectVal);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the flag and runs its enter handler. OnEnter runs even if the flag was already on,
        /// so a second SetFollowPathOn rebuilds the path animation.
        /// </summary>
        void SetOn(SCVehicleState inState)
        {
            mState |= (int)inState;
            OnEnter(inState);
        }

        /// <summary>
        /// Clears the flag only if it is set, so OnExit runs once per on/off pair and a repeated
        /// SetOff does nothing.
        /// </summary>
        void SetOff(SCVehicleState inState)
        {
            if (IsOn(inState))
            {
                // XOR acts as a clear here only because IsOn just confirmed every bit of inState
                // is set.
                mState ^= (int)inState;
                OnExit(inState);
            }
        }

        /// <summary>
        /// Side effects of a flag turning on. FollowPath builds the path animation only when the
        /// traffic manager's populate flag is true. Otherwise the flag is set but nothing moves, so
        /// FollowPathDidEnd never fires to clear it.
        /// </summary>
        void OnEnter(SCVehicleState inState)
        {
            switch (inState)
            {
                case SCVehicleState.eSCVehicleStateFollowPath:
                    {
                        if (SCTrafficManager.Instance.mPopulateParkingLotTraffic)
                        {
                            StartFollowPath();
                        }
                    }
                    break;
                case SCVehicleState.eSCVehicleStatePause:
                    {
                        CRenderElement renderElement = GetRenderElementRef();
                        renderElement.PauseAnimations();
                    }
                    break;
                case SCVehicleState.eSCVehicleStatePark:
                    {
                        // Stop freezes the moving look before OpenShop switches to the open view.
                        // OpenShop does nothing for vehicles outside the six truck ids.
                        Stop();
                        OpenShop();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Side effects of a flag turning off. FollowPath is cleared by FollowPathDidEnd at the
        /// path's end, and this decides what happens next: park in a lot slot, advance a truck
        /// through its stop states, or remove the vehicle.
        /// </summary>
        void OnExit(SCVehicleState inState)
        {
            switch (inState)
            {
                case SCVehicleState.eSCVehicleStateFollowPath:
                    {
                        SCGameEntity gameEntity = GetGameEntityRef();
                        uint entityID = gameEntity.GetEntityID();
                        if (GetParkingSlotID() >= 0)
                        {
                            // The entity's build and harvest times serve as the park-time range,
                            // with 60 and 70 when they are unset. With the defaults and
                            // Random.value 0.5, the duration is 60 + (int)(0.5 * 10) = 65.
                            int minWaitTime = (gameEntity.GetBuildTime() != 0 ? gameEntity.GetBuildTime() : 60);
                            int maxWaitTime = (gameEntity.GetHarvestTime() != 0 ? gameEntity.GetHarvestTime() : 70);

                            SetParkDuration(minWaitTime + (int)(Random.value * (maxWaitTime - minWaitTime)));
                            // Start time comes from game time, so Update ends the park once
                            // currTime passes start plus duration.
                            SetParkStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                            SetParkOn();
                        }
                        else if (entityID == (uint)SCGameEntityId.eSCGameEntityIdFoodTruckOne || entityID == (uint)SCGameEntityId.eSCGameEntityIdFoodTruckTwo)
                        {
                            // Food trucks stop twice per cycle. Arriving in state Zero means the
                            // shop spot, and the truck becomes One; arriving in Two means the
                            // reload spot, and it becomes Three. Any other state leaves the truck
                            // with no movement or park flag set.
                            SCGameObjectStates sOTargetState = GetObjectState();
                            if (sOTargetState == SCGameObjectStates.eSCGameObjectStateZero)
                            {
                                // SetParkOn runs OnEnter(Park), which stops animations and opens
                                // the shop before the start time and object state are written.
                                SetParkOn();
                                SetParkStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                                SetObjectState(SCGameObjectStates.eSCGameObjectStateOne);
                                SCFoodTruckManager.Instance.FoodTruckInShopPosition();
                            }
                            else if (sOTargetState == SCGameObjectStates.eSCGameObjectStateTwo)
                            {
                                SetParkOn();
                                SetParkStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                                SetObjectState(SCGameObjectStates.eSCGameObjectStateThree);
                                SCFoodTruckManager.Instance.FoodTruckInReloadPosition();
                            }
                        }
                        else if (entityID == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckOne ||
                            entityID == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckTwo ||
                            entityID == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckThree)
                        {
                            // Catering trucks use the same cycle: Zero becomes One at the shop and
                            // Two becomes Three at the delivery spot, each time passing the entity
                            // id to the catering manager.
                            if ((int)GetObjectState() == (int)SCGameObjectStates.eSCGameObjectStateZero)
                            {
                                SetParkOn();
                                SetParkStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                                SetObjectState(SCGameObjectStates.eSCGameObjectStateOne);
                                SCCateringOrderManager.Instance.CateringOrderTruckInShopPosition((int)entityID);
                            }
                            else if (GetObjectState() == SCGameObjectStates.eSCGameObjectStateTwo)
                            {
                                SetParkOn();
                                SetParkStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                                SetObjectState(SCGameObjectStates.eSCGameObjectStateThree);
                                SCCateringOrderManager.Instance.CateringOrderTruckInDeliverPosition((int)entityID);
                            }
                        }
                        else if (entityID == (uint)SCGameEntityId.eSCGameEntityIdCommunityTruck)
	                    {
                            // The community truck follows the same two-stop cycle, reporting to
                            // the community event manager.
                            if ((int)GetObjectState() == (int)SCGameObjectStates.eSCGameObjectStateZero)
                            {
                                SetParkOn();
                                SetParkStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                                SetObjectState(SCGameObjectStates.eSCGameObjectStateOne);
                                SCCommunityEventManager.Instance().CommunityTruckInShopPosition((int)entityID);
                            }
                            else if (GetObjectState() == SCGameObjectStates.eSCGameObjectStateTwo)
                            {
                                SetParkOn();
                                SetParkStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                                SetObjectState(SCGameObjectStates.eSCGameObjectStateThree);
                                SCCommunityEventManager.Instance().CommunityTruckInDeliverPosition((int)entityID);
                            }
	                    }
                        else
                        {
                            // Any other vehicle without a slot, such as a car that has just driven
                            // out of the lot, is removed from the object manager at its path end.
                            SCGameObjectManager.Instance.UnregisterGameObject(this);
                        }
                    }
                    break;
                case SCVehicleState.eSCVehicleStatePause:
                    {
                        CRenderElement renderElement = GetRenderElementRef();
                        // Resumes the whole render element's animations, undoing OnEnter(Pause).
                        renderElement.ResumeAnimations();
                    }
                    break;
                case SCVehicleState.eSCVehicleStatePark:
                    {

                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Converts mPath to render points through the traffic manager and replaces any earlier
        /// follow-path animation on the render element. It then adds a new one at mSpeed whose
        /// start, per-point and end callbacks are this object's methods, and Start switches to the
        /// moving look.
        /// </summary>
        void StartFollowPath()
        {
            CRenderElement renderElement = GetRenderElementRef();
            List<CPoint> renderPoints = SCTrafficManager.Instance.GetRenderPointsForPath(GetGameEntityRef().GetEntityID(), GetPath());

            List<CAnimation> anims = renderElement.Animations();
            for (int i = 0; i < anims.Count; i++)
            {
                // 1123123 is the tag given to follow-path animations below, so a restart removes
                // the previous one instead of running two at once.
                if (anims[i].GetTag() == 1123123)
                {
                    renderElement.RemoveAnimation(anims[i]);
                }
            }
            SCFollowPathAnimation followPathAni = new SCFollowPathAnimation();
            followPathAni.Init(mSpeed, renderPoints);
            followPathAni.SetTag(1123123);
            followPathAni.SetHandlerTarget(this);
            followPathAni.SetAnimationWillStartSelector(FollowPathWillStart);
            followPathAni.SetPartFollowedSelector(FollowPathReachedIntermediatePoint);
            followPathAni.SetAnimationDidEndSelector(FollowPathDidEnd);
            renderElement.AddAnimation(followPathAni);

            Start();
        }

        /// <summary>
        /// Plays the horn on a path start, only after level 5 and only for outside-traffic cars and
        /// others. The shared count fires it on the 25th start, then at 75, 150, 225 and every
        /// further multiple of 75; a count of 50 plays nothing.
        /// </summary>
        public void FollowPathWillStart(object inObject)
        {
            SCGameEntity gameEntity = GetGameEntityRef();
            uint entitySubType = gameEntity.GetEntitySubType();

            if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() > 5)
            {
                if (entitySubType == (uint)SCOutsideTrafficSpecialSubtypes.eSCOutsideTrafficCar ||
                    entitySubType == (uint)SCOutsideTrafficSpecialSubtypes.eSCOutsideTrafficOthers)
                {
                    count++;
                    if (count == 25 || (count > 74 && count % 75 == 0))
                    {
                        SCAudioManager.SC_PLAY_SFX("ahooga_horn_48k");
                    }
                }
            }
        }

        /// <summary>
        /// Runs as each path point is reached. It moves the object's tile position to that point,
        /// sets its z-order, updates facing for cars and trucks, and re-sorts the objects layer.
        /// </summary>
        public void FollowPathReachedIntermediatePoint(object inInfo)
        {
            NextPathSegmentEndedInfo info = (NextPathSegmentEndedInfo)inInfo;
            CPoint coordinate = info.mNextPoint;
            CRenderElement renderElement = GetRenderElementRef();
            SCGameEntity gameEntity = GetGameEntityRef();

            // Position
            SCTileMapScene scene = SCUserInterfaceManager.Instance().GetGameScene();
            CTileMap tileMap = scene.GetTileMapInfo();
            CRenderElement objLayer = tileMap.GetTileMapLayerRenderElement("Objects");
            CPoint dOffset = gameEntity.GetDrawOffset(0);
            // The entity's draw offset is added before converting to a tile coordinate. For
            // example, point (100, 40) with offset (0, -20) converts (100, 20).
            CPoint actualCoordinate = new CPoint(coordinate.x + dOffset.x, coordinate.y + dOffset.y);
            CPoint actualPosition = tileMap.TileCoordForPosition(actualCoordinate);

            CPoint vehicleScale = renderElement.GetScaleValue();
            SetTilePosition(actualPosition);

            // Z-order is the tile sum minus one, so tile (4, 6) gets 9. The objects layer is
            // re-sorted at the end of this method.
            renderElement.SetZOrder((int)(actualPosition.x + actualPosition.y) - 1);

            uint entityID = gameEntity.GetEntityID();
            uint subType = gameEntity.GetEntitySubType();
            if (subType == (uint)SCOutsideTrafficSpecialSubtypes.eSCOutsideTrafficCar ||
                subType == (uint)SCOutsideTrafficSpecialSubtypes.eSCOutsideTrafficOthers ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdFoodTruckOne ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdFoodTruckTwo ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdCommunityTruck ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckTwo ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckThree ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckOne)
            {
                float moveingY = coordinate.y;
                CRect vehicleFrame = renderElement.GetFrame();
                // Comparing the next point with the frame origin gives the direction. A smaller y
                // turns flipped on, and any other y turns it off.
                if (moveingY < vehicleFrame.origin.y)
                {
                    if (!GetIsObjectFlipped())
                    {
                        SetIsObjectFlipped(true);
                    }
                }
                else
                {
                    if (GetIsObjectFlipped())
                    {
                        SetIsObjectFlipped(false);
                    }
                }

                bool isMovingLeft = false;

                float moveginX = coordinate.x;
                CRect vehicleFrameX = renderElement.GetFrame();
                // Moving left sets a positive x scale and moving right a negative one. When x is
                // unchanged, the element's scale is kept but isMovingLeft stays false.
                if (moveginX < vehicleFrameX.origin.x)
                {
                    renderElement.SetScaleValue(CGeometry.CPointMake(Mathf.Abs(vehicleScale.x), Mathf.Abs(vehicleScale.y)));
                    isMovingLeft = true;
                }
                else if (moveginX > vehicleFrameX.origin.x)
                {
                    renderElement.SetScaleValue(CGeometry.CPointMake(-Mathf.Abs(vehicleScale.x), Mathf.Abs(vehicleScale.y)));
                }

                if (renderElement.mParGameObject != null && renderElement.mParGameObject.transform.childCount > 1)
                {
                    GameObject parObj = renderElement.mParGameObject.transform.GetChild(0).gameObject;
                    if (parObj != null && parObj.transform.childCount > 0 && parObj.transform.GetChild(0).GetComponent<SkeletonAnimation>() != null)
                    {
                        SkeletonAnimation skeletonAnimation = parObj.transform.GetChild(0).GetComponent<SkeletonAnimation>();
                        if (skeletonAnimation != null && skeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop") != null)
                        {
                            skeletonAnimation.state.SetAnimation(0, "loop", true);
                        }

                        // The skeleton's parent follows the same rule, so with x unchanged its x
                        // scale is forced negative.
                        Vector3 currentScale = parObj.transform.localScale;
                        if (isMovingLeft)
                        {
                            currentScale.x = Mathf.Abs(currentScale.x);
                        }
                        else
                        {
                            currentScale.x = -Mathf.Abs(currentScale.x);
                        }
                        parObj.transform.localScale = currentScale;
                    }
                }
            }
            //Vehicle re-ordering
            objLayer.Sort();

        }

        /// <summary>
        /// Clearing FollowPath at the path end runs OnExit, which decides whether to park, advance
        /// a truck or remove the vehicle.
        /// </summary>
        public void FollowPathDidEnd(object inObject)
        {
            SetFollowPathOff();
        }

        /// <summary>
        /// Per-frame step. Pause takes priority over everything. While FollowPath is on, the
        /// animation does the moving and nothing happens here, and park timers are checked only
        /// when parked.
        /// </summary>
        public override void Update(float inVal)
        {
            if (IsPauseOn()) return;
            if (IsFollowPathOn())
            {

            }
            else if (IsParkOn())
            {
                double currTime = SCGameTimeManager.Instance().GetCurrentTime();
                SCGameEntity gameEntity = GetGameEntityRef();
                uint entityId = gameEntity.GetEntityID();
                uint subType = gameEntity.GetEntitySubType();

                SCTrafficManager trafficMgr = SCTrafficManager.Instance;
                if (subType == (uint)SCOutsideTrafficSpecialSubtypes.eSCOutsideTrafficCar ||
                    subType == (uint)SCOutsideTrafficSpecialSubtypes.eSCOutsideTrafficOthers)
                {
                    // The park is over once current time passes start plus duration, or when it
                    // reads earlier than the start. With start 1000 and duration 65, the car
                    // leaves after 1065, or if the clock reads below 1000.
                    if (currTime < mParkStartTime || mParkStartTime + mParkDuration < currTime)
                    {
                        // Cars leave only while no other vehicle is moving; otherwise they stay
                        // parked and retry on the next Update.
                        if (!trafficMgr.IsAnyVehicleMoving())
                        {
                            List<SCGameObject> getParkingObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityTypeWithTerrainGroupId(SCGameEntityTypes.eSCGameEntityTypeSpecial, (uint)SCTerrainGroups.eParkingLot);
                            if (getParkingObjs.Count > 0)
                            {
                                // Only the first parking-lot object found is used.
                                SCParkingLotObject parkingObj = (SCParkingLotObject)getParkingObjs[0];
                                SCUtilityItem parkingLot = (SCUtilityItem)parkingObj.GetGameEntityRef();

                                // A slot id outside the lot's slot list leaves the car parked.
                                if (0 <= GetParkingSlotID() && GetParkingSlotID() < parkingLot.GetSlotInfos().Count)
                                {
                                    SCParkingSlotObject parkingSlot = parkingObj.GetParkingSlot(GetParkingSlotID());
                                    SCSlotInfo slotInfo = parkingLot.GetSlotInfos()[GetParkingSlotID()];

                                    // Candidates are the combined paths from the slot's exit
                                    // region to the lot's exit. Only those that start on the car's
                                    // current tile are kept.
                                    List<List<CPoint>> paths = trafficMgr.GetCombinedPaths((uint)slotInfo.mExitRegion, (uint)parkingLot.GetExitRegion());
                                    List<int> pathIndexes = new List<int>();
                                    for (int i = 0; i < paths.Count; i++)
                                    {
                                        List<CPoint> path = paths[i];//List of points
                                        if (path.Count > 0 && CGeometry.CPointEqualToPoint(GetTilePosition(), path[0]))
                                        {
                                            pathIndexes.Add(i);
                                        }
                                    }

                                    if (pathIndexes.Count > 0)
                                    {
                                        // One candidate is picked at random: 3 candidates and
                                        // Random.value 0.4 give (int)1.2 = 1. With no candidates,
                                        // the car stays parked.
                                        List<CPoint> selectedPath = paths[pathIndexes[(int)(Random.value * pathIndexes.Count)]];
                                        List<CPoint> actualPathToTravel = trafficMgr.GetActualPathToTravel(selectedPath);
                                        SetPath(actualPathToTravel);
                                        // The Park flag stays set, but Update checks FollowPath
                                        // first, so the park branch is skipped while driving. The
                                        // slot is released by clearing the id here and the vehicle
                                        // id on the slot object, so OnExit unregisters the car at
                                        // the path end.
                                        SetFollowPathOn();
                                        SetParkingSlotID(-1);
                                        parkingSlot.SetVehicleID(0);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        //On Park
                    }
                }
                else if (entityId == (uint)SCGameEntityId.eSCGameEntityIdFoodTruckOne || entityId == (uint)SCGameEntityId.eSCGameEntityIdFoodTruckTwo)
                {
                    // When a food truck's park ends in state One, it drives the region path
                    // backwards, becomes Two and closes the shop. In Three it drives forwards and
                    // becomes Zero. Other states take the forward path with no state change.
                    if (currTime < mParkStartTime || mParkStartTime + mParkDuration < currTime)
                    {
                        uint regionType = 3; // the food truck region, as SCFoodTruckManager spawns it
                        int pathIndex = 0;
                        SCTrafficRegion trafficRegion = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(regionType);
                        // ToList copies the configured path, so the Reverse below leaves the
                        // region's stored list unchanged.
                        List<CPoint> points = trafficRegion.mRegionPaths[pathIndex].ToList();

                        List<CPoint> actualPathToTravel = new List<CPoint>();


                        if (GetObjectState() == SCGameObjectStates.eSCGameObjectStateOne)
                        {
                            //Reload Path
                            SCFoodTruckManager.Instance.SetSpeedUpActivated(true);
                            points.Reverse();

                            SetObjectState(SCGameObjectStates.eSCGameObjectStateTwo);

                            CloseShop();

                        }
                        else if (GetObjectState() == SCGameObjectStates.eSCGameObjectStateThree)
                        {
                            SetObjectState(SCGameObjectStates.eSCGameObjectStateZero);
                        }

                        actualPathToTravel = trafficMgr.GetActualPathToTravel(points);

                        CRenderElement renderElement = GetRenderElementRef();
                        renderElement.SetIsVisible(true);
                        SetPath(actualPathToTravel);
                        // OnExit(Park) has no effect, so only OnEnter(FollowPath) acts in this
                        // pair of calls.
                        SetFollowPathOn();
                        SetParkOff();
                        mDeltaVal = 0;
                    }
                    else if (mParkStartTime > 0)//Add some time out or in BETWEEN
                    {
                        // While parked within its time, a food truck adds each frame's inVal. Once
                        // more than the configured duration has built up and no check is running,
                        // it asks the manager to check all items. With duration 5 and inVal 0.5,
                        // this fires on the 11th frame (5.5).
                        mDeltaVal += inVal;
                        int checkStatusOfUtilityDuration = SCGameVariablesConfigManager.Instance().GetFoodTruckStatusCheckDuration();
                        bool canCheckStatus = mDeltaVal > checkStatusOfUtilityDuration;
                        if (canCheckStatus && !SCFoodTruckManager.Instance.IsCheckingStatus())
                        {
                            mDeltaVal = 0;
                            SCFoodTruckManager.Instance.CheckStatusOfAllItems(null);
                        }
                    }
                }
                else if (entityId == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckOne ||
                    entityId == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckTwo ||
                    entityId == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckThree ||
                    entityId == (uint)SCGameEntityId.eSCGameEntityIdCommunityTruck)
                {
                    // For catering and community trucks, the region comes from the entity id,
                    // defaulting to truck one's region. Path 0 is driven normally; leaving state
                    // One takes path 1, becomes Two and closes the shop, while Three becomes Zero
                    // on path 0.
                    if (currTime < mParkStartTime || mParkStartTime + mParkDuration < currTime)
                    {
                        uint regionType = (uint)SCCateringTruckRegion.eCateringTruckOneRegion;
                        int pathIndex = 0;
                        if (entityId == (uint)SCGameEntityId.eSCGameEntityIdCommunityTruck)
                        {
                            regionType = (uint)SCCommunityEventRegionTag.eCommunityTruckRegion;
                        }
                        else if (entityId == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckTwo)
                        {
                            regionType = (uint)SCCateringTruckRegion.eCateringTruckTwoRegion;
                        }
                        else if (entityId == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckThree)
                        {
                            regionType = (uint)SCCateringTruckRegion.eCateringTruckThreeRegion;
                        }

                        SCTrafficRegion trafficRegion = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails(regionType);
                        List<CPoint> points = trafficRegion.mRegionPaths[pathIndex].ToList();
                        List<CPoint> actualPathToTravel = new List<CPoint>();

                        if (GetObjectState() == SCGameObjectStates.eSCGameObjectStateOne)
                        {
                            //Reload Path
                            points.Clear();
                            pathIndex = 1;
                            points = trafficRegion.mRegionPaths[pathIndex].ToList();

                            SetObjectState(SCGameObjectStates.eSCGameObjectStateTwo);

                            CloseShop();

                        }
                        else if (GetObjectState() == SCGameObjectStates.eSCGameObjectStateThree)
                        {
                            SetObjectState(SCGameObjectStates.eSCGameObjectStateZero);
                        }

                        actualPathToTravel = trafficMgr.GetActualPathToTravel(points);

                        CRenderElement renderElement = GetRenderElementRef();
                        renderElement.SetIsVisible(true);
                        SetPath(actualPathToTravel);
                        SetFollowPathOn();
                        SetParkOff();
                        mDeltaVal = 0;
                    }
                    else if (mParkStartTime > 0)//Add some time out or in BETWEEN
                    {

                    }
                }
            }
            else
            {
                // When not paused, driving or parked, time still accumulates in mDeltaVal.
                mDeltaVal += inVal;
            }
        }

        /// <summary>
        /// Switches a truck to its open look and ignores other entity ids. It applies the entity's
        /// skin when the skeleton has it and plays "open" once. It then hides the children tagged
        /// in the animation place infos and shows those listed under "open_shop_r" when flipped or
        /// "open_shop" otherwise.
        /// </summary>
        public void OpenShop()
        {
            SCUtilityItem shopItem = (SCUtilityItem)GetGameEntityRef();
            uint entityID = shopItem.GetEntityID();
            if (entityID == (uint)SCGameEntityId.eSCGameEntityIdFoodTruckOne ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdFoodTruckTwo ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckTwo ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckThree ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdCommunityTruck ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckOne)
            {
                CRenderElement renderElement = GetRenderElementRef();
                SkeletonAnimation skeletonAnimation = null;
                if (renderElement.mParGameObject != null && renderElement.mParGameObject.transform.childCount > 1)
                {
                    GameObject vehicleGO = renderElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                    skeletonAnimation = vehicleGO.GetComponent<SkeletonAnimation>();

                    string targetSkinName = GetSkineName();
                    if (skeletonAnimation != null && skeletonAnimation.skeleton.data.FindSkin(targetSkinName) != null)
                    {
                        skeletonAnimation.skeleton.SetSkin(targetSkinName);
                        // Resetting slots to the setup pose makes the attachments follow the newly
                        // set skin.
                        skeletonAnimation.skeleton.SetSlotsToSetupPose();
                    }

                    if (skeletonAnimation != null && skeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("open") != null)
                    {
                        skeletonAnimation.state.SetAnimation(0, "open", false);
                    }
                }

                List<SCAnimationPlaceInfo> placeInfos = shopItem.GetAnimationPlaceInfos();
                foreach (SCAnimationPlaceInfo placeInfo in placeInfos)
                {
                    List<int> tags = placeInfo.mTags;
                    for (int i = 0; i < tags.Count; ++i)
                    {
                        CRenderElement renderEle = renderElement.ChildWithTag(tags[i], false);
                        if (null != renderEle)
                        {
                            renderEle.SetIsVisible(false);
                        }
                    }
                }

                Dictionary<string, List<int>> outPuts = shopItem.GetOutputPlaces();
                List<int> outPut = null;
                if (GetIsObjectFlipped())
                {
                    if (outPuts.ContainsKey("open_shop_r"))
                    {
                        outPut = outPuts["open_shop_r"];
                    }
                }
                else
                {
                    if (outPuts.ContainsKey("open_shop"))
                    {
                        outPut = outPuts["open_shop"];
                    }
                }

                if (outPut != null)
                {
                    for (int i = 0; i < outPut.Count; i++)
                    {
                        int intVal = outPut[i];
                        CRenderElement renderEle = renderElement.ChildWithTag(intVal);
                        if (null != renderEle)
                        {
                            renderEle.SetIsVisible(true);
                            if (GetIsObjectFlipped())
                            {
                                CPoint currentScale = renderEle.GetScaleValue();
                                // When flipped, each shown child gets a negative x scale, with y
                                // kept positive.
                                renderEle.SetScaleValue(CGeometry.CPointMake(-Mathf.Abs(currentScale.x), Mathf.Abs(currentScale.y)));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Undoes OpenShop for the same six trucks. It reapplies the skin, plays "idle" once, shows
        /// the place-info children again and hides the output children.
        /// </summary>
        public void CloseShop()
        {
            SCUtilityItem shopItem = (SCUtilityItem)GetGameEntityRef();
            uint entityID = shopItem.GetEntityID();
            if (entityID == (uint)SCGameEntityId.eSCGameEntityIdFoodTruckOne ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdFoodTruckTwo ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckTwo ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckThree ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdCommunityTruck ||
                entityID == (uint)SCGameEntityId.eSCGameEntityIdCaterTruckOne)
            {
                CRenderElement renderElement = GetRenderElementRef();
                SkeletonAnimation skeletonAnimation = null;
                if (renderElement.mParGameObject != null && renderElement.mParGameObject.transform.childCount > 1)
                {
                    GameObject vehicleGO = renderElement.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                    skeletonAnimation = vehicleGO.GetComponent<SkeletonAnimation>();

                    string targetSkinName = GetSkineName();
                    if (skeletonAnimation != null && skeletonAnimation.skeleton.data.FindSkin(targetSkinName) != null)
                    {
                        skeletonAnimation.skeleton.SetSkin(targetSkinName);
                        skeletonAnimation.skeleton.SetSlotsToSetupPose();
                    }

                    if (skeletonAnimation != null && skeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("idle") != null)
                    {
                        skeletonAnimation.state.SetAnimation(0, "idle", false);
                    }
                }

                List<SCAnimationPlaceInfo> placeInfos = shopItem.GetAnimationPlaceInfos();
                foreach (SCAnimationPlaceInfo placeInfo in placeInfos)
                {
                    List<int> tags = placeInfo.mTags;
                    for (int i = 0; i < tags.Count; ++i)
                    {
                        CRenderElement renderEle = renderElement.ChildWithTag(tags[i], false);
                        if (null != renderEle)
                        {
                            renderEle.SetIsVisible(true);
                        }
                    }
                }

                Dictionary<string, List<int>> outPuts = shopItem.GetOutputPlaces();
                List<int> outPut = null;
                // The output list is chosen by the current flip. It matches what OpenShop showed
                // only if the flip has not changed since then.
                if (GetIsObjectFlipped())
                {
                    if (outPuts.ContainsKey("open_shop_r"))
                    {
                        outPut = outPuts["open_shop_r"];
                    }
                }
                else
                {
                    if (outPuts.ContainsKey("open_shop"))
                    {
                        outPut = outPuts["open_shop"];
                    }
                }


                if (outPut != null)
                {
                    for (int i = 0; i < outPut.Count; i++)
                    {
                        int intVal = outPut[i];
                        CRenderElement renderEle = renderElement.ChildWithTag(intVal);
                        if (null != renderEle)
                        {
                            renderEle.SetIsVisible(false);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// True only when every bit of inState is set in mState.
        /// </summary>
        bool IsOn(SCVehicleState inState)
        {
            return (mState & (int)inState) == (int)inState;
        }

        /// <summary>
        /// Raw bit mask, which may hold several flags at once.
        /// </summary>
        public int GetState()
        {
            return mState;
        }

        public void SetFollowPathOn()
        {
            SetOn(SCVehicleState.eSCVehicleStateFollowPath);
        }

        public void SetFollowPathOff()
        {
            SetOff(SCVehicleState.eSCVehicleStateFollowPath);
        }

        public bool IsFollowPathOn()
        {
            return IsOn(SCVehicleState.eSCVehicleStateFollowPath);
        }

        public void SetPauseOn()
        {
            SetOn(SCVehicleState.eSCVehicleStatePause);
        }

        public void SetPauseOff()
        {
            SetOff(SCVehicleState.eSCVehicleStatePause);
        }

        public bool IsPauseOn()
        {
            return IsOn(SCVehicleState.eSCVehicleStatePause);
        }

        public void SetParkOn()
        {
            SetOn(SCVehicleState.eSCVehicleStatePark);
        }

        public void SetParkOff()
        {
            SetOff(SCVehicleState.eSCVehicleStatePark);
        }

        public bool IsParkOn()
        {
            return IsOn(SCVehicleState.eSCVehicleStatePark);
        }

        /// <summary>
        /// Takes effect at the next path start; a path already running keeps its speed.
        /// </summary>
        public void SetSpeed(int inSpeed)
        {
            mSpeed = inSpeed;
        }

        /// <summary>
        /// Stores the list itself. StartFollowPath reads it when FollowPath turns on, so set the
        /// path before SetFollowPathOn.
        /// </summary>
        public void SetPath(List<CPoint> inPath)
        {
            mPath = inPath;
        }

        public List<CPoint> GetPath()
        {
            return mPath;
        }

        public void SetParkDuration(int inDuration)
        {
            mParkDuration = inDuration;
        }

        public int GetParkDuration()
        {
            return mParkDuration;
        }

        /// <summary>
        /// A value of 0 keeps the food-truck status check in Update from running.
        /// </summary>
        public void SetParkStartTime(double inTime)
        {
            mParkStartTime = inTime;
        }

        public double GetParkStartTime()
        {
            return mParkStartTime;
        }

        /// <summary>
        /// Use -1 for no slot. OnExit treats any id of 0 or more as a slot to park in.
        /// </summary>
        public void SetParkingSlotID(int inID)
        {
            mParkingSlotID = inID;
        }

        public int GetParkingSlotID()
        {
            return mParkingSlotID;
        }
    }
}
