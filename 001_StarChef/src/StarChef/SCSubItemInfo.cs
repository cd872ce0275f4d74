namespace StarChef
{
    #region SCSubItemInfo
    // This class store SubItem Information.
    public class SCSubItemInfo
    {
        /// <summary>
        /// Identifier of the sub item placed on this item.
        /// </summary>
        public uint                 mItemID;                // subItem Id.
        public Neuron.CPoint        mItemPlace;             // subItem available position .
        public bool                 mIsRotated;             // subItem rotate position.
    }
    #endregion
}
