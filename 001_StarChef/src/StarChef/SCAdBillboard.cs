/*
 * Fixed numeric tags for ad elements; the values neither follow declaration order nor form a
 * range, so only exact matches are meaningful.
 */
namespace StarChef
{
    public enum SCAdBillboard
    {
        eSCAdBillboardCoverImage = 11161,
        eSCAdBillboardSponsoredText = 13223,
        eSCAdBuildingHouse = 11153,
        eSCAdBuildingCoverImage = 11159,
        eSCAdBuildingSponsoredText = 13224,
        eSCAdSmallBoardIcon = 11189,
        eSCAdSmallBoardSponsoredText = 13225
    }
}
