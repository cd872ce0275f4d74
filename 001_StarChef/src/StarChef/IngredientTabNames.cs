/*
 * Ingredient shop tabs numbered 0 to 6 in declared order, with the super market tab last.
 */
using UnityEngine;
using StarChef;

namespace StarChef
{
    public enum IngredientTabNames
    {
        eSCIngredientTabFruits = 0, eSCIngredientTabVegitables, eSCIngredientTabPrepared, eSCIngredientTabMeats, eSCIngredientTabDairy, eSCIngredientTabSpice, eSCIngredientTabSuperMarket
    }
}
