namespace StarChef
{
    /// <summary>
    /// The harvest state an entity reads from its data. 1 is the ordinary state entities start
    /// in; 2 marks the items of the garden restaurant tier, which unlock only once that restaurant
    /// is built; 3 marks the seasonal (Christmas) recipes, shown only while the Christmas recipe
    /// switch is on. The level-up list reads these two as 2 and 3.
    /// </summary>
    public enum SCHarvestState
    {
        HARVEST_STATE_NON_SEASONAL = 2,
        eSCHarvestStateSapling = 2,
        eSCHarvestStateChristmas = 3,
        HARVEST_STATE_SEASONAL = 3,
        eSCHarvestStateCooked = 6
    }
}
