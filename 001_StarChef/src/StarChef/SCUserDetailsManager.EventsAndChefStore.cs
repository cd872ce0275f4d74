/*
 * Holds per-player progress state on the user-details manager: lists of intro, event and
 * booster-pack ids already shown, chef store buy and sell totals, offer tables, Fortune Hut data,
 * and plain settings. Most lookups create and store a fresh record when an id is missing, so
 * callers always get a live object to mutate. Goal achievements are remembered by type and star
 * value so each pair is shown and reported once. Reward picks read per-group counters from the
 * distribution infos and bump them, keeping later picks close to the configured probabilities.
 * In-app purchase amounts build up in pending counters until the Credit methods move them into the
 * real balances.
 */
using System.Collections.Generic;

namespace StarChef
{
	public partial class SCUserDetailsManager
	{
		/// <summary>
		/// The int is cast from a uint by CuisineIntroDialogClosedFor, so ids above int.MaxValue
		/// are stored as negative values; pass the same cast value when querying.
		/// </summary>
		public bool IsCuisinIntroShownForId(int inIntroId)
		{
			return mCuisineIntroShownIds.Contains(inIntroId);
		}
		
		/// <summary>
		/// Records the intro id only once, and sets mIsDataUpdated only on a first close, so
		/// repeated closes do not mark the data as changed again.
		/// </summary>
		public void CuisineIntroDialogClosedFor(uint inIntroId) 
		{
			if(!IsCuisinIntroShownForId((int)inIntroId))
			{
				mCuisineIntroShownIds.Add((int)inIntroId);
		  		mIsDataUpdated = true;
			}
		}

		/// <summary>
		/// Takes a snapshot of the current goodies count so a later animation can count from the
		/// old value to the new one.
		/// </summary>
		public void SaveGoodiesCountForAnimation()
		{
			mTempGoodiesCountForAnimation = GetGoodiesCount();
		}

		/// <summary>
		/// Same snapshot as for goodies, taken from GetCoinsCount.
		/// </summary>
		public void SaveCoinsCountForAnimation()
		{
			mTempCoinsCountForAnimation = GetCoinsCount();
		}

		/// <summary>
		/// Turns the logged-in flag on when it is off but a stored Facebook id differs from
		/// string.Empty; it never turns the flag off.
		/// </summary>
		public void CheckifCanShowFBLoginBonus()
		{
			if(!GetIsLoggedInToFB() && mUserFacebookInfo.mFaceBookID != string.Empty)
				SetIsLoggedInToFB(true);

		}

		/// <summary>
		/// Returns true if either a stored id differs from string.Empty or the Facebook handler
		/// reports an open session, so an open session alone is enough.
		/// </summary>
		public bool isSavedFacebookID()
		{
			bool isSavedID = false;

			if(mUserFacebookInfo.mFaceBookID != string.Empty
			   || CFacebookHandler.SharedManager().IsSessionOpen()
			   )
			{
				isSavedID = true;
			}

			return isSavedID;
		}

		/// <summary>
		/// Same as CheckAndShowGoalAcheivedDialog, except the utility name must be passed.
		/// </summary>
		public void ShowGoalAcheivementDialog(string inType, int inStarValue, int inCount, string inUtilityName)
		{
			CheckAndShowGoalAcheivedDialog(inType, inStarValue, inCount, inUtilityName);
		}

		/// <summary>
		/// A goal is keyed by the pair of type and star value. For example ("kitchen_type", 3) is
		/// handled once, but ("kitchen_type", 4) is still new.
		/// </summary>
		public void CheckAndShowGoalAcheivedDialog(string inType, int inStarValue, int inCount, string inUtilityName = "")
		{
			bool lIsAlreadyShown = false;
			foreach(SCGoalAcheivedInfo lAcheivedInfor in mGoalAcheivedInfoList){
				if((lAcheivedInfor.mGoalType == inType) && (lAcheivedInfor.mStarValue == inStarValue))
				{
					lIsAlreadyShown = true;
					break;
				}
			}

			// Everything below runs only for a new pair. The pair is recorded even when the dialog
			// is held back, so a held-back goal is not shown on a later call.
			if(!lIsAlreadyShown)
			{
				// This flag is set for every new pair, whether or not the dialog is actually shown
				// below.
				mIsThereAnyGoalAchievementToShow = true;
				string imagePath = GetImagePathForGoalType(inType);
				bool canShowGoalAchieveMent = true;
				// Until tutorial step 116 is completed, the dialog is suppressed for players at
				// level 10 or below. It is shown above level 10, or once that step is done.
				if(!SCTutorialManager.Instance().IsTutorialStepCompleted(116) && GetCurrentLevelNumber() <= 10)
				{
					canShowGoalAchieveMent = false;
				}

				if(canShowGoalAchieveMent)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGoalAchievedDialog(imagePath, inType, inCount, inUtilityName);
				}

				SCGoalAcheivedInfo lAchivementInfor = new SCGoalAcheivedInfo();
				lAchivementInfor.mGoalType = inType;
				lAchivementInfor.mStarValue = inStarValue;

				mGoalAcheivedInfoList.Add(lAchivementInfor);

				// Each known goal type maps to a fixed numeric code that is sent with the star
				// value. A type matching none of these strings sends no event.
				if (string.Compare("table_type", inType) == 0)
					SCEventManager.Instance.SendStarUpIndividualGoalEvents(inStarValue, 1);	
				else if(string.Compare("restaurant_type", inType) == 0)
					SCEventManager.Instance.SendStarUpIndividualGoalEvents(inStarValue, 2);	
				else if(string.Compare("kitchen_type", inType) == 0)
					SCEventManager.Instance.SendStarUpIndividualGoalEvents(inStarValue, 3);	
				else if(string.Compare("farm_type", inType) == 0)
					SCEventManager.Instance.SendStarUpIndividualGoalEvents(inStarValue, 4);	
				else if(string.Compare("garden_type", inType) == 0)
					SCEventManager.Instance.SendStarUpIndividualGoalEvents(inStarValue, 9);
				else if(string.Compare("staff_type", inType) == 0)
					SCEventManager.Instance.SendStarUpIndividualGoalEvents(inStarValue, 5);
				else if(string.Compare("plot_type", inType) == 0)
					SCEventManager.Instance.SendStarUpIndividualGoalEvents(inStarValue, 6);
				else if(string.Compare("utility_type", inType) == 0)
					SCEventManager.Instance.SendStarUpIndividualGoalEvents(inStarValue, 8);
				else if(string.Compare("table_type", inType) == 0)
					SCEventManager.Instance.SendStarUpIndividualGoalEvents(inStarValue, 7);
			}
		}

