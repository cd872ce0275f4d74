namespace StarChef
{
    #region SCSlotInfo
    /// <summary>
    /// Serving slot configuration; the parser fills each field from JSON or from a default.
    /// </summary>
    public class SCSlotInfo
    {
        /// <summary>
        /// Zero marks the slot as a default slot for GetDefaultSlotInfos.
        /// </summary>
        public uint                     mInitialCapacity;
        public uint                     mUnlockLevel;
        public uint                     mUnlockCash;
        public uint                     mCookTimeReduction;             // cookTime reduction (percentage)
        /// <summary>
        /// Defaults to the initial capacity when not configured.
        /// </summary>
        public uint                     mMaxCapacity;
        public int                      mServingsUnlockCash;            // Scoin for Serving.
        public int                      mServingsUnlockCashIncresePercent;  // cashincrease Percentage(for each time of unlokcsing serving).
        public int                      mCookTimeReductionPercent;      // cook time reduction in percentage.
        public uint                     mMaxLimit;                      // Max limit.
        public int                      mEntryRegion;
        public int                      mExitRegion;
    }
    #endregion
}
