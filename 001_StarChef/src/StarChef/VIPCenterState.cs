namespace StarChef
{
    /// <summary>
    /// What the VIP center tab shows: the list of level badges, or one panel (benefits or VIP
    /// info) slid in over it.
    /// </summary>
    public enum VIPCenterState
    {
        eBadgesState = 0,
        eBenefitState = 1
    }
}