		/// <summary>
		/// Maps a goal type to its icon path under the gameplay_scene folder. An unknown type, or a
		/// utility type that cannot be resolved, returns string.Empty.
		/// </summary>
		public string GetImagePathForGoalType(string inType)
		{
			string inImagePath = string.Empty;

			if(inType == "table_type")
				inImagePath = "assets/images/ui_graphics/gameplay_scene/utilities_n.png";
			else if(inType == "restaurant_type"
				|| inType == "kitchen_type"
				|| inType == "farm_type"
				|| inType == "garden_type")
				inImagePath = "assets/images/ui_graphics/gameplay_scene/deco_n.png";
			else if(inType == "staff_type")
				inImagePath = "assets/images/ui_graphics/gameplay_scene/chef_n.png";
			else if(inType == "plot_type")
				inImagePath = "assets/images/ui_graphics/gameplay_scene/plot_n.png";
			else if(inType.Contains("utility_type"))
			{
				// Utility types carry an entity id after the last underscore. "utility_type_42"
				// gives lPos 12, the substring "42", and entity 42. Bare "utility_type" yields
				// "type", which fails TryParse and leaves the path empty.
				int lPos = inType.LastIndexOf("_");
				int lParsedId = 0;
				
				// The lPos > 0 check skips strings with no underscore, where LastIndexOf returns
				// -1.
				if(lPos > 0 && int.TryParse(inType.Substring(lPos+1, inType.Length - lPos - 1), out lParsedId))
				{
					uint lGameEntityId = (uint) lParsedId;
					
					SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity(lGameEntityId);
					
					if(lGameEntity != null)
					{
						// The icon name comes from image index 0 of the entity, with the "_n.png"
						// suffix added as in the fixed paths above.
						inImagePath = "assets/images/ui_graphics/gameplay_scene/" + lGameEntity.GetImageName(0) + "_n.png";
					}
				}
			}
			else if(inType == "friend_type")
				inImagePath = "assets/images/ui_graphics/gameplay_scene/invite_chef_n.png";
			else if(inType == "appliance_type")
				inImagePath = "assets/images/ui_graphics/gameplay_scene/appliance_n.png";
			else if(inType == "chefstore_type")
				inImagePath = "assets/images/ui_graphics/gameplay_scene/chef_store_icon_n.png";

			return inImagePath;
		}

		/// <summary>
		/// Drops any current offer and builds a new SCOfferStore, filling it through SetOfferInfo
		/// rather than keeping the caller's reference.
		/// </summary>
		public void AddInAppOfferInfo(SCOfferStore inOfferInfo)
		{
			if(mInAppOfferInfo != null)
			{
				mInAppOfferInfo = null;
			}

			mInAppOfferInfo = new SCOfferStore();
			mInAppOfferInfo.SetOfferInfo(inOfferInfo);
		}
		 
		public void RemoveInAppOfferInfo()
		{
			if(mInAppOfferInfo != null)
			{
				mInAppOfferInfo = null;
			}
		}

		public SCOfferStore GetInAppOfferInfo()
		{
			return mInAppOfferInfo;
		}

		/// <summary>
		/// The mystery booster pack takes priority while it reports itself active. Otherwise the
		/// regular booster pack info is returned.
		/// </summary>
		public SCUserBoosterPackInfo GetCurrentBoosterPackInfo()
		{
			if(mMysteryBoosterPackInfo.IsActive())
				return mMysteryBoosterPackInfo;
			else
				return mBoosterPackInfo;
		}
		/// <summary>
		/// Ignores ids already recorded, so the list holds each challenge id at most once.
		/// </summary>
		public void AddToCompletedChefChallengeEventId(int inId)
		{
			if(!HasShownChefChallengeEventWithId(inId))
			{
				mCompletedChefChallengeEventIds.Add(inId);
			}
		}
		
		public bool HasShownChefChallengeEventWithId(int inId)
		{
			return mCompletedChefChallengeEventIds.Contains(inId);
		}

		/// <summary>
		/// Same dedupe rule as the chef challenge ids, applied to the daily calendar list.
		/// </summary>
		public void AddCompletedDailyCalendarEventId(int inId)
		{
			if(!HasShownDailyCalendarEventWithId(inId))
			{
				mCompletedDailyCalendarEventIds.Add(inId);
			}
		}

		public bool HasShownDailyCalendarEventWithId(int inId)
		{
			return mCompletedDailyCalendarEventIds.Contains(inId);
		}

