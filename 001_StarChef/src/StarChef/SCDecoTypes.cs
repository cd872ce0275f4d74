/*
 * Deco areas 0 to 3; eSCDecoTypeMax is 4, one past the last area.
 */
namespace StarChef
{
    public enum SCDecoTypes
    {
        eSCDecoTypeRestaurent = 0,
        eSCDecoTypeKitchen = 1,
        eSCDecoTypeFarm = 2,
        eSCDecoTypeGarden = 3,
        eSCDecoTypeMax
    }
}
