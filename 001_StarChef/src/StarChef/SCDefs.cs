namespace StarChef
{
    /// <summary>
    /// Shared keys: the tap sound and the reward types of gift rewards (1 cash, 2 coins, 3
    /// essence, 4 goodies, as the reward items carry them).
    /// </summary>
    public static class SCDefs
    {
        public const string tap = "tap";

        public static class GiftTypes
        {
            public const int Cash = 1;
            public const int Coin = 2;
            public const int Essence = 3;
            public const int Goodie = 4;
        }
    }
}