		/// <summary>
		/// Only ids not yet present are added, so RemoveShownBoosterPack's single List.Remove is
		/// enough to clear an id.
		/// </summary>
		public void AddShownBoosterPack(int inId)
		{
			if(!HasShownBoosterPack(inId))
				mShownBoosterPackIds.Add(inId);
		}

		/// <summary>
		/// Removes every shown id for which SCInAppOfferConfigManager currently returns booster
		/// pack info, and also drops it from the viewed list.
		/// </summary>
		public void UpdateShownBoosterPacks()
		{
			// Ids are gathered first and removed in a second pass, because RemoveShownBoosterPack
			// shrinks mShownBoosterPackIds. Removing inside the first loop would shift indexes and
			// skip entries.
			List<int> lRemoveBoosterPackIds = new List<int>();
			
			for (int i = 0; i < mShownBoosterPackIds.Count; i++)
            {
                if(SCInAppOfferConfigManager.Instance.GetBoosterPackInfo(mShownBoosterPackIds[i]) != null)
				{
					lRemoveBoosterPackIds.Add(mShownBoosterPackIds[i]);
				}
            }
			
			for (int i = 0; i < lRemoveBoosterPackIds.Count; i++)
            {
                RemoveShownBoosterPack(lRemoveBoosterPackIds[i]);
            }
		}

		/// <summary>
		/// A null argument leaves the combo pack unchanged. Otherwise the existing combo object is
		/// updated in place.
		/// </summary>
		private void SetComboOfferPack(SCOfferStore inOfferInfo)
		{
			if(inOfferInfo != null)
				mComboOfferPackInfo.SetOfferInfo(inOfferInfo);
		}

		/// <summary>
		/// Clears the id from both shown and viewed lists. TrimExcess then shrinks each list's
		/// capacity to its new count.
		/// </summary>
		public void RemoveShownBoosterPack(int inId)
		{
			mShownBoosterPackIds.Remove(inId);
			mViewedBoosterPackIds.Remove(inId);

			mShownBoosterPackIds.TrimExcess();
			mViewedBoosterPackIds.TrimExcess();
		}
		public bool HasShownBoosterPack(int inId)
		{
			return mShownBoosterPackIds.Contains(inId);
		}

		public void AddViewedBoosterPack(int inId)
		{
			if(!IsViewedBoosterPack(inId))
				mViewedBoosterPackIds.Add(inId);
		}

		public bool IsViewedBoosterPack(int inId)
		{
		    return mViewedBoosterPackIds.Contains(inId);
		}

		/// <summary>
		/// Lazily creates the purchase record for an item. A missing key and a key mapped to null
		/// are treated alike: a new record is stored under the item id.
		/// </summary>
		public SCTransactionInfo GetChefStorePurchaseInfo(int inItemID)
		{
			SCTransactionInfo lInfo = new SCTransactionInfo();
			if(!mChefStorePurchaseInfos.ContainsKey(inItemID) || mChefStorePurchaseInfos[inItemID] == null)
			{
				lInfo = new SCTransactionInfo();
				lInfo.SetItemID(inItemID);
				// The record is stored before it is returned, so changes the caller makes through
				// its setters persist in mChefStorePurchaseInfos.
				mChefStorePurchaseInfos[lInfo.GetItemID()] = lInfo;
			}
			else
			{
				lInfo = mChefStorePurchaseInfos[inItemID];
			}
			return lInfo;
		}

