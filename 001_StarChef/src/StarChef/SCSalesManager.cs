/*
 * Generates, stores and clears time-limited discount offers on appliances and decoratives, and
 * schedules a local notification before each sale ends. Offer data lives in SCUserDetailsManager
 * as dictionaries from entity ID to discount percent, plus an offer start time and a frequency
 * start time per category. Those two timers gate regeneration: new offers are built only when a
 * category has no offers and its frequency time is 0. Clearing offers restarts the frequency time,
 * and ResetApplianceOfferFreq or ResetDecorativeOfferFreq must set it back to 0 before offers can
 * be generated again. Each discount is scaled between a segment's configured minimum and maximum,
 * in 5-point steps, by how far the player has progressed past the item's unlock level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	public class SCSalesManager
	{
		/// <summary>
		/// These three constants hold the same values that the decorative Collect methods use as
		/// literals: above 20 candidates 30% of them get offers, otherwise 50%.
		/// </summary>
		public const int MIN_CNT_FOR_30_PER_DISC_DECO = 20;

		public const int DECO_DISC_ONE = 30;

		public const int DECO_DISC_TWO = 50;

		/// <summary>
		/// Created lazily by Instance on first access and then reused for the life of the process.
		/// </summary>
		private static SCSalesManager instance;

		public SCSalesManager()
		{
		}

		public static SCSalesManager Instance
		{
			get
			{
				if (SCSalesManager.instance == null)
				{
					SCSalesManager.instance = new SCSalesManager();
				}
				return SCSalesManager.instance;
			}
		}

		~SCSalesManager()
		{
		}

		/// <summary>
		/// Sorts the list in place by ascending unlock level. List.Sort is not stable, so entities
		/// sharing an unlock level may end up in any order relative to each other.
		/// </summary>
		public void SortEntityItems(List<SCGameEntity> entityArray)
		{
			if (entityArray.Count > 0)
			{
				entityArray.Sort(delegate(SCGameEntity entity1, SCGameEntity entity2)
				{
					int unlockLevel = entity1.GetUnlockLevel();
					return unlockLevel.CompareTo(entity2.GetUnlockLevel());
				});
			}
		}

		/// <summary>
		/// A category is refilled only when it has no stored offers and its frequency start time is
		/// 0. A nonzero frequency time means a cooldown started by RemoveAll*Offers or
		/// Remove*OfferWithId is still in force.
		/// </summary>
		public void InitializeAllOffers()
		{
			if (!this.HasAnyOffersForAppliances() && SCUserDetailsManager.Instance.GetApplianceFreqStartTime() == 0.0)
			{
				this.CheckAnyOffersForAppliances();
			}
			if (!this.HasAnyOffersForDecorative() && SCUserDetailsManager.Instance.GetDecorativeFreqStartTime() == 0.0)
			{
				this.CheckAnyOffersForDecorative();
			}
		}

		public void InitializeSplOccationOffers()
		{
			if (!this.HasAnyOffersForAppliances() && !this.HasAnyOffersForDecorative() && !this.HasAnySpecialOccationOffer())
			{
			}
		}

		/// <summary>
		/// Builds appliance offers only when both the global and the appliance virtual-item-sale
		/// switches are on. Candidates are unlocked appliances the player owns fewer of than the
		/// level allows and whose coin price is above the current coin balance. About half of them,
		/// rounded up, receive an offer.
		/// </summary>
		public void CheckAnyOffersForAppliances()
		{
			if (SCGameVariablesConfigManager.Instance().IsEnabledVirtualItemSale() && SCGameVariablesConfigManager.Instance().IsEnabledApplVirtualItemSale())
			{
				List<SCGameEntity> gameEntityList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1);
				// Sorting by unlock level first means the offers go to the earliest-unlocked
				// candidates, because the loop below takes candidateIds[0..offerCount).
				this.SortEntityItems(gameEntityList);
				uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				List<int> candidateIds = new List<int>();
				// Entity IDs are collected instead of entities, so the offer loop below looks each
				// one up again through GetGameEntity.
				foreach (SCGameEntity scgameEntity in gameEntityList)
				{
					SCGameEntityTypes entityType = scgameEntity.GetEntityType();
					uint entitySubType = scgameEntity.GetEntitySubType();
					int maxQuantityOfEntity = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(entityType, (int)entitySubType, (int)currentLevelNumber);
					int objectCountOfEntity = SCGameObjectManager.Instance.GetObjectCountOfEntity(scgameEntity);
					// Both sides are promoted to long, so a uint level and an int unlock level
					// compare without sign trouble.
					if (scgameEntity.GetUnlockLevel() <= currentLevelNumber && objectCountOfEntity < maxQuantityOfEntity)
					{
						// Only appliances the player cannot yet afford with coins become
						// candidates. Affordable ones get no discount.
						if (scgameEntity.GetPriceCoins() > SCUserDetailsManager.Instance.GetCoinsCount())
						{
							candidateIds.Add((int)scgameEntity.GetEntityID());
						}
					}
				}
				if (candidateIds.Count > 0)
				{
					// Example: 5 candidates give ceil(5 / 2f) = 3 offers, and 1 candidate gives 1.
					// The count never exceeds the list size, so candidateIds[i] stays in range.
					uint offerCount = 1u;
					if (candidateIds.Count > 1)
					{
						offerCount = (uint)Math.Ceiling(candidateIds.Count / 2f);
					}
					for (int i = 0; i < offerCount; i++)
					{
						SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)candidateIds[i]);
						int unlockLevel = gameEntity.GetUnlockLevel();
						int unlockThresholdLevel = gameEntity.GetUnlockThresholdLevel();
						// Progress runs from the unlock level (0%) to the threshold level (100%)
						// and is capped at 100 once the threshold is reached. Example: unlock 5,
						// threshold 15, level 11 gives a span of 10, 6 levels since unlock, and
						// 60%.
						int levelSpan = unlockThresholdLevel - unlockLevel;
						// The candidate filter already ensured the unlock level is at most the
						// current level, so this unsigned subtraction is not negative.
						int levelsSinceUnlock = (int)(currentLevelNumber - (uint)unlockLevel);
						int progressPercent = 0;
						if ((ulong)currentLevelNumber >= (ulong)((long)unlockThresholdLevel))
						{
							progressPercent = 100;
						}
						else
						{
							progressPercent = levelsSinceUnlock * 100 / levelSpan;
						}
						int applMinPercForSegment = SCSaleInfoConfigManager.Instance.GetApplMinPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
						int applMaxPercForSegment = SCSaleInfoConfigManager.Instance.GetApplMaxPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
						// Progress is turned into a discount that rises from the segment minimum
						// toward the maximum in whole 5-point steps, rounded down. Example: min
						// 10, max 50, progress 60 gives 0.4 per percent, 24 / 5 = 4.8, truncated
						// to 4 steps, so 10 + 20 = 30%.
						double discountPerProgressPercent = (applMaxPercForSegment - applMinPercForSegment) / 100.0;
						int discountSteps = (int)(discountPerProgressPercent * progressPercent / 5.0);
						int inPerc = applMinPercForSegment + discountSteps * 5;
						// Writes the percent under the entity ID in the stored appliance offer
						// dictionary.
						SCUserDetailsManager.Instance.SetApplianceOfferInfo((int)gameEntity.GetEntityID(), inPerc);
						// Only the first offer of a batch sets the start time. Later offers share
						// it, so the whole batch ends together.
						if (SCUserDetailsManager.Instance.GetApplianceOfferStartTime() == 0.0)
						{
							SCUserDetailsManager.Instance.SetApplianceOfferStartTime(SCGameTimeManager.Instance().GetCurrentTime());
						}
					}
				}
			}
		}

		/// <summary>
		/// True when at least one appliance offer is stored, whatever its percent.
		/// </summary>
		public bool HasAnyOffersForAppliances()
		{
			bool result = false;
			Dictionary<int, int> applianceOfferInfoList = SCUserDetailsManager.Instance.GetApplianceOfferInfoList();
			if (applianceOfferInfoList.Count > 0)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Scans the stored dictionary for the key and returns false when the ID is absent.
		/// </summary>
		public bool HasAnyOffersForApplianceWithId(int inId)
		{
			bool result = false;
			Dictionary<int, int> applianceOfferInfoList = SCUserDetailsManager.Instance.GetApplianceOfferInfoList();
			foreach (KeyValuePair<int, int> keyValuePair in applianceOfferInfoList)
			{
				if (keyValuePair.Key == inId)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns 0 when the ID has no offer. A stored offer of 0% looks the same, so call
		/// HasAnyOffersForApplianceWithId to tell the two cases apart.
		/// </summary>
		public int GetOfferPercentForApplianceWithId(int inId)
		{
			int result = 0;
			Dictionary<int, int> applianceOfferInfoList = SCUserDetailsManager.Instance.GetApplianceOfferInfoList();
			foreach (KeyValuePair<int, int> keyValuePair in applianceOfferInfoList)
			{
				if (keyValuePair.Key == inId)
				{
					result = keyValuePair.Value;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Clears every appliance offer and its start time, then starts the frequency cooldown at
		/// the current time. Until ResetApplianceOfferFreq zeroes that time, InitializeAllOffers
		/// will not generate new appliance offers.
		/// </summary>
		public void RemoveAllApplianceOffers()
		{
			SCUserDetailsManager.Instance.RemoveAllApplianceOffersFromList();
			SCUserDetailsManager.Instance.SetApplianceOfferStartTime(0.0);
			SCUserDetailsManager.Instance.SetApplianceFreqStartTime(SCGameTimeManager.Instance().GetCurrentTime());
		}

		/// <summary>
		/// Removes one offer. The start time is cleared and the cooldown started only when that was
		/// the last offer and no cooldown is already running, so an existing frequency time is
		/// never moved forward.
		/// </summary>
		public void RemoveApplianceOfferWithId(int inId)
		{
			SCUserDetailsManager.Instance.RemoveApplianceOfferWithId(inId);
			if (!this.HasAnyOffersForAppliances() && SCUserDetailsManager.Instance.GetApplianceFreqStartTime() == 0.0)
			{
				SCUserDetailsManager.Instance.SetApplianceOfferStartTime(0.0);
				SCUserDetailsManager.Instance.SetApplianceFreqStartTime(SCGameTimeManager.Instance().GetCurrentTime());
			}
		}

		/// <summary>
		/// Setting the frequency time to 0 is what makes the appliance category eligible again in
		/// InitializeAllOffers.
		/// </summary>
		public void ResetApplianceOfferFreq()
		{
			SCUserDetailsManager.Instance.SetApplianceFreqStartTime(0.0);
		}

		/// <summary>
		/// Picks two areas, then fills offers in each. Areas whose decoration goal is not yet
		/// achieved come first. Missing slots are filled at random from areas 0–2, or 0–3 once
		/// terrain group 20 is unlocked. Areas 0, 1 and 3 are each split into two distinct
		/// sub-areas out of four, while area 2 is handled as a single group.
		/// </summary>
		public void CheckAnyOffersForDecorative()
		{
			if (SCGameVariablesConfigManager.Instance().IsEnabledVirtualItemSale() && SCGameVariablesConfigManager.Instance().IsEnabledDecoVirtualItemSale())
			{
				List<int> chosenAreas = new List<int>();
				List<int> unachievedAreas = new List<int>();
				unachievedAreas.Clear();
				int areaCount = 0;
				// Keys are area numbers and values tell whether that area's decoration goal is
				// achieved. Only unachieved areas are preferred.
				Dictionary<int, bool> decoGoalAcheiInfo = SCUserDetailsManager.Instance.GetDecoGoalAcheiInfo();
				foreach (KeyValuePair<int, bool> keyValuePair in decoGoalAcheiInfo)
				{
					if (!keyValuePair.Value)
					{
						unachievedAreas.Add(keyValuePair.Key);
					}
				}
				int count = unachievedAreas.Count;
				if (count > 0)
				{
					// With exactly one unachieved area it is taken directly. With two or more, two
					// distinct ones are drawn.
					if (count == 1)
					{
						chosenAreas.Add(unachievedAreas[0]);
					}
					else
					{
						areaCount = unachievedAreas.Count;
						for (int i = 0; i < 2; i++)
						{
							// Random.Range with int bounds excludes the upper bound, so the index
							// stays within unachievedAreas. On a repeat, the next entry (wrapping around) is
							// taken instead, which keeps the two picks distinct.
							int index = UnityEngine.Random.Range(0, areaCount);
							if (!chosenAreas.Contains(unachievedAreas[index]))
							{
								chosenAreas.Add(unachievedAreas[index]);
							}
							else
							{
								chosenAreas.Add(unachievedAreas[(index + 1) % areaCount]);
							}
						}
					}
				}
				// This runs when fewer than two unachieved areas were found. With one already
				// chosen, a repeat draw moves to the next area. Example: areaCount 3, chosen [2],
				// draw 2 gives (2 + 1) % 3 = 0.
				int chosenCount = chosenAreas.Count;
				if (chosenCount < 2)
				{
					int inStart = chosenCount;
					areaCount = 3;
					if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(20))
					{
						areaCount = 4;
					}
					for (int j = inStart; j < 2; j++)
					{
						int drawnArea = UnityEngine.Random.Range(0, areaCount);
						if (!chosenAreas.Contains(drawnArea))
						{
							chosenAreas.Add(drawnArea);
						}
						else
						{
							chosenAreas.Add((drawnArea + 1) % areaCount);
						}
					}
				}
				// Only the values 0 to 3 have a branch. Any other area number taken from the goal
				// dictionary produces no offers.
				foreach (int chosenArea in chosenAreas)
				{
					switch (chosenArea)
					{
					// The same draw-two-distinct pattern over sub-areas 0–3 appears in the
					// restaurant, kitchen and garden branches. A repeat draw takes the next
					// sub-area, wrapping from 3 to 0.
					case 0:
					{
						List<int> restaurantSubAreas = new List<int>();
						for (int k = 0; k < 2; k++)
						{
							int drawnSubArea = UnityEngine.Random.Range(0, 4);
							if (!restaurantSubAreas.Contains(drawnSubArea))
							{
								restaurantSubAreas.Add(drawnSubArea);
							}
							else
							{
								restaurantSubAreas.Add((drawnSubArea + 1) % 4);
							}
						}
						foreach (int subArea in restaurantSubAreas)
						{
							this.CollectRestaurantOfferDecorativeForSubArea(subArea);
						}
						break;
					}
					case 1:
					{
						List<int> kitchenSubAreas = new List<int>();
						for (int l = 0; l < 2; l++)
						{
							int drawnSubArea = UnityEngine.Random.Range(0, 4);
							if (!kitchenSubAreas.Contains(drawnSubArea))
							{
								kitchenSubAreas.Add(drawnSubArea);
							}
							else
							{
								kitchenSubAreas.Add((drawnSubArea + 1) % 4);
							}
						}
						foreach (int subArea in kitchenSubAreas)
						{
							this.CollectKitchenOfferDecorativeForSubArea(subArea);
						}
						break;
					}
					case 2:
						this.CollectBackyardOfferDecorative();
						break;
					case 3:
					{
						List<int> gardenSubAreas = new List<int>();
						for (int m = 0; m < 2; m++)
						{
							int drawnSubArea = UnityEngine.Random.Range(0, 4);
							if (!gardenSubAreas.Contains(drawnSubArea))
							{
								gardenSubAreas.Add(drawnSubArea);
							}
							else
							{
								gardenSubAreas.Add((drawnSubArea + 1) % 4);
							}
						}
						foreach (int subArea in gardenSubAreas)
						{
							this.CollectGardenOfferDecorativeForSubArea(subArea);
						}
						break;
					}
					}
				}
			}
		}

		/// <summary>
		/// Gathers decoratives unlocked up to the current level from the subtypes grouped under the
		/// given restaurant sub-area. It drops those above the player's star rating, and also drops
		/// subtypes 2 and 3 when CanShowOffer says no spare placement remains. A share of the rest
		/// gets random offers. Any inSubArea outside 0–3 leaves the list empty, and no offers are
		/// made.
		/// </summary>
		public void CollectRestaurantOfferDecorativeForSubArea(int inSubArea)
		{
			List<SCGameEntity> candidates = new List<SCGameEntity>();
			List<SCGameEntity> subTypeEntities = new List<SCGameEntity>();
			int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (inSubArea)
			{
			case 0:
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 2, currentLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 4, currentLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 10, currentLevel);
				candidates.AddRange(subTypeEntities);
				break;
			case 1:
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3, currentLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 5, currentLevel);
				candidates.AddRange(subTypeEntities);
				break;
			case 2:
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 9, currentLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 12, currentLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 22, currentLevel);
				candidates.AddRange(subTypeEntities);
				break;
			case 3:
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 8, currentLevel);
				candidates.AddRange(subTypeEntities);
				break;
			}
			// Exclusions are collected first and removed after the loop, because removing from
			// candidates while iterating it with foreach would throw.
			List<SCGameEntity> excludedEntities = new List<SCGameEntity>();
			foreach (SCGameEntity scgameEntity in candidates)
			{
				int unlockStarLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)scgameEntity.GetEntityID());
				int starRating = (int)SCUserDetailsManager.Instance.GetStarRating();
				if (unlockStarLevel > starRating)
				{
					excludedEntities.Add(scgameEntity);
				}
				uint entitySubType = scgameEntity.GetEntitySubType();
				// Only these two subtypes go through the placement check. CanShowOffer counts
				// visible placements only for subtypes 2, 3, 14, 16, 25 and 27.
				if (entitySubType == 2u || entitySubType == 3u)
				{
					if (!this.CanShowOffer(scgameEntity) && !excludedEntities.Contains(scgameEntity))
					{
						excludedEntities.Add(scgameEntity);
					}
				}
			}
			foreach (SCGameEntity excludedEntity in excludedEntities)
			{
				if (candidates.Contains(excludedEntity))
				{
					candidates.Remove(excludedEntity);
				}
			}
			// Example: 25 candidates give ceil(750 / 100f) = 8 offers, and 7 candidates give
			// ceil(3.5) = 4. 0 candidates give 0, and the loop below does not run.
			int offerCount = candidates.Count;
			if (offerCount > 20)
			{
				offerCount = (int)Math.Ceiling(30 * offerCount / 100f);
			}
			else
			{
				offerCount = (int)Math.Ceiling(50 * offerCount / 100f);
			}
			for (; offerCount != 0; offerCount--)
			{
				// The index is drawn from [0, offerCount). The chosen entity is removed afterwards, so
				// it is not offered twice in this call. Both the candidates list and offerCount shrink by one on
				// each pass.
				int index = UnityEngine.Random.Range(0, offerCount);
				SCGameEntity chosenEntity = candidates[index];
				// Same progress and 5-point discount rule as for appliances, but using the
				// segment's decorative minimum and maximum percents.
				int unlockLevel = chosenEntity.GetUnlockLevel();
				int unlockThresholdLevel = chosenEntity.GetUnlockThresholdLevel();
				int levelSpan = unlockThresholdLevel - unlockLevel;
				int levelsSinceUnlock = currentLevel - unlockLevel;
				int progressPercent = 0;
				if (currentLevel >= unlockThresholdLevel)
				{
					progressPercent = 100;
				}
				else
				{
					progressPercent = levelsSinceUnlock * 100 / levelSpan;
				}
				int decoMinPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMinPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				int decoMaxPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMaxPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				double discountPerProgressPercent = (decoMaxPercForSegment - decoMinPercForSegment) / 100.0;
				int discountSteps = (int)(discountPerProgressPercent * progressPercent / 5.0);
				int inPerc = decoMinPercForSegment + discountSteps * 5;
				// Offers from every sub-area and area call accumulate in the same decorative
				// dictionary keyed by entity ID.
				SCUserDetailsManager.Instance.SetDecorativeOfferInfo((int)chosenEntity.GetEntityID(), inPerc);
				if (SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() == 0.0)
				{
					SCUserDetailsManager.Instance.SetDecorativeOfferStartTime(SCGameTimeManager.Instance().GetCurrentTime());
				}
				if (candidates.Contains(chosenEntity))
				{
					candidates.Remove(chosenEntity);
				}
			}
		}

		/// <summary>
		/// Kitchen version of the restaurant collector: it uses a different subtype grouping per
		/// sub-area, and subtypes 16 and 14 go through the placement check.
		/// </summary>
		public void CollectKitchenOfferDecorativeForSubArea(int inSubArea)
		{
			List<SCGameEntity> candidates = new List<SCGameEntity>();
			List<SCGameEntity> subTypeEntities = new List<SCGameEntity>();
			int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (inSubArea)
			{
			case 0:
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 16, currentLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 17, currentLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 21, currentLevel);
				candidates.AddRange(subTypeEntities);
				break;
			case 1:
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 14, currentLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 15, currentLevel);
				candidates.AddRange(subTypeEntities);
				break;
			case 2:
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 19, currentLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 20, currentLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 23, currentLevel);
				candidates.AddRange(subTypeEntities);
				break;
			case 3:
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 18, currentLevel);
				candidates.AddRange(subTypeEntities);
				break;
			}
			List<SCGameEntity> excludedEntities = new List<SCGameEntity>();
			foreach (SCGameEntity scgameEntity in candidates)
			{
				int unlockStarLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)scgameEntity.GetEntityID());
				int starRating = (int)SCUserDetailsManager.Instance.GetStarRating();
				if (unlockStarLevel > starRating)
				{
					excludedEntities.Add(scgameEntity);
				}
				uint entitySubType = scgameEntity.GetEntitySubType();
				// Only these two kitchen subtypes go through CanShowOffer. All others are filtered
				// on star rating alone.
				if (entitySubType == 16u || entitySubType == 14u)
				{
					if (!this.CanShowOffer(scgameEntity) && !excludedEntities.Contains(scgameEntity))
					{
						excludedEntities.Add(scgameEntity);
					}
				}
			}
			foreach (SCGameEntity excludedEntity in excludedEntities)
			{
				if (candidates.Contains(excludedEntity))
				{
					candidates.Remove(excludedEntity);
				}
			}
			int offerCount = candidates.Count;
			if (offerCount > 20)
			{
				offerCount = (int)Math.Ceiling(30 * offerCount / 100f);
			}
			else
			{
				offerCount = (int)Math.Ceiling(50 * offerCount / 100f);
			}
			for (; offerCount != 0; offerCount--)
			{
				int index = UnityEngine.Random.Range(0, offerCount);
				SCGameEntity chosenEntity = candidates[index];
				int unlockLevel = chosenEntity.GetUnlockLevel();
				int unlockThresholdLevel = chosenEntity.GetUnlockThresholdLevel();
				int levelSpan = unlockThresholdLevel - unlockLevel;
				int levelsSinceUnlock = currentLevel - unlockLevel;
				int progressPercent = 0;
				if (currentLevel >= unlockThresholdLevel)
				{
					progressPercent = 100;
				}
				else
				{
					progressPercent = levelsSinceUnlock * 100 / levelSpan;
				}
				int decoMinPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMinPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				int decoMaxPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMaxPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				double discountPerProgressPercent = (decoMaxPercForSegment - decoMinPercForSegment) / 100.0;
				int discountSteps = (int)(discountPerProgressPercent * progressPercent / 5.0);
				int inPerc = decoMinPercForSegment + discountSteps * 5;
				SCUserDetailsManager.Instance.SetDecorativeOfferInfo((int)chosenEntity.GetEntityID(), inPerc);
				if (SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() == 0.0)
				{
					SCUserDetailsManager.Instance.SetDecorativeOfferStartTime(SCGameTimeManager.Instance().GetCurrentTime());
				}
				if (candidates.Contains(chosenEntity))
				{
					candidates.Remove(chosenEntity);
				}
			}
		}

		/// <summary>
		/// The backyard has no sub-areas. Its two subtypes are pooled and filtered on star rating
		/// only, with no placement check, before the usual offer-count and discount steps.
		/// </summary>
		public void CollectBackyardOfferDecorative()
		{
			List<SCGameEntity> candidates = new List<SCGameEntity>();
			List<SCGameEntity> subTypeEntities = new List<SCGameEntity>();
			int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 11, currentLevel);
			candidates.AddRange(subTypeEntities);
			subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 24, currentLevel);
			candidates.AddRange(subTypeEntities);
			List<SCGameEntity> excludedEntities = new List<SCGameEntity>();
			foreach (SCGameEntity scgameEntity in candidates)
			{
				int unlockStarLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)scgameEntity.GetEntityID());
				int starRating = (int)SCUserDetailsManager.Instance.GetStarRating();
				if (unlockStarLevel > starRating)
				{
					excludedEntities.Add(scgameEntity);
				}
			}
			foreach (SCGameEntity excludedEntity in excludedEntities)
			{
				if (candidates.Contains(excludedEntity))
				{
					candidates.Remove(excludedEntity);
				}
			}
			int offerCount = candidates.Count;
			if (offerCount > 20)
			{
				offerCount = (int)Math.Ceiling(30 * offerCount / 100f);
			}
			else
			{
				offerCount = (int)Math.Ceiling(50 * offerCount / 100f);
			}
			for (; offerCount != 0; offerCount--)
			{
				int index = UnityEngine.Random.Range(0, offerCount);
				SCGameEntity chosenEntity = candidates[index];
				int unlockLevel = chosenEntity.GetUnlockLevel();
				int unlockThresholdLevel = chosenEntity.GetUnlockThresholdLevel();
				int levelSpan = unlockThresholdLevel - unlockLevel;
				int levelsSinceUnlock = currentLevel - unlockLevel;
				int progressPercent = 0;
				if (currentLevel >= unlockThresholdLevel)
				{
					progressPercent = 100;
				}
				else
				{
					progressPercent = levelsSinceUnlock * 100 / levelSpan;
				}
				int decoMinPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMinPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				int decoMaxPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMaxPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				double discountPerProgressPercent = (decoMaxPercForSegment - decoMinPercForSegment) / 100.0;
				int discountSteps = (int)(discountPerProgressPercent * progressPercent / 5.0);
				int inPerc = decoMinPercForSegment + discountSteps * 5;
				SCUserDetailsManager.Instance.SetDecorativeOfferInfo((int)chosenEntity.GetEntityID(), inPerc);
				if (SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() == 0.0)
				{
					SCUserDetailsManager.Instance.SetDecorativeOfferStartTime(SCGameTimeManager.Instance().GetCurrentTime());
				}
				if (candidates.Contains(chosenEntity))
				{
					candidates.Remove(chosenEntity);
				}
			}
		}

		/// <summary>
		/// Garden version of the collector. Unlock and progress levels are measured from the level
		/// at which the garden restaurant was constructed, not from the player's absolute level.
		/// </summary>
		public void CollectGardenOfferDecorativeForSubArea(int inSubArea)
		{
			List<SCGameEntity> candidates = new List<SCGameEntity>();
			List<SCGameEntity> subTypeEntities = new List<SCGameEntity>();
			int gardenLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			// The garden's construction level counts as garden level 1. Example: current level 30,
			// built at level 21 gives 20 levels before the garden, so gardenLevel is 10.
			int levelsBeforeGarden = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
			gardenLevel -= levelsBeforeGarden;
			switch (inSubArea)
			{
			case 0:
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 27, gardenLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 28, gardenLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 32, gardenLevel);
				candidates.AddRange(subTypeEntities);
				break;
			case 1:
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 25, gardenLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 26, gardenLevel);
				candidates.AddRange(subTypeEntities);
				break;
			case 2:
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 30, gardenLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 31, gardenLevel);
				candidates.AddRange(subTypeEntities);
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 33, gardenLevel);
				candidates.AddRange(subTypeEntities);
				break;
			case 3:
				subTypeEntities = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 29, gardenLevel);
				candidates.AddRange(subTypeEntities);
				break;
			}
			List<SCGameEntity> excludedEntities = new List<SCGameEntity>();
			foreach (SCGameEntity scgameEntity in candidates)
			{
				int unlockStarLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)scgameEntity.GetEntityID());
				int starRating = (int)SCUserDetailsManager.Instance.GetStarRating();
				if (unlockStarLevel > starRating)
				{
					excludedEntities.Add(scgameEntity);
				}
				// Garden subtypes 27 and 25 go through the placement check. The rest are filtered
				// on star rating alone.
				uint entitySubType = scgameEntity.GetEntitySubType();
				if (entitySubType == 27u || entitySubType == 25u)
				{
					if (!this.CanShowOffer(scgameEntity) && !excludedEntities.Contains(scgameEntity))
					{
						excludedEntities.Add(scgameEntity);
					}
				}
			}
			foreach (SCGameEntity excludedEntity in excludedEntities)
			{
				if (candidates.Contains(excludedEntity))
				{
					candidates.Remove(excludedEntity);
				}
			}
			int offerCount = candidates.Count;
			if (offerCount > 20)
			{
				offerCount = (int)Math.Ceiling(30 * offerCount / 100f);
			}
			else
			{
				offerCount = (int)Math.Ceiling(50 * offerCount / 100f);
			}
			for (; offerCount != 0; offerCount--)
			{
				int index = UnityEngine.Random.Range(0, offerCount);
				SCGameEntity chosenEntity = candidates[index];
				int unlockLevel = chosenEntity.GetUnlockLevel();
				int unlockThresholdLevel = chosenEntity.GetUnlockThresholdLevel();
				int levelSpan = unlockThresholdLevel - unlockLevel;
				// The progress percent is computed against gardenLevel as well, so the discount
				// grows with levels played since the garden was built.
				int levelsSinceUnlock = gardenLevel - unlockLevel;
				int progressPercent = 0;
				if (gardenLevel >= unlockThresholdLevel)
				{
					progressPercent = 100;
				}
				else
				{
					progressPercent = levelsSinceUnlock * 100 / levelSpan;
				}
				int decoMinPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMinPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				int decoMaxPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMaxPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				double discountPerProgressPercent = (decoMaxPercForSegment - decoMinPercForSegment) / 100.0;
				int discountSteps = (int)(discountPerProgressPercent * progressPercent / 5.0);
				int inPerc = decoMinPercForSegment + discountSteps * 5;
				SCUserDetailsManager.Instance.SetDecorativeOfferInfo((int)chosenEntity.GetEntityID(), inPerc);
				if (SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() == 0.0)
				{
					SCUserDetailsManager.Instance.SetDecorativeOfferStartTime(SCGameTimeManager.Instance().GetCurrentTime());
				}
				if (candidates.Contains(chosenEntity))
				{
					candidates.Remove(chosenEntity);
				}
			}
		}

		/// <summary>
		/// Returns true when the entity still has an unfilled placement region. Regions in which
		/// the visible object is this same entity count as shown, and copies in stock count as
		/// filling a region too. Example: 4 regions, 1 shown, 2 in stock gives 4 &gt; 3, so true.
		/// With 3 in stock, 4 &gt; 4 is false.
		/// </summary>
		private bool CanShowOffer(SCGameEntity inEntity)
		{
			bool result = false;
			// A direct cast, so an entity that is not an SCTiledGameEntity throws
			// InvalidCastException here. The collectors call this only for specific decorative
			// subtypes.
			SCTiledGameEntity sctiledGameEntity = (SCTiledGameEntity)inEntity;
			List<SCTileRegions> placementRegions = sctiledGameEntity.GetPlacementRegions();
			int shownRegionCount = 0;
			foreach (SCTileRegions inRegionGID in placementRegions)
			{
				uint entitySubType = inEntity.GetEntitySubType();
				if (entitySubType == 2u)
				{
					// Only the first visible object in the region is compared with this entity,
					// and at most one shown placement is counted per region.
					List<int> visibleBaseObjectListForGIDAndLayer = SCWallManager.Instance.GetVisibleBaseObjectListForGIDAndLayer((int)inRegionGID);
					if (visibleBaseObjectListForGIDAndLayer.Count > 0)
					{
						SCGameObject gameObjectFromId = SCGameObjectManager.Instance.GetGameObjectFromId((uint)visibleBaseObjectListForGIDAndLayer[0]);
						if (gameObjectFromId != null)
						{
							SCGameEntity gameEntityRef = gameObjectFromId.GetGameEntityRef();
							if (gameEntityRef.GetEntityID() == inEntity.GetEntityID())
							{
								shownRegionCount++;
							}
						}
					}
				}
				else if (entitySubType == 16u)
				{
					List<int> visibleKitchenBaseObjectListForGIDAndLayer = SCWallManager.Instance.GetVisibleKitchenBaseObjectListForGIDAndLayer((int)inRegionGID);
					if (visibleKitchenBaseObjectListForGIDAndLayer.Count > 0)
					{
						SCGameObject gameObjectFromId2 = SCGameObjectManager.Instance.GetGameObjectFromId((uint)visibleKitchenBaseObjectListForGIDAndLayer[0]);
						if (gameObjectFromId2 != null)
						{
							SCGameEntity gameEntityRef2 = gameObjectFromId2.GetGameEntityRef();
							if (gameEntityRef2.GetEntityID() == inEntity.GetEntityID())
							{
								shownRegionCount++;
							}
						}
					}
				}
				else if (entitySubType == 3u)
				{
					// The floor lookups for subtypes 3, 14 and 25 take the entity type and ID
					// rather than the region, so every region iteration repeats the same lookup
					// and reaches the same result.
					List<int> visibleBaseObjectListForGIDAndLayer2 = SCFloorManager.Instance.GetVisibleBaseObjectListForGIDAndLayer(inEntity.GetEntityType(), inEntity.GetEntityID());
					if (visibleBaseObjectListForGIDAndLayer2.Count > 0)
					{
						SCGameObject gameObjectFromId3 = SCGameObjectManager.Instance.GetGameObjectFromId((uint)visibleBaseObjectListForGIDAndLayer2[0]);
						if (gameObjectFromId3 != null)
						{
							SCGameEntity gameEntityRef3 = gameObjectFromId3.GetGameEntityRef();
							if (gameEntityRef3.GetEntityID() == inEntity.GetEntityID())
							{
								shownRegionCount++;
							}
						}
					}
				}
				else if (entitySubType == 14u)
				{
					List<int> visibleKitchenBaseObjectListForGIDAndLayer2 = SCFloorManager.Instance.GetVisibleKitchenBaseObjectListForGIDAndLayer(inEntity.GetEntityType(), inEntity.GetEntityID());
					if (visibleKitchenBaseObjectListForGIDAndLayer2.Count > 0)
					{
						SCGameObject gameObjectFromId4 = SCGameObjectManager.Instance.GetGameObjectFromId((uint)visibleKitchenBaseObjectListForGIDAndLayer2[0]);
						if (gameObjectFromId4 != null)
						{
							SCGameEntity gameEntityRef4 = gameObjectFromId4.GetGameEntityRef();
							if (gameEntityRef4.GetEntityID() == inEntity.GetEntityID())
							{
								shownRegionCount++;
							}
						}
					}
				}
				else if (entitySubType == 27u)
				{
					List<int> visibleGardenBaseObjectListForGIDAndLayer = SCWallManager.Instance.GetVisibleGardenBaseObjectListForGIDAndLayer((int)inRegionGID);
					if (visibleGardenBaseObjectListForGIDAndLayer.Count > 0)
					{
						SCGameObject gameObjectFromId5 = SCGameObjectManager.Instance.GetGameObjectFromId((uint)visibleGardenBaseObjectListForGIDAndLayer[0]);
						if (gameObjectFromId5 != null)
						{
							SCGameEntity gameEntityRef5 = gameObjectFromId5.GetGameEntityRef();
							if (gameEntityRef5.GetEntityID() == inEntity.GetEntityID())
							{
								shownRegionCount++;
							}
						}
					}
				}
				else if (entitySubType == 25u)
				{
					List<int> visibleGardenBaseObjectListForGIDAndLayer2 = SCFloorManager.Instance.GetVisibleGardenBaseObjectListForGIDAndLayer(inEntity.GetEntityType(), inEntity.GetEntityID());
					if (visibleGardenBaseObjectListForGIDAndLayer2.Count > 0)
					{
						SCGameObject gameObjectFromId6 = SCGameObjectManager.Instance.GetGameObjectFromId((uint)visibleGardenBaseObjectListForGIDAndLayer2[0]);
						if (gameObjectFromId6 != null)
						{
							SCGameEntity gameEntityRef6 = gameObjectFromId6.GetGameEntityRef();
							if (gameEntityRef6.GetEntityID() == inEntity.GetEntityID())
							{
								shownRegionCount++;
							}
						}
					}
				}
			}
			// Stocked copies are added to the shown count because they can fill a region without a
			// purchase.
			int countInStock = SCGameStateManager.Instance.GetCountInStock((int)inEntity.GetEntityID());
			if (placementRegions.Count > shownRegionCount + countInStock)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// True when at least one decorative offer is stored.
		/// </summary>
		public bool HasAnyOffersForDecorative()
		{
			bool result = false;
			Dictionary<int, int> decorativeOfferInfoList = SCUserDetailsManager.Instance.GetDecorativeOfferInfoList();
			if (decorativeOfferInfoList.Count > 0)
			{
				result = true;
			}
			return result;
		}

		public bool HasAnyOffersForDecorativeWithId(int inId)
		{
			bool result = false;
			Dictionary<int, int> decorativeOfferInfoList = SCUserDetailsManager.Instance.GetDecorativeOfferInfoList();
			foreach (KeyValuePair<int, int> keyValuePair in decorativeOfferInfoList)
			{
				if (keyValuePair.Key == inId)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns 0 when the ID has no offer. Check HasAnyOffersForDecorativeWithId to tell that
		/// apart from a stored 0%.
		/// </summary>
		public int GetOfferPercentForDecorativeWithId(int inId)
		{
			int result = 0;
			Dictionary<int, int> decorativeOfferInfoList = SCUserDetailsManager.Instance.GetDecorativeOfferInfoList();
			foreach (KeyValuePair<int, int> keyValuePair in decorativeOfferInfoList)
			{
				if (keyValuePair.Key == inId)
				{
					result = keyValuePair.Value;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Clears all decorative offers and starts the decorative cooldown.
		/// ResetDecorativeOfferFreq must zero it before InitializeAllOffers regenerates them.
		/// </summary>
		public void RemoveAllDecorativeOffers()
		{
			SCUserDetailsManager.Instance.RemoveAllDecorativeOffersFromList();
			SCUserDetailsManager.Instance.SetDecorativeOfferStartTime(0.0);
			SCUserDetailsManager.Instance.SetDecorativeFreqStartTime(SCGameTimeManager.Instance().GetCurrentTime());
		}

		/// <summary>
		/// Starts the cooldown only when the last decorative offer was just removed and no cooldown
		/// is already running.
		/// </summary>
		public void RemoveDecorativeOfferWithId(int inId)
		{
			SCUserDetailsManager.Instance.RemoveDecorativeOfferWithId(inId);
			if (!this.HasAnyOffersForDecorative() && SCUserDetailsManager.Instance.GetDecorativeFreqStartTime() == 0.0)
			{
				SCUserDetailsManager.Instance.SetDecorativeOfferStartTime(0.0);
				SCUserDetailsManager.Instance.SetDecorativeFreqStartTime(SCGameTimeManager.Instance().GetCurrentTime());
			}
		}

		public void ResetDecorativeOfferFreq()
		{
			SCUserDetailsManager.Instance.SetDecorativeFreqStartTime(0.0);
		}

		/// <summary>
		/// For each category with a running sale, schedules one local notification an hour before
		/// that sale's segment duration ends. If less than an hour remains, nothing is scheduled
		/// for that category.
		/// </summary>
		public void AddAnyOfferSalesNotification()
		{
			if (SCUserDetailsManager.Instance.GetApplianceOfferStartTime() > 0.0)
			{
				// Example: start 1000, duration 86400, now 50000 gives 37400 remaining.
				// Subtracting GetHoursInSeconds(1.0) leaves the delay passed to the notification.
				double applianceNoticeDelay = SCUserDetailsManager.Instance.GetApplianceOfferStartTime() + SCSaleInfoConfigManager.Instance.GetApplDuraForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId()) - SCGameTimeManager.Instance().GetCurrentTime();
				applianceNoticeDelay -= SCGameTimeManager.Instance().GetHoursInSeconds(1.0);
				if (applianceNoticeDelay > 0.0)
				{
					string applianceNoticeText = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_APPL_OFF_SALE", string.Empty);
					// A lookup that returns the key itself is treated as a missing translation,
					// and no notification is sent.
					if (applianceNoticeText != "LOC_NOTI_APPL_OFF_SALE")
					{
						SCLocalNotificationManager.Instance.GenerateLocalNotification(applianceNoticeText, applianceNoticeDelay, 0);
					}
				}
			}
			// Same scheduling as for appliances, but using the decorative start time and the
			// segment's decorative duration.
			if (SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() > 0.0)
			{
				double decorativeNoticeDelay = SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() + SCSaleInfoConfigManager.Instance.GetDecoDuraForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId()) - SCGameTimeManager.Instance().GetCurrentTime();
				decorativeNoticeDelay -= SCGameTimeManager.Instance().GetHoursInSeconds(1.0);
				if (decorativeNoticeDelay > 0.0)
				{
					string decorativeNoticeText = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_DECO_OFF_SALE", string.Empty);
					if (decorativeNoticeText != "LOC_NOTI_DECO_OFF_SALE")
					{
						SCLocalNotificationManager.Instance.GenerateLocalNotification(decorativeNoticeText, decorativeNoticeDelay, 0);
					}
				}
			}
		}

		private bool HasAnySpecialOccationOffer()
		{
			bool result = false;
			return result;
		}
	}
}
