/*
 * Shows an information dialog. SetupScene styles three localized text blocks and sets the
 * localized OK label. The OK button, wired in Start, closes the dialog.
 */
namespace StarChef
{
	using UnityEngine;
	using UnityEngine.UI;

	public class StarFiveStatusDialog : DialogScene 
	{
		public Text mComingSoonText;
		public Text mDescriptionOne;
		public Text mDescriptionTwo;
		public Text mOkText;
		public Button mOkButton;

		/// <summary>
		/// Only delegates to the base Awake.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
		}

		void Start()
		{
			// Start runs once per enabled component, so CloseDialog is added as a listener once.
			this.mOkButton.onClick.AddListener(this.CloseDialog);
		}

		public override void SetupScene()
		{
			base.SetupScene();

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mComingSoonText, "str_fiv_stat_com_son", false, false, false);
			mComingSoonText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.STR_FIV_STAT_COM_SON, string.Empty));

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionOne, "str_fiv_stat_desc_1", false, false, false);
			mDescriptionOne.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.STR_FIV_STAT_DESC_1, string.Empty));

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionTwo, "str_fiv_stat_desc_2", false, false, false);
			mDescriptionTwo.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.STR_FIV_STAT_DESC_2, string.Empty));

			// The OK label gets localized text but, unlike the other three labels, no
			// ApplyTextToTextComponent style.
			mOkText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.OK, string.Empty));
		}
	}
}
