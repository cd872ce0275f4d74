/*
 * Serves a table. Activate shows the food and tray, sends each customer in the table's area an
 * order-served message with zero delay, switches the waiter to "standing1", and schedules one more
 * order-served message, with the table id, two seconds later. Any order-served message that
 * reaches HandleMessage completes the task. Execute only activates the task and returns its
 * status.
 */
using System.Collections.Generic;

namespace StarChef
{
    public class SCServeTableTask : SCTask
    {
        /// <summary>
        /// Game object id of the waiter serving the table.
        /// </summary>
        protected uint mOwnerID;
        /// <summary>
        /// Game object id of the table being served.
        /// </summary>
        protected uint mTableID;

        public SCServeTableTask(uint inOwnerID, uint inTableID) { mOwnerID = inOwnerID; mTableID = inTableID; }

        public override void Activate()
        {
            SetStatus(SCTaskStatus.eTaskActive);

            SCGameObjectManager.Instance.GetGameObjectFromId(mTableID).ShowFoodOnTable(true);
            SCGameObjectManager.Instance.GetGameObjectFromId(mTableID).ShowTrayOnTable(true);

            List<uint> customers = SCGameObjectManager.Instance.GetGameObjectFromId(mTableID).GetCustomersInArea();
            for (int i = 0; i < customers.Count; i++)
            {
                // One message per customer in the area; new double() gives a delay of 0.
                SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageOrderServed, mOwnerID, customers[i], new double());
            }

            SCCharacterObject waiter = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mOwnerID);
            waiter.SetCurrentExpression("standing1");

            // The two-second delayed message gives the waiter a short pause at the table before
            // the task can complete on it.
            SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessageOrderServed, mTableID, mOwnerID, 2.0f);
        }

        public override SCTaskStatus Execute(float inDelta)
        {
            ActivateIfInactive();
            return GetStatus();
        }

        public override void Terminate() { base.Terminate(); }

        /// <summary>
        /// Pause and resume return true; order-served completes the task but returns false.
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
            else if (inMsg.GetId() == SCMessagesID.eSCMessageOrderServed)
            {
                SetStatus(SCTaskStatus.eTaskCompleted);
            }

            return false;
        }

        /// <summary>
        /// Pauses the waiter's render-element animations; ResumeTask restarts them.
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
