using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    /// <summary>
    /// One training slot of the academy screen, twin of the workshop's WorkshopUISlot: the slot
    /// shows the trainee's profile picture where the workshop shows the machine. This is a
    /// struct, so a copy has its own allotted ID while the scene objects it points to are shared.
    /// </summary>
    [System.Serializable]
    public struct AcademyUISlot
    {
        public GameObject mSlotGO;
        public Button mSlotBgBtn;
        public Image mSlotPlankImg;
        public Image mTraineeImg;
        public GameObject mSlotTextHolder;
        public Text mSlotTxt;
        public GameObject mRemTimeHolder;
        public Text mRemTimeTxt;
        public GameObject mProfilePicAnimGO;
        public GameObject mPILFrameGO;
        public GameObject mPILPlankGO;

        private int     mAllottedSlotEntityID;

        public int allottedSlotEntityID
        {
            get
            {
                return mAllottedSlotEntityID;
            }

            set
            {
                mAllottedSlotEntityID = value;
            }
        }

        /// <summary>
        /// Frees the slot: the "Slot N" text comes back and the timer and profile picture go.
        /// </summary>
        public void ResetSlot()
        {
            mAllottedSlotEntityID = 0;

            if (mRemTimeHolder.activeSelf)
            {
                mRemTimeHolder.SetActive(false);
            }
            if (! mSlotTextHolder.activeSelf)
            {
                mSlotTextHolder.SetActive(true);
            }
            if (mProfilePicAnimGO.activeSelf)
            {
                mProfilePicAnimGO.SetActive(false);
            }
            if (mPILPlankGO != null && mPILPlankGO.activeSelf)
            {
                mPILPlankGO.SetActive(false);
            }
            if (mPILFrameGO != null && mPILFrameGO.activeSelf)
            {
                mPILFrameGO.SetActive(false);
            }
        }
    }
}
