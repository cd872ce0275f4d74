/*
 * Drop-down dialog whose single text is filled from the text config using a key the caller passes
 * to SetupScene(string).
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
    public class NotificationDropDownScene : DialogScene
    {
        public Text m_notificationDesc;

        /// <summary>
        /// This is an overload, not an override of SetupScene(), so base dialog setup does not run
        /// from here.
        /// </summary>
        public void SetupScene(string inDesc)
        {
            SCTextConfigManager.Instance().ApplyTextToTextComponent(m_notificationDesc, inDesc);
        }

        public override void CloseDialog()
        {
            base.CloseDialog();
        }
    }

}
