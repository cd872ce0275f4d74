/*
 * Maps terrain plots to fixed numeric IDs starting at 1. The numbers have gaps: 6, 14, 16, 19, 22
 * to 23 and 26 to 32 are unused, so the values cannot index a dense array or be walked by
 * counting. No member is 0, so a default-initialized value matches no plot.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
    public enum ESCTerrainPlotID
    {
        eSCTerrainPlotIDWineCounter = 1,
        eSCTerrainPlotIDReservedPlot1 = 2,
        eSCTerrainPlotIDReservedPlot2 = 3,
        eSCTerrainPlotIDRestaurant1 = 4,
        eSCTerrainPlotIDRestKitchen1 = 5,
        eSCTerrainPlotIDRestaurant2 = 7,
        eSCTerrainPlotIDReservedPlot3 = 8,
        eSCTerrainPlotIDKitchenPlot1 = 9,
        eSCTerrainPlotIDBackYardPlot1 = 10,
        eSCTerrainPlotIDBackYardPlot2 = 11,
        eSCTerrainPlotIDKitchenPlot2 = 12,
        eSCTerrainPlotIDRestKitchen2 = 13,
        eSCTerrainPlotIDFortuneHouse = 15,
        eSCTerrainPlotIDKitchenPlot3 = 17,
        eSCTerrainPlotIDParkingLot = 18,
        eSCTerrainPlotIDGardenRestaurant1 = 20,
        eSCTerrainPlotIDPoolParty = 21,
        eSCTerrainPlotIDAcademyBuilding = 24,
        eSCTerrainPlotIDWorkshopBuilding = 25,
        eSCTerrainPlotIDCateringArea1 = 33,
        eSCTerrainPlotIDCateringArea2 = 34,
        eSCTerrainPlotIDCommunityTruck = 35
    }
}
