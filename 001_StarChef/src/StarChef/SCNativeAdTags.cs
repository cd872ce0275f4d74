namespace StarChef
{
    /// <summary>
    /// Tags of the ad icon child (an SCNativeAdIcon) of each native ad spot on the map: the
    /// billboard, the building and the small board.
    /// </summary>
    public enum SCNativeAdTags
    {
        eSCNativeAdTagBillboardIcon = 12101,
        eSCNativeAdTagBuildingIcon = 12102,
        eSCNativeAdTagSmallBoardIcon = 12103
    }
}
