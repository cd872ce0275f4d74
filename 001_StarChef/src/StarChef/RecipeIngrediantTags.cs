/*
 * Serializable UI references for one ingredient row: background, icon, cart image, add button, two
 * tick images, and text labels for the name, the amount held and the amount needed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    [Serializable]
    public struct RecipeIngrediantTags
    {
        public GameObject m_IngrediantBg;
        public GameObject m_IngrediantImage;
        public GameObject m_IngrediantKartImage;
        public GameObject m_IngrediantAddButton;
        public GameObject m_IngrediantTickImage;
        public GameObject m_IngrediantAvaiableTickImage;
        public Text m_IngrediantNameText;
        public Text m_IngrediantHaveValueText;
        public Text m_IngrediantNeedValueText;
    }
}
