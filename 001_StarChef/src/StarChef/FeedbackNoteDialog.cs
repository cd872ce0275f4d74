/*
 * Shows a feedback note for a served recipe, along with the collectible and XP it earns.
 * SetupScene resets the stored ids, loads the recipe and collectible details, and then styles the
 * texts. LoadObjectDetailsFor picks one random line from the recipe's localized description and
 * shows the collectible's icon and count. The OK button, wired in Start, adds the XP, plays
 * collectible and XP collect animations from the icon's position, and closes the dialog.
 */
namespace StarChef
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class FeedbackNoteDialog : DialogScene
    {
        public UnityEngine.UI.Text mFeedbackText;
        public UnityEngine.UI.Text mDearChefText;
        public UnityEngine.UI.Text mFeedbackNoteText;
        public UnityEngine.UI.Text mGreadJobText;
        public UnityEngine.UI.Text mOkText;
        public UnityEngine.UI.Text mCollectibleText;
        public UnityEngine.UI.Image mCollectibleIcon;
        public UnityEngine.UI.Button mOkButton;
        private uint mSelectedRecipeId;
        private uint mSelectedCollectibleId;
        private int mCollectibleCount;
        private int mXpCount;

        private void Start()
        {
            this.mOkButton.onClick.AddListener(new UnityAction(this.OkButtonTapped));
        }

        private void Initialize()
        {
            this.mSelectedRecipeId = 0;
            this.mSelectedCollectibleId = 0;
            this.mCollectibleCount = 0;
        }

        public void SetupScene(uint inRecipeId, uint inCollectibleId, int inCount, int inXpCount, bool isQuick)
        {
            this.Initialize();
            this.LoadObjectDetailsFor(inRecipeId, inCollectibleId, inCount, inXpCount, isQuick);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mFeedbackText, "feedback_ui_cap_txt", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mDearChefText, "feedback_ui_header_txt", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mGreadJobText, "feedback_ui_footnote_txt", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mFeedbackNoteText, "feedback_ui_note_txt", false, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mCollectibleText, "feedback_ui_coll_txt", true, false, false);
            SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mOkText, "feedback_ui_ok_btn_txt", false, false, false);
        }

        public void LoadObjectDetailsFor(uint inRecipeId, uint inCollectibleId, int inCount, int inXpCount, bool isQuick)
        {
            this.mSelectedRecipeId = inRecipeId;
            this.mSelectedCollectibleId = inCollectibleId;
            this.mCollectibleCount = inCount;
            this.mXpCount = inXpCount;
            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(this.mSelectedRecipeId);
            string localizedStringForKey = CLocalizationManager.Instance().GetLocalizedStringForKey(gameEntity.GetDescription(), string.Empty);
            string separator = "|";
            // The localized description is split on "|" into candidate notes. If the split yields
            // none, the note text keeps whatever it already held.
            List<string> stringListFrom = SCUtilities.GetStringListFrom(localizedStringForKey, separator);
            if (stringListFrom.Count > 0)
            {
                // Unity's integer Random.Range excludes the maximum, so with three notes the index
                // is 0, 1 or 2.
                int index = UnityEngine.Random.Range(0, stringListFrom.Count);
                this.mFeedbackNoteText.SetText(stringListFrom[index]);
            }
            SCGameEntity entity2 = SCGameEntityManager.Instance.GetGameEntity(this.mSelectedCollectibleId);
            // The icon path is the image folder for the collectible's type and subtype, a slash,
            // and its first image name.
            string str3 = SCGameEntityManager.Instance.GetImagePath(entity2.GetEntityType(), (int) entity2.GetEntitySubType());
            str3 = str3 + "/" + entity2.GetImageName(0);
            UIUtilities.FillImage(this.mCollectibleIcon, str3, null, "gen_texture/", true);
            // Formats the count with group separators and no decimals, so 1500 shows as "+1,500"
            // under an English culture.
            this.mCollectibleText.SetText(string.Format("+{0:n0}", inCount));
        }

        public void OkButtonTapped()
        {
            SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
            // Both animations start from the collectible icon's world position. The XP is added to
            // the user only here, on the OK tap, before its animation is shown.
            userInterfaceScene.ShowCollectiblesCollectingAnimation(this.mCollectibleIcon.gameObject.transform.position, this.mSelectedCollectibleId, this.mCollectibleCount);
            SCUserDetailsManager.Instance.AddXP(this.mXpCount);
            userInterfaceScene.ShowXpCollectingAnimation(this.mCollectibleIcon.gameObject.transform.position, this.mXpCount, false, 0f, null);
            base.CloseDialog();
        }
    }
}
