/*
 * Dialog that shows a running parking-lot maintenance timer and lets the player finish it at once
 * for cash. SetupScene fills the texts, the icon and the instant-finish handler. Update then moves
 * the progress bar and refreshes the price and time every frame, and closes the dialog once
 * maintenance is no longer active. A tap goes to OnInstantButtonClick, which may ask for a second
 * tap as confirmation. InstantButtonClick then works out the cash price, which is zero when a
 * free-speedup reward is on. It may grant VIP money back, spends the cash, sets parking lot state
 * 0 and closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Neuron;
using System.Collections.Generic;

namespace StarChef
{	
	public class ParkingLotMaintenanceDialog : DialogScene
	{
		public Image m_ProgressBar;
		public Image AmountIcon;
		public Image m_Icon;
		public Button m_InstantButton;
		
		public Text m_HeaderText;
		public Text m_InstantText;
		public Text m_TimeRemainingText;
		
		/// <summary>
		/// Set by the first of two confirming taps and cleared when the second tap goes through.
		/// </summary>
		bool mHasTappedOnce;
		
		
		public ParkingLotMaintenanceDialog()
		{
			CanCloseDialogForOutsideTap = true;
			mBGColor = CGeometry.CRectMake(0,0,0,0);
			mHasTappedOnce = false;
		}
		
		public override void SetupScene()
		{
			base.SetupScene();	
			
			
			SCUserParkingLotInfo parkingInfo = SCUserDetailsManager.Instance.GetParkingLotInfo();
			
			// Each text first gets its config key applied, then has its string set from
			// localization.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "pp_mnt_hd");
			GameObject_Ext.SetText(m_HeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("PP_MNT_HD", string.Empty));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_InstantText, "pp_mnt_inst");
			if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
			{
				GameObject_Ext.SetText(m_InstantText, CLocalizationManager.Instance().GetLocalizedStringForKey("FREE", string.Empty));
			}
			else
			{
				// The price is the cash equivalent of the remaining maintenance time, so it
				// shrinks as the timer runs. Update keeps it current.
				GameObject_Ext.SetText(m_InstantText, string.Format("{0}", SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)parkingInfo.GetRemainingMaintenanceTime(), SCTimeLinearType.eSCPurposeTerrainConstruction)));
			}
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_TimeRemainingText, "pp_mnt_tme");
			GameObject_Ext.SetText(m_TimeRemainingText, SCUtilities.GetShortStringForTime(parkingInfo.GetRemainingMaintenanceTime(), false));
			
			// When the icon texture loads, its name is added to mLoadedTextureNames once; repeated
			// loads of the same name are skipped.
			UIUtilities.FillImage(m_Icon, "assets/images/ui_graphics/common/callout_wake_up.png", delegate(Texture2D texObj)
			{
				if(mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			}
			, "gen_texture/");
			
			m_InstantButton.onClick.RemoveAllListeners();
			m_InstantButton.onClick.AddListener(()=>{ OnInstantButtonClick(m_InstantButton.gameObject); } );
		}
		

		public void OnInstantButtonClick(GameObject inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			
			SCUserParkingLotInfo parkingInfo = SCUserDetailsManager.Instance.GetParkingLotInfo();
			int MaintenanceCost = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)parkingInfo.GetRemainingMaintenanceTime(), SCTimeLinearType.eSCPurposeTerrainConstruction);
			
			// A confirming second tap is needed only when the player preference asks for it, the
			// speedup isn't free and the player can afford it. In every other case the tap goes
			// straight through, so an unaffordable tap reaches InstantButtonClick and opens the
			// cash store.
			if(PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && !SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() && SCUserDetailsManager.Instance.GetCashCount() >= MaintenanceCost)
			{
				if(mHasTappedOnce)
				{
					mHasTappedOnce = false;
					InstantButtonClick(inButton);
				}
				else
				{
					// The first tap only arms the flag and shows a confirmation prompt with a
					// guide animation; no cash is spent.
					mHasTappedOnce = true;
					
					SCUtilities.ShowFlyingTextForObject(m_InstantButton.gameObject, "TAP_TO_CONFIRM", false);
					AnimationManager.Instance().LoadGuideAnimationForElement(m_InstantButton.gameObject, "guide/button_resize_anim");
				}
			}
			else
			{
				InstantButtonClick(inButton);
			}
		}
		
		public void InstantButtonClick(GameObject inButton)
		{
			SCAudioManager.SC_PLAY_SFX("tap");
			
			SCUserParkingLotInfo parkingInfo = SCUserDetailsManager.Instance.GetParkingLotInfo();
			// The cost is recomputed rather than taken from the displayed text, so it matches the
			// remaining time at the moment of the tap.
			int MaintenanceCost = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)parkingInfo.GetRemainingMaintenanceTime(), SCTimeLinearType.eSCPurposeTerrainConstruction);
			if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
			{
				MaintenanceCost = 0;
			}

			// A free speedup sets the cost to 0, so this check passes as long as the cash count is
			// not negative.
			if(MaintenanceCost <= SCUserDetailsManager.Instance.GetCashCount())
			{
				// Money back is set up only for a paid speedup. It uses the first collectible
				// entity returned for id 7 and is set up before the cash is spent.
				if(SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.mSpeedUpTimeMoneyBack) && MaintenanceCost > 0)
				{
					int moneyBackAmout = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), MaintenanceCost);
					SCUserInterfaceScene inUserInterfaceObj = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
					
					List<SCGameEntity> entities = SCGameEntityManager.Instance.GetGameEntityList( SCGameEntityTypes.eSCGameEntityTypeCollectible, 7);
					if(entities.Count > 0)
					{
						SCGameEntity entity = entities[0];
						
						if(entity != null)
						{
							SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(entity.GetEntityID(), moneyBackAmout, false);
							SCVIPManager.Instance.SetIsVIPRewardCollected(false);
							inUserInterfaceObj.ShowVIPMoneyBackDialog(entity.GetEntityID(), moneyBackAmout, false);
						}
					}
				}
				
				SCUserDetailsManager.Instance.SpendCash(MaintenanceCost, true);
				
				// The free-speedup counter goes up only when this finish used the free reward.
				if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
				{
					SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();
				}
				
				SCParkingLotManager.Instance.SetParkingLotState(0);
				SCEventManager.Instance.SendCashSinksByLevelEvent(30, MaintenanceCost);
				CloseDialog();
			}
			else
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
			}
		}
		
		public override void CloseDialog()
		{
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			// When pool-party maintenance is active, the first game object of entity 10172 gets
			// its tagged child 12563 shown again before the base close.
			if(poolPartyInfo.IsMaintenanceActive())
			{
				List<SCGameObject> entityGameObject = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10172);
				if(entityGameObject.Count > 0)
				{
					SCGameObject gameObject = entityGameObject[0];
					CRenderElement renderElement = gameObject.GetRenderElementRef();
					CRenderElement poolParty = renderElement.ChildWithTag(12563);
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
		
		#region Update
		
		void Update()
		{
			SCUserParkingLotInfo parkingInfo = SCUserDetailsManager.Instance.GetParkingLotInfo();
			if(parkingInfo.IsMaintenanceActive())
			{
				// Progress is the elapsed share of the duration, computed in float because the
				// divisor is cast. For example, a duration of 3600 with 900 remaining gives 2700 /
				// 3600 = 0.75.
				float amount = (float)((parkingInfo.GetMaintenanceDuration() - parkingInfo.GetRemainingMaintenanceTime()) / (float)parkingInfo.GetMaintenanceDuration());
				m_ProgressBar.fillAmount = amount;
				
				if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
				{
					GameObject_Ext.SetText(m_InstantText, CLocalizationManager.Instance().GetLocalizedStringForKey("FREE", string.Empty));
				}
				else
				{
					GameObject_Ext.SetText(m_InstantText, string.Format("{0}", SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)parkingInfo.GetRemainingMaintenanceTime(), SCTimeLinearType.eSCPurposeTerrainConstruction)));
				}
				
				GameObject_Ext.SetText(m_TimeRemainingText, SCUtilities.GetShortStringForTime(parkingInfo.GetRemainingMaintenanceTime(), false));
			}
			else
			{
				// Maintenance that ends or is finished elsewhere closes the dialog from here.
				CloseDialog();
			}
		}
		
		#endregion
	}
}
