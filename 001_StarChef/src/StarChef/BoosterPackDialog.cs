/*
 * Shows a booster pack offer and sells it, either for real money through the in-app purchase
 * manager or for in-game cash. Before a pack is bought the dialog offers the pack itself; once it
 * is bought, it offers an extension. SetupScene must be called after the dialog is created: it
 * registers the dialog as the purchase delegate, fills every label from the pack info and, for
 * store-priced packs, starts a price fetch whose completion callback rewrites the buy label.
 * Update then counts down the offer or active time each frame and closes the dialog when neither
 * applies. The mCanHandleTap flag ties buying to closing: while a store transaction is pending,
 * CloseDialog does nothing until a transaction callback resets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace StarChef
{
    /// <summary>
    /// Implements the purchase manager's delegate, so fetch and transaction callbacks arrive here
    /// once SetupScene has registered the dialog; OnDestroy removes that registration.
    /// </summary>
    public class BoosterPackDialog : DialogScene, SCInappPurchaseManagerDelegate
    {
        public Image mBoosterOfferIcon;
        public Image mBoostIcon;
        public Image mTimeIcon;
        public Image mUnlimitedBoostIcon;
        public Text mBuyText;
        public Text mExpireText;
        public Text mExpireTimeText;
        public Text mBoostPercentText;
        public Text mDescriptionText;
        public Text mActiveTimeText;
        public Text mActiveText;
        public Text mUnlimitedBoostText;
        public Text mHeaderText;
        public Button mBuyButton;
        public Button mCloseButton;
        public Text mBuyNowText;
        public Text mExtendBoosterText;

        /// <summary>
        /// All sparkle objects are switched off in SetupScene, and nothing in this class turns them
        /// back on.
        /// </summary>
        public List<GameObject> mSparkleAnimList;
        /// <summary>
        /// Pack being offered, assigned in SetupScene; Update and OnTappedBuyButton skip all their
        /// work while it is null.
        /// </summary>
        private SCUserBoosterPackInfo mBoosterPackInfo;
        /// <summary>
        /// Defaults to false until Initialize sets it, so CloseDialog does nothing before
        /// SetupScene. It is false again while a store purchase is in flight, and then no close
        /// request (tap, timer or callback) has any effect until TransactionSuccessful,
        /// TransactionFailed or TransactionRemoved sets it back to true.
        /// </summary>
        private bool mCanHandleTap;
        /// <summary>
        /// Cleared after a completed cash or store purchase, so the interstitial ad loaded in
        /// SetupScene is not shown when the dialog closes.
        /// </summary>
        private bool mCanShowAd;

        public Text mVIPDuration;
        public Text mVIPPoints;
        public Text mVIPBenefitPerc;

        public BoosterPackDialog()
            :
            base()
        {
            mCanShowAd = true;
        }

        void Start()
        {
            this.mBuyButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnTappedBuyButton));
            this.mCloseButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnTappedCloseButton));
        }
        public override void Awake()
        {
            base.Awake();
            // On devices other than iPad the main interface's top menu and buttons are hidden
            // while the dialog is open; OnDestroy reverses the same two calls.
            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
            {
                if (!SCUtilities.IsDeviceIPad())
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true, false);
                }
            }
            // Both buttons start interactable; CloseDialog disables both, and a pending purchase
            // disables the buy button.
            if (mBuyButton != null)
            {
                mBuyButton.interactable = true;
            }
            if (mCloseButton != null)
            {
                mCloseButton.interactable = true;
            }
        }

        public override void OnDestroy()
        {
            // Undoes the SetSceneDelegate registration made in SetupScene before the base teardown
            // runs.
            SCInappPurchaseManager.Instance.RemoveSceneDelegate(this);
            if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
            {
                if (!SCUtilities.IsDeviceIPad())
                {
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);
                }
            }
            base.OnDestroy();
        }

        void Update()
        {
            // The countdown shown depends on the pack's state. For an unbought pack still on
            // display, it counts down to the end of the offer window. For a bought, active pack
            // that can be extended, it counts down to the end of the active period. In any other
            // state the dialog closes, which has no effect while a purchase is pending.
            if (mBoosterPackInfo != null)
            {
                if (!mBoosterPackInfo.HasPurchased() && mBoosterPackInfo.CanDisplay())
                {
                    // Offer end minus now: a display start of 1000, a display duration of 3600 and
                    // a current time of 2800 give 1800 left, which GetShortStringForTime then
                    // formats.
                    double timeLeft = mBoosterPackInfo.GetDisplayStartTime() + mBoosterPackInfo.GetDisplayDuration() - SCGameTimeManager.Instance().GetCurrentTime();
                    string timeStr = SCUtilities.GetShortStringForTime(timeLeft);
                    string sformat = CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_EXPR_NEW");
                    // The text is rewritten only when the formatted value changes, not on every
                    // frame.
                    if (mExpireTimeText.text != timeStr)
                    {
                        // The %s placeholder is removed from the localized format, so mExpireText
                        // holds only the label and the time goes into its own text component.
                        mExpireText.SetText(sformat.Replace("%s", ""));
                        mExpireTimeText.SetText(timeStr);
                    }
                }
                else if (mBoosterPackInfo.IsActive() && mBoosterPackInfo.CanExtend())
                {
                    // Counts down from purchase time plus active duration instead of the offer
                    // window, because a bought pack is shown here as an extension offer.
                    double timeLeft = (mBoosterPackInfo.GetPurchasedTime() + mBoosterPackInfo.GetActiveDuration()) - SCGameTimeManager.Instance().GetCurrentTime();
                    string timeStr = SCUtilities.GetShortStringForTime(timeLeft);
                    string sformat = CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_EXPR_NEW");
                    if (mExpireTimeText.text != timeStr)
                    {
                        mExpireText.SetText(sformat.Replace("%s", ""));
                        mExpireTimeText.SetText(timeStr);
                    }
                }
                else
                {
                    CloseDialog();
                }
            }
        }

        public void SetBoosterPackInfo(SCUserBoosterPackInfo inPackInfo)
        {
            mBoosterPackInfo = inPackInfo;
        }

        /// <summary>
        /// Resets per-setup state: it clears the pack, which SetupScene assigns right after, and
        /// turns tap handling back on so CloseDialog can act.
        /// </summary>
        private void Initialize()
        {
            mBoosterPackInfo = null;
            mCanHandleTap = true;
        }

        /// <summary>
        /// The bought and unbought branches differ in which pack id, cost, duration and description
        /// they use. FetchPack, UpdateAmountText and OnTappedBuyButton make the same HasPurchased
        /// choice between GetPackIdExt and GetPackId, so all of them refer to the same product.
        /// </summary>
        public void SetupScene(SCUserBoosterPackInfo inPackInfo)
        {
            base.SetupScene();
            SCInappPurchaseManager.Instance.SetSceneDelegate(this);

            Initialize();

            SetBoosterPackInfo(inPackInfo);

            int i;
            for (i = 0; i < mSparkleAnimList.Count; ++i)
            {
                mSparkleAnimList[i].SetActive(false);
            }

            if (mBoosterPackInfo != null)
            {
                // The icon is loaded from the pack's icon path, and the same path is then recorded
                // for localized image lookup.
                UIUtilities.FillImage(mBoosterOfferIcon, mBoosterPackInfo.GetIconPath(), null, "gen_texture/", true);
                mBoosterOfferIcon.gameObject.SetLocalizedImagePath(mBoosterPackInfo.GetIconPath());

                // The boost icon and percent text appear only for the five multiplier pack types,
                // and the unlimited icon and text only for the goodies type; a pack of any other
                // type shows neither.
                mBoostIcon.gameObject.SetActive(mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeCookTime) || mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeOrderCoins) || mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeOrderXP)
                    || mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypePlantGrowth) || mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypePlantYield));
                // Each label is cleared, given its configured text style, then filled with its
                // content.
                mBoostPercentText.text = string.Empty;
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mBoostPercentText, "boost_prcnt");
                mBoostPercentText.SetText(mBoosterPackInfo.GetMultiplierDescription());
                mBoostPercentText.gameObject.SetActive(mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeCookTime) || mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeOrderCoins) || mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeOrderXP)
                    || mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypePlantGrowth) || mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypePlantYield));

                mUnlimitedBoostIcon.gameObject.SetActive(mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies));
                mUnlimitedBoostText.text = string.Empty;
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mUnlimitedBoostText, "boost_unlmtd");
                mUnlimitedBoostText.gameObject.SetActive(mBoosterPackInfo.IsOfType((int)SCBoosterPackType.eSCBoosterPackTypeGoodies));

                SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyText, "boost_buy");
                mDescriptionText.text = string.Empty;
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "boost_desc");
                mActiveTimeText.text = string.Empty;
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mActiveTimeText, "boost_act_tme");
                mActiveText.text = string.Empty;
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mActiveText, "boost_active");
                mExpireText.text = string.Empty;
                SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "boost_dlg_hdr");

                // Bought pack: the dialog turns into an extension offer with its own header,
                // descriptions, added duration and extension price, and the offer expiry label is
                // hidden.
                if (mBoosterPackInfo.HasPurchased())
                {
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(mExtendBoosterText, "boost_extnd_txt");
                    mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SPL_OFR_HDR"));
                    mExpireText.gameObject.SetActive(false);

                    List<string> extendedDescriptions = mBoosterPackInfo.GetBoosterPackExtendDescription();
                    // Expects at least two entries: the first is the main description and the
                    // second the extension text.
                    mDescriptionText.SetText(extendedDescriptions[0]);
                    mExtendBoosterText.gameObject.SetActive(true);
                    mExtendBoosterText.SetText(extendedDescriptions[1]);
                    // Prefixed with a plus sign because this is time added to the running boost.
                    mActiveTimeText.SetText("+" + SCUtilities.GetShortStringForTime(mBoosterPackInfo.GetActiveDurationExt()));
                    // Placeholder dollar price with two decimals, so 4.5 shows as $4.50; for store
                    // packs UpdateAmountText replaces it with the store's price string once that
                    // is known.
                    mBuyText.SetText(String.Format("${0:F2}", mBoosterPackInfo.GetPackCostExt()));

                    // Records on the pack info that its extension dialog has been shown.
                    mBoosterPackInfo.SetShownExtentendDialog(true);
                }
                else
                {
                    // Unbought pack: shows the full active duration, a one-off expiry text built
                    // from the BOOST_EXPR format with the time left in the offer window, the
                    // normal description and the base price.
                    SCTextConfigManager.Instance().ApplyTextToTextComponent(mExpireText, "boost_expr_tme");
                    mActiveTimeText.SetText(SCUtilities.GetShortStringForTime(mBoosterPackInfo.GetActiveDuration()));
                    string timeStr = SCUtilities.GetShortStringForTime(mBoosterPackInfo.GetDisplayStartTime() + mBoosterPackInfo.GetDisplayDuration() - SCGameTimeManager.Instance().GetCurrentTime());
                    string sformat = CLocalizationManager.Instance().GetLocalizedStringForKey("BOOST_EXPR");
                    string final = Neuron.CUtilities.CStringWithFormat(sformat, timeStr);
                    mExpireText.SetText(final);
                    mDescriptionText.SetText(mBoosterPackInfo.GetDescription());
                    mBuyText.SetText(String.Format("${0:F2}", mBoosterPackInfo.GetPackCost()));
                }

                // Only store-priced packs need a product fetch; cash packs keep the label set
                // above.
                if (mBoosterPackInfo.GetCurrencyType() == (int)SCBoosterPackCurrency.eSCBoosterPackCurrencyIAP)
                {
                    FetchPack();
                }

                // VIP points and VIP time are looked up from the price rounded to a whole number,
                // using the extension cost for a bought pack. Math.Round rounds halves to even, so
                // 4.99 becomes 5 and 2.5 becomes 2.
                int vipPrice = (int)(System.Math.Round(mBoosterPackInfo.GetPackCost()));
                if (mBoosterPackInfo.HasPurchased())
                    vipPrice = (int)(System.Math.Round(mBoosterPackInfo.GetPackCostExt()));
                
                var vipData = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
                // If the user's VIP level already grants unlimited VIP time, the points and
                // duration rewards are hidden; a null level config counts as not unlimited.
                if (vipData != null && vipData.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable())
                {
                    mVIPPoints.gameObject.SetActive(false);
                    mVIPDuration.gameObject.SetActive(false);
                }
                else
                {
                    mVIPPoints.gameObject.SetActive(true);
                    mVIPDuration.gameObject.SetActive(true);
                    int vipPoints = SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice(vipPrice);
                    mVIPPoints.SetText(vipPoints.ToString());

                    int vipDuration = SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice(vipPrice);
                    string vipTime = SCUtilities.GetShortStringForTime(vipDuration);
                    mVIPDuration.SetText(vipTime);
                }
                // The extra-percent label is only switched on here and never off, so its scene
                // default applies when the benefit is unavailable.
                if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
                {
                    mVIPBenefitPerc.gameObject.SetActive(true);
                    mVIPBenefitPerc.SetText(string.Format("+{0}%",SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra).ToString()));
                }
            }
            // The interstitial is loaded on every setup, even without a pack; CloseDialog shows it
            // later unless a purchase has completed.
            SCAdManager.Instance.LoadInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdIAP);
        }

        /// <summary>
        /// Store packs: if the product (base or extension id) is already fetched, it is bought and
        /// the buy button and CloseDialog stay locked until a transaction callback. If it is not
        /// fetched yet, only a fetch is started and the player has to tap again. Cash packs: when
        /// the balance covers the cost, the cash is spent, completion is reported, a success alert
        /// is shown and the dialog closes without an ad; otherwise the cash store opens instead.
        /// </summary>
        public void OnTappedBuyButton()
        {
            if (mBoosterPackInfo != null)
            {
                if (mBoosterPackInfo.GetCurrencyType() == (int)SCBoosterPackCurrency.eSCBoosterPackCurrencyIAP)
                {
                    string buyPackId = mBoosterPackInfo.HasPurchased() ? mBoosterPackInfo.GetPackIdExt() : mBoosterPackInfo.GetPackId();
                    if (SCInappPurchaseManager.Instance.IsProductFetchedWithId(buyPackId))
                    {
                        SCInappPurchaseManager.Instance.BuyProductWithId(buyPackId, (int)SCIAPPackType.eSCIAPPackTypeBooster);
                        mCanHandleTap = false;
                        if (mBuyButton != null)
                        {
                            mBuyButton.interactable = mCanHandleTap;
                        }
                    }
                    else
                    {
                        FetchPack();
                    }
                }
                else if (mBoosterPackInfo.GetCurrencyType() == (int)SCBoosterPackCurrency.eSCBoosterPackCurrencyCash)
                {
                    // A balance equal to the cost is enough, so 50 cash buys a pack costing 50.
                    if (SCUserDetailsManager.Instance.GetCashCount() >= mBoosterPackInfo.GetCurrencyAmount())
                    {
                        SCUserDetailsManager.Instance.SpendCash(mBoosterPackInfo.GetCurrencyAmount(), true);
                        SCOfferManager.Instance.BoosterPackPurchaseDidComplete();
                        SCUtilities.ShowAlertDialogForString("PURCHASE_SUCCESSFUL", mBoosterPackInfo.GetPurchasedDescription());
                        mCanShowAd = false;
                        CloseDialog();
                    }
                    else
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
                    }
                }
            }
        }

        public void OnTappedCloseButton()
        {
            CloseDialog();
        }

        /// <summary>
        /// Runs only when taps are allowed, so every close request is ignored during a pending
        /// store purchase. It disables both buttons to block repeated taps, refreshes the booster
        /// panel, shows the interstitial unless a purchase completed, and then lets the base class
        /// close the dialog.
        /// </summary>
        public override void CloseDialog()
        {
            if (mCanHandleTap)
            {
                if (mBuyButton != null)
                {
                    mBuyButton.interactable = false;
                }

                if (mCloseButton != null)
                {
                    mCloseButton.interactable = false;
                }

                SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateBoosterPackPanel();
                if (mCanShowAd)
                {
                    SCAdManager.Instance.ShowInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdIAP);
                }
                base.CloseDialog();
            }
        }
        #region Product Fetching
        /// <summary>
        /// Puts the store's localized price for the base or extension product on the buy label; a
        /// null or empty price string leaves the dollar placeholder in place.
        /// </summary>
        public void UpdateAmountText()
        {
            string buyPackId = mBoosterPackInfo.HasPurchased() ? mBoosterPackInfo.GetPackIdExt() : mBoosterPackInfo.GetPackId();
            string costString = SCInappPurchaseManager.Instance.GetProductCostString(buyPackId);

            if (!string.IsNullOrEmpty(costString))
            {
                mBuyText.SetText(costString);
            }
        }

        /// <summary>
        /// An empty pack id does nothing. Otherwise the product is fetched, or, if it is already
        /// fetched, its price is applied straight away instead of waiting for
        /// ProductsFetchCompleted.
        /// </summary>
        public void FetchPack()
        {
            string buyPackId = mBoosterPackInfo.HasPurchased() ? mBoosterPackInfo.GetPackIdExt() : mBoosterPackInfo.GetPackId();

            if (buyPackId.Length > 0)
            {
                if (!SCInappPurchaseManager.Instance.IsProductFetchedWithId(buyPackId))
                {
                    SCInappPurchaseManager.Instance.FetchInappPurchaseProduct(buyPackId);
                }
                else
                {
                    UpdateAmountText();
                }
            }
        }

        /// <summary>
        /// Fetch start and fetch failure both alert the player only when there is no network; other
        /// failures leave the placeholder price without any message.
        /// </summary>
        public void ProductsFetchStarted()
        {
            if (!SCNetworkInterface.Instance().IsConnectedToNetwork())
            {
                SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
            }
        }

        /// <summary>
        /// A completed fetch puts the store price on the buy label.
        /// </summary>
        public void ProductsFetchCompleted()
        {
            UpdateAmountText();
        }

        public void ProductsFetchFailed()
        {
            if (!SCNetworkInterface.Instance().IsConnectedToNetwork())
            {
                SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
            }
        }
        #endregion
        #region Transaction Delegates
        /// <summary>
        /// A completed store purchase closes the dialog without an ad; mCanHandleTap must be set to
        /// true first, or CloseDialog would ignore the call.
        /// </summary>
        public void TransactionSuccessful()
        {
            mCanShowAd = false;
            mCanHandleTap = true;
            CloseDialog();
        }

        /// <summary>
        /// A failed transaction unlocks tapping and the buy button, so the player can try again or
        /// close the dialog.
        /// </summary>
        public void TransactionFailed()
        {
            mCanHandleTap = true;
            if (mBuyButton != null)
            {
                mBuyButton.interactable = mCanHandleTap;
            }
        }

        /// <summary>
        /// A removed transaction is handled the same way as a failed one: tapping and the buy
        /// button are unlocked again.
        /// </summary>
        public void TransactionRemoved()
        {
            mCanHandleTap = true;
            if (mBuyButton != null)
            {
                mBuyButton.interactable = mCanHandleTap;
            }
        }
        #endregion
    }
}