		/// <summary>
		/// Adds the sale count and price to the running totals for the item, then reports
		/// achievement progress based on the entity's type and subtype.
		/// </summary>
		public void UpdateChefStorePurchaseInfo(SCFoodTruckItemInfo inItemInfo)
		{
			if( inItemInfo != null)
			{
				SCTransactionInfo lInfo = GetChefStorePurchaseInfo(inItemInfo.mItermID);
				if(lInfo != null)
				{
					// Totals accumulate across calls. For example a record at count 3 and amount
					// 30 that receives a sale of 2 at 20 becomes 5 and 50.
					lInfo.SetCount(lInfo.GetCount() + inItemInfo.mSaleCount);
					lInfo.SetAmount(lInfo.GetAmount()  + inItemInfo.mSalePrice);
					SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inItemInfo.mItermID);
					if(lGameEntity != null)
					{
						switch(lGameEntity.GetEntityType())
						{
						case SCGameEntityTypes.eSCGameEntityTypeRecipe:
							// Only recipes with a subtype other than 0 advance the cuisine
							// achievements. All three tiers receive the same sale count.
							if(lGameEntity.GetEntitySubType() != 0)
							{
								SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCCuisineAddict_I, inItemInfo.mSaleCount, true);
								SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCCuisineAddict_II, inItemInfo.mSaleCount, true);
								SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCCuisineAddict_III, inItemInfo.mSaleCount, true);
							}
							break;
						case SCGameEntityTypes.eSCGameEntityTypeFarmItems:
							// Farm items with subtype 0 or 1 are excluded. Any other subtype posts
							// the sale count to all three veggie tiers.
							if(lGameEntity.GetEntitySubType() != 0 && lGameEntity.GetEntitySubType() != 1)
							{
								SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCVeggieAddict_I, inItemInfo.mSaleCount, true);
								SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCVeggieAddict_II, inItemInfo.mSaleCount, true);
								SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCVeggieAddict_III, inItemInfo.mSaleCount, true);
							}
							break;
						default:
							break;
						}
					}
				}
			}
		}

		public int GetChefStoreLastSpentAmountForPlot()
		{
			return mChefStoreSpentForPlot;
		}

		public void SetChefStoreSpentAmountForPlot(int inAmt)
		{
			mChefStoreSpentForPlot = inAmt;
		}

		/// <summary>
		/// Same lazy-create rule as GetChefStorePurchaseInfo, but for the sell table.
		/// </summary>
		public SCTransactionInfo GetChefStoreSellInfo(int inItemID)
		{
			SCTransactionInfo lInfo = null;
			if(!mChefStoreSellInfos.ContainsKey(inItemID) || mChefStoreSellInfos[inItemID] == null)
			{
				lInfo = new SCTransactionInfo();
				lInfo.SetItemID(inItemID);
				mChefStoreSellInfos[lInfo.GetItemID()] = lInfo;
			}
			else
			{
				lInfo = mChefStoreSellInfos[inItemID];
			}
			return lInfo;
		}

		/// <summary>
		/// Sell totals accumulate like purchase totals. Every sale, whatever the item type, posts
		/// its count to the ChitChing tiers and its price to the MintingMoney tiers.
		/// </summary>
		public void UpdateChefStoreSellInfo(SCChefStoreSlotInfo inSlotInfo)
		{
			if(inSlotInfo != null)
			{
				SCTransactionInfo lInfo = GetChefStoreSellInfo(inSlotInfo.mItermID);
				if(lInfo != null)
				{
					lInfo.SetCount(lInfo.GetCount() + inSlotInfo.mSaleCount);
					lInfo.SetAmount(lInfo.GetAmount()  + inSlotInfo.mSalePrice);
			
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCChitChing_I, inSlotInfo.mSaleCount, true);
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCChitChing_II, inSlotInfo.mSaleCount, true);
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCChitChing_III, inSlotInfo.mSaleCount, true);
					
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCMintingMoney_I, inSlotInfo.mSalePrice, true);
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCMintingMoney_II, inSlotInfo.mSalePrice, true);
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCMintingMoney_III, inSlotInfo.mSalePrice, true);
				}
			}
		}

		/// <summary>
		/// Returns the stored event info, or creates one. A key mapped to null is overwritten
		/// rather than added, because Dictionary.Add would throw on an existing key.
		/// </summary>
		public SCUserEventInfo GetUserEventInfo(int inID)
		{
			SCUserEventInfo eventInfo = null;
			if(mUserEventInfos.ContainsKey(inID))
			{
				eventInfo = mUserEventInfos[inID];
			}

			if(eventInfo == null)
			{
				eventInfo = new SCUserEventInfo();
				eventInfo.SetID(inID);

				if(mUserEventInfos.ContainsKey(inID))
				{
					mUserEventInfos[inID] = eventInfo;
				}
				else
				{
					mUserEventInfos.Add(inID, eventInfo);
				}
			}

			return eventInfo;
		}

		/// <summary>
		/// Runs only in the player's own scene, once the level reaches the restaurant vote level.
		/// Each In Vogue tier posts the likes gained since that tier's stored baseline.
		/// </summary>
		public void PostInVogueAchievements()
		{
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf
			   	&& GetCurrentLevelNumber() >= SCGameVariablesConfigManager.Instance().GetRestaurantVoteLevel())
			{
				SCUserAchievementInfo lAchievementInfor  = null;
				
				lAchievementInfor = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId("in_vogue_i");
				// If likes fell below the baseline, the baseline is lowered to match, so the
				// posted difference is never negative. For example, baseline 50 and likes 40 moves
				// the baseline to 40 and posts 0. Likes of 70 against a baseline of 50 posts 20.
				if(GetRestaurantLikes() < lAchievementInfor.GetValue())
				{
					lAchievementInfor.SetValue(GetRestaurantLikes());
				}
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCInVogue_I, GetRestaurantLikes() - lAchievementInfor.GetValue(), true);
				
				lAchievementInfor = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId("in_vogue_ii");
				if(GetRestaurantLikes() < lAchievementInfor.GetValue())
				{
					lAchievementInfor.SetValue(GetRestaurantLikes());
				}
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCInVogue_II, GetRestaurantLikes() - lAchievementInfor.GetValue(), true);
				
				lAchievementInfor = SCUserDetailsManager.Instance.GetUserAchievementInfoWithId("in_vogue_iii");
				if(GetRestaurantLikes() < lAchievementInfor.GetValue())
				{
					lAchievementInfor.SetValue(GetRestaurantLikes());
				}
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCInVogue_III, GetRestaurantLikes() - lAchievementInfor.GetValue(), true);
				
			}
		}



		/// <summary>
		/// The first percentage stored for an appliance id wins. Later calls with the same id are
		/// ignored until that entry is removed.
		/// </summary>
		public void SetApplianceOfferInfo(int inApplId, int inApplPerc)
		{
			if(!mApplianceOfferInfo.ContainsKey(inApplId))
				mApplianceOfferInfo.Add(inApplId, inApplPerc);
		}

		public void SetApplianceOfferStartTime(double inStartTime)
		{
			mApplianceOfferStartTime = inStartTime;
		}

		public void SetApplianceFreqStartTime(double inStartTime)
		{
			mApplianceFreqStartTime = inStartTime;
		}

		/// <summary>
		/// Replaces the dictionary with a new instance, whereas the decorative version clears in
		/// place. Anyone holding the old appliance dictionary keeps its entries.
		/// </summary>
		public void RemoveAllApplianceOffersFromList()
		{
			mApplianceOfferInfo = new Dictionary<int, int>();
		}

		public void RemoveApplianceOfferWithId(int inId)
		{
			mApplianceOfferInfo.Remove(inId);
		}


		/// <summary>
		/// Same first-value-wins rule as SetApplianceOfferInfo, applied to decorative items.
		/// </summary>
		public void SetDecorativeOfferInfo(int inApplId, int inApplPerc)
		{
			if(!mDecorativeOfferInfo.ContainsKey(inApplId))
				mDecorativeOfferInfo.Add(inApplId, inApplPerc);
		}

		public void SetDecorativeOfferStartTime(double inStartTime)
		{
			mDecorativeOfferStartTime = inStartTime;
		}

		public void SetDecorativeFreqStartTime(double inStartTime)
		{
			mDecorativeFreqStartTime = inStartTime;
		}

		public void RemoveAllDecorativeOffersFromList()
		{
			mDecorativeOfferInfo.Clear();
		}

		public void RemoveDecorativeOfferWithId(int inId)
		{
			mDecorativeOfferInfo.Remove(inId);
		}
		
		/// <summary>
		/// Lazily creates the distribution counters for a group and stores them under its group id.
		/// Looking up a group therefore always registers it.
		/// </summary>
		public SCDistributionInfo GetDistributionInfoWithGroupId(int inId)
		{
			SCDistributionInfo lDistInfo = null;
			if(mDistributionInfos.ContainsKey(inId))
			{
				lDistInfo = mDistributionInfos[inId];
			}
			
			if(lDistInfo == null)
			{
				lDistInfo = new SCDistributionInfo();
				lDistInfo.SetGroupId(inId);
				
				mDistributionInfos[lDistInfo.GetGroupId()] = lDistInfo;
			}
			
			return lDistInfo;
		}
		
		public void RemoveDistributionInfoWithGroupId(int inId)
		{
			if(mDistributionInfos.ContainsKey(inId))
			{
				mDistributionInfos.Remove(inId);
			}
		}
		
		public int GetRewardItemId(SCProbabilityDistributionInfo inProbDistInfo)
		{	
			return GetRewardItemId(inProbDistInfo, new List<int>());
		}
		
		/// <summary>
		/// Picks one item from a probability distribution, limited to inItemIds (an empty list
		/// allows all). It prefers items whose share of past picks is at or below their
		/// probability, then counts the pick.
		/// </summary>
		public int GetRewardItemId(SCProbabilityDistributionInfo inProbDistInfo, List<int> inItemIds)
		{
			int lItemId = kSCInvalidId;
			
			if(inProbDistInfo != null)
			{
				SCDistributionInfo lDist = GetDistributionInfoWithGroupId(inProbDistInfo.GetGroupId());
				
				List<int> lDistIds = inProbDistInfo.GetItemIds();
				
				// lDistCount sums the past pick counts of every item with a probability above
				// zero, even items not in inItemIds. Shares below are measured against that whole
				// total.
				List<int> lEligibleIds = new List<int>();
				
				float lDistCount = 0.0f;
				
				for(int i = 0; i < lDistIds.Count; ++i)
				{
					float lItemProbability = inProbDistInfo.GetProbabilityOfItemWithId(lDistIds[i]);
					
					if(lItemProbability > 0.0f)
					{
						lDistCount += lDist.GetItemCount(lDistIds[i]);

						// If inItemIds is null, no item becomes eligible, and the method returns
						// kSCInvalidId without changing any counter.
						if(inItemIds != null)
						{
							if(inItemIds.Count == 0 || inItemIds.Contains(lDistIds[i]))
							{
								lEligibleIds.Add(lDistIds[i]);

								// An eligible item with probability 1.0 is picked at once and ends
								// the loop. It is still counted below.
								if(lItemProbability == 1.0f)
								{
									lItemId = lDistIds[i];
									break;
								}
							}
						}
					}
				}
				
				// Worked example: A, B and C have probabilities 0.5, 0.3 and 0.2, with past counts
				// 4, 4 and 2 out of 10. The shares are 0.4, 0.4 and 0.2, so A and C qualify and B
				// (0.4 > 0.3) does not.
				if(lItemId == kSCInvalidId && lEligibleIds.Count > 0)
				{
					List<int> lValidIds = new List<int>();
					
					for(int i = 0; i < lEligibleIds.Count; ++i)
					{
						float lDistItemPercentage = 0.0f;
						
						// With no past picks, every share is 0 and each eligible item qualifies.
						if(lDistCount > 0.0f)
							lDistItemPercentage = (lDist.GetItemCount(lEligibleIds[i]) / lDistCount);
						
						if(lDistItemPercentage <= inProbDistInfo.GetProbabilityOfItemWithId(lEligibleIds[i]))
							lValidIds.Add(lEligibleIds[i]);
					}

					// When no item is under its target share, the pick falls back to any eligible
					// item, chosen at random.
					if(lValidIds.Count > 0)
					{
						SCUtilities.random_shuffle<int>(lValidIds);
						
						lItemId = lValidIds[UnityEngine.Random.Range(0, lValidIds.Count)];
					}
					else
					{
						SCUtilities.random_shuffle<int>(lEligibleIds);
						
						lItemId = lEligibleIds[UnityEngine.Random.Range(0, lEligibleIds.Count)];
					}
				}

				// Incrementing the chosen item's counter is what steers later picks toward the
				// configured probabilities.
				if(lItemId != kSCInvalidId)
				{
					lDist.IncrementItemCount(lItemId);
				}
			}

			return lItemId;
		}
		
		/// <summary>
		/// Draws an item id from the distribution named by the reward probability info, then looks
		/// up that item in the chef hats reward. It returns null if any step finds nothing.
		/// </summary>
		public SCRewardItemInfo GetChefHatsRewardItemInfo(SCRewardProbabilityInfo inRwdProbInfo)
		{
			SCRewardItemInfo lItemInfo = null;
			
			if(inRwdProbInfo != null)
			{
				SCProbabilityDistributionInfo lProbDistInfo = SCProbabilityConfigManager.Instance.GetProbabilityDistributionInfoWithId(inRwdProbInfo.GetProbabilityDistributionId());
				
				int lItemId = Instance.GetRewardItemId(lProbDistInfo);
				
				if(lItemId != kSCInvalidId)
				{
					SCRewardInfo lRwdInfo = SCChefHatsConfigManager.Instance.GetChefHatsRewardInfoWithId(inRwdProbInfo.GetRewardId());

					if(lRwdInfo != null)
					{
						lItemInfo = lRwdInfo.GetRewardItemInfo(lItemId);
					}
				}
			}	
			
			return lItemInfo;
		}

		public void SetFortuneHutIntroDialogShown(bool inVal)
		{
			mFortuneHutIntroDialogShown = inVal;	
		}

		public void SetFortuneHutWaitingToCollectReward(bool inVal)
		{
			mFortuneHutWaitingToCollect = inVal;	
		}

		public void SetFortuneHutTrialCount(int inCurrencyId, int inCount)
		{
			// Overwrites the count for a currency, creating the entry if needed.
			mFortuneHutCurrencyTrialInfos[inCurrencyId] = inCount;
		}

		/// <summary>
		/// A currency with no entry reports 0 trials.
		/// </summary>
		public int GetFortuneHutTrialCount(int inCurrencyId)
		{
			int lCount = 0;

			if(mFortuneHutCurrencyTrialInfos.ContainsKey(inCurrencyId))
			{
				lCount = mFortuneHutCurrencyTrialInfos[inCurrencyId];
			}

			return lCount;
		}

		/// <summary>
		/// Sums trials across all currencies. It returns 0 after ClearPerDayTrialInfos empties the
		/// table.
		/// </summary>
		public int GetFortuneHutTrialCount()
		{
			int lCount = 0;

			foreach(KeyValuePair<int, int> kvp in mFortuneHutCurrencyTrialInfos)
			{
				lCount += kvp.Value;
			}

			return lCount;
		}

		/// <summary>
		/// The old list is cleared only when a different list is passed, because clearing the same
		/// instance would wipe the incoming items. Clearing also empties that list for anyone who
		/// fetched it through GetFortuneHutRewardItemInfos.
		/// </summary>
		public void SetFortuneHutRewardItemInfos(List<SCRewardItemInfo> inInfos)
		{
			if(mFortuneHutRewardItemInfos != inInfos)
				mFortuneHutRewardItemInfos.Clear();
			mFortuneHutRewardItemInfos = inInfos;
		}
		
		/// <summary>
		/// Returns a new list of items in state 2. GetEligible… methods below take the complement,
		/// items not in state 2.
		/// </summary>
		public List<SCRewardItemInfo> GetSelectedFortuneHutRewardItemInfos()
		{
			List<SCRewardItemInfo> lSelectedRwdItemInfos = new List<SCRewardItemInfo>();
			
			foreach(SCRewardItemInfo lItemInfo in mFortuneHutRewardItemInfos)
			{
				if(lItemInfo.GetState() == 2)
				{
					lSelectedRwdItemInfos.Add(lItemInfo);
				}
			}

			return lSelectedRwdItemInfos;
		}
		
		public List<SCRewardItemInfo> GetEligibleFortuneHutRewardItemInfosWithType(int inType)
		{
			List<SCRewardItemInfo> lRwdInfos = new List<SCRewardItemInfo>();
			
			foreach(SCRewardItemInfo lItemInfo in mFortuneHutRewardItemInfos)
			{
				if(lItemInfo.GetRewardType() == inType && lItemInfo.GetState() != 2)
				{
					lRwdInfos.Add(lItemInfo);
				}
			}

			return lRwdInfos;
		}

		/// <summary>
		/// Each reward type appears once, in the order it is first found among items not in state
		/// 2.
		/// </summary>
		public List<int> GetEligibleFortuneHutRewardItemTypes()
		{
			List<int> lTypes = new List<int>();

			foreach(SCRewardItemInfo lItemInfo in mFortuneHutRewardItemInfos)
			{
				if(lItemInfo.GetState() != 2 && !lTypes.Contains(lItemInfo.GetRewardType()))
				{
					lTypes.Add(lItemInfo.GetRewardType());
				}
			}
			
			return lTypes;
		}
		
		/// <summary>
		/// Lazily creates and stores the native ad info for an id, so a caller always gets a record
		/// it can update.
		/// </summary>
		public SCUserNativeAdInfo GetUserNativeAdInfoWithId(int inId)
		{
			SCUserNativeAdInfo lInfo = null;
			
			if(mNativeAdInfos.Count > 0 && mNativeAdInfos.ContainsKey(inId))
			{
				lInfo = mNativeAdInfos[inId];
			}
			
			if(lInfo == null)
			{
				lInfo = new SCUserNativeAdInfo();
				lInfo.SetId(inId);
				
				mNativeAdInfos[inId] = lInfo;
			}
			
			return lInfo;
		}
		
		/// <summary>
		/// Returns null, not an empty list, when no native ad infos exist, so callers must check
		/// for null.
		/// </summary>
		public List<SCUserNativeAdInfo> GetUserNativeAdInfos()
		{
			List<SCUserNativeAdInfo> lInfos = null;
			
			if(mNativeAdInfos.Count > 0)
			{
				lInfos = new List<SCUserNativeAdInfo>();
				
				foreach(SCUserNativeAdInfo lInfo in mNativeAdInfos.Values)
				{
					lInfos.Add(lInfo);
				}
			}
			
			return lInfos;
		}

		public string GetLastEventTriggered()
		{
			return mLastEventTriggered;
		}

		public void SetLastEventTriggered(string eventName)
		{
			mLastEventTriggered = eventName;
		}

		public int GetInAppPurchaseNumber()
		{
			return mInAppPurchaseNumber;
		}

		public void SetInAppPurchaseNumber(int number)
		{
			mInAppPurchaseNumber = number;
		}

		public int GetInAppPurchasedCoins()
		{
			return mInAppPurchasedCoins;
		}

		public int GetInAppPurchasedCash()
		{
			return mInAppPurchasedCash;
		}

		public int GetInAppPurchasedGoodies()
		{
			return mInAppPurchasedGoodies;
		}

		public void SetHalloweeenCoroutuineStarted(bool state)
		{
			mHwnCoroutuineExecuting = state;
		}

		public bool GetHalloweeenCoroutuineStarted()
		{
			return mHwnCoroutuineExecuting;
		}

		public void SetShouldShowHalloweenGhostInFriend(bool state)
		{
			mShouldShowHalloweenGhostInFriend = state;
		}

		/// <summary>
		/// Has a side effect: if the day difference between the last ghost time and now is not
		/// zero, the flag is forced back to true. Setting it false therefore lasts only within the
		/// same day.
		/// </summary>
		public bool GetShouldShowHalloweenGhostInFriend()
		{
			double lastShownTime = GetGhostAppearedTimeInFriend();
			if(SCUtilities.GetDayDifference(lastShownTime, SCGameTimeManager.Instance().GetCurrentTime()) != 0)
			{
				mShouldShowHalloweenGhostInFriend = true;
			}

			return mShouldShowHalloweenGhostInFriend;
		}

		public void SetShouldShowHalloweenGhostInSelf(bool state)
		{
			mShouldShowHalloweenGhostInSelf = state;
		}

		/// <summary>
		/// Same daily reset as the friend-scene version, based on the time of the last ghost in the
		/// player's own scene.
		/// </summary>
		public bool GetShouldShowHalloweenGhostInSelf()
		{
			double lastShownTime = GetGhostAppearedTimeInSelf();
			if(SCUtilities.GetDayDifference(lastShownTime, SCGameTimeManager.Instance().GetCurrentTime()) != 0)
			{
				mShouldShowHalloweenGhostInSelf = true;
			}

			return mShouldShowHalloweenGhostInSelf;
		}

		public void SetGhostAppearedTimeInSelf(double time)
		{
			mGhostAppearedTimeInSelf = time;
		}
		
		public double GetGhostAppearedTimeInSelf()
		{
			return mGhostAppearedTimeInSelf;
		}

		public void SetGhostAppearedTimeInFriend(double time)
		{
			mGhostAppearedTimeInFriend = time;
		}
		
		public double GetGhostAppearedTimeInFriend()
		{
			return mGhostAppearedTimeInFriend;
		}

		public void SetTutorialSchemaType(int inType)
		{
			mTutorialSchemaType = inType;
		}

		public int GetTutorialSchemaType()
		{
			return mTutorialSchemaType;
		}

		/// <summary>
		/// The chef challenge difficulty and its per-difficulty cook and grow times below are
		/// stored and returned as given, with no range checks.
		/// </summary>
		public void SetChefChallengeDifficultyLevel(int inLevel)
		{
			mChefChallengeDifficultyLevel = inLevel;
		}

		public int GetChefChallengeDifficultyLevel()
		{
			return mChefChallengeDifficultyLevel;
		}

		public void SetChefChallengeEasyCookTime(int inTime)
		{
			mChefChallengeEasyCookTime = inTime;
		}

		public int GetChefChallengeEasyCookTime()
		{
			return mChefChallengeEasyCookTime;
		}

		public void SetChefChallengeEasyGrowTime(int inTime)
		{
			mChefChallengeEasyGrowTime = inTime;
		}

		public int GetChefChallengeEasyGrowTime()
		{
			return mChefChallengeEasyGrowTime;
		}

		public void SetChefChallengeMediumCookTime(int inTime)
		{
			mChefChallengeMediumCookTime = inTime;
		}

		public int GetChefChallengeMediumCookTime()
		{
			return mChefChallengeMediumCookTime;
		}

		public void SetChefChallengeMediumGrowTime(int inTime)
		{
			mChefChallengeMediumGrowTime = inTime;
		}

		public int GetChefChallengeMediumGrowTime()
		{
			return mChefChallengeMediumGrowTime;
		}

		public void SetChefChallengeHardCookTime(int inTime)
		{
			mChefChallengeHardCookTime = inTime;
		}

		public int GetChefChallengeHardCookTime()
		{
			return mChefChallengeHardCookTime;
		}

		public void SetChefChallengeHardGrowTime(int inTime)
		{
			mChefChallengeHardGrowTime = inTime;
		}

		public int GetChefChallengeHardGrowTime()
		{
			return mChefChallengeHardGrowTime;
		}

		/// <summary>
		/// Zero and negative amounts are ignored, so the pending counters only grow until they are
		/// credited.
		/// </summary>
		public void AddToInAppPurchasedCoins(int inVal)
		{
			if(inVal > 0)
			{
				mInAppPurchasedCoins += inVal;
			}
		}

		public void AddToInAppPurchasedCash(int inVal)
		{
			if(inVal > 0)
			{
				mInAppPurchasedCash += inVal;
			}
		}

		public void AddToInAppPurchasedGoodies(int inVal)
		{
			if(inVal > 0)
			{
				mInAppPurchasedGoodies += inVal;
			}
		}

		/// <summary>
		/// Moves the pending coins into the real coin count and then zeroes them. A second call
		/// credits nothing until more coins are added.
		/// </summary>
		public void CreditInAppPurchasedCoins()
		{
			if(mInAppPurchasedCoins > 0)
			{
				AddToCoinsCount(mInAppPurchasedCoins, false, true);
				mInAppPurchasedCoins = 0;
			}
		}

		/// <summary>
		/// Same credit-then-zero order as for coins, using AddToCashCount.
		/// </summary>
		public void CreditInAppPurchasedCash()
		{
			if(mInAppPurchasedCash > 0)
			{
				AddToCashCount(mInAppPurchasedCash, false, true);
				mInAppPurchasedCash = 0;
			}
		}

		/// <summary>
		/// Same credit-then-zero order, passing pending goodies to AddToPurchasedGoodies.
		/// </summary>
		public void CreditInAppPurchasedGoodies()
		{
			if(mInAppPurchasedGoodies > 0)
			{
				AddToPurchasedGoodies(mInAppPurchasedGoodies, false);
				mInAppPurchasedGoodies = 0;
			}
		}

		/// <summary>
		/// Inserts or overwrites a key. This has the same effect as dictionary[key] = value.
		/// </summary>
		private  void AddToDictionary(Dictionary<string, object> dictionary, string key, object value )
		{
			if(dictionary.ContainsKey(key))
			{
				dictionary[key] = value;
			}
			else
			{
				dictionary.Add(key, value);
			}
		}

		public void SetFortuneHutRewardGenerationTime(double inTime)
		{
			mFortuneHutRewardGenerationTime = inTime;
		}

		public double GetFortuneHutRewardGenerationTime()
		{
			return mFortuneHutRewardGenerationTime;
		}

		/// <summary>
		/// Returns the live list, not a copy. Changes made through it are seen by the selection
		/// methods above.
		/// </summary>
		public List<SCRewardItemInfo> GetFortuneHutRewardItemInfos()
		{
			return mFortuneHutRewardItemInfos;
		}

		public void SetFortuneHutRewardId(int inId)
		{
			mFortuneHutRewardId = inId;
		}

		public int GetFortuneHutRewardId()
		{
			return mFortuneHutRewardId;
		}

		/// <summary>
		/// Empties the trial table, so every per-currency count reads 0 until set again.
		/// </summary>
		public void ClearPerDayTrialInfos()
		{
			mFortuneHutCurrencyTrialInfos.Clear();
		}

		public void SetFortuneHutGuyAttireId(int inVal)
		{
			mFortuneHutGuyAttireId = inVal;
		}

		public int GetFortuneHutGuyAttireId()
		{
			return mFortuneHutGuyAttireId;
		}

		public bool HasShownFortuneHutIntroDialog()
		{
			return mFortuneHutIntroDialogShown;
		}

		public bool IsFortuneHutWaitingToCollectReward()
		{
			return mFortuneHutWaitingToCollect;
		}

		/// <summary>
		/// The cross-promotion flags, store URLs, image URL and message id below are stored and
		/// returned unchanged, with no validation.
		/// </summary>
		public void SetShouldShowRemyCrossPromoBtn(bool state)
		{
			mShouldShowRemyCrossPromoBtn = state;
		}

		public bool ShouldShowRemyCrossPromoBtn()
		{
			return mShouldShowRemyCrossPromoBtn;
		}

		public void SetRemyCrossPromoPlayStoreURL(string inUrl)
		{
			mRemyCrossPromoPlayStoreURL = inUrl;
		}

		public string GetRemyCrossPromoPlayStoreURL()
		{
			return mRemyCrossPromoPlayStoreURL;
		}

		public void SetRemyCrossPromoAppStoreURL(string inUrl)
		{
			mRemyCrossPromoAppStoreURL = inUrl;
		}

		public string GetRemyCrossPromoAppStoreURL()
		{
			return mRemyCrossPromoAppStoreURL;
		}

		public void SetRemyFBGameroomUrl(string inUrl)
		{
			mRemyCrossPromoFacebookGameroomURL = inUrl;
		}

		public string GetRemyFBGameroomUrl()
		{
			return mRemyCrossPromoFacebookGameroomURL;
		}

		public void SetRemyCrossPromoBGImageURL(string inUrl)
		{
			mRemyCrossPromoBGImageURL = inUrl;
		}

		public string GetRemyCrossPromoBGImageURL()
		{
			return mRemyCrossPromoBGImageURL;
		}

		public void SetHasVisitedRemyStoreLink(bool state)
		{
			mHasVisitedRemyStoreLink = state;
		}

		public bool HasVisitedRemyStoreLink()
		{
			return mHasVisitedRemyStoreLink;
		}

		public void SetHasViewedRemyCrossPromotion(bool state)
		{
			mHasViewedRemyCrossPromotion = state;
		}

		public bool HasViewedRemyCrossPromotion()
		{
			return mHasViewedRemyCrossPromotion;
		}

		public void SetRemyCrossPromoSegMsgId(int inId)
		{
			mRemyCrossPromoSegMsgId = inId;
		}

		public int GetRemyCrossPromoSegMsgId()
		{
			return mRemyCrossPromoSegMsgId;
		}

		/// <summary>
		/// Stores the acceptance state exactly as given. Nothing here persists it.
		/// </summary>
		public void SetPrivacyPolicyAcceptedState(bool state)
		{
			mHasPlayerAcceptedPrivaryPolicy = state;
		}

		public bool HasPlayerAcceptedPrivaryPolicy()
		{
			return mHasPlayerAcceptedPrivaryPolicy;
		}
	}
}
