/*
 * Represents one object placed on the tile map and gathers what the game asks of it: placement
 * checks, committing a placement, table service for seated customers, point and collectible
 * pickup, and switching visuals between flipped, locked, initial, running and end looks. Its
 * entity data is looked up lazily from SCGameEntityManager by the type and ID pair and cached, and
 * most visual methods map output place names from that entity to child render elements by tag.
 * Other objects are reached only by ID through SCGameObjectManager: sub-objects such as seats are
 * checked and placed recursively with their parent, and customers are paired by list index with
 * those sub-objects. Methods share state such as the design state, the flip flag, the current
 * order and the pending coins and XP, so for example TableTappedToCollectPoints consumes what
 * UpdateCoinsAndXpValueForTable and UpdateTableOrder stored and then resets it.
 */
using System.Collections.Generic;
using UnityEngine;
using Neuron;
using Spine.Unity;
using Spine;

namespace StarChef
{
    /// <summary>
    /// Derives from CRoot and chains to its Dispose; its state lives in protected fields that
    /// derived classes read directly, while outside callers use the getters and setters at the end
    /// of the class.
    /// </summary>
    public class SCGameObject : CRoot
    {
        public const int kProductDisplayTime = 2;

        /// <summary>
        /// IDs of the customer objects using this object, in the order they were added. Position
        /// matters: HideCustomersOnTable and ShowCustomersOnTable pair the customer at index i with
        /// the sub-object at index i, and RemoveCustomer clears the reservation once the list
        /// becomes empty.
        /// </summary>
        protected List<uint> mCustomersInArea;
        /// <summary>
        /// IDs of child objects resolved through SCGameObjectManager. The placement check and
        /// PlaceItemAtCurrentPosition recurse into them, the table code treats them as seats
        /// indexed in step with mCustomersInArea, and AddSubObject refuses ID 0.
        /// </summary>
        protected List<uint> mSubObjects;

        /// <summary>
        /// Starts at 0 and is assigned through SetObjectID. The placement check compares it with
        /// the ID of a blocking object so that an object standing on its own old tiles is not
        /// flashed as an obstacle.
        /// </summary>
        protected uint mObjectID;
        /// <summary>
        /// Together with mEntityType this is the key GetGameEntityRef uses to fetch the entity
        /// definition.
        /// </summary>
        protected uint mEntityID;
        protected SCGameEntityTypes mEntityType;
        /// <summary>
        /// Cast to int and passed to GetDrawingOffset and GetImageName, so both the draw offset and
        /// the single-texture image depend on the current state.
        /// </summary>
        protected SCGameObjectStates mObjectState;
        /// <summary>
        /// Owned by this object: Dispose detaches it from its parent when it has one, otherwise
        /// releases it, and then drops the reference.
        /// </summary>
        protected CRenderElement mRenderElementRef;
        /// <summary>
        /// Lazy cache filled by GetGameEntityRef and cleared by ResetGameEntityRef; GetYieldCount
        /// reads the field directly, so it depends on a prior GetGameEntityRef call having filled
        /// it.
        /// </summary>
        protected SCGameEntity mGameEntity;
        protected CPoint mTilePosition;

        /// <summary>
        /// Pending coins and XP for a table, consumed and zeroed by TableTappedToCollectPoints.
        /// UpdateTaskAndCollectibleValue stores a collectible task and ID in these same two fields,
        /// so the two uses overwrite each other.
        /// </summary>
        protected int mCoinsReceived;
        protected int mXpReceived;

        protected double mObjectStateStartTime;
        protected int mProductCount;
        protected int mWateringCount;
        protected int mTerrainGroupID;
        /// <summary>
        /// Snapshot of the flip flag taken by SetRedesignInitialState and applied back by
        /// UpdateRedesignInitialState; Initialize sets it to 0.
        /// </summary>
        protected int mRedesignInitialState;
        /// <summary>
        /// Position of this object inside its parent's sub-item list, or -1 when unset;
        /// ShowCustomersOnTable indexes the parent's GetSubItems with it, and SetIndexOfSubItem
        /// stores it through an sbyte cast.
        /// </summary>
        protected int mIndexOfSubItem;

        /// <summary>
        /// Held as int although typed by SCGameObjectDesignStates; Update branches on it every
        /// frame and the upgrade methods gate on it.
        /// </summary>
        protected int mObjectDesignState;

        //-- animation info
        protected int mAnimSeqIndex;
        /// <summary>
        /// mAnimSeqIndex picks one of the entity's animation sequences and mAnimIndex the step
        /// inside it. Initialize does not touch either, so both start at 0 and keep their values
        /// across ReInitialize; GotoInitialState chooses a random sequence only while mAnimSeqIndex
        /// is negative.
        /// </summary>
        protected int mAnimIndex;

        protected uint mOutputEntityID;

        /// <summary>
        /// Target entity of a pending upgrade; set by SelectObjectForUpgradeWith and zeroed by
        /// RemoveFromUpgrade.
        /// </summary>
        protected uint mUpgradeEntityID;
        protected int mTime;

        /// <summary>
        /// Raised by UpdateToCurrentState and lowered by UpdatedToCurrentState; callers poll it
        /// through NeedsToUpdate.
        /// </summary>
        protected bool mNeedsToUpdate;
        protected bool mIsPurchased;
        /// <summary>
        /// Set by ReserveForCustomer and cleared by RemoveCustomers, or by RemoveCustomer once the
        /// last customer has left.
        /// </summary>
        protected bool mIsReserved;
        protected bool mContainsUncleanDishes;
        /// <summary>
        /// Track whether the point and note children are shown; TableTappedToCollectPoints reads
        /// mShowNoteIcon to decide on a collectible and resets both flags.
        /// </summary>
        protected bool mShowPoints;
        protected bool mShowNoteIcon;
        protected bool mIsObjectFlipped;
        protected bool mIsMovedToStore;
        /// <summary>
        /// Guards ApplyAlertShakeGuideAnimation against starting the shake again while one is
        /// playing; AlertShakeGuideAnimationEnded clears it.
        /// </summary>
        protected bool mIsPlayingAlertShakeGuideAnimation;

        /// <summary>
        /// Held as object and cast to SCOrder wherever it is read, so anything stored through
        /// UpdateTableOrder has to be an SCOrder or null.
        /// </summary>
        protected object mTableOrder;

        /// <summary>
        /// The Spine completion handler currently attached by GotoRunningState, kept so the next
        /// call can unsubscribe it before attaching a new one; without that, handlers would pile up
        /// on the same AnimationState.
        /// </summary>
        Spine.AnimationState.TrackEntryDelegate mAnimEndDelegate = null;

        /// <summary>
        /// Leaves every field at its default, including null customer and sub-object lists, because
        /// Initialize is not called here; ReInitialize creates them.
        /// </summary>
        protected SCGameObject()
        {

        }

        /// <summary>
        /// Sets the identity fields that Initialize does not touch and then resets everything else;
        /// the object ID stays 0 until SetObjectID.
        /// </summary>
        public SCGameObject(SCGameEntityTypes inEntityType, uint inEntityID, CRenderElement inRenderPartRef)
        {
            mObjectID = 0;
            mEntityType = inEntityType;
            mEntityID = inEntityID;
            mRenderElementRef = inRenderPartRef;

            Initialize();
        }

        /// <summary>
        /// Resets gameplay and display state to its starting values and creates fresh lists,
        /// dropping any previous ones. Entity type and ID, the render element, the tile position
        /// and the animation indices are left as they are, so ReInitialize keeps the object's
        /// identity and visuals.
        /// </summary>
        void Initialize()
        {
            mObjectState = SCGameObjectStates.eSCGameObjectStateZero;
            mObjectStateStartTime = 0.0f;
            mObjectDesignState = (int)(SCGameObjectDesignStates.eSCGameObjectStateIdle);
            mProductCount = 0;
            mIsReserved = false;
            mIsMovedToStore = false;
            mIsPurchased = false;
            mNeedsToUpdate = false;

            mCustomersInArea = new List<uint>();
            mSubObjects = new List<uint>();

            // -1 marks an object that is not a sub-item of another.
            mIndexOfSubItem = -1;
            mGameEntity = null;
            mIsObjectFlipped = false;

            mContainsUncleanDishes = false;
            mShowPoints = false;
            mShowNoteIcon = false;

            mTableOrder = null;

            mCoinsReceived = 0;
            mXpReceived = 0;
            mTerrainGroupID = 0;
            mOutputEntityID = 0;
            mUpgradeEntityID = 0;

            mTime = 0;

            mIsPlayingAlertShakeGuideAnimation = false;

            mWateringCount = 0;
            mRedesignInitialState = 0;
            mAnimEndDelegate = null;
        }

        /// <summary>
        /// Public, overridable entry to Initialize, so an object can be reset without rebuilding
        /// its identity or render element.
        /// </summary>
        public virtual void ReInitialize()
        {
            Initialize();
        }
        /// <summary>
        /// Clears the customer list and gives up the render element before CRoot cleanup. The list
        /// is cleared in place rather than replaced, so anyone still holding it from
        /// GetCustomersInArea sees it empty.
        /// </summary>
        public override void Dispose()
        {
            mCustomersInArea.Clear();
			if( null != mRenderElementRef )
			{
				// An element still in a hierarchy is removed from its parent; a detached one is
				// released directly, so either way this object's hold on it ends.
				if(null != mRenderElementRef.GetParentElement() )
	            	mRenderElementRef.RemoveFromParent();
				else
					mRenderElementRef.Release();
				
	            // Nulled so a second Dispose skips the render element.
	            mRenderElementRef = null;
			}
            base.Dispose();
        }

        public void SetTilePosition(CPoint inPos)
        {
            mTilePosition = inPos;
        }

        public void SetIsPurchased()
        {
            mIsPurchased = true;
        }

        /// <summary>
        /// Looks the entity up on first use and caches it. A null result is not cached, so the
        /// lookup repeats on the next call until it succeeds.
        /// </summary>
        public SCGameEntity GetGameEntityRef()
        {
            if (mGameEntity == null)
            {
                mGameEntity = SCGameEntityManager.Instance.GetGameEntity(mEntityType, mEntityID);
            }
            return mGameEntity;
        }

