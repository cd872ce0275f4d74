/*
 * Serializable struct that holds references to one workshop slot's UI objects and the ID of the
 * entity assigned to it; ResetSlot clears that ID and returns the visuals to their default look.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    [System.Serializable]
    public struct WorkshopUISlot
    {
        public GameObject mSlotGO;
        public Button mSlotBgBtn;
        public Image mSlotPlankImg;
        public Image mSlotImg;
        public GameObject mSlotTextHolder;
        public Text mSlotTxt;
        public GameObject mRemTimeHolder;
        public Text mRemTimeTxt;
        public GameObject mProfilePicAnimGO;
        public GameObject mPILFrameGO;
        public GameObject mPILPlankGO;

        /// <summary>
        /// ResetSlot sets this back to 0.
        /// </summary>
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
        /// Since this is a struct, calling ResetSlot on a copy clears only that copy's ID, though
        /// the GameObject changes still apply because those fields are references.
        /// </summary>
        public void ResetSlot()
        {
            mAllottedSlotEntityID = 0;

            // Each toggle checks activeSelf first, so only objects in the other state are changed;
            // only the two PIL objects are null-checked.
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

            // The default factory icon is loaded and then drawn at half opacity.
            UIUtilities.FillImage(mSlotImg, "assets/images/ui_graphics/workshop_scene/factory_default_icon.png", null, "gen_texture/", true);
            mSlotImg.gameObject.SetAlpha(0.5f);
        }
    }
}
