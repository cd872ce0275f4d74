/*
 * Processes a drag over the tile map, choosing what to do from the pair of manager state and
 * new-object type. On the first move after a touch, the held previous object becomes the current
 * selection and sets whether it will be rearranged or replaced. Rearrange drags snap the current
 * object and its sub-objects to the tile under the finger. Wall decoratives and replaceable
 * objects go to their own handlers. Idle drags on farm items start a backyard selection, and the
 * Continues state reselects whatever object lies under the touch.
 */
using System.Collections.Generic;
using UnityEngine;
using Neuron;
namespace StarChef
{
    public partial class SCGameObjectManager
    {
        /// <summary>
        /// Returns true only when a branch reports the move as consumed; several paths, such as
        /// boards and locked tables, leave it false.
        /// </summary>
        public bool HandleGameObjectTouchMove(CPoint inTouchPoint)
        {
            // mIsSelectedToRearrange is set only for entities that allow rearranging, and the type
            // chosen here drives the state checks below.
            if (mPreviousObject != null)
            {
                if (mPreviousObject.GetGameEntityRef().GetCanRearrange())
                {
                    mIsSelectedToRearrange = true;
                    mGameObjectManagerNewObjectType = SCGameObjectManagerNewObjectType.Rearrange;
                }
                else
                    mGameObjectManagerNewObjectType = SCGameObjectManagerNewObjectType.Replace;
                this.SetCurrentSelectedGameObject(mPreviousObject);
                // The previous object is released and cleared so later moves in the same drag skip
                // this block.
                mPreviousObject.Release();
                mPreviousObject = null;
            }

            bool aIsHandled = false;
            CTileMap aTileMap = mTilemapScene.GetTileMapInfo();
            // The rearrange path runs in ReArrange state only after an object was picked to
            // rearrange, but in NewObject state with Rearrange type it runs without that flag.
            if ((mGameObjectManagerState == SCGameObjectManagerStates.ReArrange && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Rearrange && mIsSelectedToRearrange) ||
                (mGameObjectManagerState == SCGameObjectManagerStates.NewObject && mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Rearrange))
            {
                // The object moves only if the touch began on it.
                if (mCurrentObject != null && mIsTappedCurrentObject)
                {
                    // Restaurant boards, and tables when canMoveTable is false, stay where they
                    // are, and the move is reported as unhandled.
                    if (mCurrentObject.GetGameEntityRef() != null && this.GetIsEntityIsRestaurantBoard(mCurrentObject.GetGameEntityRef()))
                    {
                    }
                    else if (mCurrentObject.GetGameEntityRef() != null && this.GetIsEntityIsTable(mCurrentObject.GetGameEntityRef()) && this.canMoveTable() == false)
                    {
                    }
                    else if (mCurrentObject.GetGameEntityRef() != null && this.GetIsEntityIsWallDecorativeOrPillar(mCurrentObject.GetGameEntityRef()))
                    {
                        aIsHandled = this.HandleTouchMovedForWallDecorative(inTouchPoint);
                    }
                    else if (mCurrentObject.GetObjectDesignState() == SCGameObjectDesignStates.eSCGameObjectStateRedesigning)
                    {
                        // The scene-space touch is shifted by mObjectTouchPointOffset, so the
                        // object keeps the spot where it was grabbed instead of snapping its
                        // anchor to the finger.
                        CPoint aTransformedPoint = mTilemapScene.renderElement.GetTransformedPoint(inTouchPoint, false);
                        aTransformedPoint.x += mObjectTouchPointOffset.x;
                        aTransformedPoint.y += mObjectTouchPointOffset.y;

                        SCGameEntity aEntityRef = mCurrentObject.GetGameEntityRef();
                        CPoint aCoordForPosition = aTileMap.TileCoordForPosition(aTransformedPoint);
                        if (SCGameEntityManager.Instance.GetCanJumpFullTile(aEntityRef.GetEntityType(),
                            (int)aEntityRef.GetEntitySubType()))
                        {
                            // Entity types that jump full tiles have the coordinate passed through
                            // GetBiggerTileCoordinate before the frame is computed.
                            aCoordForPosition = this.GetBiggerTileCoordinate(aCoordForPosition);
                        }
                        CRect aCurrectFrame = this.GetCellFrame(aTileMap, "Objects",
                            (uint)aCoordForPosition.x, (uint)aCoordForPosition.y,
                            (SCTiledGameEntity)mCurrentObject.GetGameEntityRef(),
                            (int)mCurrentObject.GetObjectState(), false);

                        mCurrentObject.GetRenderElementRef().SetFrame(aCurrectFrame, false);
                        // Draw order grows with tile x plus y, so objects further along both axes
                        // draw over nearer ones; for example, tile (3,5) gets z-order 3+5+40 = 48.
                        mCurrentObject.GetRenderElementRef().SetZOrder((uint)aCoordForPosition.x +
                            (uint)aCoordForPosition.y + 40);

                        List<uint> aSubObjectIdsGameObjectManager = mCurrentObject.GetSubObjects();

                        // Sub-objects follow their parent. The cast assumes that any entity with
                        // sub-objects is an SCUtilityItem.
                        if (aSubObjectIdsGameObjectManager.Count > 0)
                        {
                            SCUtilityItem aUtilityEntityRef = (SCUtilityItem)mCurrentObject.GetGameEntityRef();
                            for (int i = 0; i < aSubObjectIdsGameObjectManager.Count; i++)
                            {
                                SCGameObject aSubObject =
                                    this.GetGameObjectFromId(aSubObjectIdsGameObjectManager[i]);
                                CPoint aStandardPoint = aCoordForPosition;
                                if (aUtilityEntityRef.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative)
                                {
                                    // Only decorative subtypes 1 and 34 shift a sub-item by its
                                    // mItemPlace; for example, a parent at tile (4,2) with
                                    // mItemPlace (1,0) puts the sub-item frame at (5,2). Other
                                    // sub-items share the parent's tile.
                                    if (aUtilityEntityRef.GetEntitySubType() == 1 ||
                                        aUtilityEntityRef.GetEntitySubType() == 34)
                                    {
                                        // Calc and set the Tileposition (TileCoordinate) of Objects if Object's sub item falls on another tile
                                        SCSubItemInfo aSubItemInfo =
                                            aUtilityEntityRef.GetSubItems()[aSubObject.GetIndexOfSubItem()];
                                        aStandardPoint.x = aStandardPoint.x + aSubItemInfo.mItemPlace.x;
                                        aStandardPoint.y = aStandardPoint.y + aSubItemInfo.mItemPlace.y;
                                    }
                                }

                                    // Sub-object frames are always computed with object state 0,
                                    // whatever state the parent is in.
                                    CRect aCurrectFrame1 = this.GetCellFrame(aTileMap, "Objects",
                                        (uint)aStandardPoint.x, (uint)aStandardPoint.y,
                                        (SCTiledGameEntity)aSubObject.GetGameEntityRef(),
                                        0, false);
                                    aSubObject.GetRenderElementRef().SetFrame(aCurrectFrame1, false);
                            }
                        }
                        // Moves the redesign controls and base element to match the object's new
                        // frame.
                        UpdateRedesignControlAndBaseElement();
                        aIsHandled = true;
                    }
                }
            }
            else if (mGameObjectManagerState == SCGameObjectManagerStates.ReArrange &&
                mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Replace)
            {
                // A replaceable object already on the map is moved by its own handler during
                // rearranging.
                aIsHandled = this.HandleTouchMovedToRearrangeReplaceableObject(inTouchPoint);
            }
            else if (mGameObjectManagerState == SCGameObjectManagerStates.NewObject &&
                mGameObjectManagerNewObjectType == SCGameObjectManagerNewObjectType.Replace &&
                mCurrentObject != null)
            {
                // A new replaceable object is handled only when there is a current object to move.
                aIsHandled = this.HandleTouchMovedForReplaceableObject(inTouchPoint);
            }
            else if (mGameObjectManagerState == SCGameObjectManagerStates.Idle)
            {
                // In Idle state, a drag that starts on a farm item starts a backyard selection
                // sequence instead of moving anything.
                if (mCurrentObject != null && mCurrentObject.GetGameEntityRef() != null && 
                    mCurrentObject.GetGameEntityRef().GetEntityType() ==
                    SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                {
                    SCBackYardManager.Instance.ChangeBackYardSelectionSequence();
                    bool result = SCBackYardManager.Instance.HandleBackYardItemSelection((int)mCurrentObject.GetObjectID(),
                        false, false);
                    // Accepted selections switch to Continues with Rearrange, so the next moves go
                    // through the Continues branch; a rejected selection clears the current
                    // object.
                    if (result)
                    {
                        this.SetCurrentGameState(SCGameObjectManagerStates.Continues,
                            SCGameObjectManagerNewObjectType.Rearrange);
                        aIsHandled = true;
                    }
                    else
                        this.ResetCurrentObject();
                }
                else if (SCBackYardManager.Instance.IsPreparedForSeeding())
                {
                    // When seeding is prepared, the move confirms seed placement but still reports
                    // the move as unhandled.
                    mTilemapScene.ConfirmSeedPlacement();
                }
            }
            else if (mGameObjectManagerState == SCGameObjectManagerStates.Continues)
            {
                CPoint aTransformedPoint = mTilemapScene.renderElement.GetTransformedPoint(inTouchPoint, false);
                CPoint aTileCoord = aTileMap.TileCoordForPosition(aTransformedPoint);
                // Looks up the object-layer id at the tile under the finger and makes it the
                // current selection.
                int aObjectId = SCObjectLayerManager.Instance.GetObjectIdForCoordinate
                (aTileCoord, SCGameObjectLayer.eGameObjectLayerObject,
                    3u);
                SCGameObject aGameObjectManager = this.SelectAndGetObjectWithID((uint)aObjectId);
                this.SetCurrentSelectedGameObject(aGameObjectManager);

                // Only farm items are forwarded to the backyard manager, yet the move counts as
                // handled whatever object was found.
                if (mCurrentObject != null && mCurrentObject.GetGameEntityRef().GetEntityType() ==
                    SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                {
                    SCBackYardManager.Instance.HandleBackYardItemSelection((int)mCurrentObject.GetObjectID(), false, false);
                }
                aIsHandled = true;
            }
            return aIsHandled;
        }
    }
}
