/*
 * Three trucks with implicit values 0, 1 and 2.
 */
namespace StarChef
{
    public enum SCCateringTruckID
    {
        eCateringTruckIdOne,
        eCateringTruckIdTwo,
        eCateringTruckIdThree
    }
}
