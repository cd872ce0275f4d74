/*
 * Dialog that asks the player to pay coins to clean the parking lot. SetupScene fills the header,
 * the description and the coin price from the parking lot info. The button handler checks the
 * player's coin count: if it covers the price, it spends the coins, sets parking lot state 2, logs
 * a coin-sink event and closes. Otherwise it opens the coin store. Closing may first make a
 * pool-party render child visible again.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;
using System.Collections.Generic;

namespace StarChef
{	
	public class ParkingLotDirtyDialog : DialogScene
	{
		public Text m_HeaderText;
		public Text m_DescriptionText;
		public Text m_PopupCoinAmountText;
		public Button m_PopupButton;
		
		public ParkingLotDirtyDialog()
		{
			CanCloseDialogForOutsideTap = true;
			mBGColor = CGeometry.CRectMake(0,0,0,0);
		}
		
		/// <summary>
		/// The flag is set after base.Awake, so the value set here is the one that holds.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			PauseRenderMapOnDialogDisplay = false;
		}
		
		public override void SetupScene()
		{
			base.SetupScene();
			
			SCUserParkingLotInfo parkingInfo = SCUserDetailsManager.Instance.GetParkingLotInfo();
			GameObject_Ext.SetText(m_HeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("PP_DIRTY_HD", string.Empty));
			GameObject_Ext.SetText(m_DescriptionText, CLocalizationManager.Instance().GetLocalizedStringForKey("PP_DIRTY_DESC", string.Empty));
			// The n0 format adds group separators and no decimals; for example, 12500 shows as
			// 12,500 in a culture that groups with commas.
			GameObject_Ext.SetText(m_PopupCoinAmountText, string.Format("{0:n0}", parkingInfo.GetMaintenanceCoins()));
			
			// Clearing the listeners first keeps a repeated SetupScene from attaching the click
			// handler twice.
			m_PopupButton.onClick.RemoveAllListeners();
			m_PopupButton.onClick.AddListener(()=>{ OnPopupButtonClick(m_PopupButton.gameObject); } );
		}
		
		/// <summary>
		/// When the pool party is in state 5, the first game object of entity 10171 gets its tagged
		/// child 11561 shown again before the base close runs.
		/// </summary>
		public override void CloseDialog()
		{
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			if(poolPartyInfo.GetState() == 5)
			{
				List<SCGameObject> entityGameObject = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10171);
				if(entityGameObject.Count > 0)
				{
					SCGameObject gameObject = entityGameObject[0];
					CRenderElement renderElement = gameObject.GetRenderElementRef();
					CRenderElement poolParty = renderElement.ChildWithTag(11561);
					if(poolParty != null)
					{
						if(!poolParty.IsVisible())
						{
							poolParty.SetIsVisible(true);
						}
					}
				}
			}
			base.CloseDialog();
		}
		
		public void OnPopupButtonClick(GameObject inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			
			SCUserParkingLotInfo parkingInfo = SCUserDetailsManager.Instance.GetParkingLotInfo();
			int dirtCost = parkingInfo.GetMaintenanceCoins();
			// The price is read again on tap. For example, a price of 500 with 400 coins sends the
			// player to the coin store and leaves the parking lot state unchanged.
			if(dirtCost <= SCUserDetailsManager.Instance.GetCoinsCount())
			{
				SCUserDetailsManager.Instance.SpendCoins(dirtCost);
				SCParkingLotManager.Instance.SetParkingLotState(2);
				
				SCEventManager.Instance.SendCoinSinksByLevelEvent(11, dirtCost);
				CloseDialog();
			}
			else
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCoins);
			}
		}
	}
}
