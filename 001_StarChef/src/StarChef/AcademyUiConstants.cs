/*
 * Enumerates academy UI identifiers: control ids, upgrade character groups, benefit types, and
 * tabs. Members after an explicit first value are numbered implicitly, so eAcademyUIControlIdTab
 * is 1 and eAcademyUIControlIdListItemSpeedUp is 6. Each of the other three enums ends with an
 * unknown fallback member.
 */
using UnityEngine;


namespace StarChef
{
    public enum AcademyUIControlIds
    {
        eAcademyUIControlIdNone = 0,
        eAcademyUIControlIdTab,
        eAcademyUIControlIdClose,
        eAcademyUIControlIdListItem,
        eAcademyUIControlIdFlipCard,
        eAcademyUIControlIdListItemUpgrade,
        eAcademyUIControlIdListItemSpeedUp
    }

    public enum AcademyUpgradeChars
    {
        eChefs = 0,
        eWaiters = 1,
        eOthers = 2,
        eUnknown = 3
    }

    public enum AcademyUpgradeBenifitType
    {
        eCoins = 0,
        eXPs = 1,
        eTimeReduction = 2,
        eFortuneHutChanceIncrease = 3,
        eUnknown = 4
    }

    public enum AcademyUITabNames
    {
        eAcademyUITabChef = 0,
        eAcademyUITabWaiter = 1,
        eAcademyUITabOther = 2,
        eAcademyUITabUnKnown = 3
    }

   

}
