/*
 * Shows a daily login bonus dialog with four choices (XP, goodies, coins and a mystery reward), of
 * which the player can take one. SetupScene fills every panel, sets the streak label, starts a
 * sparkle cycle and preloads an interstitial ad. The first three amounts come from a base plus an
 * increment per streak day, with the streak capped at a configured maximum and the result
 * multiplied by the TelraRa benefit when that is active. A tap runs the matching Gift method, and
 * every successful grant ends in GiftBought. GiftBought sets mIsCollecting so later taps are
 * ignored, marks the bonus credited and closes the dialog after one second. CloseDialog shows the
 * preloaded ad only once the bonus is credited.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class DailyLoginBonusScene : DialogScene
	{
		public GameObject m_UnwrapAnim;
		/// <summary>
		/// Sparkle objects cycled one after another by UpdateSparkleAnimation; an empty array means
		/// no sparkle cycle runs at all.
		/// </summary>
		public GameObject[] m_SparkleAnims;
		/// <summary>
		/// Panels 1 to 4 map to XP, goodies, coins and the mystery reward; each must carry a
		/// DailyLoginBonusPanel component, which the SetupBonus and Gift methods read.
		/// </summary>
		public Button m_BonusPanel1;
		public Button m_BonusPanel2;
		public Button m_BonusPanel3;
		public Button m_BonusPanel4;
		public Text m_HeaderText;
		public Text m_DescriptionText;
		public Text m_ChooseText;
		public Text m_DateText;
		
		/// <summary>
		/// Set by GiftBought and checked by every button handler, so only one reward can be granted
		/// per showing; SetupScene clears it again.
		/// </summary>
		private bool mIsCollecting;
		/// <summary>
		/// Index of the sparkle currently animating, wrapped modulo m_SparkleAnims.Length.
		/// </summary>
		private int mSparkleIndex;
		/// <summary>
		/// Set to true only in SetupBonus3, when the TelraRa daily bonus benefit is positive, and
		/// cleared in Awake; GiftRandom forwards it to the reward collect dialog.
		/// </summary>
		private bool mIsTelraRaBenefitAvaiable;
		
		public override void Awake()
		{
			base.Awake ();
			
			mIsCollecting = false;
			mSparkleIndex = 0;
			mIsTelraRaBenefitAvaiable = false;
		}
		
		public override void SetupScene()
		{
			// Cleared before anything else, so a dialog that is set up again accepts taps even if
			// an earlier showing ended in GiftBought.
			mIsCollecting = false;
			
			base.SetupScene();
			
			SetupBonus1 ();
			SetupBonus2 ();
			SetupBonus3 ();
			SetupBonus4 ();
			
			m_UnwrapAnim.gameObject.SetActive(false);
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_ChooseText, "dly_lgn_choose");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DescriptionText, "dly_lgn_desc");
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_HeaderText, "login_bonus_hdr");
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_DateText, "dly_lgn_day");
			// The localized day label is prefixed to the streak count to build the date text.
			string dayOfTheMonth = CLocalizationManager.Instance().GetLocalizedStringForKey("DLY_LGN_DAY", string.Empty);
			
			int consecutiveLoginCount = SCUserDetailsManager.Instance.GetDailyBonusConsecutiveLoginCount ();
			string consecutiveLoginCountString = consecutiveLoginCount.ToString ();
			
			string dateString = dayOfTheMonth + " " + consecutiveLoginCountString;
			
			// A streak above the configured maximum is shown as the maximum followed by "+". For
			// example, with a max of 30 and a streak of 45 the text is the label then "30+", while
			// a streak of exactly 30 shows "30" with no plus.
			int maxDailyBonusCount = SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount();
			if (consecutiveLoginCount > maxDailyBonusCount)
			{
				consecutiveLoginCountString = maxDailyBonusCount.ToString();
				dateString = dayOfTheMonth + " " + consecutiveLoginCountString + "+";
			}
			
			m_DateText.SetText(dateString);
			
			// Every sparkle is hidden first, so only the one the cycle animates is visible.
			for (int i = 0; i < m_SparkleAnims.Length; i ++)
			{
				m_SparkleAnims[i].SetActive(false);
			}
			
			// Starts the self-repeating cycle. Null matches the completion-callback argument the
			// cycle receives later.
			UpdateSparkleAnimation(null);
			
			// Preloaded here so that CloseDialog can show the same ad config immediately.
			SCAdManager.Instance.LoadInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdDailyBonus);
		}
		
		/// <summary>
		/// The interstitial is shown only when the daily bonus is already credited, which
		/// GiftBought sets; closing without choosing a reward skips the ad.
		/// </summary>
		public override void CloseDialog ()
		{
			if (SCUserDetailsManager.Instance.IsDailyBonusCredited())
			{
				SCAdManager.Instance.ShowInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdDailyBonus);
			}
			
			base.CloseDialog ();
		}
		
		public override void OnDestroy ()
		{
			// Cancels tweens bound to this gameObject, including the delayed CloseDialog queued by
			// GiftBought, so it cannot fire after destruction.
			LeanTween.cancel(gameObject);
		}
		
		/// <summary>
		/// Drives the sparkle cycle by passing itself as the completion callback of each sparkle
		/// animation, so every finished sparkle starts the next. The guard stops the chain when the
		/// array is empty.
		/// </summary>
		public void UpdateSparkleAnimation(System.Object inObject)
		{
			if(m_SparkleAnims.Length > mSparkleIndex)
			{
				m_SparkleAnims[mSparkleIndex].SetActive(false);
			
				// The pre-increment followed by modulo steps through the array. With 3 sparkles
				// the index goes 0→1→2→0, so the first sparkle animated after SetupScene is index
				// 1 when the cycle starts from 0.
				mSparkleIndex = (++mSparkleIndex) % m_SparkleAnims.Length;
			
				bool isMysteryAvaiable = (SCUserDetailsManager.Instance.GetMysteryRewardType() != (int)SCMysteryRewardType.eSCMysteryRewardTypeNone);
				if (!isMysteryAvaiable && (mSparkleIndex == m_SparkleAnims.Length))
				{
					mSparkleIndex = 0;
				}
				
				AnimationManager.Instance().LoadAnimationForElement(m_SparkleAnims[mSparkleIndex], "ui/sparkle_anim", null, null, false, 1, UpdateSparkleAnimation);
			}
		}
		
		/// <summary>
		/// Every handler below is ignored while mIsCollecting is true, so once a reward is picked
		/// neither the close button nor another panel does anything until the timed close.
		/// </summary>
		public void OnCloseButtonClick(Button inButton)
		{
			if (mIsCollecting == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
				CloseDialog();
			}
		}
		
		/// <summary>
		/// Panel 1 grants XP, panel 2 goodies, panel 3 coins and panel 4 the mystery reward.
		/// </summary>
		public void OnBonus1ButtonClick(Button inButton)
		{
			if (mIsCollecting == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
				
				GiftXp();
			}
		}
		
		public void OnBonus2ButtonClick(Button inButton)
		{
			if (mIsCollecting == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
				
				GiftGoodies();
			}
		}
		
		public void OnBonus3ButtonClick(Button inButton)
		{
			if (mIsCollecting == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
				
				GiftCoins();
			}
		}
		
		public void OnBonus4ButtonClick(Button inButton)
		{
			if (mIsCollecting == false)
			{
				SCAudioManager.SC_PLAY_SFX("tap");
				
				GiftRandom();
			}
		}
		
		/// <summary>
		/// Grants the mystery booster pack. GiftRandom calls it directly with null. When TelraRa is
		/// active, the pack's active duration is multiplied by the benefit value (for example 60 ×
		/// 2 = 120) and the pack is flagged as boosted before it is enabled. The method then shows
		/// the booster collect dialog, runs GiftBought, sends an event with a count of 1 and saves
		/// user state.
		/// </summary>
		public void BoosterUnWrapAnimationDidEnd(System.Object inObject)
		{
			SCUserBoosterPackInfo boosterInfo = SCUserDetailsManager.Instance.GetMysteryBoosterPackInfo();
			
			if(SCTelraRaManager.Instance().IsActive())
			{
				int duration = boosterInfo.GetActiveDuration();
				duration *= SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eEnhancedDailyBonus);
				
				boosterInfo.SetActiveDuration(duration);
				boosterInfo.SetPILBenefitAddedToBooster(true);
			}
			
			SCOfferManager.Instance.EnableBoosterPack(boosterInfo);
			
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBoosterPackCollectDialog();
			
			GiftBought();
			
			SCEventManager.Instance.SendDailyLoginBonusReceivedEvent_NEW(boosterInfo.GetEventName(), 1);
			
			SCUserStateManager.Instance.SaveUserStateForPlayer(true, false);
		}
		
		/// <summary>
		/// Builds the mystery panel. With a pending mystery reward it shows the glow, mystery-box
		/// and particle animations and makes the button tappable. Without one it shows the mystery
		/// icon and when the next reward arrives, and disables the button, so GiftRandom cannot be
		/// reached from this panel.
		/// </summary>
		public void SetupBonus4()
		{
			DailyLoginBonusPanel bonusPanel4 = m_BonusPanel4.GetComponent<DailyLoginBonusPanel>();
			
			bonusPanel4.m_ItemImage.gameObject.SetActive(false);
			bonusPanel4.m_BuyBoard.gameObject.SetActive(false);
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(bonusPanel4.m_BonusText, "dly_lgn_val");
			// The value is set to "?" but hidden; this panel never displays an amount.
			bonusPanel4.m_BonusText.SetText("?");
			bonusPanel4.m_BonusText.gameObject.SetIsVisible(false);
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(bonusPanel4.m_HeaderText, "dly_lgn_hd");
			bonusPanel4.m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("MYSTRY_BNS_H", string.Empty));
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(bonusPanel4.m_AvailableText, "dly_lgn_avbl");
			bonusPanel4.m_AvailableText.text = string.Empty;
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(bonusPanel4.m_AvailableDayText, "dly_lgn_avbl_day");
			bonusPanel4.m_AvailableDayText.text = string.Empty;
			
			List<string> itemIconPathsList = new List<string>();
			
			bool isMysteryAvaiable = (SCUserDetailsManager.Instance.GetMysteryRewardType() != (int)SCMysteryRewardType.eSCMysteryRewardTypeNone);
			if (isMysteryAvaiable)
			{
				bonusPanel4.m_MagicParticleAnim.SetActive(true);
				bonusPanel4.m_MysteryAnim.SetActive(true);
				bonusPanel4.m_StarGlowAnim.SetActive(true);
				bonusPanel4.m_Light.gameObject.SetActive(true);
				
				bonusPanel4.m_MysteryIcon.gameObject.SetActive(false);
				bonusPanel4.m_AvailableText.gameObject.SetActive(false);
				bonusPanel4.m_AvailableDayText.gameObject.SetActive(false);
				
				AnimationManager.Instance().LoadAnimationForElement(bonusPanel4.m_StarGlowAnim, "ui/star_glow_anim", null, null, true);
				SCAnimationManager.Instance.LoadMysteryBoxAnimation(bonusPanel4.m_MysteryAnim);
				AnimationManager.Instance().LoadAnimationForElement(bonusPanel4.m_MagicParticleAnim, "ui/magic_particle_anim", null, null, true);
				
				m_BonusPanel4.interactable = true;
			}
			else
			{
				bonusPanel4.m_MagicParticleAnim.SetActive(false);
				bonusPanel4.m_MysteryAnim.SetActive(false);
				bonusPanel4.m_StarGlowAnim.SetActive(false);
				bonusPanel4.m_Light.gameObject.SetActive(false);
				
				bonusPanel4.m_MysteryIcon.gameObject.SetActive(true);
				bonusPanel4.m_AvailableText.gameObject.SetActive(true);
				bonusPanel4.m_AvailableDayText.gameObject.SetActive(true);
				
				int consecutiveLoginCount = SCUserDetailsManager.Instance.GetDailyBonusConsecutiveLoginCount();
				
				int nextMysteryRewardDay = SCDailyLoginConfigManager.Instance.GetNextMysteryRewardDay(consecutiveLoginCount);
				// Below a streak of 10 the absolute day is shown, otherwise the number of days
				// left. For example, streak 4 with the next reward on day 7 uses the AVAILBLE_ON
				// text and DAY_N formatted with 7. Streak 12 with next day 13 uses the 1_DAY text,
				// and streak 12 with next day 15 uses N_DAYS formatted with 3.
				if(nextMysteryRewardDay > consecutiveLoginCount)
				{
					if(consecutiveLoginCount < 10)
					{
						bonusPanel4.m_AvailableText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("AVAILBLE_ON", string.Empty));
						
						string dayNString = CLocalizationManager.Instance().GetLocalizedStringForKey("DAY_N", string.Empty);
						bonusPanel4.m_AvailableDayText.SetText(CUtilities.CStringWithFormat(dayNString, nextMysteryRewardDay));
					}
					else
					{
						bonusPanel4.m_AvailableText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("AVAILBLE_IN", string.Empty));
						
						if((nextMysteryRewardDay - consecutiveLoginCount) == 1)
						{
							string dayString = CLocalizationManager.Instance().GetLocalizedStringForKey("1_DAY", string.Empty);
							bonusPanel4.m_AvailableDayText.SetText(dayString);
						}
						else
						{
							string daysString = CLocalizationManager.Instance().GetLocalizedStringForKey("N_DAYS", string.Empty);
							bonusPanel4.m_AvailableDayText.SetText(CUtilities.CStringWithFormat(daysString, nextMysteryRewardDay - consecutiveLoginCount));
						}
					}
				}
				else
				{
					// When the next mystery day is not ahead of the streak, both availability
					// texts are hidden and only the icon remains.
					bonusPanel4.m_AvailableText.gameObject.SetActive(false);
					bonusPanel4.m_AvailableDayText.gameObject.SetActive(false);
				}
				
				itemIconPathsList.Add("assets/images/ui_graphics/social_scene/special_mystery_box_d.png");
				
				// With no mystery reward the panel cannot be tapped.
				m_BonusPanel4.interactable = false;
			}
		}
		
		/// <summary>
		/// Builds the coin panel with the same formula GiftCoins uses, so the shown number matches
		/// what a tap grants; both must change together.
		/// </summary>
		public void SetupBonus3()
		{
			DailyLoginBonusPanel bonusPanel3 = m_BonusPanel3.GetComponent<DailyLoginBonusPanel>();
			
			UIUtilities.FillImage(bonusPanel3.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/coin_gift.png", null, "gen_texture/", true);
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(bonusPanel3.m_BonusText, "dly_lgn_val", true);
			
			int baseValue = SCLoginBonusManager.Instance.GetLoginBonusBaseCoinsCount();
			int incrementalValue = SCLoginBonusManager.Instance.GetLoginBonusIncCoinsCount();
			
			int consecutiveLoginCount = SCUserDetailsManager.Instance.GetDailyBonusConsecutiveLoginCount();
			// Caps the streak at the configured maximum so the amount stops growing past it.
			if (consecutiveLoginCount > SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount())
			{
				consecutiveLoginCount = SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount();
			}
			
			int valueToAdd = baseValue;
			
			// A streak of 0 or less leaves the base value. Otherwise day 1 gets the base, and each
			// later day adds one increment. For example, base 100, increment 20 and streak 5 give
			// 100 + 20 × 4 = 180.
			if (consecutiveLoginCount > 0)
			{
				valueToAdd = baseValue + (incrementalValue * (consecutiveLoginCount-1));
			}
			
			if(SCTelraRaManager.Instance().IsActive())
			{
				int benifitValue = SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eEnhancedDailyBonus);
				// The benefit value is a multiplier: the 180 above becomes 360 with a benefit of
				// 2. A benefit of 0 would make the amount 0.
				valueToAdd *= benifitValue;
				if(benifitValue > 0)
				{
					// Only this panel records the flag; GiftRandom later passes it to the reward
					// collect dialog.
					mIsTelraRaBenefitAvaiable = true;
				}
			}
			
			// Applied whether or not TelraRa is active; the manager decides which text material
			// the value gets.
			SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(bonusPanel3.m_BonusText, TelraRaBenifitType.eEnhancedDailyBonus, SCDefaults.SC_UI_DESC_01_FONT_MATERIAL);
			
			bonusPanel3.m_BonusText.SetText(valueToAdd.ToString());
			
			// Hides every element that only the mystery panel uses.
			bonusPanel3.m_Light.gameObject.SetActive(false);
			bonusPanel3.m_MysteryIcon.gameObject.SetActive(false);
			bonusPanel3.m_MysteryAnim.gameObject.SetActive(false);
			bonusPanel3.m_MagicParticleAnim.gameObject.SetActive(false);
			bonusPanel3.m_HeaderText.gameObject.SetActive(false);
			bonusPanel3.m_AvailableText.gameObject.SetActive(false);
			bonusPanel3.m_AvailableDayText.gameObject.SetActive(false);
			
			AnimationManager.Instance().LoadAnimationForElement(bonusPanel3.m_StarGlowAnim, "ui/star_glow_anim", null, null, true);
		}
		
		/// <summary>
		/// Builds the goodies panel with the same base, increment and benefit calculation as
		/// GiftGoodies; the displayed and granted values stay equal only while both compute
		/// identically.
		/// </summary>
		public void SetupBonus2()
		{
			DailyLoginBonusPanel bonusPanel2 = m_BonusPanel2.GetComponent<DailyLoginBonusPanel>();
			
			UIUtilities.FillImage(bonusPanel2.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png", null, "gen_texture/", true);
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(bonusPanel2.m_BonusText, "dly_lgn_val", true);
			
			int baseValue = SCLoginBonusManager.Instance.GetLoginBonusBaseGoodiesCount();
			int incrementalValue = SCLoginBonusManager.Instance.GetLoginBonusIncGoodiesCount();
			
			int consecutiveLoginCount = SCUserDetailsManager.Instance.GetDailyBonusConsecutiveLoginCount();
			if (consecutiveLoginCount > SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount())
			{
				consecutiveLoginCount = SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount();
			}
			
			int valueToAdd = baseValue;
			
			if (consecutiveLoginCount > 0)
			{
				valueToAdd = baseValue + (incrementalValue * (consecutiveLoginCount-1));
			}
			
			if(SCTelraRaManager.Instance().IsActive())
			{
				int benifitValue = SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eEnhancedDailyBonus);
				valueToAdd *= benifitValue;
			}
			
			SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(bonusPanel2.m_BonusText, TelraRaBenifitType.eEnhancedDailyBonus, SCDefaults.SC_UI_DESC_01_FONT_MATERIAL);
			
			bonusPanel2.m_BonusText.SetText(valueToAdd.ToString());
			
			bonusPanel2.m_Light.gameObject.SetActive(false);
			bonusPanel2.m_MysteryIcon.gameObject.SetActive(false);
			bonusPanel2.m_MysteryAnim.gameObject.SetActive(false);
			bonusPanel2.m_MagicParticleAnim.gameObject.SetActive(false);
			bonusPanel2.m_HeaderText.gameObject.SetActive(false);
			bonusPanel2.m_AvailableText.gameObject.SetActive(false);
			bonusPanel2.m_AvailableDayText.gameObject.SetActive(false);
			
			AnimationManager.Instance().LoadAnimationForElement(bonusPanel2.m_StarGlowAnim, "ui/star_glow_anim", null, null, true);
		}
		
		/// <summary>
		/// Builds the XP panel with the same calculation as GiftXp, using the XP base and
		/// increment.
		/// </summary>
		public void SetupBonus1()
		{
			DailyLoginBonusPanel bonusPanel1 = m_BonusPanel1.GetComponent<DailyLoginBonusPanel>();
			
			UIUtilities.FillImage(bonusPanel1.m_ItemImage, "assets/images/ui_graphics/gameplay_scene/xp_gift_icon.png", null, "gen_texture/", true);
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(bonusPanel1.m_BonusText, "dly_lgn_val", true);
			
			int baseValue = SCLoginBonusManager.Instance.GetLoginBonusBaseXpCount();
			int incrementalValue = SCLoginBonusManager.Instance.GetLoginBonusIncXpCount();
			
			int consecutiveLoginCount = SCUserDetailsManager.Instance.GetDailyBonusConsecutiveLoginCount();
			if (consecutiveLoginCount > SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount())
			{
				consecutiveLoginCount = SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount();
			}
			
			int valueToAdd = baseValue;
			
			if (consecutiveLoginCount > 0)
			{
				valueToAdd = baseValue + (incrementalValue * (consecutiveLoginCount-1));
			}
			
			if(SCTelraRaManager.Instance().IsActive())
			{
				int benifitValue = SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eEnhancedDailyBonus);
				valueToAdd *= benifitValue;
			}
			
			SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(bonusPanel1.m_BonusText, TelraRaBenifitType.eEnhancedDailyBonus, SCDefaults.SC_UI_DESC_01_FONT_MATERIAL);
			
			bonusPanel1.m_BonusText.SetText(valueToAdd.ToString());
			
			bonusPanel1.m_Light.gameObject.SetActive(false);
			bonusPanel1.m_MysteryIcon.gameObject.SetActive(false);
			bonusPanel1.m_MysteryAnim.gameObject.SetActive(false);
			bonusPanel1.m_MagicParticleAnim.gameObject.SetActive(false);
			bonusPanel1.m_HeaderText.gameObject.SetActive(false);
			bonusPanel1.m_AvailableText.gameObject.SetActive(false);
			bonusPanel1.m_AvailableDayText.gameObject.SetActive(false);
			
			AnimationManager.Instance().LoadAnimationForElement(bonusPanel1.m_StarGlowAnim, "ui/star_glow_anim", null, null, true);
		}
		
		/// <summary>
		/// Grants the stored mystery reward according to its type. A type matching none of the
		/// three cases does nothing and leaves the dialog open, because GiftBought is not reached.
		/// </summary>
		public void GiftRandom()
		{
			SCUserInterfaceScene userInterface = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();
			
			int mysteryRewardType = SCUserDetailsManager.Instance.GetMysteryRewardType();
			
			bool isGiftBought = false;
			
			switch(mysteryRewardType)
			{
				case (int)SCMysteryRewardType.eSCMysteryRewardTypeBoosterPack:
				{
					// Marked tapped before granting, so the state saved inside
					// BoosterUnWrapAnimationDidEnd already includes the flag.
					SCUserDetailsManager.Instance.SetIsDailyBonusRandomGiftTapped(true);
					
					BoosterUnWrapAnimationDidEnd(null);
					
					isGiftBought = true;
				}
				break;
			
				case (int)SCMysteryRewardType.eSCMysteryRewardTypeCash:
				{
					SCRewardItemInfo info = SCUserDetailsManager.Instance.GetMysteryRewardItemInfo();
					
					int giftValue = info.GetAmount();
					if(SCTelraRaManager.Instance().IsActive())
					{
						giftValue *= SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eEnhancedDailyBonus);
					}
					
					// A cash amount of 0 or less, including one zeroed by a benefit multiplier of
					// 0, grants nothing and keeps the dialog open.
					if (giftValue > 0) 
					{	
						SCUserDetailsManager.Instance.SetIsDailyBonusRandomGiftTapped(true);
					
						SCEventManager.Instance.SendDailyLoginBonusReceivedEvent_NEW("Cash", giftValue);
						SCEventManager.Instance.SendCashSourcesByLevel((int)SCEventCashSourcesByLevel.eSCEventCashSourcesByLevelAttributeSourceDailyLogin, giftValue);
						
						// The collect dialog is tied to the first cash collectible entity. If the
						// list is empty, no dialog is shown, but the events and GiftBought still
						// run.
						List<SCGameEntity> gameEntityList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCash);
						if(gameEntityList.Count > 0)
						{
							SCGameEntity dailyLoginGameEntity = gameEntityList[0];
							if (dailyLoginGameEntity != null) 
							{
								userInterface.ShowDailyLoginRewardCollectDialog(dailyLoginGameEntity.GetEntityID(), giftValue, mIsTelraRaBenefitAvaiable);
							}
						}
						
						GiftBought();
						
						isGiftBought = true;
					} 
				}
				break;
			
				case (int)SCMysteryRewardType.eSCMysteryRewardTypeChefHats:
				{
					SCRewardItemInfo info = SCUserDetailsManager.Instance.GetMysteryRewardItemInfo();
					int giftValue = info.GetAmount();
					if(SCTelraRaManager.Instance().IsActive())
					{
						giftValue *= SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eEnhancedDailyBonus);
					}
					
					if (giftValue > 0) 
					{
						SCUserDetailsManager.Instance.SetIsDailyBonusRandomGiftTapped(true);
					
						SCEventManager.Instance.SendDailyLoginBonusReceivedEvent_NEW("ChefHats", giftValue);
						SCEventManager.Instance.SendChefHatSourceEvent((int)SCChefHatSourceId.eSCChefHatSourceId_DailyLoginBonus, giftValue, 1);
						SCEventManager.Instance.SendChefHatSourcesByLevelEvent((int)SCChefHatsSourcesByLevel.eSCChefHatsSourcesByLevelAttributeSourceDailyLogin, giftValue);
					
						// The reward item id selects a chef-hat config, whose collectible entity
						// id identifies the game entity shown in the collect dialog.
						uint chefHatId = (uint)info.GetId();
						SCChefHatsInfo chefHatInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId((int)chefHatId);
						int entityId = chefHatInfo.GetCollectibleEntityId();
					
						SCGameEntity dailyLoginGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)entityId);
						if (dailyLoginGameEntity != null) 
						{
							userInterface.ShowDailyLoginRewardCollectDialog(dailyLoginGameEntity.GetEntityID(), giftValue, mIsTelraRaBenefitAvaiable);
						}
					
						GiftBought();
					
						isGiftBought = true;
					}
				}
				break;
			}
			
			// Each of the three achievements is posted with a count of 1, once per successful
			// mystery grant.
			if(isGiftBought)
			{
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCWhatsInTheBox_I, 1);
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCWhatsInTheBox_II, 1);
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCWhatsInTheBox_III, 1);
			}
		}
		
		/// <summary>
		/// Recomputes the coin amount the same way as SetupBonus3 rather than reading the panel
		/// text. It credits the coins, records sources and bonus events, and plays the coin
		/// animation from panel 3's item image. It then runs GiftBought and advances the three coin
		/// achievements by the amount.
		/// </summary>
		public void GiftCoins()
		{
			int baseValue = SCLoginBonusManager.Instance.GetLoginBonusBaseCoinsCount();
			int incrementalValue = SCLoginBonusManager.Instance.GetLoginBonusIncCoinsCount();
			
			int consecutiveLoginCount = SCUserDetailsManager.Instance.GetDailyBonusConsecutiveLoginCount();
			if (consecutiveLoginCount > SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount())
			{
				consecutiveLoginCount = SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount();
			}
			
			int valueToAdd = baseValue;
			
			if (consecutiveLoginCount > 0)
			{
				valueToAdd = baseValue + (incrementalValue * (consecutiveLoginCount-1));
			}
			
			if(SCTelraRaManager.Instance().IsActive())
			{
				valueToAdd *= SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eEnhancedDailyBonus);
			}
			
			SCAudioManager.SC_PLAY_SFX("sfx_coins_gain");
			// Adds the computed amount to the coin count.
			SCUserDetailsManager.Instance.AddToCoinsCount(valueToAdd, false, false);
			SCEventManager.Instance.SendCoinSourcesByLevelEvent((int)SCEventCoinSourcesByLevel.eSCEventCoinSourcesByLevelAttributeSourceDailyLogin, valueToAdd);
			SCEventManager.Instance.SendDailyLoginBonusReceivedEvent_NEW("Coins", valueToAdd);
			
			SCUserInterfaceScene userInterface = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();
			userInterface.ShowCoinsCollectingAnimation(m_BonusPanel3.GetComponent<DailyLoginBonusPanel>().m_ItemImage.transform.position, 
														valueToAdd, 
														null);
			
			GiftBought();
			
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCCoinCollector_I, valueToAdd);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCCoinCollector_II, valueToAdd);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCCoinCollector_III, valueToAdd);
		}
		
		/// <summary>
		/// Recomputes the goodies amount as in SetupBonus2, adds it to purchased goodies, plays the
		/// goodies animation and sends the event. It then runs GiftBought and advances the goodies
		/// achievements by the amount.
		/// </summary>
		public void GiftGoodies()
		{
			int baseValue = SCLoginBonusManager.Instance.GetLoginBonusBaseGoodiesCount();
			int incrementalValue = SCLoginBonusManager.Instance.GetLoginBonusIncGoodiesCount();
			
			int consecutiveLoginCount = SCUserDetailsManager.Instance.GetDailyBonusConsecutiveLoginCount();
			if (consecutiveLoginCount > SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount())
			{
				consecutiveLoginCount = SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount();
			}
			
			int valueToAdd = baseValue;
			
			if (consecutiveLoginCount > 0)
			{
				valueToAdd = baseValue + (incrementalValue * (consecutiveLoginCount-1));
			}
			
			if(SCTelraRaManager.Instance().IsActive())
			{
				valueToAdd *= SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eEnhancedDailyBonus);
			}
			
			SCUserDetailsManager.Instance.AddToPurchasedGoodies(valueToAdd, false);
			
			SCUserInterfaceScene userInterface = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();
			userInterface.ShowGoodiesCollectionAnimation(valueToAdd);
			
			SCEventManager.Instance.SendDailyLoginBonusReceivedEvent_NEW("Goodies", valueToAdd);
			
			GiftBought();
			
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCOhGoody_I, valueToAdd);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCOhGoody_II, valueToAdd);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCOhGoody_III, valueToAdd);
		}
		
		/// <summary>
		/// Recomputes the XP amount as in SetupBonus1, adds it and plays the XP animation starting
		/// at panel 1's item image. It then runs GiftBought and advances the XP achievements by the
		/// amount.
		/// </summary>
		public void GiftXp()
		{
			int baseValue = SCLoginBonusManager.Instance.GetLoginBonusBaseXpCount();
			int incrementalValue = SCLoginBonusManager.Instance.GetLoginBonusIncXpCount();
			
			int consecutiveLoginCount = SCUserDetailsManager.Instance.GetDailyBonusConsecutiveLoginCount();
			if (consecutiveLoginCount > SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount())
			{
				consecutiveLoginCount = SCGameVariablesConfigManager.Instance().GetDailyLoginMaxConsecutiveCount();
			}
			
			int valueToAdd = baseValue;
			
			if (consecutiveLoginCount > 0)
			{
				valueToAdd = baseValue + (incrementalValue * (consecutiveLoginCount-1));
			}
			
			if(SCTelraRaManager.Instance().IsActive())
			{
				valueToAdd *= SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eEnhancedDailyBonus);
			}
			
			SCUserDetailsManager.Instance.AddXP(valueToAdd);
			
			SCUserInterfaceScene userInterface = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();
			userInterface.ShowXpCollectingAnimation(m_BonusPanel1.GetComponent<DailyLoginBonusPanel>().m_ItemImage.transform.position, 
													valueToAdd, 
													false, 
													0, 
													null);
			
			SCEventManager.Instance.SendDailyLoginBonusReceivedEvent_NEW("XP", valueToAdd);
			
			GiftBought();
			
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCSweetSweetXP_I, valueToAdd);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCSweetSweetXP_II, valueToAdd);
			SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCSweetSweetXP_III, valueToAdd);
		}
		
		/// <summary>
		/// Shared ending of every successful grant; callers run it after crediting the reward.
		/// </summary>
		public void GiftBought()
		{
			// Locks every button handler from this point until the dialog closes.
			mIsCollecting = true;
			
			// Marks the daily bonus credited, which makes CloseDialog show the interstitial ad.
			SCUserDetailsManager.Instance.SetDailyBonusCredited(true);
			
			// Terminates the first game object with entity id 10103, if any exists.
			List<SCGameObject> gameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10103u);
			if(gameObjectList.Count > 0)
			{
				SCGameObject dailyLoginDot = gameObjectList[0];
				SCGameObjectManager.Instance.TerminateGameObject(dailyLoginDot);
			}
			
			// Closes the dialog one second later. The call is bound to this gameObject, so
			// OnDestroy's LeanTween.cancel removes it if the dialog is destroyed first.
			LeanTween.delayedCall(gameObject, 1.0f, () =>
			{
				CloseDialog();
			});
		}
	}
}
