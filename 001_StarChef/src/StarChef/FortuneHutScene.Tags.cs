/*
 * Declares the fortune hut's shared vocabulary: origami animation types, bowl indices, button IDs,
 * a serializable struct of scene references and a state enum. Each enum starts at 0 and counts up
 * in declared order, so its integer values follow that order. The struct gathers the intro,
 * selection, wait and reveal references in separate blocks, so one field can hold all of them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using StarChef;

namespace StarChef
{
    public enum FortuneHutOrigamiAnimType
    {
        eFortuneHutOrigamiAnimTypeIdle = 0,
        eFortuneHutOrigamiAnimTypeSwing
    }
    /// <summary>
    /// None is 0, so bowls one to three map to 1 to 3, and a default value selects no bowl.
    /// </summary>
    public enum FortuneHutBowlIndex
    {
        eBowlIndexNone = 0,
        eBowlIndexOne,
        eBowlIndexTwo,
        eBowlIndexThree
    }
    /// <summary>
    /// Button IDs run from 0 to 3; CloseButton is 0, so a default value names the close button.
    /// </summary>
    public enum FortuneHutButtons
    {
        eCloseButton = 0,
        ePanelButtonCash,
        ePanelButtonChefHats,
        ePlayButton
    }
    [Serializable]
    public struct FortuneHutTags
    {
        public GameObject m_CloseButton;
        public GameObject m_Character;
        public GameObject m_CharacterHat;
        public GameObject m_hut_bg;
        public GameObject m_Shadow;

        /// <summary>
        /// Selection panel block; the origami animation objects keep their two-digit suffixes as
        /// written.
        /// </summary>
        public GameObject   m_SelectionPanel;
        public GameObject   m_OrigamiAnim11;
        public GameObject   m_OrigamiAnim21;
        public GameObject   m_OrigamiAnim12;
        public GameObject   m_OrigamiAnim22;
        
        public GameObject   m_IntroPanel;
        public Text         m_IntroPanelHeaderText;
        public Text         m_IntroPanelDescriptionText;
        public GameObject   m_IntroPanelPlayButton;

        public GameObject[] m_SelectionPanelGiftBox;
        public GameObject[] m_SelectionPanelGiftBoxImage;
        public Text         m_SelectionPanelHeaderText;
        public Text         m_SelectionPanelORText;
        public Text         m_SelectionPanelCashDescriptionText;
        public Text         m_SelectionPanelChefHatsDescriptionText;
        public Text         m_SelectionPanelCashAltDescriptionText;
        public GameObject   m_SelectionPanelCashPanel;
        public GameObject   m_SelectionPanelChefHatsPanel;
        public GameObject   m_SelectionPanelCashAltPanel;

        public GameObject   m_WaitPanel;
        public GameObject   m_WaitBoard;
        public Text         m_WaitPanelHeaderText;
        public Text         m_WaitPanelDescriptionText;

        public Button m_BowlTap01;
        public Button m_BowlTap02;
        public Button m_BowlTap03;
        public GameObject m_TutArrow01;
        public GameObject m_TutArrow02;
        public GameObject m_TutArrow03;
        public GameObject m_RevealDialogBg;
        public Text         m_RevealDialogText;
    }
    /// <summary>
    /// States take the values 0 to 9 in declared order. None is 0, so a default-initialized state
    /// is None.
    /// </summary>
    public enum FortuneHutState
    {
        eFortuneHutStateNone = 0,
        eFortuneHutStateIntro,
        eFortuneHutStateSelection,
        eFortuneHutStateCurrencyCollection,
        eFortuneHutStateWearHat,
        eFortuneHutStateMoveCharacterToCenter,
        eFortuneHutStateShuffleCups,
        eFortuneHutStateRevealGifts,
        eFortuneHutStateCredit,
        eFortuneHutStateWait
    }
}
