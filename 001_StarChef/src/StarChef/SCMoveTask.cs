/*
 * Walks a character one tile at a time to a destination tile. Activate gets a path from
 * CShortestPathFinder, and FindPathAndStartMoving starts a move animation to the first tile. Each
 * animation's end callback, DecideDirection, takes the next tile and checks that it is still free
 * (unless blocking is off). It then updates the character's logical tile, draw order, facing and
 * walk expression and starts the next leg; if the tile is taken, it finds a new path. When the
 * path runs out, DecideDirection places the character on the destination and clears mStillMoving.
 * Execute sees this on its next tick, completes the task and calls the optional end selector.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace StarChef
{
    public class SCMoveTask : SCTask
    {
        /// <summary>
        /// The character being moved; Dispose removes all of its render-element animations and
        /// drops the reference.
        /// </summary>
        protected SCCharacterObject mOwner;
        /// <summary>
        /// Target in tile coordinates, not pixels; it becomes the owner's tile position on arrival.
        /// </summary>
        protected Neuron.CPoint mDestinationTile;
        /// <summary>
        /// Movement speed in map pixel units per second, truncated to an int before use, so 2.9
        /// moves at 2.
        /// </summary>
        protected float mSpeed;
        /// <summary>
        /// Remaining tiles to visit; index 0 is always the next leg and is removed as soon as that
        /// leg's animation starts.
        /// </summary>
        protected List<Neuron.CPoint> mPathToFollow;
        /// <summary>
        /// True while legs remain. FindPathAndStartMoving sets it false for an empty path and
        /// DecideDirection sets it false on arrival; Execute checks it every tick.
        /// </summary>
        protected bool mStillMoving;
        /// <summary>
        /// Passed to the path finder; when false, DecideDirection also skips the free-tile check
        /// before each leg.
        /// </summary>
        protected bool mShouldBlock;
        /// <summary>
        /// Walk expression template, named "walk" by default; DecideExpression may derive a "_back"
        /// variant from it.
        /// </summary>
        protected SCExpressionChangeInfo mWalkExpression;
        /// <summary>
        /// Invoked from Execute, with this task as argument, once movement has stopped.
        /// </summary>
        private Neuron.CSelectorWithParam mTaskEndSelector;
        protected System.Object mHandlerTarget;

        public SCMoveTask(SCCharacterObject inOwner, Neuron.CPoint inDestinationTile, float inSpeed, bool inShouldBlock = true)
        {
            mOwner = inOwner;
            mSpeed = inSpeed;
            mDestinationTile = inDestinationTile;
            mPathToFollow = new List<Neuron.CPoint>();
            mStillMoving = false;
            mShouldBlock = inShouldBlock;
            mWalkExpression = new SCExpressionChangeInfo();
            mWalkExpression.mNextExpression = "walk";
            mWalkExpression.mImageChanges = new Dictionary<string, string>();
            mTaskEndSelector = null;
            mHandlerTarget = null;
        }

        public void SetSpeed(float inSpeed) { mSpeed = inSpeed; }

        /// <summary>
        /// Removing the owner's animations stops any move leg still queued on it before the task is
        /// torn down.
        /// </summary>
        public override void Dispose()
        {
            if (mOwner != null)
            {
                mOwner.GetRenderElementRef().RemoveAllAnimations();
                mOwner = null;
            }

            if (mPathToFollow.Count > 0)
            {
                mPathToFollow.Clear();
            }

            base.Dispose();
        }

        public void MoveLeft() { }

        public void MoveRight() { }

        public void CompletePathMoved() { }

        public override void AbortTask() { }

        public virtual void SetTaskDidEndSelector(Neuron.CSelectorWithParam inEndSelector)
        {
            mTaskEndSelector = inEndSelector;
        }

        public override void Activate()
        {
            SetStatus(SCTaskStatus.eTaskActive);
            FindPathAndStartMoving();
        }

        /// <summary>
        /// On the first call, ActivateIfInactive runs Activate. If no path exists, that clears
        /// mStillMoving, so the task can complete in the same tick without moving.
        /// </summary>
        public override SCTaskStatus Execute(float inDelta)
        {
            ActivateIfInactive();

            if (mStillMoving == false)
            {
                SetStatus(SCTaskStatus.eTaskCompleted);

                if (mTaskEndSelector != null)
                {
                    mTaskEndSelector(this);
                }
            }

            return GetStatus();
        }

        public override void Terminate() { base.Terminate(); }

        /// <summary>
        /// Changes only the expression name and keeps the template's image changes; the overload
        /// below replaces the whole template.
        /// </summary>
        public void SetWalkExpressionName(string inExpressionName) { mWalkExpression.mNextExpression = inExpressionName; }

        public void SetWalkExpressionName(SCExpressionChangeInfo inExpression) { mWalkExpression = inExpression; }

        /// <summary>
        /// Chooses between the walk expression and its "_back" variant by comparing the next tile
        /// with the owner's current tile. Back is used when the next y is smaller and x is not
        /// larger, or when y is equal as an integer and x is smaller. From (5,5): (5,4) and (4,5)
        /// give back, while (6,5) and (5,6) give the plain walk.
        /// </summary>
        public void DecideExpression(Neuron.CPoint inNextTileCoord, bool inForce)
        {
            Neuron.CPoint ownerTile = mOwner.GetTilePosition();

            System.String expressionSuffix = "_back";
            System.String backExpression = mWalkExpression.mNextExpression + expressionSuffix;
            if (((inNextTileCoord.x <= ownerTile.x) && (inNextTileCoord.y < ownerTile.y)) ||
                (((int)inNextTileCoord.y == (int)ownerTile.y) && (inNextTileCoord.x < ownerTile.x)))
            {
                // A character without a back variant uses the plain walk expression even when
                // moving back.
                if (mOwner.HasExpression(backExpression))
                {
                    // Either we forced and we do not have a expression that is the same as back
                    // or we should have the walk back expression, not the walk forward.
                    if (backExpression != mOwner.GetCurrentExpression() || inForce)
                    {
                        SCExpressionChangeInfo tmpExpressionChangeInfo = new SCExpressionChangeInfo();
                        // The template is copied so its image changes carry over, while the
                        // template itself keeps its own name.
                        tmpExpressionChangeInfo.Clone(mWalkExpression);
                        tmpExpressionChangeInfo.mNextExpression = backExpression;
                        mOwner.SetCurrentExpression(tmpExpressionChangeInfo);
                    }
                }
                else
                {
                    if (mWalkExpression.mNextExpression != mOwner.GetCurrentExpression() || inForce)
                    {
                        mOwner.SetCurrentExpression(mWalkExpression);
                    }
                }
            }
            else
            {
                if (mWalkExpression.mNextExpression != mOwner.GetCurrentExpression() || inForce)
                {
                    mOwner.SetCurrentExpression(mWalkExpression);
                }
            }
        }

        /// <summary>
        /// Also re-entered from DecideDirection when the next tile is blocked; the path is then
        /// recomputed from the owner's current tile. An empty path means no movement: the owner's
        /// tile is not set to the destination, and the next Execute completes the task.
        /// </summary>
        public void FindPathAndStartMoving()
        {
            CShortestPathFinder shortestPathFinder = new CShortestPathFinder(mShouldBlock);
            mPathToFollow = shortestPathFinder.GetPathBetweenTilesForCharacter(mOwner, mDestinationTile);
            mStillMoving = false;

            if (mPathToFollow.Count > 0)
            {
                mStillMoving = true;
                SCTiledGameEntity tiledGameObject = (SCTiledGameEntity)mOwner.GetGameEntityRef();

                // The pixel target is the tile's map position minus the entity's draw offset. A
                // tile at (100,40) with offset (10,5) gives (90,35).
                Neuron.CPoint drawOffset = tiledGameObject.GetDrawOffset(0);
                Neuron.CPoint endTileCoord = mPathToFollow[0];

                SCTileMapScene tileMapScene = Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
                Neuron.CTileMap tileMapInfo = tileMapScene.GetTileMapInfo();

                Neuron.CPoint endPixelPosition = tileMapInfo.PositionForTileCoord(endTileCoord);
                endPixelPosition.x -= drawOffset.x;
                endPixelPosition.y -= drawOffset.y;
                DecideExpression(endTileCoord, true);

                // Skating characters that have a "skate_walk" expression move at double speed; 60
                // becomes 120, halving each leg's duration.
                int moveSpeed = (int)mSpeed;
                if (mOwner.IsSkating())
                {
                    if (mOwner.HasExpression("skate_walk"))
                    {
                        moveSpeed = (int)mSpeed * 2;
                    }
                }

                Neuron.CRenderElement ownerRenderElement = mOwner.GetRenderElementRef();
                // Duration is pixel distance divided by speed: 150 units at speed 60 take 2.5
                // seconds.
                float moveDurationInSeconds = Neuron.CGeometry.CDistanceBetweenPoints(ownerRenderElement.GetFrame().origin, endPixelPosition) / moveSpeed;
                Neuron.CMoveAnimation moveAnimation = new Neuron.CMoveAnimation();
                moveAnimation.Init(moveDurationInSeconds, endPixelPosition);
                moveAnimation.SetHandlerTarget(this);
                // When this leg ends, DecideDirection starts the next one, so the legs chain
                // without Execute driving them.
                moveAnimation.SetAnimationDidEndSelector(new Neuron.AniamtionHandler(DecideDirection));

                Neuron.CPoint scaleValue = ownerRenderElement.GetScaleValue();
                // On the first leg, facing comes from the sign of the x scale: positive when
                // moving left, negative when moving right, unchanged when the x position stays the
                // same.
                if (endPixelPosition.x < ownerRenderElement.GetFrame().origin.x)
                {
                    ownerRenderElement.SetScaleValue(Neuron.CGeometry.CPointMake(Math.Abs(scaleValue.x), Math.Abs(scaleValue.y)));
                }
                else if (endPixelPosition.x > ownerRenderElement.GetFrame().origin.x)
                {
                    ownerRenderElement.SetScaleValue(Neuron.CGeometry.CPointMake(-Math.Abs(scaleValue.x), Math.Abs(scaleValue.y)));
                }

                ownerRenderElement.AddAnimation(moveAnimation);

                // The owner's logical tile is not updated for this first leg; the next call to
                // DecideDirection uses the start tile as its begin tile.
                mPathToFollow.RemoveAt(0);

                // Chefs, line cooks, the waiter and the singer are allowed to play their animations that are attached to utility items 
                bool playUtilityItemAnimations = tiledGameObject.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeCustomer ||
                                                 (tiledGameObject.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor &&
                                                 (tiledGameObject.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeFemaleChef || tiledGameObject.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeMaleChef ||
                                                  tiledGameObject.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeFemaleLineCook || tiledGameObject.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeMaleLineCook ||
                                                  tiledGameObject.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeWaiter ||
                                                  tiledGameObject.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeSinger));

                (moveAnimation as Neuron.CMoveAnimation).AlwaysPlay = playUtilityItemAnimations;
                // Customers, and actors that are chefs, line cooks, the waiter or the singer, get
                // AlwaysPlay on the move animation. Only the first animation of the first
                // sub-element under their item element is also flagged.
                Neuron.CRenderElement ownerActualRenderElement = ownerRenderElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
                if (playUtilityItemAnimations && ownerActualRenderElement != null && ownerActualRenderElement.GetSubElements().Count > 0)
                {
                    Neuron.CRenderElement utilityItemSubElement = ownerActualRenderElement.GetSubElements()[0];
                    if (utilityItemSubElement != null)
                    {
                        List<Neuron.CAnimation> utilityItemSubElementAnimations = utilityItemSubElement.Animations();
                        if (utilityItemSubElementAnimations.Count > 0)
                        {
                            utilityItemSubElementAnimations[0].AlwaysPlay = true;
                        }
                    }
                }
            }
        }

        public void DecideDirection(System.Object inObj)
        {
            SCTiledGameEntity tiledGameObject = (SCTiledGameEntity)mOwner.GetGameEntityRef();
            // An empty path here means the last leg just finished, and the arrival branch runs.
            if (mPathToFollow.Count > 0)
            {
                Neuron.CPoint beginTileCoord = mOwner.GetTilePosition();
                Neuron.CPoint drawOffset = ((SCTiledGameEntity)mOwner.GetGameEntityRef()).GetDrawOffset(0);
                Neuron.CPoint endTileCoord = mPathToFollow[0];

                SCGameObjectLayer objectLayer = SCGameEntityManager.Instance.GetEntityLayer(tiledGameObject.GetEntityType(), (int)tiledGameObject.GetEntitySubType());
                uint objectRegion = SCGameEntityManager.Instance.GetEntityRegion(tiledGameObject.GetEntityType(), (int)tiledGameObject.GetEntitySubType());
                SCTileRegions outTileRegion = SCTileRegions.eSCTileDefault;
                int outItemIndex = -1;

                // Each tile is checked again just before its leg, since the path was computed
                // earlier; with blocking off, the tile is used whether free or not.
                if (tiledGameObject.IsTileFree(endTileCoord, (int)objectLayer, (int)objectRegion, ref outTileRegion, ref outItemIndex) || mShouldBlock == false)
                {
                    SCTileMapScene tileMapScene = Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
                    Neuron.CTileMap tileMapInfo = tileMapScene.GetTileMapInfo();

                    Neuron.CPoint endPixelPosition = tileMapInfo.PositionForTileCoord(endTileCoord);
                    endPixelPosition.x -= drawOffset.x;
                    endPixelPosition.y -= drawOffset.y;
                    // DecideExpression runs before SetTilePosition, so it compares the next tile
                    // with the tile just reached.
                    DecideExpression(endTileCoord, false);

                    int moveSpeed = (int)mSpeed;
                    if (mOwner.IsSkating() && mOwner.HasExpression("skate_walk"))
                    {
                        moveSpeed = (int)mSpeed * 2;
                    }

                    // The logical tile jumps to the leg's target when the leg starts, so it runs
                    // ahead of the sprite until the animation ends.
                    mOwner.SetTilePosition(endTileCoord);

                    Neuron.CRenderElement ownerRenderElement = mOwner.GetRenderElementRef();
                    // Draw order comes from the tile just left: x+y+1, so leaving (3,4) gives 8.
                    // The parent is re-sorted so the new order takes effect.
                    ownerRenderElement.SetZOrder((int)(beginTileCoord.x + beginTileCoord.y) + 1);
                    ownerRenderElement.GetParentElement().Sort();

                    Neuron.CPoint scaleValue = ownerRenderElement.GetScaleValue();
                    float moveDurationInSeconds = Neuron.CGeometry.CDistanceBetweenPoints(ownerRenderElement.GetFrame().origin, endPixelPosition) / moveSpeed;
                    Neuron.CMoveAnimation moveAnimation = new Neuron.CMoveAnimation();
                    moveAnimation.Init(moveDurationInSeconds, endPixelPosition);
                    moveAnimation.SetHandlerTarget(this);
                    moveAnimation.SetAnimationDidEndSelector(new Neuron.AniamtionHandler(DecideDirection));

                    // Unlike the first leg, the x scale stays positive and facing is set through
                    // the Spine component: FlipX(false) when moving left, FlipX(true) when moving
                    // right.
                    if (endPixelPosition.x < ownerRenderElement.GetFrame().origin.x)
                    {
                        SCSpineCharacterObject spineObject = ownerRenderElement.gameObject.GetComponentInChildren<SCSpineCharacterObject>();
                        if (spineObject != null)
                        {
                            spineObject.FlipX(false);
                        }
                        ownerRenderElement.SetScaleValue(Neuron.CGeometry.CPointMake(Math.Abs(scaleValue.x), Math.Abs(scaleValue.y)));
                    }
                    else if (endPixelPosition.x > ownerRenderElement.GetFrame().origin.x)
                    {
                        SCSpineCharacterObject spineObject = ownerRenderElement.gameObject.GetComponentInChildren<SCSpineCharacterObject>();
                        if (spineObject != null)
                        {
                            spineObject.FlipX(true);
                        }
                        ownerRenderElement.SetScaleValue(Neuron.CGeometry.CPointMake(Math.Abs(scaleValue.x), Math.Abs(scaleValue.y)));
                    }

                    ownerRenderElement.AddAnimation(moveAnimation);

                    mPathToFollow.RemoveAt(0);

                    bool playUtilityItemAnimations = tiledGameObject.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeCustomer ||
                                                      (tiledGameObject.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor &&
                                                      (tiledGameObject.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeFemaleChef || tiledGameObject.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeMaleChef ||
                                                       tiledGameObject.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeFemaleLineCook || tiledGameObject.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeMaleLineCook ||
                                                       tiledGameObject.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeWaiter ||
                                                       tiledGameObject.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeSinger));

                    (moveAnimation as Neuron.CMoveAnimation).AlwaysPlay = playUtilityItemAnimations;
                    Neuron.CRenderElement ownerActualRenderElement = ownerRenderElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
                    if (playUtilityItemAnimations && ownerActualRenderElement != null && ownerActualRenderElement.GetSubElements().Count > 0)
                    {
                        Neuron.CRenderElement utilityItemSubElement = ownerActualRenderElement.GetSubElements()[0];
                        if (utilityItemSubElement != null)
                        {
                            List<Neuron.CAnimation> utilityItemSubElementAnimations = utilityItemSubElement.Animations();
                            if (utilityItemSubElementAnimations.Count > 0)
                            {
                                utilityItemSubElementAnimations[0].AlwaysPlay = true;
                            }
                        }
                    }
                }
                else
                {
                    // A blocked tile discards the rest of the path and plans again from the
                    // owner's tile. If no path is found, mStillMoving becomes false and the task
                    // completes where the character stands.
                    mPathToFollow.Clear();
                    FindPathAndStartMoving();
                }
            }
            else
            {
                mStillMoving = false;

                // Placing the owner on mDestinationTile also covers a path whose last tile
                // differed from the destination.
                mOwner.SetTilePosition(mDestinationTile);

                Neuron.CRenderElement ownerRenderElement = mOwner.GetRenderElementRef();
                Neuron.CPoint scaleValue = ownerRenderElement.GetScaleValue();
                // Facing is reset on arrival with both scale components positive and the Spine
                // flip cleared, matching the reset done by the order tasks.
                ownerRenderElement.SetScaleValue(Neuron.CGeometry.CPointMake(UnityEngine.Mathf.Abs(scaleValue.x), UnityEngine.Mathf.Abs(scaleValue.y)));
                SCSpineCharacterObject spineObject = ownerRenderElement.gameObject.GetComponentInChildren<SCSpineCharacterObject>();
                if (spineObject != null)
                {
                    spineObject.FlipX(false);
                }
                // Draw order uses the destination tile, so a destination of (3,4) gives 8.
                ownerRenderElement.SetZOrder((int)(mDestinationTile.x + mDestinationTile.y) + 1);
                ownerRenderElement.GetParentElement().Sort();

                mOwner.DoNothing();
            }
        }

        /// <summary>
        /// Only pause and resume are handled; arrival is detected through mStillMoving, not through
        /// messages.
        /// </summary>
        public override bool HandleMessage(SCMessage inMsg)
        {
            if (inMsg.GetId() == SCMessagesID.eSCMessagePause)
            {
                PauseTask();
                return true;
            }
            else if (inMsg.GetId() == SCMessagesID.eSCMessageResume)
            {
                ResumeTask();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Pausing the owner's animations halts the current leg; its end callback, and so the next
        /// leg, waits until ResumeTask.
        /// </summary>
        public override void PauseTask()
        {
            Neuron.CRenderElement mOwnerRenderer = mOwner.GetRenderElementRef();
            mOwnerRenderer.PauseAnimations();
        }

        public override void ResumeTask()
        {
            Neuron.CRenderElement mOwnerRenderer = mOwner.GetRenderElementRef();
            mOwnerRenderer.ResumeAnimations();
        }

        public virtual System.Object GetHandlerTarget()
        {
            return mHandlerTarget;
        }

        public virtual void SetHandlerTarget(System.Object inTarget)
        {
            mHandlerTarget = inTarget;
        }
    }
}
