/*
 * Holds inspector-assigned references for a parking fill view: slot, loader image and background,
 * completion tick and animations, and benefit text. Destroying the component also destroys its
 * GameObject.
 */
using UnityEngine;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
    [AddComponentMenu("Scripts/UI/ParkingFillView")]
    public class ParkingFillView : SelectableView
    {
        public GameObject m_ParkingSlotDisabled;
        public GameObject m_RibbonBlastAnim;
        public GameObject m_ParkingSlot;
        public GameObject m_ParticleBurstAnim;
        public GameObject m_ParkingLoaderBG;
        public Image m_ParkingLoader;
        public GameObject m_CompleteTick;
        public GameObject m_CompleteAnim;

        public Text m_BenefitText;

        void OnDestroy()
        {
            DestroyObject(this.gameObject);
        }
    }
}
