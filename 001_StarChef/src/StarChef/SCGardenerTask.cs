/*
 * Runs one gardener action on a backyard object, chosen by mGardenerTask: seed, harvest, stand or
 * watering. Activate performs any immediate effect, seeding the crop or clearing the object's item
 * visuals, then dispatches the matching gardener message with the object and gardener ids. The
 * task then waits in HandleMessage for the reply. Seeded completes it, wait completes it only for
 * a stand task, harvested records the harvest before completing, and watered returns the object to
 * idle before completing. Execute only activates the task once and returns its status.
 */
using UnityEngine;

namespace StarChef
{
    public class SCGardenerTask : SCTask
    {
        /// <summary>
        /// Id of the backyard object being worked on, not of the gardener; pause, resume and the
        /// harvest bookkeeping use this object.
        /// </summary>
        protected uint mOwnerID;
        /// <summary>
        /// Id of the gardener, passed along in each dispatched message.
        /// </summary>
        protected uint mGardenerID;
        protected SCGardenerTasks mGardenerTask;
        /// <summary>
        /// Tag of the object's child element that holds the crop visuals cleared on harvest.
        /// </summary>
        readonly int SC_OBJECT_ITEM_SUB_TAG = 11203;

        /// <summary>
        /// The default constructor gives ids of 0 and a stand task.
        /// </summary>
        public SCGardenerTask() { mOwnerID = 0; mGardenerID = 0; mGardenerTask = SCGardenerTasks.eScGardenerTaskStand; }
        public SCGardenerTask(uint inOwnerID, uint inGardenerID, SCGardenerTasks inTask) { mOwnerID = (uint)inOwnerID; mGardenerID = (uint)inGardenerID; mGardenerTask = inTask; }
        public SCGardenerTasks GetGardenerTask() { return mGardenerTask; }

        public override void Activate()
        {
            SetStatus(SCTaskStatus.eTaskActive);

            // If mGardenerTask matches none of the four branches, no message is sent and the task
            // stays active.
            if (mGardenerTask == SCGardenerTasks.eScGardenerTaskSeed)
            {
                // Seeding changes the backyard data right away, while harvest data changes only
                // when the harvested reply arrives.
                SCBackYardManager.Instance.SeedTheCropToObject((int)mOwnerID);

                SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageGardenerDoSeed, mOwnerID, mGardenerID);
            }
            else if (mGardenerTask == SCGardenerTasks.eScGardenerTaskHarvest)
            {
                SCGameObject objectInstance = SCGameObjectManager.Instance.GetGameObjectFromId(mOwnerID);
                Neuron.CRenderElement objectBaseRE = objectInstance.GetRenderElementRef();
                Neuron.CRenderElement objectItemRE = objectBaseRE.ChildWithTag(SC_OBJECT_ITEM_SUB_TAG);
                // On harvest, the crop visuals are emptied and hidden up front;
                // HarvestTheCropFromObject runs later, in HandleMessage.
                objectItemRE.RemoveAllChilds(false);
                objectItemRE.SetIsVisible(false);

                SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageGardenerDoHarvest, mOwnerID, mGardenerID);
            }
            else if (mGardenerTask == SCGardenerTasks.eScGardenerTaskStand)
            {
                SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageGardenerWait, mOwnerID, mGardenerID);
            }
            else if (mGardenerTask == SCGardenerTasks.eScGardenerTaskWatering)
            {
                SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageGardenerDoWatering, mOwnerID, mGardenerID);
            }
        }

        public override SCTaskStatus Execute(float inDelta)
        {
            ActivateIfInactive();

            return GetStatus();
        }

        public override void Terminate() { base.Terminate(); }

        public override bool HandleMessage(SCMessage inMsg)
        {
            // Only pause and resume report the message as handled; the completing messages leave
            // retval false.
            bool retval = false;
            if (inMsg.GetId() == SCMessagesID.eSCMessagePause)
            {
                PauseTask();
                retval = true;
            }
            else if (inMsg.GetId() == SCMessagesID.eSCMessageResume)
            {
                ResumeTask();
                retval = true;
            }
            else if(inMsg.GetId() == SCMessagesID.eSCMessageGardenerSeeded)
            {
                SetStatus(SCTaskStatus.eTaskCompleted);
            }
            else if (inMsg.GetId() == SCMessagesID.eSCMessageGardenerWait)
            {
                // A wait message received by a seed, harvest or watering task is ignored.
                if (mGardenerTask == SCGardenerTasks.eScGardenerTaskStand)
                {
                    SetStatus(SCTaskStatus.eTaskCompleted);
                }
            }
            else if (inMsg.GetId() == SCMessagesID.eSCMessageGardenerHarvested)
            {
                // Records the harvest in the backyard manager before completion, after the visuals
                // were already cleared in Activate.
                SCBackYardManager.Instance.HarvestTheCropFromObject((int)mOwnerID);
                SetStatus(SCTaskStatus.eTaskCompleted);
            }
            else if (inMsg.GetId() == SCMessagesID.eSCMessageGardenerWatered)
            {
                SCGameObject objectInstance = SCGameObjectManager.Instance.GetGameObjectFromId(mOwnerID);

                // Watering ends by setting the object's design state back to idle.
                objectInstance.SetObjectDesignState(SCGameObjectDesignStates.eSCGameObjectStateIdle);

                SetStatus(SCTaskStatus.eTaskCompleted);
            }

            return retval;
        }

        /// <summary>
        /// Pauses the animations of the worked object, looked up by mOwnerID, rather than those of
        /// the gardener.
        /// </summary>
        public override void PauseTask()
        {
            Neuron.CRenderElement entityDisplay = SCGameObjectManager.Instance.GetGameObjectFromId(mOwnerID).GetRenderElementRef();
            entityDisplay.PauseAnimations();
        }

        public override void ResumeTask()
        {
            Neuron.CRenderElement entityDisplay = SCGameObjectManager.Instance.GetGameObjectFromId(mOwnerID).GetRenderElementRef();
            entityDisplay.ResumeAnimations();
        }

        public override void AbortTask()
        {

        }
    }
}
