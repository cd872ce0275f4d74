/*
 * Body and clothing parts numbered 1 to 17 with None at 0; unlike most enums here, the member
 * names are lowercase.
 */
namespace StarChef
{
    public enum SCCharacterParts
    {
        None = 0,
        hair = 1,
        dress = 2,
        body = 3,
        hip = 4,
        hand = 5,
        apron = 6,
        cap = 7,
        ear = 8,
        eyebrows = 9,
        face = 10,
        nose = 11,
        leg = 12,
        mouth = 13,
        eyes = 14,
        head = 15,
        shoe = 16,
        misc = 17
    }
}
