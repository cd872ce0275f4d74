/*
 * Serializable struct of references for the play with friend dialog: controls and icons, main
 * texts, four feature texts and two sparkle animations. The feature texts use an m prefix without
 * an underscore; renaming any serialized field makes Unity drop its stored reference.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using StarChef;


namespace StarChef
{
    [Serializable]
    public struct PlayWithFriendDialogTags
    {
        public GameObject m_CloseControl;
        public GameObject m_RayGlowAnim;
        public GameObject m_CashIcon;
        public GameObject m_FBConnectControl;
        public GameObject m_FBConnectIcon;

        public Text m_ConnectText;
        public Text m_CashText;
        public Text m_FBBonusText;
        public Text m_DescriptionText;
        public Text m_AlertText;
        public Text m_HeaderText;

        public Text mExchangeText;
        public Text mSaveGameText;
        public Text mMultipleDevicesText;
        public Text mWontSpamText;

        public GameObject m_SparkleAnim1;
        public GameObject m_SparkleAnim2;
    }
}
