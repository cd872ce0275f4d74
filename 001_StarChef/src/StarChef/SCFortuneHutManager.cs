/*
 * Builds and serves the daily fortune hut reward board. CheckAndGenerateRewards fills the board
 * once per day change, or when it is empty or its stored reward id no longer resolves. It draws
 * entity ids from per-type pools without repeats and stores the list in SCUserDetailsManager.
 * SelectRandomRewardItems then spends a currency: it marks board items Selected and gives each a
 * bundle amount through SetRandomBundleSize. Each spend raises the trial count that
 * GetCurrencyAmount uses to price the next spend.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	public class SCFortuneHutManager
	{
		/// <summary>
		/// Created eagerly when the type is first used, so Instance never returns null.
		/// </summary>
		private static readonly SCFortuneHutManager instance = new SCFortuneHutManager();
		
		public static SCFortuneHutManager Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Returns a build-time total, not a level number. For a recipe it is the recipe's own
		/// build time plus, for each associated item that is itself a recipe, that item's build
		/// time times its count. Example: own time 60 and two associated recipes of time 30 give 60
		/// + 30*2 = 120. Non-recipe entities return their own build time, and unknown ids return 0.
		/// </summary>
		public int GetBundleLevel(uint inEntityId)
		{
			int anEntityBuildTime = 0;
			SCGameEntity aSCGameEntity = SCGameEntityManager.Instance.GetGameEntity(inEntityId);
			if(aSCGameEntity != null)
			{
				SCGameEntityTypes anEntityType = aSCGameEntity.GetEntityType();
				if(anEntityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
				{
					anEntityBuildTime = aSCGameEntity.GetBuildTime();
					List<SCAssociatedItemInfo> anAssociatedItemInfos = aSCGameEntity.GetAssociatedItems();
					for(int i = 0;i < anAssociatedItemInfos.Count;i++)
					{
						SCAssociatedItemInfo aSCAssociatedItemInfo = anAssociatedItemInfos[i];
						SCGameEntity anAssociatedEntity = SCGameEntityManager.Instance.GetGameEntity((uint)aSCAssociatedItemInfo.mItemID);
						if(anAssociatedEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
						{
							anEntityBuildTime += anAssociatedEntity.GetBuildTime() * aSCAssociatedItemInfo.mCount;
						}
					}
				}
				else
				{
					anEntityBuildTime = aSCGameEntity.GetBuildTime();
				}
			}
			return anEntityBuildTime;
		}
			
		/// <summary>
		/// Scans the list from its end, so it returns the last id whose bundle type matches inType,
		/// or null if none matches.
		/// </summary>
		private SCBundleInfo GetFeasibleBundleInfo(List<int> inIds,int inType)
		{
			SCBundleInfo aSCBundleInfo = null;
			for(int i = inIds.Count - 1;i >= 0;i--)
			{
				SCBundleInfo aBundleInfo = SCFortuneHutConfigManager.Instance.GetBundleInfoWithId(inIds[i]);
				if(aBundleInfo != null && aBundleInfo.GetBundleType() == inType)
				{
					aSCBundleInfo = aBundleInfo;
					break;
				}
			}
			return aSCBundleInfo;
		}
			
		/// <summary>
		/// Returns null when the reward info is null or the type has no configured item. It also
		/// returns null when the pool for the type is empty. The chosen id is removed from the
		/// caller's list, so later calls cannot draw it again. The amount starts at 0 until
		/// SetRandomBundleSize sets it.
		/// </summary>
		private SCRewardItemInfo GetRandomRewardItemInfo(SCFortuneHutRewardInfo inFortuneHutRewardInfo,Dictionary<int,List<int>> inTypeEntityIds,int inType)
		{
			SCRewardItemInfo aSCRewardItemInfo = null;
			if(inFortuneHutRewardInfo != null)
			{
				SCFortuneHutRewardItemInfo aSCFortuneHutRewardItemInfo = inFortuneHutRewardInfo.GetRewardItemInfoWithType(inType);
				if(aSCFortuneHutRewardItemInfo != null)
				{
					List<int> anEntityIds = inTypeEntityIds[inType];
					if(anEntityIds.Count > 0)
					{
						int anIndex = UnityEngine.Random.Range(0,anEntityIds.Count);
						int anEntityId = anEntityIds[anIndex];
						aSCRewardItemInfo = new SCRewardItemInfo();
						aSCRewardItemInfo.SetAmount(0);
						aSCRewardItemInfo.SetId(anEntityId);
						aSCRewardItemInfo.SetType(aSCFortuneHutRewardItemInfo.GetRewardType());
						aSCRewardItemInfo.SetState((int)SCFortuneHutRewardItemState.eSCFortuneHutRewardItemStateGenerated);
						anEntityIds.RemoveAt(anIndex);
					}
				}
			}
			return aSCRewardItemInfo;
		}
			
		/// <summary>
		/// Runs the full regeneration only when no items are currently selected, so a pending
		/// selection keeps yesterday's board.
		/// </summary>
		public void CheckAndGenerateRewards(int inLevel)
		{
			double aPreviousRewardGenerationTime = SCUserDetailsManager.Instance.GetFortuneHutRewardGenerationTime();
			double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
			double aLocalTime = SCUtilities.GetLocalTime(aCurrentTime);
			int aDaysDifference = SCUtilities.GetDayDifference(aPreviousRewardGenerationTime,aCurrentTime);
			if(aDaysDifference != 0 || SCUserDetailsManager.Instance.GetFortuneHutRewardItemInfos().Count == 0 || SCFortuneHutConfigManager.Instance.GetFortuneHutRewardInfoWithId(SCUserDetailsManager.Instance.GetFortuneHutRewardId()) == null)
			{
				if(SCUserDetailsManager.Instance.GetSelectedFortuneHutRewardItemInfos().Count == 0)
				{
					// The time, the per-day trial reset and the attire are updated before it is
					// known whether a full board can be built.
					SCUserDetailsManager.Instance.SetFortuneHutRewardGenerationTime(aCurrentTime);
					SCUserDetailsManager.Instance.ClearPerDayTrialInfos();
					int aCurrentGuyAttireId = SCUserDetailsManager.Instance.GetFortuneHutGuyAttireId();
					// Random.Range with int bounds excludes the upper bound, so this yields 1 to
					// 3.
					int aGuyAttireId = UnityEngine.Random.Range(0,3) + 1;
					if(aGuyAttireId == aCurrentGuyAttireId)
					{
						// Forces a different attire from the current one. Current 1 gives 3,
						// current 2 gives 1 and current 3 gives 2.
						aGuyAttireId = (aCurrentGuyAttireId + 1) % 3 + 1;
					}
					SCUserDetailsManager.Instance.SetFortuneHutGuyAttireId(aGuyAttireId);
					List<SCRewardItemInfo> aRewardItemInfos = new List<SCRewardItemInfo>();
					SCFortuneHutRewardInfo aSCFortuneHutRewardInfo = SCFortuneHutConfigManager.Instance.GetFortuneHutRewardInfoForLevel(inLevel);
					if(aSCFortuneHutRewardInfo != null)
					{
						SCUserDetailsManager.Instance.SetFortuneHutRewardId(aSCFortuneHutRewardInfo.GetId());
						// anItemCount is the total board size, summed over all item-count groups.
						int anItemCount = 0;
						List<int> aRewardItemTypes = new List<int>();
						// Holds every type's entity pool across all groups. It shares the same
						// list objects as each group's dictionary, so draws made in a group also
						// deplete these pools for the final fill.
						Dictionary<int,List<int>> aRewardTypeEntityIds = new Dictionary<int,List<int>>();
						SCProbabilityDistributionInfo aSCProbabilityDistributionInfo = SCProbabilityConfigManager.Instance.GetProbabilityDistributionInfoWithId(aSCFortuneHutRewardInfo.GetRewardItemPickProbDistId());
						if(aSCProbabilityDistributionInfo != null)
						{
							int aRewardItemId = SCUserDetailsManager.Instance.GetRewardItemId(aSCProbabilityDistributionInfo);
							SCRewardItemPickInfo aSCRewardItemPickInfo = SCFortuneHutConfigManager.Instance.GetRewardItemPickInfoWithId(aRewardItemId);
							if(aSCRewardItemPickInfo != null)
							{
								List<SCItemsCountInfo> aSCItemsCountInfos = aSCRewardItemPickInfo.GetItemsCountInfos();
								for(int i = 0;i < aSCItemsCountInfos.Count;i++)
								{
									anItemCount += aSCItemsCountInfos[i].GetCount();
									List<int> anItemIds = new List<int>();
									anItemIds = aSCItemsCountInfos[i].GetItemIds();
									if(anItemIds.Count > 0)
									{
										aRewardItemTypes.AddRange(anItemIds);
										List<int> aTypes = new List<int>(anItemIds);
										int aCount = aSCItemsCountInfos[i].GetCount();
										Dictionary<int,List<int>> aRewardTypeDictionary = new Dictionary<int,List<int>>();
										for(int j = 0;j < anItemIds.Count;j++)
										{
											SCFortuneHutRewardItemInfo aSCFortuneHutRewardItemInfo = aSCFortuneHutRewardInfo.GetRewardItemInfoWithType(anItemIds[j]);
											if(aSCFortuneHutRewardItemInfo != null)
											{
												// Entity ids in the Generated state are preferred,
												// and the None-state ids are used only when none
												// exist.
												aRewardTypeDictionary[anItemIds[j]] = aSCFortuneHutRewardItemInfo.GetEntityIds(inLevel,(int)SCFortuneHutRewardItemState.eSCFortuneHutRewardItemStateGenerated);
												if(aRewardTypeDictionary[anItemIds[j]].Count == 0)
												{
													aRewardTypeDictionary[anItemIds[j]] = aSCFortuneHutRewardItemInfo.GetEntityIds(inLevel,(int)SCFortuneHutRewardItemState.eSCFortuneHutRewardItemStateNone);
												}
												aRewardTypeEntityIds[anItemIds[j]] = aRewardTypeDictionary[anItemIds[j]];
											}
										}
										SCUtilities.random_shuffle(aTypes);
										// First pass: each type in the group is tried at most
										// once, so the group's count is spread over distinct types
										// before any type repeats.
										while(aCount > 0 && aTypes.Count > 0)
										{
											int anIndex = UnityEngine.Random.Range(0,aTypes.Count);
											int aType = aTypes[anIndex];
											SCRewardItemInfo aSCRewardItemInfo = GetRandomRewardItemInfo(aSCFortuneHutRewardInfo,aRewardTypeDictionary,aType);
											if(aSCRewardItemInfo != null)
											{
												aRewardItemInfos.Add(aSCRewardItemInfo);
												aCount--;
											}
											aTypes.RemoveAt(anIndex);
										}
										aTypes = new List<int>(anItemIds);
										// Second pass: types may repeat until the group's count is
										// met or every pool is empty. A type is dropped once its
										// pool runs out.
										while(aCount > 0 && aTypes.Count > 0 && aRewardTypeDictionary.Count > 0)
										{
											int anIndex = UnityEngine.Random.Range(0,aTypes.Count);
											int aType = aTypes[anIndex];
											SCRewardItemInfo aSCRewardItemInfo = GetRandomRewardItemInfo(aSCFortuneHutRewardInfo,aRewardTypeDictionary,aType);
											if(aSCRewardItemInfo != null)
											{
												aRewardItemInfos.Add(aSCRewardItemInfo);
												aCount--;
											}
											if(aRewardTypeDictionary[aType].Count == 0)
											{
												aRewardTypeDictionary.Remove(aType);
												aTypes.RemoveAt(anIndex);
											}
										}
									}
								}
							}
						}
						// Tops up the board from all groups' types until it reaches anItemCount. A
						// type listed in several groups appears several times in aRewardItemTypes,
						// which raises its chance of being picked.
						while(aRewardItemInfos.Count < anItemCount && aRewardItemTypes.Count > 0 && aRewardTypeEntityIds.Count > 0)
						{
							int anIndex = UnityEngine.Random.Range(0,aRewardItemTypes.Count);
							int aType = aRewardItemTypes[anIndex];
							SCRewardItemInfo aSCRewardItemInfo = GetRandomRewardItemInfo(aSCFortuneHutRewardInfo,aRewardTypeEntityIds,aType);
							if(aSCRewardItemInfo != null)
							{
								int anItemIndex = 0;
								for(;anItemIndex < aRewardItemInfos.Count;anItemIndex++)
								{
									if(aRewardItemInfos[anItemIndex].GetId() == aSCRewardItemInfo.GetId())
									{
										break;
									}
								}
								// Adds the draw only if no item with the same id is already on the
								// board.
								if(anItemIndex == aRewardItemInfos.Count)
								{
									aRewardItemInfos.Add(aSCRewardItemInfo);
								}
							}
							if(aRewardTypeEntityIds[aType].Count == 0)
							{
								aRewardTypeEntityIds.Remove(aType);
								// RemoveAll drops every duplicate entry of the exhausted type, not
								// just one.
								aRewardItemTypes.RemoveAll(t => t == aType);
							}
						}
						// The board is stored and saved only when it reached the full size.
						// Otherwise the earlier board stays in place.
						if(aRewardItemInfos.Count >= anItemCount)
						{
							SCUtilities.random_shuffle(aRewardItemInfos);
							DebugLog.Log("rewardItemInfos " + aRewardItemInfos.Count);
							SCUserDetailsManager.Instance.SetFortuneHutRewardItemInfos(aRewardItemInfos);
							SCUserDetailsManager.Instance.SetFortuneHutWaitingToCollectReward(false);
							SCUserStateManager.Instance.SaveUserStateForPlayer(false,false);
						}
					}
				}
			}
		}
			
		/// <summary>
		/// Price of the next spend: base amount plus the increment per trial, capped at the
		/// maximum. Example: base 10, increment 5 and 3 trials give 25, and with a maximum of 20
		/// the result is 20. An unknown currency id returns 0.
		/// </summary>
		public int GetCurrencyAmount(int inCurrencyId)
		{
			int anAmount = 0;
			SCCurrencyInfo aSCCurrencyInfo = SCFortuneHutConfigManager.Instance.GetCurrencyInfoWithId(inCurrencyId);
			if(aSCCurrencyInfo != null)
			{
				int aTrialCount = SCUserDetailsManager.Instance.GetFortuneHutTrialCount(inCurrencyId);
				anAmount = aSCCurrencyInfo.GetAmount() + aSCCurrencyInfo.GetAmountInc() * aTrialCount;
				if(anAmount > aSCCurrencyInfo.GetMaxAmount())
				{
					anAmount = aSCCurrencyInfo.GetMaxAmount();
				}
			}
			return anAmount;
		}
			
		/// <summary>
		/// Picks a bundle type from the currency's probability distribution. It then looks up
		/// candidate bundle ids for the item's build-time value from GetBundleLevel and applies the
		/// last matching bundle's size. If any lookup fails, the amount is left unchanged.
		/// </summary>
		public void SetRandomBundleSize(SCFortuneHutRewardItemInfo inFortuneHutRewardItemInfo,SCRewardItemInfo inRewardItemInfo,int inCurrencyId)
		{
			if(inFortuneHutRewardItemInfo != null && inRewardItemInfo != null)
			{
				SCProbabilityDistributionInfo aSCProbabilityDistributionInfo = SCProbabilityConfigManager.Instance.GetProbabilityDistributionInfoWithId(inFortuneHutRewardItemInfo.GetBundleSizeProbabilityDistributionId(inCurrencyId));
				if(aSCProbabilityDistributionInfo != null)
				{
					int aBundleTypeId = SCUserDetailsManager.Instance.GetRewardItemId(aSCProbabilityDistributionInfo);
					int anEntityLevel = GetBundleLevel((uint)inRewardItemInfo.GetId());
					List<int> anIds = inFortuneHutRewardItemInfo.GetBundleSizeIds(anEntityLevel);
					SCBundleInfo aSCBundleInfo = GetFeasibleBundleInfo(anIds,aBundleTypeId);
					if(aSCBundleInfo != null)
					{
						inRewardItemInfo.SetAmount(aSCBundleInfo.GetSize());
					}
				}
			}
		}
			
		/// <summary>
		/// Draws GetRewardCount items. Each draw first picks a type among the eligible types by
		/// probability, then a random eligible item of that type. The trial count is incremented
		/// once per call, whatever the number of draws.
		/// </summary>
		public void SelectRandomRewardItems(SCCurrencyInfo inCurrencyInfo)
		{
			if(inCurrencyInfo != null)
			{
				SCFortuneHutRewardInfo aSCFortuneHutRewardInfo = SCFortuneHutConfigManager.Instance.GetFortuneHutRewardInfoWithId(SCUserDetailsManager.Instance.GetFortuneHutRewardId());
				// The level of this entity selects which probability distribution the currency
				// uses.
				SCEntityLevelInfo aSCEntityLevelInfo = SCGameStateManager.Instance.GetEntityLevelInfoForId(6031);
				SCProbabilityDistributionInfo aSCProbabilityDistributionInfo = SCProbabilityConfigManager.Instance.GetProbabilityDistributionInfoWithId(inCurrencyInfo.GetProbabilityDistributionId(aSCEntityLevelInfo.GetEntityLevel()));
				for(int i = 0;i < inCurrencyInfo.GetRewardCount();i++)
				{
					List<int> anIntgetEligibleRewardItemTypes = SCUserDetailsManager.Instance.GetEligibleFortuneHutRewardItemTypes();
					int aRewardItemTypeIndex = SCUserDetailsManager.Instance.GetRewardItemId(aSCProbabilityDistributionInfo,anIntgetEligibleRewardItemTypes);
					List<SCRewardItemInfo> anEligibleRewardItemInfos = SCUserDetailsManager.Instance.GetEligibleFortuneHutRewardItemInfosWithType(aRewardItemTypeIndex);
					// A draw that finds no eligible item of the chosen type is simply skipped, so
					// fewer items than the reward count may be selected.
					if(anEligibleRewardItemInfos.Count > 0)
					{
						SCRewardItemInfo aRewardItemInfo = anEligibleRewardItemInfos[UnityEngine.Random.Range(0,anEligibleRewardItemInfos.Count)];
						SetRandomBundleSize(aSCFortuneHutRewardInfo.GetRewardItemInfoWithType(aRewardItemInfo.GetRewardType()),aRewardItemInfo,inCurrencyInfo.GetId());
						aRewardItemInfo.SetState((int)SCFortuneHutRewardItemState.eSCFortuneHutRewardItemStateSelected);
					}
				}
				SCUserDetailsManager.Instance.SetFortuneHutTrialCount(inCurrencyInfo.GetId(),SCUserDetailsManager.Instance.GetFortuneHutTrialCount(inCurrencyInfo.GetId()) + 1);
			}
		}
	}
}
