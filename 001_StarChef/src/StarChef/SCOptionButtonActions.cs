namespace StarChef
{
    /// <summary>
    /// Kinds of instant option reported by SCEventManager.SendInstantOptionUsedEvent. Values 1 to 6
    /// are the tutorial categories that event knows (backyard to appliance slot); order now is none
    /// of them.
    /// </summary>
    public enum SCOptionButtonActions
    {
        eSCActionOrderNow = 7
    }
}
