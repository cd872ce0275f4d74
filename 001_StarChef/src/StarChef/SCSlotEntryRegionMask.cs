namespace StarChef
{
    /// <summary>
    /// Entry region of a slot (SCSlotInfo.mEntryRegion, "entry_reg" in the data). 0 is none; the
    /// left entry is 1, as the wine counter's first (fruit) region.
    /// </summary>
    public enum SCSlotEntryRegionMask
    {
        kSCSlotEntryLeft = 1
    }
}
