/*
 * Drives one row of a workshop upgrade list as a two-faced card. The front shows the entity's
 * level progress and training state (locked, ready to train, training, or complete), and the back
 * shows the next level's benefit, duration and price. UpdateUI gathers the entity, its level info
 * and any workshop slot from singleton managers. It then fills the front and then the back; the
 * back reads mListEntityLevelUpgradeInfo, mHasCompletedAllUpgrades and
 * mNeedsUpgradeThroughChefHat, which only the front pass writes. Buttons flip the card, start
 * training through TrainToUpgrade, or finish it early with cash through SpeedUpLevelUpgrade.
 * Update refreshes the countdown and strike-through widths every frame.
 */
using Neuron;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
  /// <summary>
  /// Expects itemData to be an SCGameEntity (an SCTiledGameEntity once unlocked and below max
  /// level) and mDelegate to be a WorkshopUIScene; both are cast directly, so any other type throws
  /// InvalidCastException.
  /// </summary>
  public class WorkshopListItem : SelectableView
  {
    /// <summary>
    /// Full-card background button; every tap on it goes through FlipWorkshopListItem with no
    /// completion callback.
    /// </summary>
    public Button mTapableBGBtn;
    /// <summary>
    /// Front face (level, training state, speed-up). It starts active and
    /// mTraineeLevelUpgradeInfoHolder starts inactive, so the card first shows its front.
    /// </summary>
    public GameObject mTraineeLevelInfoHolder;
    public TraineeLevelInfo mTraineeLevelInfo;
    /// <summary>
    /// Back face (next-level benefit, time, upgrade and hire buttons); revealed by flipping.
    /// </summary>
    public GameObject mTraineeLevelUpgradeInfoHolder;
    public TraineeLevelUpgradeInfo mTraineeLevelUpgradeInfo;
    /// <summary>
    /// Level progress bar and "level/max" text; hidden while the entity is locked.
    /// </summary>
    public WorkshopUpgradeLevelInfo mUpgradeLevelInfo;
    /// <summary>
    /// Degrees for a full flip. The refusal wobble in FlipNotAllowedAnim uses a third of this, 30
    /// degrees.
    /// </summary>
    private float mRotationAngle = 90f;
    /// <summary>
    /// Must be set through listItemTabName before UpdateUI. It selects the appliance-only paths for
    /// construction checks, benefit and bonus keys, and the hire button.
    /// </summary>
    private WorkshopUITabNames mListItemTabName;
    /// <summary>
    /// True while the back face is visible. FlipWorkshopListItem sets it as soon as the flip
    /// starts, not when the animation ends.
    /// </summary>
    private bool mIsShowingUpgradeInfo;
    /// <summary>
    /// Guards against overlapping flip animations; set when an animation starts and cleared in its
    /// completion callback.
    /// </summary>
    private bool mIsAnimating;
    /// <summary>
    /// Written by the front pass when the level equals the configured maximum; the back pass then
    /// shows the max level's info and hides the buttons.
    /// </summary>
    private bool mHasCompletedAllUpgrades;
    /// <summary>
    /// True while the entity is training in a slot. It turns on the per-frame countdown in Update
    /// and stops the card from flipping to its back face.
    /// </summary>
    private bool mNeedToShoweRemTime;
    /// <summary>
    /// Portrait size captured in Awake, so the 0.8 shrink is always taken from the original and
    /// never compounds over repeated UpdateUI calls.
    /// </summary>
    private Vector2 mTraineeImageSize;
    /// <summary>
    /// Cached by UpdateUI from itemData; every manager lookup, the fixed-id text keys and the
    /// analytics switches use it.
    /// </summary>
    private int mItemGameEnityID;
    /// <summary>
    /// Row position from SetListItemIndex. It staggers portrait loads by 0.2 s per row and is
    /// passed to the tutorial gate on taps.
    /// </summary>
    private int mIndex;
    /// <summary>
    /// Set once a speed-up has been paid for. Only Awake clears it, so later speed-up taps on this
    /// instance return early.
    /// </summary>
    private bool mIsShowingCompletionDialog;
    /// <summary>
    /// Records the first tap of the two-tap speed-up confirmation; the second tap clears it and
    /// performs the speed-up.
    /// </summary>
    private bool mHasTappedOnceOnSpeedUp;
    /// <summary>
    /// Offer group looked up from the delegate for the current tab; used to fetch coin and time
    /// discounts.
    /// </summary>
    private string mOfferGroupType;
    /// <summary>
    /// True when the next level costs chef hats rather than coins. It is set only in the front
    /// pass's idle branch and is not reset elsewhere in this class.
    /// </summary>
    private bool mNeedsUpgradeThroughChefHat;
    /// <summary>
    /// Recomputed by UpdateUI. When true, the locked front says delivery is in progress, the hire
    /// button reads SHOW_ME, and flipping is refused.
    /// </summary>
    private bool mIsUnderConstruction;
    private bool mNeedsToUpdateImage;
    /// <summary>
    /// Original size of the price icon, so the chef-hat icon can be set to 80 % of it.
    /// </summary>
    private Vector2 mCurrencyImageSize;
    private Vector2 mOfferCurrencyImageSize;
    /// <summary>
    /// Upgrade data for the level after the current one, fetched in the front pass. Upgrade and
    /// speed-up taps return early while it is null.
    /// </summary>
    private SCEntityLevelUpgradeInfo mListEntityLevelUpgradeInfo;

    /// <summary>
    /// Write-only; the owning scene sets the tab before UpdateUI reads it.
    /// </summary>
    public WorkshopUITabNames listItemTabName
    {
      set
      {
        this.mListItemTabName = value;
      }
    }

    /// <summary>
    /// Caches the original sizes and positions before any pass moves or resizes them, because later
    /// passes restore those values exactly. It also hides both portraits until they load, puts the
    /// card on its front face, and wires the four buttons.
    /// </summary>
    private void Awake()
    {
      this.mTraineeImageSize = this.mTraineeLevelInfo.mTraineeImg.GetComponent<RectTransform>().sizeDelta;
      this.mCurrencyImageSize = this.mTraineeLevelInfo.mCurrencyImg.GetComponent<RectTransform>().sizeDelta;
      this.mOfferCurrencyImageSize = this.mTraineeLevelInfo.mOfferCurrencyImg.GetComponent<RectTransform>().sizeDelta;
      this.mTraineeLevelInfo.mReadyToTrainHolderOriginalPos = this.mTraineeLevelInfo.mReadyToTrainHolder.transform.localPosition;
      this.mTraineeLevelInfo.mTraineeImgOriginalPos = this.mTraineeLevelInfo.mTraineeImg.transform.localPosition;
      this.mTraineeLevelInfo.mTraineeImg.preserveAspect = true;
      this.mTraineeLevelUpgradeInfo.mTraineeImg.preserveAspect = true;
      // Portraits stay transparent until UpdateProfileImage fills them, so no empty or stale
      // sprite shows during the staggered load.
      this.mTraineeLevelInfo.mTraineeImg.color = Color.clear;
      this.mTraineeLevelUpgradeInfo.mTraineeImg.color = Color.clear;
      // The original time-label position is kept because a time discount moves the label next to
      // the struck-through original time.
      this.mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeOriginalPos = this.mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.transform.localPosition;
      this.mNeedToShoweRemTime = false;
      this.mHasTappedOnceOnSpeedUp = false;
      this.mNeedsUpgradeThroughChefHat = false;
      this.mIsUnderConstruction = false;
      this.mIsShowingCompletionDialog = false;
      this.mNeedsToUpdateImage = true;
      this.mTraineeLevelInfoHolder.SetActive(true);
      this.mTraineeLevelUpgradeInfoHolder.SetActive(false);
      // Each listener is added once here, so each tap runs its handler once per instance.
      this.mTapableBGBtn.onClick.AddListener((UnityEngine.Events.UnityAction) (() => this.FlipWorkshopListItem((Action) null)));
      this.mTraineeLevelUpgradeInfo.mUpgradeBtn.GetComponent<Button>().onClick.AddListener((UnityEngine.Events.UnityAction) (() => this.OnClickAUpgradeBtn()));
      this.mTraineeLevelInfo.mSpeedUpBtn.onClick.AddListener((UnityEngine.Events.UnityAction) (() => this.OnClickSpeedUpBtn()));
      this.mTraineeLevelUpgradeInfo.mHireBtn.GetComponent<Button>().onClick.AddListener((UnityEngine.Events.UnityAction) (() => this.OnClickHireBtn()));
    }

    /// <summary>
    /// Must be set before UpdateUI, since the delayed portrait load reads mIndex when it is
    /// scheduled.
    /// </summary>
    public void SetListItemIndex(int inIndex)
    {
      this.mIndex = inIndex;
    }

    /// <summary>
    /// Lets the owning scene ask whether this row currently shows its back face.
    /// </summary>
    public bool IsShowingUpgradeInfo
    {
      get
      {
        return this.mIsShowingUpgradeInfo;
      }
    }

    /// <summary>
    /// Runs every frame. While training is visible on the front, it recomputes remaining time as
    /// the slot's duration minus the time elapsed since start, truncated to whole seconds. For
    /// example, a duration of 3600 started 600.7 s ago shows 2999. It also keeps each
    /// strike-through bar as wide as the price or time text it crosses out.
    /// </summary>
    private void Update()
    {
      if (this.mNeedToShoweRemTime && !this.mIsShowingUpgradeInfo)
      {
        // The slot is looked up again each frame, so the countdown stops updating once the slot is
        // released and the lookup returns null.
        SCWorkshopSlotInfo workshopSlotInfo = SCWorkshopManager.Instance().GetSlotInfoForEnityId(this.mItemGameEnityID);
        if (workshopSlotInfo != null)
        {
          double remainingTime = (double) (int) ((double) workshopSlotInfo.GetUpgradeDuration() - (SCGameTimeManager.Instance().GetCurrentTime() - workshopSlotInfo.GetUpgradeStartTime()));
          this.mTraineeLevelInfo.mRemTimeTxt.SetText(SCUtilities.GetShortStringForTime(remainingTime, false));
        }
      }
      // The strike bar's width is copied from the original-time text each frame, so the bar
      // follows the text as it changes.
      if (((Component) this.mTraineeLevelUpgradeInfo.mOfferOriginalTimeTxt).gameObject.activeSelf)
      {
        RectTransform offerStrikeImgTrans = this.mTraineeLevelUpgradeInfo.mOfferStrikeImgTrans;
        Vector2 sizeDelta = offerStrikeImgTrans.sizeDelta;
        sizeDelta.x = (float) ((Component) this.mTraineeLevelUpgradeInfo.mOfferOriginalTimeTxt).GetComponent<RectTransform>().sizeDelta.x;
        offerStrikeImgTrans.sizeDelta = sizeDelta;
      }
      // The coin offer strike is updated only while the offer block is visible; otherwise Update
      // stops here.
      if (!this.mTraineeLevelInfo.mOfferDetailHolder.activeSelf)
        return;
      RectTransform coinsOfferStrikeImgTrans = this.mTraineeLevelInfo.mOfferStrikeImgTrans;
      Vector2 coinsStrikeSizeDelta = coinsOfferStrikeImgTrans.sizeDelta;
      coinsStrikeSizeDelta.x = (float) ((Component) this.mTraineeLevelInfo.mOfferOriginalCoinsTxt).GetComponent<RectTransform>().sizeDelta.x;
      coinsOfferStrikeImgTrans.sizeDelta = coinsStrikeSizeDelta;
    }

    /// <summary>
    /// Refreshes both faces from current game state. The entity id is cached first, because
    /// IsUnderConstruction and every later lookup read mItemGameEnityID. mNeedToShoweRemTime is
    /// cleared so that only a branch that finds a running upgrade turns the countdown back on.
    /// </summary>
    public void UpdateUI()
    {
      SCGameEntity scGameEntity = (SCGameEntity) this.itemData;
      this.mItemGameEnityID = (int) scGameEntity.GetEntityID();
      bool isEntityUnlocked = SCWorkshopManager.Instance().IsEntityUnlocked(scGameEntity);
      this.mIsUnderConstruction = this.IsUnderConstruction(scGameEntity);
      SCEntityLevelInfo entityLevelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId(this.mItemGameEnityID);
      SCWorkshopSlotInfo workshopSlotInfo = SCWorkshopManager.Instance().GetSlotInfoForEnityId(this.mItemGameEnityID);
      // The offer group depends on the tab, so listItemTabName must already be set.
      this.mOfferGroupType = ((WorkshopUIScene) this.mDelegate).GetGroupTypeForTab(this.mListItemTabName);
      this.mNeedToShoweRemTime = false;
      this.UpdateProfileName(scGameEntity);
      // The front pass must run first: it writes mListEntityLevelUpgradeInfo,
      // mHasCompletedAllUpgrades and mNeedsUpgradeThroughChefHat, and the back pass reads them.
      this.UpdateTraineeLevelInfo(scGameEntity, entityLevelInfo, workshopSlotInfo, isEntityUnlocked);
      this.UpdateTraineeLevelUpgradeInfo(scGameEntity, entityLevelInfo, workshopSlotInfo, isEntityUnlocked);
    }

    /// <summary>
    /// Picks one of four front layouts. Locked shows a purchase or delivery message. Complete shows
    /// the finished label. With no slot it shows the ready-to-train price, discounted or free. In a
    /// slot it shows the countdown and speed-up cost. The portrait is then loaded after a delay
    /// based on the row index.
    /// </summary>
    private void UpdateTraineeLevelInfo(SCGameEntity listItemGameEnity, SCEntityLevelInfo entityLevelInfo, SCWorkshopSlotInfo slotInfo, bool isEntityUnlocked)
    {
      ((Component) this.mTraineeLevelInfo.mTraineeImg).gameObject.SetActive(true);
      ((Component) this.mTraineeLevelInfo.mTrainToLevelTxt).gameObject.SetActive(false);
      ((Component) this.mTraineeLevelInfo.mFreeSpeedUpTxt).gameObject.SetActive(false);
      ((Component) this.mTraineeLevelInfo.mTutFreeTxt).gameObject.SetActive(false);
      // The animated profile overlay is optional in the prefab, hence the null check; it is turned
      // on only while training.
      if ((UnityEngine.Object) this.mTraineeLevelInfo.mProfilePicAnimGO != (UnityEngine.Object) null)
        this.mTraineeLevelInfo.mProfilePicAnimGO.SetActive(false);
      if (isEntityUnlocked)
      {
        // An entity with no level record counts as level 0, so its next level is 1.
        int entityLevel = 0;
        if (entityLevelInfo != null)
          entityLevel = entityLevelInfo.GetEntityLevel();
        this.mUpgradeLevelInfo.mLevelInfoHolder.SetActive(true);
        int workShopMaxUpgradeLevels = SCGameVariablesConfigManager.Instance().GetWorkShopMaxUpgradeLevels();
        // Example: level 3 with a configured maximum of 10 gives a fill of 0.3 and the text
        // "3/10".
        this.mUpgradeLevelInfo.mProgressImg.fillAmount = (float) entityLevel / (float) workShopMaxUpgradeLevels;
        this.mUpgradeLevelInfo.mUpgradeLeveInfoTxt.SetText(entityLevel.ToString() + "/" + workShopMaxUpgradeLevels.ToString());
        // Completion needs exact equality with the configured maximum.
        this.mHasCompletedAllUpgrades = entityLevel == SCGameVariablesConfigManager.Instance().GetWorkShopMaxUpgradeLevels();
        if (this.mHasCompletedAllUpgrades)
        {
          ((Component) this.mTraineeLevelInfo.mTrainingCompletedTxt).gameObject.SetActive(true);
          this.mTraineeLevelInfo.mTrainingCompletedTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("UPGRADE_COMPLT", string.Empty));
          this.mTraineeLevelInfo.mReadyToTrainHolder.SetActive(false);
          this.mTraineeLevelInfo.mSpeedUpToTrainHolder.SetActive(false);
          ((Component) this.mTraineeLevelInfo.mTrainToLevelTxt).gameObject.SetActive(false);
          this.mTraineeLevelInfo.mOfferDetailHolder.SetActive(false);
        }
        else
        {
          ((Component) this.mTraineeLevelInfo.mTrainingCompletedTxt).gameObject.SetActive(false);
          // Next-level data for the price and back face. At max level this line is skipped, so the
          // field keeps whatever it held before.
          this.mListEntityLevelUpgradeInfo = ((SCTiledGameEntity) listItemGameEnity).GetEntityLevelUpgradeInfoForLevel(entityLevel + 1);
          // No slot holds this entity, so it is idle and can be trained.
          if (slotInfo == null)
          {
            this.mTraineeLevelInfo.mSpeedUpToTrainHolder.SetActive(false);
            this.mTraineeLevelInfo.mReadyToTrainHolder.SetActive(true);
            if (this.mListEntityLevelUpgradeInfo != null)
            {
              // Any positive chef-hat requirement makes chef hats the only currency used for
              // pricing, affordability checks and spending.
              this.mNeedsUpgradeThroughChefHat = this.mListEntityLevelUpgradeInfo.GetRequiredChefHats() > 0;
              SCDiscountInfo groupTypeDiscount = (SCDiscountInfo) null;
              // Switches the price icon to a chef hat at 80 % of the cached size. No branch here
              // switches it back to a coin icon.
              if (this.mNeedsUpgradeThroughChefHat)
              {
                UIUtilities.FillImageFromResources(this.mTraineeLevelInfo.mCurrencyImg, "assets/images/ui_graphics/gameplay_scene/chef_hat_standard_icon.png", null);
                ((Component) this.mTraineeLevelInfo.mCurrencyImg).GetComponent<RectTransform>().sizeDelta = new Vector2(this.mCurrencyImageSize.x * 0.8f, this.mCurrencyImageSize.y * 0.8f);
              }
              if (SCWorkshopOfferManager.Instance.DoesOfferExistsForType(this.mOfferGroupType))
                groupTypeDiscount = SCWorkshopOfferManager.Instance.GetDiscountInfoForGroupType(this.mOfferGroupType);
              if (this.mNeedsUpgradeThroughChefHat)
              {
                UIUtilities.FillImageFromResources(this.mTraineeLevelInfo.mOfferCurrencyImg, "assets/images/ui_graphics/gameplay_scene/chef_hat_standard_icon.png", null);
                ((Component) this.mTraineeLevelInfo.mOfferCurrencyImg).GetComponent<RectTransform>().sizeDelta = new Vector2(this.mOfferCurrencyImageSize.x * 0.8f, this.mOfferCurrencyImageSize.y * 0.8f);
              }
              bool hasEventDiscount = false;
              // An active challenge-event train discount takes precedence over the group offer in
              // each price computed below.
              if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardWorkshopTrainDiscount())
                hasEventDiscount = true;
              // Reads as (offer with a positive coin discount) or event discount. Either one shows
              // the struck-through original price, shrinks the portrait to 80 %, and moves the
              // price block to the offer position.
              if (groupTypeDiscount != null && groupTypeDiscount.GetCoinDiscountPercent() > 0 || hasEventDiscount)
              {
                ((Component) this.mTraineeLevelInfo.mTraineeImg).GetComponent<RectTransform>().sizeDelta = new Vector2(this.mTraineeImageSize.x * 0.8f, this.mTraineeImageSize.y * 0.8f);
                Vector3 localPosition = this.mTraineeLevelInfo.mTraineeImg.transform.localPosition;
                this.mTraineeLevelInfo.mTraineeImg.transform.localPosition = new Vector3(localPosition.x, 0.0f, localPosition.z);
                this.mTraineeLevelInfo.mReadyToTrainHolder.transform.localPosition = this.mTraineeLevelInfo.mOfferDetailCoinsPosHolder.transform.localPosition;
                this.mTraineeLevelInfo.mOfferDetailHolder.SetActive(true);
                if (this.mNeedsUpgradeThroughChefHat)
                {
                  int requiredChefHats = this.mListEntityLevelUpgradeInfo.GetRequiredChefHats();
                  this.mTraineeLevelInfo.mOfferOriginalCoinsTxt.SetText(string.Format("{0:n0}", (object) requiredChefHats));
                  // With the event discount, the event manager's reward amount is subtracted.
                  // Otherwise the offer percent is applied with integer math. For example, 50 hats
                  // at 20 % off is 50*80/100 = 40, and 7 hats at 15 % off is 595/100 = 5.
                  int discountedChefHats = !hasEventDiscount ? requiredChefHats * (100 - groupTypeDiscount.GetCoinDiscountPercent()) / 100 : requiredChefHats - SCRevChefChallengeEventManager.Instance().GetRewardPercentValue(requiredChefHats);
                  this.mTraineeLevelInfo.mCoinsTxt.SetText(string.Format("{0:n0}", (object) discountedChefHats));
                }
                else
                {
                  int requiredCoins = this.mListEntityLevelUpgradeInfo.GetRequiredCoins();
                  this.mTraineeLevelInfo.mOfferOriginalCoinsTxt.SetText(string.Format("{0:n0}", (object) requiredCoins));
                  // Same rule for coins. For example, 1000 coins with a 30 % group offer becomes
                  // 1000*70/100 = 700.
                  int discountedCoins = !hasEventDiscount ? requiredCoins * (100 - groupTypeDiscount.GetCoinDiscountPercent()) / 100 : requiredCoins - SCRevChefChallengeEventManager.Instance().GetRewardPercentValue(requiredCoins);
                  this.mTraineeLevelInfo.mCoinsTxt.SetText(string.Format("{0:n0}", (object) discountedCoins));
                }
              }
              else
              {
                // No discount: the offer block is hidden and the price block, portrait size and
                // portrait position go back to the values cached in Awake.
                this.mTraineeLevelInfo.mOfferDetailHolder.SetActive(false);
                this.mTraineeLevelInfo.mReadyToTrainHolder.transform.localPosition = this.mTraineeLevelInfo.mReadyToTrainHolderOriginalPos;
                if (this.mNeedsUpgradeThroughChefHat)
                  this.mTraineeLevelInfo.mCoinsTxt.SetText(string.Format("{0:n0}", (object) this.mListEntityLevelUpgradeInfo.GetRequiredChefHats()));
                else
                  this.mTraineeLevelInfo.mCoinsTxt.SetText(string.Format("{0:n0}", (object) this.mListEntityLevelUpgradeInfo.GetRequiredCoins()));
                ((Component) this.mTraineeLevelInfo.mTraineeImg).GetComponent<RectTransform>().sizeDelta = new Vector2(this.mTraineeImageSize.x, this.mTraineeImageSize.y);
                this.mTraineeLevelInfo.mTraineeImg.transform.localPosition = this.mTraineeLevelInfo.mTraineeImgOriginalPos;
              }
            }
            // Checked after the price is filled, so a free upgrade (for this entity, or from the
            // challenge event) replaces the whole price block with the localized FREE label.
            if (SCWorkshopManager.Instance().CanUpgradeMachineForFreeWithEntityId(this.mItemGameEnityID) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardWorkshopFreeUpgarade())
            {
              this.mTraineeLevelInfo.mReadyToTrainHolder.SetActive(false);
              ((Component) this.mTraineeLevelInfo.mTutFreeTxt).gameObject.SetActive(true);
              this.mTraineeLevelInfo.mTutFreeTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FREE", string.Empty));
            }
          }
          else
          {
            // A slot holds this entity, so it is training: the price and offer blocks are hidden
            // and the speed-up block is shown.
            this.mTraineeLevelInfo.mOfferDetailHolder.SetActive(false);
            double upgradeStartTime = slotInfo.GetUpgradeStartTime();
            int upgradeDuration = slotInfo.GetUpgradeDuration();
            this.mTraineeLevelInfo.mReadyToTrainHolder.SetActive(false);
            this.mTraineeLevelInfo.mSpeedUpToTrainHolder.SetActive(true);
            // Remaining seconds are duration minus the time elapsed since the start. For example,
            // a 1800 s upgrade started 300 s ago has 1500 left.
            double remainingTime = (double) (upgradeDuration - (SCGameTimeManager.Instance().GetCurrentTime() - upgradeStartTime));
            this.mTraineeLevelInfo.mRemTimeTxt.SetText(SCUtilities.GetShortStringForTime(remainingTime, false));
            // Cash cost comes from the config manager's time-to-cash conversion of the remaining
            // seconds, the same conversion SpeedUpLevelUpgrade charges.
            int equivalentCashForTime = (int) SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint) remainingTime, SCTimeLinearType.eSCPurposeGeneral);
            // The free label here uses the event's free skip-or-speedup flag, not the free-upgrade
            // flag used for training.
            if (SCWorkshopManager.Instance().CanUpgradeMachineForFreeWithEntityId(this.mItemGameEnityID) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
              this.mTraineeLevelInfo.mSpeedUpCashTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FREE", string.Empty));
            else
              this.mTraineeLevelInfo.mSpeedUpCashTxt.SetText(string.Format("{0:n0}", (object) equivalentCashForTime));
            ((Component) this.mTraineeLevelInfo.mTraineeImg).GetComponent<RectTransform>().sizeDelta = new Vector2(this.mTraineeImageSize.x * 0.8f, this.mTraineeImageSize.y * 0.8f);
            Vector3 localPosition = this.mTraineeLevelInfo.mTraineeImg.transform.localPosition;
            this.mTraineeLevelInfo.mTraineeImg.transform.localPosition = new Vector3(localPosition.x, 0.0f, localPosition.z);
            // Turns on the countdown in Update and makes FlipWorkshopListItem refuse to open the
            // back face.
            this.mNeedToShoweRemTime = true;
            if ((UnityEngine.Object) this.mTraineeLevelInfo.mProfilePicAnimGO != (UnityEngine.Object) null)
              this.mTraineeLevelInfo.mProfilePicAnimGO.SetActive(true);
            // The panel background sprite differs between iPad and other devices.
            if (SCUtilities.IsDeviceIPad())
              UIUtilities.FillImage(this.mTraineeLevelInfoHolder.GetComponent<Image>(), "assets/images/ui_graphics/common/chef_white_panel.png", null, "gen_texture/", true);
            else
              UIUtilities.FillImage(this.mTraineeLevelInfoHolder.GetComponent<Image>(), "assets/images/ui_graphics/common/chef_white_panel_iphone.png", null, "gen_texture/", true);
          }
        }
      }
      else
      {
        this.mUpgradeLevelInfo.mLevelInfoHolder.SetActive(false);
        ((Component) this.mTraineeLevelInfo.mTrainingCompletedTxt).gameObject.SetActive(false);
        this.mTraineeLevelInfo.mReadyToTrainHolder.SetActive(false);
        this.mTraineeLevelInfo.mSpeedUpToTrainHolder.SetActive(false);
        ((Component) this.mTraineeLevelInfo.mTrainToLevelTxt).gameObject.SetActive(true);
        if (this.mIsUnderConstruction)
          this.mTraineeLevelInfo.mTrainToLevelTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("DELIVERY_IN_PROGRESS", string.Empty));
        else
          this.mTraineeLevelInfo.mTrainToLevelTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NOT_PURCHASED", string.Empty));
        this.mTraineeLevelInfo.mOfferDetailHolder.SetActive(false);
      }
      // Portrait loads are staggered by 0.2 s per row, so row 5 waits 1.0 s. The callback checks
      // that the holder and image still exist, because with Unity's object comparison a destroyed
      // object equals null.
      LeanTween.delayedCall(0.2f * (float) this.mIndex, (Action) (() =>
      {
        if (!((UnityEngine.Object) this.mTraineeLevelInfoHolder != (UnityEngine.Object) null) || !((UnityEngine.Object) this.mTraineeLevelInfo.mTraineeImg != (UnityEngine.Object) null))
          return;
        this.UpdateProfileImage(this.mTraineeLevelInfo.mTraineeImg, isEntityUnlocked);
      }));
    }

    /// <summary>
    /// Fills the back face. When unlocked, it shows the next level, or the max level once all
    /// upgrades are done. It then shows the benefit change and either the remaining time, or the
    /// discounted duration with an upgrade price or FREE. When locked, it shows a store prompt and
    /// loads the back portrait after a delay.
    /// </summary>
    private void UpdateTraineeLevelUpgradeInfo(SCGameEntity listItemGameEnity, SCEntityLevelInfo entityLevelInfo, SCWorkshopSlotInfo slotInfo, bool isEntityUnlocked)
    {
      if (isEntityUnlocked)
      {
        // Uses the same default as the front pass: no level record means level 0.
        int entityLevel = 0;
        if (entityLevelInfo != null)
          entityLevel = entityLevelInfo.GetEntityLevel();
        SCEntityLevelUpgradeInfo levelUpgradeInfo = this.mListEntityLevelUpgradeInfo;
        // At max level the stale next-level field is ignored and the max level's own data is shown
        // instead.
        if (this.mHasCompletedAllUpgrades)
        {
          levelUpgradeInfo = ((SCTiledGameEntity) listItemGameEnity).GetEntityLevelUpgradeInfoForLevel(SCGameVariablesConfigManager.Instance().GetWorkShopMaxUpgradeLevels());
          this.mTraineeLevelUpgradeInfo.mTrainToLevelTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("UPGRADE_COMPLT", string.Empty));
        }
        else
          this.mTraineeLevelUpgradeInfo.mTrainToLevelTxt.SetText(Neuron.CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("UPGRADE_TO_LEVEL", string.Empty), entityLevel + 1));
        ((Component) this.mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt).gameObject.SetActive(true);
        ((Component) this.mTraineeLevelUpgradeInfo.mIsBusyTxt).gameObject.SetActive(false);
        // The appliance tab has one shared benefit text. Otherwise only a fixed set of entity ids
        // gets its own key, and all other ids pass an empty key. Id 0 passes the first test but
        // matches no inner case, so it also gets the empty key.
        if (this.mListItemTabName == WorkshopUITabNames.eWorkshopUITabAppliance)
          this.mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WRKSHP_APPLNCE_BENIFIT_TXT", string.Empty));
        else
          this.mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(this.mItemGameEnityID == 0 || this.mItemGameEnityID == 4001 || (this.mItemGameEnityID == 4014 || this.mItemGameEnityID == 10087) || (this.mItemGameEnityID == 10115 || this.mItemGameEnityID == 10107) ? (this.mItemGameEnityID == 4001 ? "SOILPLOT_UPGRADE_BENIFIT_TXT" : (this.mItemGameEnityID == 4014 ? "SOILLAYER_UPGRADE_BENIFIT_TXT" : (this.mItemGameEnityID == 10087 ? "FOODTRUCK_UPGRADE_BENIFIT_TXT" : (this.mItemGameEnityID == 10115 ? "OFFERBOOTH_UPGRADE_BENIFIT_TXT" : (this.mItemGameEnityID == 10107 ? "CATERTRUCK_UPGRADE_BENIFIT_TXT" : string.Empty))))) : string.Empty, string.Empty));
        // Without upgrade data, the time, eligibility, benefit and bonus widgets are all hidden.
        if (levelUpgradeInfo != null)
        {
          ((Component) this.mTraineeLevelUpgradeInfo.mBonusTxt).gameObject.SetActive(true);
          this.mTraineeLevelUpgradeInfo.mBonusTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(this.GetBonusTextKey(), string.Empty));
          WorkshopUpgradeBenifitType benifitTypeForEntity = SCWorkshopManager.Instance().GetBenifitTypeForEntity(this.mItemGameEnityID);
          string imgPath = SCWorkshopManager.Instance().GetBenifitTypeImagePathForId(this.mItemGameEnityID);
          // Level 1, or a finished entity, shows a single benefit value; higher levels show the
          // previous value plus the gain.
          if (levelUpgradeInfo.GetEntityLevelNumber() == 1 || this.mHasCompletedAllUpgrades)
          {
            this.mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(true);
            this.mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(false);
            if ((UnityEngine.Object) this.mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mCurrentBenifitTxt != (UnityEngine.Object) null)
              ((Component) this.mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mCurrentBenifitTxt).gameObject.SetActive(false);
            // This one entity id shows its benefit as a slot count, using the localized SLOT word
            // with spaces removed, instead of a percent.
            if (this.mItemGameEnityID == 10087)
            {
              string slotText = Neuron.CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("SLOT", string.Empty),  string.Empty);
              this.mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mTrainingBenifitTxt.SetText("+" + (object) levelUpgradeInfo.GetBenifitPercent() + slotText.Replace(" ", string.Empty));
            }
            else
              this.mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mTrainingBenifitTxt.SetText("+" + (object) levelUpgradeInfo.GetBenifitPercent() + "%");
            if (!string.IsNullOrEmpty(imgPath))
              UIUtilities.FillImage(this.mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mBenifitTypeImg, imgPath, null, "gen_texture/", true);
          }
          else
          {
            this.mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(false);
            this.mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(true);
            // Data for the level before the one shown, used as the baseline for the gain.
            SCEntityLevelUpgradeInfo previousLevelUpgradeInfo = ((SCTiledGameEntity) listItemGameEnity).GetEntityLevelUpgradeInfoForLevel(levelUpgradeInfo.GetEntityLevelNumber() - 1);
            if (this.mItemGameEnityID == 10087)
            {
              string slotText = Neuron.CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("SLOT", string.Empty),  string.Empty);
              // Clearing the material drops any grey stencil a locked state left on this text.
              this.mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mCurrentBenifitTxt.material = (Material) null;
              // Rich-text color tags split the text into the old value and the gain. For example,
              // a previous benefit of 10 and a next benefit of 15 render as "10%" followed by
              // "+5%".
              string previousBenefitText = "<color=#425731ff>" + (object) previousLevelUpgradeInfo.GetBenifitPercent() + "</color>";
              int benefitGain = levelUpgradeInfo.GetBenifitPercent() - previousLevelUpgradeInfo.GetBenifitPercent();
              string benefitText = previousBenefitText + "<color=#3ea008ff>+" + (object) benefitGain + slotText.Replace(" ", string.Empty) + "</color>";
              this.mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mCurrentBenifitTxt.SetText(benefitText);
              this.mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mTrainingBenifitTxt.SetText(string.Empty);
            }
            else
            {
              this.mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mCurrentBenifitTxt.material = (Material) null;
              string previousBenefitText = "<color=#425731ff>" + (object) previousLevelUpgradeInfo.GetBenifitPercent() + "%</color>";
              int benefitGain = levelUpgradeInfo.GetBenifitPercent() - previousLevelUpgradeInfo.GetBenifitPercent();
              string benefitText = previousBenefitText + "<color=#3ea008ff>+" + (object) benefitGain + "%</color>";
              this.mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mCurrentBenifitTxt.SetText(benefitText);
              this.mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mTrainingBenifitTxt.SetText(string.Empty);
            }
            if (!string.IsNullOrEmpty(imgPath))
              UIUtilities.FillImage(this.mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mBenifitTypeImg, imgPath, null, "gen_texture/", true);
          }
          // When finished, the time and both buttons are hidden, so only the benefit stays
          // visible.
          if (this.mHasCompletedAllUpgrades)
          {
            ((Component) this.mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt).gameObject.SetActive(false);
            this.mTraineeLevelUpgradeInfo.mUpgradeBtn.gameObject.SetActive(false);
            this.mTraineeLevelUpgradeInfo.mHireBtn.gameObject.SetActive(false);
          }
          else
          {
            // A start time of 0 means no slot holds the entity; any positive start time means it
            // is training.
            double upgradeStartTime = 0.0;
            if (slotInfo != null)
              upgradeStartTime = slotInfo.GetUpgradeStartTime();
            int upgradeTime = levelUpgradeInfo.GetUpgradeTime();
            if (upgradeStartTime > 0.0)
            {
              // The label counts down from the level's upgrade time, and mNeedToShoweRemTime is
              // turned on for the front face as well.
              double remainingTime = (double) (int) (upgradeTime - (SCGameTimeManager.Instance().GetCurrentTime() - upgradeStartTime));
              this.mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.SetText(SCUtilities.GetShortStringForTime(remainingTime, false));
              ((Component) this.mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt).gameObject.SetActive(true);
              this.mNeedToShoweRemTime = true;
            }
            else
            {
              SCDiscountInfo groupTypeDiscount = (SCDiscountInfo) null;
              if (SCWorkshopOfferManager.Instance.DoesOfferExistsForType(this.mOfferGroupType))
                groupTypeDiscount = SCWorkshopOfferManager.Instance.GetDiscountInfoForGroupType(this.mOfferGroupType);
              // Only one of the coin and chef-hat icons is shown, matching
              // mNeedsUpgradeThroughChefHat from the front pass.
              if (this.mNeedsUpgradeThroughChefHat)
              {
                ((Component) this.mTraineeLevelUpgradeInfo.mUpgradeCurrencyImg).gameObject.SetActive(false);
                ((Component) this.mTraineeLevelUpgradeInfo.mChefHatImg).gameObject.SetActive(true);
              }
              else
              {
                ((Component) this.mTraineeLevelUpgradeInfo.mUpgradeCurrencyImg).gameObject.SetActive(true);
                ((Component) this.mTraineeLevelUpgradeInfo.mChefHatImg).gameObject.SetActive(false);
              }
              // A time offer strikes through the original duration and shows the reduced one. For
              // example, 3600 s at 25 % off gives 3600*75/100 = 2700 s. The label also moves to
              // the offer position.
              if (groupTypeDiscount != null && groupTypeDiscount.GetTimeDiscountPercent() > 0)
              {
                ((Component) this.mTraineeLevelUpgradeInfo.mOfferOriginalTimeTxt).gameObject.SetActive(true);
                this.mTraineeLevelUpgradeInfo.mOfferOriginalTimeTxt.SetText(SCUtilities.GetShortStringForTime(upgradeTime, false));
                upgradeTime = upgradeTime * (100 - groupTypeDiscount.GetTimeDiscountPercent()) / 100;
                ((Component) this.mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt).transform.localPosition = this.mTraineeLevelUpgradeInfo.mOfferRequiredUpgradeTimePosHolder.transform.localPosition;
              }
              else
              {
                ((Component) this.mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt).transform.localPosition = this.mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeOriginalPos;
                ((Component) this.mTraineeLevelUpgradeInfo.mOfferOriginalTimeTxt).gameObject.SetActive(false);
              }
              // The time discount applies only to the text here; TrainToUpgrade applies the same
              // formula to the slot's stored duration.
              this.mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.SetText(SCUtilities.GetShortStringForTime(upgradeTime, false));
              ((Component) this.mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt).gameObject.SetActive(true);
              this.mTraineeLevelUpgradeInfo.mUpgradeBtn.SetActive(true);
              // The free check uses the same two flags as TrainToUpgrade, so the button shows FREE
              // exactly when nothing will be charged.
              if (SCWorkshopManager.Instance().CanUpgradeMachineForFreeWithEntityId(this.mItemGameEnityID) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardWorkshopFreeUpgarade())
              {
                this.mTraineeLevelUpgradeInfo.mAmtToUpgradeBtnTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FREE", string.Empty));
              }
              else
              {
                // Gives the same result as TrainToUpgrade: the event discount replaces the group
                // offer, and the group offer applies only with a positive coin percent.
                int upgradePrice = !this.mNeedsUpgradeThroughChefHat ? levelUpgradeInfo.GetRequiredCoins() : levelUpgradeInfo.GetRequiredChefHats();
                if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardWorkshopTrainDiscount())
                  upgradePrice -= SCRevChefChallengeEventManager.Instance().GetRewardPercentValue(upgradePrice);
                else if (groupTypeDiscount != null && groupTypeDiscount.GetCoinDiscountPercent() > 0)
                  upgradePrice = upgradePrice * (100 - groupTypeDiscount.GetCoinDiscountPercent()) / 100;
                this.mTraineeLevelUpgradeInfo.mAmtToUpgradeBtnTxt.SetText(string.Format("{0:n0}", (object) upgradePrice));
              }
            }
          }
          ((Component) this.mTraineeLevelUpgradeInfo.mUpgradeEligiblityTxt).gameObject.SetActive(false);
        }
        else
        {
          ((Component) this.mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt).gameObject.SetActive(false);
          ((Component) this.mTraineeLevelUpgradeInfo.mUpgradeEligiblityTxt).gameObject.SetActive(false);
          this.mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(false);
          this.mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(false);
          ((Component) this.mTraineeLevelUpgradeInfo.mBonusTxt).gameObject.SetActive(false);
        }
      }
      else
      {
        ((Component) this.mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt).gameObject.SetActive(false);
        this.mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(false);
        this.mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(false);
        ((Component) this.mTraineeLevelUpgradeInfo.mBonusTxt).gameObject.SetActive(false);
        ((Component) this.mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt).gameObject.SetActive(false);
        ((Component) this.mTraineeLevelUpgradeInfo.mUpgradeEligiblityTxt).gameObject.SetActive(false);
        ((Component) this.mTraineeLevelUpgradeInfo.mTrainToLevelTxt).gameObject.SetActive(true);
        this.mTraineeLevelUpgradeInfo.mTrainToLevelTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("BUY_IN_APPLIANCE_STORE", string.Empty));
        ((Component) this.mTraineeLevelUpgradeInfo.mTraineeImg).gameObject.SetActive(true);
        // For an appliance still being delivered, the hire button reads SHOW_ME; otherwise its
        // text is left as it was.
        if (this.mIsUnderConstruction)
          this.mTraineeLevelUpgradeInfo.mHireBtnTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SHOW_ME", string.Empty));
        // The back-face portrait is loaded only in the locked branch, with the same stagger and
        // destroyed-object checks as on the front.
        LeanTween.delayedCall(0.2f * (float) this.mIndex, (Action) (() =>
        {
          if (!((UnityEngine.Object) this.mTraineeLevelUpgradeInfoHolder != (UnityEngine.Object) null) || !((UnityEngine.Object) this.mTraineeLevelUpgradeInfo.mTraineeImg != (UnityEngine.Object) null))
            return;
          this.UpdateProfileImage(this.mTraineeLevelUpgradeInfo.mTraineeImg, isEntityUnlocked);
        }));
      }
      this.mNeedsToUpdateImage = false;
    }

    /// <summary>
    /// Flips only when the tutorial allows a tap for this row and no animation is running. The back
    /// face can always flip to the front. The front flips to the back only if the entity is neither
    /// training nor under construction; otherwise a short refusal wobble plays. onComplete runs
    /// after the flip animation and never runs on refusal.
    /// </summary>
    public void FlipWorkshopListItem(Action onComplete = null)
    {
      if (!SCTutorialManager.Instance().GetTutorialHandler().WorkshopUICanHandleTap(3, this.mIndex))
        return;
      if (!this.mIsAnimating)
      {
        // Going back to the front is always allowed, even while training; TrainToUpgrade relies on
        // this after it starts training.
        if (this.mIsShowingUpgradeInfo)
        {
          this.FlipFaces(this.mTraineeLevelUpgradeInfoHolder, this.mTraineeLevelInfoHolder, onComplete);
          this.mIsShowingUpgradeInfo = false;
          ((WorkshopUIScene) this.mDelegate).HideArrow();
          SCTutorialManager.Instance().GetTutorialHandler().WorkshopUITapCallback(4);
        }
        else if (!this.mNeedToShoweRemTime && !this.mIsUnderConstruction)
        {
          ((WorkshopUIScene) this.mDelegate).SetListItemInFocus(this);
          this.FlipFaces(this.mTraineeLevelInfoHolder, this.mTraineeLevelUpgradeInfoHolder, onComplete);
          this.mIsShowingUpgradeInfo = true;
          ((WorkshopUIScene) this.mDelegate).HideArrow();
          SCTutorialManager.Instance().GetTutorialHandler().WorkshopUITapCallback(4);
        }
        else
          this.FlipNotAllowedAnim(this.mTraineeLevelInfoHolder);
      }
    }

    /// <summary>
    /// Starts training from the back face's upgrade button and reports the tap to the tutorial. It
    /// does nothing while no next-level data is stored.
    /// </summary>
    private void OnClickAUpgradeBtn()
    {
      if (this.mListEntityLevelUpgradeInfo == null)
        return;
      this.TrainToUpgrade();
      ((WorkshopUIScene) this.mDelegate).HideArrow();
      SCTutorialManager.Instance().GetTutorialHandler().WorkshopUITapCallback(5);
    }

    /// <summary>
    /// When the player's setting asks for double taps and the speed-up is not free for this entity,
    /// the first tap only arms it and shows a tap-to-confirm hint with a pulsing guide; the next
    /// tap pays. Otherwise one tap pays at once.
    /// </summary>
    public void OnClickSpeedUpBtn()
    {
      if (this.mListEntityLevelUpgradeInfo == null)
        return;
      if (PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() && !SCWorkshopManager.Instance().CanUpgradeMachineForFreeWithEntityId(this.mItemGameEnityID))
      {
        if (this.mHasTappedOnceOnSpeedUp)
        {
          this.mHasTappedOnceOnSpeedUp = false;
          this.SpeedUpLevelUpgrade();
        }
        else
        {
          this.mHasTappedOnceOnSpeedUp = true;
          SCUtilities.ShowFlyingTextForObject(((Component) this.mTraineeLevelInfo.mSpeedUpBtn).gameObject, "TAP_TO_CONFIRM", false);
          AnimationManager.Instance().LoadGuideAnimationForElement(((Component) this.mTraineeLevelInfo.mSpeedUpBtn).gameObject, "guide/button_resize_anim", true, null);
        }
      }
      else
        this.SpeedUpLevelUpgrade();
    }

    /// <summary>
    /// On the appliance tab it opens the appliance scene for this entity 0.1 s later. On every tab
    /// it closes the workshop dialog.
    /// </summary>
    public void OnClickHireBtn()
    {
      if (this.mListItemTabName == WorkshopUITabNames.eWorkshopUITabAppliance)
        LeanTween.delayedCall(0.1f, (Action) (() => SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowApplicancesScene(this.mItemGameEnityID)));
      ((WorkshopUIScene) this.mDelegate).CloseDialog();
    }

    /// <summary>
    /// Starts training the next level. A negative slot index opens the upgrade-progress dialog
    /// instead. Otherwise it works out the price (event discount, else group offer, else full, and
    /// 0 when free) and checks the right currency, sending the player to a store on a shortfall.
    /// Then it claims the slot, stores the discounted duration, refreshes and flips the card,
    /// spends the currency, and sends an analytics event.
    /// </summary>
    private void TrainToUpgrade()
    {
      int availableSlotIndex = SCWorkshopManager.Instance().GetAvailableSlotIndex();
      if (availableSlotIndex < 0)
      {
        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowWorkshopUpgardeProgressDialog();
      }
      else
      {
        if (this.mListEntityLevelUpgradeInfo == null)
          return;
        // Price example: 1000 coins with a 30 % group offer and no event gives 700; with the event
        // discount active it is 1000 minus the event's reward amount instead.
        int upgradePrice = this.mListEntityLevelUpgradeInfo.GetRequiredCoins();
        if (this.mNeedsUpgradeThroughChefHat)
          upgradePrice = this.mListEntityLevelUpgradeInfo.GetRequiredChefHats();
        if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardWorkshopTrainDiscount())
          upgradePrice -= SCRevChefChallengeEventManager.Instance().GetRewardPercentValue(upgradePrice);
        else if (SCWorkshopOfferManager.Instance.DoesOfferExistsForType(this.mOfferGroupType))
        {
          SCDiscountInfo groupTypeDiscount = SCWorkshopOfferManager.Instance.GetDiscountInfoForGroupType(this.mOfferGroupType);
          if (groupTypeDiscount != null && groupTypeDiscount.GetCoinDiscountPercent() > 0)
            upgradePrice = upgradePrice * (100 - groupTypeDiscount.GetCoinDiscountPercent()) / 100;
        }
        // A free upgrade sets the price to 0, so the affordability check passes and 0 is spent.
        if (SCWorkshopManager.Instance().CanUpgradeMachineForFreeWithEntityId(this.mItemGameEnityID) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardWorkshopFreeUpgarade())
          upgradePrice = 0;
        bool canAfford = true;
        if (this.mNeedsUpgradeThroughChefHat)
        {
          // Chef hats are read with argument 1, the same argument SpendChefHats uses below.
          int chefHats = SCUserDetailsManager.Instance.GetChefHats(1);
          if (chefHats < upgradePrice)
          {
            canAfford = false;
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyChefHats);
          }
        }
        else if (SCUserDetailsManager.Instance.GetCoinsCount() < upgradePrice)
        {
          canAfford = false;
          // The out-of-currency dialog is given OutOfCurrencyDialogBuyDelegate, which retries this
          // whole method after a purchase.
          SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins, (uint) upgradePrice, new CSelectorWithParam(this.OutOfCurrencyDialogBuyDelegate), null);
        }
        if (!canAfford)
          return;
        SCWorkshopSlotInfo workshopSlotInfo = SCWorkshopManager.Instance().GetSlotInfoForEnityId(this.mItemGameEnityID);
        // If the entity already holds a slot, it returns before claiming a second one or charging
        // again.
        if (workshopSlotInfo != null || availableSlotIndex < 0)
          return;
        SCWorkshopSlotInfo slotInfoForIndex = SCWorkshopManager.Instance().GetSlotInfoForIndex(availableSlotIndex);
        // The free slot is reset before reuse so no earlier upgrade's data remains.
        slotInfoForIndex.ResetSlotInfo();
        slotInfoForIndex.SetUpgradingEntityId(this.mItemGameEnityID);
        slotInfoForIndex.SetUpgradeStartTime(SCGameTimeManager.Instance().GetCurrentTime());
        int durationInseconds = this.mListEntityLevelUpgradeInfo.GetUpgradeTime();
        SCDiscountInfo groupTypeTimeDiscount = (SCDiscountInfo) null;
        if (SCWorkshopOfferManager.Instance.DoesOfferExistsForType(this.mOfferGroupType))
          groupTypeTimeDiscount = SCWorkshopOfferManager.Instance.GetDiscountInfoForGroupType(this.mOfferGroupType);
        // Stored duration example: 3600 s with a 25 % time offer is saved as 2700 s. Update and
        // the front pass count down from this stored value.
        if (groupTypeTimeDiscount != null && groupTypeTimeDiscount.GetTimeDiscountPercent() > 0)
          durationInseconds = durationInseconds * (100 - groupTypeTimeDiscount.GetTimeDiscountPercent()) / 100;
        slotInfoForIndex.SetUpgradeDuration(durationInseconds);
        // Refreshed before flipping, so the front already shows the countdown when it comes into
        // view.
        this.UpdateUI();
        // The card is on its back face here, so this flips it to the front. The slot UI is
        // assigned only when the flip ends; if the tutorial gate or a running animation blocks the
        // flip, AlotUISlot does not run.
        this.FlipWorkshopListItem((Action) (() => ((WorkshopUIScene) this.mDelegate).AlotUISlot(availableSlotIndex, this.mItemGameEnityID, this)));
        // Currency is spent after the slot is claimed and the UI is refreshed, and the sink event
        // reports the same price actually spent.
        if (this.mNeedsUpgradeThroughChefHat)
        {
          SCUserDetailsManager.Instance.SpendChefHats(1, upgradePrice);
          this.SendChefHatSinkEventForEntityUpgrade((uint) this.mItemGameEnityID, upgradePrice);
        }
        else
        {
          SCUserDetailsManager.Instance.SpendCoins(upgradePrice);
          this.SendCoinSinkEventForEntityUpgrade((uint) this.mItemGameEnityID, upgradePrice);
        }
        // The event's free-upgrade counter goes up only when the free upgrade came from the event,
        // not when this entity was already free to upgrade.
        if (SCWorkshopManager.Instance().CanUpgradeMachineForFreeWithEntityId(this.mItemGameEnityID) || !SCRevChefChallengeEventManager.Instance().IsEnabledRewardWorkshopFreeUpgarade())
          return;
        SCRevChefChallengeEventManager.Instance().AddToWorkshopFreeUpgaradeCount();
      }
    }

    /// <summary>
    /// Retries the upgrade 0.2 s after a purchase from the out-of-currency dialog. All checks run
    /// again, so a purchase that is still too small just opens the dialog again.
    /// </summary>
    public void OutOfCurrencyDialogBuyDelegate(object inObject)
    {
      LeanTween.delayedCall(0.2f, (Action) (() => this.TrainToUpgrade()));
    }

    /// <summary>
    /// Finishes a running upgrade with cash. The cost is the cash value of the remaining seconds,
    /// or 0 when free. A shortfall opens the cash store. Otherwise it may queue a VIP money-back
    /// collectible, pays, marks the completion dialog as shown, and upgrades the entity to the next
    /// level. The money-back dialog opens only after that.
    /// </summary>
    public void SpeedUpLevelUpgrade()
    {
      if (this.mListEntityLevelUpgradeInfo == null || this.mIsShowingCompletionDialog)
        return;
      SCWorkshopSlotInfo workshopSlotInfo = SCWorkshopManager.Instance().GetSlotInfoForEnityId(this.mItemGameEnityID);
      if (workshopSlotInfo == null)
        return;
      // Remaining seconds are the slot's stored duration minus the time elapsed, the same rule
      // Update uses for the countdown.
      double remainingTime = (double) (workshopSlotInfo.GetUpgradeDuration() - (SCGameTimeManager.Instance().GetCurrentTime() - workshopSlotInfo.GetUpgradeStartTime()));
      int speedUpCost = (int) SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint) remainingTime, SCTimeLinearType.eSCPurposeGeneral);
      if (SCWorkshopManager.Instance().CanUpgradeMachineForFreeWithEntityId(this.mItemGameEnityID) || SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
        speedUpCost = 0;
      if (SCUserDetailsManager.Instance.GetCashCount() < speedUpCost)
      {
        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
      }
      else
      {
        // The slot is looked up again before paying, so nothing is charged if the upgrade has
        // ended in the meantime.
        SCWorkshopSlotInfo recheckedSlotInfo = SCWorkshopManager.Instance().GetSlotInfoForEnityId(this.mItemGameEnityID);
        if (recheckedSlotInfo == null)
          return;
        SCGameEntity collectible = (SCGameEntity) null;
        bool isMoneyBackQueued = false;
        int moneyBackValue = 0;
        // Money back applies only to paid speed-ups. The refund goes onto the first collectible
        // from the entity list query, and VIP reward collection is marked pending.
        if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.mSpeedUpTimeMoneyBack) && speedUpCost > 0)
        {
          moneyBackValue = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), speedUpCost);
          List<SCGameEntity> collectibles = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 7);
          if (collectibles.Count > 0)
          {
            collectible = collectibles[0];
            if (collectible != null)
            {
              SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(collectible.GetEntityID(), moneyBackValue, false);
              SCVIPManager.Instance.SetIsVIPRewardCollected(false);
              isMoneyBackQueued = true;
            }
          }
        }
        // Cash is spent even when the cost is 0, so this call runs on every speed-up that reaches
        // this point.
        SCUserDetailsManager.Instance.SpendCash(speedUpCost, true);
        // Only event-granted free speed-ups are counted, matching the rule for free upgrades in
        // TrainToUpgrade.
        if (!SCWorkshopManager.Instance().CanUpgradeMachineForFreeWithEntityId(this.mItemGameEnityID) && SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
          SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();
        ((WorkshopUIScene) this.mDelegate).HideArrow();
        SCTutorialManager.Instance().GetTutorialHandler().WorkshopUITapCallback(6);
        // Set before the level-up call and never cleared here, so a second tap cannot pay again
        // for the same upgrade.
        this.mIsShowingCompletionDialog = true;
        SCWorkshopManager.Instance().UpgradeMachineEntityToNextLevel(this.mItemGameEnityID, true);
        // The money-back dialog is shown only if a collectible was actually queued with a positive
        // value.
        if (!isMoneyBackQueued)
          return;
        SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
        if (collectible == null || moneyBackValue <= 0)
          return;
        userInterfaceScene.ShowVIPMoneyBackDialog(collectible.GetEntityID(), moneyBackValue, false);
      }
    }

    /// <summary>
    /// Only the appliance tab can be under construction. It is true when a matching station exists
    /// and reports it is not available for cooking. It reads mItemGameEnityID, so UpdateUI sets
    /// that id first.
    /// </summary>
    private bool IsUnderConstruction(SCGameEntity entity)
    {
      bool underConstruction = false;
      if (this.mListItemTabName == WorkshopUITabNames.eWorkshopUITabAppliance)
      {
        SCCookingStationObject cookingStationObject = this.GetCookingStationObject();
        if (cookingStationObject != null && !cookingStationObject.IsAvailableForCooking())
          underConstruction = true;
      }
      return underConstruction;
    }

    /// <summary>
    /// Looks up this row's entity, lists all game objects of the same entity type and subtype, and
    /// returns the first whose entity reference has the same id. It returns null when none matches.
    /// Each listed object is cast directly to SCCookingStationObject.
    /// </summary>
    public SCCookingStationObject GetCookingStationObject()
    {
      SCCookingStationObject matchingStation = (SCCookingStationObject) null;
      int entityId = this.mItemGameEnityID;
      SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint) entityId);
      List<SCGameObject> entitySubType = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(gameEntity.GetEntityType(), gameEntity.GetEntitySubType(), false);
      for (int index = 0; index < entitySubType.Count; ++index)
      {
        SCCookingStationObject cookingStationObject = (SCCookingStationObject) entitySubType[index];
        if ((int) cookingStationObject.GetGameEntityRef().GetEntityID() == entityId)
        {
          matchingStation = cookingStationObject;
          break;
        }
      }
      return matchingStation;
    }

    /// <summary>
    /// The appliance tab takes precedence over entity ids. Any id outside the fixed list returns an
    /// empty key, which is still passed to localization.
    /// </summary>
    private string GetBonusTextKey()
    {
      string bonusTextKey = string.Empty;
      if (this.mListItemTabName == WorkshopUITabNames.eWorkshopUITabAppliance)
        bonusTextKey = "APPLNCE_BONUS_TXT";
      else if (this.mItemGameEnityID == 4001)
        bonusTextKey = "SOILPLOT_BONUS_TXT";
      else if (this.mItemGameEnityID == 4014)
        bonusTextKey = "SOILLAYER_BONUS_TXT";
      else if (this.mItemGameEnityID == 10087)
        bonusTextKey = "FOODTRUCK_BONUS_TXT";
      else if (this.mItemGameEnityID == 10115)
        bonusTextKey = "OFFERBOOTH_BONUS_TXT";
      else if (this.mItemGameEnityID == 10107)
        bonusTextKey = "CATERTRUCK_BONUS_TXT";
      return bonusTextKey;
    }

    /// <summary>
    /// Both faces show the same localized name. One fixed entity id uses the SOIL_LAYER key instead
    /// of its own name key.
    /// </summary>
    private void UpdateProfileName(SCGameEntity inEntity)
    {
      string entityName = inEntity.GetEntityName();
      if (this.mItemGameEnityID == 4014)
        entityName = "SOIL_LAYER";
      string localizedStringForKey = CLocalizationManager.Instance().GetLocalizedStringForKey(entityName, string.Empty);
      this.mTraineeLevelInfo.mTraineeNameTxt.SetText(localizedStringForKey);
      this.mTraineeLevelUpgradeInfo.mTraineeNameTxt.SetText(localizedStringForKey);
    }

    /// <summary>
    /// Appliances of subtype 1 are left transparent here and handed to the delegate's loader with a
    /// cache-path prefix. Every other entity gets its portrait from the workshop image path in
    /// resources and is made fully visible. Locked entities get the grey stencil material; unlocked
    /// ones go back to the default material.
    /// </summary>
    private void UpdateProfileImage(Image inImage, bool isUnlocked)
    {
      SCGameEntity itemData = (SCGameEntity) this.itemData;
      if (itemData.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeAppliance && itemData.GetEntitySubType() == 1U)
      {
        inImage.color = Color.clear;
        ((WorkshopUIScene) this.mDelegate).LoadEntityImageToElement(itemData, inImage, false, "WorkshopUIScene/WorkshopListItem/");
      }
      else
      {
        string entityImagePathForId = SCWorkshopManager.Instance().GetWorkshopEntityImagePathForID((uint) this.mItemGameEnityID);
        UIUtilities.FillImageFromResources(inImage, entityImagePathForId, null);
        inImage.color = Color.white;
      }
      if (!isUnlocked)
      {
        Material material = Resources.Load<Material>("Materials/StencilGrey");
        inImage.material = material;
      }
      else
        inImage.material = (Material) null;
    }

    /// <summary>
    /// True only on the appliance tab for an entity whose unlock level is 50 or higher; level 49
    /// gives false.
    /// </summary>
    private bool DoesEntityNeedsUpgradeThroughChefHat(SCGameEntity inEntity)
    {
      bool needsChefHat = false;
      if (this.mListItemTabName == WorkshopUITabNames.eWorkshopUITabAppliance && (int) SCGameStateManager.Instance.GetGameEntityUnlockLevel(inEntity) >= 50)
        needsChefHat = true;
      return needsChefHat;
    }

    /// <summary>
    /// Starts the page-flip from one face to the other. Further flips are blocked until the
    /// animation's callback clears mIsAnimating, and the caller's onComplete then runs.
    /// </summary>
    private void FlipFaces(GameObject inFrontface, GameObject inBackface, Action onComplete = null)
    {
      if (this.mIsAnimating)
        return;
      this.mIsAnimating = true;
      UIUtilities.PlayFlipPageAnim(inFrontface, inBackface, this.mRotationAngle, (Action) (() =>
      {
        this.mIsAnimating = false;
        if (onComplete == null)
          return;
        onComplete();
      }));
    }

    /// <summary>
    /// Plays a 30-degree wobble on one face to show that a flip was refused; it also sets
    /// mIsAnimating so taps are ignored until it ends.
    /// </summary>
    private void FlipNotAllowedAnim(GameObject inFlipObj)
    {
      if (this.mIsAnimating)
        return;
      this.mIsAnimating = true;
      UIUtilities.PlayFlipNotAllowedAnim(inFlipObj, this.mRotationAngle / 3f, (Action) (() => this.mIsAnimating = false));
    }

    /// <summary>
    /// Maps an entity id to a fixed analytics level code and reports the coins spent. Ids not
    /// listed send no event, and it is called with 0 when the upgrade was free.
    /// </summary>
    public void SendCoinSinkEventForEntityUpgrade(uint entityId, int coinsSpent)
    {
      switch (entityId)
      {
        case 1001:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(22, coinsSpent);
          break;
        case 1002:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(26, coinsSpent);
          break;
        case 1003:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(20, coinsSpent);
          break;
        case 1004:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(21, coinsSpent);
          break;
        case 1006:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(36, coinsSpent);
          break;
        case 1007:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(30, coinsSpent);
          break;
        case 1008:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(23, coinsSpent);
          break;
        case 1010:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(25, coinsSpent);
          break;
        case 1011:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(27, coinsSpent);
          break;
        case 1012:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(24, coinsSpent);
          break;
        case 1014:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(29, coinsSpent);
          break;
        case 1015:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(38, coinsSpent);
          break;
        case 1016:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(28, coinsSpent);
          break;
        case 1017:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(35, coinsSpent);
          break;
        case 1018:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(32, coinsSpent);
          break;
        case 1019:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(33, coinsSpent);
          break;
        case 1020:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(37, coinsSpent);
          break;
        case 1021:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(45, coinsSpent);
          break;
        case 1024:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(39, coinsSpent);
          break;
        case 1026:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(31, coinsSpent);
          break;
        case 1027:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(34, coinsSpent);
          break;
        case 4001:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(40, coinsSpent);
          break;
        case 4014:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(41, coinsSpent);
          break;
        case 10087:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(8, coinsSpent);
          break;
        case 10107:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(43, coinsSpent);
          break;
        case 10115:
          SCEventManager.Instance.SendCoinSinksByLevelEvent(44, coinsSpent);
          break;
      }
    }

    /// <summary>
    /// Chef-hat counterpart of the coin sink table. It covers fewer ids, so an id with a coin code,
    /// such as 1001, sends nothing when paid in chef hats.
    /// </summary>
    public void SendChefHatSinkEventForEntityUpgrade(uint entityId, int chefHatCount)
    {
      switch (entityId)
      {
        case 1006:
          SCEventManager.Instance.SendChefHatSinksByLevelEvent(4, chefHatCount);
          break;
        case 1015:
          SCEventManager.Instance.SendChefHatSinksByLevelEvent(8, chefHatCount);
          break;
        case 1019:
          SCEventManager.Instance.SendChefHatSinksByLevelEvent(2, chefHatCount);
          break;
        case 1020:
          SCEventManager.Instance.SendChefHatSinksByLevelEvent(7, chefHatCount);
          break;
        case 1023:
          SCEventManager.Instance.SendChefHatSinksByLevelEvent(6, chefHatCount);
          break;
        case 1024:
          SCEventManager.Instance.SendChefHatSinksByLevelEvent(9, chefHatCount);
          break;
        case 1026:
          SCEventManager.Instance.SendChefHatSinksByLevelEvent(1, chefHatCount);
          break;
        case 1027:
          SCEventManager.Instance.SendChefHatSinksByLevelEvent(3, chefHatCount);
          break;
        case 1028:
          SCEventManager.Instance.SendChefHatSinksByLevelEvent(5, chefHatCount);
          break;
      }
    }
  }
}
