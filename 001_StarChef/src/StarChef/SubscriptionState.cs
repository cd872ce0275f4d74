namespace StarChef
{
    /// <summary>
    /// State of the player's subscription as SCTelraRaManager last saw it; saved as "sbscr_state".
    /// Unknown until a receipt or the server tells otherwise.
    /// </summary>
    public enum SubscriptionState
    {
        eUnknown = 0,
        eRenewal = 1,
        eCancel = 2
    }
}
