using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    /// <summary>
    /// The academy's twin of WorkshopUpgradeCompleteDialog, shown when a character finishes its
    /// training: the trainee, the level badges it has now and the benefit of that level. The
    /// pieces pop in one after another and the OK button comes last.
    /// </summary>
    public class AcademyTrainingCompletedDialog : DialogScene
    {
        public Text mHeaderText;
        public Text mTraineeNameText;
        public Image mGlow;
        public Image mTraineeImage;
        public Text mDescText;
        public Text mUpgradeBenifitPercentText;
        public Image mUpgradeBenifitTypeImg;
        public GameObject[] mBadgeMedals;
        public Button mOkBtn;
        public Text mOkBtnText;
        public GameObject mStarAnimGO;

        int mEntityID;
        int mBadgeLevel;

        void Start()
        {
            if (mOkBtn != null)
            {
                mOkBtn.onClick.RemoveAllListeners();
                mOkBtn.onClick.AddListener(OnOKButtonTapped);
            }
        }

        /// <summary>
        /// Must be called before SetupScene, which reads the trainee from this ID.
        /// </summary>
        public void SetEnityID(int inEntityID)
        {
            mEntityID = inEntityID;
        }

        public override void SetupScene()
        {
            base.SetupScene();
            SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)mEntityID);
            SCEntityLevelInfo levelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId(mEntityID);
            mBadgeLevel = (levelInfo != null) ? levelInfo.GetEntityLevel() : 0;

            mOkBtn.gameObject.SetActive(false);
            mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ACDMY_TRN_CMPLTD_HDR"));
            mOkBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK"));

            string traineeName = CLocalizationManager.Instance().GetLocalizedStringForKey(entity.GetEntityName());
            mTraineeNameText.SetText(traineeName);
            mDescText.SetText(CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("ACDMY_TRN_CMPLTD_DESC"), traineeName, mBadgeLevel));

            mTraineeImage.preserveAspect = true;
            UIUtilities.FillImage(mTraineeImage, SCAcademyManager.Instance().GetAcademyProfileImagePathForID((uint)mEntityID));

            // One medal for each level reached, e.g. three of five after the third training.
            for (int i = 0; i < mBadgeMedals.Length; i++)
            {
                mBadgeMedals[i].SetActive(i < mBadgeLevel);
            }

            // The benefit shown is the total of the level just reached, as the list item shows it.
            SCEntityLevelUpgradeInfo upgradeInfo = ((SCTiledGameEntity)entity).GetEntityLevelUpgradeInfoForLevel(mBadgeLevel);
            int benifitPercent = (upgradeInfo != null) ? upgradeInfo.GetBenifitPercent() : 0;
            mUpgradeBenifitPercentText.SetText("+" + benifitPercent + "%");

            mUpgradeBenifitTypeImg.preserveAspect = true;
            switch (SCAcademyManager.Instance().GetBenifitTypeForEntity(mEntityID))
            {
            case AcademyUpgradeBenifitType.eXPs:
                UIUtilities.FillImage(mUpgradeBenifitTypeImg, "assets/images/ui_graphics/gameplay_scene/xp_icon.png");
                break;
            case AcademyUpgradeBenifitType.eTimeReduction:
                UIUtilities.FillImage(mUpgradeBenifitTypeImg, "assets/images/ui_graphics/academy_scene/academy_joe_icon.png");
                break;
            case AcademyUpgradeBenifitType.eFortuneHutChanceIncrease:
                UIUtilities.FillImage(mUpgradeBenifitTypeImg, "assets/images/ui_graphics/academy_scene/academy_bowl_icon.png");
                break;
            default:
                // Coins keep the coin icon the prefab holds.
                break;
            }
        }

        public override void DialogShowComplete(object inObject)
        {
            base.DialogShowComplete(null);
            mStarAnimGO.SetActive(true);
            AnimationManager.Instance().LoadAnimationForElement(mStarAnimGO, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null);

            AnimationManager.Instance().LoadGuideAnimationForElement(mTraineeNameText.gameObject, "guide/pop_up_anim", false);
            AnimationManager.Instance().LoadGuideAnimationForElement(mGlow.gameObject, "guide/pop_up_anim", false);
            AnimationManager.Instance().LoadGuideAnimationForElement(mTraineeImage.gameObject, "guide/pop_up_anim", false);
            // Only the last pop-in carries the callback that brings in the OK button.
            AnimationManager.Instance().LoadGuideAnimationForElement(mDescText.gameObject, "guide/pop_up_anim", false, ShowButtonPopAnim);
        }

        public void ShowButtonPopAnim(object inObject)
        {
            mOkBtn.gameObject.SetActive(true);
            AnimationManager.Instance().LoadGuideAnimationForElement(mGlow.gameObject, "guide/button_resize_anim", true);
            AnimationManager.Instance().LoadGuideAnimationForElement(mOkBtn.gameObject, "guide/pop_up_anim", false);
        }

        public void OnOKButtonTapped()
        {
            LeanTween.cancel(mTraineeNameText.gameObject);
            LeanTween.cancel(mGlow.gameObject);
            LeanTween.cancel(mTraineeImage.gameObject);
            LeanTween.cancel(mDescText.gameObject);
            LeanTween.cancel(mOkBtn.gameObject);
            // Step 356 follows the first training and leads on to the workshop tutorial, as step
            // 366 does after the first workshop upgrade.
            if (!SCTutorialManager.Instance().IsTutorialStepCompleted(356))
            {
                SCTutorialManager.Instance().ShowTutorialStep(356);
            }

            SCAudioManager.SC_PLAY_SFX("tap");
            SCGameObjectManager.Instance.CheckAndShowAcademyProfilePic();
            CloseDialog();
        }
    }
}
