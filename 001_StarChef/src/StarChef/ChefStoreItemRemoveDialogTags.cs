/*
 * Serializable references for the chef store item removal dialog: item image, cash value, item
 * count, header, primary and secondary texts, and the close and remove buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    [Serializable]
    public struct ChefStoreItemRemoveDialogTags 
    {
        public GameObject m_ItemImage;
        public Text m_CashVal;
        public Text m_ItemCount;
        public Text m_Primary;
        public Text m_Header;
        public Text m_Secondary;
        public GameObject m_CloseBtn;
        public GameObject m_RemoveBtn;
    }
}
