namespace StarChef
{
    /// <summary>
    /// The panel the VIP center slid in last: the VIP system info, or the benefits of a level.
    /// </summary>
    public enum VIPInfoType
    {
        eVIPSystemInfo = 0,
        eVIPBenefits = 1
    }
}
