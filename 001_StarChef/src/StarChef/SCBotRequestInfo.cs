/*
 * Mirrors SCBotGiftInfo field for field, for requests instead of gifts.
 */
namespace StarChef
{
    public struct SCBotRequestInfo
    {
        public int mRequestFrequency;
        public int mRequestAmount;
        public int mRequestType;
    }
}
