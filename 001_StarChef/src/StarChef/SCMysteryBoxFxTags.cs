namespace StarChef
{
    /// <summary>
    /// Tags of the two effect children of the daily login mystery box: the stars shown while no
    /// mystery reward waits, the marshmallows shown while one does.
    /// </summary>
    public enum SCMysteryBoxFxTags
    {
        kGiftFxWithStarsOnVideoAd = 11601,
        kGiftFxWithMarshmallowsOnVideoAd = 11602
    }
}
