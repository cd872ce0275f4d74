/*
 * Base class for a character's behaviour state, which keeps a queue of tasks and runs only the
 * front one. Execute first drops tasks that have completed, failed or been cancelled, then steps
 * whichever task is now first. Messages go to that front task first; if it does not handle a
 * move-to-tile request, the request becomes a queued move task. Each task is released as it leaves
 * the queue.
 */
using System.Collections.Generic;
using Neuron;

namespace StarChef
{
    public class SCState : CRoot
    {
	
        protected List <SCTask>	    mTaskQ;

        /// <summary>
        /// Walk speed used when the receiving entity reports a move speed of 0.
        /// </summary>
        private const int SC_CUSTOMER_WALK_SPEED = 100;

        public SCState()
        {
            mTaskQ = new List <SCTask>();
        }

        /// <summary>
        /// Tasks are released before the base dispose runs.
        /// </summary>
        public override void Dispose()
        {
            RemoveTasks();

            base.Dispose();
        }
    
        public void QueueTask(SCTask inTask)
        {
            mTaskQ.Add(inTask);
        }

        public uint GetTaskCount()
        {
            return (uint)mTaskQ.Count;
        }
    
        public List <SCTask> GetTasks()
        {
            return mTaskQ;
        }

        public virtual void Enter() {}

        public virtual void Execute(float inDelta) {
            // The loop runs until the front task is still active, so several tasks that ended on
            // the same frame are all removed before the next one is stepped.
            while (mTaskQ.Count > 0 && (mTaskQ[0].HasCompleted() || mTaskQ[0].HasFailed() || mTaskQ[0].WasCancelled()))
            {
                mTaskQ[0].Terminate();
                mTaskQ[0].Release();
                mTaskQ.RemoveAt(0);	
            }

            if (mTaskQ.Count > 0)
            {
                mTaskQ[0].Execute(inDelta);
            }
        }

        /// <summary>
        /// Only a completed front task is terminated; every task is then released and the queue
        /// emptied.
        /// </summary>
        public void RemoveTasks()
        {
            if (mTaskQ.Count > 0 && mTaskQ[0].HasCompleted())
            {
                mTaskQ[0].Terminate();
            }

            for (int i = 0; i < mTaskQ.Count; i++)
            {
                mTaskQ[i].Release();
            }

            mTaskQ.Clear();
        }

        public void RemoveCurrentTask()
        {
            if (mTaskQ.Count > 0)
            {
                // A completed task is only terminated here and left in the queue; the next Execute
                // removes and releases it.
                if (mTaskQ[0].HasCompleted())
                {
                    mTaskQ[0].Terminate();
                }
                else
                {
                    mTaskQ[0].Release();
                    mTaskQ.RemoveAt(0);
                }
            }
        }

        public virtual void Exit() {}

        public virtual bool OnMessage(SCMessage inMsg)
        {
            bool lHasFoundMsg = false;

            //distribute message to running tasks
            if (mTaskQ.Count > 0) {
                lHasFoundMsg = mTaskQ[0].HandleMessage(inMsg);
            }

            //If no active tasks handle that message and hop out of state
            if (!lHasFoundMsg)
            {
                // Reached only when no task took the message. The move task is appended, so it
                // starts after any tasks already queued, and the info dictionary must hold a
                // CPoint under "TileToMove".
                if (inMsg.GetId() == SCMessagesID.eSCMessageMoveToTile) 
                {
                    SCGameObject lGameObj = SCGameObjectManager.Instance.GetGameObjectFromId(inMsg.GetReceiverId());
                    SCGameEntity lEnt = lGameObj.GetGameEntityRef();

                    int lWalkSpeed = lEnt.GetMoveSpeed();

                    if (lWalkSpeed == 0) { lWalkSpeed = SC_CUSTOMER_WALK_SPEED; }

                    Dictionary<string, object> lMsgInfo = inMsg.GetInfo();

                    CPoint lTilePos = (CPoint)lMsgInfo["TileToMove"];
                    SCMoveTask lMoveTask = new SCMoveTask((SCCharacterObject)lGameObj, lTilePos, lWalkSpeed, true);
                    QueueTask(lMoveTask);	

                    lHasFoundMsg = true;
                }
            }

            return lHasFoundMsg;
        }
		
        /// <summary>
        /// Only the front task is paused, since it is the only one that runs; RestoreState resumes
        /// that same task.
        /// </summary>
        public virtual void SaveState() 
        {
            if (mTaskQ.Count > 0)
            {
                mTaskQ[0].PauseTask();
            }
        }

        public virtual void RestoreState() 
        {
            if (mTaskQ.Count > 0)
            {
                mTaskQ[0].ResumeTask();
            }
        }
    }
}
