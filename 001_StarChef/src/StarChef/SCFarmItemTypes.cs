namespace StarChef
{
    /// <summary>
    /// Sub-types of farm items by what grows: vegetables and fruit trees add their harvest time to
    /// the grow time; cattle and poultry show their harvest state image like them.
    /// </summary>
    public enum SCFarmItemTypes
    {
        eSCFarmItemTypeVegetable = 5,
        eSCFarmItemTypeFruitTree = 4,
        eSCFarmItemTypeCattle = 8,
        eSCFarmItemTypePoultry = 9,
        eProduceFarm = 10
    }
}
