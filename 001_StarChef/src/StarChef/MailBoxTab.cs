using System.Collections.Generic;
using StarChef;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;



namespace StarChef
{
    /// <summary>
    /// Holds only Inspector-assigned references; Start and Update are empty, so other code drives
    /// the indicator and buttons.
    /// </summary>
    public class MailBoxTab : MonoBehaviour
    {
        public Image m_IndicatorIcon;
        public  Button m_ButtonBG;
        //For Toggle
        public  Button m_Icon;

        // Use this for initialization
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
