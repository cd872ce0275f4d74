/*
 * Serializable references for the chef store scene: hand animation, list, close control, and
 * header and tip texts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    [Serializable]
    public struct ChefStoreSceneTags
    {
        public GameObject m_HandAnim;
        public GameObject m_SceneList;
        public GameObject m_SceneClose;
        public Text m_HeaderText;
        public Text m_TipText;
    }
}
