/*
 * Gathers several small game services. There is a lazily created facade for video ads that
 * forwards to CTapjoyManager and stubs its other calls, and a holder for offer and video reward
 * amounts. There is also a grid A* path finder and an animation that moves a render element along
 * a list of points. GetPathBetweenTilesForCharacter builds CShortestPathStep nodes, keeps its open
 * list sorted by F score, and writes the result into a list it reuses between calls.
 * SCFollowPathAnimation takes a point list of the same type and consumes it one point per finished
 * move.
 */
using System.Collections.Generic;
using StarChef;

namespace StarChef
{
    /// <summary>
    /// Instance hands back the one object it created on first use. The constructor is public,
    /// though, so other instances can still be made.
    /// </summary>
    public class CTapjoy
    {
        private static CTapjoy instance;
        public CTapjoy()
        {
        }
        public static CTapjoy Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CTapjoy();
                }
                return instance;
            }
        }
        /// <summary>
        /// Ignores the SDK key and sets nothing up here.
        /// </summary>
        public void Init(string inSDKKey)
        {
            return;
        }

        public void GetTapPoints()
        {
            CTapjoyManager.Instance().GetTapPoints();
        }

        /// <summary>
        /// Only GetTapPoints, IsVideoAdAvailable, PreloadVideoAd and ShowVideoAd forward to
        /// CTapjoyManager. The remaining ad and offer calls do nothing, and the bool ones return
        /// false.
        /// </summary>
        public bool IsAdVisible()
        {
            return false;
        }

        public bool IsVideoAdAvailable()
        {
            return CTapjoyManager.Instance().IsVideoAdAvailable();
        }

        public void PreloadVideoAd()
        {
            CTapjoyManager.Instance().PreLoadVideoAd();
        }

        public void ShowVideoAd()
        {
            CTapjoyManager.Instance().ShowVideoAd();
        }

        public void ShowOffers()
        {          
        }

        public void PreloadFullscreenAd(string inEventName, string inValue)
        {
        }

        public bool IsFullscreenAdLoaded(string inEventName, string inValue)
        {
            return false;
        }

        public void ShowFullscreenAd()
        {
        }
    }

/// <summary>
/// Holds the reward amounts for video ads and for offers, both starting at 0, and shows the offer
/// reward dialog on request.
/// </summary>
public class SCTapjoyHandler
{
    public SCTapjoyHandler()
    {
        mVideoAdRewardAmount = 0;
        mOffersRewardAmount = 0;
    }

    private int mVideoAdRewardAmount;
    private int mOffersRewardAmount;
    private static SCTapjoyHandler instance;
    public static SCTapjoyHandler Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SCTapjoyHandler();
            }
            return instance;
        }
    }

    public void SetVideoAdRewardAmount(int inAmount)
    {
        mVideoAdRewardAmount = inAmount;
    }

    public int GetVideoAdRewardAmount()
    {
        return mVideoAdRewardAmount;
    }

    public void SetOffersRewardAmount(int inAmount)
    {
        mOffersRewardAmount = inAmount;
    }

    public int GetOffersRewardAmount()
    {
        return mOffersRewardAmount;
    }

    /// <summary>
    /// Shows the dialog only when a game scene exists, has finished loading, and the offers amount
    /// is above 0. The amount is not changed here, so it stays set until SetOffersRewardAmount is
    /// called again.
    /// </summary>
    public void ClaimReward()
    {
        if (SCUserInterfaceManager.Instance().GetGameScene() != null && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted())
        {
            if (mOffersRewardAmount > 0)
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOfferWallRewardDialog();
            }
        }

    }
}

/// <summary>
/// One node of the path search: a tile position, G (cost from the start along the recorded previous
/// steps), H (estimated cost to the goal) and a link back to the step it was reached from.
/// </summary>
public class CShortestPathStep
{
    public CShortestPathStep(Neuron.CPoint inPosition)
    {
        mPosition = inPosition;
        mPreviousStep = null;
        mGScore = 0;
        mHScore = 0;
    }

    /// <summary>
    /// F = G + H; for example, G 2000 and H 3001 give 5001. The finder orders its open list by this
    /// value.
    /// </summary>
    public int GetFScore()
    {
        int lFScore = GetGScore();
        lFScore += GetHScore();
        return lFScore;
    }

