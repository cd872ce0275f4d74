/*
 * Declares the recipe cook scene's vocabulary: fixed control IDs, a serializable struct of scene
 * references, a per-slot struct and three cook states. The scene struct holds its slots as plain
 * GameObjects, and RecipeCookSlotTags separately lists the parts that make up a single slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using StarChef;

namespace StarChef
{
    [Serializable]
    public enum RecipeCookSceneButtonTags
    {
        eSCRecipeCookSceneCloseButton       = 5140,
        eSCRecipeCookButton                 = 5151,
        eSCRecipeCookSpeedupButton          = 5401,
        eSCRecipeCookCollectButton          = 5498,
        /// <summary>
        /// The menu button's 2084 sits well below the other values, so the enum is not ordered by
        /// value.
        /// </summary>
        eSCRecipeCookMenuButton             = 2084,
        eSCRecipeCookMenuCartItemList       = 4601,
        /// <summary>
        /// Slots 1 to 4 are consecutive, 5141 to 5144, directly after the close button's 5140.
        /// </summary>
        eSCRecipeCookSceneSlot1             = 5141,
        eSCRecipeCookSceneSlot2             = 5142,
        eSCRecipeCookSceneSlot3             = 5143,
        eSCRecipeCookSceneSlot4             = 5144,
        eSCRecipeCookSceneHelpRequestBtn    = 10492,
        eSCRecipeCookSceneHelpRequestChefBtn = 10521, 
        eSCRecipeCookSceneHelpRequest       = 9495,
        eSCRecipeCookText                   = 6151,
        eSCRecipeCookButtonImage            = 9450
    }
    [Serializable]
    public struct RecipeCookSceneTags
    {
        public GameObject   m_TopItem;
        public GameObject   m_RecipeCookingGroup;
        public GameObject   m_RecipeLockedGroup;
        public GameObject   m_RecipeBase;
        public GameObject   m_RecipeCookImage;
        public GameObject   m_BottomMenu;
        public Text         m_HeaderText;
        public GameObject[] m_Slots;
        public GameObject   m_CartBg;
        public GameObject   m_CartControl;
        public GameObject   m_CartBgControl;
        public GameObject   m_CloseButton;
        public Text         m_AlertText;
        public GameObject   m_HelpRequest;
        public GameObject   m_HelpRequestAlertBtn;
        public GameObject   m_HelpRequestBtn;
        public Text         m_HelpRequestCount;
        public GameObject   m_HelpRequestHelpIcon;
        public GameObject   m_HelpRequestSentIcon;
        public GameObject   m_HelpRequestFBIcon;
        public StorageItemInfoPanel m_ItemInfoPanel;

    }
    /// <summary>
    /// Describes the parts of a single slot; the scene struct keeps no RecipeCookSlotTags field,
    /// only the slot objects.
    /// </summary>
    [Serializable]
    public struct RecipeCookSlotTags
    {

        public GameObject   m_SlotLockImage;
        public GameObject   m_SlotImage;
        public GameObject   m_SlotUnitBg;
        public GameObject   m_SlotNewIcon;
        public GameObject   m_SlotUnitUpgradeBtn;
        public GameObject   m_SlotButton;
        public Text         m_SlotUnitCountText;
        public Text         m_SlotCookTimeText;

    }
    /// <summary>
    /// Empty is 0, so a default-initialized state is Empty; Cooking is 1 and Locked is 2.
    /// </summary>
    public enum RecipeCookStates
    {
        eSCRecipeCookStateEmpty     = 0,
        eSCRecipeCookStateCooking,
        eSCRecipeCookStateLocked
    }


}
