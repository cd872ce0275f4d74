/*
 * Privacy consent dialog. Awake wires the buttons once and SetupScene fills the localized text.
 * Accept records acceptance as true, saves user state, starts post-loading event setup and closes.
 * Any other close records acceptance as false first.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

namespace StarChef
{
	/////////////////////////////////////////////////////////////
	///
	/// GDPRDialog
	///
	/////////////////////////////////////////////////////////////

	// public
	public class GDPRDialog : DialogScene
	{
		#region Member Variables

		public Text mDescriptionText;
		public Button mAcceptButton;

		public Button mPrivacyPolicyButton;
		public Button mTermsAndConditionButton;
		public Button mCloseButton;

		public Text mAcceptBtnText;
		public Text mPrivacyPolicyBtnText;
		public Text mTermsAndConditionBtnText;

		#endregion

		#region Unity Functions

		public override void Awake()
		{
			base.Awake();

			// The close button is visible only when the game config allows the dialog to be
			// dismissed.
			mCloseButton.gameObject.SetActive(SCGameVariablesConfigManager.Instance().CanCloseGDPRDialog());

			mPrivacyPolicyButton.onClick.AddListener(delegate () {
                // Opens the localized policy page in a web view through the Prime31 Etcetera
                // Android plugin.
                EtceteraAndroid.showWebView(SCUtilities.GetLocalizedPolicyURL());
			});

			mTermsAndConditionButton.onClick.AddListener(delegate () {
                EtceteraAndroid.showWebView(SCUtilities.GetLocalizedTermsOfUseURL());
			});

			mAcceptButton.onClick.AddListener(delegate () {
				OnAcceptButtonClicked();
			});

			mCloseButton.onClick.AddListener(delegate () {
				CloseDialog();
			});
		}

		public override void SetupScene()
		{
			base.SetupScene();
			mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("GDPR_DESC_TEXT", string.Empty));
			mPrivacyPolicyBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("GDPR_PRVY_POLCY", string.Empty));
			mTermsAndConditionBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("GDPR_TERM_OF_USE", string.Empty));
			mAcceptBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("GDPR_ACCEPT", string.Empty));

		}
		#endregion
		#region Class Functions
		public void OnAcceptButtonClicked()
		{
			// The state is set before saving, so the saved user state includes the acceptance.
			SCUserDetailsManager.Instance.SetPrivacyPolicyAcceptedState(true);
			SCUserStateManager.Instance.SaveUserStateForPlayer(true, true);

			Initializer.Instance().InitializeEventsAfterLoading();

			// Calls base.CloseDialog directly, because the overridden CloseDialog would reset
			// acceptance to false.
			base.CloseDialog();
		}

		public override void CloseDialog()
		{
			// Every close except Accept marks the policy as not accepted.
			SCUserDetailsManager.Instance.SetPrivacyPolicyAcceptedState(false);
			base.CloseDialog();
		}

		#endregion
	}
}
