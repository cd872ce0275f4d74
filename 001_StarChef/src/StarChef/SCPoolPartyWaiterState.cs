/*
 * Drives a pool-party waiter that alternates between waiting in place and walking to a random spot
 * taken from a configured traffic region. Execute lets the base class run the queued move task and
 * then counts up the idle timer. When the timer runs out, Execute dispatches a walk message to the
 * waiter's own id, and OnMessage answers it by picking a tile and queueing a move task. When the
 * move ends, ReachedPosition plays standing animations and sets the state back to idle, which
 * rolls a new wait time. All methods look the waiter up by mWaiterId, so the id given to
 * SetWaiterId decides which character they act on.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;

namespace StarChef
{
    public class SCPoolPartyWaiterState : SCState
    {
        /// <summary>
        /// Game object id of the waiter, cast to uint both for lookups and as the receiver of the
        /// walk message.
        /// </summary>
        protected int mWaiterId = 0;
        /// <summary>
        /// SetWaiterState stores 0 for idle and 1 for moving; only 0 has behaviour in Execute.
        /// </summary>
        protected int mState = 0;

        /// <summary>
        /// Wait time for the current idle phase, in the same units as the delta passed to Execute.
        /// It starts at 0, so the first Execute ends the idle phase at once.
        /// </summary>
        protected double mStateDuration = 0;
        /// <summary>
        /// Time gathered since the idle phase began; it stops growing once it reaches
        /// mStateDuration.
        /// </summary>
        protected double mStateAccum = 0;

        public SCPoolPartyWaiterState()
        {
            mWaiterId = 0;
            mState = 0;
            mStateDuration = 0;
            mStateAccum = 0;
        }

        public void SetWaiterId(int inId)
        {
            mWaiterId = inId;
        }

        public int GetWaiterId()
        {
            return mWaiterId;
        }

        /// <summary>
        /// The base call first retires finished tasks and then steps the front one, so a move task
        /// keeps progressing while the waiter is in the moving state.
        /// </summary>
        public override void Execute(float inDelta)
        {
            base.Execute(inDelta);

            // Adding only while below the limit stops the value from growing without end, but it
            // can still pass the limit by one delta: with a duration of 5, an accum of 4.9 and a
            // delta of 0.2 it ends at 5.1.
            if (mStateAccum < mStateDuration)
            {
                mStateAccum += inDelta;
            }

            switch (mState)
            {
                case 0: //Idle
                    {
                        // This stays true every frame until the state leaves idle, so the walk
                        // message is sent on each Execute until MoveToRandomPosition sets state 1.
                        if (mStateAccum >= mStateDuration)
                        {
                            SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessagePoolPartyWaiterWalk, 0, (uint)mWaiterId, 0.0f, null);
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        public override void Exit()
        {
            base.Exit();
        }

        /// <summary>
        /// Handles only the two waiter messages. The base OnMessage is not called, so the front
        /// task and the move-to-tile handling of SCState do not see messages sent here.
        /// </summary>
        public override bool OnMessage(SCMessage inMsg)
        {
            bool lHasFoundMsg = false;

            switch (inMsg.GetId())
            {
                case SCMessagesID.eSCMessagePoolPartyWaiterWalk:
                    {
                        // Ignoring walk requests while moving keeps a second move task from being
                        // queued behind the current one.
                        if (mState != 1)
                        {
                            MoveToRandomPosition();
                        }

                        lHasFoundMsg = true;
                    }
                    break;

                case SCMessagesID.eSCMessagePoolPartyWaiterIdle:
                    {
                        // The message is consumed with no action, so it counts as handled.
                        lHasFoundMsg = true;
                    }
                    break;

                default:
                    break;
            }

            return lHasFoundMsg;
        }

        /// <summary>
        /// Setting idle restarts the timer with a random wait; any other value only stores the
        /// state. If the id finds no object, the old timer values stay.
        /// </summary>
        public void SetWaiterState(int inState)
        {
            mState = inState;

            if (inState == 0)//Idle
            {
                SCCharacterObject lWaiter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mWaiterId);

                if (lWaiter != null)
                {
                    mStateAccum = 0f;

                    // Random.Range with ints excludes its upper bound. A waiter at tile row 188 or
                    // above therefore waits 2 to 5, and one below row 188 waits 8 to 27.
                    if (lWaiter.GetTilePosition().y >= 188 )
                    {
                        mStateDuration = 2  + UnityEngine.Random.Range(0, 4);
                    }
                    else
                    {
                        mStateDuration = 8 + UnityEngine.Random.Range(0, 20);
                    }
                }
            }
        }

        /// <summary>
        /// Keys are matched by substring, so "standing" also matches a key such as "standing1".
        /// </summary>
        public bool HasExpressionOfType(string inType)
        {
            bool lHasExpression = false;

            SCCharacterObject lWaiter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mWaiterId);
            SCCharacterEntity lWaiterEnt = (SCCharacterEntity)lWaiter.GetGameEntityRef();

            if (lWaiterEnt != null)
            {
                Dictionary<string, string> lAnimInfo = lWaiterEnt.GetAnimationInfo();

                foreach (string eKey in lAnimInfo.Keys)
                {
                    if (eKey.Contains(inType) == true)
                    {
                        lHasExpression = true;
                        break;
                    }
                }
            }

            return lHasExpression;
        }

        /// <summary>
        /// Picks one matching animation key at random and makes it the current expression. With no
        /// match, the expression is left as it is.
        /// </summary>
        public void SetExpressionOfType(string inType)
        {
           List<string> lCandidates = new List<string>();

           SCCharacterObject lWaiter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mWaiterId);
           SCCharacterEntity lWaiterEnt = (SCCharacterEntity)lWaiter.GetGameEntityRef();

           if (lWaiterEnt != null)
            {
                Dictionary<string, string> lAnimInfo = lWaiterEnt.GetAnimationInfo();

                foreach (string eKey in lAnimInfo.Keys)
                {
                    if (eKey.Contains(inType) == true)
                    {
                        lCandidates.Add(eKey); 
                    }
                }
            }

            if (lCandidates.Count > 0)
            {
                lWaiter.SetCurrentExpression(lCandidates[UnityEngine.Random.Range(0, lCandidates.Count)]);
            }
        }

        /// <summary>
        /// Uses the same random choice as SetExpressionOfType, but hands the key to
        /// PlayNextExpression instead of setting it directly.
        /// </summary>
        public void PlayNextExpressionOfType(string inType)
        {
            List<string> lCandidates = new List<string>();

            SCCharacterObject lWaiter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mWaiterId);
            SCCharacterEntity lWaiterEnt = (SCCharacterEntity)lWaiter.GetGameEntityRef();

            if (lWaiterEnt != null)
            {
                Dictionary<string, string> lAnimInfo = lWaiterEnt.GetAnimationInfo();

                foreach (string eKey in lAnimInfo.Keys)
                {
                    if (eKey.Contains(inType) == true)
                    {
                        lCandidates.Add(eKey);
                    }
                }
            }

            if (lCandidates.Count > 0)
            {
                lWaiter.PlayNextExpression(lCandidates[UnityEngine.Random.Range(0, lCandidates.Count)], false);
            }
        }

        /// <summary>
        /// Falls back to the default customer walk speed when the entity reports 0. The task is
        /// queued on this state's queue behind any existing task and returned to the caller, and
        /// the selector, if given, becomes its end callback.
        /// </summary>
        public SCMoveTask MoveToTilePosition(CPoint inTilePos, CSelectorWithParam inDidEndSel)
        {
            SCCharacterObject lCharacterObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mWaiterId);

            SCCharacterEntity lCharacterEntity = (SCCharacterEntity)lCharacterObject.GetGameEntityRef();
            float lMoveSpeed = lCharacterEntity.GetMoveSpeed();

            if (lMoveSpeed == 0) { lMoveSpeed = SCDefaults.SC_CUSTOMER_WALK_SPEED; }

            SCMoveTask lMoveTask = new SCMoveTask(lCharacterObject, inTilePos, lMoveSpeed, true);

            if (inDidEndSel != null)
            {
                lMoveTask.SetTaskDidEndSelector(inDidEndSel);
            }

            this.QueueTask(lMoveTask);

            return lMoveTask;
        }

        /// <summary>
        /// Gathers every point of every path in the waiter region except the tile the waiter stands
        /// on. A point listed in several paths is added once per listing, which raises its chance
        /// of being chosen.
        /// </summary>
        public void MoveToRandomPosition()
        {
            SCCharacterObject lWaiter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId((uint)mWaiterId);

            List<CPoint> lCandidates = new List<CPoint>();

            SCTrafficRegion lRegionDetails = SCTrafficDetailsConfigManager.Instance.GetTrafficRegionDetails((uint)ECTrafficRegionNumber.eSCRegionNumberPoolPartyWaiterPos);
            if (lRegionDetails != null)
            {
                for (int lCol = 0; lCol < lRegionDetails.mRegionPaths.Count; lCol++)
                {
                    for (int lRow = 0; lRow < lRegionDetails.mRegionPaths[lCol].Count; lRow++)
                    {
                        if (CGeometry.CPointEqualToPoint(lRegionDetails.mRegionPaths[lCol][lRow], lWaiter.GetTilePosition()) == false)
                        {
                            lCandidates.Add(lRegionDetails.mRegionPaths[lCol][lRow]);
                        }
                    }
                }
            }

            // If there is no region or no other tile, nothing is queued and the state stays idle,
            // so Execute keeps sending walk messages.
            if (lCandidates.Count > 0)
            {
                MoveToTilePosition(lCandidates[UnityEngine.Random.Range(0, lCandidates.Count)], new CSelectorWithParam(ReachedPosition));
                // The state is set after queueing, so OnMessage ignores further walk messages
                // until ReachedPosition returns the waiter to idle.
                SetWaiterState(1); //Moving.
            }
        }

        /// <summary>
        /// End callback of the move task queued by MoveToRandomPosition; its argument is not used.
        /// </summary>
        public void ReachedPosition(object inObj)
        {
            //Play some movements.
            SetExpressionOfType("standing");
            // Alternates numbered and generic standing animations. PlayNextExpressionOfType skips
            // any type that has no matching key.
            PlayNextExpressionOfType("standing1");
            PlayNextExpressionOfType("standing");
            PlayNextExpressionOfType("standing2");
            PlayNextExpressionOfType("standing");
            PlayNextExpressionOfType("standing3");
            PlayNextExpressionOfType("standing");
            PlayNextExpressionOfType("standing4");

            // Returning to idle rolls a new wait, after which Execute starts the next walk.
            SetWaiterState(0); //Idle
        }
    }
}
