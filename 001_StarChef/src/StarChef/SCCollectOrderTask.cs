/*
 * Runs a waiter's order-taking step at one table. Activate hides the table's menus, shows one
 * plate per customer in the table's area, resets the waiter's facing and plays "taking_order". It
 * then dispatches a delayed order-received message carrying the table and waiter ids. Execute only
 * activates the task once and returns its status. The task finishes when a message with the
 * order-received id reaches HandleMessage.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
    public class SCCollectOrderTask : SCTask
    {
        /// <summary>
        /// Game object id of the waiter; Activate casts its object to SCCharacterObject.
        /// </summary>
        protected uint mOwnerID;
        /// <summary>
        /// Game object id of the table whose menus, plates and customers are used.
        /// </summary>
        protected uint mTableID;

        public SCCollectOrderTask(uint inOwnerID, uint inTableID) { mOwnerID = inOwnerID; mTableID = inTableID; }
        public uint GetTableID() { return mTableID; }
        public override void Activate()
        {
            SetStatus(SCTaskStatus.eTaskActive);

            SCGameObject tableGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mTableID);

            // Hide the menus and display the plates to let that customer know that we are here.
            tableGameObject.ShowMenusOnTable(false);

            List<uint> customers = tableGameObject.GetCustomersInArea();
            // Plates are shown by seat position 0..Count-1, not by customer id; with three
            // customers, plates 0, 1 and 2 are shown.
            for (int i = 0; i < customers.Count; i++)
            {
                tableGameObject.ShowPlateAtIndex((uint)i, true); // Show the plate at the particular customer position.
            }

            SCCharacterObject waiter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mOwnerID);

            Neuron.CRenderElement waiterRenderElement = waiter.GetRenderElementRef();
            Neuron.CPoint scaleValue = waiterRenderElement.GetScaleValue();

            // Restting flipx.
            SCSpineCharacterObject spineObject = waiterRenderElement.gameObject.GetComponentInChildren<SCSpineCharacterObject>();
            if (spineObject != null)
            {
                spineObject.FlipXReset();
            }
            // Horizontal scale is forced to +1 while the vertical scale is kept, so a waiter left
            // with a negative x scale by an earlier move faces the default way again.
            waiterRenderElement.SetScaleValue(Neuron.CGeometry.CPointMake(1.0f, (scaleValue.y)));

            waiter.SetCurrentExpression("taking_order");

            // The default wait before order-received arrives is 1.67 seconds; tutorial steps 40
            // and 171 shorten it to 0.1 seconds.
            float orderDelay = 1.67f;
            uint tutNum = SCTutorialManager.Instance().GetCurrentTutorialNumber();
            if (tutNum == 40 || tutNum == 171)
            {
                orderDelay = 0.1f;
            }

            // Nothing else completes this task, so it stays active until this delayed message
            // comes back through HandleMessage.
            SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageOrderReceived, mTableID, mOwnerID, orderDelay);
        }

        public override SCTaskStatus Execute(float inDelta)
        {
            ActivateIfInactive();

            return GetStatus();
        }

        public override void Terminate() { base.Terminate(); }

        /// <summary>
        /// Pause and resume return true; order-received completes the task but still returns false.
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
            else if (inMsg.GetId() == SCMessagesID.eSCMessageOrderReceived)
            {
                SetStatus(SCTaskStatus.eTaskCompleted);
            }

            return false;
        }

        public override void PauseTask()
        {

        }

        public override void ResumeTask()
        {

        }

        public override void AbortTask()
        {

        }
    }
}
