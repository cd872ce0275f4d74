/*
 * Serializable struct of a recipe's cooking detail references: ingredient objects, time and
 * servings backgrounds, unit count buttons, the cook button and label, time and lock indicators,
 * and booster objects. The length of m_Ingrediant comes from the serialized data, and the field
 * keeps its spelling because renaming a serialized field drops its values.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using StarChef;


namespace StarChef
{
      [Serializable]
        public struct RecipeCookDetailsTags
        {
            public GameObject[] m_Ingrediant;
            public GameObject   m_TimeBg;
            public GameObject   m_ServingsBg;
            public GameObject   m_UnitCountUpgradeBtn;
            public GameObject   m_UnitCountMinusBtn;
            public GameObject   m_UnitCountPlusBtn;
            public GameObject   m_CookButton;
            public Text         m_CookText;
            public GameObject   m_ButtonImage;
            public GameObject   m_RecipeCookingTimeIcon;
            public GameObject   m_RecipeLockedIcon;
            public Text         m_RecipeLockedText;
            public Text         m_ServingsText;
            public Text         m_RecipeCookingTimeText;
            public Text         m_BoostedCookingTimeText;
            public GameObject   m_BoosterAnim;
            public GameObject   m_BoosterHolder;
        }
}
