namespace StarChef
{
    /// <summary>
    /// Store the subscription was bought in; saved as "sbscr_pltfrm".
    /// </summary>
    public enum SubscriptionPlatform
    {
        eUnknown = 0,
        eiOS = 1,
        eAndroid = 2
    }
}
