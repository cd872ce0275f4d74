/*
 * Chef hat sinks numbered 1 to 13 with no zero member, so a default value matches none.
 */
namespace StarChef
{
    public enum SCChefhatSinksByLevel
    {
        /// <summary>
        /// Values 1 to 9 are workshop station level-ups, one per station.
        /// </summary>
        eSCEventChefHatSinkByLevelAttributeSourceSinkWorkshopSushiBarLevelUp   = 1,
        eSCEventChefHatSinkByLevelAttributeSourceSinkWorkshopSauteStationLevelUp = 2,
        eSCEventChefHatSinkByLevelAttributeSourceSinkWorkshopIndianStationLevelUp = 3,
        eSCEventChefHatSinkByLevelAttributeSourceSinkWorkshopTortillaPressLevelUp = 4,
        eSCEventChefHatSinkByLevelAttributeSourceSinkWorkshopHawaiiStationLevelUp = 5,
        eSCEventChefHatSinkByLevelAttributeSourceSinkWorkshopDimsumStationLevelUp = 6,
        eSCEventChefHatSinkByLevelAttributeSourceSinkWorkshopDessertCombiStationLevelUp = 7,
        eSCEventChefHatSinkByLevelAttributeSourceSinkWorkshopBeverageStationLevelUp = 8,
        eSCEventChefHatSinkByLevelAttributeSourceSinkWorkshopCandyPressLevelUp         = 9,
        /// <summary>
        /// Values 10 to 12 are academy level-ups; 13, the chef challenge key collection, is the
        /// only sink that is neither a workshop nor an academy level-up.
        /// </summary>
        eSCEventChefHatSinkByLevelAttributeSourceSinkAcademyGarderner2LevelUp                = 10,
        eSCEventChefHatSinkByLevelAttributeSourceSinkAcademyGardenWaiterLevelUp              = 11,
        eSCEventChefHatSinkByLevelAttributeSourceSinkAcademyPoolPartyWaiterLevelUp           = 12,
        eSCEventChefHatSinkByLevelAttributeSourceSinkChefChallengeKeyCollection              = 13
    }
}
