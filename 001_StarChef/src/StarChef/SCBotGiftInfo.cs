/*
 * Frequency, amount and type of gifts, all plain ints.
 */
namespace StarChef
{
    public struct SCBotGiftInfo
    {
        public int mGiftFrequency;
        public int mGiftAmount;
        public int mGiftType;
    }
}