    public void SetPosition(Neuron.CPoint inPos)
    {
        mPosition = inPos;
    }

    public Neuron.CPoint GetPosition()
    {
        return mPosition;
    }

    public void SetGScore(int inGScore)
    {
        mGScore = inGScore;
    }

    public int GetGScore()
    {
        return mGScore;
    }

    public void SetHScore(int inHScore)
    {
        mHScore = inHScore;
    }

    public int GetHScore()
    {
        return mHScore;
    }

    public CShortestPathStep GetPreviousStep()
    {
        return mPreviousStep;
    }

    public void SetPreviousStep(CShortestPathStep inPrevStep)
    {
        mPreviousStep = inPrevStep;
    }

    private Neuron.CPoint mPosition;
    private int mGScore;
    private int mHScore;
    private CShortestPathStep mPreviousStep;
}

/// <summary>
/// A* search over tile coordinates for one character at a time. The virtual cost, heuristic,
/// neighbour and blocking methods can be overridden. The search state lives in the fields and is
/// cleared at the start of each search.
/// </summary>
public class CShortestPathFinder
{
    /// <summary>
    /// Passing false makes IsTileBlocked report every tile as free, so paths ignore the map
    /// entirely.
    /// </summary>
    public CShortestPathFinder(bool inShouldBlock = true)
    {
        mOpenSteps = new List<CShortestPathStep>();
        mClosedSteps = new List<CShortestPathStep>();
        mShortestPath = new List<Neuron.CPoint>();
        mDiagonalMovementAllowed = false;
        mActor = null;
        mShouldBlock = inShouldBlock;
    }

    public bool IsDiagonalMovementAllowed()
    {
        return mDiagonalMovementAllowed;
    }

    public void SetDiagonalMovementAllowed(bool inVal)
    {
        mDiagonalMovementAllowed = inVal;
    }

    /// <summary>
    /// Inserts before the first step with a strictly higher F, so equal scores keep their arrival
    /// order: with F scores 5, 7, 7, 9, a new 7 goes to index 3. The straight-line preference in
    /// GetPathBetweenTilesForCharacter relies on this tie rule.
    /// </summary>
    public virtual void InsertInOpenSteps(CShortestPathStep step)
    {
        int stepFScore = step.GetFScore();
        int stepCount = mOpenSteps.Count;
        int i = 0; ;
        for (; i < stepCount; ++i)
        {
            if (stepFScore < mOpenSteps[i].GetFScore())
            {
                break;
            }
        }
        mOpenSteps.Insert(i, step);
    }

    public virtual int ComputeHScoreBetween(Neuron.CPoint fromCoord, Neuron.CPoint toCoord)
    {
        // Gives 1000 per tile of Manhattan distance plus 1: from (2,3) to (5,1) this is 1000 × (3
        // + 2) + 1 = 5001.
        int hScore = 1000 * (System.Math.Abs((int)(toCoord.x - fromCoord.x)) + System.Math.Abs((int)(toCoord.y - fromCoord.y))) + 1;
        return hScore;
    }

    /// <summary>
    /// Without diagonal movement every step costs 1000, in the same units as the heuristic. With
    /// it, straight steps cost 10 and diagonal steps 14.
    /// </summary>
    public virtual int CostToMoveBetween(CShortestPathStep fromStep, CShortestPathStep toStep)
    {
        if (!IsDiagonalMovementAllowed())
        {
            return 1000;
        }
        int cost = 0;
        if (fromStep.GetPosition().x != toStep.GetPosition().x && fromStep.GetPosition().y != toStep.GetPosition().y)
        {
            cost = 14;
        }
        else
        {
            cost = 10;
        }
        return cost;
    }

