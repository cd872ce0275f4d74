/*
 * Shows a dialog asking the player to pay the pool party's maintenance cost in coins. SetupScene
 * fills the header and description from localization keys, shows the coin cost from the user's
 * pool party info, and wires the button. The button spends the coins and sets party state 6 when
 * the player has enough, or opens the coin store otherwise. On close, if the party state is 5, a
 * tagged child render element of the first object with entity id 10171 is made visible again
 * before the base close runs.
 */
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class PoolPartyDirtyDialog : DialogScene
	{
		public Text m_HeaderText;

		public Text m_DescriptionText;

		public Text m_PopupCoinAmountText;

		public Button m_PopupButton;

		public PoolPartyDirtyDialog()
		{
			CanCloseDialogForOutsideTap = true;
			mBGColor = CGeometry.CRectMake(0f, 0f, 0f, 0f);
		}

		public override void Awake()
		{
			base.Awake();
			PauseRenderMapOnDialogDisplay = false;
		}

		public override void SetupScene()
		{
			base.SetupScene();
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			GameObject_Ext.SetText(m_HeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("PP_DIRTY_HD", string.Empty));
			GameObject_Ext.SetText(m_DescriptionText, CLocalizationManager.Instance().GetLocalizedStringForKey("PP_DIRTY_DESC", string.Empty));
			// The "{0:n0}" format adds group separators and drops decimals; for example, 12500
			// becomes "12,500" under an English culture.
			GameObject_Ext.SetText(m_PopupCoinAmountText, string.Format("{0:n0}", poolPartyInfo.GetMaintenanceCoins()));
			// Old listeners are cleared first, so running SetupScene again leaves one handler and
			// a tap does not charge twice.
			m_PopupButton.onClick.RemoveAllListeners();
			m_PopupButton.onClick.AddListener(delegate
			{
				OnPopupButtonClick(m_PopupButton.gameObject);
			});
		}

		public override void CloseDialog()
		{
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			// The tagged element is restored only in state 5. Any other state leaves the scene as
			// it is and goes straight to the base close.
			if (poolPartyInfo.GetState() == 5)
			{
				var gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171u);
				if (gameObjectsOfEntityId.Count > 0)
				{
					SCGameObject sCGameObject = gameObjectsOfEntityId[0];
					CRenderElement renderElementRef = sCGameObject.GetRenderElementRef();
					CRenderElement cRenderElement = renderElementRef.ChildWithTag(11561);
					// The element is only switched on if it exists and is hidden, so a missing tag
					// or an already visible element is left untouched.
					if (cRenderElement != null && !cRenderElement.IsVisible())
					{
						cRenderElement.SetIsVisible(true);
					}
				}
			}
			base.CloseDialog();
		}

		public void OnPopupButtonClick(GameObject inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			int maintenanceCoins = poolPartyInfo.GetMaintenanceCoins();
			// An equal balance is enough: a cost of 500 with 500 coins spends down to zero.
			if (maintenanceCoins <= SCUserDetailsManager.Instance.GetCoinsCount())
			{
				SCUserDetailsManager.Instance.SpendCoins(maintenanceCoins);
				SCPoolPartyManager.Instance.SetPartyState(6);
				CloseDialog();
			}
			else
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCoins);
			}
		}
	}
}
