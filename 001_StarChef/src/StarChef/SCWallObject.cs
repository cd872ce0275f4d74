using UnityEngine;
using Neuron;
using C2d;

namespace StarChef
{
    /// <summary>
    /// Wall piece that uses the replaceable-object behaviour unchanged.
    /// </summary>
    public class SCWallObject : SCReplaceableObject
    {
        public SCWallObject(SCGameEntityTypes inEntityType, uint inEntityID, CRenderElement inRenderPartRef)
        : base(inEntityType, inEntityID, inRenderPartRef)
        {

        }
    }
}
