/*
 * Serializable struct of a login reminder dialog's references in three blocks. The first holds the
 * header, description and close button. The second holds a second header with the Facebook and
 * GPGS login buttons and connect icons. The third holds an alternate GPGS button with its own
 * icons.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using StarChef;

namespace StarChef
{
    [Serializable]
    public struct GPGSorFacebookReminderDialogTags
    {
        public Text         m_HeaderText1;
        public Text         m_DescText;
        public GameObject   m_CloseBtn;

        public Text         m_HeaderText2;
        public GameObject   m_FacebookLoginButton;
        public Text         m_FacebookLoginText;
        public GameObject   m_GPGSLoginButton;
        public Text         m_GPGSLoginText;
        public GameObject   m_PlayConnectIcon;
        public GameObject   m_GCConnectIcon;

        public GameObject   m_GPGSLoginAltButton;
        public Text         m_GPGSLoginAltText;
        public GameObject   m_PlayConnectAltIcon;
        public GameObject   m_GCConnectAltIcon;
    }
}
