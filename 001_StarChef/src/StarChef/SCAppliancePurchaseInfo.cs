/*
 * Internal record of an entity id, a chef id, slot data and a last position; both int arrays are
 * null until assigned.
 */
namespace StarChef
{
    internal struct SCAppliancePurchaseInfo
    {
        public uint mEntityId;
        public int[] mSlotData;
        public uint mChefId;
        public int[] mLastPos;
    }
}
