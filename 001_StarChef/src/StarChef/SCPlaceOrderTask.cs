/*
 * Seats a customer at a table's chair and places the order, all within Activate. It sets the
 * customer's flip from the chair's sub-item entry on the table, plays "menu_reading" and stores
 * the table and chair ids on the customer. The table is queued for a waiter when the chair is the
 * first or third one, or when the customer is alone in the table's area. The customer's item
 * element is then moved into the chair's animation-place elements and the customer's own element
 * is hidden. Finally a place-order message is sent and that chair's menu is hidden. Execute
 * completes the task on its first call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
    public class SCPlaceOrderTask : SCTask
    {
        /// <summary>
        /// Game object id of the customer being seated.
        /// </summary>
        protected uint mOwnerID;
        protected uint mTableID;
        /// <summary>
        /// Game object id of the chair the customer sits on.
        /// </summary>
        protected uint mChaitID;
        protected float mOrderPlacingDelay;

        public SCPlaceOrderTask(uint inOwnerID, uint inTableID, uint inChairID)
        {
            mOwnerID = inOwnerID;
            mTableID = inTableID;
            mChaitID = inChairID;
            mOrderPlacingDelay = 0f;
        }

        public override void Activate()
        {
            SetStatus(SCTaskStatus.eTaskActive);

            SCGameObject tableGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mTableID);
            SCUtilityItem tableEntity = (SCUtilityItem)tableGameObject.GetGameEntityRef();

            SCGameObject chairGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(mChaitID);
            // The chair's position among the table's sub-items; it indexes both the table's
            // sub-item list and the menu to hide.
            uint chairSubIndex = (uint)chairGameObject.GetIndexOfSubItem();
            SCSubItemInfo chairSubItem = tableEntity.GetSubItems()[(int)chairSubIndex];

            SCCharacterObject customer = (SCCharacterObject)SCGameObjectManager.Instance.GetGameObjectFromId(mOwnerID);
            // The chair sub-item's rotation decides whether the customer is drawn flipped.
            customer.SetFlipped(chairSubItem.mIsRotated);
            customer.SetCurrentExpression("menu_reading");
            customer.SetTableID(mTableID); // so that the veggie can find the right place to go
            customer.SetChairID(mChaitID); // so that the veggie can find the right place to go

            // Restting flipx.
            SCSpineCharacterObject spineObject = customer.GetRenderElementRef().GetComponentInChildren<SCSpineCharacterObject>();
            if (spineObject != null)
            {
                spineObject.FlipXReset();
            }

            // Chairs 0 and 2 always queue the table. Chair 1 queues it only when this customer is
            // the only one in the area.
            if (chairSubIndex == 0 || chairSubIndex == 2 || tableGameObject.GetCustomersInArea().Count == 1)
            {
                SCWaiterManager.Instance.AddToTablesToAttend(mTableID);
            }

            Neuron.CRenderElement customerRenderElement = customer.GetRenderElementRef();

            SCUtilityItem chairEntity = (SCUtilityItem)chairGameObject.GetGameEntityRef();
            Neuron.CRenderElement chairRenderElement = chairGameObject.GetRenderElementRef();
            Neuron.CRenderElement chairObjectItemRE = chairRenderElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);

            List<SCAnimationPlaceInfo> chairAnimationPlaceInfos = chairEntity.GetAnimationPlaceInfos();
            // For each tag of each animation place on the chair, a matching child of the chair's
            // item element is emptied, made visible with the clear color and stripped of graphics.
            // It then receives the customer's item element; tags with no matching child are
            // skipped.
            for (int j = 0; j < chairAnimationPlaceInfos.Count; j++)
            {
                SCAnimationPlaceInfo animationPlaceInfo = chairAnimationPlaceInfos[j];
                List<int> animationPlaceTags = animationPlaceInfo.mTags;
                for (int i = 0; i < animationPlaceTags.Count; i++)
                {
                    Neuron.CRenderElement animationPlaceElement = chairObjectItemRE.ChildWithTag(animationPlaceTags[i]);
                    if (animationPlaceElement != null)
                    {
                        animationPlaceElement.RemoveAllChilds(false);
                        animationPlaceElement.SetIsVisible(true);
                        animationPlaceElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
                        animationPlaceElement.ClearGraphics();
                        Neuron.CRenderElement customerItem = customerRenderElement.ChildWithTag(SCDefaults.SC_OBJECT_ITEM_ELE_TAG);
                        animationPlaceElement.AddChild(customerItem, false);
                        // The original scale is saved first, so the temporary 0.99 scale leaves no
                        // lasting change.
                        Neuron.CPoint scaleValue = customerItem.GetScaleValue();
                        // Halting the act here forcing the grahics rebuid.
                        customerItem.SetScaleValue(Neuron.CGeometry.CPointMake(0.99f, 0.99f));
                        customerItem.SetScaleValue(scaleValue);
                        Neuron.CRenderElement.UpdateElement(animationPlaceElement);
                    }
                }
            }

            // The customer is now seen only through the item element hosted by the chair.
            customerRenderElement.SetIsVisible(false);

            // The customer's id is used in both id positions of this message.
            SCMessageDispatcher.Instance().DispatchMessage(SCMessagesID.eSCMessagePlaceOrder, mOwnerID, mOwnerID);

            tableGameObject.ShowMenuAtIndex(chairSubIndex, false);
        }

        public override SCTaskStatus Execute(float inDelta)
        {
            ActivateIfInactive();

            // No reply is awaited: the task is completed on the first Execute, right after
            // activation.
            if (GetStatus() != SCTaskStatus.eTaskCompleted)
            {
                SetStatus(SCTaskStatus.eTaskCompleted);
            }

            return GetStatus();
        }

        public override void Terminate() { base.Terminate(); }

        /// <summary>
        /// Only pause and resume are handled, both returning true.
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
        /// Pauses the customer's render-element animations; ResumeTask restarts them.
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
