/*
 * Runs the dialog shown after a video ad. SetupScene decides the reward and displays it, and
 * crediting happens later when the dialog is confirmed or closed. SetupScene stores its choice in
 * the mRandomRwd fields, either a store goodies reward, a first-of-day cash reward, or a weighted
 * random reward from GetRandomReward. CreditRewardForWatchingVideoAd later increments the daily ad
 * counters and hands the stored reward to GiftRandomReward. GiftRandomReward queues a collectible
 * and shows a collect dialog. It also adds the amount to the running video-ad reward totals, which
 * GetRewardType reads the next time to favour the least-filled reward kinds. Because of this,
 * SetupScene must run before crediting, and SetVideoAdType must be called before crediting.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace StarChef
{
	public class VideoAdEndDialog : DialogScene
	{
		/// <summary>
		/// These are the values compared against mVideoAdType. Any other value, including the
		/// default 0, makes crediting increment nothing.
		/// </summary>
		private const int VIDEO_AD_TYPE_SUPERSONIC = 4;
		private const int VIDEO_AD_TYPE_FACEBOOK = 5;
		private const int VIDEO_AD_TYPE_ADMOB = 6;

		private const int VIDEO_AD_PLACEMENT_COOKING_TV = 1;
		private const int VIDEO_AD_PLACEMENT_STORE = 2;

		/// <summary>
		/// These are the values held in mRandomRwdType. The random fallback in GetRandomReward
		/// draws from the range 2 through 5, so that range depends on these numbers staying
		/// consecutive.
		/// </summary>
		private const int SC_REWARD_TYPE_COIN = 2;
		private const int SC_REWARD_TYPE_GOODIES = 3;
		private const int SC_REWARD_TYPE_CHEFHATS = 4;
		private const int SC_REWARD_TYPE_RECIPE_OR_INGREDIENTS = 5;
		private const int SC_REWARD_TYPE_INGREDIENTS = 6;

		private const int COLLECTIBLE_SUBTYPE_CASH = 7;
		private const int COLLECTIBLE_SUBTYPE_COINS = 8;
		private const int COLLECTIBLE_SUBTYPE_GOODIES = 9;

		/// <summary>
		/// These are reward kinds reported in analytics events, and they are separate from the
		/// SC_REWARD_TYPE values used internally.
		/// </summary>
		private const int SS_CASH_REWARD = 1;
		private const int SS_COINS_REWARD = 2;
		private const int SS_GOODIES_REWARD = 3;
		private const int SS_RECIPE_REWARD = 4;
		private const int SS_CHEFHAT_REWARD = 5;
		private const int SS_WOODEN_CABINET_RECIPES_REWARD = 6;
		private const int SS_INGREDIENT_REWARD = 7;

		private const int CHEFHAT_SOURCE_STOREREWARD = 1;
		private const int CHEFHAT_SOURCE_LVL_SSTREWARD = 8;
		private const int SS_REWARD_VIEW_GOODIE = 4;

		private const int SC_GIFT_ITEM_TYPE_INGREDIENT = 5;

		public Text mVidAdBeginHeader;
		public Text mVidAdBeginDesc;
		public Text mVidAdPlayText;
		public Text mVidAdBeginCash;
		public Image mGiftIcon;
		public GameObject mGlowAnimation;
		public GameObject mMysteryGift;
		public GameObject mCloseButton;

		public Button mOkButton;
		
		/// <summary>
		/// This is set through SetVideoAdType and read only when crediting.
		/// </summary>
		private int mVideoAdType;
		/// <summary>
		/// A value of -1 means no typed reward was chosen. SetupScene treats -1 as the cash case
		/// and shows the icon path it set.
		/// </summary>
		private int mRandomRwdType;
		private int mRandomRwdCount;
		/// <summary>
		/// This holds a chef hats info id, or a game entity id for recipe, farm item and ingredient
		/// rewards. It is 0 when unused.
		/// </summary>
		private int mRandomRwdItemId;

		public override void Awake()
		{
			base.Awake();

			// Awake resets the reward state so that a fresh dialog starts in the no-reward state.
			mVideoAdType = 0;
			mRandomRwdType = -1;
			mRandomRwdCount = 0;
			mRandomRwdItemId = 0;
		}

		/// <summary>
		/// Only the OK button is wired here. Closing goes through the CloseDialog override, which
		/// also credits the reward.
		/// </summary>
		private void Start()
		{
			mOkButton.onClick.AddListener(OnOkButtonTapped);
		}

		public void SetVideoAdType(int inType)
		{
			mVideoAdType = inType;
		}

		private int GetVideoAdType()
		{
			return mVideoAdType;
		}

		/// <summary>
		/// SetupScene runs before crediting, so the daily counters it reads do not yet include the
		/// ad that was just watched.
		/// </summary>
		public override void SetupScene()
		{
			base.SetupScene();

			string iconPath = string.Empty;

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mVidAdBeginDesc, "vid_ad_end_dec");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mVidAdPlayText, "vid_ad_end_ply");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mVidAdBeginCash, "vid_ad_end_csh", true, false, false);

			int rewardCount = 0;
			
			mMysteryGift.SetActive(false);
			mGiftIcon.gameObject.SetActive(true);
			mGiftIcon.gameObject.RemoveAllChilds();

			// A multiplier of 0 means no VIP ad-reward benefit. A positive value scales the
			// counts; for example, 40 goodies with a multiplier of 2 shows 80.
			int vipMultiplier = 0;
			if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eAdsReward))
			{
				vipMultiplier = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eAdsReward);
			}

			// Store placement always gives goodies sized for the player's level. This branch does
			// not consult the random reward logic.
			if (SCUserDetailsManager.Instance.GetVideoAdPlacement() == VIDEO_AD_PLACEMENT_STORE)
			{
				mRandomRwdType = SC_REWARD_TYPE_GOODIES;
				// The chained assignment seeds both variables. rewardCount is assigned again after
				// the VIP scaling, so the scaled value is what gets shown.
				rewardCount = mRandomRwdCount = SCVideoRewardConfigManager.Instance().GetStoreGoodyRwdCntForLvl((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());

				if (vipMultiplier > 0)
				{
					mRandomRwdCount *= vipMultiplier;
				}
				rewardCount = mRandomRwdCount;
			}
			else if (SCUserDetailsManager.Instance.GetSuperSonicAdCountPerDay() + SCUserDetailsManager.Instance.GetAdMobRewardedVideoAdCountPerDay() == 0)
			{
				iconPath = "assets/images/ui_graphics/gameplay_scene/cash_pack_0003.png";
				rewardCount = (int)SCFestiveRewardConfigManager.Instance.GetVideoRewardCashCount();
				
				if (vipMultiplier > 0)
				{
					rewardCount *= vipMultiplier;
				}
			}
			else
			{
				// GetRandomReward fills mRandomRwdType, mRandomRwdCount and, where relevant,
				// mRandomRwdItemId. GiftRandomReward later credits exactly these values.
				GetRandomReward();
				rewardCount = mRandomRwdCount;
			}

			
			// The icon follows the chosen type. Only the -1 case uses the iconPath set above,
			// which is the cash pack path.
			if (mRandomRwdType == -1)
			{
				UIUtilities.FillImage(mGiftIcon, iconPath, null, "gen_texture/");

			}
			else if (mRandomRwdType == SC_REWARD_TYPE_COIN)
			{
				iconPath = "assets/images/ui_graphics/gameplay_scene/coin_pack_0003.png";
				UIUtilities.FillImage(mGiftIcon, iconPath, null, "gen_texture/");


			}
			else if (mRandomRwdType == SC_REWARD_TYPE_GOODIES)
			{
				iconPath = "assets/images/ui_graphics/gameplay_scene/goodies_pack_0003.png";
				UIUtilities.FillImage(mGiftIcon, iconPath, null, "gen_texture/");

			}
			else if (mRandomRwdType == SC_REWARD_TYPE_CHEFHATS)
			{
				// If no chef hats info matches the id, iconPath stays as it was before this
				// branch.
				SCChefHatsInfo chefHatsInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId(mRandomRwdItemId);
				
				if (chefHatsInfo != null)
				{
					iconPath = chefHatsInfo.GetIconPath();
				}

				UIUtilities.FillImage(mGiftIcon, iconPath, null, "gen_texture/");
			}
			else if (mRandomRwdType == SC_REWARD_TYPE_RECIPE_OR_INGREDIENTS)
			{
				// Recipes and ingredient-like entities are drawn by the game object manager
				// instead of from a file path. For other entity types, or an unknown id, the icon
				// is left empty.
				SCGameEntity rewardGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)mRandomRwdItemId);
				if (rewardGameEntity != null)
				{
					if(rewardGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
					{
						SCGameObjectManager.Instance.FillItemForElement(mGiftIcon, SCGameEntityTypes.eSCGameEntityTypeRecipe, (int)rewardGameEntity.GetEntityID());
					}
					else if(rewardGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems || rewardGameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeIngredients)
					{
						SCGameObjectManager.Instance.FillItemForElement(mGiftIcon, rewardGameEntity.GetEntityType(), (int)rewardGameEntity.GetEntityID());
					}
				}
			}

			//Update the desc text if the total video ads count reached max -1
			int maxVideoAdToPlayPerDay = SCVideoAdManager.Instance.GetSuperSonicAdCountPerday() + SCVideoAdManager.Instance.GetAdMobRewardedVideoAdCountPerDay();
			// The store counter is included here. For example, a combined limit of 10 with 9 ads
			// already counted swaps in the second description.
			if (SCUserDetailsManager.Instance.GetSuperSonicAdCountPerDay() + SCUserDetailsManager.Instance.GetSuperSonicStoreAdCountPerDay() + SCUserDetailsManager.Instance.GetAdMobRewardedVideoAdCountPerDay() == maxVideoAdToPlayPerDay -1) 
			{
				mVidAdBeginDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VID_AD_END_DESC_2", string.Empty));
			}

			//Set the cash value
			if (mVidAdBeginCash != null)
			{
				// The amount label is filled in but kept hidden. The value stays ready if
				// something later activates the label.
				mVidAdBeginCash.gameObject.SetActive(false);
				mVidAdBeginCash.SetText("+" + rewardCount.ToString());
			}
			
			// The close button is hidden, but CloseDialog still credits the reward if it is called
			// another way.
			mCloseButton.SetActive(false);
		}

		/// <summary>
		/// This calls base.CloseDialog directly rather than the override. Tapping OK therefore
		/// credits the reward once instead of twice.
		/// </summary>
		public void OnOkButtonTapped()
		{
			CreditRewardForWatchingVideoAd();

			// After crediting, the terrain TV is re-checked so that it reappears if more ads are
			// allowed today.
			SCVideoAdManager.Instance.CheckAndShowVideoAdTVInTerrain();
			
			base.CloseDialog();
		}

		/// <summary>
		/// Any other way of closing the dialog also credits the reward, so the reward is not lost
		/// when the dialog is dismissed without tapping OK.
		/// </summary>
		public override void CloseDialog()
		{
			CreditRewardForWatchingVideoAd();
			SCVideoAdManager.Instance.CheckAndShowVideoAdTVInTerrain();

			base.CloseDialog();
		}

		public void SetTextForVideoAdHeader(bool success)
		{
			if(success)
			{
				// The configured text is applied first for styling. The localized string set on
				// the next line decides the final header text.
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mVidAdBeginHeader, "vid_ad_end_hdr");
				mVidAdBeginHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VID_AD_END_HDR", string.Empty));
			}
			else
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mVidAdBeginHeader, "vid_ad_fail_hdr");
				mVidAdBeginHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VID_AD_FAIL_HDR", string.Empty));
			}
		}

		public void CreditRewardForWatchingVideoAd()
		{
			// The stored video-ad reward state is reset to none at the start of every credit call,
			// even when mVideoAdType matches no branch below.
			SCUserDetailsManager.Instance.SetUserVideoAdRewardDetails(eSCVideo.eSCVideoAdNone, false);

			// SuperSonic and AdMob share this path, but their counters differ. In store placement,
			// SuperSonic increments the store counter while AdMob still increments its normal
			// counter.
			if (mVideoAdType == VIDEO_AD_TYPE_SUPERSONIC || mVideoAdType == VIDEO_AD_TYPE_ADMOB)
			{
				if(mVideoAdType == VIDEO_AD_TYPE_SUPERSONIC)
				{
					if(SCUserDetailsManager.Instance.GetVideoAdPlacement() == VIDEO_AD_PLACEMENT_STORE)
					{
						SCUserDetailsManager.Instance.SetSuperSonicStoreAdCountPerDay(SCUserDetailsManager.Instance.GetSuperSonicStoreAdCountPerDay() + 1);
					}
					else
					{
						SCUserDetailsManager.Instance.SetSuperSonicAdCountPerDay(SCUserDetailsManager.Instance.GetSuperSonicAdCountPerDay() + 1);
					}
				}
				
				if(mVideoAdType == VIDEO_AD_TYPE_ADMOB)
				{
					SCUserDetailsManager.Instance.SetAdMobRewardedVideoAdCountPerDay(SCUserDetailsManager.Instance.GetAdMobRewardedVideoAdCountPerDay() + 1);
				}
				
				// In store placement the reward is always the goodies amount chosen in SetupScene,
				// and no first-of-day cash reward is given.
				if(SCUserDetailsManager.Instance.GetVideoAdPlacement() == VIDEO_AD_PLACEMENT_STORE)
				{
					SCEventManager.Instance.SendVideoViewCountEvent(VIDEO_AD_PLACEMENT_STORE, SCUserDetailsManager.Instance.GetSuperSonicStoreAdCountPerDay());
					
					GiftRandomReward();
					
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowIngredientSceneVideoAd();
				}
				else
				{
					//For the first impression of the day show cash
					if (SCUserDetailsManager.Instance.GetSuperSonicAdCountPerDay() + SCUserDetailsManager.Instance.GetAdMobRewardedVideoAdCountPerDay() == 1)
					{

						//Defer the rewarding cash till the reward collected to sync the currency display
						int rewardCashCount = (int)SCFestiveRewardConfigManager.Instance.GetVideoRewardCashCount();

						int vipMultiplier = 0;
						if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eAdsReward))
						{
							vipMultiplier = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eAdsReward);
							if (vipMultiplier > 0)
							{
								rewardCashCount *= vipMultiplier;
							}
						}

						SCUserInterfaceScene uiScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
						// Cash is credited through the first cash collectible entity. If there is
						// none, no cash is queued, but the event below is still sent.
						List<SCGameEntity> collectibleEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, COLLECTIBLE_SUBTYPE_CASH);

						if (collectibleEntities.Count > 0)
						{
							var collectibleEntity = collectibleEntities[0];

							if (collectibleEntity != null)
							{
								SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(collectibleEntity.GetEntityID(), rewardCashCount);

								//Show vip money back dialog instead of video ad rewards dialog.
								if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eAdsReward))
								{
									SCVIPManager.Instance.SetIsVIPRewardCollected(false);
									uiScene.ShowVIPMoneyBackDialog(collectibleEntity.GetEntityID(), rewardCashCount, true);
								}
								else
								{
									uiScene.ShowVideoAdRewardCollectDialog(collectibleEntity.GetEntityID(), rewardCashCount);
								}
							}
						}

						SCEventManager.Instance.SendSuperSonicVideoAdRewardEvent(SS_CASH_REWARD, rewardCashCount);
					}
					else
					{
						GiftRandomReward();
					}

					// This view-count event reports the SuperSonic counter only, even when the ad
					// came from AdMob.
					SCEventManager.Instance.SendVideoViewCountEvent(VIDEO_AD_PLACEMENT_COOKING_TV, SCUserDetailsManager.Instance.GetSuperSonicAdCountPerDay());
				}
			}
			else if(mVideoAdType == VIDEO_AD_TYPE_FACEBOOK)
			{
				// The Facebook reward is gifted before its counter is incremented. The SuperSonic
				// and AdMob counters are left untouched.
				GiftRandomReward();
				SCUserDetailsManager.Instance.SetFBRewardedVideoAdCountPerDay(SCUserDetailsManager.Instance.GetFBRewardedVideoAdCountPerDay() + 1);

				SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowIngredientSceneVideoAd();
			}
		}

		/// <summary>
		/// GetRandomReward picks the reward type through GetRewardType, then sizes the reward with
		/// VIP scaling. When the ingredient or recipe capacity would overflow, it falls back to
		/// ingredients or coins. The result is stored only in fields.
		/// </summary>
		public void GetRandomReward()
		{
			// videoAdInfo is used only by the chef hats branch, where it supplies the probability
			// table id.
			SCVideoAdInfo videoAdInfo = SCFestiveRewardConfigManager.Instance.GetVideoAdInfoForLevel((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
			
			mRandomRwdType = GetRewardType();

			int vipMultiplier = 0;
			if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eAdsReward))
			{
				vipMultiplier = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eAdsReward);
			}

			if(mRandomRwdType == -1)
			{
				//Generate a random reward from coins, goodies, chefhat or recipe
				mRandomRwdType = UnityEngine.Random.Range(SC_REWARD_TYPE_COIN, SC_REWARD_TYPE_RECIPE_OR_INGREDIENTS + 1);
			}

			if(mRandomRwdType == SC_REWARD_TYPE_COIN)
			{
				mRandomRwdCount = (int)SCFestiveRewardConfigManager.Instance.GetVideoRewardCoinsCount();

				if (vipMultiplier > 0)
				{
					mRandomRwdCount *= vipMultiplier;
				}
			}
			else if(mRandomRwdType == SC_REWARD_TYPE_GOODIES)
			{
				mRandomRwdCount = (int)SCFestiveRewardConfigManager.Instance.GetVideoRewardGoodiesCount();

				if (vipMultiplier > 0)
				{
					mRandomRwdCount *= vipMultiplier;
				}
			}
			else if(mRandomRwdType == SC_REWARD_TYPE_CHEFHATS)
			{
				// If no chef hats item can be drawn from the probability table, the reward falls
				// back to level coins below.
				SCRewardProbabilityInfo rewardProbabilityInfo = SCChefHatsConfigManager.Instance.GetChefHatsRewardProbabilityInfoWithId(videoAdInfo.mChefHatsRewardProbabilityId);
				SCRewardItemInfo rewardItemInfo = SCUserDetailsManager.Instance.GetChefHatsRewardItemInfo(rewardProbabilityInfo);

				if(rewardItemInfo != null)
				{
					mRandomRwdItemId = rewardItemInfo.GetId();
					mRandomRwdCount = rewardItemInfo.GetAmount();

					if (vipMultiplier > 0)
					{
						mRandomRwdCount *= vipMultiplier;
					}
				}
				else
				{
					//change the reward type to current level coins
					mRandomRwdType = SC_REWARD_TYPE_COIN;
					mRandomRwdCount = (int)SCFestiveRewardConfigManager.Instance.GetVideoRewardCoinsCount();

					if (vipMultiplier > 0)
					{
						mRandomRwdCount *= vipMultiplier;
					}
				}
			}
			else if(mRandomRwdType == SC_REWARD_TYPE_RECIPE_OR_INGREDIENTS)
			{
				// The recipe or ingredient candidate is a random entry from the login bonus reward
				// list. If that list is empty, mRandomRwdItemId keeps its earlier value.
				List<int> giftItemIds = SCLoginBonusManager.Instance.GetBonusRewardList();
				int giftItemIdslen    = giftItemIds.Count;
				
				if(giftItemIdslen > 0)
				{
					int rndNum        = UnityEngine.Random.Range(0,giftItemIdslen);
					mRandomRwdItemId  = giftItemIds[rndNum];
				}

				// For recipes and farm items, the reward is refused when it would exceed capacity.
				// For example, 19 available recipes, a maximum of 20 and a multiplier of 2 give 21
				// > 20, so it switches to ingredients or coins.
				if(mRandomRwdItemId > 0)
				{
					int availableRecipeCount = 0;
					int maxAvailableRecipe   = 0;
					int finalRecipeCount     = 0;
					bool bCanGiveReward      = false;
					
					SCGameEntity giftItemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)mRandomRwdItemId);
					SCGameEntityTypes giftItemType = giftItemEntity.GetEntityType();
					
					if(giftItemType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
					{
						availableRecipeCount  = SCGameStateManager.Instance.GetAvailableRecipeCount();
						maxAvailableRecipe    = SCGameStateManager.Instance.GetMaxAvailableRecipeCount();
						mRandomRwdCount = 1;
						
						if (vipMultiplier > 0)
						{
							mRandomRwdCount *= vipMultiplier;
						}
						
						finalRecipeCount      = availableRecipeCount + (mRandomRwdCount);
						bCanGiveReward        = (finalRecipeCount <= maxAvailableRecipe);
						
					}
					else if(giftItemType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
					{
						availableRecipeCount  = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount();
						maxAvailableRecipe    = SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount();
						mRandomRwdCount = 1;
						
						if (vipMultiplier > 0)
						{
							mRandomRwdCount *= vipMultiplier;
						}
						
						finalRecipeCount      = availableRecipeCount + (mRandomRwdCount);
						bCanGiveReward        = (finalRecipeCount <= maxAvailableRecipe);
					}
					
					// Entity types other than recipe or farm item leave bCanGiveReward false, so
					// they also switch to ingredients or coins.
					if(!bCanGiveReward)
					{
						GetIngredientOrCoinReward();
					}
				}			
			}
			else if(mRandomRwdType == SC_REWARD_TYPE_INGREDIENTS)
			{
				GetIngredientOrCoinReward();
			}
			else
			{
				//Incase the reward type is not assigned, get ingredients or coins
				GetIngredientOrCoinReward();
			}
		}

		/// <summary>
		/// GetIngredientOrCoinReward first tries a random unlocked ingredient that fits in the
		/// refrigerator. Otherwise it gives level coins. On return, mRandomRwdType is either the
		/// recipe/ingredient type or the coin type.
		/// </summary>
		private void GetIngredientOrCoinReward()
		{
			int availableRefrigeratorCount = 0;
			int maxRefrigeratorIngredientsCount   = 0;
			int finalIngredientCount     = 0;
			bool bCanGiveReward      = false;
			
			int vipMultiplier = 0;
			if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eAdsReward))
			{
				vipMultiplier = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eAdsReward);
			}

			if(!bCanGiveReward)
			{
				availableRefrigeratorCount  = SCGameStateManager.Instance.GetAvailableRefrigeratorIngredientsCount();
				maxRefrigeratorIngredientsCount    = SCGameStateManager.Instance.GetMaxRefrigeratorIngredientsCount();

				// The count comes from the social gift tier for the player's level and is then
				// VIP-scaled. For example, 18 stored, 3 rewarded and a maximum of 20 give 21,
				// which does not fit, so coins are given.
				mRandomRwdCount = GetIngredientRewardCount();
				
				if (vipMultiplier > 0)
				{
					mRandomRwdCount *= vipMultiplier;
				}
				
				finalIngredientCount      = availableRefrigeratorCount + (mRandomRwdCount);
				bCanGiveReward        = (finalIngredientCount <= maxRefrigeratorIngredientsCount);

				if(bCanGiveReward)
				{
					//Pick a random ingredient unlocked to the current level
					int currLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					List<SCGameEntity> ingredientsList = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeIngredients, currLevel);
					
					if(ingredientsList.Count > 0)
					{
						int rndNum        = UnityEngine.Random.Range(0,ingredientsList.Count);
						mRandomRwdItemId = (int)ingredientsList[rndNum].GetEntityID();
					}
					else
					{
						//Fall back to a default ingredient.
						mRandomRwdItemId = 5014;
					}
				}
			}

			// The recipe/ingredient type is also what GiftRandomReward uses for ingredient
			// rewards, through its item-id branch.
			mRandomRwdType = SC_REWARD_TYPE_RECIPE_OR_INGREDIENTS;
			
			if(!bCanGiveReward)
			{
				mRandomRwdType = SC_REWARD_TYPE_COIN;
				mRandomRwdCount = (int)SCFestiveRewardConfigManager.Instance.GetVideoRewardCoinsCount();

				if (vipMultiplier > 0)
				{
					mRandomRwdCount *= vipMultiplier;
				}
			}
		}

		/// <summary>
		/// GetRewardType builds candidate reward kinds from how full each kind's per-segment cap
		/// is, using thresholds of 25, 50, 75 and 100 percent. It stops at the first threshold
		/// where any kind is below it, then picks one candidate at random. This favours kinds that
		/// have been given least.
		/// </summary>
		private int GetRewardType()
		{
			int rewardType = 0;
			List<int> getRewardTypeList = new List<int>();

			SCVideoAdItemRewardInfo videoAdItemRewardInfo = SCUserDetailsManager.Instance.GetVideoAdItemRewardInfo();
			int segmentGroup = SCGameConfigManager.Instance().GetInAppSegGroupId();
			
			// For example, with a coin cap of 1000 and 300 given (30%) and a goodies cap of 50
			// with 5 given (10%), only goodies qualifies at 25. The loop then breaks, so goodies
			// is returned.
			for (int fillPercent = 25; fillPercent <= 100; fillPercent += 25)
			{
				int currItemCnt = (int)videoAdItemRewardInfo.GetCoins();
				int maxLimit    = (int)SCVideoRewardConfigManager.Instance().GetCoinsMaxLimitForSegment(segmentGroup);
				int percentReached = 0;
				// A cap of 0 or less removes that kind from consideration entirely, because no
				// percentage is computed.
				if (maxLimit > 0)
				{
					percentReached = (int)(currItemCnt * 100.0 / maxLimit);
					if (percentReached < fillPercent)
					{
						getRewardTypeList.Add((int)SC_REWARD_TYPE_COIN);
					}
				}
				
				currItemCnt        = (int)videoAdItemRewardInfo.GetGoodies();
				maxLimit           = (int)SCVideoRewardConfigManager.Instance().GetGoodiesMaxLimitForSegment(segmentGroup);
				if (maxLimit > 0)
				{
					percentReached = (int)(currItemCnt * 100.0 / maxLimit);
					if (percentReached < fillPercent)
					{
						getRewardTypeList.Add((int)SC_REWARD_TYPE_GOODIES);
					}
				}
				
				
				currItemCnt        = (int)videoAdItemRewardInfo.GetChefhats();
				maxLimit           = (int)SCVideoRewardConfigManager.Instance().GetChefHatMaxLimitForSegment(segmentGroup);
				if (maxLimit > 0)
				{
					percentReached = (int)(currItemCnt * 100.0 / maxLimit);
					int chefHatLevel   = (int)SCGameVariablesConfigManager.Instance().GetChefHatsLevel();
					int currentLevel   = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					
					// Chef hats also need the player to be at or above the chef hats level, and
					// enough time must have passed since the last chef hats credit.
					if (percentReached < fillPercent && currentLevel >= chefHatLevel)
					{
						double currTime   = SCGameTimeManager.Instance().GetCurrentTime();
						double chfTime    = (double)videoAdItemRewardInfo.GetChefhatCredTime();
						int chefHatsDur = (int)SCVideoRewardConfigManager.Instance().GetChefHatFreqForSegment(segmentGroup);
						
						if ((currTime - chfTime) > chefHatsDur)
						{
							getRewardTypeList.Add((int)SC_REWARD_TYPE_CHEFHATS);
						}
					}
				}
				
				
				currItemCnt        = (int)videoAdItemRewardInfo.GetRecipeTime();
				maxLimit           = (int)SCVideoRewardConfigManager.Instance().GetRecipeMaxLimitForSegment(segmentGroup);
				if (maxLimit > 0)
				{
					percentReached = (int)(currItemCnt * 100.0 / maxLimit);
					if (percentReached < fillPercent)
					{
						getRewardTypeList.Add((int)SC_REWARD_TYPE_RECIPE_OR_INGREDIENTS);
					}
				}
				
				
				currItemCnt        = (int)videoAdItemRewardInfo.GetIngredientsCount();
				maxLimit           = (int)SCVideoRewardConfigManager.Instance().GetIngredientMaxLimitForSegment(segmentGroup);
				if (maxLimit > 0)
				{
					percentReached = (int)(currItemCnt * 100.0 / maxLimit);
					if (percentReached < fillPercent)
					{
						getRewardTypeList.Add((int)SC_REWARD_TYPE_INGREDIENTS);
					}
				}

				if (getRewardTypeList.Count > 0)
				{
					break;
				}
			}
			
			// If no kind qualifies at any threshold, 0 is returned. GetRandomReward's final else
			// then sends 0 to ingredients or coins.
			if(getRewardTypeList.Count > 0)
			{
				rewardType  = getRewardTypeList[UnityEngine.Random.Range(0, getRewardTypeList.Count)];
			}
			
			// Recording the credit time here starts the chef hats frequency window as soon as chef
			// hats is chosen.
			if(rewardType == SC_REWARD_TYPE_CHEFHATS)
			{
				videoAdItemRewardInfo.SetChefhatCredTime(SCGameTimeManager.Instance().GetCurrentTime());
			}
			
			return rewardType;
		}

		/// <summary>
		/// GiftRandomReward credits the reward stored in the fields. It queues the amount on a
		/// collectible entity, shows the VIP or normal collect dialog, and adds the amount to the
		/// running totals that GetRewardType compares against the caps.
		/// </summary>
		public void GiftRandomReward()
		{
			SCUserInterfaceScene uiScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			
			SCVideoAdItemRewardInfo videoAdItemRewardInfo = SCUserDetailsManager.Instance.GetVideoAdItemRewardInfo();
			
			if(mRandomRwdType == SC_REWARD_TYPE_COIN)
			{
				SCEventManager.Instance.SendSuperSonicVideoAdRewardEvent(SS_COINS_REWARD, mRandomRwdCount);
				
				List<SCGameEntity> collectibleEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, COLLECTIBLE_SUBTYPE_COINS);
				
				if(collectibleEntities.Count > 0)
				{
					SCGameEntity collectibleEntity = collectibleEntities[0];
					
					if(collectibleEntity != null)
					{
						SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(collectibleEntity.GetEntityID(), mRandomRwdCount);
						
						//Show vip money back dialog instead of video ad rewards dialog.
						if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eAdsReward))
						{
							SCVIPManager.Instance.SetIsVIPRewardCollected(false);
							uiScene.ShowVIPMoneyBackDialog(collectibleEntity.GetEntityID(), mRandomRwdCount, true);
						}
						else
						{
							uiScene.ShowVideoAdRewardCollectDialog(collectibleEntity.GetEntityID(), mRandomRwdCount);
						}
					}
				}

				// The totals are updated even when no coin collectible entity exists.
				videoAdItemRewardInfo.AddCoins((int)mRandomRwdCount);
			}
			else if(mRandomRwdType == SC_REWARD_TYPE_GOODIES)
			{
				List<SCGameEntity> collectibleEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, COLLECTIBLE_SUBTYPE_GOODIES);
				
				if(collectibleEntities.Count > 0)
				{
					SCGameEntity collectibleEntity = collectibleEntities[0];
					
					if(collectibleEntity != null)
					{
						SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(collectibleEntity.GetEntityID(), mRandomRwdCount);

						if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eAdsReward))
						{
							SCVIPManager.Instance.SetIsVIPRewardCollected(false);
							uiScene.ShowVIPMoneyBackDialog(collectibleEntity.GetEntityID(), mRandomRwdCount, true);
						}
						else
						{
							uiScene.ShowVideoAdRewardCollectDialog(collectibleEntity.GetEntityID(), mRandomRwdCount);
						}
					}
				}

				SCEventManager.Instance.SendSuperSonicVideoAdRewardEvent(SS_GOODIES_REWARD, mRandomRwdCount);
				
				videoAdItemRewardInfo.AddGoodies((int)mRandomRwdCount);
			}
			else if(mRandomRwdType == SC_REWARD_TYPE_CHEFHATS)
			{
				SCChefHatsInfo chefHatsInfo = SCChefHatsConfigManager.Instance.GetChefHatsInfoWithId(mRandomRwdItemId);
				
				if(chefHatsInfo != null)
				{
					// The chef hats info maps to its own collectible entity. Events fire only when
					// that entity exists, but the chef hats total is always increased.
					SCGameEntity collectibleEntity = SCGameEntityManager.Instance.GetGameEntity((uint)chefHatsInfo.GetCollectibleEntityId());
					if(collectibleEntity != null)
					{
						SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(collectibleEntity.GetEntityID(), mRandomRwdCount);
						
						if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eAdsReward))
						{
							SCVIPManager.Instance.SetIsVIPRewardCollected(false);
							uiScene.ShowVIPMoneyBackDialog(collectibleEntity.GetEntityID(), mRandomRwdCount, true);
						}
						else
						{
							uiScene.ShowVideoAdRewardCollectDialog(collectibleEntity.GetEntityID(), mRandomRwdCount);
						}

						SCEventManager.Instance.SendSuperSonicVideoAdRewardEvent(SS_CHEFHAT_REWARD, mRandomRwdCount);
						SCEventManager.Instance.SendChefHatSourceEvent(CHEFHAT_SOURCE_STOREREWARD, mRandomRwdCount, 1);
						SCEventManager.Instance.SendChefHatSourcesByLevelEvent(CHEFHAT_SOURCE_LVL_SSTREWARD, mRandomRwdCount);
					}
				}
				
				videoAdItemRewardInfo.AddChefhats((int)mRandomRwdCount);
			}
			else if(mRandomRwdItemId > 0)//reward type recipe or ingredients
			{
				SCGameEntity giftItemEntity = SCGameEntityManager.Instance.GetGameEntity((uint)mRandomRwdItemId);
				SCGameEntityTypes giftItemType = giftItemEntity.GetEntityType();
				
				if(giftItemType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
				{
					SCEventManager.Instance.SendSuperSonicVideoAdRewardEvent(SS_RECIPE_REWARD, mRandomRwdCount);
					
					// Recipe rewards add build time rather than a count. This total feeds
					// GetRewardType's recipe cap.
					int recipeTime = SCGameEntityManager.Instance.GetTotalBuildTime(mRandomRwdItemId);
					
					videoAdItemRewardInfo.AddRecipeTime(recipeTime);
				}
				else if(giftItemType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
				{
					SCEventManager.Instance.SendSuperSonicVideoAdRewardEvent(SS_WOODEN_CABINET_RECIPES_REWARD, mRandomRwdCount);
					
					int recipeTime = giftItemEntity.GetBuildTime();
					
					videoAdItemRewardInfo.AddRecipeTime(recipeTime);
				}
				else if(giftItemType == SCGameEntityTypes.eSCGameEntityTypeIngredients)
				{
					SCEventManager.Instance.SendSuperSonicVideoAdRewardEvent(SS_INGREDIENT_REWARD, mRandomRwdCount);
					
					videoAdItemRewardInfo.AddIngredientsCount((int)mRandomRwdCount);
				}
				
				SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(giftItemEntity.GetEntityID(), mRandomRwdCount);
				
				if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eAdsReward))
				{
					SCVIPManager.Instance.SetIsVIPRewardCollected(false);
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVIPMoneyBackDialog(giftItemEntity.GetEntityID(), mRandomRwdCount, true);
				}
				else
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVideoAdRewardCollectDialog(giftItemEntity.GetEntityID(), mRandomRwdCount);
				}

				// The view event reports the combined SuperSonic normal and store counters.
				SCEventManager.Instance.SendVideoAdsViewEvent(SS_REWARD_VIEW_GOODIE, mRandomRwdCount, (SCUserDetailsManager.Instance.GetSuperSonicAdCountPerDay() + SCUserDetailsManager.Instance.GetSuperSonicStoreAdCountPerDay()));
			}
		}

		/// <summary>
		/// GetIngredientRewardCount picks the first gift tier whose max level is at or above the
		/// player's level, or the last tier if none is. It then draws between that tier's
		/// ingredient min and max amounts. It returns 1 when no tier or ingredient entry is found.
		/// </summary>
		private int GetIngredientRewardCount()
		{
			int rewardCount        = 1;
			
			int currPlayerLevel    = (int)(SCUserDetailsManager.Instance.GetCurrentLevelNumber());
			List<SCSocialGiftInfo> socialGiftsList = SCSocialConfigManager.Instance.GetRandomGiftInfos();
			
			SCSocialGiftInfo socialGiftInfo = null;
			
			for(int i = 0; i < socialGiftsList.Count; i++)
			{
				if(currPlayerLevel <= socialGiftsList[i].GetMaxLevel() || (i == (socialGiftsList.Count - 1)))
				{
					socialGiftInfo = socialGiftsList[i];
					break;
				}
			}
			
			if(socialGiftInfo != null)
			{
				List<SCSocialGiftItemInfo> giftItemsInfo = socialGiftInfo.GetGiftItems();
				
				foreach(SCSocialGiftItemInfo giftItemInfo in giftItemsInfo)
				{
					if(giftItemInfo.GetGiftType() == SC_GIFT_ITEM_TYPE_INGREDIENT)
					{
						// Adding 1 makes the max inclusive. For example, min 2 and max 5 give
						// Random.Range(0, 4), so the result is 2 to 5.
						rewardCount = giftItemInfo.GetMinAmount() + UnityEngine.Random.Range(0, (giftItemInfo.GetMaxAmount() - giftItemInfo.GetMinAmount()) + 1);
						break;
					}
				}
			}
			
			return rewardCount;
		}
	}
}
