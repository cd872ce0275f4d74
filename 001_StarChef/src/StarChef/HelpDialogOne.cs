/*
 * Fills a help dialog with five numbered steps, each styled by the shared text config and given a
 * localized description, and wires its close button. SetupScene styles each text element before
 * setting its text; the cook label and header get only styling. Closing shows the help button
 * again before the dialog closes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class HelpDialogOne : DialogScene
    {
        public Text mHeader;

        public Text mIndexText1;
        public Text mIndexText2;
        public Text mIndexText3;
        public Text mIndexText4;
        public Text mIndexText5;

        public Text mOrderWheelHelpDesc;
        public Text mApplianceHelpDesc;
        public Text mStoreHelpDesc;
        public Text mCookHelpDesc;
        public Text mServeHelpDesc;
        public Text mCookText;

        public Button mCloseButton;

        /// <summary>
        /// Clears listeners added at runtime before adding the close handler, so a tap runs
        /// OnCloseButtonTapped once; with no button assigned, nothing is wired.
        /// </summary>
        private void Start()
        {
            if (mCloseButton != null)
            {
                mCloseButton.onClick.RemoveAllListeners();
                mCloseButton.onClick.AddListener(OnCloseButtonTapped);
            }
        }

        public override void SetupScene()
        {
            base.SetupScene();

            // Numbers 1 to 5 are fixed labels; each one gets the shared index style before its
            // digit is set.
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

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mOrderWheelHelpDesc, "help_description");
            mOrderWheelHelpDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_DESCRIPTION_1", string.Empty));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mApplianceHelpDesc, "help_description");
            mApplianceHelpDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_DESCRIPTION_2", string.Empty));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mStoreHelpDesc, "help_description");
            // The description keys jump from 2 to 5, so this dialog's third step uses description
            // 5; descriptions 3 and 4 are not shown here.
            mStoreHelpDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_DESCRIPTION_5", string.Empty));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mCookHelpDesc, "help_description");
            mCookHelpDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_DESCRIPTION_6", string.Empty));
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mServeHelpDesc, "help_description");
            mServeHelpDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HELP_DESCRIPTION_7", string.Empty));

            // The cook label and the header are only styled here; their text is not set by this
            // method.
            SCTextConfigManager.Instance().ApplyTextToTextComponent(mCookText, "rec_scene_cook");

            SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeader, "need_help_hdr");

        }


        /// <summary>
        /// Shows the help button again before closing, so it is back in place when the dialog goes
        /// away.
        /// </summary>
        public void OnCloseButtonTapped()
        {
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowHelpButton(true, true);
            CloseDialog();
        }
    }
}
