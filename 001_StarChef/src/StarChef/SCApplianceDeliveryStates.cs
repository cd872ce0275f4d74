/*
 * Delivery progress: none (0), then started (1), then delivered (2).
 */
namespace StarChef
{
    public enum SCApplianceDeliveryStates
    {
        eSCApplianceDeliveryNone = 0,
        eSCApplianceDeliveryStarted = 1,
        eSCApplianceDeliveryDelivered = 2,
    }
}
