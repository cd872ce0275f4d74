/*
 * One storage upgrade stage: capacity, threshold level and required collectible ids, whose list
 * the constructor creates empty.
 */
namespace StarChef
{
    #region SCStorageUpgrade
    using System.Collections.Generic;

    public class SCStorageUpgrade
    {
        public uint mCapacity;
        public uint mThresholdLevel;
        public List<uint> mCollectiblesRequired;

        public SCStorageUpgrade()
        {
            mCollectiblesRequired = new List<uint>();
        }
    }
    #endregion
}
