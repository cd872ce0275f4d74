/*
 * Pairs an int tag with an int value.
 */
namespace StarChef
{
    public struct SCCollectionInfo
    {
        public int mTag;
        public int mValue;
    }
}
