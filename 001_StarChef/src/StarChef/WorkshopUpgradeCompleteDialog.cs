/*
 * Shows the result of a finished workshop upgrade for one entity and plays a chained reveal
 * animation. SetEnityID stores the entity id. SetupScene must run after it, because it uses that
 * id to read the entity's level, its upgrade benefit and the maximum level, and then fills the
 * texts, images and progress bar. DialogShowComplete starts the animation chain: header drop,
 * element pop-ups, badge, progress fill, benefit text and finally the OK button. OnOKButtonTapped
 * cancels the tweens, shows the VIP money-back dialog again if SetupScene hid it, and closes the
 * dialog.
 */
using Neuron;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class WorkshopUpgradeCompleteDialog : DialogScene
    {
        public Text mHeaderText;
        public Text mApplianceNameText;
        public Image mGlow;
        public Image mApplianceImage;
        public Text mDescText;
        public Text mBenefitText;
        public Button mOkBtn;
        public Text mOkBtnText;
        public GameObject mStarAnimGO;
        public GameObject mBadgeAnimObj;
        public GameObject mBenifitTextAnim;
        public GameObject mBenifitTextHolder;
        public Text mUpgradeBenifitPercentText;
        public Image mUpgradeBenifitTypeImg;
        public GameObject mLevelProgressHolder;
        public GameObject mLevelProgressbar;
        public Image mProgressImg;
        public Text mUpgradeLeveInfoTxt;
        public Image mBadgeImg;

        /// <summary>
        /// The entity's current level, used as the progress numerator. SetEnityID gives it a
        /// default that SetupScene replaces.
        /// </summary>
        int mBadgeLevel;
        int mEntityID;
        SCGameEntity mEntity;
        int mMaxBadgeLevel;
        /// <summary>
        /// Benefit value as display text. It gets a "%" suffix for every benefit type except
        /// eSlots.
        /// </summary>
        string mUpgradeBenefitPercent;
        /// <summary>
        /// Spine graphic taken from mBenifitTextAnim in SetupScene and driven by
        /// ShowBenifitTxtAnim.
        /// </summary>
        SkeletonGraphic mSpineAnim;

        // Use this for initialization
        void Start()
        {
            if (mOkBtn != null)
            {
                // Clearing existing listeners first leaves OnOKButtonTapped as the only click
                // handler.
                mOkBtn.onClick.RemoveAllListeners();
                mOkBtn.onClick.AddListener(OnOKButtonTapped);
            }

            // The benefit Spine object stays hidden until ShowBenifitTxtAnim turns it on late in
            // the chain.
            mBenifitTextAnim.SetActive(false);
        }

        /// <summary>
        /// Call this before SetupScene, which looks up the entity by mEntityID. The level and
        /// percent set here are defaults that SetupScene overwrites.
        /// </summary>
        public void SetEnityID(int inEntityID)
        {
            mEntityID = inEntityID;
            mBadgeLevel = 1;
            mUpgradeBenefitPercent = "2";
        }

        public override void SetupScene()
        {
            base.SetupScene();
            mSpineAnim = mBenifitTextAnim.GetComponent<SkeletonGraphic>();
            mApplianceImage.preserveAspect = true;
            mUpgradeBenifitTypeImg.preserveAspect = true;
            // The VIP money-back dialog is hidden while this one is shown, and OnOKButtonTapped
            // reactivates it.
            VIPMoneyBackDialog moneyBackDialog = SceneHandler.Instance().GetDialogScene<VIPMoneyBackDialog>(SceneHandler.SceneType.VIPMoneyBackDialog);
            if (moneyBackDialog != null && moneyBackDialog.gameObject.activeSelf)
            {
                moneyBackDialog.gameObject.SetActive(false);
            }

            mEntity = SCGameEntityManager.Instance.GetGameEntity((uint)mEntityID);
            var _levelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId(mEntityID);
            mBadgeLevel = _levelInfo.GetEntityLevel();
            // The entity must be an SCTiledGameEntity. Otherwise the as-cast gives null and this
            // call throws. The upgrade info for the current level supplies the benefit value.
            var _levelInfoUpgradeLevel = (mEntity as SCTiledGameEntity).GetEntityLevelUpgradeInfoForLevel(mBadgeLevel);
            mUpgradeBenefitPercent = _levelInfoUpgradeLevel.GetBenifitPercent().ToString();
            mMaxBadgeLevel = SCGameVariablesConfigManager.Instance().GetWorkShopMaxUpgradeLevels();

            // The OK button stays hidden until ShowButtonPopAnim, the last step of the animation
            // chain.
            mOkBtn.gameObject.SetActive(false);
            mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FCTRY_UPD_CMPLTD_HDR"));

            //This is a special case in the context of upgrades:we need a common languatge key for both appliance and 
            //fridge shelf entities.Since there is no other option,this solution was suggested.
            string entityLocID = mEntity.GetEntityName();
            // The same id also selects the soil layer keys in GetDescKeys.
            if(mEntityID == 4014)
            {
                entityLocID = "SOIL_LAYER";
            }
            string uiTextName = CLocalizationManager.Instance().GetLocalizedStringForKey(entityLocID);
            mApplianceNameText.SetText(uiTextName);

            mOkBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK"));

            var _type = SCWorkshopManager.Instance().GetBenifitTypeForEntity(mEntityID);
            // For eSlots the number is shown bare, for example 3. Every other benefit type shows
            // it with a percent sign, for example 3%.
            if (_type == WorkshopUpgradeBenifitType.eSlots)
            {
                mUpgradeBenifitPercentText.SetText(mUpgradeBenefitPercent);
            }
            else
            {
                mUpgradeBenifitPercentText.SetText(mUpgradeBenefitPercent + "%");
            }
            var benifitType = SCWorkshopManager.Instance().GetBenifitTypeImagePathForId(mEntityID);
            mUpgradeBenifitTypeImg.preserveAspect = true;
            UIUtilities.FillImage(mUpgradeBenifitTypeImg, benifitType);

            // Index 0 is the description key and index 1 the benefit key. Both are empty strings
            // for entities GetDescKeys does not match.
            List<string> _locIDs = GetDescKeys();

            // The localized description of the entity is inserted into the FCTRY_UPD_DESC format
            // string.
            var descUpdateValue = CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("FCTRY_UPD_DESC"), CLocalizationManager.Instance().GetLocalizedStringForKey(_locIDs[0]));

            // By default the benefit sentence uses the entity's total benefit at its current
            // level.
            var benefitUpdateValue = CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey(_locIDs[1]), mUpgradeBenefitPercent);

            // For slot upgrades the sentence shows only the gain over the previous level. For
            // example, a benefit of 5 at level 3 and 3 at level 2 gives 2. At level 1, or when the
            // previous level has no info, the full value is used.
            if (_type == WorkshopUpgradeBenifitType.eSlots)
            {
                int value = _levelInfoUpgradeLevel.GetBenifitPercent();
                if (mBadgeLevel > 1)
                {
                    var levelInfoUpgradeLevel = (mEntity as SCTiledGameEntity).GetEntityLevelUpgradeInfoForLevel(mBadgeLevel - 1);
                    if (levelInfoUpgradeLevel != null)
                    {
                        value = _levelInfoUpgradeLevel.GetBenifitPercent() - levelInfoUpgradeLevel.GetBenifitPercent();
                    }
                    mUpgradeBenefitPercent = _levelInfoUpgradeLevel.GetBenifitPercent().ToString();
                }
                benefitUpdateValue = CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey(_locIDs[1]), value.ToString());
            }

            mDescText.SetText(descUpdateValue);
            mBenefitText.SetText(benefitUpdateValue);

            // fill appliance image with entity ID from scene data
            if (mEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance && mEntity.GetEntitySubType() == 1)
            {
                mApplianceImage.color = Color.clear;
                LoadEntityImageToElement(mEntity, mApplianceImage, false, "wrkcomplete/");
            }
            else
            {
                var imagePath = SCWorkshopManager.Instance().GetWorkshopEntityImagePathForID((uint)mEntityID);
                UIUtilities.FillImageFromResources(mApplianceImage, imagePath);
            }

            // The holder is visible but the bar and badge stay hidden until FillProgressBar and
            // ShowProgressBarAnim reveal them.
            mLevelProgressHolder.SetActive(true);
            mLevelProgressbar.SetActive(false);
            mBadgeImg.gameObject.SetActive(false);
            // The fill ratio is preset to the final value, for example level 3 of 10 gives 0.3 and
            // the label "3/10". ShowProgressBarAnim later animates it again from 0.
            mProgressImg.fillAmount = (float)mBadgeLevel / (float)mMaxBadgeLevel;
            mUpgradeLeveInfoTxt.SetText(mBadgeLevel.ToString() + "/" + mMaxBadgeLevel.ToString());
        }

        /// <summary>
        /// The base call always receives null, whatever inObject was. Showing the dialog then
        /// starts the header animation and turns on the star glow object.
        /// </summary>
        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(null);
            ShowHeaderDropAnim();
            mStarAnimGO.gameObject.SetActive(true);
        }

        /// <summary>
        /// The header starts at 1.7x scale. After a 0.5s delay it is activated and eases back to 1
        /// over 0.5s with a slight overshoot. When it finishes, it hands off to
        /// ShowCharacterPopAnim.
        /// </summary>
        public void ShowHeaderDropAnim()
        {
            var component = mHeaderText.gameObject.GetComponent<RectTransform>();
            float _startScale = 1.7f;
            component.localScale = new Vector3(_startScale, _startScale, _startScale);
            LeanTween.scale(mHeaderText.gameObject, new Vector3(1, 1, 1), .5f).setEase(LeanTweenType.easeOutBack).setDelay(0.5f).setOnStart(() =>
            {
                mHeaderText.gameObject.SetActive(true);
            }).setOnComplete(() =>
            {
                ShowCharacterPopAnim();
            });
        }

        /// <summary>
        /// A clone of the badge animator object plays over the real badge while the real badge is
        /// hidden. After the clone's first clip length has passed, the real badge returns, the
        /// clone is destroyed and the progress bar animation starts.
        /// </summary>
        public void FillProgressBar()
        {
            var dupBadgeObj = Instantiate(mBadgeAnimObj);
            UIUtilities.FillImage(dupBadgeObj.GetComponent<Image>(), "assets/images/ui_graphics/workshop_scene/factory_medal");
            // The clone is parented to the dialog. Local scale is then reset to one, because
            // SetParent keeps the world scale and would otherwise change the local scale.
            dupBadgeObj.transform.SetParent(gameObject.transform);
            dupBadgeObj.transform.GetComponent<RectTransform>().position = mBadgeImg.GetComponent<RectTransform>().transform.position;
            dupBadgeObj.transform.localScale = Vector3.one;
            mBadgeImg.gameObject.SetActive(false);
            var anim = dupBadgeObj.GetComponent<Animator>();
            // The duration of the animator's first clip sets the wait before the real badge is
            // restored.
            var clip = anim.runtimeAnimatorController.animationClips[0];
            var length = clip.length;
            clip.wrapMode = WrapMode.Once;
            LeanTween.delayedCall(length, () =>
            {
                // The delayed call can run after the dialog is destroyed. Unity's null check on
                // the destroyed Image then skips the rest.
                if (mBadgeImg != null)
                {
                    UIUtilities.FillImage(mBadgeImg, "assets/images/ui_graphics/workshop_scene/factory_medal");
                    mBadgeImg.gameObject.SetActive(true);
                    LeanTween.cancel(mBadgeImg.gameObject);
                    Destroy(dupBadgeObj);
                    ShowProgressBarAnim();
                }
            });
        }

        /// <summary>
        /// The bar fades in over 0.1s while the fill tweens from 0 to level/max. The fill takes
        /// 0.5s when the ratio is at least 0.5 and 0.3s otherwise, so 6/10 takes 0.5s and 2/10
        /// takes 0.3s. On completion the benefit text is shown.
        /// </summary>
        private void ShowProgressBarAnim()
        {
            mLevelProgressbar.SetActive(true);
            mLevelProgressbar.SetAlpha(0);
            LeanTween.alpha(mLevelProgressbar.GetComponent<RectTransform>(), 1, .1f);
            float _endAmount = (float)mBadgeLevel / (float)mMaxBadgeLevel;
            LeanTween.value(0, _endAmount, _endAmount >= 0.5f ? 0.5f : 0.3f).setEase(LeanTweenType.linear).setOnUpdate((float val) =>
            {
                mProgressImg.fillAmount = val;

            }).setOnComplete(() =>
            {
                ShowBenifitTxtAnim();
            });
        }

        /// <summary>
        /// After a 1s delay the benefit holder scales from 6 to 1 in 0.1s while fading in, then
        /// pulses to 1.2 and back in 0.05s each. After that, track 0 of the Spine animation
        /// switches to a repeating "loop" and the OK button pops in.
        /// </summary>
        private void ShowBenifitTxtAnim()
        {
            mBenifitTextAnim.SetActive(true);
            var currTrack = mSpineAnim.AnimationState.GetCurrent(0);
            float animLen = currTrack.Animation.Duration;
            LeanTween.delayedCall(1, () =>
            {
                mBenifitTextHolder.transform.localScale = new Vector3(6, 6, 6);
                mBenifitTextHolder.SetActive(true);
                mBenifitTextHolder.SetAlpha(0);
                LeanTween.alpha(mBenifitTextHolder.GetComponent<RectTransform>(), 1, .05f);
                LeanTween.scale(mBenifitTextHolder, new Vector3(1, 1, 1), .1f).setOnComplete(() =>
                {
                    LeanTween.scale(mBenifitTextHolder, new Vector3(1.2f, 1.2f, 1.2f), .05f).setOnComplete(() =>
                    {
                        LeanTween.scale(mBenifitTextHolder, new Vector3(1, 1, 1), .05f).setOnComplete(() =>
                        {
                            mSpineAnim.AnimationState.SetAnimation(0, "loop", true);
                            ShowButtonPopAnim();
                        });
                    });
                });
            });
        }

        /// <summary>
        /// Only the benefit text's pop-up passes a completion callback, so the chain continues to
        /// the progress bar after that element finishes.
        /// </summary>
        public void ShowCharacterPopAnim()
        {
            mApplianceNameText.gameObject.SetActive(true);
            AnimationManager.Instance().LoadGuideAnimationForElement(mApplianceNameText.gameObject, "guide/pop_up_anim", false);

            mGlow.gameObject.SetActive(true);
            AnimationManager.Instance().LoadGuideAnimationForElement(mGlow.gameObject, "guide/pop_up_anim", false);

            mApplianceImage.gameObject.SetActive(true);
            AnimationManager.Instance().LoadGuideAnimationForElement(mApplianceImage.gameObject, "guide/pop_up_anim", false);

            mDescText.gameObject.SetActive(true);
            mBenefitText.gameObject.SetActive(true);
            AnimationManager.Instance().LoadGuideAnimationForElement(mDescText.gameObject, "guide/pop_up_anim", false);
            AnimationManager.Instance().LoadGuideAnimationForElement(mBenefitText.gameObject, "guide/pop_up_anim", false, ShowFillProgressBarAnim);
            AnimationManager.Instance().LoadAnimationForElement(mStarAnimGO, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null);
        }
        /// <summary>
        /// The callback argument is ignored. FillProgressBar runs after a 0.1s delay.
        /// </summary>
        public void ShowFillProgressBarAnim(object obj)
        {
            LeanTween.delayedCall(0.1f, () =>
            {
                FillProgressBar();
            });
        }

        /// <summary>
        /// Final step of the chain. The glow switches to a repeating resize animation and the OK
        /// button pops in.
        /// </summary>
        public void ShowButtonPopAnim()
        {
            mOkBtn.gameObject.SetActive(true);
            ShowGlowAnim();
            AnimationManager.Instance().LoadGuideAnimationForElement(mOkBtn.gameObject, "guide/pop_up_anim", false);
        }

        public void ShowGlowAnim()
        {
            AnimationManager.Instance().LoadGuideAnimationForElement(mGlow.gameObject, "guide/button_resize_anim", true);
        }

        /// <summary>
        /// Cancelling the tweens on these objects stops pending callbacks on them from running once
        /// the dialog closes.
        /// </summary>
        public void OnOKButtonTapped()
        {
            LeanTween.cancel(mHeaderText.gameObject);
            LeanTween.cancel(mApplianceNameText.gameObject);
            LeanTween.cancel(mGlow.gameObject);
            LeanTween.cancel(mApplianceImage.gameObject);
            LeanTween.cancel(mDescText.gameObject);
            LeanTween.cancel(mBenefitText.gameObject);
            LeanTween.cancel(mOkBtn.gameObject);
            // Tutorial step 366 is shown only if the player has not completed it yet.
            if (!SCTutorialManager.Instance().IsTutorialStepCompleted(366))
            {
                SCTutorialManager.Instance().ShowTutorialStep(366);
            }

            SCAudioManager.SC_PLAY_SFX("tap");

            VIPMoneyBackDialog moneyBackDialog = SceneHandler.Instance().GetDialogScene<VIPMoneyBackDialog>(SceneHandler.SceneType.VIPMoneyBackDialog);
            if (moneyBackDialog != null && !moneyBackDialog.gameObject.activeSelf)
            {
                moneyBackDialog.gameObject.SetActive(true);
            }
            SCGameObjectManager.Instance.CheckAndShowWorkshopProfilePic();
            CloseDialog();
        }

        /// <summary>
        /// Returns two keys: the description key at index 0 and the benefit key at index 1.
        /// Appliances of subtype 1 or 5 share one pair, and four specific entity ids have their own
        /// pairs. Any other entity gets two empty strings, which SetupScene still passes to
        /// localization.
        /// </summary>
        public List<string> GetDescKeys()
        {
            var subType = mEntity.GetEntitySubType();
            string _benefitLocKey = string.Empty;
            string _applianceDescKey = string.Empty;
            List<string> _keys = new List<string>();
            if (mEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance && (subType == 1 || subType == 5))
            {
                _applianceDescKey = "APPLNCE_S";
                _benefitLocKey = "APP_UPG_BNFT";
            }
            else
            {
                if (mEntityID == 4014)
                {
                    _applianceDescKey = "SOIL_LYR_S";
                    _benefitLocKey = "SOIL_UPG_BNFT";
                }
                else if (mEntityID == 4001)
                {
                    _applianceDescKey = "SOIL_PLT_S";
                    _benefitLocKey = "SOIL_UPG_BNFT";
                }
                else if (mEntityID == 10107)
                {
                    _applianceDescKey = "CTR_TRK_S";
                    _benefitLocKey = "CTR_TRK_UPG_BNFT";
                }
                else if (mEntityID == 10087)
                {
                    _applianceDescKey = "FOOD_TRK_S";
                    _benefitLocKey = "FOOD_TRK_UPG_BNFT";
                }
            }

            // On the empty list, inserting at 0 and then at 1 keeps the order that SetupScene
            // reads by index.
            _keys.Insert(0, _applianceDescKey);
            _keys.Insert(1, _benefitLocKey);
            return _keys;
        }
    }
}
