/*
 * One-member enum acting as a named constant: a fill count of 4.
 */
namespace StarChef
{
    public enum SCAddWater
    {
        eSCAddWaterFillCount = 4
    }
}
