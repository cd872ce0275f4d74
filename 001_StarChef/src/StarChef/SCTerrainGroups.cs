namespace StarChef
{
    /// <summary>
    /// Terrain group ids. The parking lot (18) and the garden restaurant (20) are the groups the
    /// game also checks by number.
    /// </summary>
    public enum SCTerrainGroups
    {
        eSCTerrainGroupBartenders = 1,
        eSCTerrainGroupGardenerTwo = 11,
        eParkingLot = 18,
        eSCTerrainGroupGarden = 20,
        eSCTerrainGroupPoolParty = 21,
        eSCTerrainGroupAcademy = 24,
        eSCTerrainGroupCatering = 33,
        eSCTerrainGroupParkingLotExtension = 35,
        eSCTerrainGroupSnackStreet = 36,
        eSCTerrainGroupBarParty = 37,
        eSCTerrainGroupJazzBar = 38,
        eSCTerrainGroupLimitedEdition = 39,
        eSCTerrainGroupHarvestMaxima = 40,
        eSCTerrainGroupMeadow = 41
    }
}
