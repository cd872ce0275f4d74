/*
 * Serializable UI references for a dialog with two tabs, admirers and stats, each with its own tab
 * object, icon and list, plus a trophy, a close button and four text labels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    [Serializable]
    public struct RestaurantLikeDialogTags
    {
        public GameObject m_Trophy;
        public GameObject m_CloseButton;
        public Text m_SubHeaderText;
        public Text m_AlertText;
        public Text m_HeaderText;
        public Text m_CountText;
        public GameObject m_AdmirerTab;
        public GameObject m_StatsTab;
        public GameObject m_AdmirerIcon;
        public GameObject m_StatsIcon;
        public GameObject m_AdmirersList;
        public GameObject m_StatsList;
    }
}
