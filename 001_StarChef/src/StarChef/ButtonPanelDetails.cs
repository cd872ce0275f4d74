/*
 * Serializable references for a currency panel button: its cash, chef-hats and coin icons, and its
 * amount text.
 */
using System;
using UnityEngine;

namespace StarChef
{
    [Serializable]
    public struct ButtonPanelDetails
    {
        public GameObject m_CurrencyPanelButton;
        public GameObject m_CurrencyPanelCashIcon;
        public GameObject m_CurrencyPanelChefHatsIcon;
        public GameObject m_CurrencyPanelCoinIcon;
        public UnityEngine.UI.Text m_CurrencyPanelAmountText;
 
    }
}
