/*
 * Fills an achievement-unlocked popup from the achievement config looked up by id. SetupScene only
 * forwards to SetupAcheivementPopupScene, and an unknown id leaves every widget untouched. For a
 * known id, the header gets its style and localized text, the details text is hidden, the unlock
 * text is styled, and the icon is loaded when an image path is set.
 */
namespace StarChef
{
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class GCAcheivementPopupScene : DialogScene
    {
        public UnityEngine.UI.Text mHeaderText;
        public UnityEngine.UI.Text mDetailsText;
        public UnityEngine.UI.Text mAcheivementUnlockText;
        public UnityEngine.UI.Image mAcheivementIcon;

        private void Start()
        {
        }

        private void Initialize()
        {
        }

        public void SetupScene(string inAchievementId)
        {
            this.SetupAcheivementPopupScene(inAchievementId);
        }

        public void SetupAcheivementPopupScene(string inAchievementId)
        {
            SCAchievementInfo achievementInfoWithId = SCGameCenterConfig.Instance.GetAchievementInfoWithId(inAchievementId);
            if (achievementInfoWithId != null)
            {
                SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mHeaderText, "gc_ach_popup_header", false, false, false);
                string localizedStringForKey = CLocalizationManager.Instance().GetLocalizedStringForKey(achievementInfoWithId.GetHeaderId(), string.Empty);
                this.mHeaderText.SetText(localizedStringForKey);
                this.mDetailsText.gameObject.SetActive(false);
                SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mAcheivementUnlockText, "gc_ach_popup_hdr", false, false, false);
                string imagePath = achievementInfoWithId.GetImagePath();
                // An empty image path leaves the icon as it is in the layout.
                if (imagePath.Length > 0)
                {
                    UIUtilities.FillImage(this.mAcheivementIcon, imagePath, null, "gen_texture/", true);
                }
            }
        }
    }
}