    /// <summary>
    /// Checks up, left, down and right in that order. If diagonals are allowed, it then adds each
    /// diagonal only when both orthogonal tiles beside it are open, so a move never cuts past a
    /// blocked corner.
    /// </summary>
    public virtual List<Neuron.CPoint> WalkableAdjacentTilesCoordForTileCoord(Neuron.CPoint inTileCoord)
    {
        List<Neuron.CPoint> walkableCoord = new List<Neuron.CPoint>();
        bool lCanUp = false;
        bool lCanLeft = false;
        bool lCanDown = false;
        bool lCanRight = false;
        Neuron.CPoint p = Neuron.CGeometry.CPointMake(inTileCoord.x, inTileCoord.y - 1);
        if (IsTileCoordValid(p) && !IsTileBlocked(p))
        {
            walkableCoord.Add(p);
            lCanUp = true;
        }
        p = Neuron.CGeometry.CPointMake(inTileCoord.x - 1, inTileCoord.y);
        if (IsTileCoordValid(p) && !IsTileBlocked(p))
        {
            walkableCoord.Add(p);
            lCanLeft = true;
        }
        p = Neuron.CGeometry.CPointMake(inTileCoord.x, inTileCoord.y + 1);
        if (IsTileCoordValid(p) && !IsTileBlocked(p))
        {
            walkableCoord.Add(p);
            lCanDown = true;
        }
        p = Neuron.CGeometry.CPointMake(inTileCoord.x + 1, inTileCoord.y);
        if (IsTileCoordValid(p) && !IsTileBlocked(p))
        {
            walkableCoord.Add(p);
            lCanRight = true;
        }
        if (IsDiagonalMovementAllowed())
        {
            p = Neuron.CGeometry.CPointMake(inTileCoord.x - 1, inTileCoord.y - 1);
            if (lCanUp && lCanLeft && IsTileCoordValid(p) && !IsTileBlocked(p))
            {
                walkableCoord.Add(p);
            }
            p = Neuron.CGeometry.CPointMake(inTileCoord.x + 1, inTileCoord.y + 1);
            if (lCanDown && lCanRight && IsTileCoordValid(p) && !IsTileBlocked(p))
            {
                walkableCoord.Add(p);
            }
            p = Neuron.CGeometry.CPointMake(inTileCoord.x + 1, inTileCoord.y - 1);
            if (lCanUp && lCanRight && IsTileCoordValid(p) && !IsTileBlocked(p))
            {
                walkableCoord.Add(p);
            }
            p = Neuron.CGeometry.CPointMake(inTileCoord.x - 1, inTileCoord.y + 1);
            if (lCanDown && lCanLeft && IsTileCoordValid(p) && !IsTileBlocked(p))
            {
                walkableCoord.Add(p);
            }
        }
        return walkableCoord;
    }

