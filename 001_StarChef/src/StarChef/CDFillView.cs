/*
 * Holds inspector-assigned references to the disc images, box sides, disabled box, animation
 * objects, burst anchor points and benefit text of a fill view; other code drives these fields.
 */
using UnityEngine;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
    [AddComponentMenu("Scripts/UI/CDFillView")]
    public class CDFillView : SelectableView
    {
        public GameObject m_CDImage1;
        public GameObject m_CDImage2;
        public GameObject m_CDImage3;
        public GameObject m_CDImage4;
        public GameObject m_CDBoxSide1;
        public GameObject m_CDBoxSide2;
        public GameObject m_CDBoxDisabled;
        public GameObject m_RibbonBlastAnim;
        public GameObject m_CompleteTick;
        public GameObject m_MusicNoteAnim;
        public GameObject m_BurstAnimPlace1;
        public GameObject m_BurstAnimPlace2;
        public GameObject m_BurstAnimPlace3;
        public GameObject m_BurstAnimPlace4;

        public Text m_BenefitText;

        /// <summary>
        /// Destroying this component also destroys the GameObject it sits on, so removing the
        /// script alone takes the whole view object with it.
        /// </summary>
        void OnDestroy()
        {
            DestroyObject(this.gameObject);
        }
    }
}
