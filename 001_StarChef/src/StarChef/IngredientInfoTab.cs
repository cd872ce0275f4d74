/*
 * Two tabs of an ingredient info view, numbered 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;

namespace StarChef
{
    public enum IngredientInfoTab
    {
        eIngredientInfoTabDescription = 0,
        eIngredientInfoTabCartInfo = 1

    }
}