    /// <summary>
    /// Treats inTileCoord as the footprint corner with the largest coordinates. It tests every tile
    /// from there back by width-1 and height-1 on the entity's layer and region, and any tile that
    /// is not free blocks. A 2 × 1 entity at (4,4) tests (4,4) and (3,4). mActor must already be
    /// set; GetPathBetweenTilesForCharacter does this.
    /// </summary>
    public virtual bool IsTileBlocked(Neuron.CPoint inTileCoord)
    {
        if (mShouldBlock)
        {
            SCTiledGameEntity lEntity = (SCTiledGameEntity)mActor.GetGameEntityRef();
            Neuron.CSize lSize = lEntity.GetDimension();
            SCGameObjectLayer lLayer = SCGameEntityManager.Instance.GetEntityLayer(lEntity.GetEntityType(), (int)lEntity.GetEntitySubType());
            uint lRegion = SCGameEntityManager.Instance.GetEntityRegion(lEntity.GetEntityType(), (int)lEntity.GetEntitySubType());
            SCTileRegions lCurrRegion = SCTileRegions.eSCTileDefault;
            int lMarkerType = -1;
            for (int i = 0; i < (int)lSize.width; i++)
                for (int j = 0; j < (int)lSize.height; j++)
                    if (!lEntity.IsTileFree(Neuron.CGeometry.CPointMake(inTileCoord.x - i, inTileCoord.y - j), (int)lLayer, (int)lRegion, ref lCurrRegion, ref lMarkerType, false))
                        return true;
            return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The base version accepts every coordinate, so bounds come only from an override or from
    /// IsTileBlocked.
    /// </summary>
    public virtual bool IsTileCoordValid(Neuron.CPoint inTileCoord)
    {
        return true;
    }

    /// <summary>
    /// Returns the path from the actor's tile to inToPoint, leaving out the start tile and ending
    /// at the target. It returns an empty list when the actor is already there, when the target is
    /// blocked, or when the open list runs out. The returned list is the mShortestPath field
    /// itself, so the next call clears and refills it under the caller.
    /// </summary>
    public List<Neuron.CPoint> GetPathBetweenTilesForCharacter(SCCharacterObject inActor, Neuron.CPoint inToPoint)
    {
        // Any actor from an earlier search is dropped before the new one is stored; the finder
        // never retained it, so it does not release it.
        if(mActor != null)
        {
            mActor = null;
        }

        mActor = inActor;

        Neuron.CPoint inFromPoint = mActor.GetTilePosition();
        // Emptying all three lists keeps any state from an earlier search from leaking into this
        // one.
        mOpenSteps.Clear();
        mClosedSteps.Clear();
        mShortestPath.Clear();

        if (mDiagonalMovementAllowed)
        {
            DebugLog.Log("\n Diagonal movement allowed while calculating");
        }

        if (Neuron.CGeometry.CPointEqualToPoint(inFromPoint, inToPoint))
        {
            DebugLog.Log("You're already there!");
            return mShortestPath;
        }
        // The target goes through the same footprint test as every other tile, so a target whose
        // footprint overlaps anything yields no path.
        if (IsTileBlocked(inToPoint))
        {
            DebugLog.Log("Tile you want to move to is not free.");
            return mShortestPath;
        }

        Neuron.CPoint lFromTilePos = inFromPoint;
        Neuron.CPoint lToTilePos = inToPoint;
        CShortestPathStep lStartStep = new CShortestPathStep(lFromTilePos);
        InsertInOpenSteps(lStartStep);

        do
        {
            CShortestPathStep lCurrentStep = mOpenSteps[0]; // First Step is the step with Least F(G + H) Score
            // Moving the step to the closed list before expanding it keeps its own tile from being
            // queued again as a neighbour.
            mClosedSteps.Add(lCurrentStep);
            mOpenSteps.RemoveAt(0);

            if (Neuron.CGeometry.CPointEqualToPoint(lCurrentStep.GetPosition(), lToTilePos))
            {	// if we are at our destination, then construct the shortest path.
                // ConstructPath fills mShortestPath. The open and closed lists are emptied at once
                // because the search is finished.
                ConstructPath(lCurrentStep);
                mOpenSteps.Clear();
                mClosedSteps.Clear();
                break;
            }

            List<Neuron.CPoint> adjacentTiles = WalkableAdjacentTilesCoordForTileCoord(lCurrentStep.GetPosition());
            List<CShortestPathStep> lNonDiagonalStepMovment = new List<CShortestPathStep>();
            // Neighbours not yet closed are scored and collected here rather than inserted
            // straight away, so the ordering step below can choose which enter the open list
            // first.
            for (int i = 0; i < adjacentTiles.Count; ++i)
            {
                Neuron.CPoint lAdjacentTile = adjacentTiles[i];
                bool lIsStepAlreadyInClosedList = false;
                for (int k = 0; k < mClosedSteps.Count; ++k)
                {
                    CShortestPathStep closedStep = mClosedSteps[k];
                    if (Neuron.CGeometry.CPointEqualToPoint(closedStep.GetPosition(), lAdjacentTile))
                    {
                        lIsStepAlreadyInClosedList = true;
                        break;
                    }
                }

                if (lIsStepAlreadyInClosedList)
                {
                    continue;
                }

                CShortestPathStep lAdjacentStep = new CShortestPathStep(lAdjacentTile);
                // Despite its name, from here on the flag records whether the tile is already in
                // the open list; j is left at that step's index.
                lIsStepAlreadyInClosedList = false;
                int moveCost = CostToMoveBetween(lCurrentStep, lAdjacentStep);
                int j = 0;
                for (; j < mOpenSteps.Count; ++j)
                {
                    CShortestPathStep step = mOpenSteps[j];
                    if (Neuron.CGeometry.CPointEqualToPoint(step.GetPosition(), lAdjacentTile))
                    {
                        lIsStepAlreadyInClosedList = true;
                        break;
                    }
                }

                if (!lIsStepAlreadyInClosedList)
                {
                    // A new tile gets the current step as parent, G = current G + move cost, and H
                    // from the heuristic; for example, G 1000 + 1000 = 2000.
                    lAdjacentStep.SetPreviousStep(lCurrentStep);
                    lAdjacentStep.SetGScore(lCurrentStep.GetGScore() + moveCost);
                    lAdjacentStep.SetHScore(ComputeHScoreBetween(lAdjacentStep.GetPosition(), lToTilePos));
                    lNonDiagonalStepMovment.Add(lAdjacentStep);

                    continue;
                }
                else
                {
                    lAdjacentStep = null;
                    lAdjacentStep = mOpenSteps[j];
                    // If the current step reaches an already-open tile more cheaply, that tile
                    // takes the lower G. It is pulled out of the open list so it can be reinserted
                    // at its new sorted place; otherwise it stays where it is.
                    if (lCurrentStep.GetGScore() + moveCost < lAdjacentStep.GetGScore())
                    {
                        lAdjacentStep.SetGScore(lCurrentStep.GetGScore() + moveCost);
                        mOpenSteps.RemoveAt(j);
                        lNonDiagonalStepMovment.Add(lAdjacentStep);
                        continue;
                    }
                }
            }

            // Collected steps that continue the straight line through the previous and current
            // tile (same x for all three, or same y) go in first, and turns afterwards. Ties land
            // after existing equal F scores, so a straight step beats a turn of equal F, which
            // gives paths with fewer bends. Example: previous (1,1) and current (2,1) mean (3,1)
            // is queued before (2,2).
            if (lCurrentStep.GetPreviousStep() != null)
            {
                Neuron.CPoint curStepPos = lCurrentStep.GetPosition();
                Neuron.CPoint previousStepPos = lCurrentStep.GetPreviousStep().GetPosition();
                List<CShortestPathStep> diagonalStepMovment = new List<CShortestPathStep>();
                for (int i = 0; i < lNonDiagonalStepMovment.Count; ++i)
                {
                    CShortestPathStep nonDigonalPathStep = lNonDiagonalStepMovment[i];
                    Neuron.CPoint nonDigonalPathStepPos = nonDigonalPathStep.GetPosition();

                    if (previousStepPos.x == curStepPos.x && curStepPos.x == nonDigonalPathStepPos.x)
                    {
                        InsertInOpenSteps(nonDigonalPathStep);
                    }
                    else if (previousStepPos.y == curStepPos.y && curStepPos.y == nonDigonalPathStepPos.y)
                    {
                        InsertInOpenSteps(nonDigonalPathStep);
                    }
                    else
                    {
                        diagonalStepMovment.Add(nonDigonalPathStep);
                    }
                }

                for (int i = 0; i < diagonalStepMovment.Count; ++i)
                {
                    CShortestPathStep diagonalPathStep = diagonalStepMovment[i];
                    InsertInOpenSteps(diagonalPathStep);
                }
            }
            else
            {
                // The start step has no previous step, so its neighbours go in the order
                // WalkableAdjacentTilesCoordForTileCoord listed them.
                for (int i = 0; i < lNonDiagonalStepMovment.Count; ++i)
                {
                    CShortestPathStep diagonalPathStep = lNonDiagonalStepMovment[i];
                    InsertInOpenSteps(diagonalPathStep);
                }
            }
        }
        while (mOpenSteps.Count > 0);

        return mShortestPath; // If no path found, return empty position.
    }

    /// <summary>
    /// Walks the previous-step links back from the goal, putting each position at the front and
    /// skipping the parentless start step. For start A, then B, then goal C, the result is [B, C].
    /// </summary>
    public void ConstructPath(CShortestPathStep inLastStep)
    {
        mShortestPath.Clear();
        do
        {
            if (inLastStep.GetPreviousStep() != null)
            {
                mShortestPath.Insert(0, inLastStep.GetPosition());
            }
            inLastStep = inLastStep.GetPreviousStep();
        } while (inLastStep != null);
    }

    /// <summary>
    /// Kept sorted by ascending F through InsertInOpenSteps; index 0 is expanded next.
    /// </summary>
    protected List<CShortestPathStep> mOpenSteps;
    /// <summary>
    /// Steps already expanded; each neighbour is checked against this list by linear search.
    /// </summary>
    protected List<CShortestPathStep> mClosedSteps;
    protected List<Neuron.CPoint> mShortestPath;
    protected bool mDiagonalMovementAllowed;
    /// <summary>
    /// The character being routed; set for each search and read by IsTileBlocked.
    /// </summary>
    protected SCCharacterObject mActor;
    protected bool mShouldBlock;
}

/// <summary>
/// Moves its receiver through a list of points one straight segment at a time. It chains one
/// CMoveAnimation per point at a constant speed and can report each new target through an optional
/// selector.
/// </summary>
public class SCFollowPathAnimation : Neuron.CAnimation
{
    public SCFollowPathAnimation()
    {
        mPartFollowedSelector = null;
        mSpeed = 0;
        mPathToFollow = new List<Neuron.CPoint>();
    }

    /// <summary>
    /// Keeps the caller's list object rather than a copy and removes points from it as they are
    /// reached, so the caller's list shrinks while the animation runs.
    /// </summary>
    public SCFollowPathAnimation Init(float inSpeed, List<Neuron.CPoint> inPathToFollow)
    {
        mPathToFollow = inPathToFollow;
        mSpeed = inSpeed;
        return this;
    }

    public override void SetAnimationReceiver(Neuron.CRenderElement _animationReceiver)
    {
        base.SetAnimationReceiver(_animationReceiver);

        Neuron.CRenderElement lAnimationReceiver = _animationReceiver;

        // The do/while(false) body runs once; break only leaves it early. With an empty path
        // nothing is scheduled.
        do
        {
            if (mPathToFollow.Count > 0)
            {
                Neuron.CPoint lParentNextPos = mPathToFollow[0];

                // Duration is distance divided by speed: 120 units at speed 60 take 2 seconds, so
                // every segment moves at the same speed.
                float lAniTime = Neuron.CGeometry.CDistanceBetweenPoints(lAnimationReceiver.GetFrame().origin, lParentNextPos) / mSpeed;
                Neuron.CMoveAnimation lAni = new Neuron.CMoveAnimation();
                lAni.Init(lAniTime, lParentNextPos);

                lAni.SetHandlerTarget(this);
                // When each segment ends it calls PopAndMoveToNextPathSegment, which starts the
                // next one; this chain drives the whole walk.
                lAni.SetAnimationDidEndSelector(PopAndMoveToNextPathSegment);
                lAnimationReceiver.AddAnimation(lAni);
                break;
            }
        } while (false);
    }

    protected void PopAndMoveToNextPathSegment(object inObj)
    {
        if (mPathToFollow.Count > 0)
        {
            // Drops the point just reached, so the head of the list is always the current target.
            mPathToFollow.RemoveAt(0);
            if (mPathToFollow.Count > 0)
            {
                Neuron.CRenderElement lAnimationReceiver = GetAnimationReceiver();
                Neuron.CPoint lParentNextPos = mPathToFollow[0];
                // The selector learns the receiver's tag and the new target before the move to
                // that target starts.
                if (mPartFollowedSelector != null)
                {
                    NextPathSegmentEndedInfo msg = new NextPathSegmentEndedInfo();
                    msg.mRenderElementTag = (uint)lAnimationReceiver.GetTag();
                    msg.mNextPoint = lParentNextPos;
                    mPartFollowedSelector(msg);
                }

                float lAniTime = Neuron.CGeometry.CDistanceBetweenPoints(lAnimationReceiver.GetFrame().origin, lParentNextPos) / mSpeed;
                Neuron.CMoveAnimation lAni = new Neuron.CMoveAnimation();
                lAni.Init(lAniTime, lParentNextPos);

                lAni.SetHandlerTarget(this);
                lAni.SetAnimationDidEndSelector(PopAndMoveToNextPathSegment);
                lAnimationReceiver.AddAnimation(lAni);
            }
            else
            {
                // The end selector fires only after the last point has been removed, which matches
                // IsAnimationOver.
                CallAnimationDidEndSelector();
            }
        }
    }

    public override bool IsAnimationOver()
    {
        return (mPathToFollow.Count == 0);
    }

    public void SetPartFollowedSelector(Neuron.CSelectorWithParam inPartFollowedSelector)
    {
        mPartFollowedSelector = inPartFollowedSelector;
    }

    public Neuron.CSelectorWithParam GetPartFollowedSelector()
    {
        return mPartFollowedSelector;
    }

    protected Neuron.CSelectorWithParam mPartFollowedSelector;
    protected float mSpeed;
    protected List<Neuron.CPoint> mPathToFollow;
}
}
