/*
 * Bundles the cuisine intro dialog's object and text references into one struct that Unity can
 * serialize as a field; being a struct, it is copied on assignment.
 */
using UnityEngine;
using System;
using StarChef;
using UnityEngine.UI;

namespace StarChef
{
    [Serializable]
    public struct CuisineIntroDialogTags
    {
        public GameObject m_Bg;
        public GameObject m_ChefImage;
        public GameObject m_FoodImage;
        public GameObject m_RecipeImage1;
        public GameObject m_RecipeImage2;
        public GameObject m_RecipeImage3;
        public GameObject m_CloseButton;
        public Text m_Desc1Text;
        public Text m_Desc2Text;
        public Text m_CuisineText;
    }
}
