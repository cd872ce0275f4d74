/*
 * A wall object that adds nothing to SCReplaceableObject; its constructor passes all three
 * arguments to the base.
 */
using UnityEngine;
using Neuron;

namespace StarChef
{
    public class SCWallObject : SCReplaceableObject
    {
        public SCWallObject(SCGameEntityTypes inEntityType, uint inEntityID, CRenderElement inRenderPartRef)
        : base(inEntityType, inEntityID, inRenderPartRef)
        {

        }
    }
}
