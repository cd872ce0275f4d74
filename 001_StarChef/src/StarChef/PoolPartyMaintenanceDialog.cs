/*
 * Shows the running pool party maintenance timer and lets the player finish it early with cash.
 * SetupScene writes the first texts and the icon. Each Update frame refreshes the progress bar,
 * the time left and the skip price. The price comes from GetEquivalentCashForTime on the remaining
 * time, or shows as FREE while the challenge event grants free speed-ups. A tap goes through
 * OnInstantButtonTapped, which may require a confirming second tap, and then InstantButtonClick.
 * That method pays, applies any VIP money-back, sets the party state to 0 and closes. The dialog
 * closes itself once maintenance is no longer active.
 */
using Neuron;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class PoolPartyMaintenanceDialog : DialogScene
	{
		public Image m_ProgressBar;

		public Image AmountIcon;

		public Image m_Icon;

		public Button m_InstantButton;

		public Text m_HeaderText;

		public Text m_InstantText;

		public Text m_TimeRemainingText;

		/// <summary>
		/// Set by the first tap when a confirmation is required, and cleared when the confirming
		/// second tap goes through.
		/// </summary>
		private bool mHasTappedOnce;

		public PoolPartyMaintenanceDialog()
		{
			CanCloseDialogForOutsideTap = true;
			mBGColor = CGeometry.CRectMake(0f, 0f, 0f, 0f);
			mHasTappedOnce = false;
		}

		public override void SetupScene()
		{
			base.SetupScene();
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "pp_mnt_hd", false, false, false);
			// This runs after the text config call, so this localized string is the header text
			// written last.
			GameObject_Ext.SetText(m_HeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("PP_MNT_HD", string.Empty));
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_InstantText, "pp_mnt_inst", false, false, false);
			// During the free speed-up event the label reads FREE. InstantButtonClick matches this
			// by setting the price to 0.
			if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
			{
				GameObject_Ext.SetText(m_InstantText, CLocalizationManager.Instance().GetLocalizedStringForKey("FREE", string.Empty));
			}
			else
			{
				GameObject_Ext.SetText(m_InstantText, $"{SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)poolPartyInfo.GetRemainingMaintenanceTime(), SCTimeLinearType.eSCPurposeTerrainConstruction)}");
			}
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_TimeRemainingText, "pp_mnt_tme", false, false, false);
			GameObject_Ext.SetText(m_TimeRemainingText, SCUtilities.GetShortStringForTime(poolPartyInfo.GetRemainingMaintenanceTime(), false));
			// The load callback records each loaded texture name once in mLoadedTextureNames,
			// skipping a null list, a null texture or a name already present.
			UIUtilities.FillImage(m_Icon, "assets/images/ui_graphics/common/callout_wake_up.png", delegate(Texture2D texObj)
			{
				if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
				{
					mLoadedTextureNames.Add(texObj.name);
				}
			}, "gen_texture/", true);
			// The listener list is cleared first so that repeated setup leaves a single tap
			// handler.
			m_InstantButton.onClick.RemoveAllListeners();
			m_InstantButton.onClick.AddListener(delegate
			{
				OnInstantButtonTapped(m_InstantButton.gameObject);
			});
		}

		public void OnInstantButtonTapped(GameObject inButton)
		{
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			int num = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)poolPartyInfo.GetRemainingMaintenanceTime(), SCTimeLinearType.eSCPurposeTerrainConstruction);
			// A confirming second tap is asked for only when the player preference requires it,
			// the skip is not free and the player can afford it. In every other case a single tap
			// goes to InstantButtonClick, which also handles a short balance by opening the cash
			// store.
			if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && !SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() && SCUserDetailsManager.Instance.GetCashCount() >= num)
			{
				if (mHasTappedOnce)
				{
					mHasTappedOnce = false;
					InstantButtonClick(inButton);
				}
				else
				{
					// The first tap only arms the flag, shows the tap-to-confirm text and plays a
					// resize guide animation; no cash is spent yet.
					mHasTappedOnce = true;
					SCUtilities.ShowFlyingTextForObject(m_InstantButton.gameObject, "TAP_TO_CONFIRM", false);
					AnimationManager.Instance().LoadGuideAnimationForElement(m_InstantButton.gameObject, "guide/button_resize_anim", true, null);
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
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			// The price is computed again here from the current remaining time, since the timer
			// keeps falling between display and payment.
			int num = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)poolPartyInfo.GetRemainingMaintenanceTime(), SCTimeLinearType.eSCPurposeTerrainConstruction);
			if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
			{
				num = 0;
			}
			// With a price of 0 during the free event, this check passes for any balance of zero
			// or more.
			if (num <= SCUserDetailsManager.Instance.GetCashCount())
			{
				// Money-back applies only to paid skips (num > 0). The refund from
				// GetMoneyBackValue is credited through the first entity of the collectible list
				// for 7. If that list is empty, the refund is skipped but the payment below still
				// happens.
				if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.mSpeedUpTimeMoneyBack) && num > 0)
				{
					int moneyBackValue = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), num);
					SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
					var gameEntityList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 7);
					if (gameEntityList.Count > 0)
					{
						SCGameEntity collectibleEntity = gameEntityList[0];
						if (collectibleEntity != null)
						{
							SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(collectibleEntity.GetEntityID(), moneyBackValue, false);
							SCVIPManager.Instance.SetIsVIPRewardCollected(false);
							userInterfaceScene.ShowVIPMoneyBackDialog(collectibleEntity.GetEntityID(), moneyBackValue, false);
						}
					}
				}
				// During the free event num is 0, so nothing is spent, and the free-use counter is
				// raised instead.
				SCUserDetailsManager.Instance.SpendCash(num, true);
				if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
				{
					SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();
				}
				SCPoolPartyManager.Instance.SetPartyState(0);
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
			// The tagged child of the first object with entity id 10172 is re-shown only while
			// maintenance is still active. When Update closes the dialog because maintenance
			// ended, this step is skipped.
			if (poolPartyInfo.IsMaintenanceActive())
			{
				var gameObjectsOfEntityId = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10172u);
				if (gameObjectsOfEntityId.Count > 0)
				{
					SCGameObject sCGameObject = gameObjectsOfEntityId[0];
					CRenderElement renderElementRef = sCGameObject.GetRenderElementRef();
					CRenderElement cRenderElement = renderElementRef.ChildWithTag(12563);
					if (cRenderElement != null && !cRenderElement.IsVisible())
					{
						cRenderElement.SetIsVisible(true);
					}
				}
			}
			base.CloseDialog();
		}

		private void Update()
		{
			SCUserPoolPartyInfo poolPartyInfo = SCUserDetailsManager.Instance.GetPoolPartyInfo();
			if (poolPartyInfo.IsMaintenanceActive())
			{
				// Progress is elapsed time over total, divided as floats. For example, a duration
				// of 3600 with 900 left gives 2700 / 3600 = 0.75.
				m_ProgressBar.fillAmount = (float)((poolPartyInfo.GetMaintenanceDuration() - poolPartyInfo.GetRemainingMaintenanceTime()) / (float)poolPartyInfo.GetMaintenanceDuration());
				if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
				{
					GameObject_Ext.SetText(m_InstantText, CLocalizationManager.Instance().GetLocalizedStringForKey("FREE", string.Empty));
				}
				else
				{
					GameObject_Ext.SetText(m_InstantText, $"{SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)poolPartyInfo.GetRemainingMaintenanceTime(), SCTimeLinearType.eSCPurposeTerrainConstruction)}");
				}
				GameObject_Ext.SetText(m_TimeRemainingText, SCUtilities.GetShortStringForTime(poolPartyInfo.GetRemainingMaintenanceTime(), false));
			}
			else
			{
				// Once maintenance is no longer active, the dialog closes on its own.
				CloseDialog();
			}
		}
	}
}
