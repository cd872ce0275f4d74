namespace StarChef
{
    /// <summary>
    /// Where a collected reward came from, as SCEventManager.SendCollectSourceEvent names it: 2 the
    /// wine counter's coins, 4 the singer stage's XP, 6 the parking lot's cash.
    /// </summary>
    public enum CollectionSource
    {
        FillWineCounter = 2,
        Stage = 4,
        Parking = 6
    }
}
