/*
 * Exposes, for wiring in the Unity inspector, the barrel and cap states, loader, timer, collect
 * and instant-unlock controls, ingredient and recipe counts, coin icons and fly-text anchor of a
 * fill view. Other code reads and drives these fields. The class's only behaviour is that
 * destroying this component destroys its GameObject too.
 */
using UnityEngine;
using Neuron;
using UnityEngine.UI;

namespace StarChef
{
    [AddComponentMenu("Scripts/UI/FruitFillView")]
    public class FruitFillView : SelectableView
    {
        public GameObject mBarrelDisabled;
        public GameObject mBarrelAnim;
        public GameObject mBarrel;
		public GameObject mBarrelCap;
        public GameObject mTossAnim;
        public GameObject mLoaderBase;
        /// <summary>
        /// Unlike the loader base above it, the progress loader is typed as an Image, so callers
        /// can set its image properties directly instead of fetching the component.
        /// </summary>
        public Image mLoaderProgress;
        public GameObject mTimeBg;
        public GameObject mSceneSupplyFood;
        public GameObject mBarrelCapOpen;
        public GameObject mInstantUnlkIcon;
        /// <summary>
        /// Collect and instant-unlock are Button components that take onClick listeners, while the
        /// tap area is only a GameObject.
        /// </summary>
        public Button mCollectBtn;
        public GameObject mTapArea;
        public Button mInstantUnlkBtn;
        public Text mDisplayName1Text;
        public Text mDisplayName2Text;
        public Text mCollectNameText;
        public Text mCollectName1Text;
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
