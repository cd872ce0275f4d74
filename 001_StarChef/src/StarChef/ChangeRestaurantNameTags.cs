/*
 * Enumerates the control tags for the change-name OK and close buttons.
 */
using UnityEngine;

namespace StarChef
{
    public enum ChangeRestaurantNameTags
    {
        eSCChangeNameOkBtn = 5919,
        eSCChangeNameCloseBtn = 5918 ,
    }
}
