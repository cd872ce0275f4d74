/*
 * Temporary triple of truck id, recipe id and index.
 */
namespace StarChef
{
    public struct SCCateringTempInfo
    {
        public int mTruckId;
        public int mRecipeId;
        public int mIndex;
    }
}
