/*
 * Gives floor tiles their own draw order while a pattern is being edited. Each step that places,
 * cancels, stores or confirms a pattern, in both normal and redesign mode, first checks whether
 * the shared mPatternState is the temporary-asset state. If it is, the step restores the tile's
 * grid depth before handing off to the base class. The other pattern methods only pass through to
 * the base. ResetFloorZOrder and BringFloorToTop each write a depth taken from tile x plus y, then
 * re-sort the parent render element so the new depth takes effect.
 */
using System;
using UnityEngine;
using Neuron;

namespace StarChef
{
    /// <summary>
    /// A replaceable object whose only added behaviour is floor depth handling; construction is
    /// passed straight to the base.
    /// </summary>
    public class SCFloorObject : SCReplaceableObject 
    {
        public SCFloorObject(SCGameEntityTypes inEntityType, uint inEntityID, CRenderElement inRenderPartRef) 
            : base(inEntityType, inEntityID, inRenderPartRef)
        {

        }


        /*
         * Special Pattern Functions 
         */ 
        public override bool SetSpecialPattern()
        {
            return base.SetSpecialPattern();
        }
        //---------------------------------------------------------------------------------------------
        public override void PlaceSpecialPattern()
        {
            // The state is read before the base call runs, so the reset depends on the state the
            // object was in when this step began. A raised depth, such as one set by
            // BringFloorToTop, drops back to grid depth here.
            if (mPatternState == SCPatternState.eTemporaryAssetState)
            {
                ResetFloorZOrder();
            }

            base.PlaceSpecialPattern();
        }
        //---------------------------------------------------------------------------------------------
        public override void CancelSpecialPattern()
        {
            if (mPatternState == SCPatternState.eTemporaryAssetState)
            {
                ResetFloorZOrder();
            }

            base.CancelSpecialPattern();
        }
        //---------------------------------------------------------------------------------------------
        public override void StoreSpecialPattern()
        {
            if (mPatternState == SCPatternState.eTemporaryAssetState)
            {
                ResetFloorZOrder();
            }

            base.StoreSpecialPattern();
        }
        //---------------------------------------------------------------------------------------------
        public override void ConfirmSpecialPattern()
        {
            if (mPatternState == SCPatternState.eTemporaryAssetState)
            {
                ResetFloorZOrder();
            }

            base.ConfirmSpecialPattern();
        }
        //-----------------------------------------------
        public void RedesignModeSelectSpecialPattern()
        {
            // Selecting and setting a pattern only delegate to the base and leave the depth as it
            // is.
            base.RedesignModeSelectSpecialPattern();
        }
        //---------------------------------------------------------------------------------------------
        public void RedesignModeSetSpecialPattern()
        {
            base.RedesignModeSetSpecialPattern();
        }
        //---------------------------------------------------------------------------------------------
        public void RedesignModePlaceSpecialPattern()
        {
            // This is the same depth reset as in PlaceSpecialPattern, applied on the redesign-mode
            // path.
            if (mPatternState == SCPatternState.eTemporaryAssetState)
            {
                ResetFloorZOrder();
            }

            base.RedesignModePlaceSpecialPattern();
        }
        //---------------------------------------------------------------------------------------------
        public void RedesignModeCancelSpecialPattern()
        {
            if (mPatternState == SCPatternState.eTemporaryAssetState)
            {
                ResetFloorZOrder();
            }

            base.RedesignModeCancelSpecialPattern();
        }
        //---------------------------------------------------------------------------------------------
        public void RedesignModeStoreSpecialPattern()
        {
            if (mPatternState == SCPatternState.eTemporaryAssetState)
            {
                ResetFloorZOrder();
            }

            base.RedesignModeStoreSpecialPattern();
        }
        //---------------------------------------------------------------------------------------------
        public void RedesignModeRevertToSelectedPattern()
        {
            base.RedesignModeRevertToSelectedPattern();
        }
        //---------------------------------------------------------------------------------------------
        public void RedesignModeRemoveToSelectedPattern()
        {
            base.RedesignModeRemoveToSelectedPattern();
        }


        /*
         * Z-Order functions
         */ 
        public void ResetFloorZOrder()
        {
            CRenderElement renderElement = GetRenderElementRef();
            CPoint tilePosition = GetTilePosition();
            // Depth grows with x + y, so tiles farther along both axes draw later; for example,
            // tile (3, 4) gets 7. The cast truncates the sum toward zero.
            renderElement.SetZOrder((int)(tilePosition.x + tilePosition.y));
            // Setting the value alone does not reorder the siblings; sorting the parent applies
            // it.
            renderElement.GetParentElement().Sort();
        }
        //---------------------------------------------------------------------------------------------
        public void BringFloorToTop()
        {
            CRenderElement renderElement = GetRenderElementRef();
            CPoint tilePosition = GetTilePosition();
            // This adds 10 over the grid depth, so tile (3, 4) gets 17. That lifts it above
            // neighbours whose x + y is below 17, but not above tiles farther along.
            renderElement.SetZOrder((int)(tilePosition.x + tilePosition.y + 10.0f));
            renderElement.GetParentElement().Sort();
        }
    }
}
