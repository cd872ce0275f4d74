/*
 * Actor kinds numbered 1 to 12 without gaps, with eSCActorTypeNone as 0; chef and line cook each
 * have a female and a male entry.
 */
namespace StarChef
{
    public enum SCActorSubTypes
    {
        eSCActorTypeNone = 0,
        eSCActorTypeFemaleLineCook = 1,
        eSCActorTypeMaleLineCook = 2,
        eSCActorTypeFemaleChef = 3,
        eSCActorTypeMaleChef = 4,
        eSCActorTypeWaiter = 5,
        eSCActorTypeGardener = 6,
        eSCActorTypeCleaner = 7,
        eSCActorTypeSinger = 8,
        eSCActorTypeBarTender = 9,
        eSCActorTypeDeliveryGuy = 10,
        eSCActorTypeCaterer = 11,
        eSCActorTypeFortuneHutGuy = 12
    }

}
