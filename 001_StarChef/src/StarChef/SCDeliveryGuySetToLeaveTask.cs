/*
 * Keeps a delivery character in place until its idle expression has wound down, then lets it
 * leave. If the order-now tutorial is not complete, the task finishes at once. Otherwise it also
 * finishes at once when the character is already waving ("wave" or "wav1"); if not, it registers
 * ExpressionEnded as the expression-end callback. Each time an expression ends, a bubble, music or
 * sleep loop is followed by its end expression and the callback is registered again. Any other
 * expression completes the task and clears the callback. Execute only activates the task and
 * returns its status.
 */
using System;
using UnityEngine;

namespace StarChef
{
    public class SCDeliveryGuySetToLeaveTask : SCTask
    {
        /// <summary>
        /// Game object id of the delivery character; the parameterless constructor leaves it 0.
        /// </summary>
        protected uint mOwnerID;

        public SCDeliveryGuySetToLeaveTask() { mOwnerID = 0; }
        public SCDeliveryGuySetToLeaveTask(uint inOwnerID) { mOwnerID = (uint)inOwnerID; }

        public override void Activate()
        {
            SetStatus(SCTaskStatus.eTaskActive);

            if (SCTutorialManager.Instance().GetTutorialHandler().IsOrderNowTutorialComplete())
            {
                SCCharacterObject entityObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mOwnerID);
                String expName = entityObject.GetCurrentExpression();
                if ((expName == "wave") || (expName == "wav1"))
                {
                    SetStatus(SCTaskStatus.eTaskCompleted);
                }
                else
                {
                    // Completion is deferred: the task stays active until ExpressionEnded sees an
                    // expression that is not one of the loops.
                    entityObject.SetExpressionDidEndSelector(new Neuron.CSelectorWithParam(ExpressionEnded));
                }
            }
            else
            {
                SetStatus(SCTaskStatus.eTaskCompleted);
            }
        }

        public override SCTaskStatus Execute(float inDelta)
        {
            ActivateIfInactive();

            return GetStatus();
        }

        public override void Terminate() { base.Terminate(); }

        public void ExpressionEnded(System.Object inObject)
        {
            SCCharacterObject entityObject = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mOwnerID);
            String expName = entityObject.GetCurrentExpression();
            // Each loop chains to its end expression and re-registers this callback. For example,
            // after "sleep_loop" ends, "sleep_out" plays; when that ends, the next call falls to
            // the last branch and completes the task.
            if (expName == "bubble_loop1" || expName == "bubble_loop2")
            {
                entityObject.PlayNextExpression("bubble_end", true);
                entityObject.PlayNextExpression("bubble_end", false);
                entityObject.SetExpressionDidEndSelector(new Neuron.CSelectorWithParam(ExpressionEnded));
            }
            else if (expName == "music_loop")
            {
                entityObject.PlayNextExpression("music_end", true);
                entityObject.PlayNextExpression("music_end", false);
                entityObject.SetExpressionDidEndSelector(new Neuron.CSelectorWithParam(ExpressionEnded));
            }
            else if (expName == "sleep_loop")
            {
                entityObject.PlayNextExpression("sleep_out", true);
                entityObject.PlayNextExpression("sleep_out", false);

                entityObject.SetExpressionDidEndSelector(new Neuron.CSelectorWithParam(ExpressionEnded));
            }
            else
            {
                SetStatus(SCTaskStatus.eTaskCompleted);
                // Clearing the callback stops later expression ends on this character from calling
                // back into a completed task.
                entityObject.SetExpressionDidEndSelector(null);

            }
        }

        /// <summary>
        /// Pause and resume freeze and restart the character's render-element animations, so a
        /// pending expression end is held back too.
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
