using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    /// <summary>
    /// Inspector references of the special decoration status dialog; a renamed field loses its
    /// saved assignment.
    /// </summary>
    [Serializable]
    public struct SplDecorativeStatusSceneTags
    {
        public Image m_ProgressBarFill;
        public Text m_DecorativeNameText;
        public Text m_CurrencyText;
        public Text m_TimeRemainingText;
        public GameObject m_CurrencyImg;
    }
}
