using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// Singleton that builds the timed appliance and decoration sales. Offers, their start times
	/// and the cooldown ("freq") start times are all stored in SCUserDetailsManager, and this class
	/// only decides what goes there. A stored time of 0.0 means "not set" throughout.
	/// </summary>
	public class SCSalesManager
	{
		public const int MIN_CNT_FOR_30_PER_DISC_DECO = 20;

		public const int DECO_DISC_ONE = 30;

		public const int DECO_DISC_TWO = 50;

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
		/// Starts a new round of offers only when the category has no live offers and no cooldown
		/// has been started. Any stored offer, or a non-zero freq start time, leaves that category
		/// untouched.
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
		/// Offers discounts on appliances the player has unlocked, still has room to place, and
		/// cannot yet afford in coins. If more than one qualifies, half of them are offered,
		/// rounded up. For example, 5 candidates give 3 offers.
		/// </summary>
		public void CheckAnyOffersForAppliances()
		{
			if (SCGameVariablesConfigManager.Instance().IsEnabledVirtualItemSale() && SCGameVariablesConfigManager.Instance().IsEnabledApplVirtualItemSale())
			{
				List<SCGameEntity> gameEntityList = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeAppliance, 1);
				// Sorting by unlock level first means the offers go to the earliest-unlocked
				// candidates, because the loop below takes list[0..num).
				this.SortEntityItems(gameEntityList);
				uint currentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				List<int> list = new List<int>();
				foreach (SCGameEntity scgameEntity in gameEntityList)
				{
					SCGameEntityTypes entityType = scgameEntity.GetEntityType();
					uint entitySubType = scgameEntity.GetEntitySubType();
					int maxQuantityOfEntity = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(entityType, (int)entitySubType, (int)currentLevelNumber);
					int objectCountOfEntity = SCGameObjectManager.Instance.GetObjectCountOfEntity(scgameEntity);
					// Both sides are widened to long so a uint level and an int unlock level
					// compare without sign trouble.
					if ((long)scgameEntity.GetUnlockLevel() <= (long)((ulong)currentLevelNumber) && objectCountOfEntity < maxQuantityOfEntity)
					{
						if (scgameEntity.GetPriceCoins() > SCUserDetailsManager.Instance.GetCoinsCount())
						{
							list.Add((int)scgameEntity.GetEntityID());
						}
					}
				}
				if (list.Count > 0)
				{
					uint num = 1u;
					if (list.Count > 1)
					{
						// The float division before Ceiling matters. Integer division would round
						// 3/2 down to 1 instead of up to 2.
						num = (uint)Math.Ceiling((double)((float)list.Count / 2f));
					}
					for (int i = 0; i < num; i++)
					{
						SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)list[i]);
						int unlockLevel = gameEntity.GetUnlockLevel();
						int unlockThresholdLevel = gameEntity.GetUnlockThresholdLevel();
						int num2 = unlockThresholdLevel - unlockLevel;
						int num3 = (int)(currentLevelNumber - (uint)unlockLevel);
						int num4 = 0;
						// Progress runs from 0 at the unlock level to 100 at the threshold level,
						// capped at 100 from the threshold onward. For example, unlock 5,
						// threshold 15 and level 11 give 6*100/10 = 60.
						if ((ulong)currentLevelNumber >= (ulong)((long)unlockThresholdLevel))
						{
							num4 = 100;
						}
						else
						{
							num4 = num3 * 100 / num2;
						}
						int applMinPercForSegment = SCSaleInfoConfigManager.Instance.GetApplMinPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
						int applMaxPercForSegment = SCSaleInfoConfigManager.Instance.GetApplMaxPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
						// The discount moves from the segment minimum toward the maximum in whole
						// steps of 5, rounded down. For example, min 10, max 50 and progress 60
						// give 0.4*60/5 = 4.8, truncated to 4, so 10 + 4*5 = 30%. Progress 100
						// reaches the maximum exactly.
						double num5 = (double)(applMaxPercForSegment - applMinPercForSegment) / 100.0;
						int num6 = (int)(num5 * (double)num4 / 5.0);
						int inPerc = applMinPercForSegment + num6 * 5;
						SCUserDetailsManager.Instance.SetApplianceOfferInfo((int)gameEntity.GetEntityID(), inPerc);
						// The sale timer starts with the first offer and is not restarted by later
						// offers in the same round.
						if (SCUserDetailsManager.Instance.GetApplianceOfferStartTime() == 0.0)
						{
							SCUserDetailsManager.Instance.SetApplianceOfferStartTime(SCGameTimeManager.Instance().GetCurrentTime());
						}
					}
				}
			}
		}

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
		/// Clearing every offer also resets the sale timer and starts the cooldown from now. This
		/// blocks InitializeAllOffers from opening a new round until ResetApplianceOfferFreq sets
		/// the cooldown back to 0.0.
		/// </summary>
		public void RemoveAllApplianceOffers()
		{
			SCUserDetailsManager.Instance.RemoveAllApplianceOffersFromList();
			SCUserDetailsManager.Instance.SetApplianceOfferStartTime(0.0);
			SCUserDetailsManager.Instance.SetApplianceFreqStartTime(SCGameTimeManager.Instance().GetCurrentTime());
		}

		public void RemoveApplianceOfferWithId(int inId)
		{
			SCUserDetailsManager.Instance.RemoveApplianceOfferWithId(inId);
			// The cooldown starts only when the last offer is removed and no cooldown is already
			// running. An existing freq start time is kept, not moved forward.
			if (!this.HasAnyOffersForAppliances() && SCUserDetailsManager.Instance.GetApplianceFreqStartTime() == 0.0)
			{
				SCUserDetailsManager.Instance.SetApplianceOfferStartTime(0.0);
				SCUserDetailsManager.Instance.SetApplianceFreqStartTime(SCGameTimeManager.Instance().GetCurrentTime());
			}
		}

		public void ResetApplianceOfferFreq()
		{
			SCUserDetailsManager.Instance.SetApplianceFreqStartTime(0.0);
		}

		/// <summary>
		/// Picks two decoration areas (0..3) and collects offers for them. Areas whose goal is not
		/// yet achieved come first. If fewer than two are found, the rest are drawn at random.
		/// </summary>
		public void CheckAnyOffersForDecorative()
		{
			if (SCGameVariablesConfigManager.Instance().IsEnabledVirtualItemSale() && SCGameVariablesConfigManager.Instance().IsEnabledDecoVirtualItemSale())
			{
				List<int> list = new List<int>();
				List<int> list2 = new List<int>();
				list2.Clear();
				int num = 0;
				Dictionary<int, bool> decoGoalAcheiInfo = SCUserDetailsManager.Instance.GetDecoGoalAcheiInfo();
				foreach (KeyValuePair<int, bool> keyValuePair in decoGoalAcheiInfo)
				{
					if (!keyValuePair.Value)
					{
						list2.Add(keyValuePair.Key);
					}
				}
				int count = list2.Count;
				if (count > 0)
				{
					if (count == 1)
					{
						list.Add(list2[0]);
					}
					else
					{
						num = list2.Count;
						for (int i = 0; i < 2; i++)
						{
							// Random.Range with int bounds excludes the upper bound, so the index
							// stays within list2. On a repeat, the next entry (wrapping around) is
							// taken instead, which keeps the two picks distinct.
							int index = UnityEngine.Random.Range(0, num);
							if (!list.Contains(list2[index]))
							{
								list.Add(list2[index]);
							}
							else
							{
								list.Add(list2[(index + 1) % num]);
							}
						}
					}
				}
				int count2 = list.Count;
				if (count2 < 2)
				{
					int inStart = count2;
					// Areas 0..2 are always eligible as filler. Area 3 is added only once terrain
					// group 20 is unlocked.
					num = 3;
					if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(20))
					{
						num = 4;
					}
					for (int j = inStart; j < 2; j++)
					{
						int num2 = UnityEngine.Random.Range(0, num);
						if (!list.Contains(num2))
						{
							list.Add(num2);
						}
						else
						{
							list.Add((num2 + 1) % num);
						}
					}
				}
				foreach (int num3 in list)
				{
					switch (num3)
					{
					case 0:
					{
						List<int> list3 = new List<int>();
						// Two distinct sub-areas out of 0..3 are chosen the same way. A repeated
						// draw is shifted to the next value modulo 4.
						for (int k = 0; k < 2; k++)
						{
							int num4 = UnityEngine.Random.Range(0, 4);
							if (!list3.Contains(num4))
							{
								list3.Add(num4);
							}
							else
							{
								list3.Add((num4 + 1) % 4);
							}
						}
						foreach (int inSubArea in list3)
						{
							this.CollectRestaurantOfferDecorativeForSubArea(inSubArea);
						}
						break;
					}
					case 1:
					{
						List<int> list4 = new List<int>();
						for (int l = 0; l < 2; l++)
						{
							int num5 = UnityEngine.Random.Range(0, 4);
							if (!list4.Contains(num5))
							{
								list4.Add(num5);
							}
							else
							{
								list4.Add((num5 + 1) % 4);
							}
						}
						foreach (int inSubArea2 in list4)
						{
							this.CollectKitchenOfferDecorativeForSubArea(inSubArea2);
						}
						break;
					}
					// This area has no sub-areas, so it collects once, without a random split.
					case 2:
						this.CollectBackyardOfferDecorative();
						break;
					case 3:
					{
						List<int> list5 = new List<int>();
						for (int m = 0; m < 2; m++)
						{
							int num6 = UnityEngine.Random.Range(0, 4);
							if (!list5.Contains(num6))
							{
								list5.Add(num6);
							}
							else
							{
								list5.Add((num6 + 1) % 4);
							}
						}
						foreach (int inSubArea3 in list5)
						{
							this.CollectGardenOfferDecorativeForSubArea(inSubArea3);
						}
						break;
					}
					}
				}
			}
		}

		/// <summary>
		/// Gathers the decorative subtypes for one restaurant sub-area (0..3) that are unlocked at
		/// the current level, and drops those above the player's star rating. Subtypes 2 and 3 are
		/// also dropped when CanShowOffer finds no free placement for them. A sub-area outside 0..3
		/// yields an empty list and no offers.
		/// </summary>
		public void CollectRestaurantOfferDecorativeForSubArea(int inSubArea)
		{
			List<SCGameEntity> list = new List<SCGameEntity>();
			List<SCGameEntity> list2 = new List<SCGameEntity>();
			int num = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (inSubArea)
			{
			case 0:
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 2, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 4, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 10, num);
				list.AddRange(list2);
				break;
			case 1:
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 3, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 5, num);
				list.AddRange(list2);
				break;
			case 2:
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 9, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 12, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 22, num);
				list.AddRange(list2);
				break;
			case 3:
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 8, num);
				list.AddRange(list2);
				break;
			}
			List<SCGameEntity> list3 = new List<SCGameEntity>();
			foreach (SCGameEntity scgameEntity in list)
			{
				int unlockStarLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)scgameEntity.GetEntityID());
				int num2 = (int)SCUserDetailsManager.Instance.GetStarRating();
				if (unlockStarLevel > num2)
				{
					list3.Add(scgameEntity);
				}
				uint entitySubType = scgameEntity.GetEntitySubType();
				if (entitySubType == 2u || entitySubType == 3u)
				{
					if (!this.CanShowOffer(scgameEntity) && !list3.Contains(scgameEntity))
					{
						list3.Add(scgameEntity);
					}
				}
			}
			// Removal happens in a second pass because a List cannot be changed while it is being
			// enumerated.
			foreach (SCGameEntity scgameEntity2 in list3)
			{
				if (list.Contains(scgameEntity2))
				{
					list.Remove(scgameEntity2);
				}
			}
			// Over 20 candidates, 30% are offered, otherwise 50%, both rounded up. For example, 21
			// candidates give ceil(6.3) = 7, 20 give 10, 3 give 2, and 0 give none.
			int num3 = list.Count;
			if (num3 > 20)
			{
				num3 = (int)Math.Ceiling((double)((float)(30 * num3) / 100f));
			}
			else
			{
				num3 = (int)Math.Ceiling((double)((float)(50 * num3) / 100f));
			}
			for (; num3 != 0; num3--)
			{
				// The index is drawn from [0, num3). The chosen entity is removed afterwards, so
				// it is not offered twice in this call. Both the list and num3 shrink by one on
				// each pass.
				int index = UnityEngine.Random.Range(0, num3);
				SCGameEntity scgameEntity3 = list[index];
				int unlockLevel = scgameEntity3.GetUnlockLevel();
				int unlockThresholdLevel = scgameEntity3.GetUnlockThresholdLevel();
				int num4 = unlockThresholdLevel - unlockLevel;
				int num5 = num - unlockLevel;
				int num6 = 0;
				// This uses the same progress and 5-step discount rule as the appliance sale, but
				// with the decoration min and max for the segment.
				if (num >= unlockThresholdLevel)
				{
					num6 = 100;
				}
				else
				{
					num6 = num5 * 100 / num4;
				}
				int decoMinPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMinPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				int decoMaxPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMaxPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				double num7 = (double)(decoMaxPercForSegment - decoMinPercForSegment) / 100.0;
				int num8 = (int)(num7 * (double)num6 / 5.0);
				int inPerc = decoMinPercForSegment + num8 * 5;
				SCUserDetailsManager.Instance.SetDecorativeOfferInfo((int)scgameEntity3.GetEntityID(), inPerc);
				if (SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() == 0.0)
				{
					SCUserDetailsManager.Instance.SetDecorativeOfferStartTime(SCGameTimeManager.Instance().GetCurrentTime());
				}
				if (list.Contains(scgameEntity3))
				{
					list.Remove(scgameEntity3);
				}
			}
		}

		/// <summary>
		/// This is the kitchen counterpart of the restaurant collector. It uses its own subtype
		/// groups, and subtypes 16 and 14 go through CanShowOffer.
		/// </summary>
		public void CollectKitchenOfferDecorativeForSubArea(int inSubArea)
		{
			List<SCGameEntity> list = new List<SCGameEntity>();
			List<SCGameEntity> list2 = new List<SCGameEntity>();
			int num = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			switch (inSubArea)
			{
			case 0:
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 16, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 17, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 21, num);
				list.AddRange(list2);
				break;
			case 1:
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 14, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 15, num);
				list.AddRange(list2);
				break;
			case 2:
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 19, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 20, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 23, num);
				list.AddRange(list2);
				break;
			case 3:
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 18, num);
				list.AddRange(list2);
				break;
			}
			List<SCGameEntity> list3 = new List<SCGameEntity>();
			foreach (SCGameEntity scgameEntity in list)
			{
				int unlockStarLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)scgameEntity.GetEntityID());
				int num2 = (int)SCUserDetailsManager.Instance.GetStarRating();
				if (unlockStarLevel > num2)
				{
					list3.Add(scgameEntity);
				}
				uint entitySubType = scgameEntity.GetEntitySubType();
				if (entitySubType == 16u || entitySubType == 14u)
				{
					if (!this.CanShowOffer(scgameEntity) && !list3.Contains(scgameEntity))
					{
						list3.Add(scgameEntity);
					}
				}
			}
			foreach (SCGameEntity scgameEntity2 in list3)
			{
				if (list.Contains(scgameEntity2))
				{
					list.Remove(scgameEntity2);
				}
			}
			int num3 = list.Count;
			if (num3 > 20)
			{
				num3 = (int)Math.Ceiling((double)((float)(30 * num3) / 100f));
			}
			else
			{
				num3 = (int)Math.Ceiling((double)((float)(50 * num3) / 100f));
			}
			for (; num3 != 0; num3--)
			{
				int index = UnityEngine.Random.Range(0, num3);
				SCGameEntity scgameEntity3 = list[index];
				int unlockLevel = scgameEntity3.GetUnlockLevel();
				int unlockThresholdLevel = scgameEntity3.GetUnlockThresholdLevel();
				int num4 = unlockThresholdLevel - unlockLevel;
				int num5 = num - unlockLevel;
				int num6 = 0;
				if (num >= unlockThresholdLevel)
				{
					num6 = 100;
				}
				else
				{
					num6 = num5 * 100 / num4;
				}
				int decoMinPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMinPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				int decoMaxPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMaxPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				double num7 = (double)(decoMaxPercForSegment - decoMinPercForSegment) / 100.0;
				int num8 = (int)(num7 * (double)num6 / 5.0);
				int inPerc = decoMinPercForSegment + num8 * 5;
				SCUserDetailsManager.Instance.SetDecorativeOfferInfo((int)scgameEntity3.GetEntityID(), inPerc);
				if (SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() == 0.0)
				{
					SCUserDetailsManager.Instance.SetDecorativeOfferStartTime(SCGameTimeManager.Instance().GetCurrentTime());
				}
				if (list.Contains(scgameEntity3))
				{
					list.Remove(scgameEntity3);
				}
			}
		}

		/// <summary>
		/// The backyard collects subtypes 11 and 24 with only the star-rating filter. Its count and
		/// discount rules match the other collectors.
		/// </summary>
		public void CollectBackyardOfferDecorative()
		{
			List<SCGameEntity> list = new List<SCGameEntity>();
			List<SCGameEntity> list2 = new List<SCGameEntity>();
			int num = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 11, num);
			list.AddRange(list2);
			list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 24, num);
			list.AddRange(list2);
			List<SCGameEntity> list3 = new List<SCGameEntity>();
			foreach (SCGameEntity scgameEntity in list)
			{
				int unlockStarLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)scgameEntity.GetEntityID());
				int num2 = (int)SCUserDetailsManager.Instance.GetStarRating();
				if (unlockStarLevel > num2)
				{
					list3.Add(scgameEntity);
				}
			}
			foreach (SCGameEntity scgameEntity2 in list3)
			{
				if (list.Contains(scgameEntity2))
				{
					list.Remove(scgameEntity2);
				}
			}
			int num3 = list.Count;
			if (num3 > 20)
			{
				num3 = (int)Math.Ceiling((double)((float)(30 * num3) / 100f));
			}
			else
			{
				num3 = (int)Math.Ceiling((double)((float)(50 * num3) / 100f));
			}
			for (; num3 != 0; num3--)
			{
				int index = UnityEngine.Random.Range(0, num3);
				SCGameEntity scgameEntity3 = list[index];
				int unlockLevel = scgameEntity3.GetUnlockLevel();
				int unlockThresholdLevel = scgameEntity3.GetUnlockThresholdLevel();
				int num4 = unlockThresholdLevel - unlockLevel;
				int num5 = num - unlockLevel;
				int num6 = 0;
				if (num >= unlockThresholdLevel)
				{
					num6 = 100;
				}
				else
				{
					num6 = num5 * 100 / num4;
				}
				int decoMinPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMinPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				int decoMaxPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMaxPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				double num7 = (double)(decoMaxPercForSegment - decoMinPercForSegment) / 100.0;
				int num8 = (int)(num7 * (double)num6 / 5.0);
				int inPerc = decoMinPercForSegment + num8 * 5;
				SCUserDetailsManager.Instance.SetDecorativeOfferInfo((int)scgameEntity3.GetEntityID(), inPerc);
				if (SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() == 0.0)
				{
					SCUserDetailsManager.Instance.SetDecorativeOfferStartTime(SCGameTimeManager.Instance().GetCurrentTime());
				}
				if (list.Contains(scgameEntity3))
				{
					list.Remove(scgameEntity3);
				}
			}
		}

		/// <summary>
		/// Garden levels count from the level at which the garden restaurant was built. For
		/// example, built at level 30 and now at level 34 gives 34 - 29 = 5. This relative level is
		/// used both for the unlock query and for the progress calculation.
		/// </summary>
		public void CollectGardenOfferDecorativeForSubArea(int inSubArea)
		{
			List<SCGameEntity> list = new List<SCGameEntity>();
			List<SCGameEntity> list2 = new List<SCGameEntity>();
			int num = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int num2 = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
			num -= num2;
			switch (inSubArea)
			{
			case 0:
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 27, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 28, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 32, num);
				list.AddRange(list2);
				break;
			case 1:
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 25, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 26, num);
				list.AddRange(list2);
				break;
			case 2:
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 30, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 31, num);
				list.AddRange(list2);
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 33, num);
				list.AddRange(list2);
				break;
			case 3:
				list2 = SCGameEntityManager.Instance.GetGameEntityListUnlockedToLevel(SCGameEntityTypes.eSCGameEntityTypeDecorative, 29, num);
				list.AddRange(list2);
				break;
			}
			List<SCGameEntity> list3 = new List<SCGameEntity>();
			foreach (SCGameEntity scgameEntity in list)
			{
				int unlockStarLevel = SCStarRatingConfigManager.Instance().GetUnlockStarLevel((int)scgameEntity.GetEntityID());
				int num3 = (int)SCUserDetailsManager.Instance.GetStarRating();
				if (unlockStarLevel > num3)
				{
					list3.Add(scgameEntity);
				}
				uint entitySubType = scgameEntity.GetEntitySubType();
				// Subtypes 27 and 25 must pass CanShowOffer.
				if (entitySubType == 27u || entitySubType == 25u)
				{
					if (!this.CanShowOffer(scgameEntity) && !list3.Contains(scgameEntity))
					{
						list3.Add(scgameEntity);
					}
				}
			}
			foreach (SCGameEntity scgameEntity2 in list3)
			{
				if (list.Contains(scgameEntity2))
				{
					list.Remove(scgameEntity2);
				}
			}
			int num4 = list.Count;
			if (num4 > 20)
			{
				num4 = (int)Math.Ceiling((double)((float)(30 * num4) / 100f));
			}
			else
			{
				num4 = (int)Math.Ceiling((double)((float)(50 * num4) / 100f));
			}
			for (; num4 != 0; num4--)
			{
				int index = UnityEngine.Random.Range(0, num4);
				SCGameEntity scgameEntity3 = list[index];
				int unlockLevel = scgameEntity3.GetUnlockLevel();
				int unlockThresholdLevel = scgameEntity3.GetUnlockThresholdLevel();
				int num5 = unlockThresholdLevel - unlockLevel;
				int num6 = num - unlockLevel;
				int num7 = 0;
				if (num >= unlockThresholdLevel)
				{
					num7 = 100;
				}
				else
				{
					num7 = num6 * 100 / num5;
				}
				int decoMinPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMinPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				int decoMaxPercForSegment = SCSaleInfoConfigManager.Instance.GetDecoMaxPercForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId());
				double num8 = (double)(decoMaxPercForSegment - decoMinPercForSegment) / 100.0;
				int num9 = (int)(num8 * (double)num7 / 5.0);
				int inPerc = decoMinPercForSegment + num9 * 5;
				SCUserDetailsManager.Instance.SetDecorativeOfferInfo((int)scgameEntity3.GetEntityID(), inPerc);
				if (SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() == 0.0)
				{
					SCUserDetailsManager.Instance.SetDecorativeOfferStartTime(SCGameTimeManager.Instance().GetCurrentTime());
				}
				if (list.Contains(scgameEntity3))
				{
					list.Remove(scgameEntity3);
				}
			}
		}

		/// <summary>
		/// Returns true only when the entity has more placement regions than the regions already
		/// showing it plus the copies held in stock. Each region counts once when the first visible
		/// base object there is this entity. The cast throws InvalidCastException if the entity is
		/// not an SCTiledGameEntity, so only tiled subtypes should be passed.
		/// </summary>
		private bool CanShowOffer(SCGameEntity inEntity)
		{
			bool result = false;
			SCTiledGameEntity sctiledGameEntity = (SCTiledGameEntity)inEntity;
			List<SCTileRegions> placementRegions = sctiledGameEntity.GetPlacementRegions();
			int num = 0;
			foreach (SCTileRegions inRegionGID in placementRegions)
			{
				uint entitySubType = inEntity.GetEntitySubType();
				// Subtypes 2, 16 and 27 are looked up per region through SCWallManager. Subtypes
				// 3, 14 and 25 are looked up by entity type and id through SCFloorManager. Any
				// other subtype is never counted.
				if (entitySubType == 2u)
				{
					List<int> visibleBaseObjectListForGIDAndLayer = SCWallManager.Instance.GetVisibleBaseObjectListForGIDAndLayer((int)inRegionGID);
					if (visibleBaseObjectListForGIDAndLayer.Count > 0)
					{
						SCGameObject gameObjectFromId = SCGameObjectManager.Instance.GetGameObjectFromId((uint)visibleBaseObjectListForGIDAndLayer[0]);
						if (gameObjectFromId != null)
						{
							SCGameEntity gameEntityRef = gameObjectFromId.GetGameEntityRef();
							if (gameEntityRef.GetEntityID() == inEntity.GetEntityID())
							{
								num++;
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
								num++;
							}
						}
					}
				}
				else if (entitySubType == 3u)
				{
					List<int> visibleBaseObjectListForGIDAndLayer2 = SCFloorManager.Instance.GetVisibleBaseObjectListForGIDAndLayer(inEntity.GetEntityType(), inEntity.GetEntityID());
					if (visibleBaseObjectListForGIDAndLayer2.Count > 0)
					{
						SCGameObject gameObjectFromId3 = SCGameObjectManager.Instance.GetGameObjectFromId((uint)visibleBaseObjectListForGIDAndLayer2[0]);
						if (gameObjectFromId3 != null)
						{
							SCGameEntity gameEntityRef3 = gameObjectFromId3.GetGameEntityRef();
							if (gameEntityRef3.GetEntityID() == inEntity.GetEntityID())
							{
								num++;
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
								num++;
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
								num++;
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
								num++;
							}
						}
					}
				}
			}
			int countInStock = SCGameStateManager.Instance.GetCountInStock((int)inEntity.GetEntityID());
			if (placementRegions.Count > num + countInStock)
			{
				result = true;
			}
			return result;
		}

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

		public void RemoveAllDecorativeOffers()
		{
			SCUserDetailsManager.Instance.RemoveAllDecorativeOffersFromList();
			SCUserDetailsManager.Instance.SetDecorativeOfferStartTime(0.0);
			SCUserDetailsManager.Instance.SetDecorativeFreqStartTime(SCGameTimeManager.Instance().GetCurrentTime());
		}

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
		/// Schedules a local notification one hour before each running sale ends. The delay is
		/// start + duration - now - 1h, in seconds. If less than an hour remains, nothing is
		/// scheduled.
		/// </summary>
		public void AddAnyOfferSalesNotification()
		{
			if (SCUserDetailsManager.Instance.GetApplianceOfferStartTime() > 0.0)
			{
				double num = SCUserDetailsManager.Instance.GetApplianceOfferStartTime() + SCSaleInfoConfigManager.Instance.GetApplDuraForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId()) - SCGameTimeManager.Instance().GetCurrentTime();
				num -= SCGameTimeManager.Instance().GetHoursInSeconds(1.0);
				if (num > 0.0)
				{
					string text = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_APPL_OFF_SALE", string.Empty);
					// The lookup returns the key itself when no translation exists. In that case
					// the notification is skipped, so the raw key is never shown to the player.
					if (text != "LOC_NOTI_APPL_OFF_SALE")
					{
						SCLocalNotificationManager.Instance.GenerateLocalNotification(text, num, 0);
					}
				}
			}
			if (SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() > 0.0)
			{
				double num2 = SCUserDetailsManager.Instance.GetDecorativeOfferStartTime() + SCSaleInfoConfigManager.Instance.GetDecoDuraForSegment(SCGameConfigManager.Instance().GetInAppSegGroupId()) - SCGameTimeManager.Instance().GetCurrentTime();
				num2 -= SCGameTimeManager.Instance().GetHoursInSeconds(1.0);
				if (num2 > 0.0)
				{
					string text2 = CLocalizationManager.Instance().GetLocalizedStringForKey("LOC_NOTI_DECO_OFF_SALE", string.Empty);
					if (text2 != "LOC_NOTI_DECO_OFF_SALE")
					{
						SCLocalNotificationManager.Instance.GenerateLocalNotification(text2, num2, 0);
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
