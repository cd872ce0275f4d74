namespace StarChef
{
    /// <summary>
    /// Appliance, Others and Unknown take 0 to 2, matching WorkshopUITabNames, like the academy's
    /// AcademyUpgradeChars.
    /// </summary>
    public enum WorkshopUpgradeTypes
    {
        eAppliance = 0,
        eOthers = 1,
        eUnknown = 2
    }

    /// <summary>
    /// What a workshop upgrade improves; coins and XP keep the academy's values.
    /// </summary>
    public enum WorkshopUpgradeBenifitType
    {
        eCoins = 0,
        eXPs = 1,
        eFastCookTime = 2,
        eYieldFast = 3,
        eSlots = 4,
        eTime = 5
    }

    public enum WorkshopUITabNames
    {
        eWorkshopUITabAppliance = 0,
        eWorkshopUITabOther = 1,
        eWorkshopUITabUnKnown = 2
    }
}
