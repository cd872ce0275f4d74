/*
 * Shows a claim dialog for pending in-app purchase rewards (coins, cash and goodies) or, when none
 * of those is pending, a booster pack's active time, together with VIP money-back extras, VIP
 * points and VIP time. SetupScene counts how many of the three currencies have a positive pending
 * amount, stores that in mDisplayCount, picks a three-, two- or one-slot layout, and fills the
 * matching item images, glow rays and value texts. The SetUpView helpers add the VIP points and
 * time panel and, when VIP time is active and something is owed, the benefit row with a resized,
 * repositioned frame. CollectItem, wired to the claim button in Awake, re-reads the same pending
 * amounts, credits them and their money-back extras, saves user state and plays collect animations
 * from the slots chosen by mDisplayCount. It then extends the booster if needed and closes the
 * dialog when the icon tweens finish, so it depends on SetupScene having run for the same pending
 * amounts.
 */
using System;
using Neuron;
using StarChef;
using UnityEngine;
using UnityEngine.UI;

public class InAppCollectDialog : DialogScene
{
	public GameObject mBg;
	public GameObject mInnerBg1;
	public GameObject mInnerBg2;
	public GameObject mPurchaseInfoObject;
	public GameObject mVipBenifitObject;
	public Text mHeaderName;
	public Text mDescription;
	public Text mClaimText;
	public Text mValueText1;
	public Text mValueText2;
	public Text mValueText3;
	public Text mValueText4;
	public Text mValueText5;
	public Button mClaimButton;
	public Image mItem1;
	public Image mItem2;
	public Image mItem3;
	public Image mItem4;
	public Image mItem5;
	public GameObject mRayGlow1;
	public GameObject mRayGlow2;
	public GameObject mRayGlow3;
	public GameObject mRayGlow4;
	public GameObject mRayGlow5;
	public GameObject mVipPointBg;
	public GameObject mVipTimeBg;
	public GameObject mVipPointIcon;
	public GameObject mVipTimeIcon;
	public Text mVipPointValue;
	public Text mVipTimeValue;
	public Text mVipBenifitDesc;
	public GameObject mVipBenifitObject1;
	public Image mVipBenifitObject1Icon;
	public Text mVipBenifitObject1Text;
	public GameObject mVipBenifitObject2;
	public Image mVipBenifitObject2Icon;
	public Text mVipBenifitObject2Text;
	public GameObject mVipBenifitObject3;
	public Image mVipBenifitObject3Icon;
	public Text mVipBenifitObject3Text;
	public GameObject mVipBenifitObject4;
	public Image mVipBenifitObject4Icon;
	public Text mVipBenifitObject4Text;
	public GameObject mVipBenifitObject5;
	public Image mVipBenifitObject5Icon;
	public Text mVipBenifitObject5Text;

	/// <summary>
	/// How many of coins, cash and goodies (0 to 3) have a positive pending amount. SetupScene sets
	/// it and CollectItem reads it to choose which item images the animations start from, so it
	/// must match the layout on screen.
	/// </summary>
	private int mDisplayCount;

	public override void Awake()
	{
		base.Awake();
		mDisplayCount = 0;
		// Registered in Awake, which Unity calls once per instance, so the claim handler is
		// attached once however often SetupScene runs.
		mClaimButton.onClick.AddListener(CollectItem);
	}

