/*
 * Shows a dialog with a localized description that includes a service count. SetServiceCount has
 * to be called before SetupScene, because SetupScene formats the description with mServiceCount.
 * Awake wires the OK button, which plays a tap sound and closes the dialog.
 */
namespace StarChef
{
	using UnityEngine;
	using UnityEngine.UI;

	public class SpeedyServiceActive : DialogScene
	{
		public Text mOkText;
		public Text mHeaderText;
		public Text mDescriptionText;
        public Button mOkButton;

		/// <summary>
		/// Stays 0 if SetServiceCount is not called before SetupScene.
		/// </summary>
		protected int mServiceCount;

		public override void Awake()
		{
			base.Awake();

			// Awake runs once per component instance, so the OK handler is added only once.
			this.mOkButton.onClick.AddListener (() => 
			{
				this.OnOkButtonClick ();
			});
		}

		public void SetServiceCount(int inCount)
		{
			this.mServiceCount = inCount;
		}

		public override void SetupScene()
		{
			base.SetupScene();
			SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mOkText, "speedy_service_dlg_ok", false, false, false);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mHeaderText, "speedy_service_dlg_hdr", false, false, false);

			this.mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.SPEEDY_DLG_HDR, string.Empty));
			SCTextConfigManager.Instance().ApplyTextToTextComponent(this.mDescriptionText, "speedy_service_dlg_desc", false, false, false);

			string localizedDescriptionString = CLocalizationManager.Instance().GetLocalizedStringForKey(LocalizationKeyConstants.SPEEDY_DLG_DESC, string.Empty);
			// The count fills the localized format string; with a count of 3, the description
			// shows 3 in place of its placeholder.
			this.mDescriptionText.SetText(Neuron.CUtilities.CStringWithFormat(localizedDescriptionString, mServiceCount));
		}

		public void OnOkButtonClick()
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			this.CloseDialog();
		}
	}
}
