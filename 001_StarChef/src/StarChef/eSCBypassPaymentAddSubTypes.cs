namespace StarChef
{
    /// <summary>
    /// What an instant-cash bypass paid for, as SCEventManager.SetBypassGlobalVariables stores it
    /// and its bypass event names it: 4 decor, 5 backyard, 7 land plots, 9 appliance, 12 tables
    /// and chairs, 14 soil plots.
    /// </summary>
    public enum eSCBypassPaymentAddSubTypes
    {
        eSCBypassPaymentAddSubTypeDecoration = 4,
        eSCBypassPaymentAddSubTypePlanter = 5,
        eSCBypassPaymentAddSubTypeTerrain = 7,
        eSCBypassPaymentAddSubTypeAppliance = 9,
        eSCBypassPaymentAddSubTypeDecorationFurniture = 12,
        eSCBypassPaymentAddSubTypeNewSoilPlot = 14
    }
}
