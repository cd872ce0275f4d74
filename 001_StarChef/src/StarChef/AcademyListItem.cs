/*
 * Drives one card in the academy training list. The card has two faces: the front shows a
 * trainee's badges, plus either a training price or a running countdown with a speed-up cost; the
 * back shows the next level's benefit, time and an upgrade or hire button. UpdateUI reads the
 * entity bound to itemData and looks up its level and any training slot. It fills the front face
 * first, then the back face, which reuses the upgrade info and flags the first pass stored in
 * fields. Background taps flip the card, the upgrade button starts training, and the speed-up
 * button finishes it for cash, with prices and times discounted the same way on screen and when
 * charged.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace StarChef {
	/// <summary>
	/// Relies on the base SelectableView for itemData and mDelegate. itemData is cast to
	/// SCGameEntity, and to SCCharacterEntity when the entity is unlocked and not fully trained.
	/// Every call site casts mDelegate to AcademyUIScene.
	/// </summary>
	public class AcademyListItem : SelectableView {
		
		public Button mTapableBGBtn;
		
		public GameObject mTraineeLevelInfoHolder;
		public TraineeLevelInfo mTraineeLevelInfo;
		
		public GameObject mTraineeLevelUpgradeInfoHolder;
		public TraineeLevelUpgradeInfo mTraineeLevelUpgradeInfo;
		
		/// <summary>
		/// Set through listItemTabName. It selects the offer group, the benefit wording, the
		/// blocking checks and which staff tab the hire button opens, so it has to be set before
		/// UpdateUI runs.
		/// </summary>
		private AcademyUITabNames mListItemTabName;
		/// <summary>
		/// True while the back (upgrade) face is up; only FlipAcademyListItem changes it.
		/// </summary>
		private bool mIsShowingUpgradeInfo;
		
		/// <summary>
		/// Guards both flip animations. It is set when one starts and cleared by that animation's
		/// completion callback, so any flip request during an animation is dropped.
		/// </summary>
		private bool mIsAnimating;
		
		private float mAnimDuration = 0.1f;
		/// <summary>
		/// Full flip angle in degrees; the refusal shake uses a third of it, 30 degrees.
		/// </summary>
		private float mRotationAngle = 90.0f;
		
		/// <summary>
		/// True only when the entity level is exactly 5. UpdateTraineeLevelInfo sets it and the
		/// back-face pass reads it in the same refresh.
		/// </summary>
		private bool mHasCompletedTraining;
		
		/// <summary>
		/// True while this entity occupies a training slot. Either face pass may set it; UpdateUI
		/// clears it first.
		/// </summary>
		private bool mNeedToShoweRemTime;
		
		/// <summary>
		/// Unscaled portrait size captured in Awake. The 0.8 scaling applied for offers or training
		/// is computed from it, so repeated refreshes never shrink the image further, and the
		/// no-offer branch restores it.
		/// </summary>
		private Vector2 mTraineeImageSize;
		
		/// <summary>
		/// Entity id cached by UpdateUI; every manager lookup, button handler and analytics event
		/// in this class keys on it.
		/// </summary>
		private int mItemGameEnityID;
		
		/// <summary>
		/// List position, passed to the tutorial handler to decide whether this item may react to a
		/// tap.
		/// </summary>
		private int mIndex;
		
		/// <summary>
		/// Blocks repeat speed-ups. It is set just before the delayed level-up is scheduled and is
		/// cleared only in Awake.
		/// </summary>
		private bool mIsShowingCompletionDialog;
		
		/// <summary>
		/// Remembers the first tap of the speed-up double-tap confirmation.
		/// </summary>
		private bool mHasTappedOnceOnSpeedUp;
		
		/// <summary>
		/// Offer group for the current tab, fetched from the scene in UpdateUI and used for every
		/// discount lookup.
		/// </summary>
		private string mOfferGroupType;
		/// <summary>
		/// Chooses chef hats over coins as the training currency. It is set only when the front
		/// pass finds no slot and an upgrade info exists for the next level; otherwise it keeps its
		/// earlier value.
		/// </summary>
		private bool mNeedsUpgradeThroughChefHat;
		
		/// <summary>
		/// Unscaled currency icon sizes from Awake, the base for the 0.8 scale applied when chef
		/// hats are the currency.
		/// </summary>
		private Vector2 mCurrencyImageSize;
		private Vector2 mOfferCurrencyImageSize;
		
		/// <summary>
		/// Upgrade info for the next level (current level + 1). The front pass stores it only for
		/// unlocked, not fully trained entities. The upgrade and speed-up handlers do nothing while
		/// it is null.
		/// </summary>
		private SCEntityLevelUpgradeInfo mListEntityLevelUpgradeInfo;
		
		public AcademyUITabNames listItemTabName
		{
			set
			{
				mListItemTabName = value;
			}
		}
		
		/// <summary>
		/// Records base sizes and positions before any refresh moves or scales them, resets the
		/// per-item flags, starts on the front face, and wires the four buttons once. Each listener
		/// reads the fields at click time, so later refreshes are seen without rewiring.
		/// </summary>
		void Awake()
		{
			mTraineeImageSize = mTraineeLevelInfo.mTraineeImg.GetComponent<RectTransform>().sizeDelta;
			mCurrencyImageSize = mTraineeLevelInfo.mCurrencyImg.GetComponent<RectTransform>().sizeDelta;
			mOfferCurrencyImageSize = mTraineeLevelInfo.mOfferCurrencyImg.GetComponent<RectTransform>().sizeDelta;

			// Original positions, restored when no offer applies; the offer branches move these
			// elements to placeholder positions.
			mTraineeLevelInfo.mReadyToTrainHolderOriginalPos = mTraineeLevelInfo.mReadyToTrainHolder.transform.localPosition;
			mTraineeLevelInfo.mTraineeImgOriginalPos = mTraineeLevelInfo.mTraineeImg.transform.localPosition;
			
			mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeOriginalPos = mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.transform.localPosition;
			
			mNeedToShoweRemTime = false;
			
			mHasTappedOnceOnSpeedUp = false;
			
			mNeedsUpgradeThroughChefHat = false;
			
			mIsShowingCompletionDialog = false;
			
			// The front face starts visible, matching the default false of mIsShowingUpgradeInfo.
			mTraineeLevelInfoHolder.SetActive(true);
			mTraineeLevelUpgradeInfoHolder.SetActive(false);
			
			mTapableBGBtn.onClick.AddListener(delegate()
			                                  {
					FlipAcademyListItem();
			});
			
			mTraineeLevelUpgradeInfo.mUpgradeBtn.GetComponent<Button>().onClick.AddListener(delegate()
			                                                                                 {
					OnClickAUpgradeBtn();
			});
			
			mTraineeLevelInfo.mSpeedUpBtn.onClick.AddListener(delegate()
			                                                  {
					OnClickSpeedUpBtn();
			});
			
			mTraineeLevelUpgradeInfo.mHireBtn.GetComponent<Button>().onClick.AddListener(delegate()
			                                                                             {
					OnClickHireBtn();
			});			
		}

		/// <summary>
		/// The index is used only by the tutorial tap gate in FlipAcademyListItem.
		/// </summary>
		public void SetListItemIndex(int inIndex)
		{
			mIndex = inIndex;
		}
		
		public bool IsShowingUpgradeInfo
		{
			get
			{
				return mIsShowingUpgradeInfo;
			}
		}

		/// <summary>
		/// Runs every frame. The countdown ticks only while the front face is showing and a slot is
		/// running, recomputed from the slot's start and stored duration and truncated to whole
		/// seconds. Example: start 1000, duration 600, now 1234.7 gives (int)(600 - 234.7) = 365.
		/// </summary>
		void Update()
		{
			if(mNeedToShoweRemTime && mIsShowingUpgradeInfo == false)
			{
				SCAcademySlotInfo slotinfo = SCAcademyManager.Instance().GetSlotInfoForEnityId(mItemGameEnityID);
				if(slotinfo != null)
				{
					double currTime = SCGameTimeManager.Instance().GetCurrentTime();
					double timePassed = currTime - slotinfo.GetUpgradeStartTime();
					double remTime = (int)(slotinfo.GetUpgradeDuration() - timePassed);
					
					mTraineeLevelInfo.mRemTimeTxt.SetText(SCUtilities.GetShortStringForTime(remTime));
				}
			}
			// Stretches the strike-through bar to the current width of the original-time text
			// every frame, so the bar follows the text after layout resizes it.
			if(mTraineeLevelUpgradeInfo.mOfferOriginalTimeTxt.gameObject.activeSelf == true)
			{
				RectTransform strikeTransForTime = mTraineeLevelUpgradeInfo.mOfferStrikeImgTrans;
				Vector2 dim = strikeTransForTime.sizeDelta;
				dim.x = mTraineeLevelUpgradeInfo.mOfferOriginalTimeTxt.GetComponent<RectTransform>().sizeDelta.x;
				strikeTransForTime.sizeDelta = dim;
			}
			// The same width sync for the struck-through original price on the front face, done
			// only while the offer detail is shown.
			if(mTraineeLevelInfo.mOfferDetailHolder.activeSelf == true)
			{
				RectTransform strikeTransForCoins = mTraineeLevelInfo.mOfferStrikeImgTrans;
				Vector2 dim = strikeTransForCoins.sizeDelta;
				dim.x = mTraineeLevelInfo.mOfferOriginalCoinsTxt.GetComponent<RectTransform>().sizeDelta.x;
				strikeTransForCoins.sizeDelta = dim;
			}
		}
		
		/// <summary>
		/// Full refresh of both faces from current game state. The front pass must run before the
		/// back pass, because it stores mListEntityLevelUpgradeInfo, mHasCompletedTraining and
		/// mNeedsUpgradeThroughChefHat, which the back pass reads.
		/// </summary>
		public void UpdateUI()
		{
			SCGameEntity listItemGameEnity = (SCGameEntity)itemData;
			mItemGameEnityID = (int)listItemGameEnity.GetEntityID();
			
			bool isEntityUnlocked = SCAcademyManager.Instance().IsEntityUnlocked(listItemGameEnity);
			
			SCEntityLevelInfo entityLevelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId(mItemGameEnityID);
			
			SCAcademySlotInfo slotInfo = SCAcademyManager.Instance().GetSlotInfoForEnityId(mItemGameEnityID);
			
			mOfferGroupType = ((AcademyUIScene)mDelegate).GetGroupTypeForTab(mListItemTabName);
			
			// Cleared so that either face pass can set it again if a training slot is still found.
			mNeedToShoweRemTime = false;
			
			UpdateTraineeLevelInfo(listItemGameEnity, entityLevelInfo, slotInfo, isEntityUnlocked);
			UpdateTraineeLevelUpgradeInfo(listItemGameEnity, entityLevelInfo, slotInfo, isEntityUnlocked);
		}
		
		/// <summary>
		/// Puts the front face into one of four states: locked (NOT_HIRED), fully trained, ready to
		/// train with its price, or training with a countdown and speed-up cost. Elements that vary
		/// by state are hidden first so nothing from an earlier state carries over on a reused
		/// item.
		/// </summary>
		private void UpdateTraineeLevelInfo(SCGameEntity listItemGameEnity, SCEntityLevelInfo entityLevelInfo, SCAcademySlotInfo slotInfo, bool isEntityUnlocked)
		{
			mTraineeLevelInfo.mTraineeNameTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(listItemGameEnity.GetEntityName()));
			
			mTraineeLevelInfo.mTraineeImg.gameObject.SetActive(true);
			
			mTraineeLevelInfo.mTrainToLevelTxt.gameObject.SetActive(false);
			
			mTraineeLevelInfo.mFreeSpeedUpTxt.gameObject.SetActive(false);
			
			mTraineeLevelInfo.mTutFreeTxt.gameObject.SetActive(false);
			
			if(mTraineeLevelInfo.mProfilePicAnimGO != null)
			{
				mTraineeLevelInfo.mProfilePicAnimGO.SetActive(false);
			}
			
			if(isEntityUnlocked == true)
			{
				int entityLevel = 0;
				if(entityLevelInfo != null)
				{
					entityLevel = entityLevelInfo.GetEntityLevel();
				}
				
				mTraineeLevelInfo.mBadgesHolderGO.SetActive(true);
				
				// Badge i shows when the level is at least i+1. At level 3, badges 0 to 2 are lit
				// and the rest hidden; at level 0 none are.
				for(int i=0;i<mTraineeLevelInfo.mBadgeMedals.Length;i++)
				{
					mTraineeLevelInfo.mBadgeMedals[i].SetActive(entityLevel >= i+1);
				}
				
				// Level 5 is treated as the top level; both faces switch to their trained layout
				// on this flag.
				mHasCompletedTraining = entityLevel == 5;
				if(mHasCompletedTraining == true)
				{
					mTraineeLevelInfo.mTrainingCompletedTxt.gameObject.SetActive(true);
					mTraineeLevelInfo.mTrainingCompletedTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ACDMY_TRAINED"));
					
					mTraineeLevelInfo.mReadyToTrainHolder.SetActive(false);
					mTraineeLevelInfo.mSpeedUpToTrainHolder.SetActive(false);
					
					mTraineeLevelInfo.mTrainToLevelTxt.gameObject.SetActive(false);
					
					mTraineeLevelInfo.mOfferDetailHolder.SetActive(false);
				}
				else
				{
					mTraineeLevelInfo.mTrainingCompletedTxt.gameObject.SetActive(false);
					
					// Fetches the next level's upgrade info. The cast assumes every unlocked,
					// untrained entity here is an SCCharacterEntity.
					mListEntityLevelUpgradeInfo = ((SCCharacterEntity)listItemGameEnity).GetEntityLevelUpgradeInfoForLevel(entityLevel + 1);
					
					// No slot means training has not started, so the price is shown; the else
					// branch shows the countdown instead.
					if(slotInfo == null)
					{
						mTraineeLevelInfo.mSpeedUpToTrainHolder.SetActive(false);
						mTraineeLevelInfo.mReadyToTrainHolder.SetActive(true);
						
						if(mListEntityLevelUpgradeInfo != null)
						{
							mNeedsUpgradeThroughChefHat = mListEntityLevelUpgradeInfo.GetRequiredChefHats() > 0;
							
							// Swaps the price icon to a chef hat at 80 percent of the base size
							// recorded in Awake.
							if(mNeedsUpgradeThroughChefHat == true)
							{
								UIUtilities.FillImageFromResources(mTraineeLevelInfo.mCurrencyImg, "assets/images/ui_graphics/gameplay_scene/chef_hat_standard_icon.png", null);
								mTraineeLevelInfo.mCurrencyImg.GetComponent<RectTransform>().sizeDelta = new Vector2(mCurrencyImageSize.x * 0.8f, mCurrencyImageSize.y * 0.8f);
							}
							
							SCDiscountInfo discounInfo = null;
							if(SCAcademyOfferManager.Instance.DoesOfferExistsForType(mOfferGroupType) == true)
							{
								discounInfo = SCAcademyOfferManager.Instance.GetDiscountInfoForGroupType(mOfferGroupType);
							}
							
							bool isChefHatOfferRewardEnableForTraining = false;
							if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardAcademyTrainDiscount() == true)
							{
								isChefHatOfferRewardEnableForTraining = true;
							}
							
							// An offer is shown when the group has a positive coin discount or the
							// event training reward is on. When both apply, the event reward wins
							// below, the same priority the upgrade button text and TrainToUpgrade
							// use.
							if((discounInfo != null && discounInfo.GetCoinDiscountPercent()>0) || isChefHatOfferRewardEnableForTraining == true)
							{
								if(mNeedsUpgradeThroughChefHat == true)
								{
									UIUtilities.FillImageFromResources(mTraineeLevelInfo.mOfferCurrencyImg, "assets/images/ui_graphics/gameplay_scene/chef_hat_standard_icon.png", null);
									mTraineeLevelInfo.mOfferCurrencyImg.GetComponent<RectTransform>().sizeDelta = new Vector2(mOfferCurrencyImageSize.x * 0.8f, mOfferCurrencyImageSize.y * 0.8f);
								}
								
								// Shrinks and recentres the portrait and moves the price holder to
								// the offer position, making room for the struck-through original
								// price.
								mTraineeLevelInfo.mTraineeImg.GetComponent<RectTransform>().sizeDelta = new Vector2(mTraineeImageSize.x * 0.8f, mTraineeImageSize.y * 0.8f);
								Vector3 pos = mTraineeLevelInfo.mTraineeImg.transform.localPosition;
								mTraineeLevelInfo.mTraineeImg.transform.localPosition = new Vector3(pos.x, 0.0f, pos.z);
								
								mTraineeLevelInfo.mReadyToTrainHolder.transform.localPosition = mTraineeLevelInfo.mOfferDetailCoinsPosHolder.transform.localPosition;
								
								mTraineeLevelInfo.mOfferDetailHolder.SetActive(true);
								if(mNeedsUpgradeThroughChefHat == true)
								{
									int requiredChefHats = mListEntityLevelUpgradeInfo.GetRequiredChefHats();
									mTraineeLevelInfo.mOfferOriginalCoinsTxt.SetText(string.Format("{0:n0}", requiredChefHats));
									
									int discountedchefHats = 0;
									if(isChefHatOfferRewardEnableForTraining == true)
									{
										discountedchefHats = requiredChefHats- SCRevChefChallengeEventManager.Instance().GetRewardPercentValue(requiredChefHats);
									}
									else
									{
										// Integer arithmetic truncates. For example, 45 hats at 20
										// percent off gives 45 * 80 / 100 = 36.
										discountedchefHats = requiredChefHats * (100 - discounInfo.GetCoinDiscountPercent()) / 100;
									}
									mTraineeLevelInfo.mCoinsTxt.SetText(string.Format("{0:n0}", discountedchefHats));
								}
								else
								{
									int requiredCoins = mListEntityLevelUpgradeInfo.GetRequiredCoins();
									mTraineeLevelInfo.mOfferOriginalCoinsTxt.SetText(string.Format("{0:n0}", requiredCoins));
									
									int discountedcoins = 0;
									if(isChefHatOfferRewardEnableForTraining == true)
									{
										discountedcoins = requiredCoins- SCRevChefChallengeEventManager.Instance().GetRewardPercentValue(requiredCoins);
									}
									else
									{
										// Example: 999 coins at 15 percent off gives 84915 / 100 =
										// 849, with the fraction dropped.
										discountedcoins = requiredCoins * (100 - discounInfo.GetCoinDiscountPercent()) / 100;
									}
									mTraineeLevelInfo.mCoinsTxt.SetText(string.Format("{0:n0}", discountedcoins));
								}
							}
							else
							{
								mTraineeLevelInfo.mOfferDetailHolder.SetActive(false);
								
								// Without an offer, restores the price holder, portrait size and
								// portrait position saved in Awake, undoing any offer or training
								// layout left from an earlier refresh.
								mTraineeLevelInfo.mReadyToTrainHolder.transform.localPosition = mTraineeLevelInfo.mReadyToTrainHolderOriginalPos;
								
								if(mNeedsUpgradeThroughChefHat == true)
								{
									mTraineeLevelInfo.mCoinsTxt.SetText(string.Format("{0:n0}", mListEntityLevelUpgradeInfo.GetRequiredChefHats()));
								}
								else
								{
									mTraineeLevelInfo.mCoinsTxt.SetText(string.Format("{0:n0}", mListEntityLevelUpgradeInfo.GetRequiredCoins()));
								}
								
								mTraineeLevelInfo.mTraineeImg.GetComponent<RectTransform>().sizeDelta = new Vector2(mTraineeImageSize.x, mTraineeImageSize.y);
								mTraineeLevelInfo.mTraineeImg.transform.localPosition = mTraineeLevelInfo.mTraineeImgOriginalPos;
							}
						}
						
						// A free upgrade, granted by the academy manager or the event reward,
						// hides the price holder and shows a FREE label instead.
						if(SCAcademyManager.Instance().CanUpgradeCharacterForFreeWithEntityId(mItemGameEnityID) == true || SCRevChefChallengeEventManager.Instance().IsEnabledRewardAcademyFreeUpgarade() == true)
						{
							mTraineeLevelInfo.mReadyToTrainHolder.SetActive(false);
							mTraineeLevelInfo.mTutFreeTxt.gameObject.SetActive(true);
							mTraineeLevelInfo.mTutFreeTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FREE"));
						}
					}
					else
					{
						// Training is running; offer details are hidden for an active slot.
						mTraineeLevelInfo.mOfferDetailHolder.SetActive(false);
						
						double timeWhenUpgradeStarted = slotInfo.GetUpgradeStartTime();
						double upgradeTime = slotInfo.GetUpgradeDuration();
						
						mTraineeLevelInfo.mReadyToTrainHolder.SetActive(false);
						
						mTraineeLevelInfo.mSpeedUpToTrainHolder.SetActive(true);
						
						double currTime = SCGameTimeManager.Instance().GetCurrentTime();
						double timePassed = currTime - timeWhenUpgradeStarted;
						// Unlike the per-frame value in Update, this remaining time is not
						// truncated before formatting.
						double remTime = upgradeTime - timePassed;
						
						mTraineeLevelInfo.mRemTimeTxt.SetText(SCUtilities.GetShortStringForTime(remTime));
						
						// The speed-up cost is the config's cash equivalent of the remaining
						// seconds; SpeedUpLevelUpgrade recomputes it the same way when charging.
						int speedUpCash = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)remTime, SCTimeLinearType.eSCPurposeGeneral);
						
						// The speed-up is free when the academy manager allows it or the free
						// skip/speed-up event is on; the free-upgrade flag used for training does
						// not apply here.
						if(SCAcademyManager.Instance().CanUpgradeCharacterForFreeWithEntityId(mItemGameEnityID) == true || SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() == true)
						{
							mTraineeLevelInfo.mSpeedUpCashTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FREE"));
						}
						else
						{
							mTraineeLevelInfo.mSpeedUpCashTxt.SetText(string.Format("{0:n0}", speedUpCash));
						}
						
						mTraineeLevelInfo.mTraineeImg.GetComponent<RectTransform>().sizeDelta = new Vector2(mTraineeImageSize.x * 0.8f, mTraineeImageSize.y * 0.8f);
						Vector3 pos = mTraineeLevelInfo.mTraineeImg.transform.localPosition;
						mTraineeLevelInfo.mTraineeImg.transform.localPosition = new Vector3(pos.x, 0.0f, pos.z);
						
						// Once set, Update keeps the countdown ticking and FlipAcademyListItem
						// refuses to flip to the upgrade face. UpdateUI clears it before each refresh.
						mNeedToShoweRemTime = true;
						
						if(mTraineeLevelInfo.mProfilePicAnimGO != null)
						{
							mTraineeLevelInfo.mProfilePicAnimGO.SetActive(true);
						}
						
						// Chooses the panel art by device class, as reported by IsDeviceIPad.
						if(SCUtilities.IsDeviceIPad() == true)
						{
							UIUtilities.FillImage(mTraineeLevelInfoHolder.GetComponent<UnityEngine.UI.Image>(), "assets/images/ui_graphics/common/chef_white_panel.png");
						}
						else
						{
							UIUtilities.FillImage(mTraineeLevelInfoHolder.GetComponent<UnityEngine.UI.Image>(), "assets/images/ui_graphics/common/chef_white_panel_iphone.png");
						}
					}
				}
			}
			else
			{
				// Locked entity: hides badges and training controls and shows NOT_HIRED.
				mTraineeLevelInfo.mBadgesHolderGO.SetActive(false);
				
				mTraineeLevelInfo.mTrainingCompletedTxt.gameObject.SetActive(false);
				
				mTraineeLevelInfo.mReadyToTrainHolder.SetActive(false);
				mTraineeLevelInfo.mSpeedUpToTrainHolder.SetActive(false);
				
				mTraineeLevelInfo.mTrainToLevelTxt.gameObject.SetActive(true);
				mTraineeLevelInfo.mTrainToLevelTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NOT_HIRED"));
				
				mTraineeLevelInfo.mOfferDetailHolder.SetActive(false);
			}
			
			// Runs for every state; the portrait is greyed only when locked.
			UpdateProfileImage(mTraineeLevelInfo.mTraineeImg, isEntityUnlocked);
		}
		
		/// <summary>
		/// Fills the back face: title, benefit text, the benefit gain, and then one of a countdown,
		/// a blocking reason, or the upgrade button with its time and price. It depends on the
		/// front pass of the same UpdateUI for the next-level info and the two flags.
		/// </summary>
		private void UpdateTraineeLevelUpgradeInfo(SCGameEntity listItemGameEnity, SCEntityLevelInfo entityLevelInfo, SCAcademySlotInfo slotInfo, bool isEntityUnlocked)
		{
			mTraineeLevelUpgradeInfo.mTraineeNameTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(listItemGameEnity.GetEntityName()));
			if(isEntityUnlocked == true)
			{
				int entityLevel = 0;
				if(entityLevelInfo != null)
				{
					entityLevel = entityLevelInfo.GetEntityLevel();
				}
				
				SCEntityLevelUpgradeInfo levelUpgradeInfo = mListEntityLevelUpgradeInfo;
				
				// A fully trained entity shows the level 5 info, so its final benefit stays
				// visible.
				if(mHasCompletedTraining == true)
				{
					levelUpgradeInfo = ((SCCharacterEntity)listItemGameEnity).GetEntityLevelUpgradeInfoForLevel(5);
					mTraineeLevelUpgradeInfo.mTrainToLevelTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ACDMY_TRAINED"));
				}
				else
				{
					string formattedUpgradeLevelTxtFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("TRAIN_TO_LEVEL");
					// Substitutes the next level number (entityLevel + 1) into the localized
					// format.
					formattedUpgradeLevelTxtFormat = Neuron.CUtilities.CStringWithFormat(formattedUpgradeLevelTxtFormat, new object[]{entityLevel+1});
					mTraineeLevelUpgradeInfo.mTrainToLevelTxt.SetText(formattedUpgradeLevelTxtFormat);
				}
				
				mTraineeLevelUpgradeInfo.mUpgradeEligiblityTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("EXPAND_YOUR_BACKYARD_TO_TRAIN"));
				
				mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt.gameObject.SetActive(true);
				// The busy text starts hidden; only a blocking condition further down shows it.
				mTraineeLevelUpgradeInfo.mIsBusyTxt.gameObject.SetActive(false);
				
				// Actor name used to build fallback keys: the upper-cased name plus
				// "_UPGRADE_BENIFIT_TXT".
				string profileImageName = SCGameEntityManager.Instance.GetAcademyActorNameInfo(listItemGameEnity.GetEntityID());
				if(mListItemTabName == AcademyUITabNames.eAcademyUITabChef)
				{
					string chefTrainingBenifitTxtFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("ACDMY_CHEFS_BENIFIT_TXT");
					// A chef with associated items names its first item, the station, wrapped in a
					// rich-text size tag. The tag is 4 points larger when IsDeviceIPad is true and
					// 2 otherwise, so a base size of 20 gives "<size=24>" or "<size=22>".
					if(listItemGameEnity.GetAssociatedItems().Count > 0)
					{
						uint itemID = (uint)(listItemGameEnity.GetAssociatedItems())[0].mItemID;
						SCGameEntity assItem = SCGameEntityManager.Instance.GetGameEntity(itemID);
						
						string stationName = CLocalizationManager.Instance().GetLocalizedStringForKey(assItem.GetEntityName());
						
						int fontSize = mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt.fontSize;
						fontSize += (SCUtilities.IsDeviceIPad() == true)?4:2;
						
						stationName = "<size=" + fontSize + ">" + stationName + "</size>";
						chefTrainingBenifitTxtFormat = Neuron.CUtilities.CStringWithFormat(chefTrainingBenifitTxtFormat, new object[]{stationName});
						mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt.SetText(chefTrainingBenifitTxtFormat);
					}
					else
					{
						string kUpgradeBenifitTxtKey = profileImageName.ToUpper() + "_UPGRADE_BENIFIT_TXT";
						mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(kUpgradeBenifitTxtKey));
					}
				}
				else if(mListItemTabName == AcademyUITabNames.eAcademyUITabWaiter)
				{
					string kUpgradeBenifitTxtKey = "ACDMY_WAITERS_BENIFIT_TXT";
					// Two waiter ids have their own benefit keys that replace the common waiter
					// key.
					if(mItemGameEnityID == (int)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter)
					{
						kUpgradeBenifitTxtKey = "ACDMY_WAITERS_NINA_BENIFIT_TXT";
					}
					if(mItemGameEnityID == (int)SCGameEntityId.eSCGameEntityIdGardenWaiter)
					{
						kUpgradeBenifitTxtKey = "ACDMY_WAITERS_ALICE_BENIFIT_TXT";
					}
					mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(kUpgradeBenifitTxtKey));
				}
				else if(mItemGameEnityID == (int)SCGameEntityId.eSCGameEntityIdLindaJrChef ||
				        mItemGameEnityID == (int)SCGameEntityId.eSCGameEntityIdSamJrChef ||
				        mItemGameEnityID == (int)SCGameEntityId.eSCGameEntityIdTedCleaner)
				{
					// Three specific ids get the chef benefit text naming all stations. The size
					// bump here is larger: 6 when IsDeviceIPad is true and 3 otherwise.
					string chefTrainingBenifitTxtFormat = CLocalizationManager.Instance().GetLocalizedStringForKey("ACDMY_CHEFS_BENIFIT_TXT");
					
					string stationName = CLocalizationManager.Instance().GetLocalizedStringForKey("ALL_STATIONS");
					
					int fontSize = mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt.fontSize;
					fontSize += (SCUtilities.IsDeviceIPad() == true)?6:3;
					
					stationName = "<size=" + fontSize + ">" + stationName + "</size>";
					chefTrainingBenifitTxtFormat = Neuron.CUtilities.CStringWithFormat(chefTrainingBenifitTxtFormat, new object[]{stationName});
					mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt.SetText(chefTrainingBenifitTxtFormat);
					
				}
				else
				{
					string kUpgradeBenifitTxtKey = profileImageName.ToUpper() + "_UPGRADE_BENIFIT_TXT";
					mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey(kUpgradeBenifitTxtKey));
				}
				
				// Null when no upgrade info exists for the requested level; the else branch then
				// hides all benefit and time details.
				if(levelUpgradeInfo != null)
				{
					
					mTraineeLevelUpgradeInfo.mBonusTxt.gameObject.SetActive(true);
					mTraineeLevelUpgradeInfo.mBonusTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ACADEMY_BONUS"));
					
					// The first level and the trained state show a single "+N%" figure; higher
					// levels show the current percentage followed by the gain.
					if(levelUpgradeInfo.GetEntityLevelNumber() == 1 || mHasCompletedTraining == true)
					{
						mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(true);
						
						mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(false);
						
						if(mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mCurrentBenifitTxt != null)
						{
							mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mCurrentBenifitTxt.gameObject.SetActive(false);
						}
						mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mTrainingBenifitTxt.SetText("+" + levelUpgradeInfo.GetBenifitPercent() + "%");
						
						// Picks the benefit icon by the entity's benefit type. Any other type
						// keeps whatever sprite the image already had.
						if(SCAcademyManager.Instance().GetBenifitTypeForEntity(mItemGameEnityID) == AcademyUpgradeBenifitType.eXPs)
						{
							UIUtilities.FillImage(mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mBenifitTypeImg, "assets/images/ui_graphics/gameplay_scene/xp_icon.png");
						}
						else if(SCAcademyManager.Instance().GetBenifitTypeForEntity(mItemGameEnityID) == AcademyUpgradeBenifitType.eTimeReduction)
						{
							UIUtilities.FillImage(mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mBenifitTypeImg, "assets/images/ui_graphics/academy_scene/academy_joe_icon.png");
						}
						else if(SCAcademyManager.Instance().GetBenifitTypeForEntity(mItemGameEnityID) == AcademyUpgradeBenifitType.eFortuneHutChanceIncrease)
						{
							UIUtilities.FillImage(mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mBenifitTypeImg, "assets/images/ui_graphics/academy_scene/academy_bowl_icon.png");
						}
					}
					else
					{
						mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(false);
						
						mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(true);
						
						// Previous-level info supplies the current percentage. With 10 at the
						// previous level and 15 at the next, this reads "10%" then "+5%" in two
						// colours.
						SCEntityLevelUpgradeInfo prevLevelUpgradeInfo = ((SCCharacterEntity)listItemGameEnity).GetEntityLevelUpgradeInfoForLevel(levelUpgradeInfo.GetEntityLevelNumber()-1);
						
						// Clears any material left on this text from an earlier use.
						mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mCurrentBenifitTxt.material = null;
						string currTraingBenifitTxt = "<color=#425731ff>" + prevLevelUpgradeInfo.GetBenifitPercent() +"%</color>";
						int percentDif = levelUpgradeInfo.GetBenifitPercent() - prevLevelUpgradeInfo.GetBenifitPercent();
						string tempStr = currTraingBenifitTxt;
						currTraingBenifitTxt = tempStr + "<color=#3ea008ff>+" + percentDif + "%</color>";
						mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mCurrentBenifitTxt.SetText(currTraingBenifitTxt);
						
						mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mTrainingBenifitTxt.SetText(string.Empty);
						
						if(SCAcademyManager.Instance().GetBenifitTypeForEntity(mItemGameEnityID) == AcademyUpgradeBenifitType.eXPs)
						{
							UIUtilities.FillImage(mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mBenifitTypeImg, "assets/images/ui_graphics/gameplay_scene/xp_icon.png");
						}
						else if(SCAcademyManager.Instance().GetBenifitTypeForEntity(mItemGameEnityID) == AcademyUpgradeBenifitType.eTimeReduction)
						{
							UIUtilities.FillImage(mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mBenifitTypeImg, "assets/images/ui_graphics/academy_scene/academy_joe_icon.png");
						}
						else if(SCAcademyManager.Instance().GetBenifitTypeForEntity(mItemGameEnityID) == AcademyUpgradeBenifitType.eFortuneHutChanceIncrease)
						{
							UIUtilities.FillImage(mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mBenifitTypeImg, "assets/images/ui_graphics/academy_scene/academy_bowl_icon");
						}
					}
					
					mTraineeLevelUpgradeInfo.mHireBtn.gameObject.SetActive(false);
					
					mTraineeLevelUpgradeInfo.mTraineeImg.gameObject.SetActive(false);
					
					// Fully trained: no time and no upgrade button.
					if(mHasCompletedTraining)
					{
						mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.gameObject.SetActive(false);
						mTraineeLevelUpgradeInfo.mUpgradeBtn.gameObject.SetActive(false);
					}
					else
					{
						// A start time above zero means a slot is running for this entity.
						double timeWhenUpgradeStarted = 0;
						if(slotInfo != null)
						{
							timeWhenUpgradeStarted = slotInfo.GetUpgradeStartTime();
						}
						
						
						int upgradeTime = levelUpgradeInfo.GetUpgradeTime();
						
						if(timeWhenUpgradeStarted > 0)
						{
							double currTime = SCGameTimeManager.Instance().GetCurrentTime();
							double timePassed = currTime - timeWhenUpgradeStarted;
							// Uses the level's base upgrade time, not the slot's stored duration
							// that Update reads. The text is set once per refresh, because Update
							// only ticks the front face.
							double remTime = (int)(upgradeTime - timePassed);
							
							mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.SetText(SCUtilities.GetShortStringForTime(remTime));
							
							mNeedToShoweRemTime = true;
							
							mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.gameObject.SetActive(true);
						}
						else
						{
							// The button's currency icon follows the chef-hat flag from the front
							// pass.
							if(mNeedsUpgradeThroughChefHat == true)
							{
								mTraineeLevelUpgradeInfo.mUpgradeCurrencyImg.gameObject.SetActive(false);
								mTraineeLevelUpgradeInfo.mChefHatImg.gameObject.SetActive(true);
							}
							else
							{
								mTraineeLevelUpgradeInfo.mUpgradeCurrencyImg.gameObject.SetActive(true);
								mTraineeLevelUpgradeInfo.mChefHatImg.gameObject.SetActive(false);
							}
							
							// The blocking checks run in order and the first match wins. Each
							// shows its reason and hides the time and the upgrade button. This
							// first one fires when the waiter is busy working.
							if(mListItemTabName == AcademyUITabNames.eAcademyUITabWaiter && SCWaiterManager.Instance.IsWaiterFree((uint)mItemGameEnityID) == false)
							{
								mTraineeLevelUpgradeInfo.mIsBusyTxt.gameObject.SetActive(true);
								if(mItemGameEnityID == (int)SCGameEntityId.eSCGameEntityIdGardenWaiter || mItemGameEnityID == (int)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter)
								{
									mTraineeLevelUpgradeInfo.mIsBusyTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WAITRESS_BUSY"));
								}
								else
								{
									mTraineeLevelUpgradeInfo.mIsBusyTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WAITER_BUSY"));
								}
								
								mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.gameObject.SetActive(false);
								mTraineeLevelUpgradeInfo.mUpgradeBtn.gameObject.SetActive(false);
							}
							else if(mListItemTabName == AcademyUITabNames.eAcademyUITabWaiter && (mItemGameEnityID == (int)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter) &&
							        (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(5) == false || SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(13) == false))
							{
								// One waiter id also needs terrain groups 5 and 13 unlocked before
								// it can train.
								mTraineeLevelUpgradeInfo.mIsBusyTxt.gameObject.SetActive(true);
								mTraineeLevelUpgradeInfo.mIsBusyTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("EXP_NEB_PLT_TO_TRN"));
								mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.gameObject.SetActive(false);
								mTraineeLevelUpgradeInfo.mUpgradeBtn.gameObject.SetActive(false);
							}
							else if(mListItemTabName == AcademyUITabNames.eAcademyUITabOther && listItemGameEnity.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeDeliveryGuy &&
							        (SCUserDetailsManager.Instance.GetOrderNowState() == (int)OrderNowState.eOrderNowStateOrderDelivered || SCUserDetailsManager.Instance.GetOrderNowState() == (int)OrderNowState.eOrderNowStateOrderPlaced))
							{
								// Delivery staff cannot train while an order-now order is placed
								// or delivered.
								mTraineeLevelUpgradeInfo.mIsBusyTxt.gameObject.SetActive(true);
								mTraineeLevelUpgradeInfo.mIsBusyTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("JOE_BUSY"));
								mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.gameObject.SetActive(false);
								mTraineeLevelUpgradeInfo.mUpgradeBtn.gameObject.SetActive(false);
							}
							else if(mListItemTabName == AcademyUITabNames.eAcademyUITabOther && listItemGameEnity.GetEntitySubType() == (uint)SCActorSubTypes.eSCActorTypeGardener &&
							        SCAcademyManager.Instance().CanTrainGardener() == false)
							{
								// Blocked gardener: the reason shown depends on whether terrain
								// group 11 is unlocked.
								mTraineeLevelUpgradeInfo.mIsBusyTxt.gameObject.SetActive(true);
								if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(11) == false)
								{
									mTraineeLevelUpgradeInfo.mIsBusyTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("EXP_PLT_TO_TRN"));
								}
								else
								{
									mTraineeLevelUpgradeInfo.mIsBusyTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OTH_GRDNR_UND_TRN"));
								}
								
								mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.gameObject.SetActive(false);
								mTraineeLevelUpgradeInfo.mUpgradeBtn.gameObject.SetActive(false);
							}
							else if(mListItemTabName == AcademyUITabNames.eAcademyUITabWaiter && SCAcademyManager.Instance().CanTrainWaiter(mItemGameEnityID) == false)
							{
								// Waiter blocked by CanTrainWaiter; TrainToUpgrade refreshes the
								// other waiter items when one starts training so this text appears
								// on them.
								mTraineeLevelUpgradeInfo.mIsBusyTxt.gameObject.SetActive(true);
								mTraineeLevelUpgradeInfo.mIsBusyTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CNT_TRN_WAITER"));
								mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.gameObject.SetActive(false);
								mTraineeLevelUpgradeInfo.mUpgradeBtn.gameObject.SetActive(false);
							}
							else
							{
								SCDiscountInfo discounInfo = null;
								if(SCAcademyOfferManager.Instance.DoesOfferExistsForType(mOfferGroupType) == true)
								{
									discounInfo = SCAcademyOfferManager.Instance.GetDiscountInfoForGroupType(mOfferGroupType);
								}
								
								// With a time discount, the original time is shown struck through
								// and the discounted time moves to the offer position. Example:
								// 3600 seconds at 25 percent becomes 3600 * 75 / 100 = 2700.
								if(discounInfo != null && discounInfo.GetTimeDiscountPercent() > 0)
								{
									mTraineeLevelUpgradeInfo.mOfferOriginalTimeTxt.gameObject.SetActive(true);
									mTraineeLevelUpgradeInfo.mOfferOriginalTimeTxt.SetText(SCUtilities.GetShortStringForTime(upgradeTime));
									
									upgradeTime = upgradeTime * (100 - discounInfo.GetTimeDiscountPercent()) / 100;
									
									mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.transform.localPosition = mTraineeLevelUpgradeInfo.mOfferRequiredUpgradeTimePosHolder.transform.localPosition;
								}
								else
								{
									mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.transform.localPosition = mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeOriginalPos;
									mTraineeLevelUpgradeInfo.mOfferOriginalTimeTxt.gameObject.SetActive(false);
								}
								
								mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.SetText(SCUtilities.GetShortStringForTime(upgradeTime));
								
								mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.gameObject.SetActive(true);
								
								mTraineeLevelUpgradeInfo.mUpgradeBtn.SetActive(true);
								
								// A free upgrade overrides both discounts. Otherwise the price
								// applies the event training discount first, else a positive group
								// coin discount, matching TrainToUpgrade.
								if(SCAcademyManager.Instance().CanUpgradeCharacterForFreeWithEntityId(mItemGameEnityID) == true || SCRevChefChallengeEventManager.Instance().IsEnabledRewardAcademyFreeUpgarade() == true)
								{
									mTraineeLevelUpgradeInfo.mAmtToUpgradeBtnTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FREE"));
								}
								else
								{
									int requiredAmt = 0;
									if(mNeedsUpgradeThroughChefHat == true)
									{
										requiredAmt = levelUpgradeInfo.GetRequiredChefHats();
									}
									else
									{
										requiredAmt = levelUpgradeInfo.GetRequiredCoins();
									}
									
									if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardAcademyTrainDiscount() == true)
									{
										requiredAmt -= SCRevChefChallengeEventManager.Instance().GetRewardPercentValue(requiredAmt);
									}
									else if(discounInfo != null && discounInfo.GetCoinDiscountPercent() > 0)
									{
										requiredAmt = requiredAmt * (100 - discounInfo.GetCoinDiscountPercent()) / 100;
									}
									
									
									mTraineeLevelUpgradeInfo.mAmtToUpgradeBtnTxt.SetText(string.Format("{0:n0}", requiredAmt));
								}
							}
						}
					}
					
					mTraineeLevelUpgradeInfo.mUpgradeEligiblityTxt.gameObject.SetActive(false);
				}
				else
				{
					// No upgrade info: every benefit and time detail is hidden.
					mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.gameObject.SetActive(false);
					mTraineeLevelUpgradeInfo.mUpgradeEligiblityTxt.gameObject.SetActive(false);
					mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(false);
					mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(false);
					mTraineeLevelUpgradeInfo.mBonusTxt.gameObject.SetActive(false);
				}
			}
			else
			{
				// Locked entity: the back face shows the hire prompt, a SHOW_ME button label and a
				// greyed portrait.
				mTraineeLevelUpgradeInfo.mUpgradeBenifitTxt.gameObject.SetActive(false);
				mTraineeLevelUpgradeInfo.m1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(false);
				mTraineeLevelUpgradeInfo.mAbove1stLevelBenifitInfo.mBenifitInfoHolder.SetActive(false);
				mTraineeLevelUpgradeInfo.mBonusTxt.gameObject.SetActive(false);
				mTraineeLevelUpgradeInfo.mRequiredUpgradeTimeTxt.gameObject.SetActive(false);
				mTraineeLevelUpgradeInfo.mUpgradeEligiblityTxt.gameObject.SetActive(false);
				
				mTraineeLevelUpgradeInfo.mTrainToLevelTxt.gameObject.SetActive(true);
				mTraineeLevelUpgradeInfo.mTrainToLevelTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("HIRE_IN_STAFF_STORE"));
				
				mTraineeLevelUpgradeInfo.mTraineeImg.gameObject.SetActive(true);
				
				mTraineeLevelUpgradeInfo.mHireBtnTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SHOW_ME"));
				UpdateProfileImage(mTraineeLevelUpgradeInfo.mTraineeImg, isEntityUnlocked);
			}
		}
		
		/// <summary>
		/// Tap handler for the background, also called by TrainToUpgrade to turn the card back to
		/// the front. The tutorial handler may veto the tap, and taps during an animation are
		/// ignored.
		/// </summary>
		public void FlipAcademyListItem()
		{
			if(SCTutorialManager.Instance().GetTutorialHandler().AcademyUICanHandleTap(3, mIndex) == false)
			{
				return;
			}
			
			if(mIsAnimating == false)
			{
				if(mIsShowingUpgradeInfo == true)
				{
					FlipFaces(mTraineeLevelUpgradeInfoHolder, mTraineeLevelInfoHolder);
					mIsShowingUpgradeInfo = false;
					
					((AcademyUIScene)mDelegate).HideArrow();
					SCTutorialManager.Instance().GetTutorialHandler().AcademyUITapCallback(4);
				}
				else
				{
					// An entity in training may not show its upgrade face; the card plays a short
					// shake instead.
					if(mNeedToShoweRemTime == false)
					{
						((AcademyUIScene)mDelegate).SetListItemInFocus(this);
						FlipFaces(mTraineeLevelInfoHolder, mTraineeLevelUpgradeInfoHolder);
						mIsShowingUpgradeInfo = true;
						
						((AcademyUIScene)mDelegate).HideArrow();
						SCTutorialManager.Instance().GetTutorialHandler().AcademyUITapCallback(4);
					}
					else
					{
						FlipNotAllowedAnim(mTraineeLevelInfoHolder);
					}
				}
			}
		}
		
		/// <summary>
		/// Acts only after the front pass has found next-level info. The arrow is hidden and the
		/// tutorial step reported even when training cannot start for lack of a slot or currency.
		/// </summary>
		private void OnClickAUpgradeBtn()
		{
			if(mListEntityLevelUpgradeInfo != null)
			{
				TrainToUpgrade();
				
				((AcademyUIScene)mDelegate).HideArrow();
				SCTutorialManager.Instance().GetTutorialHandler().AcademyUITapCallback(5);
			}
		}
		
		/// <summary>
		/// When the player pref asks for double taps and the speed-up is not free, the first tap
		/// arms mHasTappedOnceOnSpeedUp and shows a confirm hint. The second tap clears it and
		/// performs the speed-up. Free speed-ups act on a single tap.
		/// </summary>
		public void OnClickSpeedUpBtn()
		{
			if(mListEntityLevelUpgradeInfo != null)
			{
				if(PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer() == true && SCAcademyManager.Instance().CanUpgradeCharacterForFreeWithEntityId(mItemGameEnityID) == false && SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() == false)
				{
					if(mHasTappedOnceOnSpeedUp == true)
					{
						mHasTappedOnceOnSpeedUp = false;
						SpeedUpLevelUpgrade();
					}
					else
					{
						mHasTappedOnceOnSpeedUp = true;
						SCUtilities.ShowFlyingTextForObject(mTraineeLevelInfo.mSpeedUpBtn.gameObject, "TAP_TO_CONFIRM");
						AnimationManager.Instance().LoadGuideAnimationForElement(mTraineeLevelInfo.mSpeedUpBtn.gameObject, "guide/button_resize_anim");
					}
				}
				else
				{
					SpeedUpLevelUpgrade();
				}
			}
		}
		
		/// <summary>
		/// Opens the staff store on tab 0 for chefs or tab 1 for waiters, with this entity
		/// preselected. Other tabs only close the dialog.
		/// </summary>
		public void OnClickHireBtn()
		{
			if(mListItemTabName == AcademyUITabNames.eAcademyUITabChef)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStaffsScene(0, (uint)mItemGameEnityID);
			}
			else if(mListItemTabName == AcademyUITabNames.eAcademyUITabWaiter)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStaffsScene(1, (uint)mItemGameEnityID);
			}
			((AcademyUIScene)mDelegate).CloseDialog();
		}
		
		/// <summary>
		/// Starts training for the next level: find a free slot, price it, check funds, claim the
		/// slot, refresh the list, then spend. With no free slot it opens the training progress
		/// dialog. When funds are short it opens the chef-hat store or an out-of-currency dialog
		/// and stops.
		/// </summary>
		private void TrainToUpgrade()
		{
			int reqSlot = SCAcademyManager.Instance().GetAvailableSlotIndex();
			if(reqSlot < 0)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowAcademyTrainingProgressDialog();
			}
			else
			{
				if(mListEntityLevelUpgradeInfo != null)
				{
					// The charge follows the same rules as the displayed price: event training
					// discount first, else a positive group coin discount, then zero if the
					// upgrade is free.
					int reqAmt = mListEntityLevelUpgradeInfo.GetRequiredCoins();
					
					if(mNeedsUpgradeThroughChefHat == true)
					{
						reqAmt = mListEntityLevelUpgradeInfo.GetRequiredChefHats();
					}
					
					
					if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardAcademyTrainDiscount() == true)
					{
						reqAmt -= SCRevChefChallengeEventManager.Instance().GetRewardPercentValue(reqAmt);
					}
					else if(SCAcademyOfferManager.Instance.DoesOfferExistsForType(mOfferGroupType) == true)
					{
						SCDiscountInfo discounInfo = SCAcademyOfferManager.Instance.GetDiscountInfoForGroupType(mOfferGroupType);
						if(discounInfo != null && discounInfo.GetCoinDiscountPercent()>0)
						{
							reqAmt = reqAmt * (100 - discounInfo.GetCoinDiscountPercent()) / 100;
						}
					}
					
					
					if(SCAcademyManager.Instance().CanUpgradeCharacterForFreeWithEntityId(mItemGameEnityID) == true || SCRevChefChallengeEventManager.Instance().IsEnabledRewardAcademyFreeUpgarade() == true)
					{
						reqAmt = 0;
					}
					
					bool canProceedTraining = true;
					if(mNeedsUpgradeThroughChefHat == true)
					{
						// Chef hats are read with argument 1, the same argument SpendChefHats
						// receives below.
						int availableChefHatCount = SCUserDetailsManager.Instance.GetChefHats(1);
						if(availableChefHatCount < reqAmt)
						{
							canProceedTraining = false;
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyChefHats);
						}
					}
					else
					{
						if(SCUserDetailsManager.Instance.GetCoinsCount() < reqAmt)
						{
							canProceedTraining = false;
							// The buy callback reruns this whole method after a purchase.
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins, (uint)reqAmt, new Neuron.CSelectorWithParam(OutOfCurrencyDialogBuyDelegate), null);
						}
					}
					
					if(canProceedTraining == true)
					{
						SCAcademySlotInfo slotInfo = SCAcademyManager.Instance().GetSlotInfoForEnityId(mItemGameEnityID);
						// Skips everything if the entity already holds a slot. reqSlot is
						// non-negative here, given the check above.
						if(slotInfo == null && reqSlot >= 0)
						{
							slotInfo = SCAcademyManager.Instance().GetSlotInfoForIndex(reqSlot);
							// Resets the slot before filling it, so nothing from its previous
							// occupant remains. The duration stored is the time-discounted one,
							// which Update and the speed-up read later.
							slotInfo.ResetSlotInfo();
							slotInfo.SetUpgradingEntityId(mItemGameEnityID);
							slotInfo.SetUpgradeStartTime(SCGameTimeManager.Instance().GetCurrentTime());
							
							int upgradeTime = mListEntityLevelUpgradeInfo.GetUpgradeTime();
							
							SCDiscountInfo discounInfo = null;
							if(SCAcademyOfferManager.Instance.DoesOfferExistsForType(mOfferGroupType) == true)
							{
								discounInfo = SCAcademyOfferManager.Instance.GetDiscountInfoForGroupType(mOfferGroupType);
							}
							
							if(discounInfo != null && discounInfo.GetTimeDiscountPercent() > 0)
							{
								upgradeTime = upgradeTime * (100 - discounInfo.GetTimeDiscountPercent()) / 100;
							}
							slotInfo.SetUpgradeDuration(upgradeTime);
							
							((AcademyUIScene)mDelegate).AlotUISlot(reqSlot, mItemGameEnityID);
							
							SCAcademyManager.Instance().RemoveCharacterWithEntityId((uint)mItemGameEnityID);
							
							// UpdateUI now finds the slot and shows the countdown.
							// FlipAcademyListItem then turns the card to the front, since the
							// upgrade button sits on the back face.
							UpdateUI();
							FlipAcademyListItem();
							
							//refreshing the other waiters so they show their busy text
							if(mListItemTabName == AcademyUITabNames.eAcademyUITabWaiter &&
							   SCAcademyManager.Instance().CanTrainWaiter(mItemGameEnityID) == false)
							{
								if(mItemGameEnityID != (int)SCGameEntityId.eSCGameEntityIdDefaultWaiter)
								{
									((AcademyUIScene)mDelegate).UpdateListItemWithEnityID((int)SCGameEntityId.eSCGameEntityIdDefaultWaiter);
								}
								if(mItemGameEnityID != (int)SCGameEntityId.eSCGameEntityIdFatWaiter)
								{
									((AcademyUIScene)mDelegate).UpdateListItemWithEnityID((int)SCGameEntityId.eSCGameEntityIdFatWaiter);
								}
								if(mItemGameEnityID != (int)SCGameEntityId.eSCGameEntityIdThirdWaiter)
								{
									((AcademyUIScene)mDelegate).UpdateListItemWithEnityID((int)SCGameEntityId.eSCGameEntityIdThirdWaiter);
								}

							}
							
							// Ids 6007 and 6019 refresh each other's item when CanTrainGardener
							// reports false. 6019 matches on any tab, but 6007 only on the Other
							// tab.
							if((mListItemTabName == AcademyUITabNames.eAcademyUITabOther && mItemGameEnityID == 6007) || mItemGameEnityID == 6019)
							{
								if(SCAcademyManager.Instance().CanTrainGardener() == false)
								{
									if(mItemGameEnityID == 6007)
									{
										((AcademyUIScene)mDelegate).UpdateListItemWithEnityID(6019);
									}
									else if(mItemGameEnityID == 6019)
									{
										((AcademyUIScene)mDelegate).UpdateListItemWithEnityID(6007);
									}
								}
							}
							
							// Currency is spent after the slot and UI updates, together with the
							// matching analytics event; reqAmt is zero for free upgrades.
							if(mNeedsUpgradeThroughChefHat == true)
							{
								SCUserDetailsManager.Instance.SpendChefHats(1, reqAmt);
								SendChefHatSinkEventForCharUpgrade((uint)mItemGameEnityID, reqAmt);
							}
							else
							{
								SCUserDetailsManager.Instance.SpendCoins(reqAmt);
								SendCoinSinkEventForCharUpgrade((uint)mItemGameEnityID, reqAmt);
							}
							
							// The event's free-upgrade counter advances only when the event, not
							// the academy manager, made this upgrade free.
							if(SCAcademyManager.Instance().CanUpgradeCharacterForFreeWithEntityId(mItemGameEnityID) == false && SCRevChefChallengeEventManager.Instance().IsEnabledRewardAcademyFreeUpgarade() == true)
							{
								SCRevChefChallengeEventManager.Instance().AddToAcademyFreeUpgaradeCount();
							}
							
							SCGameObjectManager.Instance.CheckAndShowAcademyProfilePic();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Ignores its argument. After a 0.2 second delay the full training flow reruns,
		/// re-checking the slot, price and funds.
		/// </summary>
		public void OutOfCurrencyDialogBuyDelegate(object inObject)
		{
			LeanTween.delayedCall(0.2f, delegate() {
				TrainToUpgrade();
			});
		}
		
		/// <summary>
		/// Finishes a running training early for cash. The cost is recomputed from the slot's
		/// remaining time and zeroed when free; short cash opens the cash store. On success it may
		/// queue a VIP money-back reward, spends the cash, logs it, then levels the entity up after
		/// a delay.
		/// </summary>
		public void SpeedUpLevelUpgrade()
		{
			SCGameEntity listItemGameEnity = (SCGameEntity)itemData;
			
			if(mListEntityLevelUpgradeInfo != null && mIsShowingCompletionDialog == false)
			{
				SCAcademySlotInfo slotInfo = SCAcademyManager.Instance().GetSlotInfoForEnityId(mItemGameEnityID);
				if(slotInfo != null)
				{
					double currTime = SCGameTimeManager.Instance().GetCurrentTime();
					double timePassed = currTime - slotInfo.GetUpgradeStartTime();
					double remTime = slotInfo.GetUpgradeDuration() - timePassed;
					
					int speedUpCash = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)remTime, SCTimeLinearType.eSCPurposeGeneral);
					if(SCAcademyManager.Instance().CanUpgradeCharacterForFreeWithEntityId(mItemGameEnityID) == true || SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() == true)
					{
						speedUpCash = 0;
					}
					
					if(SCUserDetailsManager.Instance.GetCashCount() >= speedUpCash)
					{
						SCAcademySlotInfo trainingSlotInfo = SCAcademyManager.Instance().GetSlotInfoForEnityId(mItemGameEnityID);
						if(trainingSlotInfo != null)
						{
							bool isVIPMoneyBack = false;
							// VIP money back applies only to a paid speed-up. Its amount comes
							// from the VIP manager for this cost and is credited through the first
							// collectible in the returned list; if the list is empty, nothing is
							// queued.
							if(SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.mSpeedUpTimeMoneyBack) && speedUpCash > 0)
							{
								int vipMoneyBack = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), speedUpCash);
								SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
								
								List<SCGameEntity> collectibleList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 7);
								if(collectibleList.Count > 0)
								{
									SCGameEntity vipMoneyBackGivingCollectible = collectibleList[0];
									if(vipMoneyBackGivingCollectible != null)
									{
										SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(vipMoneyBackGivingCollectible.GetEntityID(), vipMoneyBack, false);
										SCVIPManager.Instance.SetIsVIPRewardCollected(false);
										
										isVIPMoneyBack = true;
										userInterfaceScene.ShowVIPMoneyBackDialog(vipMoneyBackGivingCollectible.GetEntityID(), vipMoneyBack, false);
									}
								}
							}
							
							// Cash is spent even when speedUpCash is zero, in which case nothing is
							// deducted.
							SCUserDetailsManager.Instance.SpendCash(speedUpCash, true);
							if(SCAcademyManager.Instance().CanUpgradeCharacterForFreeWithEntityId(mItemGameEnityID) == false && SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() == true)
							{
								SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();
							}
							// The cash sink event is sent with the final cost, including zero for
							// a free speed-up.
							SCEventManager.Instance.SendCashSinksByLevelEvent((int)SCEventCashSinksByLevel.eSCEventCashSinksByLevelAttributeSinkAcademyUpgradeSpeedUp, speedUpCash);
							
							((AcademyUIScene)mDelegate).HideArrow();
							SCTutorialManager.Instance().GetTutorialHandler().AcademyUITapCallback(6);
							
							// When the money-back dialog was shown, the level-up waits 0.2
							// seconds; otherwise it runs on the next delayed-call tick.
							float delay = 0f;
							if(isVIPMoneyBack == true)
							{
								delay = 0.2f;
							}
							
							// Set before the delayed call, so any later speed-up request on this
							// item is rejected, including a second tap in the delay window.
							mIsShowingCompletionDialog = true;
							LeanTween.delayedCall(delay, delegate()
							{
								SCAcademyManager.Instance().UpgradeCharacterEntityToNextLevel(mItemGameEnityID);
							});
						}
					}
					else
					{
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
					}
				}
			}
		}
		
		/// <summary>
		/// Loads the portrait for this entity id. It applies the StencilGrey material when locked
		/// and clears the material otherwise, so a reused item does not stay grey.
		/// </summary>
		private void UpdateProfileImage(Image inImage, bool isUnlocked)
		{
			string profileImagePath = SCAcademyManager.Instance().GetAcademyProfileImagePathForID((uint)mItemGameEnityID);
			UIUtilities.FillImage(inImage, profileImagePath);
			
			if(isUnlocked == false)
			{
				Material kGreyMaterial = Resources.Load<Material>("Materials/StencilGrey");
				inImage.material = kGreyMaterial;
			}
			else
			{
				inImage.material = null;
			}
		}
		
		/// <summary>
		/// Plays the page flip from one face to the other. It does nothing while another animation
		/// runs; the completion callback releases the guard.
		/// </summary>
		private void FlipFaces(GameObject inFrontface, GameObject inBackface)
		{
			if(mIsAnimating == false)
			{
				mIsAnimating = true;
				UIUtilities.PlayFlipPageAnim(inFrontface, inBackface, mRotationAngle, delegate{
					mIsAnimating = false;
				});
			}
		}
		
		/// <summary>
		/// Plays the refusal shake at a third of the flip angle, guarded the same way as FlipFaces.
		/// </summary>
		private void FlipNotAllowedAnim(GameObject inFlipObj)
		{
			if(mIsAnimating == false)
			{
				mIsAnimating = true;
				UIUtilities.PlayFlipNotAllowedAnim(inFlipObj, mRotationAngle/3.0f, delegate{
					mIsAnimating = false;
				});
			}
		}
		
		/// <summary>
		/// Maps the entity's subtype to a coin-sink analytics attribute. Bartenders and singers are
		/// reported under the waiter attribute; subtypes not listed send no event.
		/// </summary>
		public void SendCoinSinkEventForCharUpgrade(uint entityId, int coinsSpent)
		{
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity(entityId);
			switch(gameEntity.GetEntitySubType())
			{
			case (uint)SCActorSubTypes.eSCActorTypeFemaleChef:
			case (uint)SCActorSubTypes.eSCActorTypeMaleChef:
				SCEventManager.Instance.SendCoinSinksByLevelEvent((int)SCEventCoinSinksByLevel.eSCEventCoinSinksByLevelAttributeSinkAcademyChefLevelUp, coinsSpent);
				break;
			case (uint)SCActorSubTypes.eSCActorTypeFemaleLineCook:
			case (uint)SCActorSubTypes.eSCActorTypeMaleLineCook:
			case (uint)SCActorSubTypes.eSCActorTypeCleaner:
				SCEventManager.Instance.SendCoinSinksByLevelEvent((int)SCEventCoinSinksByLevel.eSCEventCoinSinksByLevelAttributeSinkAcademyJnrChefLevelUp, coinsSpent);
				break;
			case (uint)SCActorSubTypes.eSCActorTypeWaiter:
				SCEventManager.Instance.SendCoinSinksByLevelEvent((int)SCEventCoinSinksByLevel.eSCEventCoinSinksByLevelAttributeSinkAcademyWaiterLevelUp, coinsSpent);
				break;
			case (uint)SCActorSubTypes.eSCActorTypeGardener:
				SCEventManager.Instance.SendCoinSinksByLevelEvent((int)SCEventCoinSinksByLevel.eSCEventCoinSinksByLevelAttributeSinkAcademyGardenerLevelUp, coinsSpent);
				break;
			case (uint)SCActorSubTypes.eSCActorTypeDeliveryGuy:
				SCEventManager.Instance.SendCoinSinksByLevelEvent((int)SCEventCoinSinksByLevel.eSCEventCoinSinksByLevelAttributeSinkAcademyOtherCharLevelUp, coinsSpent);
				break;
			case (uint)SCActorSubTypes.eSCActorTypeBarTender:
			case (uint)SCActorSubTypes.eSCActorTypeSinger:
				SCEventManager.Instance.SendCoinSinksByLevelEvent((int)SCEventCoinSinksByLevel.eSCEventCoinSinksByLevelAttributeSinkAcademyWaiterLevelUp, coinsSpent);
				break;
			}
		}
		
		/// <summary>
		/// Only the three ids listed here produce a chef-hat sink event; any other id spends hats
		/// without one.
		/// </summary>
		private void SendChefHatSinkEventForCharUpgrade(uint entityId, int chefHatCount)
		{
			switch(entityId) {
			case 6019:
				
				SCEventManager.Instance.SendChefHatSinksByLevelEvent((int)SCChefhatSinksByLevel.eSCEventChefHatSinkByLevelAttributeSourceSinkAcademyGarderner2LevelUp, chefHatCount);
				break;
			case (int)SCGameEntityId.eSCGameEntityIdGardenWaiter:
				SCEventManager.Instance.SendChefHatSinksByLevelEvent((int)SCChefhatSinksByLevel.eSCEventChefHatSinkByLevelAttributeSourceSinkAcademyGardenWaiterLevelUp, chefHatCount);
				break;
			case (int)SCGameEntityId.eSCGameEntityIdPoolPartyWaiter:
				SCEventManager.Instance.SendChefHatSinksByLevelEvent((int)SCChefhatSinksByLevel.eSCEventChefHatSinkByLevelAttributeSourceSinkAcademyPoolPartyWaiterLevelUp, chefHatCount);
				break;
			}
			
		}
		
	}
}
