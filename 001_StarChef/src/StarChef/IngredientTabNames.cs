using UnityEngine;
using P31;
using StarChef;
using SmartLocalization;
using Server;

namespace StarChef
{
    /// <summary>
    /// Values run from zero in tab order, so they can index the tabs.
    /// </summary>
    public enum IngredientTabNames
    {
        eSCIngredientTabFruits = 0, eSCIngredientTabVegitables, eSCIngredientTabPrepared, eSCIngredientTabMeats, eSCIngredientTabDairy, eSCIngredientTabSpice, eSCIngredientTabSuperMarket
    }
}
