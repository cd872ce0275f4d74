using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    /// <summary>
    /// Twin of WorkshopUpgradeCompleteDialog for the academy: shown when a character's training
    /// ends, with the character, its new badge level and its bonus; OK closes it.
    /// </summary>
    public class AcademyTrainingCompletedDialog : DialogScene
    {
        public Text mHeaderText;
        public Text mCharacterNameText;
        public Image mCharacterImage;
        public Text mBenefitText;
        public Text mUpgradeLeveInfoTxt;
        public Button mOkBtn;
        public Text mOkBtnText;

        int mEntityID;

        void Start()
        {
            if (mOkBtn != null)
            {
                mOkBtn.onClick.RemoveAllListeners();
                mOkBtn.onClick.AddListener(CloseDialog);
            }
        }

        /// <summary>
        /// Must be called before SetupScene, which reads the entity.
        /// </summary>
        public void SetEnityID(int inEntityID)
        {
            mEntityID = inEntityID;
        }

        public override void SetupScene()
        {
            base.SetupScene();
            SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)mEntityID);
            int badgeLevel = SCGameStateManager.Instance.GetEntityLevelInfoForId(mEntityID).GetEntityLevel();

            mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ACDMY_TRAINED"));
            mCharacterNameText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(entity.GetEntityName()));
            UIUtilities.FillImageFromResources(mCharacterImage, SCAcademyManager.Instance().GetAcademyProfileImagePathForID((uint)mEntityID));
            mUpgradeLeveInfoTxt.SetText(badgeLevel.ToString());
            mBenefitText.SetText(SCAcademyManager.Instance().GetBonusPerForEntityWithId(mEntityID) + "%");
            mOkBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK"));
        }
    }
}
