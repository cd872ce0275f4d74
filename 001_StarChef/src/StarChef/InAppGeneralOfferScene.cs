/*
 * Shows a timed in-app offer dialog for one pack and runs its purchase flow. SetupSceneWithPackId
 * must be called first: it stores the pack id, fills in prices, item counts, actor art and VIP
 * rewards, registers the scene as the purchase manager's delegate and requests product info. The
 * purchase manager then drives the state through the fetch and transaction callbacks, which toggle
 * mPackInfoFetched and mShouldTakeTap. Together these two flags decide whether a buy tap is
 * accepted and whether the dialog may close. Update counts down the offer time each frame and
 * closes the dialog once the time runs out.
 */
using  StarChef;
using  System;
using  UnityEngine;
using  UnityEngine.UI;

namespace  StarChef
{
    public class InAppGeneralOfferScene : DialogScene, SCInappPurchaseManagerDelegate
    {
        public InAppGeneralOfferScene() : base()
        {
        	// Set here rather than in Awake, so an interstitial is allowed by default until a
        	// successful purchase clears the flag.
        	this.mCanShowAd = true;
        }
        public override void Awake()
        {
        	// Resets the purchase and sparkle state so that no tap is accepted until product info
        	// has been fetched.
        	base.Awake();
        	this.mPackInfoFetched = false;
        	this.mShouldTakeTap = true;
        	this.mSparkleIndex = 0;
        	// On devices other than iPad, the top menu and the bottom buttons are hidden while the
        	// dialog is up; OnDestroy restores them under the same condition.
        	if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null && !SCUtilities.IsDeviceIPad())
        	{
        		SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
        		SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true, false);
        	}
        }
        public override void OnDestroy()
        {
        	if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null && !SCUtilities.IsDeviceIPad())
        	{
        		SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
        		SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);
        	}
        	// Unregisters as purchase delegate so the manager stops calling back into a destroyed
        	// scene.
        	SCInappPurchaseManager.Instance.RemoveSceneDelegate(this);
        	base.OnDestroy();
        }
        public void SetupSceneWithPackId(string inPackId)
        {
        	// Looked up before anything else because the VIP points and duration section at the
        	// end depends on whether this level has unlimited VIP time.
        	var vipLevelConfig = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
        	this.mPackId = inPackId;
        	// Falls back to the user's stored offer info when the config has no entry for this id;
        	// the same fallback is repeated in Update and UpdateProductPrice.
        	SCOfferStore offerStore = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(this.mPackId);
        	if (offerStore == null)
        	{
        		offerStore = SCUserDetailsManager.Instance.GetInAppOfferInfo();
        	}
        	// Cached so that PurchaseOffer can choose its buy argument without looking the offer
        	// up again.
        	this.mOfferPackType = offerStore.GetOfferType();
        	SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_OfferScene.m_TimeText, "off_pack_time", false, false, false);
        	SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_OfferScene.m_DiscountPer, "off_pack_dis", true, false, false);
        	this.m_OfferScene.m_DiscountPer.SetText(offerStore.GetOfferPackDiscount().ToString() + "%");
        	SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_OfferScene.m_OffText, "off_pack_off", true, false, false);
        	this.m_OfferScene.m_OffText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OFF", string.Empty));
        	SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_OfferScene.m_OriginalValueText, "off_pack_actual_value", true, false, false);
        	int inDiscount = (int)offerStore.GetOfferPackDiscount();
        	double offerCost = offerStore.GetOfferCost();
        	// Works back to the pre-discount price from the discounted cost, e.g. a cost of 4.99
        	// at a 50% discount gives 4.99 * 100 / 50 = 9.98. These dollar strings are
        	// placeholders until UpdateProductPrice writes the store's localized prices.
        	double actualCost = offerCost * 100.0 / (((double)100 - inDiscount) * (double)1);
        	this.m_OfferScene.m_OriginalValueText.SetText(string.Format("$ {0:n2}", actualCost));
        	SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_OfferScene.m_OfferValueText, "off_pack_offer_value", true, false, false);
        	this.m_OfferScene.m_OfferValueText.SetText(string.Format("$ {0:n2}", offerStore.GetOfferCost()));
        	// Offer type 0 gets the starter pack header; other types use the combo or general
        	// header.
        	if (offerStore.GetOfferType() == 0u)
        	{
        		SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_OfferScene.m_OfferPackHdrText, "chef_starter_pack_hdr", false, false, false);
        	} 
        	else if (offerStore.IsComboOffer()) 
        	{
        		SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_OfferScene.m_OfferPackHdrText, "combo_offer_pack_hdr", false, false, false);
        	} 
        	else 
        	{
        		SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_OfferScene.m_OfferPackHdrText, "offer_pack_hdr", false, false, false);
        	}
        	SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_OfferScene.m_CashPackText, "off_pack_pack", true, false, false);
        	SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_OfferScene.m_CoinPackText, "off_pack_pack", true, false, false);
        	SCTextConfigManager.Instance().ApplyTextToTextComponent(this.m_OfferScene.m_GoodiePackText, "off_pack_pack", true, false, false);
        	// All three item groups start hidden, and each is shown below only when its count is
        	// above zero.
        	this.m_OfferScene.m_CashPack.SetActive(false);
        	this.m_OfferScene.m_CoinPack.SetActive(false);
        	this.m_OfferScene.m_GoodiePack.SetActive(false);
        	if (offerStore.GetOfferCashCount() > 0u)
        	{
        		this.m_OfferScene.m_CashPack.SetActive(true);
        		// With the extra-IAP VIP benefit, the plain count label is hidden and the VIP
        		// label shows the count plus the benefit percentage, e.g. "+10%".
        		if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
        		{
        			this.m_OfferScene.m_CashPackText.gameObject.SetActive(false);
        			this.m_OfferScene.mVipInappCashValue.gameObject.SetActive(true);
        			this.m_OfferScene.mVipInappCashValue.SetText(string.Format("{0:n0}", offerStore.GetOfferCashCount()));
        			this.m_OfferScene.mVipBenefitCashPercent.SetText(string.Format("+{0}%", SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra).ToString()));
        		} 
        		else 
        		{
        			this.m_OfferScene.m_CashPackText.SetText(string.Format("{0:n0}", offerStore.GetOfferCashCount()));
        		}
        	}
        	if (offerStore.GetOfferCoinsCount() > 0u)
        	{
        		this.m_OfferScene.m_CoinPack.SetActive(true);
        		if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
        		{
        			this.m_OfferScene.m_CoinPackText.gameObject.SetActive(false);
        			this.m_OfferScene.mVipInappCoinValue.gameObject.SetActive(true);
        			this.m_OfferScene.mVipInappCoinValue.SetText(string.Format("{0:n0}", offerStore.GetOfferCoinsCount()));
        			this.m_OfferScene.mVipBenefitCoinPercent.SetText(string.Format("+{0}%", SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra).ToString()));
        		} 
        		else 
        		{
        			this.m_OfferScene.m_CoinPackText.SetText(string.Format("{0:n0}", offerStore.GetOfferCoinsCount()));
        		}
        	}
        	if (offerStore.GetOfferGoodiesCount() > 0u)
        	{
        		this.m_OfferScene.m_GoodiePack.SetActive(true);
        		if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
        		{
        			this.m_OfferScene.m_GoodiePackText.gameObject.SetActive(false);
        			this.m_OfferScene.mVipInappGoodiesValue.gameObject.SetActive(true);
        			this.m_OfferScene.mVipInappGoodiesValue.SetText(string.Format("{0:n0}", offerStore.GetOfferGoodiesCount()));
        			this.m_OfferScene.mVipBenefitGoodiesPercent.SetText(string.Format("+{0}%", SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra).ToString()));
        		} 
        		else 
        		{
        			this.m_OfferScene.m_GoodiePackText.SetText(string.Format("{0:n0}", offerStore.GetOfferGoodiesCount()));
        		}
        	}
        	// Chooses the actor and bundle artwork from the offer's contents.
        	this.SetupActorWithImages(offerStore);
        	// Every sparkle starts hidden so that only the one turned on by UpdateSparkleAnimation
        	// is visible.
        	for (int i = 0; i < this.m_OfferScene.m_SparkleAnims.Length; i++)
        	{
        		if (this.m_OfferScene.m_SparkleAnims[i] != null)
        		{
        			this.m_OfferScene.m_SparkleAnims[i].SetActive(false);
        		}
        	}
        	if (this.m_OfferScene.m_BuyControl != null && this.m_OfferScene.m_BuyControl.GetComponent<Button>() != null)
        	{
        		Button buyButton = this.m_OfferScene.m_BuyControl.GetComponent<Button>();
        		// Existing listeners are cleared so that calling setup again does not stack
        		// duplicate handlers on the button.
        		buyButton.onClick.RemoveAllListeners();
        		buyButton.onClick.AddListener(delegate
        		{
        			SCAudioManager.SC_PLAY_SFX("tap");
        			this.PurchaseOffer();
        		});
        	}
        	if (this.m_OfferScene.m_CloseControl != null && this.m_OfferScene.m_CloseControl.GetComponent<Button>() != null)
        	{
        		Button closeButton = this.m_OfferScene.m_CloseControl.GetComponent<Button>();
        		closeButton.onClick.RemoveAllListeners();
        		closeButton.onClick.AddListener(delegate
        		{
        			this.CloseDialog();
        		});
        	}
        	// Starts the sparkle cycle, which then keeps going through the animation-end callback.
        	this.UpdateSparkleAnimation(null);
        	// Registers as delegate before FetchOfferPack so that the fetch callbacks reach this
        	// scene.
        	SCInappPurchaseManager.Instance.SetSceneDelegate(this);
        	this.FetchOfferPack();

        	if (vipLevelConfig != null && vipLevelConfig.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable())
        	{
        		mVIPPoints.gameObject.SetActive(false);
        		mVIPDuration.gameObject.SetActive(false);
        		mVIPCrownImage.gameObject.SetActive(false);
        	}
        	else
        	{
        		mVIPPoints.gameObject.SetActive(true);
        		mVIPDuration.gameObject.SetActive(true);
        		mVIPCrownImage.gameObject.SetActive(true);

        		// VIP points and duration are looked up by whole price, e.g. a cost of 4.99 rounds
        		// to 5.
        		int roundedOfferCost = (int)Math.Round((double)offerStore.GetOfferCost());
        		mVIPPoints.SetText((SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice(roundedOfferCost)).ToString());

        		string VIPPointsDuration = SCUtilities.GetShortStringForTime(SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice(roundedOfferCost), false);
        		mVIPDuration.SetText(VIPPointsDuration);
        	}

        	// Preloads the interstitial that CloseDialog may show.
        	SCAdManager.Instance.LoadInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdIAP);

        }
        /// <summary>
        /// Shows one actor and one bundle image within that actor's image set, based on the offer
        /// type, the actor id and which item counts are non-zero.
        /// </summary>
        private void SetupActorWithImages(SCOfferStore inOffer)
        {
        	this.m_OfferScene.m_ActorMatt.SetActive(false);
        	this.m_OfferScene.m_ActorNicole.SetActive(false);
        	this.m_OfferScene.m_ActorHector.SetActive(false);
        	int actorIndex = 0;
        	int bundleType = -1;
        	bool showGoodie = false;
        	// Starter offers (type 0) always use actor index 2 with the cash-and-coin bundle and
        	// the goodie image.
        	if (inOffer.GetOfferType() == 0u)
        	{
        		actorIndex = 2;
        		bundleType = 3;
        		showGoodie = true;
        	} 
        	else 
        	{
        		// Maps the one-based actor id onto indices 0 to 2: id 2 gives 1, id 1 or less
        		// gives 2, and id 3 or more gives 0.
        		actorIndex = inOffer.GetActorID() - 1;
        		if (actorIndex >= 2)
        		{
        			actorIndex = 0;
        		} 
        		else if (actorIndex <= 0)
        		{
        			actorIndex = 2;
        		}
        		// The bundle is chosen in priority order: cash and coins gives 3, cash only gives
        		// 2, coins only gives 1, goodies only gives 0. If all counts are zero it stays -1
        		// and no bundle is shown.
        		if (inOffer.GetOfferCashCount() > 0u && inOffer.GetOfferCoinsCount() > 0u)
        		{
        			bundleType = 3;
        		} 
        		else if (inOffer.GetOfferCashCount() > 0u)
        		{
        			bundleType = 2;
        		} 
        		else if (inOffer.GetOfferCoinsCount() > 0u)
        		{
        			bundleType = 1;
        		} 
        		else if (inOffer.GetOfferGoodiesCount() > 0u)
        		{
        			bundleType = 0;
        		}
        		// The extra goodie image is only added next to a cash or coin bundle; a
        		// goodies-only offer (bundle 0) shows the goodies bundle instead.
        		if (bundleType > 0 && inOffer.GetOfferGoodiesCount() > 0u)
        		{
        			showGoodie = true;
        		}
        	}
        	if (actorIndex == 2)
        	{
        		this.m_OfferScene.m_ActorHector.SetActive(true);
        	} 
        	else if (actorIndex == 1)
        	{
        		this.m_OfferScene.m_ActorNicole.SetActive(true);
        	} 
        	else 
        	{
        		this.m_OfferScene.m_ActorMatt.SetActive(true);
        	}
        	// m_ActorImages is indexed by the same actorIndex as the actor objects above.
        	this.m_OfferScene.m_ActorImages[actorIndex].m_CoinBundle.SetActive(false);
        	this.m_OfferScene.m_ActorImages[actorIndex].m_CashBundle.SetActive(false);
        	this.m_OfferScene.m_ActorImages[actorIndex].m_CashCoinBundle.SetActive(false);
        	this.m_OfferScene.m_ActorImages[actorIndex].m_GoodiesBundle.SetActive(false);
        	this.m_OfferScene.m_ActorImages[actorIndex].m_GoodieOnly.SetActive(showGoodie);
        	switch (bundleType)
        	{
        	case 0:
        		this.m_OfferScene.m_ActorImages[actorIndex].m_GoodiesBundle.SetActive(true);
        		break;
        	case 1:
        		this.m_OfferScene.m_ActorImages[actorIndex].m_CoinBundle.SetActive(true);
        		break;
        	case 2:
        		this.m_OfferScene.m_ActorImages[actorIndex].m_CashBundle.SetActive(true);
        		break;
        	case 3:
        		this.m_OfferScene.m_ActorImages[actorIndex].m_CashCoinBundle.SetActive(true);
        		break;
        	}
        }
        /// <summary>
        /// Advances the sparkle to the next slot in a ring and plays its animation once, with this
        /// method as the end callback so the cycle repeats. With three slots, starting from 0 the
        /// order is 1, 2, 0, 1 and so on; the argument is ignored.
        /// </summary>
        public void UpdateSparkleAnimation(object inObject)
        {
        	this.m_OfferScene.m_SparkleAnims[this.mSparkleIndex].SetActive(false);
        	this.mSparkleIndex = (this.mSparkleIndex + 1) % this.m_OfferScene.m_SparkleAnims.Length;
        	this.m_OfferScene.m_SparkleAnims[this.mSparkleIndex].SetActive(true);
        	if (this.m_OfferScene.m_SparkleAnims[this.mSparkleIndex].GetComponent<Image>() != null)
        	{
        		// The static Image on the slot is disabled before the animation is loaded onto the
        		// element.
        		this.m_OfferScene.m_SparkleAnims[this.mSparkleIndex].GetComponent<Image>().enabled = false;
        	}
        	AnimationManager.Instance().LoadAnimationForElement(this.m_OfferScene.m_SparkleAnims[this.mSparkleIndex], "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up", false, 1, new AnimationDidEndSelector(this.UpdateSparkleAnimation));
        }
        /// <summary>
        /// Recomputes the remaining offer time every frame. If the offer has no recorded start time
        /// (not above zero), remainingTime stays 0 and the dialog closes.
        /// </summary>
        public void Update()
        {
        	double remainingTime = 0.0;
        	double offerStartTimeWithId = SCUserDetailsManager.Instance.GetOfferStartTimeWithId(this.mPackId);
        	if (offerStartTimeWithId > 0.0)
        	{
        		double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
        		SCOfferStore offerStore = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(this.mPackId);
        		if (offerStore == null)
        		{
        			offerStore = SCUserDetailsManager.Instance.GetInAppOfferInfo();
        		}
        		int offerDuration = (int)offerStore.GetOfferDuration();
        		double elapsedTime = currentTime - offerStartTimeWithId;
        		// Remaining time is duration minus elapsed time, e.g. a duration of 3600 started
        		// 600 earlier leaves 3000, in the time units of the game time manager.
        		remainingTime = (double)offerDuration - elapsedTime;
        	}
        	if (remainingTime > 0.0)
        	{
        		string inString = CLocalizationManager.Instance().GetLocalizedStringForKey("PP_TME_REM", string.Empty);
        		string inText = SCUtilities.GetShortStringForTime(remainingTime, false);
        		this.m_OfferScene.m_ExpiresText.SetText(inString);
        		this.m_OfferScene.m_TimeText.SetText(inText);
        	} 
        	else 
        	{
        		// CloseDialog ignores this call while a purchase is in progress, so an expired
        		// timer does not close the dialog in the middle of a transaction.
        		this.CloseDialog();
        	}
        }
        /// <summary>
        /// Closing only happens while taps are accepted, so the dialog cannot close while a
        /// purchase is pending.
        /// </summary>
        public override void CloseDialog()
        {
        	if (this.mShouldTakeTap)
        	{
        		SCInappPurchaseManager.Instance.RemoveSceneDelegate(this);
        		// mCanShowAd is cleared by BoughtPack, so no interstitial is shown after a
        		// successful purchase.
        		if (this.mCanShowAd)
        		{
        			SCAdManager.Instance.ShowInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdIAP);
        		}
        		base.CloseDialog();
        	}
        }
        /// <summary>
        /// A purchase is only started after the product info has been fetched and while no other
        /// purchase is pending. After it starts, taps stay blocked until a transaction callback
        /// resets mShouldTakeTap.
        /// </summary>
        public void PurchaseOffer()
        {
        	if (this.mPackInfoFetched && this.mShouldTakeTap)
        	{
        		// Starter offers (type 0) pass a different second argument to the purchase manager
        		// than all other offer types.
        		if (this.mOfferPackType == 0u)
        		{
        			SCInappPurchaseManager.Instance.BuyProductWithId(this.mPackId, 6);
        		} 
        		else 
        		{
        			SCInappPurchaseManager.Instance.BuyProductWithId(this.mPackId, 5);
        		}
        		this.EnableBuyControl(false);
        		this.mShouldTakeTap = false;
        	}
        }
        /// <summary>
        /// Adds the app bundle identifier and a dot in front of the pack id unless the id already
        /// contains it, e.g. "pack1" becomes the bundle identifier followed by ".pack1".
        /// </summary>
        private string GetCompletePackId(string inPackId)
        {
        	string result = inPackId;
        	if (!inPackId.Contains(SCUtilities.GetBundleIdentifier()))
        	{
        		result = SCUtilities.GetBundleIdentifier() + "." + inPackId;
        	}
        	return result;
        }
        /// <summary>
        /// If the product is already known, enables buying right away; otherwise requests it and
        /// keeps the buy button disabled until ProductsFetchCompleted runs.
        /// </summary>
        public void FetchOfferPack()
        {
        	if (SCInappPurchaseManager.Instance.IsProductFetchedWithId(this.mPackId))
        	{
        		this.mPackInfoFetched = true;
        		this.EnableBuyControl(true);
        		this.UpdateProductPrice();
        	} 
        	else 
        	{
        		SCInappPurchaseManager.Instance.FetchInappPurchaseProduct(this.mPackId);
        		// The check keeps the button enabled if an earlier fetch for this scene already
        		// succeeded.
        		if (!this.mPackInfoFetched)
        		{
        			this.EnableBuyControl(false);
        		}
        	}
        }
        /// <summary>
        /// Clears the ad flag before closing so that CloseDialog skips the interstitial.
        /// </summary>
        public void BoughtPack()
        {
        	this.mCanShowAd = false;
        	this.CloseDialog();
        }
        /// <summary>
        /// Replaces the placeholder prices with the store's localized cost string, looked up by the
        /// full bundle-qualified id. If the store gives an empty string, it falls back to "$" plus
        /// the configured cost.
        /// </summary>
        public void UpdateProductPrice()
        {
        	SCOfferStore offerStore = null;
        	if (!string.IsNullOrEmpty(this.mPackId))
        	{

        		string completePackId = this.GetCompletePackId(this.mPackId);
        		offerStore = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(this.mPackId);
        		if (offerStore == null)
        		{
        			offerStore = SCUserDetailsManager.Instance.GetInAppOfferInfo();
        		}
        		int inDiscount       = (int)offerStore.GetOfferPackDiscount();
        		string costString    = SCInappPurchaseManager.Instance.GetProductCostString(completePackId);
        		if (costString.Length == 0)
        		{
        			costString = "$" + offerStore.GetOfferCost().ToString();
        		}
        		if (!string.IsNullOrEmpty(costString))
        		{
        			double doubleValueFromCurrency   = SCUtilities.GetDoubleValueFromCurrency(costString);
        			string currencyStringFromCurrency = SCUtilities.GetCurrencyStringFromCurrency(costString);
        			// Same discount math as in setup, but applied to the numeric part of the store
        			// price; the original price is formatted with two decimals after the currency
        			// part.
        			double value                     = doubleValueFromCurrency * 100.0 / (((double)100 - inDiscount) * (double)1);
        			// Both labels are left unchanged if no currency part can be taken from the
        			// cost string.
        			if (!string.IsNullOrEmpty(currencyStringFromCurrency))
        			{
        				string originalValue = string.Format("{0}{1:0.00}", currencyStringFromCurrency.Trim(), value);
        				string offerValue = costString;
        				if (this.m_OfferScene.m_OfferValueText != null)
        				{
        					this.m_OfferScene.m_OfferValueText.SetText(offerValue);
        				}
        				if (this.m_OfferScene.m_OriginalValueText != null)
        				{
        					this.m_OfferScene.m_OriginalValueText.SetText(originalValue);
        				}
        			}
        		}
        	}
        }
        /// <summary>
        /// Sets the buy button's interactivity. The offer price text turns brown when buying is
        /// enabled and light white when it is disabled.
        /// </summary>
        public void EnableBuyControl(bool inState)
        {
        	if (this.m_OfferScene.m_BuyControl != null)
        	{
        		this.m_OfferScene.m_BuyControl.GetComponent<Button>().interactable = inState;
        	}
        	if (inState)
        	{
        		this.m_OfferScene.m_OfferValueText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_BROWN_TEXT_FONT_COLOR);
        	} 
        	else 
        	{
        		this.m_OfferScene.m_OfferValueText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_LIGHT_WHITE_TEXT_FONT_COLOR);
        	}
        }
        /// <summary>
        /// Delegate callback: shows a no-internet alert when the fetch starts without a network
        /// connection.
        /// </summary>
        public void ProductsFetchStarted()
        {
        	if (!SCNetworkInterface.Instance().IsConnectedToNetwork())
        	{
        		SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
        	}
        }
        /// <summary>
        /// Delegate callback: marks the product as fetched, which together with mShouldTakeTap
        /// allows PurchaseOffer to start a purchase.
        /// </summary>
        public void ProductsFetchCompleted()
        {
        	this.mPackInfoFetched = true;
        	this.EnableBuyControl(true);
        	this.UpdateProductPrice();
        }
        public void ProductsFetchFailed()
        {
        	if (!SCNetworkInterface.Instance().IsConnectedToNetwork())
        	{
        		SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
        	}
        	// Keeps PurchaseOffer blocked until a later fetch succeeds.
        	this.mPackInfoFetched = false;
        }
        /// <summary>
        /// BoughtPack runs while mShouldTakeTap is still false from PurchaseOffer; taps are
        /// accepted again only afterwards.
        /// </summary>
        public void TransactionSuccessful()
        {
        	DebugLog.Log("Transaction Completed");
        	this.BoughtPack();
        	this.mShouldTakeTap = true;
        }
        /// <summary>
        /// Failed and removed transactions both unblock taps and re-enable the buy button, so the
        /// user can try again.
        /// </summary>
        public void TransactionFailed()
        {
        	this.mShouldTakeTap = true;
        	this.EnableBuyControl(true);
        }
        public void TransactionRemoved()
        {
        	this.mShouldTakeTap = true;
        	this.EnableBuyControl(true);
        }
        /// <summary>
        /// Offer id used to look up the config, the start time, the store product and the purchase.
        /// </summary>
        private string mPackId;
        private uint mOfferPackType;
        /// <summary>
        /// True once the store product info is available; needed by PurchaseOffer.
        /// </summary>
        private bool mPackInfoFetched;
        /// <summary>
        /// False while a purchase is pending; blocks both buying and closing.
        /// </summary>
        private bool mShouldTakeTap;
        /// <summary>
        /// Whether closing may show the IAP interstitial; cleared after a successful purchase.
        /// </summary>
        private bool mCanShowAd;
        /// <summary>
        /// Index of the sparkle slot that is currently visible in m_SparkleAnims.
        /// </summary>
        private int mSparkleIndex;
        public Text mVIPDuration;
        public Text mVIPPoints;
        public Image mVIPCrownImage;
        public InAppGeneralOfferSceneTags m_OfferScene;
    }
}
