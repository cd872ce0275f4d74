/*
 * Fills a seven-step help dialog, adding soil and seed steps to the layout of the five-step one,
 * and wires its close button. SetupScene styles each text element with the shared text config and
 * then sets its number or localized description; descriptions 1 to 7 map in order to the seven
 * description fields. The cook label and header are styled but get no text here. Closing shows the
 * help button again and then closes the dialog through the base dialog.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class HelpDialogTwo : DialogScene
    {
        public Text mHeader;

        public Text mIndexText1;
        public Text mIndexText2;
        public Text mIndexText3;
        public Text mIndexText4;
        public Text mIndexText5;
        public Text mIndexText6;
        public Text mIndexText7;

        public Text mOrderWheelHelpDesc;
        public Text mApplicanceHelpDesc;
        public Text mSoilHelpDesc;
        public Text mSeedHelpDesc;
        public Text mStoreHelpDesc;
        public Text mCookHelpDesc;
        public Text mServeHelpDesc;
        public Text mCookText;

        public Button mCloseButton;

        /// <summary>
        /// Adds the close handler without clearing the button's listeners first, so any listener
        /// added earlier at runtime also runs on tap; with no button assigned, nothing is wired.
        /// </summary>
        private void Start()
        {
            if (mCloseButton != null)
            {
                mCloseButton.onClick.AddListener(OnCloseButtonTapped);
            }
        }

        public override void SetupScene()
        {
            base.SetupScene();

            // Each index label gets the shared style before its digit is set; the digits 1 to 7
            // are fixed and follow the on-screen order of the steps.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mIndexText1, "help_index_no");
            mIndexText1.SetText("1");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mIndexText2, "help_index_no");
            mIndexText2.SetText("2");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mIndexText3, "help_index_no");
            mIndexText3.SetText("3");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mIndexText4, "help_index_no");
            mIndexText4.SetText("4");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mIndexText5, "help_index_no");
            mIndexText5.SetText("5");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mIndexText6, "help_index_no");
            mIndexText6.SetText("6");
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mIndexText7, "help_index_no");
            mIndexText7.SetText("7");

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mOrderWheelHelpDesc, "help_description");
            mOrderWheelHelpDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_DESCRIPTION_1", string.Empty));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mApplicanceHelpDesc, "help_description");
            mApplicanceHelpDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_DESCRIPTION_2", string.Empty));
            // The soil and seed steps use descriptions 3 and 4, which sit between the appliance
            // step and the store step, so every key from 1 to 7 is used once.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mSoilHelpDesc, "help_description");
            mSoilHelpDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_DESCRIPTION_3", string.Empty));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mSeedHelpDesc, "help_description");
            mSeedHelpDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_DESCRIPTION_4", string.Empty));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreHelpDesc, "help_description");
            mStoreHelpDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_DESCRIPTION_5", string.Empty));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mCookHelpDesc, "help_description");
            mCookHelpDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_DESCRIPTION_6", string.Empty));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mServeHelpDesc, "help_description");
            mServeHelpDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_DESCRIPTION_7", string.Empty));

            // The cook label and the header are only styled; their text is not set by this method.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mCookText, "rec_scene_cook");

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeader, "need_help_hdr");

        }


        /// <summary>
        /// Shows the help button again before calling CloseDialog, so it is visible once more after
        /// the dialog closes.
        /// </summary>
        public void OnCloseButtonTapped()
        {
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowHelpButton(true, true);
            CloseDialog();
        }

    }
}