        /// <summary>
        /// Tests whether the object fits where its render element currently sits, without moving
        /// it. The frame origin plus the drawing offset is turned into an anchor tile, and every
        /// tile of the footprint widened by the cell gap must be unlocked and then pass a
        /// subtype-specific rule. Along the way it records a blocking region and object so they can
        /// be flashed, and finally each sub-object must pass the same test.
        /// </summary>
        public virtual bool CanItemBePlacedAtCurrentPosition()
        {
            bool lRetVal = true;
            CRenderElement lRenderPartRef = GetRenderElementRef();
            // A hard cast: an entity that is not SCTiledGameEntity throws InvalidCastException,
            // while a null entity falls through to the false branch at the end.
            SCTiledGameEntity lTiledGameEntityRef = (SCTiledGameEntity)GetGameEntityRef();

            if (lTiledGameEntityRef != null)
            {
                // The offset depends on both the current object state and the flip flag, see
                // GetDrawingOffset.
                CPoint lDrawingOffset = GetDrawingOffset((int)mObjectState);
                CPoint lPos = lRenderPartRef.GetFrame().origin;
                CPoint lOffsetPos = CGeometry.CPointMake(lPos.x + lDrawingOffset.x, lPos.y + lDrawingOffset.y);

                SCTileMapScene lTileMapGameSceneRef = SCGameObjectManager.Instance.GetTileMapScene();
                CTileMap lTileMapRef = lTileMapGameSceneRef.GetTileMapInfo();

                // Layer and region for the entity's type and subtype; both are handed to
                // IsTileFree for the occupancy test.
                SCGameObjectLayer lObjectLayer =
                    SCGameEntityManager.Instance.GetEntityLayer(
                        lTiledGameEntityRef.GetEntityType(),
                        (int)lTiledGameEntityRef.GetEntitySubType());

                uint lObjectRegion =
                    SCGameEntityManager.Instance.GetEntityRegion(
                        lTiledGameEntityRef.GetEntityType(),
                        (int)lTiledGameEntityRef.GetEntitySubType());

                // Anchor tile; the loops below walk from it toward lower tile coordinates.
                CPoint lTileCoord = lTileMapRef.TileCoordForPosition(lOffsetPos);
                CSize lSize = lTiledGameEntityRef.GetDimension();

                int lCellGap = lTiledGameEntityRef.GetCellGap();

                int lExtraCellGap = 0;

                // Decorative subtypes 1 and 34 get one extra gap step, which widens the Y range by
                // two tiles on each side: with height 2 and gap 1, j runs -3..4 instead of -1..2.
                if (lTiledGameEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                {
                    if (lTiledGameEntityRef.GetEntitySubType() == 1 ||
                        lTiledGameEntityRef.GetEntitySubType() == 34)
                    {
                        lExtraCellGap = 1;
                    }
                }

                SCGameEntityTypes lEntityType = lTiledGameEntityRef.GetEntityType();
                int lEntitySubType = (int)lTiledGameEntityRef.GetEntitySubType();
                int lEntityId = (int)lTiledGameEntityRef.GetEntityID();

                // Footprint extent in tiles including the gap on the far side; the near-side gap
                // comes from starting the loops at -lCellGap.
                int lBoundaryX = (int)lSize.width + lCellGap;
                int lBoundaryY = (int)lSize.height + lCellGap + ((int)lExtraCellGap * 2);

                // A flipped object swaps width and height: a 3 by 1 object with gap 1 scans i in
                // -1..3 and j in -1..1 unflipped, but i in -1..1 and j in -1..3 when flipped.
                if (GetIsObjectFlipped())
                {
                    lBoundaryX = (int)lSize.height + lCellGap;
                    lBoundaryY = (int)lSize.width + lCellGap;
                }

                // Set together with each inner break so the outer loop stops too.
                bool lBreakOut = false;

                // Filled by IsTileFree through ref with the region and object that blocked a tile;
                // eSCTileDefault and -1 mean nothing was reported.
                SCTileRegions lNotAllowedRegion = SCTileRegions.eSCTileDefault;
                int lNotAllowedGameObject = -1;

                // Checked tiles are (anchor.x - i, anchor.y - j), so the footprint extends from
                // the anchor toward lower tile coordinates, with the gap ring around it.
                for (int i = -lCellGap; i < lBoundaryX; ++i)
                {
                    for (int j = -(lCellGap + (lExtraCellGap * 2)); j < lBoundaryY; ++j)
                    {
                        // A locked tile anywhere in the scan fails the placement, whatever the
                        // entity.
                        if (SCTerrainUnlockManager.Instance.IsTileCoordUnlocked(
                            CGeometry.CPointMake(lTileCoord.x - i, lTileCoord.y - j)))
                        {
                            // These decorative subtypes are tested only against their allowed
                            // region; occupancy is not checked for them.
                            if (lEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                                (lEntitySubType == 9 || lEntitySubType == 12 ||
                                lEntitySubType == 22 || lEntitySubType == 19 ||
                                lEntitySubType == 20 || lEntitySubType == 23 ||
                                lEntitySubType == 30 || lEntitySubType == 31 ||
                                lEntitySubType == 33 || lEntitySubType == 10 ||
                                lEntitySubType == 21 || lEntitySubType == 32))
                            {
                                if (lTiledGameEntityRef.IsAllowedRegion(CGeometry.CPointMake(lTileCoord.x - i, lTileCoord.y - j)))
                                {
                                    //-- do nothing
                                }
                                else
                                {
                                    lBreakOut = true;
                                    lRetVal = false;
                                    break;
                                }
                            }
                            else if (lEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                                (lEntitySubType == 7 || lEntitySubType == 35))
                            {
                                if (!lTiledGameEntityRef.IsTileFree(
                                    CGeometry.CPointMake(lTileCoord.x - i, lTileCoord.y - j),
                                    (int)lObjectLayer,
                                    (int)lObjectRegion,
                                    ref lNotAllowedRegion,
                                    ref lNotAllowedGameObject,
                                    false))
                                {
                                    lBreakOut = true;
                                    lRetVal = false;
                                    break;
                                }
                            }
                            else if (SCGameEntityManager.Instance.IsEntityIdRestaurantBoard((uint)lEntityId))
                            {
                                lBreakOut = true;
                                break;
                            }
                            else
                            {
                                if (!lTiledGameEntityRef.IsTileFree(
                                    CGeometry.CPointMake(lTileCoord.x - i, lTileCoord.y - j),
                                    (int)lObjectLayer,
                                    (int)lObjectRegion,
                                    ref lNotAllowedRegion,
                                    ref lNotAllowedGameObject,
                                    true))
                                {
                                    lBreakOut = true;
                                    lRetVal = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            lBreakOut = true;
                            lRetVal = false;
                            break;
                        }
                    }
                    if (lBreakOut) break;
                }

                // Floor colouring is shown only for regions ShouldShowRestrictedArea accepts;
                // other blocking regions still fail the check but are not coloured.
                if (lNotAllowedRegion != SCTileRegions.eSCTileDefault && ShouldShowRestrictedArea((int)lNotAllowedRegion))
                {
                    SCGameObjectManager.Instance.ColorFloorWithRegionId((int)lNotAllowedRegion, true);
                }

                // The cannot-place animation is played on the blocking object unless that object
                // is this one.
                if (lNotAllowedGameObject != -1 && lNotAllowedGameObject != mObjectID)
                {
                    SCGameObjectManager.Instance.ShowCannotPlaceAnimationOnObjectWithId((uint)lNotAllowedGameObject);
                }

                // Sub-objects are checked even when this object has already failed, so their own
                // blocking highlights still appear; a failure among them turns the result false.
                List<uint> lSubObjects = GetSubObjects();
                for (int i = 0; i < lSubObjects.Count; ++i)
                {
                    SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(lSubObjects[i]);
                    if (lGameObject != null)
                    {
                        if (!lGameObject.CanItemBePlacedAtCurrentPosition())
                        {
                            lRetVal = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Reached when GetGameEntityRef returned null.
                lRetVal = false;
            }

            return lRetVal;
        }

        /// <summary>
        /// Layer-based placement test for wall decorations over the same footprint as
        /// CanItemBePlacedAtCurrentPosition, but without the flip swap, the extra gap or the
        /// unlocked-tile check. For an entity outside the listed decorative subtypes the loop body
        /// never tests anything, so the method returns true.
        /// </summary>
        public bool CanPlaceWallDecorative()
        {
            CRenderElement lRenderPartRef = GetRenderElementRef();
            SCTiledGameEntity lTiledGameEntityRef = (SCTiledGameEntity)GetGameEntityRef();

            // Unlike the main placement check, a null entity returns here before the render
            // element is read.
            if (lTiledGameEntityRef == null)
            {
                return false;
            }

            CPoint lDrawingOffset = GetDrawingOffset((int)mObjectState);
            CPoint lPos = lRenderPartRef.GetFrame().origin;
            CPoint lOffsetPos = CGeometry.CPointMake(lPos.x + lDrawingOffset.x, lPos.y + lDrawingOffset.y);

            SCTileMapScene lTileMapGameSceneRef = SCGameObjectManager.Instance.GetTileMapScene();
            CTileMap lTileMapRef = lTileMapGameSceneRef.GetTileMapInfo();

            CPoint lTileCoord = lTileMapRef.TileCoordForPosition(lOffsetPos);
            CSize lSize = lTiledGameEntityRef.GetDimension();

            int lCellGap = lTiledGameEntityRef.GetCellGap();

            for (int i = -lCellGap; i < (int)lSize.width + lCellGap; ++i)
            {
                for (int j = -lCellGap; j < (int)lSize.height + lCellGap; ++j)
                {
                    if (lTiledGameEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                        (lTiledGameEntityRef.GetEntitySubType() == 9 || lTiledGameEntityRef.GetEntitySubType() == 12 ||
                        lTiledGameEntityRef.GetEntitySubType() == 22 || lTiledGameEntityRef.GetEntitySubType() == 19 ||
                        lTiledGameEntityRef.GetEntitySubType() == 20 || lTiledGameEntityRef.GetEntitySubType() == 23 ||
                        lTiledGameEntityRef.GetEntitySubType() == 30 || lTiledGameEntityRef.GetEntitySubType() == 31 ||
                        lTiledGameEntityRef.GetEntitySubType() == 33 || lTiledGameEntityRef.GetEntitySubType() == 10 ||
                        lTiledGameEntityRef.GetEntitySubType() == 21 || lTiledGameEntityRef.GetEntitySubType() == 32))
                    {
                        SCGameObjectLayer lObjectLayer =
                            SCGameEntityManager.Instance.GetEntityLayer(
                            lTiledGameEntityRef.GetEntityType(),
                            (int)lTiledGameEntityRef.GetEntitySubType());

                        uint lObjectRegion =
                            SCGameEntityManager.Instance.GetEntityRegion(
                            lTiledGameEntityRef.GetEntityType(),
                            (int)lTiledGameEntityRef.GetEntitySubType());

                        int gId = -1;

                        // The first tile the layer manager rejects ends the method with false.
                        if (!SCObjectLayerManager.Instance.CanPlaceObjectAtLocation(
                            CGeometry.CPointMake(lTileCoord.x - i, lTileCoord.y - j),
                            lObjectLayer,
                            lObjectRegion,
                            ref gId,
                            false))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reports whether every footprint tile allows replacing the wall decoration there. The
        /// result starts false and becomes true only when a tile passes, so an entity outside the
        /// listed decorative subtypes returns false here, the opposite of CanPlaceWallDecorative's
        /// answer for the same entity.
        /// </summary>
        public bool CanReplaceWallDecorative()
        {
            bool lRetVal = false;
            CRenderElement lRenderPartRef = GetRenderElementRef();
            SCTiledGameEntity lTiledGameEntityRef = (SCTiledGameEntity)GetGameEntityRef();

            if (lTiledGameEntityRef == null)
            {
                return false;
            }

            CPoint lDrawingOffset = GetDrawingOffset((int)mObjectState);
            CPoint lPos = lRenderPartRef.GetFrame().origin;
            CPoint lOffsetPos = CGeometry.CPointMake(lPos.x + lDrawingOffset.x, lPos.y + lDrawingOffset.y);

            SCTileMapScene lTileMapGameSceneRef = SCGameObjectManager.Instance.GetTileMapScene();
            CTileMap lTileMapRef = lTileMapGameSceneRef.GetTileMapInfo();

            CPoint lTileCoord = lTileMapRef.TileCoordForPosition(lOffsetPos);
            CSize lSize = lTiledGameEntityRef.GetDimension();

            int lCellGap = lTiledGameEntityRef.GetCellGap();

            for (int i = -lCellGap; i < (int)lSize.width + lCellGap; ++i)
            {
                for (int j = -lCellGap; j < (int)lSize.height + lCellGap; ++j)
                {
                    if (lTiledGameEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                        (lTiledGameEntityRef.GetEntitySubType() == 9 || lTiledGameEntityRef.GetEntitySubType() == 12 ||
                        lTiledGameEntityRef.GetEntitySubType() == 22 || lTiledGameEntityRef.GetEntitySubType() == 19 ||
                        lTiledGameEntityRef.GetEntitySubType() == 20 || lTiledGameEntityRef.GetEntitySubType() == 23 ||
                        lTiledGameEntityRef.GetEntitySubType() == 30 || lTiledGameEntityRef.GetEntitySubType() == 31 ||
                        lTiledGameEntityRef.GetEntitySubType() == 33 || lTiledGameEntityRef.GetEntitySubType() == 10 ||
                        lTiledGameEntityRef.GetEntitySubType() == 21 || lTiledGameEntityRef.GetEntitySubType() == 32))
                    {
                        SCGameObjectLayer lObjectLayer =
                            SCGameEntityManager.Instance.GetEntityLayer(
                            lTiledGameEntityRef.GetEntityType(),
                            (int)lTiledGameEntityRef.GetEntitySubType());

                        uint lObjectRegion =
                            SCGameEntityManager.Instance.GetEntityRegion(
                            lTiledGameEntityRef.GetEntityType(),
                            (int)lTiledGameEntityRef.GetEntitySubType());

                        if (SCObjectLayerManager.Instance.CanReplaceObjectAtLocation(
                            CGeometry.CPointMake(lTileCoord.x - i, lTileCoord.y - j),
                            lObjectLayer,
                            lObjectRegion))
                        {
                            lRetVal = true;
                        }
                        else
                        {
                            lRetVal = false;
                            // Leaves the inner loop; the check after it then leaves the outer
                            // loop.
                            break;
                        }
                    }
                }
                if (!lRetVal)
                {
                    break;
                }
            }

            return lRetVal;
        }

        /// <summary>
        /// Commits the current render position as the object's tile position: hides and clears the
        /// highlight child tagged 11201, sets the draw order, stores the anchor tile and repeats
        /// this for each sub-object. It does not test whether the spot is valid; that is
        /// CanItemBePlacedAtCurrentPosition's job.
        /// </summary>
        public void PlaceItemAtCurrentPosition()
        {
            SCTileMapScene lTileMapGameSceneRef = SCGameObjectManager.Instance.GetTileMapScene();
            SCTiledGameEntity lTiledGameEntityRef = (SCTiledGameEntity)GetGameEntityRef();
            CRenderElement lRenderPartRef = GetRenderElementRef();


            // The anchor tile is derived exactly as in the placement checks, so check and commit
            // agree on the tile.
            CPoint lDrawingOffset = GetDrawingOffset((int)mObjectState);
            CPoint lPos = lRenderPartRef.GetFrame().origin;
            CPoint lOffsetPos = CGeometry.CPointMake(lPos.x + lDrawingOffset.x, lPos.y + lDrawingOffset.y);
            CPoint lTileCoord = lTileMapGameSceneRef.GetTileMapInfo().TileCoordForPosition(lOffsetPos);
            CSize lSize = lTiledGameEntityRef.GetDimension();

            // The highlight child, if present, is emptied, given the clear colour and hidden,
            // removing placement feedback drawn on it.
            CRenderElement lHighlightedRenderPartRef = lRenderPartRef.ChildWithTag(11201);
            if (null != lHighlightedRenderPartRef)
            {
                lHighlightedRenderPartRef.RemoveAllChilds(false);
                lHighlightedRenderPartRef.SetColor(SCDefaults.SC_CLEAR_COLOR);
                lHighlightedRenderPartRef.SetIsVisible(false);
            }

            // Z order is tile x plus tile y minus the smaller footprint side: at tile (10, 7) with
            // size 2 by 3 it is 17 - 2 = 15.
            lRenderPartRef.SetZOrder((int)(lTileCoord.x + lTileCoord.y - (lSize.width > lSize.height ? lSize.height : lSize.width)));
            SetTilePosition(lTileCoord);

            List<uint> lSubObjects = GetSubObjects();
            for (int i = 0; i < lSubObjects.Count; ++i)
            {
                SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(lSubObjects[i]);
                if (lGameObject != null)
                {
                    lGameObject.PlaceItemAtCurrentPosition();
                }
            }
        }

        /// <summary>
        /// Per-frame hook that acts only in the redesign and upgrade-selection design states, where
        /// it keeps the matching control pinned to the object on screen; the idle and placement
        /// states do nothing.
        /// </summary>
        public virtual void Update(float inVal)
        {
            if (mObjectDesignState == (int)SCGameObjectDesignStates.eSCGameObjectStateIdle)
            {
                return;
            }
            else if (mObjectDesignState == (int)SCGameObjectDesignStates.eSCGameObjectStateRedesigning)
            {
                // The anchor is the frame origin moved right by half the width, the horizontal
                // middle of the frame's origin edge, converted from scene to screen coordinates.
                CRect lFrame = GetRenderElementRef().GetFrame();
                CPoint lOrigin = lFrame.origin;
                lOrigin.x += lFrame.size.width / 2;
                SCTileMapScene lGameSceneRef = SCUserInterfaceManager.Instance().GetGameScene();
                CPoint lUIPosition = lGameSceneRef.GetScreenPoint(lOrigin);
                SCUserInterfaceManager.Instance().SetRedesignControlPosition(lUIPosition, SCRedesignControlPosition.eRedesignControlPositionUp);
            }
            else if (mObjectDesignState == (int)SCGameObjectDesignStates.eSCGameObjectStateSelectedForPlacement)
            {
                
            }
            else if (mObjectDesignState == (int)SCGameObjectDesignStates.eSCGameObjectStateSelectedForUpgrade)
            {
                // This seems to be consolidated with SCGameObjectDesignStates.eSCGameObjectStateRedesigning
                CRect lFrame = GetRenderElementRef().GetFrame();
                CPoint lOrigin = lFrame.origin;
                lOrigin.x += lFrame.size.width / 2;
                SCTileMapScene lGameSceneRef = SCUserInterfaceManager.Instance().GetGameScene();
                CPoint lUIPosition = lGameSceneRef.GetScreenPoint(lOrigin);
                // Same anchor as the redesign branch, but the upgrade control is addressed by this
                // object's ID.
                SCUserInterfaceManager.Instance().SetUpgradeControlUIPosition(GetObjectID(), lUIPosition, SCRedesignControlPosition.eRedesignControlPositionUp);
            }
        }

        /// <summary>
        /// List.Add keeps duplicates, so adding the same customer twice needs two removals.
        /// </summary>
        public void AddCustomerToArea(uint inCustomerTag)
        {
            mCustomersInArea.Add(inCustomerTag);
        }

        public List<uint> GetCustomersInArea()
        {
            // Returns the live list, not a copy; callers that modify it change this object's
            // state.
            return mCustomersInArea;
        }

        /// <summary>
        /// Drops every customer and releases the reservation in one step.
        /// </summary>
        public void RemoveCustomers()
        {
            mCustomersInArea.Clear();
            mIsReserved = false;
        }

        /// <summary>
        /// List.Remove drops only the first matching ID and ignores an unknown one; the reservation
        /// is released whenever the list ends up empty, even if nothing was removed.
        /// </summary>
        public void RemoveCustomer(uint inCustomerID)
        {
            mCustomersInArea.Remove(inCustomerID);
            if (mCustomersInArea.Count == 0)
            {
                mIsReserved = false;
            }
        }

        /// <summary>
        /// Animates small talk at a shared table and keeps itself running: with two or more
        /// customers it picks one speaker and a coin flip for laughing, plays the exchange only
        /// when every customer currently shows the sitting expression, and then sends itself
        /// eSCMessageUpdateCustomersEcpressions, which HandleMessage routes back here. With fewer
        /// than two customers nothing is sent, which ends the cycle.
        /// </summary>
        public void UpdateCustomersExpressionOnTable()
        {
            if (mCustomersInArea.Count > 1)
            {
                // UnityEngine.Random.Range with ints excludes the upper bound, so the speaker
                // index is 0..Count-1.
                int lAppreciateIndex = UnityEngine.Random.Range(0, mCustomersInArea.Count);
                // Range(0, 2) yields 0 or 1, converted to false or true.
                bool lShouldChat = System.Convert.ToBoolean(UnityEngine.Random.Range(0, 2));
                // One customer in any other expression cancels the whole exchange for this round.
                bool lChangeExpressions = true;
                for (int i = 0; i < mCustomersInArea.Count; ++i)
                {
                    SCCharacterObject lCharacterObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mCustomersInArea[i]);
                    if (lCharacterObject.GetCurrentExpression() != "sitting")
                        lChangeExpressions = false;
                }

                if (lChangeExpressions)
                {
                    for (int i = 0; i < mCustomersInArea.Count; ++i)
                    {
                        SCCharacterObject lCharacterObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mCustomersInArea[i]);
                        // Only customers still waiting for food join in; the chosen speaker queues
                        // chat and the others listening, all add laugh when the coin flip says so,
                        // and each participant ends back on sitting.
                        if (((SCCustomerState)lCharacterObject.GetStateMachine().GetCurrentState()).GetCustomerPresentState() ==
                            SCCustomerStateTypes.eSCWaitingForFood)
                        {
                            lCharacterObject.SetCurrentExpression("listening");
                            if (i == lAppreciateIndex)
                            {
                                lCharacterObject.PlayNextExpression("chat");
                            }
                            else
                            {
                                lCharacterObject.PlayNextExpression("listening");
                            }
                            if (lShouldChat)
                            {
                                lCharacterObject.PlayNextExpression("laugh");
                            }
                            lCharacterObject.PlayNextExpression("sitting");
                        }
                    }
                }

                // Schedules the next round, from this object to itself, with a delay argument of
                // 30.
                SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageUpdateCustomersEcpressions, GetObjectID(), GetObjectID(), 30.0f);
            }
        }

        /// <summary>
        /// Hides the customers together with the seat animations under them and pauses each
        /// customer's state machine. Customer i is paired with sub-object i, so there must be at
        /// least as many sub-objects as customers or the list indexer throws.
        /// </summary>
        public void HideCustomersOnTable()
        {
            if (mCustomersInArea.Count != 0)
            {
                for (int i = 0; i < mCustomersInArea.Count; ++i)
                {
                    SCCharacterObject lCharacterObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mCustomersInArea[i]);
                    SCGameObject lSubObject = SCGameObjectManager.Instance.GetGameObjectFromId(GetSubObjects()[i]);
                    SCUtilityItem lSubUtilityItem = (SCUtilityItem)lSubObject.GetGameEntityRef();

                    CRenderElement lSubObjectRenderElement = lSubObject.GetRenderElementRef();
                    // Seat animation children sit under the seat's child tagged 11202; their tags
                    // come from the seat entity's animation place infos.
                    CRenderElement lRenderElement = lSubObjectRenderElement.ChildWithTag(11202);
                    List<SCAnimationPlaceInfo> lSubItemAnimPlaceInfo = lSubUtilityItem.GetAnimationPlaceInfos();
                    foreach (SCAnimationPlaceInfo info in lSubItemAnimPlaceInfo)
                    {
                        List<int> lTags = info.mTags;
                        for (int j = 0; j < lTags.Count; ++j)
                        {
                            CRenderElement lChild = lRenderElement.ChildWithTag((uint)lTags[j]);
                            if (null != lChild)
                            {
                                lChild.SetIsVisible(false);
                            }
                        }
                    }
                    // ShowCustomersOnTable undoes this by making the seat children visible again
                    // and restoring the previous state.
                    lCharacterObject.GetRenderElementRef().SetIsVisible(false);
                    lCharacterObject.GetStateMachine().PauseCurrentState();
                }
            }
        }

        /// <summary>
        /// Brings hidden customers back: each one is moved onto its paired seat tile, redrawn at
        /// that tile's position with a matching draw order, the seat animation children without
        /// graphics are shown again and the customer's state machine resumes. Once all are placed,
        /// the Objects layer is re-sorted so the new z orders apply.
        /// </summary>
        public void ShowCustomersOnTable()
        {
            if (mCustomersInArea.Count != 0)
            {
                SCTileMapScene lTileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
                CTileMap lTileMapRef = lTileMapScene.GetTileMapInfo();
                CRenderElement lTileMapLayerRenderElement = lTileMapRef.GetTileMapLayerRenderElement("Objects");

                // Iterates over a snapshot, so any change to mCustomersInArea made while restoring
                // states does not shift the loop.
                List<uint> lCustomersInAreaCopy = new List<uint>(mCustomersInArea.Count);
                for (int i = 0; i < mCustomersInArea.Count; ++i)
                {
                    lCustomersInAreaCopy.Add(mCustomersInArea[i]);
                }
                for (int i = 0; i < lCustomersInAreaCopy.Count; ++i)
                {
                    SCCharacterObject lCharacterObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(lCustomersInAreaCopy[i]);
                    CRenderElement lPartRefRef = lCharacterObject.GetRenderElementRef();
                    SCGameObject lSubObject = SCGameObjectManager.Instance.GetGameObjectFromId(GetSubObjects()[i]);
                    SCUtilityItem lCurrentItem = (SCUtilityItem)GetGameEntityRef();
                    // Seat info comes from this table's entity, indexed by the seat's
                    // GetIndexOfSubItem; a seat with index -1 makes the list indexer throw.
                    SCSubItemInfo lInfo = lCurrentItem.GetSubItems()[lSubObject.GetIndexOfSubItem()];
                    CPoint lOffset = new CPoint(0, 0);
                    // A rotated seat places the customer one tile lower in y: a seat at (12, 5)
                    // puts its customer on (12, 4) with z order 16.
                    if (lInfo.mIsRotated)
                        lOffset.y = -1;
                    CPoint lTileCoord = SCUtilities.AddCPoints(lSubObject.GetTilePosition(), lOffset);
                    lCharacterObject.SetTilePosition(lTileCoord);
                    // The tile is converted to a map position and shifted back by the customer's
                    // own draw offset so its artwork lines up with the tile; the frame size is
                    // kept.
                    CPoint lTilePos = lTileMapRef.PositionForTileCoord(lTileCoord);
                    CPoint lDrawOffset = ((SCTiledGameEntity)lCharacterObject.GetGameEntityRef()).GetDrawOffset();
                    lTilePos.x -= lDrawOffset.x;
                    lTilePos.y -= lDrawOffset.y;
                    CRect lFrame = lPartRefRef.GetFrame();
                    lPartRefRef.SetFrame(CGeometry.CRectMake(lTilePos.x, lTilePos.y, lFrame.size.width, lFrame.size.height), false);
                    lPartRefRef.SetZOrder((int)(lTileCoord.x + lTileCoord.y));

                    SCUtilityItem lSubUtilityItem = (SCUtilityItem)lSubObject.GetGameEntityRef();
                    CRenderElement lSubObjectRenderElement = lSubObject.GetRenderElementRef();
                    CRenderElement lRenderElement = lSubObjectRenderElement.ChildWithTag(11202);
                    List<SCAnimationPlaceInfo> lSubItemAnimPlaceInfo = lSubUtilityItem.GetAnimationPlaceInfos();
                    for (int j = 0; j < lSubItemAnimPlaceInfo.Count; ++j)
                    {
                        List<int> lTags = lSubItemAnimPlaceInfo[j].mTags;
                        for (int k = 0; k < lTags.Count; ++k)
                        {
                            CRenderElement lChild = lRenderElement.ChildWithTag((uint)lTags[k]);
                            if (null != lChild)
                            {
                                // Only children without any graphics are re-shown here.
                                if (lChild.Graphics.Count == 0)
                                {
                                    lChild.SetIsVisible(true);
                                }
                            }
                        }
                    }
                    lCharacterObject.GetStateMachine().RestorePreviousState();
                }
                // Sorting runs once, after all customers have their new z orders.
                lTileMapLayerRenderElement.Sort();
            }
        }

        /// <summary>
        /// Stores the table's pending reward; the uint values are cast to int, so amounts above
        /// int.MaxValue would come out negative.
        /// </summary>
        public void UpdateCoinsAndXpValueForTable(uint inCoins, uint inXp)
        {
            mCoinsReceived = (int)inCoins;
            mXpReceived = (int)inXp;
        }

        public void UpdateTableOrder(object inOrder)
        {
            mTableOrder = inOrder;
        }

        /// <summary>
        /// Handles a tap on a table with points waiting. It hides the point and note children and
        /// remembers where the point slots are on screen, then picks one of three outcomes: a
        /// serving collectible with a recipe from the order opens the feedback UI, a collectible
        /// without one opens the collectible dialog, and a note with a recipe but no collectible
        /// opens the feedback UI with a random coin amount. Coins are credited at once, XP only
        /// when no feedback UI opened, and the reward, flags and order are cleared at the end.
        /// </summary>
        public void TableTappedToCollectPoints()
        {
            // Reports the core-loop activity and notifies the tutorial handler before any state
            // changes.
            SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity(SegTar.eGameActivityType.eCoreLoop);
            SCTutorialManager.Instance().GetTutorialHandler().TableTappedToCollectPointsCallback(mObjectID);

            // The output places of this table's entity name the child tags for points and notes.
            SCUtilityItem lRecepieDisplayEntity = (SCUtilityItem)SCGameEntityManager.Instance.GetGameEntity(mEntityType, mEntityID);
            Dictionary<string, List<int>> lRecepieDisplayOutputPlaces = lRecepieDisplayEntity.GetOutputPlaces();

            SCAudioManager.SC_PLAY_SFX("sfx_coins_gain");

            // The rects stay empty if the table has no point children, so the animations below
            // would start from a zero rect.
            CRect lCoinsTouchRect = new CRect();
            lCoinsTouchRect = new CRect();
            CRect lXpTouchRect = new CRect();
            lXpTouchRect = new CRect();

            CRect lCoinsFrame = new CRect();
            lCoinsFrame = new CRect();
            CRect lXpFrame = new CRect();
            lXpFrame = new CRect();

            foreach (KeyValuePair<string, List<int>> each in lRecepieDisplayOutputPlaces)
            {
                if (each.Key.Equals("point_position"))
                {
                    List<int> lCurrencyIndexes = each.Value;
                    for (int j = 0; j < lCurrencyIndexes.Count; ++j)
                    {
                        CRenderElement lRenderElementRef = mRenderElementRef.ChildWithTag(lCurrencyIndexes[j]);
                        if (lRenderElementRef != null)
                        {
                            lRenderElementRef.SetIsVisible(false);
                            lRenderElementRef.RemoveAllAnimations();

                            // The first point child is the coins slot; every later one overwrites
                            // the XP slot, so with three point children the third one wins.
                            if (j == 0)
                            {
                                lCoinsTouchRect = SCUserInterfaceManager.Instance().GetUIRect(lRenderElementRef.GetTouchRect());
                                lCoinsFrame = lRenderElementRef.GetFrame();
                            }
                            else
                            {
                                lXpTouchRect = SCUserInterfaceManager.Instance().GetUIRect(lRenderElementRef.GetTouchRect());
                                lXpFrame = lRenderElementRef.GetFrame();
                            }
                        }
                    }
                }
                else if (each.Key == "note_position")
                {
                    List<int> lNoteIconIndexes = each.Value;
                    for (int j = 0; j < lNoteIconIndexes.Count; ++j)
                    {
                        CRenderElement lRenderElementRef = mRenderElementRef.ChildWithTag(lNoteIconIndexes[j]);
                        if (lRenderElementRef != null)
                        {
                            lRenderElementRef.SetIsVisible(false);
                        }
                    }
                }
            }

            // Keeps the UI-space origin of each touch rect but uses the element's frame size for
            // the flying animations.
            lCoinsTouchRect.size = lCoinsFrame.size;
            lXpTouchRect.size = lXpFrame.size;

            SCUserInterfaceScene lUIScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            SCOrder lLocalCurrentOrder = null;

            //---Show collectible points depending on served for note
            List<SCDeliverableItem> lOrderDetails;
            uint lCollectibleTargetRecipe = 0;

            // Without an order, or with an empty order, lCollectibleTargetRecipe stays 0 and no
            // feedback UI can open.
            if (mTableOrder != null)
            {
                lLocalCurrentOrder = (SCOrder)mTableOrder;

                lOrderDetails = lLocalCurrentOrder.GetOrderDetails();

                if (lOrderDetails.Count > 0)
                {
                    // One recipe from the order is chosen at random for the feedback UI.
                    int lIndex = UnityEngine.Random.Range(0, lOrderDetails.Count);
                    lCollectibleTargetRecipe = lOrderDetails[lIndex].mRecipeID;
                }
            }

            // 0 means no serving collectible is available right now.
            uint lCollectibleEntityId = SCCollectiblesConfigManager.Instance().CanShowCollectible(SCCollectibleTasks.eSCCollectibleServing);

            bool lIsCreditCollectibleAwarded = false;
            bool lIsFeedbackUIShown = false;

            // Requires the note icon to be showing; without it the else branch runs, but its own
            // note test fails too, so only coins and XP are handed out.
            if (mShowNoteIcon && lCollectibleEntityId > 0)
            {
                if (lCollectibleTargetRecipe > 0)
                {
    			   	// The amount defaults to 1 for subtypes other than 7, 8 and 9; those three
    			   	// take their amount from the collectibles config.
    			   	int lCollectibleGoodies = 1;
                    SCGameEntity lCollectibleEntity = SCGameEntityManager.Instance.GetGameEntity(lCollectibleEntityId);
                    switch (lCollectibleEntity.GetEntitySubType())
                    {
                        case 7: //--- Converted to cash
                            {
                                lCollectibleGoodies = (int)SCCollectiblesConfigManager.Instance().GetCashToCredit();
                                // Subtype 7 also stamps the current game time on the user details.
                                SCUserDetailsManager.Instance.SetCashCreditAsGiftTime(SCGameTimeManager.Instance().GetCurrentTime());
                            }
                            break;

                        case 8:
                            lCollectibleGoodies = (int)SCCollectiblesConfigManager.Instance().GetCoinsToCredit();
                            break;

                        case 9:
                            lCollectibleGoodies = (int)SCCollectiblesConfigManager.Instance().GetGoodiesToCredit();
                            break;

                        default:
                            break;
                    }

                    lUIScene.ShowFeedbackUI(lCollectibleTargetRecipe, lCollectibleEntityId, lCollectibleGoodies, mXpReceived, false);
                    SCUserDetailsManager.Instance.ResetOrderServedForNote();
                    lIsFeedbackUIShown = true;
                }
                else
                {
                    // With no recipe to show, the plain collectible dialog is used and the
                    // feedback UI flag stays false.
                    lUIScene.ShowCollectibleCollectedDialog(lCollectibleEntityId, 0, false, false, 3);
                }

                // Counts the serving task once in either case.
                SCCollectiblesConfigManager.Instance().UpdateCollectibleCount(SCCollectibleTasks.eSCCollectibleServing, 1);
            }
            else
            {
                // Fallback when no collectible is due: coin collectibles are awarded through the
                // feedback UI if a note was showing and the order supplied a recipe.
                Dictionary<uint, SCGameEntity> lCollectibles = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCoin);
                if (mShowNoteIcon && lCollectibleTargetRecipe > 0 && lCollectibles.Count > 0)
                {
                    int lMaxQuantity = SCGameVariablesConfigManager.Instance().GetRecipeNoteCoinCreditMaxCount();
                    int lCollectibleQuantity = 1;

                    if (lMaxQuantity > 0)
                    {
                        // Random.Range(0, max) gives 0..max-1, so partFromMax is (1..max) halved
                        // and truncated. For max 10 that is 0..5, and the quantity 5 + part ranges
                        // over 5..10. A max of 0 or below keeps the quantity at 1.
                        int partFromMax = (int)((UnityEngine.Random.Range(0, lMaxQuantity) + 1) * 0.5f);
                        lCollectibleQuantity = (int)(lMaxQuantity * 0.5f + partFromMax);
                    }

                    // Values are copied to a list to take the first one; which entity comes first
                    // follows the dictionary's enumeration order.
                    List<SCGameEntity> lGameEntities = new List<SCGameEntity>(lCollectibles.Count);

                    foreach (SCGameEntity each in lCollectibles.Values)
                    {
                        lGameEntities.Add(each);
                    }

                    lUIScene.ShowFeedbackUI(lCollectibleTargetRecipe, lGameEntities[0].GetEntityID(), lCollectibleQuantity, mXpReceived, false);

                    SCUserDetailsManager.Instance.ResetOrderServedForNote();

                    lIsFeedbackUIShown = true;
                }
            }

            //---Stars can be shown if collectible has been collected too
            if (null != lUIScene)
            {
                // Coins are credited here, and the flying coin animation starts from the slot rect
                // shifted by a quarter of its width and half of its height toward negative x and
                // y: a 40 by 20 rect at (100, 200) starts at (90, 190).
                if (!lIsCreditCollectibleAwarded)
                {
                    SCUserDetailsManager.Instance.AddToCoinsCount(mCoinsReceived);

                    lXpTouchRect.origin.x -= lXpTouchRect.size.width * 0.25f;
                    lXpTouchRect.origin.y -= lXpTouchRect.size.height * 0.5f;
                    lUIScene.ShowCoinsCollectingAnimation(lXpTouchRect, mCoinsReceived);

                    //---Game Learning Data: activity type: Core loop:, Energy Type :Coins
                    SCEventManager.Instance.SendCoinSourcesByLevelEvent(1, mCoinsReceived);

                    // Only tables that had an order send the order-based event.
                    if (null != mTableOrder)
                    {
                        //---Game Learning Data: profit per order cook time and mood based per grade
                        SCRestaurentManager.Instance.SendAcademyUpgradeBenefitsEvent((SCOrder)mTableOrder);
                    }
                }
                //---Points can only be shown after feedback ui is closed/invoked
                if (!lIsFeedbackUIShown)
                {
                    // XP applies the same quarter-width, half-height shift before its animation.
                    SCUserDetailsManager.Instance.AddXP(mXpReceived);

                    lCoinsTouchRect.origin.x -= lCoinsTouchRect.size.width * 0.25f;
                    lCoinsTouchRect.origin.y -= lCoinsTouchRect.size.height * 0.5f;
                    lUIScene.ShowXpCollectingAnimation(lCoinsTouchRect, mXpReceived);
                }
            }
            // Clearing the pending reward and order means a second tap without new data credits 0
            // coins and 0 XP.
            mShowPoints = false;
            mShowNoteIcon = false;
            mCoinsReceived = 0;
            mXpReceived = 0;
            UpdateTableOrder(null);
        }
        public void SetContainsUncleanDishes(bool inVal)
        {
            mContainsUncleanDishes = inVal;
        }

        /// <summary>
        /// Delayed callback scheduled by SetShowPointsToBeCollected and SetShowNoteIcon. It
        /// restarts the element from its original frame, loads the bounce guide animation and gives
        /// each segmented animation a random frame rate between 50% and 149% of its base: 24 fps
        /// with a roll of 30 becomes 24 x 0.8 = 19.2, truncated to 19.
        /// </summary>
        protected void ApplyGuideAnimation(object inObject)
        {
            // The parameter arrives as object; anything other than a CRenderElement makes this
            // cast throw, while null skips the body.
            CRenderElement lRenderElement = (CRenderElement)inObject;
            if (null != lRenderElement)
            {
                lRenderElement.RemoveAllAnimations();
                lRenderElement.SetFrame(lRenderElement.GetOriginalFrame());
                SCSchemaManager.Instance.LoadGuideAnimationForElement(lRenderElement, "guide/attribute_tutorial_bounce");

                List<CAnimation> lAnimations = lRenderElement.Animations();

                for (int j = 0; j < lAnimations.Count; ++j)
                {
                    // The as cast leaves non-segmented animations untouched.
                    CSegmentedAnimation lSegmentedAnimation = lAnimations[j] as CSegmentedAnimation;
                    if (null != lSegmentedAnimation)
                    {
                        uint lFrameRate = lSegmentedAnimation.GetFrameRate();

                        int lRandomValue = UnityEngine.Random.Range(0, 100);
                        uint lVariedFrameRate = (uint)((float)lFrameRate * (0.5f + lRandomValue / 100.0f));

                        lSegmentedAnimation.SetFrameRate(lVariedFrameRate);
                    }
                }
            }
        }

        /// <summary>
        /// Starts the shake guide animation once; further calls are ignored until its end callback
        /// fires, and without a render element the call does nothing and leaves the flag unset.
        /// </summary>
        public void ApplyAlertShakeGuideAnimation()
        {
            CRenderElement lPartRefRef = GetRenderElementRef();
            if (null != lPartRefRef && !mIsPlayingAlertShakeGuideAnimation)
            {
                mIsPlayingAlertShakeGuideAnimation = true;
                SCSchemaManager.Instance.LoadGuideAnimationForElement(lPartRefRef, "guide/alert_shake_anim", false, AlertShakeGuideAnimationEnded);
            }
        }

        public void AlertShakeGuideAnimationEnded(CAnimation animation)
        {
            mIsPlayingAlertShakeGuideAnimation = false;
        }

        /// <summary>
        /// Shows or hides the children listed under point_position and, when showing, schedules the
        /// bounce on each found child with delays 0, 0.5, 1.0 and so on. The delay counter advances
        /// only for children that exist, so missing tags leave no gaps in the stagger.
        /// </summary>
        public void SetShowPointsToBeCollected(bool inShowPoints)
        {
            mShowPoints = inShowPoints;

            SCUtilityItem lRecepieDisplayEntity = (SCUtilityItem)SCGameEntityManager.Instance.GetGameEntity(mEntityType, mEntityID);
            Dictionary<string, List<int>> lRecepieDisplayOutputPlaces = lRecepieDisplayEntity.GetOutputPlaces();

            uint lElementInGroup = 0;

            foreach (KeyValuePair<string, List<int>> each in lRecepieDisplayOutputPlaces)
            {
                if (each.Key == "point_position")
                {
                    List<int> lCurrencyIndexes = each.Value;
                    for (int j = 0; j < lCurrencyIndexes.Count; ++j)
                    {
                        CRenderElement lRenderElementRef = mRenderElementRef.ChildWithTag(lCurrencyIndexes[j]);
                        if (lRenderElementRef != null)
                        {
                            lRenderElementRef.SetIsVisible(inShowPoints);

                            if (inShowPoints)
                            {
                                mRenderElementRef.PerformSelectorWithObjectAfterDelay(new CSelectorWithParam(ApplyGuideAnimation), lRenderElementRef, (float)lElementInGroup * 0.5f);
                            }

                            ++lElementInGroup;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for note_position children, except every shown note gets the same 2.0 delay
        /// instead of a stagger.
        /// </summary>
        public void SetShowNoteIcon(bool inShowNoteIcon)
        {
            mShowNoteIcon = inShowNoteIcon;

            SCUtilityItem lRecepieDisplayEntity = (SCUtilityItem)SCGameEntityManager.Instance.GetGameEntity(mEntityType, mEntityID);
            Dictionary<string, List<int>> lRecepieDisplayOutputPlaces = lRecepieDisplayEntity.GetOutputPlaces();

            foreach (KeyValuePair<string, List<int>> each in lRecepieDisplayOutputPlaces)
            {
                if (each.Key == "note_position")
                {
                    List<int> lNoteIconIndexes = each.Value;
                    uint lElementInGroup = 0;
                    for (int j = 0; j < lNoteIconIndexes.Count; ++j)
                    {
                        CRenderElement lRenderElementRef = mRenderElementRef.ChildWithTag(lNoteIconIndexes[j]);
                        if (lRenderElementRef != null)
                        {
                            lRenderElementRef.SetIsVisible(inShowNoteIcon);

                            if (inShowNoteIcon)
                            {
                                mRenderElementRef.PerformSelectorWithObjectAfterDelay(new CSelectorWithParam(ApplyGuideAnimation), lRenderElementRef, 2.0f);
                            }
                            ++lElementInGroup;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles every child listed under menu_position; there is no null check here, so each
        /// listed tag must resolve to a child.
        /// </summary>
        public void ShowMenusOnTable(bool inState)
        {
            SCUtilityItem lItem = (SCUtilityItem)SCGameEntityManager.Instance.GetGameEntity(mEntityType, mEntityID);
            Dictionary<string, List<int>> lOutputPlaces = lItem.GetOutputPlaces();
            foreach (KeyValuePair<string, List<int>> each in lOutputPlaces)
            {
                if (each.Key == "menu_position")
                {
                    List<int> lMenus = each.Value;
                    for (int j = 0; j < lMenus.Count; ++j)
                    {
                        CRenderElement lMenu = mRenderElementRef.ChildWithTag(lMenus[j]);
                        lMenu.SetIsVisible(inState);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles one menu child; an index at or past the list length is ignored.
        /// </summary>
        public void ShowMenuAtIndex(uint inIndex, bool inState)
        {
            SCUtilityItem lItem = (SCUtilityItem)SCGameEntityManager.Instance.GetGameEntity(mEntityType, mEntityID);
            Dictionary<string, List<int>> lOutputPlaces = lItem.GetOutputPlaces();
            foreach (KeyValuePair<string, List<int>> each in lOutputPlaces)
            {
                if (each.Key == "menu_position")
                {
                    List<int> lMenus = each.Value;
                    if ((uint)lMenus.Count > inIndex)
                    {
                        CRenderElement lMenu = mRenderElementRef.ChildWithTag(lMenus[(int)inIndex]);
                        lMenu.SetIsVisible(inState);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles every plate_position child, skipping tags with no child.
        /// </summary>
        public void ShowPlatesOnTable(bool inState)
        {
            SCUtilityItem lItem = (SCUtilityItem)SCGameEntityManager.Instance.GetGameEntity(mEntityType, mEntityID);
            Dictionary<string, List<int>> lOutputPlaces = lItem.GetOutputPlaces();
            foreach (KeyValuePair<string, List<int>> each in lOutputPlaces)
            {
                if (each.Key == "plate_position")
                {
                    List<int> lPlates = each.Value;
                    for (int j = 0; j < lPlates.Count; ++j)
                    {
                        CRenderElement lPlate = mRenderElementRef.ChildWithTag(lPlates[j]);
                        if (null != lPlate)
                        {
                            //---Toggle dish and food
                            lPlate.SetIsVisible(inState);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// plate_position is read as pairs, so plate n uses list entries 2n and 2n+1 and needs more
        /// than 2n+1 entries: index 1 uses entries 2 and 3 and needs at least 4. The second element
        /// is toggled only if the first one exists.
        /// </summary>
        public void ShowPlateAtIndex(uint inIndex, bool inState)
        {
            SCUtilityItem lItem = (SCUtilityItem)SCGameEntityManager.Instance.GetGameEntity(mEntityType, mEntityID);
            Dictionary<string, List<int>> lOutputPlaces = lItem.GetOutputPlaces();
            foreach (KeyValuePair<string, List<int>> each in lOutputPlaces)
            {
                if (each.Key == "plate_position")
                {
                    List<int> lPlates = each.Value;
                    if ((uint)lPlates.Count > (2 * inIndex + 1))
                    {
                        CRenderElement lPlate = mRenderElementRef.ChildWithTag(lPlates[2 * (int)inIndex]);
                        if (null != lPlate)
                        {
                            //---Toggle dish and food
                            lPlate.SetIsVisible(inState);
                            lPlate = mRenderElementRef.ChildWithTag(lPlates[(2 * (int)inIndex) + 1]);
                            lPlate.SetIsVisible(inState);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts food on a table's plates or clears it. The current order's recipes are split into
        /// those whose entity subtype is 4 and the rest; with no other recipe, the subtype-4 ones
        /// fill both roles. For customer i the element at plate tag 2i gets a dish from the first
        /// list and the element one tag number higher a subtype-4 dish, reusing entry 0 when a list
        /// is shorter than the customer count. With inState false both lists stay empty and the
        /// food children are removed.
        /// </summary>
        public void ShowFoodOnTable(bool inState)
        {
            SCUtilityItem lItem = (SCUtilityItem)SCGameEntityManager.Instance.GetGameEntity(mEntityType, mEntityID);
            Dictionary<string, List<int>> lOutputPlaces = lItem.GetOutputPlaces();
            SCOrder lLocalCurrentOrder = null;
            List<SCDeliverableItem> lOrderDetails = new List<SCDeliverableItem>();
            List<int> lPlateIndexes = new List<int>();

            foreach (KeyValuePair<string, List<int>> each in lOutputPlaces)
            {
                if (each.Key == "plate_position")
                {
                    // A missing key leaves an empty list, so no plate is touched.
                    lPlateIndexes = each.Value;
                }
            }

            if (inState)
            {
                lLocalCurrentOrder = (SCOrder)mTableOrder;
                if (null != lLocalCurrentOrder)
                {
                    lOrderDetails = lLocalCurrentOrder.GetOrderDetails();
                }
            }

            List<uint> lCustomers = GetCustomersInArea();

            // Analytics event carrying the number of customers at the table.
            SCEventManager.Instance.SendFunNuggetsEvent((int)SCFunNuggets.eSCFunNuggetsGameMechanismsSatisfaction, 0, lCustomers.Count);

            //---Demo food render elements
            List<uint> lAvailableDishes = new List<uint>();
            List<uint> lConfirmedDishes = new List<uint>();
            // Example: an order of A (subtype 4), B and C with three customers gives
            // lConfirmedDishes [B, C] and lAvailableDishes [A]; the customers get B with A, C with
            // A, and B with A.
            for (int i = 0; i < lOrderDetails.Count; ++i)
            {
                SCGameEntity lRecipe = SCGameEntityManager.Instance.GetGameEntity(lOrderDetails[i].mRecipeID);
                // Recipes that cannot be resolved are left out of both lists.
                if (lRecipe != null)
                {
                    if (lRecipe.GetEntitySubType() == 4)
                    {
						lAvailableDishes.Add(lOrderDetails[i].mRecipeID);
                    }
                    else
                    {
                        lConfirmedDishes.Add(lOrderDetails[i].mRecipeID);
                    }
                }
            }

            // With only subtype-4 recipes the first element shows them too: an order of just A
            // puts A on both elements.
            if (lConfirmedDishes.Count == 0)
            {
                lConfirmedDishes.InsertRange(0, lAvailableDishes);
            }

            for (int i = 0; i < lCustomers.Count; ++i)
            {
				// Customers beyond the number of plate pairs get no food; 5 tags make 2 pairs.
				if(i < lPlateIndexes.Count/2) {
	                CRenderElement lPlateRef = mRenderElementRef.ChildWithTag(lPlateIndexes[2 * i]);
	                // The food lives in a child tagged 11 that is created on first use and reused
	                // afterwards.
	                CRenderElement lFoodRenderElement = lPlateRef.ChildWithTag(11);

	                if (inState && lConfirmedDishes.Count > 0)
	                {
	                    if (null == lFoodRenderElement)
	                    {
							CSize foodSize = lPlateRef.GetFrame().size;
	                        lFoodRenderElement = SCUnityAnimationController.Instance().GetClonedRenderElement(false);

							// x = (w - 35) / 2 - w / 2 reduces to -17.5 for any width and y is
							// minus half the plate height, so a 60 by 40 plate gets a 35 by 28
							// food frame at (-17.5, -20).
							lFoodRenderElement.SetFrame(CGeometry.CRectMake((foodSize.width - 35f)/2 - foodSize.width * 0.5f,  -foodSize.height * 0.5f, 35f, 28f), false);
	                        lFoodRenderElement.SetTag(11);
							lFoodRenderElement.ClearGraphics();
							lFoodRenderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
	                        lPlateRef.AddChild(lFoodRenderElement, false);
	                        lFoodRenderElement.Release();
	                    }

	                    lFoodRenderElement.SetIsVisible(true);

	                    if (i < lConfirmedDishes.Count)
	                    {
	                        SCGameObjectManager.Instance.FillRecipeForElement(lFoodRenderElement ,(int)lConfirmedDishes[i], SCCookStates.eSCCookStateComplete, true);
	                    }
	                    else
	                    {
	                        SCGameObjectManager.Instance.FillRecipeForElement(lFoodRenderElement ,(int)lConfirmedDishes[0], SCCookStates.eSCCookStateComplete, true);
	                    }
	                }
	                else if (null != lFoodRenderElement)
	                {
	                    // Hiding, or having no dish to show, removes the food element from its
	                    // plate.
	                    lFoodRenderElement.RemoveFromParent();
	                }


					// The second element is found by adding 1 to the tag value itself, not by
					// reading list entry 2i+1 as ShowPlateAtIndex does.
					lPlateRef = mRenderElementRef.ChildWithTag(lPlateIndexes[2 * i] + 1);
	                lFoodRenderElement = lPlateRef.ChildWithTag(11);

	                if (inState && lAvailableDishes.Count > 0)
	                {
	                    if (null == lFoodRenderElement)
	                    {
							CSize foodSize = lPlateRef.GetFrame().size;
	                        lFoodRenderElement = SCUnityAnimationController.Instance().GetClonedRenderElement(false);

							lFoodRenderElement.SetFrame(CGeometry.CRectMake((foodSize.width - 35f)/2 - foodSize.width * 0.5f,  -foodSize.height * 0.5f, 35f, 28f), false);
							lFoodRenderElement.SetTag(11);
							lFoodRenderElement.ClearGraphics();
							lFoodRenderElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
	                        lPlateRef.AddChild(lFoodRenderElement, false);
	                        lFoodRenderElement.Release();
	                    }

	                    lFoodRenderElement.SetIsVisible(true);

	                    if (i < lAvailableDishes.Count)
	                    {
	                        SCGameObjectManager.Instance.FillRecipeForElement(lFoodRenderElement ,(int)lAvailableDishes[i], SCCookStates.eSCCookStateComplete, true);
	                    }
	                    else
	                    {
	                        SCGameObjectManager.Instance.FillRecipeForElement(lFoodRenderElement, (int)lAvailableDishes[0], SCCookStates.eSCCookStateComplete, true);
	                    }
	                    // While it carries food the second element is tinted with the clear
	                    // colour; otherwise it is restored to the night-mode mix colour or to
	                    // white, depending on CanSwitchToNightMode.
	                    lPlateRef.SetColor(SCDefaults.SC_CLEAR_COLOR);
	                }
	                else
	                {
	                    if (null != lFoodRenderElement)
	                    {
	                        lFoodRenderElement.RemoveFromParent();
	                    }

						if ( SCGameObjectManager.Instance.CanSwitchToNightMode() ) {
							lPlateRef.SetColor(SCDefaults.SC_NIGHT_MODE_TABLE_OBJECT_MIX_COLOR);
						}else{
							lPlateRef.SetColor(SCDefaults.SC_WHITE_COLOR);
						}
					
	                }
				}
            }
        }

        /// <summary>
        /// Toggles every tray_position child; each listed tag must resolve, as there is no null
        /// check.
        /// </summary>
        public void ShowTrayOnTable(bool inState)
        {
            SCUtilityItem lItem = (SCUtilityItem)SCGameEntityManager.Instance.GetGameEntity(mEntityType, mEntityID);
            Dictionary<string, List<int>> lOutputPlaces = lItem.GetOutputPlaces();
            foreach (KeyValuePair<string, List<int>> each in lOutputPlaces)
            {
                if (each.Key == "tray_position")
                {
                    List<int> lFood = each.Value;
                    for (int j = 0; j < lFood.Count; ++j)
                    {
                        CRenderElement lPlate = mRenderElementRef.ChildWithTag(lFood[j]);
                        lPlate.SetIsVisible(inState);
                    }
                }
            }
        }

        /// <summary>
        /// ID 0 is ignored; duplicates are kept.
        /// </summary>
        public void AddSubObject(uint inObjectID)
        {
            if (inObjectID > 0)
            {
                mSubObjects.Add(inObjectID);
            }
        }

        /// <summary>
        /// ID 0 is ignored; List.Remove drops only the first match.
        /// </summary>
        public void RemoveSubObject(uint inObjectID)
        {
            if (inObjectID > 0)
            {
                mSubObjects.Remove(inObjectID);
            }
        }

        /// <summary>
        /// Applies a flip change to the visuals and does nothing when the flag already has the
        /// requested value. The rendering path depends on entity type and subtype: some decorations
        /// swap to a texture variant, some are re-placed on the terrain with flipped art,
        /// detail-schema objects mirror their scale, and some reload Spine animations through
        /// SetAndLoadAnimations, which reads mIsObjectFlipped and so relies on the flag being
        /// stored first.
        /// </summary>
        public virtual void SetIsObjectFlipped(bool inIsFlipped)
        {
            if (mIsObjectFlipped != inIsFlipped)
            {
                mIsObjectFlipped = inIsFlipped;

                CRenderElement lRenderElementRef = GetRenderElementRef();

                SCGameEntity lGameEntity = GetGameEntityRef();
                SCGameEntityTypes lEntityType = lGameEntity.GetEntityType();
                int lEntitySubType = (int)lGameEntity.GetEntitySubType();

                if (lEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                    (lEntitySubType == 2 || lEntitySubType == 16 ||
                    lEntitySubType == 27 || lEntitySubType == 4 ||
                    lEntitySubType == 17 || lEntitySubType == 28 ||
                    lEntitySubType == 13))
                {
                    // A subtype 13 entity with a single image flips by texture variant, passing 1
                    // or 0 as the last argument instead of the flipped flag.
                    if (lEntitySubType == 13 && lGameEntity.GetImageInfos().Count == 1)
                    {
                        SCGameObjectManager.Instance.SetTextureForElement(lRenderElementRef,
                            lGameEntity,
                            false,
                            mIsObjectFlipped ? 1 : 0);
                    }
                    else
                    {
                        SCTileMapScene lTileMapGameSceneRef = SCGameObjectManager.Instance.GetTileMapScene();
                        CTileMap lTileMapRef = lTileMapGameSceneRef.GetTileMapInfo();
                        CPoint lTilePos = GetTilePosition();
                        // Re-places the element on the Objects layer at the stored tile with the
                        // new flip, then loads the flipped texture and resets the colour to white.
                        SCGameObjectManager.Instance.PlaceRenderElementInTerrain(
                        lRenderElementRef,
                        lTileMapRef,
                        "Objects",
                        (uint)lTilePos.x,
                        (uint)lTilePos.y,
                        lGameEntity, 0, mIsObjectFlipped);

                        SCGameObjectManager.Instance.SetTextureForElement(lRenderElementRef,
                            lGameEntity,
                            mIsObjectFlipped,
                            0);

                        lRenderElementRef.SetColor(SCDefaults.SC_WHITE_COLOR);

                        // mParGONeeded is raised before SetupPivotObject, then the scale is
                        // mirrored: x becomes -|x| when flipped and |x| otherwise, and y is forced
                        // positive. Using absolute values makes a repeated call give the same
                        // result: (-1.2, 0.8) unflipped becomes (1.2, 0.8).
                        lRenderElementRef.mParGONeeded = true;
                        lRenderElementRef.SetupPivotObject();
                        CPoint lScaleValue = lRenderElementRef.GetScaleValue();
                        if (mIsObjectFlipped)
                        {
                            lRenderElementRef.SetScaleValue(CGeometry.CPointMake(-Mathf.Abs(lScaleValue.x), Mathf.Abs(lScaleValue.y)));
                        }
                        else
                        {
                            lRenderElementRef.SetScaleValue(CGeometry.CPointMake(Mathf.Abs(lScaleValue.x), Mathf.Abs(lScaleValue.y)));
                        }
                    }
                }
                else if (lEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                    (lEntitySubType == 3 || lEntitySubType == 14 ||
                    lEntitySubType == 25 || lEntitySubType == 5 ||
                    lEntitySubType == 15 || lEntitySubType == 26))
                {
                    // These decorative subtypes need only the flipped texture.
                    SCGameObjectManager.Instance.SetTextureForElement(lRenderElementRef,
                        lGameEntity,
                        mIsObjectFlipped,
                        0);
                }
                else if (lEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                         lEntitySubType == 13)
                {
                    SCUtilityItem lEntity = lGameEntity as SCUtilityItem;
                    if (lEntity != null && lEntity.UsesDetailSchema())
                    {
                        CPoint lScaleValue = lRenderElementRef.GetScaleValue();
                        lRenderElementRef.mParGONeeded = true;
                        lRenderElementRef.SetupPivotObject();
                        if (mIsObjectFlipped)
                        {
                            lRenderElementRef.SetScaleValue(CGeometry.CPointMake(-Mathf.Abs(lScaleValue.x), Mathf.Abs(lScaleValue.y)));
                        }
                        else
                        {
                            lRenderElementRef.SetScaleValue(CGeometry.CPointMake(Mathf.Abs(lScaleValue.x), Mathf.Abs(lScaleValue.y)));
                        }
                    }
                    else
                    {
                        //---tiles
                        SCGameObjectManager.Instance.SetTextureForElement(lRenderElementRef,
                            lGameEntity,
                            false,
                            mIsObjectFlipped ? 1 : 0);
                    }
                }
                else if (lEntityType == SCGameEntityTypes.eSCGameEntityTypeTerrain ||
                    lEntityType == SCGameEntityTypes.eSCGameEntityTypeStore ||
                    lEntityType == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart)
                {
                    // A hard cast: an entity that is not SCUtilityItem throws here; the null test
                    // only covers a null entity.
                    SCUtilityItem lUtilityItem = (SCUtilityItem)lGameEntity;
                    if (lUtilityItem != null && lUtilityItem.UsesDetailSchema())
                    {
                        // These six entity IDs are redrawn by reloading their Spine animations;
                        // GetSkineName maps the same IDs to the truck skin.
                        if (lGameEntity.GetEntityID() == 10087 || lGameEntity.GetEntityID() == 10180 || lGameEntity.GetEntityID() == 10088 ||
                            lGameEntity.GetEntityID() == 10107 || lGameEntity.GetEntityID() == 10113 || lGameEntity.GetEntityID() == 10114)
                        {
                            SetAndLoadAnimations();
                        }
                        else
                        {
                            CPoint lScaleValue = lRenderElementRef.GetScaleValue();
                            lRenderElementRef.mParGONeeded = true;
                            lRenderElementRef.SetupPivotObject();
                            if (mIsObjectFlipped)
                            {
                                lRenderElementRef.SetScaleValue(CGeometry.CPointMake(-Mathf.Abs(lScaleValue.x), Mathf.Abs(lScaleValue.y)));
                            }
                            else
                            {
                                lRenderElementRef.SetScaleValue(CGeometry.CPointMake(Mathf.Abs(lScaleValue.x), Mathf.Abs(lScaleValue.y)));
                            }

                            // With a skeleton child present, its parent object's x scale is
                            // mirrored too, so the Spine part follows the element's flip.
                            if (lRenderElementRef.mParGameObject != null && lRenderElementRef.mParGameObject.transform.childCount > 1)
                            {
                                GameObject lSkeletonAnimationParent = lRenderElementRef.mParGameObject.transform.GetChild(0).gameObject;
                                Vector3 lParentScale = lSkeletonAnimationParent.transform.localScale;
                                if (mIsObjectFlipped)
                                {
                                    lParentScale.x = -Mathf.Abs(lParentScale.x);
                                }
                                else
                                {
                                    lParentScale.x = Mathf.Abs(lParentScale.x);
                                }
                                lSkeletonAnimationParent.transform.localScale = lParentScale;
                            }
                        }
                    }
                    else
                    {
                        SCGameObjectManager.Instance.SetTextureForElement(lRenderElementRef,
                            lGameEntity,
                            mIsObjectFlipped,
                            0);
                    }
                }
                else if (lEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative &&
                        (lEntitySubType == 8 || lEntitySubType == 18 ||
                        lEntitySubType == 29 || lEntitySubType == 11 ||
                        lEntitySubType == 24 || lEntitySubType == 10) ||
                    (lEntityType == SCGameEntityTypes.eSCGameEntityTypeAppliance ||
                    lEntityType == SCGameEntityTypes.eSCGameEntityTypeStorage ||
                    lEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && (lEntitySubType == 4 || lEntitySubType == 5)))
                {

                    // This branch is entered, because && binds tighter than ||, for the listed
                    // decorative subtypes, any appliance, any storage entity, or farm items of
                    // subtype 4 or 5; a detail schema mirrors the scale and anything else gets the
                    // flipped texture.
                    SCUtilityItem lEntity = (SCUtilityItem)lGameEntity;
                    if (lEntity != null && lEntity.UsesDetailSchema())
                    {
                        CPoint lScaleValue = lRenderElementRef.GetScaleValue();
                        lRenderElementRef.mParGONeeded = true;
                        lRenderElementRef.SetupPivotObject();
                        if (mIsObjectFlipped)
                        {
                            lRenderElementRef.SetScaleValue(CGeometry.CPointMake(-Mathf.Abs(lScaleValue.x), Mathf.Abs(lScaleValue.y)));
                        }
                        else
                        {
                            lRenderElementRef.SetScaleValue(CGeometry.CPointMake(Mathf.Abs(lScaleValue.x), Mathf.Abs(lScaleValue.y)));
                        }
                    }
                    else
                    {
                        SCGameObjectManager.Instance.SetTextureForElement(lRenderElementRef,
                            lGameEntity,
                            mIsObjectFlipped,
                            0);
                    }
                }
                else if (lEntityType == SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic)
                {
                    // Only outside traffic subtypes 2 and 3 react to a flip; other subtypes keep
                    // their current visuals.
                    if (lEntitySubType == 2 || lEntitySubType == 3)
                    {
                        SetAndLoadAnimations();
                    }
                }
                else
                {
                    // Fallback for the remaining entities: a detail schema mirrors the scale;
                    // otherwise the texture goes to the child tagged 11202, and nothing happens if
                    // that child is missing.
                    SCUtilityItem lUtilityItem = (SCUtilityItem)lGameEntity;
                    if (lUtilityItem != null && lUtilityItem.UsesDetailSchema())
                    {
                        CPoint lScaleValue = lRenderElementRef.GetScaleValue();
                        lRenderElementRef.mParGONeeded = true;
                        lRenderElementRef.SetupPivotObject();
                        if (mIsObjectFlipped)
                        {
                            lRenderElementRef.SetScaleValue(CGeometry.CPointMake(-Mathf.Abs(lScaleValue.x), Mathf.Abs(lScaleValue.y)));
                        }
                        else
                        {
                            lRenderElementRef.SetScaleValue(CGeometry.CPointMake(Mathf.Abs(lScaleValue.x), Mathf.Abs(lScaleValue.y)));
                        }
                    }
                    else
                    {
                        CRenderElement lPartForImage = lRenderElementRef.ChildWithTag(11202);
                        if (null != lPartForImage)
                        {
                            SCGameObjectManager.Instance.SetTextureForElement(lPartForImage,
                                lGameEntity,
                                mIsObjectFlipped,
                                0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the Spine skin name from entity ID, flip and night mode. Six listed IDs use
        /// truck, IDs above 13000 use vehicle with _02, _03 or _04 for 13002 to 13004, and the rest
        /// use day; _r is added when flipped, and night mode turns a bare day into night but
        /// appends _night to anything else. So 13003 flipped at night gives vehicle_03_r_night and
        /// a flipped ordinary entity at night gives day_r_night. A non-utility entity gets day
        /// whatever the flip and mode.
        /// </summary>
        public string GetSkineName()
        {
            string lNameSkin = "day";
            SCUtilityItem lEntity = GetGameEntityRef() as SCUtilityItem;
            if (lEntity != null)
            {
                uint lEntityID = lEntity.GetEntityID();
                if (lEntityID == 10087 || lEntityID == 10180 || lEntityID == 10088 ||
                    lEntityID == 10107 || lEntityID == 10113 || lEntityID == 10114)
                {
                    lNameSkin = "truck";
                }
                else if (lEntityID > 13000)
                {
                    lNameSkin = "vehicle";

                    switch (lEntityID)
                    {
                        case 13002:
                            lNameSkin = lNameSkin + "_02";
                            break;

                        case 13003:
                            lNameSkin = lNameSkin + "_03";
                            break;

                        case 13004:
                            lNameSkin = lNameSkin + "_04";
                            break;

                        default:
                            break;
                    }
                }

                if (mIsObjectFlipped)
                {
                    lNameSkin = lNameSkin + "_r";
                }

                if (SCGameObjectManager.Instance.CanSwitchToNightMode())
                {
                    if (lNameSkin == "day")
                    {
                        lNameSkin = "night";
                    }
                    else
                    {
                        lNameSkin = lNameSkin + "_night";
                    }
                }
            }
            return lNameSkin;
        }

        /// <summary>
        /// Reapplies Spine and frame animations after a flip or mode change. When the parent object
        /// has more than one child, the skeleton at child 0, child 0 gets the skin from
        /// GetSkineName if its data has it, idle looping on track 0 when that exists, and a
        /// mirrored parent to match the flip. Each preloaded animation place then loads and starts
        /// its animation in every tagged child, and SCGameObjectManager.SwitchMode is called with
        /// this object at the end.
        /// </summary>
        public void SetAndLoadAnimations()
        {
            SCUtilityItem lEntity = GetGameEntityRef() as SCUtilityItem;

            if (lEntity != null)
            {
                CRenderElement lRenderPartRef = GetRenderElementRef();

                SkeletonAnimation instanceSkeletonAnimation = null;

                if (lRenderPartRef.mParGameObject != null)
                {
                    if (lRenderPartRef.mParGameObject.transform.childCount > 1)
                    {
                        GameObject lGameObject = lRenderPartRef.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                        GameObject lSkeletonAnimationParent = lRenderPartRef.mParGameObject.transform.GetChild(0).gameObject;

                        instanceSkeletonAnimation = lGameObject.GetComponent<SkeletonAnimation>();
                        string nameSkin = GetSkineName();
                        // A skin missing from the skeleton data is skipped, leaving the current
                        // skin in place.
                        if (instanceSkeletonAnimation != null && instanceSkeletonAnimation.skeleton.data.FindSkin(nameSkin) != null)
                        {
                            instanceSkeletonAnimation.skeleton.SetSkin(nameSkin);
                            instanceSkeletonAnimation.skeleton.SetSlotsToSetupPose();
                        }

                        Spine.Animation idleAnimation = instanceSkeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("idle");
                        if (idleAnimation != null)
                        {
                            instanceSkeletonAnimation.state.SetAnimation(0, "idle", true);
                        }

                        Vector3 lScaleValue = lSkeletonAnimationParent.transform.localScale;
                        if (mIsObjectFlipped)
                        {
                            lScaleValue.x = -Mathf.Abs(lScaleValue.x);
                        }
                        else
                        {
                            lScaleValue.x = Mathf.Abs(lScaleValue.x);
                        }
                        lSkeletonAnimationParent.transform.localScale = lScaleValue;
                    }
                }

                List<SCAnimationPlaceInfo> lAnimationPlaceInfos = lEntity.GetAnimationPlaceInfos();
                string lImagePath = SCGameEntityManager.Instance.GetImagePath(lEntity.GetEntityType(), (int)lEntity.GetEntitySubType());
                SCTileMapScene lTileMapGameSceneRef = SCUserInterfaceManager.Instance().GetGameScene();
                foreach (SCAnimationPlaceInfo info in lAnimationPlaceInfos)
                {
                    if (info.mIsPreloaded)
                    {
                        string lAnimName = info.mAnimName;
                        if (mIsObjectFlipped)
                        {
                            // Flipped objects use the animation whose name ends in _r.
                            lAnimName = lAnimName + "_r";
                        }

                        List<int> lTags = info.mTags;
                        for (int j = 0; j < lTags.Count; ++j)
                        {
                            CRenderElement lChild = lRenderPartRef.ChildWithTag(lTags[j]);
                            if (null != lChild)
                            {
                                SCSchemaManager.Instance.LoadAnimationForElement(
                                lChild,
                                lTileMapGameSceneRef.renderScene,
                                lAnimName,
                                string.Empty,
                                lImagePath,
                                true,
                                1
                                );
                                List<CAnimation> lAnimations = lChild.Animations();
                                for (int i = 0; i < lAnimations.Count; ++i)
                                {
                                    CSegmentedAnimation lSegmentedAnimation = (CSegmentedAnimation)(lAnimations[i]);
                                    if (null != lSegmentedAnimation)
                                    {
                                        // Each loaded segmented animation is advanced one frame,
                                        // given its named range, started and unpaused so it plays
                                        // right away.
                                        lSegmentedAnimation.UpdateToNextFrame();
                                        lSegmentedAnimation.PlayAnimation("stop", "begin", true);
                                        lSegmentedAnimation.StartNamedAniamtion();
                                        lSegmentedAnimation.SetIsPaused(false);
                                    }
                                }
                            }
                        }
                    }
                }
                SCGameObjectManager.Instance.SwitchMode(this);
            }
        }

        /// <summary>
        /// The image's draw rect enlarged on every side by the cell gap, converted from tiles to a
        /// pixel size. With an image of 100 by 80 and a gap size of 32 by 16 the result is (-32,
        /// -16, 164, 112).
        /// </summary>
        public CRect GetObjectBaseDrawRect(bool isFlipped)
        {
            SCTiledGameEntity lTiledGameEntityRef = (SCTiledGameEntity)GetGameEntityRef();
            SCTileMapScene lTileMapGameSceneRef = SCGameObjectManager.Instance.GetTileMapScene();

            int lCellGap = lTiledGameEntityRef.GetCellGap();
            CTileMap lTileMapRef = lTileMapGameSceneRef.GetTileMapInfo();

            CSize lImageSize = lTiledGameEntityRef.GetImageSize();
            CSize lRectSize = lTileMapRef.GetRectSizeForTileSize(new CSize(lCellGap, lCellGap));

            CRect lRetRect = CGeometry.CRectMake(-lRectSize.width, -lRectSize.height,
                lImageSize.width + (lRectSize.width * 2), lImageSize.height + (lRectSize.height * 2));

            return lRetRect;
        }

        /// <summary>
        /// Switches input on the render element's control component when it has one, then sets
        /// alpha and visibility; alpha defaults to 1 and visibility to true.
        /// </summary>
        public virtual void EnabledObjectWithAlpha(bool inActiveState, bool inIsVisible = true, float inAlphaValue = 1.0f)
        {
            CControlElement UIElement = GetRenderElementRef().gameObject.GetComponent<CControlElement>();
            if (null != UIElement)
            {
                UIElement.SetIsActive(inActiveState);
            }

            CRenderElement lPartRefRef = GetRenderElementRef();
            if (null != lPartRefRef)
            {
                lPartRefRef.SetAlpha(inAlphaValue);
                lPartRefRef.SetIsVisible(inIsVisible);
            }
        }

        /// <summary>
        /// Handles only the expression-update message sent by UpdateCustomersExpressionOnTable,
        /// which continues that method's cycle; any other message returns false so the caller knows
        /// it was not consumed.
        /// </summary>
        public virtual bool HandleMessage(SCMessage inMsg)
        {
            bool lIsHandled = false;
            if (inMsg.GetId() == SCMessagesID.eSCMessageUpdateCustomersEcpressions)
            {
                UpdateCustomersExpressionOnTable();
                lIsHandled = true;
            }

            return lIsHandled;
        }

        /// <summary>
        /// Returns the entity's flipped or normal draw offset for the given state, chosen by the
        /// current flip flag; the state defaults to 0.
        /// </summary>
        public CPoint GetDrawingOffset(int inState = 0)
        {
            CPoint lRetVal = CGeometry.CPointMake(0, 0);
            SCGameEntity lGameEntityRef = GetGameEntityRef();
            if (GetIsObjectFlipped())
            {
                lRetVal = lGameEntityRef.GetFlippedDrawOffset(inState);
            }
            else
            {
                lRetVal = lGameEntityRef.GetDrawOffset(inState);
            }
            return lRetVal;
        }

        /// <summary>
        /// Same origin-plus-offset conversion as the placement checks, returned without storing it
        /// in mTilePosition.
        /// </summary>
        public CPoint GetPresentTileCoordinate()
        {
            CRenderElement lRenderPartRef = GetRenderElementRef();
            CPoint lDrawingOffset = GetDrawingOffset((int)mObjectState);
            CPoint lPos = lRenderPartRef.GetFrame().origin;
            CPoint lOffsetPos = CGeometry.CPointMake(lPos.x + lDrawingOffset.x, lPos.y + lDrawingOffset.y);

            SCTileMapScene lTileMapGameSceneRef = SCGameObjectManager.Instance.GetTileMapScene();
            CTileMap lTileMapRef = lTileMapGameSceneRef.GetTileMapInfo();

            CPoint lTileCoord = lTileMapRef.TileCoordForPosition(lOffsetPos);
            return lTileCoord;
        }

        /// <summary>
        /// Resets an object's animations to their resting look. The animation root is the child
        /// tagged SC_OBJECT_ITEM_ELE_TAG when present, else the whole element. A Spine skeleton
        /// under it gets the day skin and idle, a per-ID skin override, and for loopable
        /// decorative, store, farm, traffic and terrain entities a loop from a random point.
        /// Preloaded frame animations are then reloaded; for entities with sequences only the step
        /// picked by mAnimSeqIndex and mAnimIndex loads, without looping, so its end callback can
        /// advance to the next step.
        /// </summary>
        public void GotoInitialState()
        {
            SCUtilityItem lEntity = (SCUtilityItem)GetGameEntityRef();

            CRenderElement lRenderPartRef = null;
            if ((lRenderPartRef = GetRenderElementRef().ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null)
            {
                lRenderPartRef = GetRenderElementRef();
            }

            if (lEntity != null && lRenderPartRef != null)
            {
                SCGameEntityTypes lEntityType = lEntity.GetEntityType();
                uint lID = lEntity.GetEntityID();

                SkeletonAnimation instanceSkeletonAnimation = null;
                // The skeleton is looked up at child 0, child 0, either under mParGameObject when
                // it has more than one child, or directly under the root when there is no
                // mParGameObject and a SkeletonAnimation sits there.
                if (lRenderPartRef.mParGameObject != null)
                {
                    if (lRenderPartRef.mParGameObject.transform.childCount > 1)
                    {
                        GameObject lGameObject = lRenderPartRef.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                        instanceSkeletonAnimation = lGameObject.GetComponent<SkeletonAnimation>();
                    }
                }
                else if(lRenderPartRef.mParGameObject == null && lRenderPartRef.transform.childCount > 1 && 
                        lRenderPartRef.transform.GetChild(0).childCount > 0 &&
                        lRenderPartRef.transform.GetChild(0).GetChild(0).GetComponent<SkeletonAnimation>() != null) {

                    GameObject lGameObject = lRenderPartRef.transform.GetChild(0).GetChild(0).gameObject;
                    instanceSkeletonAnimation = lGameObject.GetComponent<SkeletonAnimation>();
                }

                if (instanceSkeletonAnimation != null)
                {
                    // Day is set only if the skeleton data defines it; the ID overrides below call
                    // SetSkin without such a check.
                    if(instanceSkeletonAnimation.skeleton != null && 
                       instanceSkeletonAnimation.skeleton.data != null &&
                       instanceSkeletonAnimation.skeleton.data.FindSkin("day") != null) {

                        instanceSkeletonAnimation.skeleton.SetSkin("day");
                        instanceSkeletonAnimation.skeleton.SetSlotsToSetupPose();
                    }

                    Spine.Animation idleAnimation = instanceSkeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("idle");
                    if (idleAnimation != null)
                    {
                        instanceSkeletonAnimation.state.SetAnimation(0, "idle", true);
                    }
                    // Per-ID skin overrides applied after idle; for an ID not listed the day skin
                    // stays.
                    if (lID == 3342)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("lamp_0001");
                    }
                    if (lID == 3343)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("lamp_0002");
                    }
                    if (lID == 3344)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("lamp_0003");
                    }
                    if (lID == 3345)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("lamp_0004");
                    }
                    if (lID == 3167)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("kitchen_white_exhaust");
                    }
                    if (lID == 3269)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("kitchen_blue_exhaust");
                    }
                    if (lID == 3270)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("kitchen_yellow_exhaust");
                    }
                    if (lID == 3131)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("pillar_blue");
                    }
                    if (lID == 3137)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("pillar_yellow");
                    }
                    if (lID == 3138)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("pillar_pink");
                    }
                    if (lID == 3346)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("macaw_red");
                    }
                    if (lID == 3347)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("macaw_blue");
                    }
                    if (lID == 3348)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("macaw_green");
                    }
                    if (lID == 3350)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("garden_macaw_green");
                    }
                    if (lID == 3352)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("garden_macaw_red");
                    }
                    if (lID == 3353)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("garden_macaw_blue");
                    }
                    if (lID == 3354)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("garden_macaw_mixed");
                    }
                    if (lID == 10074)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("cargo_box");
                    }
                    if (lID == 10071)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("collectable_in_bottle");
                    }
                    if (lID == 10182)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("mystery_gift_box");
                    }
                    if (lID == 10183)
                    {
                        instanceSkeletonAnimation.skeleton.SetSkin("mystery_bottle");
                    }

                    // Resets slots to the setup pose so the chosen skin's attachments show.
                    instanceSkeletonAnimation.skeleton.SetSlotsToSetupPose();

                    if (lEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative ||
                        lEntityType == SCGameEntityTypes.eSCGameEntityTypeStore ||
                        lEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems ||
                        lEntityType == SCGameEntityTypes.eSCGameEntityTypeOutsideTraffic || 
                        lEntityType == SCGameEntityTypes.eSCGameEntityTypeTerrain)
                    {
                        // Loopable entities switch from idle to loop when the data has it; Update
                        // with a random time up to the loop's duration advances the track, so
                        // identical objects do not play in step.
                        if (SCGameEntityManager.Instance.CanLoopSpineAnimationWithEntityId(lID))
                        {
                            Spine.Animation lIdleAnimation = instanceSkeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop");
                            if (lIdleAnimation != null)
                            {
                                instanceSkeletonAnimation.state.SetAnimation(0, "loop", true);
                                instanceSkeletonAnimation.state.Update(UnityEngine.Random.Range(0f, lIdleAnimation.Duration));
                            }
                        }
                    }
                }

                List<SCAnimationPlaceInfo> lAnimationPlaceInfos = lEntity.GetAnimationPlaceInfos();
                for (int i = 0; i < lAnimationPlaceInfos.Count; ++i)
                {
                    if (lAnimationPlaceInfos[i].mIsPreloaded)
                    {
                        string lAnimName = lAnimationPlaceInfos[i].mAnimName;
                        List<int> lTags = lAnimationPlaceInfos[i].mTags;

                        int lAnimIndex = 0;
                        bool lIsSequence = false;

                        // Sequences apply only to a place with exactly one tag that the entity
                        // lists as having sequences.
                        if (lTags.Count == 1 && lEntity.HasAnimSequence(lTags[0]))
                        {
                            int lCount = lEntity.GetAnimSequenceCount(lTags[0]);
                            // A random sequence is chosen only while the index is negative; the
                            // sbyte cast keeps the value in -128..127.
                            if (mAnimSeqIndex < 0)
                            {
                                mAnimSeqIndex = (sbyte)UnityEngine.Random.Range(0, lCount);
                            }
                            List<int> lAnimSequence = lEntity.GetAnimSequence(lTags[0], mAnimSeqIndex);
                            // Past the end of the current sequence, move to the next one, wrapping
                            // with modulo, and restart at step 0. With two sequences and sequence
                            // 0 = [3, 5], steps 3 and 5 play, then mAnimIndex 2 switches to
                            // sequence 1 at step 0.
                            if (mAnimIndex >= lAnimSequence.Count)
                            {
                                ++mAnimSeqIndex;
                                mAnimSeqIndex = (sbyte)(mAnimSeqIndex % lCount);
                                mAnimIndex = 0;
                                lAnimSequence = lEntity.GetAnimSequence(lTags[0], mAnimSeqIndex);
                            }
                            // An empty sequence leaves the step at 0.
                            if (lAnimSequence.Count > 0)
                            {
                                lAnimIndex = lAnimSequence[mAnimIndex];
                            }

                            // Marks the load as non-looping so the sequence can move on when the
                            // step ends.
                            lIsSequence = true;
                        }

                        for (int j = 0; j < lTags.Count; ++j)
                        {
                            CRenderElement lChild = lRenderPartRef.ChildWithTag(lTags[j]);
                            string lImagePath = SCGameEntityManager.Instance.GetImagePath(lEntity.GetEntityType(), (int)lEntity.GetEntitySubType());
                            // A per-tag path extension is appended to the entity's image folder
                            // when non-empty.
                            string lImagePathExtension = lEntity.GetExtendedImagePath(lTags[j]);
                            if (lImagePathExtension.Length > 0)
                                lImagePath = lImagePath + "/" + lImagePathExtension;
                            // Only the place whose mIndex equals the current step loads; without a
                            // sequence the step is 0, so only places with mIndex 0 load.
                            if (null != lChild && lAnimIndex == lAnimationPlaceInfos[i].mIndex)
                            {
                                lChild.RemoveAllAnimations();

                                // Loops when not in a sequence; SequenceAnimationEnded is passed
                                // as the end callback in both cases.
                                SCSchemaManager.Instance.LoadAnimationForElement(
                                    lChild,
                                    SCGameObjectManager.Instance.GetTileMapScene().renderScene,
                                    lAnimName,
                                    string.Empty,
                                    lImagePath,
                                    !lIsSequence,
                                    1,
                                    SequenceAnimationEnded
                                    );

                                // A Unity Animator under the child's container is reset to its
                                // base controller and played from normalized time 0 in the state
                                // named after the controller plus _begin.
                                if (lChild.gameObject.transform.childCount > 0 && lChild.m_Container != null)
                                {
                                    GameObject lAnimContainer = lChild.m_Container.gameObject;
                                    Animator lUnityAnimator = lAnimContainer.GetComponent<Animator>();
                                    if (lUnityAnimator != null)
                                    {
                                        CRenderElement lAnimContainerElement = lAnimContainer.GetComponent<CRenderElement>();

                                        lUnityAnimator.runtimeAnimatorController = lAnimContainerElement.BaseController;

                                        lUnityAnimator.enabled = true;

                                        int lStateHash = Animator.StringToHash(lAnimContainerElement.BaseController.name + "_begin");
                                        lUnityAnimator.Play(lStateHash, 0, 0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// End callback for sequence steps: advances the step and reruns GotoInitialState, which
        /// loads the next step or moves to the next sequence.
        /// </summary>
        void SequenceAnimationEnded(object inObj)
        {
            ++mAnimIndex;
            GotoInitialState();
        }

        /// <summary>
        /// Switches an object to its working animation. A Spine skeleton plays inStartLabel,
        /// looping per shouldLoop, when the entity is marked loopable or, failing that, when the
        /// parent object has more than two children; in both cases a non-looping run with a
        /// callback gets a completion handler that calls inEndeSel(true). Preloaded frame places
        /// then drive their Unity Animator, and other places reload their named animation as a
        /// loop.
        /// </summary>
        public void GotoRunningState(string inStartLabel = "loop", string inEndLabel = "end", bool shouldLoop = true, System.Action<bool> inEndeSel = null)
        {
            SCUtilityItem lEntity = (SCUtilityItem)GetGameEntityRef();

            CRenderElement lRenderPartRef = null;
            if ((lRenderPartRef = GetRenderElementRef().ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null)
            {
                lRenderPartRef = GetRenderElementRef();
            }

            if (lEntity != null && lRenderPartRef != null)
            {
                if (lRenderPartRef.mParGameObject != null)
                {
                    if (lRenderPartRef.mParGameObject.transform.childCount > 1)
                    {
                        GameObject lGameObject = lRenderPartRef.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                        SkeletonAnimation instanceSkeletonAnimation = lGameObject.GetComponent<SkeletonAnimation>();

                        if (SCGameEntityManager.Instance.CanLoopSpineAnimationWithEntityId(GetGameEntityRef().GetEntityID()) &&
                            instanceSkeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation(inStartLabel) != null)
                        {
                            instanceSkeletonAnimation.state.SetAnimation(0, inStartLabel, shouldLoop);
                            // The previous completion handler is removed first, so repeated calls
                            // do not stack handlers on the same state; the new one stays attached
                            // until the next call removes it.
                            if (mAnimEndDelegate != null)
                            {
                                instanceSkeletonAnimation.state.Complete -= mAnimEndDelegate;
                                mAnimEndDelegate = null;
                            }
                            // Looping runs get no handler, and any earlier one has already been
                            // removed.
                            if (!shouldLoop && inEndeSel != null)
                            {
                                mAnimEndDelegate = delegate (TrackEntry trackEntry)
                                {
                                    if (inEndeSel != null)
                                    {
                                        inEndeSel(true);
                                    }
                                };
                                instanceSkeletonAnimation.state.Complete += mAnimEndDelegate;
                            }
                        }
                        else if (lRenderPartRef.mParGameObject.transform.childCount > 2)
                        {
                            // If furnitures has layers, then it's a different animation and override the necessary animation.

                            lGameObject = lRenderPartRef.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                            instanceSkeletonAnimation = lGameObject.GetComponent<SkeletonAnimation>();
                            if (instanceSkeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation(inStartLabel) != null)
                            {
                                instanceSkeletonAnimation.state.SetAnimation(0, inStartLabel, shouldLoop);
                                if (mAnimEndDelegate != null)
                                {
                                    instanceSkeletonAnimation.state.Complete -= mAnimEndDelegate;
                                    mAnimEndDelegate = null;
                                }
                                if (!shouldLoop && inEndeSel != null)
                                {
                                    mAnimEndDelegate = delegate (TrackEntry trackEntry)
                                    {
                                        if (inEndeSel != null)
                                        {
                                            inEndeSel(true);
                                        }
                                    };
                                    instanceSkeletonAnimation.state.Complete += mAnimEndDelegate;
                                }
                            }
                        }
                        // Resets slots to the setup pose whichever branch ran.
                        instanceSkeletonAnimation.skeleton.SetSlotsToSetupPose();
                    }
                }

                List<SCAnimationPlaceInfo> lAnimationPlaceInfos = lEntity.GetAnimationPlaceInfos();
                for (int i = 0; i < lAnimationPlaceInfos.Count; ++i)
                {
                    List<int> lTags = lAnimationPlaceInfos[i].mTags;
                    if (lAnimationPlaceInfos[i].mIsPreloaded)
                    {
                        for (int j = 0; j < lTags.Count; ++j)
                        {
                            CRenderElement lChild = lRenderPartRef.ChildWithTag(lTags[j]);
                            if (null != lChild)
                            {
                                if (lChild.gameObject.transform.childCount > 0 && lChild.m_Container != null)
                                {
                                    GameObject lAnimContainer = lChild.m_Container.gameObject;
                                    Animator lUnityAnimator = lAnimContainer.GetComponent<Animator>();
                                    if (lUnityAnimator != null)
                                    {
                                        CRenderElement lAnimContainerElement = lAnimContainer.GetComponent<CRenderElement>();

                                        // An override loop controller replaces the base one only
                                        // for the loop label, running at normal speed with its
                                        // container activated.
                                        if (lAnimContainerElement.OverrideLoopController != null && inStartLabel == "loop")
                                        {
                                            lUnityAnimator.runtimeAnimatorController = lAnimContainerElement.OverrideLoopController;

                                            lUnityAnimator.enabled = true;
                                            lUnityAnimator.speed = 1.0f;

                                            lAnimContainerElement.gameObject.SetActive(true);
                                        }
                                        else
                                        {
                                            // Otherwise the base controller plays the state named
                                            // after the controller, an underscore and inEndLabel,
                                            // starting 30% into it: a controller named N with the
                                            // default end label plays N_end.
                                            lUnityAnimator.runtimeAnimatorController = lAnimContainerElement.BaseController;

                                            lUnityAnimator.enabled = true;

                                            int lStateHash = Animator.StringToHash(lAnimContainerElement.BaseController.name + "_" + inEndLabel);
                                            lUnityAnimator.Play(lStateHash, 0, 0.3f);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Non-preloaded places reload their animation by name from the entity's
                        // image folder, with the music note animation taking a fixed folder
                        // instead.
                        string lAnimName = lAnimationPlaceInfos[i].mAnimName;
                        for (int j = 0; j < lTags.Count; ++j)
                        {
                            CRenderElement lChild = lRenderPartRef.ChildWithTag(lTags[j]);
                            string lImagePath = SCGameEntityManager.Instance.GetImagePath(lEntity.GetEntityType(), (int)lEntity.GetEntitySubType());
                            if (null != lChild)
                            {
                                if (lAnimName == "ui/music_note_anim")
                                {
                                    lImagePath = "assets/images/ui_graphics/collection_scene";
                                }
                                lChild.RemoveAllAnimations();
                                SCSchemaManager.Instance.LoadAnimationForElement(
                                    lChild,
                                    SCGameObjectManager.Instance.GetTileMapScene().renderScene,
                                    lAnimName,
                                    string.Empty,
                                    lImagePath,
                                    true,
                                    1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an object to rest after running: a Spine skeleton goes back to idle with loop
        /// turned off, preloaded frame places get their base controller back and enabled, and other
        /// animation places lose their animations and are hidden.
        /// </summary>
        public void GotoEndState()
        {
            SCUtilityItem lEntity = (SCUtilityItem)GetGameEntityRef();

            CRenderElement lRenderPartRef = null;
            if ((lRenderPartRef = GetRenderElementRef().ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null)
            {
                lRenderPartRef = GetRenderElementRef();
            }

            if (lEntity != null)
            {
                if (lRenderPartRef.mParGameObject != null)
                {
                    if (lRenderPartRef.mParGameObject.transform.childCount > 1)
                    {
                        GameObject lGameObject = lRenderPartRef.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                        SkeletonAnimation instanceSkeletonAnimation = lGameObject.GetComponent<SkeletonAnimation>();

                        Spine.Animation idleAnimation = instanceSkeletonAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("idle");
                        if (idleAnimation != null)
                        {
                            instanceSkeletonAnimation.state.SetAnimation(0, "idle", true);
                        }
                        instanceSkeletonAnimation.loop = false;
                    }
                }

                List<SCAnimationPlaceInfo> lAnimationPlaceInfos = lEntity.GetAnimationPlaceInfos();
                for (int i = 0; i < lAnimationPlaceInfos.Count; ++i)
                {
                    List<int> lTags = lAnimationPlaceInfos[i].mTags;
                    if (lAnimationPlaceInfos[i].mIsPreloaded)
                    {
                        for (int j = 0; j < lTags.Count; ++j)
                        {
                            CRenderElement lChild = lRenderPartRef.ChildWithTag(lTags[j]);
                            if (null != lChild)
                            {
                                if (lChild.gameObject.transform.childCount > 0 && lChild.m_Container != null)
                                {
                                    GameObject lAnimContainer = lChild.m_Container.gameObject;
                                    Animator lUnityAnimator = lAnimContainer.GetComponent<Animator>();
                                    if (lUnityAnimator != null)
                                    {
                                        CRenderElement lAnimContainerElement = lAnimContainer.GetComponent<CRenderElement>();

                                        // Unlike GotoInitialState, no state is played here; the
                                        // animator is only enabled with its base controller.
                                        if (lAnimContainerElement.BaseController != null)
                                        {
                                            lUnityAnimator.runtimeAnimatorController = lAnimContainerElement.BaseController;

                                            lUnityAnimator.enabled = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < lTags.Count; ++j)
                        {
                            CRenderElement lChild = lRenderPartRef.ChildWithTag(lTags[j]);
                            if (null != lChild)
                            {
                                lChild.RemoveAllAnimations();
                                lChild.SetIsVisible(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the locked look. A Spine skeleton gets the locked skin if it has one. A
        /// detail-schema entity shows its locked outputs and hides its unlocked outputs and every
        /// animation-place child; any other entity is made visible with its single texture for the
        /// current object state.
        /// </summary>
        public void ShowLockedElement()
        {
            SCUtilityItem lEntity = (SCUtilityItem)GetGameEntityRef();
            CRenderElement lRenderPartRef = GetRenderElementRef();

            CRenderElement lPartRefForAnims = null;
            if ((lPartRefForAnims = lRenderPartRef.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG)) == null)
            {
                lPartRefForAnims = lRenderPartRef;
            }

            SkeletonAnimation instanceSkeletonAnimation = null;

            if (lPartRefForAnims.mParGameObject != null)
            {
                if (lPartRefForAnims.mParGameObject.transform.childCount > 1)
                {
                    GameObject lGameObject = lPartRefForAnims.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
                    instanceSkeletonAnimation = lGameObject.GetComponent<SkeletonAnimation>();
                }
            }
            else if (lPartRefForAnims.mParGameObject == null && lPartRefForAnims.transform.childCount > 1 &&
                        lPartRefForAnims.transform.GetChild(0).childCount > 0 &&
                        lPartRefForAnims.transform.GetChild(0).GetChild(0).GetComponent<SkeletonAnimation>() != null)
            {

                GameObject lGameObject = lPartRefForAnims.transform.GetChild(0).GetChild(0).gameObject;
                instanceSkeletonAnimation = lGameObject.GetComponent<SkeletonAnimation>();
            }

            if (instanceSkeletonAnimation != null)
            {
                if(instanceSkeletonAnimation.skeleton != null &&
                    instanceSkeletonAnimation.skeleton.data != null &&
                    instanceSkeletonAnimation.skeleton.data.FindSkin("locked") != null)
                { 
				    instanceSkeletonAnimation.skeleton.SetSkin("locked");
				    instanceSkeletonAnimation.skeleton.SetSlotsToSetupPose();
                }
            }

            if (lEntity.UsesDetailSchema())
            {
                //---use outputs
                Dictionary<string, List<int>> outputs = lEntity.GetOutputPlaces();
                // Missing locked or unlocked keys are skipped.
                if (outputs.ContainsKey("locked"))
                {
                    List<int> lLockedOutput = outputs["locked"];
                    if (null != lLockedOutput)
                    {
                        for (int i = 0; i < lLockedOutput.Count; ++i)
                        {
                            CRenderElement lRenderElementref = lRenderPartRef.ChildWithTag(lLockedOutput[i]);
                            if (null != lRenderElementref)
                            {
                                lRenderElementref.SetIsVisible(true);
                            }
                        }
                    }
                }
                if (outputs.ContainsKey("unlocked"))
                {
                    List<int> lUnlockedOutput = outputs["unlocked"];


                    for (int i = 0; i < lUnlockedOutput.Count; ++i)
                    {
                        CRenderElement lRenderElementref = lRenderPartRef.ChildWithTag(lUnlockedOutput[i]);
                        if (null != lRenderElementref)
                        {
                            lRenderElementref.SetIsVisible(false);
                        }
                    }
                }

                //---reset anim and short animations
                List<SCAnimationPlaceInfo> lAnimationPlaceInfos = lEntity.GetAnimationPlaceInfos();
                for (int i = 0; i < lAnimationPlaceInfos.Count; ++i)
                {
                    List<int> lTags = lAnimationPlaceInfos[i].mTags;
                    if (null != lTags)
                    {
                        for (int j = 0; j < lTags.Count; ++j)
                        {
                            CRenderElement lRenderElementref = lRenderPartRef.ChildWithTag(lTags[j]);
                            if (null != lRenderElementref)
                            {
                                lRenderElementref.SetIsVisible(false);
                            }
                        }
                    }
                }
            }
            else
            {
                //---use single texture
                if (null != lRenderPartRef)
                {
                    lRenderPartRef.SetColor(SCDefaults.SC_WHITE_COLOR);
                    lRenderPartRef.SetIsVisible(true);
                    // The image path is the entity's folder plus the image name for the current
                    // object state.
                    string lImagePath = SCGameEntityManager.Instance.GetImagePath(lEntity.GetEntityType(), (int)lEntity.GetEntitySubType());
                    string lImageName = lEntity.GetImageName((int)mObjectState);
                    lImageName = lImagePath + "/" + lImageName;
                    lRenderPartRef.SetGraphics(SCUtilities.GetStringArray(new string[] { lImageName, null }));
                }
            }
        }

        /// <summary>
        /// Counterpart of ShowLockedElement for detail schemas: hides locked outputs and shows
        /// unlocked outputs and every animation-place child. It does not change the Spine skin. The
        /// single-texture branch is the same as the locked one.
        /// </summary>
        public void ShowUnlockedElement()
        {
            SCUtilityItem lEntity = (SCUtilityItem)GetGameEntityRef();
            CRenderElement lRenderPartRef = GetRenderElementRef();
            if (lEntity.UsesDetailSchema())
            {
                //---use outputs
                Dictionary<string, List<int>> outputs = lEntity.GetOutputPlaces();
                if (outputs.ContainsKey("locked"))
                {
                    List<int> lLockedOutput = outputs["locked"];
                    if (null != lLockedOutput)
                    {
                        for (int i = 0; i < lLockedOutput.Count; ++i)
                        {
                            CRenderElement lRenderElementref = lRenderPartRef.ChildWithTag(lLockedOutput[i]);
                            if (null != lRenderElementref)
                            {
                                lRenderElementref.SetIsVisible(false);
                            }
                        }
                    }
                }
                if (outputs.ContainsKey("unlocked"))
                {
                    List<int> lUnlockedOutput = outputs["unlocked"];
                    for (int i = 0; i < lUnlockedOutput.Count; ++i)
                    {
                        CRenderElement lRenderElementref = lRenderPartRef.ChildWithTag(lUnlockedOutput[i]);
                        if (null != lRenderElementref)
                        {
                            lRenderElementref.SetIsVisible(true);
                        }
                    }
                }

                //---restart anim and short animations
                List<SCAnimationPlaceInfo> lAnimationPlaceInfos = lEntity.GetAnimationPlaceInfos();
                for (int i = 0; i < lAnimationPlaceInfos.Count; ++i)
                {
                    SCAnimationPlaceInfo lInfo = lAnimationPlaceInfos[i];
                    List<int> lTags = lInfo.mTags;
                    for (int j = 0; j < lTags.Count; ++j)
                    {
                        CRenderElement lRenderElementRef = lRenderPartRef.ChildWithTag(lTags[j]);
                        if (null != lRenderElementRef)
                        {
                            lRenderElementRef.SetIsVisible(true);
                        }
                    }
                }
            }
            else
            {
                //---use single texture
                if (null != lRenderPartRef)
                {
                    lRenderPartRef.SetColor(SCDefaults.SC_WHITE_COLOR);
                    lRenderPartRef.SetIsVisible(true);
                    string lImagePath = SCGameEntityManager.Instance.GetImagePath(lEntity.GetEntityType(), (int)lEntity.GetEntitySubType());
                    string lImageName = lEntity.GetImageName((int)mObjectState);
                    lImageName = lImagePath + "/" + lImageName;
                    lRenderPartRef.SetGraphics(SCUtilities.GetStringArray(new string[] { lImageName, null }));
                }
            }
        }

        /// <summary>
        /// Hides the night_mode outputs of a detail-schema entity; entities without a detail schema
        /// are left untouched.
        /// </summary>
        public void HideNightModeElement()
        {
            SCUtilityItem lEntity = (SCUtilityItem)GetGameEntityRef();
            CRenderElement lRenderPartRef = GetRenderElementRef();
            if (lEntity.UsesDetailSchema())
            {
                //---use outputs
                Dictionary<string, List<int>> outputs = lEntity.GetOutputPlaces();
                if (outputs.ContainsKey("night_mode"))
                {
                    List<int> lNightLightOutput = outputs["night_mode"];
                    if (null != lNightLightOutput)
                    {
                        for (int i = 0; i < lNightLightOutput.Count; ++i)
                        {
                            CRenderElement lRenderElementref = lRenderPartRef.ChildWithTag(lNightLightOutput[i]);
                            if (null != lRenderElementref)
                            {
                                lRenderElementref.SetIsVisible(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps an output place name to its child elements in list order. A missing child adds
        /// null, so the result length equals the tag count, and an unknown name gives an empty
        /// list.
        /// </summary>
        public List<CRenderElement> GetOutputSubElements(string inOutputPlace)
        {
            List<CRenderElement> lReturnValue = new List<CRenderElement>();

            SCUtilityItem lItem = (SCUtilityItem)GetGameEntityRef();
            CRenderElement lRenderPartRef = GetRenderElementRef();
            Dictionary<string, List<int>> lOutputPlaces = lItem.GetOutputPlaces();

            if (null != lOutputPlaces && lOutputPlaces.ContainsKey(inOutputPlace))
            {
                List<int> lOutputPlace = lOutputPlaces[inOutputPlace];
                for (int i = 0; i < lOutputPlace.Count; ++i)
                {
                    CRenderElement lRenderElementRef = lRenderPartRef.ChildWithTag(lOutputPlace[i]);
                    lReturnValue.Add(lRenderElementRef);
                }
            }

            return lReturnValue;
        }

        /// <summary>
        /// Enters upgrade selection for a non-zero target ID unless already selected; the design
        /// state change makes Update start pinning the upgrade control to the object.
        /// </summary>
        public void SelectObjectForUpgradeWith(uint inEntityId)
        {
            if (mObjectDesignState != (int)SCGameObjectDesignStates.eSCGameObjectStateSelectedForUpgrade)
            {
                if (inEntityId > 0)
                {
                    mUpgradeEntityID = inEntityId;
                    mObjectDesignState = (int)SCGameObjectDesignStates.eSCGameObjectStateSelectedForUpgrade;

                    SCUserInterfaceManager.Instance().SetupUpgradeControlUIForGameObjectId(GetObjectID());
                }
            }
        }

        /// <summary>
        /// Leaves upgrade selection back to idle, hides the control and forgets the target; does
        /// nothing in other design states.
        /// </summary>
        public void RemoveFromUpgrade()
        {
            if (mObjectDesignState == (int)SCGameObjectDesignStates.eSCGameObjectStateSelectedForUpgrade)
            {
                mObjectDesignState = (int)SCGameObjectDesignStates.eSCGameObjectStateIdle;
                SCUserInterfaceManager.Instance().HideUpgradeControlUIOfGameObjectId(GetObjectID());
                mUpgradeEntityID = 0;
            }
        }

        public void UpgradeObject()
        {
            if (mObjectDesignState == (int)SCGameObjectDesignStates.eSCGameObjectStateSelectedForUpgrade)
            {
                if (mUpgradeEntityID != 0)
                {
                }
            }
        }

        /// <summary>
        /// Applies the flip snapshot back through SetIsObjectFlipped; any other value leaves the
        /// flip as it is.
        /// </summary>
        public void UpdateRedesignInitialState()
        {
            if (mRedesignInitialState == (int)SCGameObjectRedesignInitialState.eSCGameObjectRedesignInitialStateNormal)
            {
                SetIsObjectFlipped(false);
            }
            else if (mRedesignInitialState == (int)SCGameObjectRedesignInitialState.eSCGameObjectRedesignInitialStateFlipped)
            {
                SetIsObjectFlipped(true);
            }
        }

        /// <summary>
        /// Takes the flip snapshot; the stored value ends as Flipped or Normal, never None.
        /// </summary>
        public void SetRedesignInitialState()
        {
            mRedesignInitialState = (int)SCGameObjectRedesignInitialState.eSCGameObjectRedesignInitialStateNone;

            if (mIsObjectFlipped)
            {
                mRedesignInitialState = (int)SCGameObjectRedesignInitialState.eSCGameObjectRedesignInitialStateFlipped;
            }
            else
            {
                mRedesignInitialState = (int)SCGameObjectRedesignInitialState.eSCGameObjectRedesignInitialStateNormal;
            }
        }

        /// <summary>
        /// Only the restaurant and kitchen wall decoration regions trigger floor colouring in the
        /// placement check.
        /// </summary>
        public bool ShouldShowRestrictedArea(int inRegionId)
        {
            bool lRetVal = false;

            if (inRegionId == ((int)SCTileRegions.eSCTileRestaurantWallDeco) || 
                inRegionId == ((int)SCTileRegions.eSCTileKitchenWallDecor))
            {
                lRetVal = true;
            }

            return lRetVal;
        }

        // Setters
        public void SetObjectID(uint inObjectID)
        {
            mObjectID = inObjectID;
        }

        // Getters
        public uint GetObjectID()
        {
            return mObjectID;
        }

        /// <summary>
        /// Drops the cached entity so the next GetGameEntityRef fetches it again.
        /// </summary>
        public void ResetGameEntityRef()
        {
            mGameEntity = null;
        }

        public CRenderElement GetRenderElementRef()
        {
            return mRenderElementRef;
        }

        public CPoint GetTilePosition()
        {
            return mTilePosition;
        }

        public SCGameObjectStates GetObjectState()
        {
            return mObjectState;
        }

        public void SetObjectState(SCGameObjectStates inState)
        {
            mObjectState = inState;
        }

        public double GetObjectStateStartTime()
        {
            return mObjectStateStartTime;
        }

        public void SetObjectStateStartTime(double inTime)
        {
            mObjectStateStartTime = inTime;
        }

        public void UpdateToCurrentState()
        {
            mNeedsToUpdate = true;
        }

        public void UpdatedToCurrentState()
        {
            mNeedsToUpdate = false;
        }

        public bool NeedsToUpdate()
        {
            return mNeedsToUpdate;
        }

        public bool IsPurchased()
        {
            return mIsPurchased;
        }

        public void SetMovedToStore()
        {
            mIsMovedToStore = true;
        }

        public bool IsMovedToStore()
        {
            return mIsMovedToStore;
        }

        public int GetProductCount()
        {
            return mProductCount;
        }

        public void SetProductCount(int inVal)
        {
            mProductCount = inVal;
        }
        
        public uint GetOutputEntityID()
        {
            return mOutputEntityID;
        }

        public void SetOutputEntityID(uint inEntId)
        {
            mOutputEntityID = inEntId;
        }

        public uint GetUpgradeEntityID()
        {
            return mUpgradeEntityID;
        }

        public int GetTime()
        {
            return mTime;
        }

        public void SetTime(int inVal)
        {
            mTime = inVal;
        }

        public SCGameObjectDesignStates GetObjectDesignState()
        {
            return (SCGameObjectDesignStates)mObjectDesignState;
        }

        public void SetObjectDesignState(SCGameObjectDesignStates inState)
        {
            // Stored through a byte cast, so only values 0..255 survive unchanged.
            mObjectDesignState = (byte)inState;
        }

        public int GetTerrainGroupID()
        {
            return mTerrainGroupID;
        }

        public void SetTerrainGroupID(int inGroupID)
        {
            // The byte cast keeps the low 8 bits: 300 is stored as 44.
            mTerrainGroupID = (byte)inGroupID;
        }

        public int GetWateringCount()
        {
            return mWateringCount;
        }

        public void SetWateringCount(int inCount)
        {
            // Same byte cast as the terrain group: counts above 255 wrap.
            mWateringCount = (byte)inCount;
        }

        public bool GetIsObjectFlipped()
        {
            return mIsObjectFlipped;
        }

        public List<uint> GetSubObjects()
        {
            return mSubObjects;
        }

        public void ReserveForCustomer()
        {
            mIsReserved = true;
        }

        public int GetIndexOfSubItem()
        {
            return mIndexOfSubItem;
        }

        public bool IsReserved()
        {
            return mIsReserved;
        }

        public void SetCoinsValue(int inVal)
        {
            mCoinsReceived = inVal;
        }

        public int GetCoinsValue()
        {
            return mCoinsReceived;
        }

        public void SetXPValue(int inVal)
        {
            mXpReceived = inVal;
        }

        public int GetXPValue()
        {
            return mXpReceived;
        }

        public bool ContainsUncleanDishes()
        {
            return mContainsUncleanDishes;
        }

        public bool PointsNeedToBeCollected()
        {
            return mShowPoints;
        }

        public bool IsCollectibleAvailable()
        {
            return mShowNoteIcon;
        }

        public object GetTableOrder()
        {
            return mTableOrder;
        }

        public void SetIndexOfSubItem(int inIndex)
        {
            // The sbyte cast keeps -1 as -1 but turns 200 into -56.
            mIndexOfSubItem = (sbyte)inIndex;
        }

        //---Collectible callback task and collectibleId
        public void UpdateTaskAndCollectibleValue(int inTask, int inCollectibleId)
        {
            // Reuses the coin and XP fields, so this overwrites any pending table reward and the
            // reward setters overwrite these values.
            mCoinsReceived = inTask;
            mXpReceived = inCollectibleId;
        }

        public int GetCollectibleTask()
        {
            // Reads mCoinsReceived, as set through UpdateTaskAndCollectibleValue.
            return mCoinsReceived;
        }

        public int GetCollectibleId()
        {
            // Reads mXpReceived, as set through UpdateTaskAndCollectibleValue.
            return mXpReceived;
        }

        public int GetYieldCount()
        {
            // Capacity factor times the coins value, or times 1 when that value is 0 or less:
            // capacity 3 with coins 4 gives 12, with coins 0 gives 3.
            return mGameEntity.GetCapacityFactor() * (GetCoinsValue() > 0 ? GetCoinsValue() : 1);
        }


        /// <summary>
        /// Hides the render element and deactivates parent-object children 0 and 2 when they exist;
        /// child 1 stays active.
        /// </summary>
        public void HideObject()
        {
            CRenderElement lRenderPartRef = GetRenderElementRef();
            if (null != lRenderPartRef)
            {
                lRenderPartRef.SetIsVisible(false);
                if (lRenderPartRef.mParGameObject != null) {
                    if(lRenderPartRef.mParGameObject.transform.childCount > 1) {
                        lRenderPartRef.mParGameObject.transform.GetChild(0).gameObject.SetActive(false);
                    }

                    if(lRenderPartRef.mParGameObject.transform.childCount > 2) {
                        lRenderPartRef.mParGameObject.transform.GetChild(2).gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Reverse of HideObject, showing the element and reactivating the same children.
        /// </summary>
        public void ShowObject()
        {
            CRenderElement lRenderPartRef = GetRenderElementRef();
            if (null != lRenderPartRef)
            {
                lRenderPartRef.SetIsVisible(true);
                if (lRenderPartRef.mParGameObject != null) {
                    if(lRenderPartRef.mParGameObject.transform.childCount > 1) {
                        lRenderPartRef.mParGameObject.transform.GetChild(0).gameObject.SetActive(true);
                    }

                    if(lRenderPartRef.mParGameObject.transform.childCount > 2) {
                        lRenderPartRef.mParGameObject.transform.GetChild(2).gameObject.SetActive(true);
                    }
                }

            }
        }
    }
}
