namespace StarChef
{
    /// <summary>
    /// Banner sizes an ad config asks for ("ad_sz_tab" / "ad_sz_ph"): 0 standard, 1 large (medium
    /// rectangle), 2 full (IAB full banner), then leader board and smart banner.
    /// </summary>
    public enum SC_AD_SIZE
    {
        eSC_ADSIZE_BANNER = 0,
        eSC_ADSIZE_MEDIUM_RECTANGLE = 1,
        eSC_ADSIZE_IAB_BANNER = 2,
        eSC_ADSIZE_LEADER_BOARD = 3,
        eSC_ADSIZE_SMART_BANNER = 4
    }
}
