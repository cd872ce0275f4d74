namespace StarChef
{
    /// <summary>
    /// The storage dialog's tabs, numbered as the tab indices of StorageUIScene.OnTabSelected.
    /// </summary>
    public enum StorageUITabNames
    {
        eStorageUITabSteamTable = 0,
        eStorageUITabRefrigerator = 1,
        eStorageUITabWoodenRack = 2
    }
}