	public override void SetupScene()
	{
		base.SetupScene();
		// The same six getters are read again in CollectItem, so the amounts displayed here are
		// the ones credited there as long as nothing changes them in between.
		int inAppPurchasedCoins = SCUserDetailsManager.Instance.GetInAppPurchasedCoins();
		int inAppPurchasedCash = SCUserDetailsManager.Instance.GetInAppPurchasedCash();
		int inAppPurchasedGoodies = SCUserDetailsManager.Instance.GetInAppPurchasedGoodies();
		int moneyBackCoins = SCVIPManager.Instance.GetMoneyBackCoins();
		int moneyBackCash = SCVIPManager.Instance.GetMoneyBackCash();
		int moneyBackGoodies = SCVIPManager.Instance.GetMoneyBackGoodies();
		// Each label goes through the text config manager with a lowercase key, and then SetText
		// applies the localized string from an uppercase key; SetText runs last.
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderName, "iap_claim_dlg_hdr");
		mHeaderName.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("IAP_CLAIM_DLG_HDR"));
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescription, "iap_claim_dlg_desc");
		mDescription.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("IAP_CLAIM_DLG_DESC"));
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mVipBenifitDesc, "vip_bnf_desc");
		mVipBenifitDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_BNF_DESC"));
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mClaimText, "iap_claim_dlg_btn");
		mClaimText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CLAIM"));
		// Every value text, item image, glow ray and benefit object is switched off below, so the
		// branch chosen afterwards shows only the slots it needs and nothing from an earlier setup
		// stays visible.
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mValueText1, "iap_claim_dlg_val", true);
		mValueText1.gameObject.SetActive(false);
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mValueText2, "iap_claim_dlg_val", true);
		mValueText2.gameObject.SetActive(false);
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mValueText3, "iap_claim_dlg_val", true);
		mValueText3.gameObject.SetActive(false);
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mValueText4, "iap_claim_dlg_val", true);
		mValueText4.gameObject.SetActive(false);
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mValueText5, "iap_claim_dlg_val", true);
		mValueText5.gameObject.SetActive(false);
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mVipPointValue, "iap_claim_dlg_val", true);
		SCTextConfigManager.Instance().ApplyTextToTextComponent(mVipTimeValue, "iap_claim_dlg_val", true);
		mItem1.gameObject.SetActive(false);
		mItem2.gameObject.SetActive(false);
		mItem3.gameObject.SetActive(false);
		mItem4.gameObject.SetActive(false);
		mItem5.gameObject.SetActive(false);
		mRayGlow1.SetActive(false);
		mRayGlow2.SetActive(false);
		mRayGlow3.SetActive(false);
		mRayGlow4.SetActive(false);
		mRayGlow5.SetActive(false);
		mVipBenifitObject1.SetActive(false);
		mVipBenifitObject2.SetActive(false);
		mVipBenifitObject3.SetActive(false);
		mVipBenifitObject4.SetActive(false);
		mVipBenifitObject5.SetActive(false);
		mVipBenifitObject.SetActive(false);
		mVipPointBg.SetActive(false);
		mVipTimeBg.SetActive(false);
		// Re-enabled here because CollectItem disables the button as its first step.
		mClaimButton.interactable = true;
		// Counted from zero each time; for example, coins 500, cash 0 and goodies 20 give a count
		// of 2 and the two-slot layout.
		mDisplayCount = 0;
		if (inAppPurchasedCoins > 0)
		{
			mDisplayCount++;
		}
		if (inAppPurchasedCash > 0)
		{
			mDisplayCount++;
		}
		if (inAppPurchasedGoodies > 0)
		{
			mDisplayCount++;
		}
		// Three items use slots 1 to 3, two items use slots 4 and 5, and one or zero items use the
		// middle slot 2. "+{0:n0}" adds group separators and no decimals, so 12500 shows as
		// "+12,500" in a culture that uses commas.
		if (mDisplayCount == 3)
		{
			// Only the three-item path widens the frame, and that happens inside the helper.
			SetUpViewForThreeItems();
			mItem1.gameObject.SetActive(true);
			UIUtilities.FillImage(mItem1, "assets/images/ui_graphics/gameplay_scene/coin_pack_0003.png", null, "gen_texture/");
			mItem2.gameObject.SetActive(true);
			UIUtilities.FillImage(mItem2, "assets/images/ui_graphics/gameplay_scene/cash_pack_0003.png", null, "gen_texture/");
			mItem3.gameObject.SetActive(true);
			UIUtilities.FillImage(mItem3, "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png", null, "gen_texture/");
			mVipBenifitObject1Icon.gameObject.SetActive(true);
			UIUtilities.FillImage(mVipBenifitObject1Icon, "assets/images/ui_graphics/gameplay_scene/coin_pack_0003.png", null, "gen_texture/");
			mVipBenifitObject2Icon.gameObject.SetActive(true);
			UIUtilities.FillImage(mVipBenifitObject2Icon, "assets/images/ui_graphics/gameplay_scene/cash_pack_0003.png", null, "gen_texture/");
			mVipBenifitObject3Icon.gameObject.SetActive(true);
			UIUtilities.FillImage(mVipBenifitObject3Icon, "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png", null, "gen_texture/");
			mRayGlow1.gameObject.SetActive(true);
			mRayGlow2.gameObject.SetActive(true);
			mRayGlow3.gameObject.SetActive(true);
			mValueText1.gameObject.SetActive(true);
			mValueText2.gameObject.SetActive(true);
			mValueText3.gameObject.SetActive(true);
			mVipBenifitObject1.SetActive(true);
			mVipBenifitObject2.SetActive(true);
			mVipBenifitObject3.SetActive(true);
			mValueText1.SetText(string.Format("+{0:n0}", inAppPurchasedCoins));
			mValueText2.SetText(string.Format("+{0:n0}", inAppPurchasedCash));
			mValueText3.SetText(string.Format("+{0:n0}", inAppPurchasedGoodies));
			mVipBenifitObject1Text.SetText(string.Format("+{0:n0}", moneyBackCoins));
			mVipBenifitObject2Text.SetText(string.Format("+{0:n0}", moneyBackCash));
			mVipBenifitObject3Text.SetText(string.Format("+{0:n0}", moneyBackGoodies));
		}
		else if (mDisplayCount == 2)
		{
			// The pair fills slot 4 first: cash goes before coins, cash before goodies, and coins
			// before goodies. CollectItem relies on the same order.
			SetUpViewForTwoItems();
			mItem4.gameObject.SetActive(true);
			mItem5.gameObject.SetActive(true);
			mRayGlow4.SetActive(true);
			mRayGlow5.SetActive(true);
			mValueText4.gameObject.SetActive(true);
			mValueText5.gameObject.SetActive(true);
			mVipBenifitObject4.SetActive(true);
			mVipBenifitObject5.SetActive(true);
			// A count of exactly 2 means exactly one of these three conditions holds.
			if (inAppPurchasedCash > 0 && inAppPurchasedCoins > 0)
			{
				UIUtilities.FillImage(mItem4, "assets/images/ui_graphics/gameplay_scene/cash_pack_0003.png", null, "gen_texture/");
				UIUtilities.FillImage(mItem5, "assets/images/ui_graphics/gameplay_scene/coin_pack_0003.png", null, "gen_texture/");
				UIUtilities.FillImage(mVipBenifitObject4Icon, "assets/images/ui_graphics/gameplay_scene/cash_pack_0003.png", null, "gen_texture/");
				UIUtilities.FillImage(mVipBenifitObject5Icon, "assets/images/ui_graphics/gameplay_scene/coin_pack_0003.png", null, "gen_texture/");
				mValueText4.SetText(string.Format("+{0:n0}", inAppPurchasedCash));
				mValueText5.SetText(string.Format("+{0:n0}", inAppPurchasedCoins));
				mVipBenifitObject4Text.SetText(string.Format("+{0:n0}", moneyBackCash));
				mVipBenifitObject5Text.SetText(string.Format("+{0:n0}", moneyBackCoins));
			}
			else if (inAppPurchasedCash > 0 && inAppPurchasedGoodies > 0)
			{
				UIUtilities.FillImage(mItem4, "assets/images/ui_graphics/gameplay_scene/cash_pack_0003.png", null, "gen_texture/");
				UIUtilities.FillImage(mItem5, "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png", null, "gen_texture/");
				UIUtilities.FillImage(mVipBenifitObject4Icon, "assets/images/ui_graphics/gameplay_scene/cash_pack_0003.png", null, "gen_texture/");
				UIUtilities.FillImage(mVipBenifitObject5Icon, "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png", null, "gen_texture/");
				mValueText4.SetText(string.Format("+{0:n0}", inAppPurchasedCash));
				mValueText5.SetText(string.Format("+{0:n0}", inAppPurchasedGoodies));
				mVipBenifitObject4Text.SetText(string.Format("+{0:n0}", moneyBackCash));
				mVipBenifitObject5Text.SetText(string.Format("+{0:n0}", moneyBackGoodies));
			}
			else if (inAppPurchasedCoins > 0 && inAppPurchasedGoodies > 0)
			{
				UIUtilities.FillImage(mItem4, "assets/images/ui_graphics/gameplay_scene/coin_pack_0003.png", null, "gen_texture/");
				UIUtilities.FillImage(mItem5, "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png", null, "gen_texture/");
				UIUtilities.FillImage(mVipBenifitObject4Icon, "assets/images/ui_graphics/gameplay_scene/coin_pack_0003.png", null, "gen_texture/");
				UIUtilities.FillImage(mVipBenifitObject5Icon, "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png", null, "gen_texture/");
				mValueText4.SetText(string.Format("+{0:n0}", inAppPurchasedCoins));
				mValueText5.SetText(string.Format("+{0:n0}", inAppPurchasedGoodies));
				mVipBenifitObject4Text.SetText(string.Format("+{0:n0}", moneyBackCoins));
				mVipBenifitObject5Text.SetText(string.Format("+{0:n0}", moneyBackGoodies));
			}
		}
		else if (mDisplayCount == 1)
		{
			// The final else covers cash, because a count of 1 with coins and goodies both zero
			// leaves only cash.
			SetUpViewForOneItems();
			mItem2.gameObject.SetActive(true);
			mRayGlow2.SetActive(true);
			mValueText2.gameObject.SetActive(true);
			mVipBenifitObject2.SetActive(true);
			if (inAppPurchasedCoins > 0)
			{
				UIUtilities.FillImage(mItem2, "assets/images/ui_graphics/gameplay_scene/coin_pack_0003.png", null, "gen_texture/");
				mValueText2.SetText(string.Format("+{0:n0}", inAppPurchasedCoins));
				UIUtilities.FillImage(mVipBenifitObject2Icon, "assets/images/ui_graphics/gameplay_scene/coin_pack_0003.png", null, "gen_texture/");
				mVipBenifitObject2Text.SetText(string.Format("+{0:n0}", moneyBackCoins));
			}
			else if (inAppPurchasedGoodies > 0)
			{
				UIUtilities.FillImage(mItem2, "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png", null, "gen_texture/");
				mValueText2.SetText(string.Format("+{0:n0}", inAppPurchasedGoodies));
				UIUtilities.FillImage(mVipBenifitObject2Icon, "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png", null, "gen_texture/");
				mVipBenifitObject2Text.SetText(string.Format("+{0:n0}", moneyBackGoodies));
			}
			else
			{
				UIUtilities.FillImage(mItem2, "assets/images/ui_graphics/gameplay_scene/cash_pack_0003.png", null, "gen_texture/");
				mValueText2.SetText(string.Format("+{0:n0}", inAppPurchasedCash));
				UIUtilities.FillImage(mVipBenifitObject2Icon, "assets/images/ui_graphics/gameplay_scene/cash_pack_0003.png", null, "gen_texture/");
				mVipBenifitObject2Text.SetText(string.Format("+{0:n0}", moneyBackCash));
			}
		}
		else if (mDisplayCount == 0)
		{
			// A count of 0 means no currency is pending, so the middle slot shows the booster
			// pack's icon and its active duration as a short time string.
			SetUpViewForOneItems();
			mItem2.gameObject.SetActive(true);
			mRayGlow2.SetActive(true);
			mValueText2.gameObject.SetActive(true);
			mVipBenifitObject2.SetActive(true);
			SCUserBoosterPackInfo boosterPackInfo = SCUserDetailsManager.Instance.GetBoosterPackInfo();
			UIUtilities.FillImage(mItem2, boosterPackInfo.GetIconPath(), null, "gen_texture/");
			int activeDuration = boosterPackInfo.GetActiveDuration();
			mValueText2.SetText(SCUtilities.GetShortStringForTime(activeDuration));
			// The VIP row gets the booster icon and extra time only when the booster IAP flag is
			// set and the eIAPExtra benefit is positive; otherwise its text is not set here.
			if (SCVIPManager.Instance.GetIsBoosterIAP())
			{
				UIUtilities.FillImage(mVipBenifitObject2Icon, boosterPackInfo.GetIconPath(), null, "gen_texture/");
				int currentVIPBenefit = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra);
				if (currentVIPBenefit > 0)
				{
					int shortenValue = 0;
					// When the booster was extended, the money-back is based on the extended
					// duration, and otherwise on the normal active duration. CollectItem makes the
					// same choice, so the time shown matches the time added.
					if (SCVIPManager.Instance.GetHasBoosterPackExtended())
					{
						shortenValue = SCVIPManager.Instance.GetMoneyBackValue(currentVIPBenefit, boosterPackInfo.GetActiveDurationExt());
					}
					else
					{
						shortenValue = SCVIPManager.Instance.GetMoneyBackValue(currentVIPBenefit, activeDuration);
					}
					mVipBenifitObject2Text.SetText(SCUtilities.GetShortStringForTime(shortenValue));
				}
			}
		}
	}

	/// <summary>
	/// The button is disabled first so that a second tap during the one-second tween cannot credit
	/// the rewards again.
	/// </summary>
	public void CollectItem()
	{
		mClaimButton.interactable = false;
		int inAppPurchasedCoins = SCUserDetailsManager.Instance.GetInAppPurchasedCoins();
		int inAppPurchasedCash = SCUserDetailsManager.Instance.GetInAppPurchasedCash();
		int inAppPurchasedGoodies = SCUserDetailsManager.Instance.GetInAppPurchasedGoodies();
		int moneyBackCoins = SCVIPManager.Instance.GetMoneyBackCoins();
		int moneyBackCash = SCVIPManager.Instance.GetMoneyBackCash();
		int moneyBackGoodies = SCVIPManager.Instance.GetMoneyBackGoodies();
		// Both VIP credit values are zeroed before UpdateVIPStatusAfterInApp runs at the end of
		// this method.
		SCVIPManager.Instance.SetVIPPointsToCredit(0);
		SCVIPManager.Instance.SetVIPDurationToCredit(0);
		SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
		// A money-back extra is credited only together with its own currency's purchase and is
		// reset to zero once it is added. A money-back value for a currency with nothing pending
		// stays stored.
		if (inAppPurchasedCoins > 0)
		{
			SCUserDetailsManager.Instance.CreditInAppPurchasedCoins();
			if (moneyBackCoins > 0)
			{
				SCUserDetailsManager.Instance.AddToCoinsCount(moneyBackCoins, true);
				SCVIPManager.Instance.SetMoneyBackCoins(0);
			}
		}
		if (inAppPurchasedCash > 0)
		{
			SCUserDetailsManager.Instance.CreditInAppPurchasedCash();
			if (moneyBackCash > 0)
			{
				SCUserDetailsManager.Instance.AddToCashCount(moneyBackCash, true);
				SCVIPManager.Instance.SetMoneyBackCash(0);
			}
		}
		if (inAppPurchasedGoodies > 0)
		{
			SCUserDetailsManager.Instance.CreditInAppPurchasedGoodies();
			if (moneyBackGoodies > 0)
			{
				SCUserDetailsManager.Instance.AddToPurchasedGoodies(moneyBackGoodies, true);
				SCVIPManager.Instance.SetMoneyBackGoodies(0);
			}
		}
		// The save comes after every credit and before the animations, which use the amounts read
		// at the start of the method.
		SCUserStateManager.Instance.SaveUserStateForPlayer(false);
		// With three items, coins fly from slot 1 and cash from slot 2, and the goodies animation
		// takes no position. With two items, slot 4 holds the first item of the pair in the order
		// SetupScene used, so the first animation in each branch starts from position3.
		if (mDisplayCount == 3)
		{
			Vector3 position = mItem1.gameObject.transform.position;
			Vector3 position2 = mItem2.gameObject.transform.position;
			userInterfaceScene.ShowCoinsCollectingAnimation(position, inAppPurchasedCoins);
			userInterfaceScene.ShowCashCollectingAnimation(position2, inAppPurchasedCash);
			userInterfaceScene.ShowGoodiesCollectionAnimation(inAppPurchasedGoodies);
		}
		else if (mDisplayCount == 2)
		{
			Vector3 position3 = mItem4.gameObject.transform.position;
			Vector3 position4 = mItem5.gameObject.transform.position;
			if (inAppPurchasedCash > 0 && inAppPurchasedCoins > 0)
			{
				userInterfaceScene.ShowCashCollectingAnimation(position3, inAppPurchasedCash);
				userInterfaceScene.ShowCoinsCollectingAnimation(position4, inAppPurchasedCoins);
			}
			else if (inAppPurchasedCash > 0 && inAppPurchasedGoodies > 0)
			{
				userInterfaceScene.ShowGoodiesCollectionAnimation(inAppPurchasedGoodies);
				userInterfaceScene.ShowCashCollectingAnimation(position3, inAppPurchasedCash);
			}
			else if (inAppPurchasedCoins > 0 && inAppPurchasedGoodies > 0)
			{
				userInterfaceScene.ShowCoinsCollectingAnimation(position3, inAppPurchasedCoins);
				userInterfaceScene.ShowGoodiesCollectionAnimation(inAppPurchasedGoodies);
			}
		}
		else if (mDisplayCount == 1)
		{
			Vector3 position5 = mItem2.gameObject.transform.position;
			if (inAppPurchasedCoins > 0)
			{
				userInterfaceScene.ShowCoinsCollectingAnimation(position5, inAppPurchasedCoins);
			}
			else if (inAppPurchasedGoodies > 0)
			{
				userInterfaceScene.ShowGoodiesCollectionAnimation(inAppPurchasedGoodies);
			}
			else if (inAppPurchasedCash > 0)
			{
				userInterfaceScene.ShowCashCollectingAnimation(position5, inAppPurchasedCash);
			}
		}
		// For example, an active duration of 3600 and a money-back value of 600 give 4200. The
		// money-back may be computed from the extended duration, but it is always added to the
		// plain active duration. Both booster flags are cleared even when the benefit is zero.
		if (SCVIPManager.Instance.GetIsBoosterIAP())
		{
			int currentVIPBenefit = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra);
			if (currentVIPBenefit > 0)
			{
				SCUserBoosterPackInfo boosterPackInfo = SCUserDetailsManager.Instance.GetBoosterPackInfo();
				int activeDuration = boosterPackInfo.GetActiveDuration();
				int num = 0;
				if (SCVIPManager.Instance.GetHasBoosterPackExtended())
				{
					num = SCVIPManager.Instance.GetMoneyBackValue(currentVIPBenefit, boosterPackInfo.GetActiveDurationExt());
				}
				else
				{
					num = SCVIPManager.Instance.GetMoneyBackValue(currentVIPBenefit, activeDuration);
				}
				boosterPackInfo.SetActiveDuration(activeDuration + num);
			}
			SCVIPManager.Instance.SetBoosterIAP(false);
			SCVIPManager.Instance.SetHasBoosterPackExtended(false);
		}
		// Called after all currency and booster credits have been applied.
		SCVIPManager.Instance.UpdateVIPStatusAfterInApp();
		// The time icon slides right and the point icon slides left, each by half the screen width
		// over 1 second with ease-in cubic; a width of 1080 moves each icon 540 units. Only the
		// point icon's tween closes the dialog when it completes.
		LeanTween.moveLocalX(mVipTimeIcon, mVipTimeIcon.transform.localPosition.x + CGameManagerWrapper.GetScreenSize().width / 2f, 1f).setEase(LeanTweenType.easeInCubic);
		LeanTween.moveLocalX(mVipPointIcon, mVipPointIcon.transform.localPosition.x - CGameManagerWrapper.GetScreenSize().width / 2f, 1f).setEase(LeanTweenType.easeInCubic).setOnComplete((Action)delegate
		{
			CloseDialog();
		});
	}

	/// <summary>
	/// The three SetUpView helpers differ only in that this one also widens the frame. In each, the
	/// VIP points and time panel appears only when the player's VIP level benefit does not have
	/// unlimited VIP time.
	/// </summary>
	private void SetUpViewForThreeItems()
	{
		SCVIPLevelConfig vIPLevelConfigWithLevel = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
		if (!vIPLevelConfigWithLevel.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable())
		{
			SetupVIPPointsAndTime();
			// Width is set here, before CheckAndShowVIPBenifit changes the height, and it runs
			// only when the points and time panel is shown.
			SetUIWidthForThreeItems();
		}
		CheckAndShowVIPBenifit();
	}

	private void SetUpViewForTwoItems()
	{
		SCVIPLevelConfig vIPLevelConfigWithLevel = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
		if (!vIPLevelConfigWithLevel.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable())
		{
			SetupVIPPointsAndTime();
		}
		CheckAndShowVIPBenifit();
	}

	private void SetUpViewForOneItems()
	{
		SCVIPLevelConfig vIPLevelConfigWithLevel = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
		if (!vIPLevelConfigWithLevel.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable())
		{
			SetupVIPPointsAndTime();
		}
		CheckAndShowVIPBenifit();
	}

	/// <summary>
	/// The fixed widths are 622 on iPad and 393 otherwise for the outer background, and 613 or 385
	/// for the inner ones; the current height is kept. The point and time backgrounds move apart to
	/// -245 and 240 on iPad or to -150 and 150 elsewhere, and z becomes 0.
	/// </summary>
	private void SetUIWidthForThreeItems()
	{
		bool isDeviceIPad = SCUtilities.IsDeviceIPad();
		mBg.GetComponent<RectTransform>().sizeDelta = new Vector2(isDeviceIPad ? 622 : 393, mBg.GetComponent<RectTransform>().rect.height);
		mInnerBg1.GetComponent<RectTransform>().sizeDelta = new Vector2(isDeviceIPad ? 613 : 385, mInnerBg1.GetComponent<RectTransform>().rect.height);
		mInnerBg2.GetComponent<RectTransform>().sizeDelta = new Vector2(isDeviceIPad ? 613 : 385, mInnerBg2.GetComponent<RectTransform>().rect.height);
		mVipPointBg.gameObject.transform.localPosition = new Vector3(isDeviceIPad ? (-245) : (-150), mVipPointBg.gameObject.transform.localPosition.y);
		mVipTimeBg.transform.localPosition = new Vector3(isDeviceIPad ? 240 : 150, mVipTimeBg.transform.localPosition.y);
	}

	/// <summary>
	/// The width comes from the current rect and the height is fixed per device, 420 or 230 for the
	/// outer background and 280 or 154 for the inner ones.
	/// </summary>
	private void SetUIHeightForVipBenifit()
	{
		bool isDeviceIPad = SCUtilities.IsDeviceIPad();
		mBg.GetComponent<RectTransform>().sizeDelta = new Vector2(mBg.GetComponent<RectTransform>().rect.width, isDeviceIPad ? 420 : 230);
		mInnerBg1.GetComponent<RectTransform>().sizeDelta = new Vector2(mInnerBg1.GetComponent<RectTransform>().rect.width, isDeviceIPad ? 280 : 154);
		mInnerBg2.GetComponent<RectTransform>().sizeDelta = new Vector2(mInnerBg2.GetComponent<RectTransform>().rect.width, isDeviceIPad ? 280 : 154);
	}

	/// <summary>
	/// x is kept, y is set to fixed values per device, and z becomes 0 because of the two-argument
	/// Vector3 constructor.
	/// </summary>
	private void SetUIPositionForVipBenifit()
	{
		bool isDeviceIPad = SCUtilities.IsDeviceIPad();
		mDescription.gameObject.transform.localPosition = new Vector3(mDescription.gameObject.transform.localPosition.x, isDeviceIPad ? 70 : 40);
		mPurchaseInfoObject.transform.localPosition = new Vector3(mPurchaseInfoObject.transform.localPosition.x, isDeviceIPad ? 53 : 25);
		mHeaderName.gameObject.transform.localPosition = new Vector3(mHeaderName.gameObject.transform.localPosition.x, isDeviceIPad ? 186 : 100);
		mClaimButton.gameObject.transform.localPosition = new Vector3(mClaimButton.gameObject.transform.localPosition.x, isDeviceIPad ? (-160) : (-90));
	}

	/// <summary>
	/// Both backgrounds are shown before their texts are set, and points are formatted as
	/// "+{0:n0}".
	/// </summary>
	private void SetupVIPPointsAndTime()
	{
		mVipPointBg.SetActive(true);
		mVipTimeBg.SetActive(true);
		mVipPointValue.text = string.Format("+{0:n0}", SCVIPManager.Instance.GetVIPPointsToCredit());
		// The "+" prefix is added to the duration only while VIP time is already active; otherwise
		// the bare duration is shown.
		if (SCVIPManager.Instance.IsVIPTimeActive())
		{
			mVipTimeValue.text = "+" + SCUtilities.GetShortStringForTime(SCVIPManager.Instance.GetVIPDurationToCredit());
		}
		else
		{
			mVipTimeValue.text = SCUtilities.GetShortStringForTime(SCVIPManager.Instance.GetVIPDurationToCredit());
		}
	}

	private void CheckAndShowVIPBenifit()
	{
		// The benefit row, taller frame and moved labels appear only when VIP time is active and
		// something is owed.
		if (SCVIPManager.Instance.IsVIPTimeActive() && HasAnyBenifitToCredit())
		{
			mVipBenifitObject.SetActive(true);
			SetUIHeightForVipBenifit();
			SetUIPositionForVipBenifit();
		}
	}

	/// <summary>
	/// Returns true when any money-back amount is positive, or when the booster IAP flag is set
	/// even if its benefit value would be zero.
	/// </summary>
	private bool HasAnyBenifitToCredit()
	{
		bool result = false;
		if (SCVIPManager.Instance.GetMoneyBackCoins() > 0 || SCVIPManager.Instance.GetMoneyBackCash() > 0 || SCVIPManager.Instance.GetMoneyBackGoodies() > 0)
		{
			result = true;
		}
		else if (SCVIPManager.Instance.GetIsBoosterIAP())
		{
			result = true;
		}
		return result;
	}
}
