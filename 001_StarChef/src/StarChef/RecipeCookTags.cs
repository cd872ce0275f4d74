/*
 * Serializable set of Unity UI references for one recipe entry in a cooking view: a cover-flow
 * element, smoke, burner and lock visuals, name, cook-time and count labels, speed-up, collect and
 * unlock controls, two menu cart lists and booster slots. Because GameObject and Text are
 * reference types, a copy of this struct points at the same scene objects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    [Serializable]
    public struct RecipeCookTags
    {
        public CoverFlowElement m_RecipeListCoverFlow;
        public GameObject m_RecipeSmokeAnim;
        public GameObject m_RecipeLockImage;
        public GameObject m_RecipeBurnerAnim;
        public GameObject m_RecipeCookTimeBg;
        public Text m_RecipeName;
        public Text m_CookTimeText;
        public GameObject m_CountHolder;
        public Text m_RecipeCount;
        public GameObject m_SpeedupCashIcon;
        public GameObject m_SpeedupButton;
        public Text m_SpeedupButtonText;
        public GameObject m_SpeedupButtonHolder;
        public Text m_SpeedupButtonFreeText;
        public GameObject m_CollectButton;
        public Text m_CollectButtonText;
        public Text m_DishReadyText;
        public Text m_AskHelpSpeedupText;
        public GameObject m_UnlockButton;
        public Text m_UnlockButtonText;
        public Text m_UnlockNowText;
        public GameObject m_MenuCartList;
        public GameObject m_MenuCartItemList;
        /// <summary>
        /// Booster slots come as numbered holder and animation pairs, 1 and 2, not as an array, so
        /// a third slot would need new fields.
        /// </summary>
        public GameObject m_BoosterHolder1;
        public GameObject m_BoosterAnim1;
        public GameObject m_BoosterHolder2;
        public GameObject m_BoosterAnim2;
    }
}
