namespace StarChef
{
    /// <summary>
    /// Tabs of the VIP dialog; the dialog keeps the tab as its int value.
    /// </summary>
    public enum VIPSystemTabType
    {
        eVIPSystemTabVIPCenter = 0,
        eVIPSystemTabVIPTime = 1
    }
}
