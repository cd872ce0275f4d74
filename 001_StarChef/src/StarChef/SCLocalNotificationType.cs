namespace StarChef
{
    /// <summary>
    /// Type of a local reminder read from the config ("lcl_notif_infs"): a comeback reminder asks a
    /// player who has been away to return.
    /// </summary>
    public enum SCLocalNotificationType
    {
        eLocalNotificationComeback = 1
    }
}
