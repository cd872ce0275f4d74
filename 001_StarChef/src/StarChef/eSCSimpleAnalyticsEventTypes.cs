namespace StarChef
{
    /// <summary>
    /// Purchase categories of SCEventManager.SendSimplePurchaseEvent: 1 appliances, 4 tables,
    /// 5 restaurant wall decor, 6 restaurant floor decor, 7 kitchen wall decor, 8 kitchen floor
    /// decor, 10 land plots, 15 garden tables. Several kinds of item share a category.
    /// </summary>
    public enum eSCSimpleAnalyticsEventTypes
    {
        eSCSimpleAnalyticsEventTypeAppliancePurchased = 1,
        eSCSimpleAnalyticsEventTypeTablePurchased = 4,
        eSCSimpleAnalyticsEventTypeCollectionsRabbitPurchased = 4,
        eSCSimpleAnalyticsEventTypeDecorationWallPaperPurchased = 5,
        eSCSimpleAnalyticsEventTypeDecorationWallPaintingPurchased = 5,
        eSCSimpleAnalyticsEventTypeDecorationPropsPurchased = 6,
        eSCSimpleAnalyticsEventTypeCollectableDecorationPurchased = 6,
        eSCSimpleAnalyticsEventTypeDecorationTieraHoodPurchased = 7,
        eSCSimpleAnalyticsEventTypeDecorationTrashCanPurchased = 8,
        eSCSimpleAnalyticsEventTypeTerrainPlotPurchased = 10,
        eSCSimpleAnalyticsEventTypeFurniturePurchased = 15
    }
}
