/*
 * Tab and visitor-period enums for a restaurant like dialog; eInfoCount, 3, is one past the last
 * period.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public enum RestaurantLikeDialogTab
    {
        eAdmirer = 0,
        eStats = 1
    }

    public enum RestaurantVisitors
    {
        eDaily = 0,
        eWeekly = 1,
        eTotal = 2,
        eInfoCount = 3
    }
}
