/*
 * Tells the player how many of one recipe they have and how many one container of a catering truck
 * needs. SetRecipeId must be called before SetupScene, because SetupScene reads the truck and
 * recipe it stores. SetupScene then fills the texts, starts the glow and sparkle animations, and
 * loads the recipe or farm-item image.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using Neuron;

namespace StarChef
{
    public class CateringHelpAlertDialog : DialogScene
    {
        public Text                 mDescriptionText = null;
        public Text                 mOkText = null;
        public Text                 mHaveText = null;
        public Text                 mNeedText = null;

        public GameObject           mGlowAnim = null;
        public GameObject           mSparkleAnim = null;
        public Image                mRecipeImage = null;

        public Button               mOkButton = null;

        /// <summary>
        /// Recipe entity id shown by the dialog. An id of 0 skips loading any image.
        /// </summary>
        private int                 mRecipeId;
        private int                 mTruckId;
        
        public override void Awake()
        {
            base.Awake();
        }
        
        void Start()
        {
            // OK only closes the dialog.
            mOkButton.onClick.AddListener(CloseDialog);
        }
        
        void OnDisable()
        {
        }

        public void SetRecipeId(int inTruckId, int inRecipeId)
        {
            mTruckId = inTruckId;
            mRecipeId = inRecipeId;
        }

        public override void SetupScene()
        {
            base.SetupScene();
            
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "cat_hlp_alt_desc");
			mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CAT_HLP_ALT_DESC"));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mOkText, "cat_hlp_alt_ok");
			mOkText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CAT_HLP_ALT_OK"));
			
            // Number of this recipe already cooked, read from the game state's cooked-recipes map.
            // It is 0 when the recipe is not in the map.
            int key = 0;
            if (SCGameStateManager.Instance.GetCookedRecipes().ContainsKey((uint)mRecipeId))
            {
                key = (int)SCGameStateManager.Instance.GetCookedRecipes()[(uint)mRecipeId];
            }
            
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHaveText, "cat_hlp_alt_hav", true);
            mHaveText.SetText(key.ToString());

            int reqCount = 0;
            reqCount = SCCateringOrderManager.Instance.GetRecipePerContainerCountForTruckIdAndRecipeId(mTruckId, mRecipeId);
            
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mNeedText, "cat_hlp_alt_ned", true);
            // The need label carries the leading slash, so the two labels read as have/need, for
            // example "2" and "/5".
            mNeedText.SetText("/" + reqCount.ToString());
			
			AnimationManager.Instance().LoadAnimationForElement(mGlowAnim, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1);
			// The sparkle animation is started straight away, with a null argument.
			ShowSparkleAnimation(null);

            SCGameEntity gameEntity = null;
            
            if (mRecipeId != 0)
            {
                gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)mRecipeId);
            }

            if (gameEntity != null)
            {
                if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                {
                    // Recipes are drawn in their completed cook state. The callback records each
                    // loaded texture name once in mLoadedTextureNames, the list inherited from the
                    // dialog base.
                    SCGameObjectManager.Instance.FillRecipeForElement(mRecipeImage, (int)gameEntity.GetEntityID(), SCCookStates.eSCCookStateComplete, true, (texObj) =>
                                                                      {
                        if (mLoadedTextureNames != null && texObj != null)
                        {
                            if (!mLoadedTextureNames.Contains(texObj.name))
                            {
                                mLoadedTextureNames.Add(texObj.name);
                            }

                        }
                    });
                }
                else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                {
                    // Farm items use the generic entity image loader. Entities of any other type
                    // leave the image as it is.
                    LoadEntityImageToElement(gameEntity, mRecipeImage);
                }
            }
        }
        public void ShowSparkleAnimation(object inObj)
        {
            AnimationManager.Instance().LoadAnimationForElement(mSparkleAnim, "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1);
        }
    };
};
