/*
 * Exposes, for the Unity inspector, the box states and animations, loader, timer, collect and
 * instant-unlock controls, display and collect texts, ingredient and recipe counts, coin icons and
 * fly-text anchor of a recipe fill view. Other code reads and drives these fields. The class's
 * only behaviour is that destroying this component destroys its GameObject too.
 */
using UnityEngine;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
    [AddComponentMenu("Scripts/UI/RecipeFillView")]
    public class RecipeFillView : SelectableView
    {
        public GameObject mLoaderBase;
        /// <summary>
        /// Typed as Image, so progress can be shown through its image properties, while the loader
        /// base is a plain GameObject.
        /// </summary>
        public Image mLoaderProgress;
        public GameObject mBoxDisabled;
        public GameObject mBoxBase;
        public GameObject mBoxCap;
        public GameObject mBoxOpenAnim;
        public GameObject mTimeBg;
        public GameObject mSupplyFood;
        public GameObject mBoxOpen;
        public GameObject mBoxAnim;
        public GameObject mInstantUnlkIcon;
        /// <summary>
        /// Collect and instant-unlock are Buttons that take onClick listeners, while the tap area
        /// is only a GameObject.
        /// </summary>
        public Button mCollectBtn;
        public GameObject mTapArea;
        public Button mInstantUnlkBtn;
        public Text mCollectNameText;
        public Text mCollectName1Text;
        public Text mDisplayLine1Text;
        public Text mDisplayLine2Text;
        public Text mCollectTimeText;
        public Text mInstantUnlkText;
        public GameObject mArrowAnimPlace;
        public GameObject mIngredent;
        public GameObject mRecipe;
        public GameObject mIngreBg;
        public Button mAddSupplyBtn;
        public Text mHaveText;
        public Text mNeedText;
        public Text mNameText;
        public GameObject mStarGlowAnim;
        public Text mCollectText;
        public GameObject mCoinIcon1;
        public GameObject mCoinIcon2;
        public GameObject mFlyTextRefHolder;

        /// <summary>
        /// Removing this component takes its whole GameObject with it.
        /// </summary>
        void OnDestroy()
        {
            DestroyObject(this.gameObject);
        }
    }
}
