namespace StarChef
{
    /// <summary>
    /// Button tags of the VIP dialog that HandleButtonAction and the tutorial's
    /// VIPSystemButtonTappedCallback read: close (0), the two tabs (1, 2). Tags 3 (a level in the
    /// list), 4 (VIP info) and 5 (back to the badges) are passed as numbers.
    /// </summary>
    public enum DialogButtonType
    {
        eCloseButton = 0,
        eVIPCenterType = 1,
        eVIPTimeType = 2
    }
}
