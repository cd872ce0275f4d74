/*
 * Shows how long the order-now break has left and lets the player end it early for cash. Update
 * recomputes the remaining time each frame from the stored break start time and the break length
 * for the current state, normal or short. It ends the break when the time runs out, and it closes
 * the dialog when no break is recorded. OnSpeedUpBreak may ask for a confirming second tap before
 * it calls SpeedUpBreak, which works out the cost again, charges cash and ends the break.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class OrderDeliveryBreakScene : DialogScene 
	{
		public Text         mHeader;
	    public Text			mDescription;                     
	    public Text         mTime;                     
	    public Text         mSpeedupButtonCashText;                     
	    public Button       mSpeedupButton;
		/// <summary>
		/// Set by the first tap when a confirming tap is needed; the second tap clears it.
		/// </summary>
		private bool		mHasTappedOnce;
		
		public OrderDeliveryBreakScene() 
		{
			CanCloseDialogForOutsideTap 	= true;
			mBGColor = CGeometry.CRectMake(0f, 0f, 0f, 0f);
		}

		// Lifetime
		public override void Awake()
		{
			base.Awake();
			
			mHasTappedOnce = false;
		}
		
		private void Start()
		{
			mSpeedupButton.onClick.AddListener(OnSpeedUpBreak);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeader, "ord_deli_brk_head");
			mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_DELI_BRK_HEAD"));

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescription, "ord_deli_brk_desc");
			mDescription.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_DELI_BRK_DESC"));

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mTime, "ord_deli_brk_time");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mSpeedupButtonCashText, "ord_deli_brk_cash");
		}

		private void Update()
		{	
			double breakStartTime = SCUserDetailsManager.Instance.GetOrderNowBreakStartTime();
			// Remaining time is break length minus elapsed time, truncated. For example, a length
			// of 1800, a start of 1000 and now 1500.7 gives 1300. If the state is neither break,
			// the length is 0, so the break ends at once.
			if(breakStartTime > 0)
			{
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				int breakTime = 0;

				if(SCUserDetailsManager.Instance.GetOrderNowState() == (int)OrderNowState.eOrderNowStateNormalBreak)
				{
					breakTime = SCGameVariablesConfigManager.Instance().GetOrderNowBreakTime();
				}
				else if(SCUserDetailsManager.Instance.GetOrderNowState() == ((int)OrderNowState.eOrderNowStateShortBreak))
				{
					breakTime = SCGameVariablesConfigManager.Instance().GetOrderNowShortBreakTime();
				}

				int remainingTime = breakTime - (int)(currentTime - breakStartTime);

				if(remainingTime <= 0)
				{
					SCUserInterfaceManager.Instance().GetGameScene().MoveDeliveryGuyToBoothAfterBreak();
					SCUserDetailsManager.Instance.SetOrderNowState((int)OrderNowState.eOrderNowStateNone);
				
					CloseDialog();
				}
				else
				{
					string timeText = SCUtilities.GetShortStringForTime(remainingTime);
					// The timer text turns green while the academy bonus for entity 6022 is above
					// zero.
					if(SCAcademyManager.Instance().GetBonusPerForEntityWithId(6022) > 0)
					{
						mTime.SetTextMaterial("Materials/UI_Green_FontMat");
					}
					else
					{
						mTime.SetTextMaterial("Materials/Button_FontMat");
					}
					mTime.SetText(timeText);
					
					// The button shows a free label while the challenge event grants free
					// speed-ups; otherwise it shows the cash cost of the remaining time.
					if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
					{
						mSpeedupButtonCashText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("FREE") );
					}
					else
					{
						uint	cash		= SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(remainingTime), SCTimeLinearType.eSCPurposeOrderNow);
						mSpeedupButtonCashText.SetText(cash.ToString());
					}
				}
			}

			// A start time of 0 means no break is recorded, so the dialog closes.
			if(breakStartTime == 0)
			{
				CloseDialog();
			}
		}
		
		// Click & Tap 

	    public void OnSpeedUpBreak()
	    {
	    	double breakStartTime = SCUserDetailsManager.Instance.GetOrderNowBreakStartTime();

	    	if(breakStartTime > 0)
			{
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				
				int remainingTime = 0;
				int breakTime = 0;
				
				if(SCUserDetailsManager.Instance.GetOrderNowState() == (int)OrderNowState.eOrderNowStateNormalBreak)
				{
					breakTime = SCGameVariablesConfigManager.Instance().GetOrderNowBreakTime();
					remainingTime = breakTime - (int)(currentTime - breakStartTime);
						
				}
				else if(SCUserDetailsManager.Instance.GetOrderNowState() == (int)OrderNowState.eOrderNowStateShortBreak)
				{
					breakTime = SCGameVariablesConfigManager.Instance().GetOrderNowShortBreakTime();
					remainingTime = breakTime - (int)(currentTime - breakStartTime);	
				}
				
				uint cash = 0;

				// The cost is 0 once the time is up or while speed-ups are free.
				if(remainingTime > 0 && !SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
				{
					cash = SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(remainingTime), SCTimeLinearType.eSCPurposeOrderNow);
				}
				
				// double-tap
				if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && !SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() && SCUserDetailsManager.Instance.GetCashCount() >= cash)
				{
					if (mHasTappedOnce == true)
					{
						mHasTappedOnce = false;
						SpeedUpBreak();	
					}
					else
					{
						mHasTappedOnce = true;
						SCUtilities.ShowFlyingTextForObject(mSpeedupButton.gameObject, "TAP_TO_CONFIRM");
						AnimationManager.Instance().LoadGuideAnimationForElement(mSpeedupButton.gameObject, "guide/button_resize_anim");
					}
				}
				else
				{
					SpeedUpBreak();
				}
			}
	    }
		
		public void SpeedUpBreak()
		{
			// The remaining time and cost are worked out again here, because this method is also
			// reached without OnSpeedUpBreak's values.
			double breakStartTime = SCUserDetailsManager.Instance.GetOrderNowBreakStartTime();
			
			if(breakStartTime > 0)
			{
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				
				int remainingTime = 0;
				int breakTime = 0;
				
				if(SCUserDetailsManager.Instance.GetOrderNowState() == (int)OrderNowState.eOrderNowStateNormalBreak)
				{
					breakTime = SCGameVariablesConfigManager.Instance().GetOrderNowBreakTime();
					remainingTime = breakTime - (int)(currentTime - breakStartTime);
					
				}
				else if(SCUserDetailsManager.Instance.GetOrderNowState() == (int)OrderNowState.eOrderNowStateShortBreak)
				{
					breakTime = SCGameVariablesConfigManager.Instance().GetOrderNowShortBreakTime();
					remainingTime = breakTime - (int)(currentTime - breakStartTime);	
				}
				
				uint cash = 0;

				if(remainingTime > 0 && !SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
				{
					cash = SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)(remainingTime), SCTimeLinearType.eSCPurposeOrderNow);
				}

				uint availableCash = (uint)SCUserDetailsManager.Instance.GetCashCount();
				// The cost is compared with the player's cash cast to uint. With enough cash, the
				// break ends and the cash is spent.
				if(availableCash >= cash)
				{
					SCUserInterfaceManager.Instance().GetGameScene().MoveDeliveryGuyToBoothAfterBreak();
				
					SCUserDetailsManager.Instance.SetOrderNowState((int)OrderNowState.eOrderNowStateNone);
					// Money back applies only to a paid speed-up. The amount goes to the first
					// cash collectible entity; if there is none, no dialog is shown.
					if(SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.mSpeedUpTimeMoneyBack) && cash > 0)
					{
						int value = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), (int)cash);
		 				SCUserInterfaceScene scUIscene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
						List<SCGameEntity> collectibles = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCash);
						if (collectibles.Count > 0)
						{
							SCGameEntity entity = collectibles[0];
							if (entity != null)
							{
								SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(entity.GetEntityID(), value, false);
								SCVIPManager.Instance.SetIsVIPRewardCollected(false);
								scUIscene.ShowVIPMoneyBackDialog(entity.GetEntityID(), value);
							}
						}
					}
					// Spends 0 when the speed-up is free or the time is already up.
					SCUserDetailsManager.Instance.SpendCash((int)cash, true);
					
					if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
					{
						// Free uses are counted with the challenge event manager.
						SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();
					}

					SCEventManager.Instance.SendCashSinksByLevelEvent((int)SCEventCashSinksByLevel.eSCEventCashSinksByLevelAttributeSinkCallJoeSpeedUp, (int)cash);
					SCEventManager.Instance.SendInstantOptionUsedEvent((int)(SCOptionButtonActions.eSCActionOrderNow), "OrderNow_Instant",(int) cash);
				
					CloseDialog();
				}
				else
				{
					// When cash is short, a tap sound plays and the cash store opens.
					SCAudioManager.SC_PLAY_SFX("tap");
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
				}
			}
		}
	}
}
