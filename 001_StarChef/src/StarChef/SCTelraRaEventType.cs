namespace StarChef
{
    /// <summary>
    /// The subscription (PIL) analytics attribute that SCEventManager.SendTelraRaEventWithPackId
    /// takes first: 1 reports that the subscription screen was opened, with the page it was
    /// opened from as the count.
    /// </summary>
    public enum SCTelraRaEventType
    {
        SC_PIL_EVENT_VIEW = 1
    }

    /// <summary>
    /// The page the subscription screen was opened from.
    /// </summary>
    public enum SC_PIL_VIEW_PAGE_TYPE
    {
        SC_PIL_VIEW_PAGE_STATUS_TOP_PANEL_TYPE = 1
    }
}
