/*
 * Serializable references to the appliance delivery status widgets: an image, a cash icon, the
 * progress bar image, the instant delivery button, and the name, time-remaining and
 * instant-delivery texts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    [Serializable]
    public struct ApplianceDeliveryStatusSceneTags
    {
        public GameObject m_Image1;
        public GameObject m_CashIcon;
        public Image m_ProgressBar;
        public Button m_InsantDeliveryButton;
        
        public Text m_NameText;
        public Text m_TimeRemainingText;
        public Text m_InsantDeliverText;

    }
}
