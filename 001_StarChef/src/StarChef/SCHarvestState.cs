namespace StarChef
{
    /// <summary>
    /// The harvest state an entity reads from its data. 1 is the ordinary state entities start
    /// in; 2 marks the items of the garden restaurant tier, which unlock only once that restaurant
    /// is built.
    /// </summary>
    public enum SCHarvestState
    {
        HARVEST_STATE_NON_SEASONAL = 1,
        eSCHarvestStateSapling = 2,
        eSCHarvestStateChristmas = 4,
        HARVEST_STATE_SEASONAL = 5,
        eSCHarvestStateCooked = 6
    }
}
