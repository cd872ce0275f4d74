namespace StarChef
{
    /// <summary>
    /// Tags of the "sponsored" label (a CTextImageElement) of each native ad spot on the map.
    /// </summary>
    public enum SCTextImageTag
    {
        eSCTextElementTagNativeAdBillboard = 12111,
        eSCTextElementTagNativeAdAdBuilding = 12112,
        eSCTextElementTagNativeAdSmallBoard = 12113
    }
}
